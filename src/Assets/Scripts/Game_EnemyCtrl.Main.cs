/*
 * Runs the per-frame behaviour of one spawned object, whose kind (walker, boss, shot or effect) is
 * chosen by the type code enn. Each frame, Update first rebuilds an integer hitbox from the
 * BoxCollider2D and the scale. Unless the game is paused, in an item box or talking, it then runs
 * the routine for that type and spawns a type-73 object when the object leaves the ground. After
 * that it culls objects that have left the screen or field, maps field coordinates to the
 * transform, sets the sorting order and advances the counters. The routines share ent (a
 * first-frame flag when 0), the persistent velocity encv*, the per-frame displacement env*, the
 * state slots in ena and the height above ground enz.
 */
using UnityEngine;

public partial class Game_EnemyCtrl : MonoBehaviour {

	private int enid;
	/// <summary>
	/// Type code that Update's switch uses to pick the behaviour routine, and that the culling and
	/// sorting rules test.
	/// </summary>
	private int enn;
	/// <summary>
	/// Field position in pixels; enz is the height above ground, and 0 means standing on the
	/// ground.
	/// </summary>
	private float enx;
	private float eny;
	private float enz;
	/// <summary>
	/// Displacement for this frame, which every routine resets to 0 before adding encv* to it.
	/// </summary>
	private float envx;
	private float envy;
	private float envz;
	/// <summary>
	/// Velocity that persists across frames; Game_SpHitBG returns updated x/y values for it.
	/// </summary>
	private float encvx;
	private float encvy;
	private float encvz;
	private bool endie;
	/// <summary>
	/// Frames the routine has run; each routine treats 0 as its first frame and initialises its
	/// life and velocity then.
	/// </summary>
	private int ent;
	private bool eng;
	private float enlife;
	/// <summary>
	/// Countdown that blinks the sprite while it is positive; non-boss routines run only once it is
	/// 15 or lower.
	/// </summary>
	private int enmutd;
	/// <summary>
	/// Owner object; for some types Update returns early if it is gone, or culls this object once
	/// the owner reports death.
	/// </summary>
	private GameObject enp;
	private int anic;
	private int anih;
	private int anit;
	/// <summary>
	/// Integer hitbox in pixel units, rebuilt each frame and passed to Game_SpHitBG.
	/// </summary>
	private int px;
	private int py;
	private int w;
	private int h;
	private int[] shoth = new int[]{(-1),1,(-2),0};
	private int[] enhitt = new int[2];
	/// <summary>
	/// Per-type state: in the routines shown, ena[1] is the phase and ena[2] its frame timer, and
	/// Update reads ena[1] to choose a culling area.
	/// </summary>
	private float[] ena = new float[5];
	private float[] enox = new float[10];
	private float[] enoy = new float[10];
	private float[] enoz = new float[10];
	public Sprite[] Iyou_Chr;
	public Sprite[] Kachan_Chr;
	public Sprite[] Jien_Chr;
	public Sprite[] Kumar_Chr;
	public Sprite[] Opuna_Chr;
	public Sprite[] Heinrich_Chr;
	public Sprite[] Romanesque_Chr;
	public Sprite[] SaitamaL_Chr;
	public Sprite[] SaitamaR_Chr;
	public Sprite[] NiraDaug_Chr;
	public Sprite[] SaitamaS_Chr;
	public Sprite[] Toraler_Chr;
	public Sprite[] Toson_Chr;
	public Sprite[] Banana_Chr;
	public Sprite[] Fan_Chr;
	public Sprite[] LandMine_Chr;
	public Sprite[] Burner_Chr;
	public Sprite[] Ally_Chr;
	public Sprite[] Coin_Chr;
	public Sprite[] Item_Chr;
	public Sprite[] Boss1_Chr;
	public Sprite[] Boss2_Chr;
	public Sprite[] Boss4_Chr;
	public Sprite[] Boss5_Chr;
	public Sprite[] Boss6_Chr;
	public Sprite[] Boss7_Chr;
	public Sprite[] Ray_Chr;
	public Sprite[] Yoyo_Chr;
	public Sprite[] Sword_Chr;
	public Sprite[] Grenade_Chr;
	public Sprite[] SKick_Chr;
	public Sprite[] Gun_Chr;
	public Sprite[] Boomerang_Chr;
	public Sprite[] Flame_Chr;
	public Sprite[] Ice_Chr;
	public Sprite[] Missile_Chr;
	public Sprite[] Spark_Chr;
	public Sprite[] Yutarou_Chr;
	public Sprite[] SCool_Chr;
	public Sprite[] SHeat_Chr;
	public Sprite[] SSurre_Chr;
	public Sprite[] SCute_Chr;
	public Sprite[] SHeel_Chr;
	public Sprite[] STall_Chr;
	public Sprite[] Bat_Chr;
	public Sprite[] BBall_Chr;
	public Sprite[] Laser_Chr;
	public Sprite[] Ittaikan_Chr;
	public Sprite[] Clash_Chr;
	public Sprite[] Shadow_Chr;
	public Sprite[] DEffect_Chr;
	public Sprite[] Piyo_Chr;
	/// <summary>
	/// Result of Game_SpHitBG: x,y are the new position and z,w the new horizontal velocity.
	/// </summary>
	private Vector4 shb;
	private GameObject myOB;
	private SpriteRenderer enSR;
	private BoxCollider2D enBC;
	private Game_EnemyBorn enpEB;
	private BGParent mainBGP;
	private Game_WarpJudge bgWJ;
	private SoundManager soundM;

	void Update(){
		if(Game_WarpJudge.gamef==1){
			px=(int)enBC.offset.x;
			if(this.transform.localScale.y==0){
				py=(int)enBC.offset.y;
			}else{
				py=(int)(enBC.offset.y+enz/2/this.transform.localScale.y/100);
			}
			w=(int)enBC.size.x;
			h=(int)enBC.size.y;
			// Converts collider units to pixels. For example, size 16 at scale 0.02 gives 32, and
			// at 0.01 the product would equal the raw size anyway.
			if(this.transform.localScale.x!=0.01f){
				w=(int)(w*this.transform.localScale.x*100);
			}
			if(this.transform.localScale.y!=0.01f){
				h=(int)(h*this.transform.localScale.y*100);
			}
			// While any of these flags is set, nothing moves, counts or is repositioned.
			if(!Game_WarpJudge.pausef&&!Game_WarpJudge.iboxf&&!Game_WarpJudge.talkf){
				// キャラパターン制御
				if(enmutd<=15
			     ||(27<=enn&&enn<35)
				 ||(58<=enn&&enn<64)){
					// Type codes sharing a routine (such as 7/8 or 23–25) tell themselves apart
					// inside it, presumably by reading enn.
					switch(enn){
						case 0:Iyou();break;
						case 1:Kachan();break;
						case 2:Jien();break;
						case 3:Kumar();break;
						case 4:Opuna();break;
						case 5:Heinrich();break;
						case 6:Romanesque();break;
						case 7:
						case 8:SaitamaL();break;
						case 9:NiraDaug();break;
						case 10:
						case 11:SaitamaSL();break;
						case 12:
						case 13:SaitamaSC();break;
						case 14:Toraler();break;
						case 15:Toson();break;
						case 16:Banana();break;
						case 17:
						case 18:Fan();break;
						case 19:LandMine();break;
						case 20:Burner();break;
						case 21:Buttery();break;
						case 22:Ally();break;
						case 23:
						case 24:
						case 25:Coin();break;
						case 26:Item();break;
						case 27:Boss1();break;
						case 28:Boss2();break;
						case 29:Boss3();break;
						case 30:Boss4();break;
						case 31:Boss5();break;
						case 32:Boss6();break;
						case 33:
						case 34:Boss7();break;
						case 35: // ぷよ弾・ランチヤ：1ドット弾
						case 36: // ぷよ弾・小ドット
						case 37: // トラ弾
						case 38: // トラ弾：螺旋
						case 44: // タランチュラ：小弾
						case 48: // トータス：康子
						case 50: // ザ・クリーチャー幽霊
						case 52: // エクスター：波動
						case 55: // エクスター：波動
							Shot0();break;
						case 39: // ヨーヨー：ヨーヨー
						case 40: // ヨーヨー：ヨーヨー
						case 41: // ヨーヨー：ヨーヨー
							Yoyo();break;
						case 42: // ポー：剣
						case 43: // ポー：剣
						case 67: // マネーチェンジ：カード
							Sword();break;
						case 45:
						case 46:Grenade();break;
						case 47:SKick();break;
						case 49:Boomerang();break;
						case 51:Ice();break;
						case 53:
						case 57:
							Missile0();break;
						case 54:Missile1();break;
						case 56:Yutarou();break;
						case 58:
						case 59:
						case 60:
						case 61:
						case 62:
						case 63:SunaoSis();break;
						case 64:
						case 66:Shot1();break;
						case 65:Flame();break;
						case 68:BBall();break;
						case 69:Laser();break;
						case 70:Ittaikan();break;
						case 71:
						case 72:Clash();break;
						case 73:Shadow();break;
						case 74:DEffect();break;
						case 75:Piyo();break;
					}
				}
				// 水平投影弾発生
				if(enn!=29&&enn<71&&enz>0){
					// enz has already been increased by envz this frame, so enz-envz is the
					// previous height. The object spawns on its first frame or on the frame it
					// rises off the ground, with a size equal to the integer average of w and h.
					if(enz-envz<=0||ent==0){
						enpEB.EnemyBorn(-1,73,enx,eny,0,false,Mathf.Round((w+h)/2),0,this.gameObject);
					}
				}
				// 画面外判定
				if(((enn==42||enn==43||enn==47||enn==67||enn==73)&&ena[1]==0)||
					(58<=enn&&enn<64)){
					// Returning here skips culling, positioning and counting for this frame while
					// the owner is missing.
					if(enp==null){
						return;
					}
				}
				if(enn==69&&ena[1]!=0&&enp==null){
					return;
				}
				// && binds tighter than ||, so the owner's GetDie check applies only to the last
				// group (owned shots and types 58–63).
				if(enn<26||enn==56
				  ||(enn==69&&ena[1]==0)
				  ||enn==70
				  ||(27<=enn&&enn<35&&endie)
				  ||(((enn==42||enn==43||enn==47||enn==67||enn==73)&&ena[1]==0)||(58<=enn&&enn<64))&&enp.GetComponent<Game_EnemyCtrl>().GetDie()){
					// Screen-relative window: x from -240 to 640 and y from -240 to 480 past the
					// scroll, or higher than 400.
					if(enx-Game_FieldScrl.scrx<-240||640<enx-Game_FieldScrl.scrx
					 ||eny-Game_FieldScrl.scry<-240||480<eny-Game_FieldScrl.scry
					 ||400<enz){
						if(enn==6){
							// Keeps the live count of type-6 objects in step when one is culled.
							Game_EnemyBorn.romacn--;
						}
						DestroyEnemy();
					}
				}else if((35<=enn&&enn<39)||(42<=enn&&enn<74&&enn!=42&&enn!=43&&enn!=47&&(58>enn||enn>=64)&&enn!=67&&enn!=69&&enn!=70&&enn!=73)){
					if(ena[1]==0){
						// Field extent with a 20-pixel margin; for example, fldw 30 allows x up to
						// 620.
						if(enx<-20||(Game_StageInit.fldw+1)*20<enx
						 ||eny<-20||(Game_StageInit.fldh+1)*20<eny
						 ||400<enz){
							if(enn==45||enn==46){
								// The endie guard keeps the shared myatcn counter from being
								// decremented twice for the same grenade.
								if(endie==false){
									endie=true;
									Game_MyCtrl.myatcn--;
								}
							}
							DestroyEnemy();
						}
					}else if(ena[1]==1){ // 邪魔砲・ロタロン属性
						if(enx-Game_FieldScrl.scrx<-60||460<enx-Game_FieldScrl.scrx
						 ||eny-Game_FieldScrl.scry<-60||300<eny-Game_FieldScrl.scry
						 ||400<enz){
							if(enn==45||enn==46){
								if(endie==false){
									endie=true;
									Game_MyCtrl.myatcn--;
								}
							}
							DestroyEnemy();
						}
					}
				}
				// 座標移動
				if(this.transform.localScale.y==0){
					enBC.offset=new Vector2(enBC.offset.x,py);
				}else{
					// Lowers the collider by the height so collisions stay at ground level while
					// the sprite is drawn raised.
					enBC.offset=new Vector2(enBC.offset.x,py-enz/2/this.transform.localScale.y/100);
				}
				// 100 pixels make one world unit, the view is offset by 200,120, and the sprite
				// rises by half its height.
				this.transform.position=new Vector3((enx-Game_FieldScrl.scrx-200)*0.01f,(eny-Game_FieldScrl.scry+enz/2-120)*0.01f,0);
				// オブジェクト順序変更
				if((enn==34&&endie&&ena[2]<480)||enn==71||enn==72){
					enSR.sortingOrder=203;
				}else if(enn==73){
					enSR.sortingOrder=31;
				}else if(enn==74){
					enSR.sortingOrder=myOB.GetComponent<SpriteRenderer>().sortingOrder+1;
				}else{
					// Objects lower on the screen draw in front; for example, a y of 100 past the
					// scroll gives order 130.
					enSR.sortingOrder=180-Mathf.FloorToInt((eny-Game_FieldScrl.scry)/2);
				}
				// カウント
				if(enmutd<=15
				||(27<=enn&&enn<35)
				||(58<=enn&&enn<64)){
					// Counts only frames in which the routine ran, so a muted object still sees
					// ent==0 on its first active frame.
					ent=ent+1;
				}
				if(enmutd>0){
					enmutd=enmutd-1;
					// Even values are opaque and odd values transparent, and the count ends at 0,
					// which is even, so the sprite finishes visible.
					if(Mathf.Abs(enmutd)%2==0){
						enSR.color=new Color(1,1,1,1);
					}else{
						enSR.color=new Color(1,1,1,0);
					}
				}
			}
		}
	}

	void Iyou() {
		//ent==0
		if(ent==0) {
			// 初期化
			enlife=0.75f;
			// Starts moving along whichever axis has the larger distance to the player, at 1.25
			// pixels per frame.
			if(Mathf.Abs(Game_MyCtrl.myy-eny)>Mathf.Abs(Game_MyCtrl.myx-enx)){
				encvx=0;
				encvy=Mathf.Sign(Game_MyCtrl.myy-eny)*1.25f;
			}else{
				encvx=Mathf.Sign(Game_MyCtrl.myx-enx)*1.25f;
				encvy=0;
			}
			encvz=0;
		}
		// キャラパターン制御
		envx=0;envy=0;envz=0;
		// anit runs 0–29 and integer division gives frames 0–5; rows 0–3 are -y, +y, -x and +x, so
		// the sheet holds 24 sprites.
		anit=(anit+1)%30; anic=Mathf.FloorToInt(anit/5);
		if(Mathf.Abs(encvy)>Mathf.Abs(encvx)){ if(encvy<0){ anih=0; }else{ anih=1; } } else { if(encvx<0){ anih=2; }else{ anih=3; } }
		enSR.sprite=Iyou_Chr[anih*6+anic];
		// 動作パターン制御
		if(endie==false) {
			// 移動
			if(Random.Range(0,40)==0){
				if(Mathf.Abs(encvy)>Mathf.Abs(encvx)){
					encvx=Mathf.Sign(Game_MyCtrl.myx-enx)*1.25f;
					encvy=0;
				}else{
					encvx=0;
					encvy=Mathf.Sign(Game_MyCtrl.myy-eny)*1.25f;
				}
			}
			// 重力
			encvz=encvz-0.25f;
			// Gravity is 0.25 per frame, with the fall speed capped at 6.5.
			if(encvz<(-6.5f)){
				encvz=(-6.5f);
			}
			envx=envx+encvx;
			envy=envy+encvy;
			envz=envz+encvz;
			// 接触判定
			shb=new Game_SpHitBG().SpHitBG(enn,enx,eny,enz,px,py,w,h,envx,envy,envz,encvx,encvy,encvz);
			enx=shb.x;
			eny=shb.y;
			encvx=shb.z;
			encvy=shb.w;
			// 耐地面判定
			enz=enz+envz;
			// The ground clamp also sets encvz to exactly 0, which the hopping logic in other
			// routines tests for.
			if(enz<0){
				enz=0;
				encvz=0;
				envz=0;
			}
		}
	}

	/// <summary>
	/// Same walker as above, but faster (3), with more life and a two-frame cycle of 5 ticks per
	/// frame, so the sheet holds 8 sprites.
	/// </summary>
	void Kachan() {
		//ent==0
		if(ent==0) {
			// 初期化
			enlife=2.5f;
			if(Mathf.Abs(Game_MyCtrl.myy-eny)>Mathf.Abs(Game_MyCtrl.myx-enx)){
				encvx=0;
				encvy=Mathf.Sign(Game_MyCtrl.myy-eny)*3;
			}else{
				encvx=Mathf.Sign(Game_MyCtrl.myx-enx)*3;
				encvy=0;
			}
			encvz=0;
		}
		// キャラパターン制御
		envx=0;envy=0;envz=0;
		anit=(anit+1)%10; anic=Mathf.FloorToInt(anit/5);
		if(Mathf.Abs(encvy)>Mathf.Abs(encvx)){ if(encvy<0){ anih=0; }else{ anih=1; } } else { if(encvx<0){ anih=2; }else{ anih=3; } }
		enSR.sprite=Kachan_Chr[anih*2+anic];
		// 動作パターン制御
		if(endie==false) {
			// 移動
			if(Random.Range(0,40)==0){
				if(Mathf.Abs(encvy)>Mathf.Abs(encvx)){
					encvx=Mathf.Sign(Game_MyCtrl.myx-enx)*3;
					encvy=0;
				}else{
					encvx=0;
					encvy=Mathf.Sign(Game_MyCtrl.myy-eny)*3;
				}
			}
			// 重力
			encvz=encvz-0.25f;
			if(encvz<(-6.5f)){
				encvz=(-6.5f);
			}
			envx=envx+encvx;
			envy=envy+encvy;
			envz=envz+encvz;
			// 接触判定
			shb=new Game_SpHitBG().SpHitBG(enn,enx,eny,enz,px,py,w,h,envx,envy,envz,encvx,encvy,encvz);
			enx=shb.x;
			eny=shb.y;
			encvx=shb.z;
			encvy=shb.w;
			// 耐地面判定
			enz=enz+envz;
			if(enz<0){
				enz=0;
				encvz=0;
				envz=0;
			}
		}
	}

	// ジエン：
	void Jien(){
		// 変数宣言
		float[] aim=new float[2];
		//ent==0
		if(ent==0) {
			// 初期化
			enlife=3;
			encvx=0;
			encvy=0;
			encvz=4.125f;
			// Phase 0 hops three times in place; ena[2] counts the remaining hops.
			ena[1]=0;ena[2]=3;
		}
		// キャラパターン制御
		envx=0;envy=0;envz=0;
		anit=(anit+1)%12; anic=Mathf.FloorToInt(anit/2);
		enSR.sprite=Jien_Chr[anic];
		// 動作パターン制御
		if(endie==false) {
			switch(Mathf.FloorToInt(ena[1])){
				// encvz is exactly 0 only after the ground clamp, so each landing uses up one hop
				// and starts the next. When the count hits 0, the object aims at the player and
				// slides at 3.5 with no hop.
				case 0:if(encvz==0){ena[2]--; encvz=4.125f;}
					if(ena[2]==0){ aim[0]=Mathf.Atan2((Game_MyCtrl.myy-eny),(Game_MyCtrl.myx-enx)); aim[1]=Mathf.Sqrt(Mathf.Pow((Game_MyCtrl.myy-eny),2)+Mathf.Pow((Game_MyCtrl.myx-enx),2))
						; ena[1]=1; ena[2]=1;
						encvx=Mathf.Cos(aim[0])*3.5f; encvy=Mathf.Sin(aim[0])*3.5f; encvz=0;} break;
				case 1:if(ena[2]==1){
						// During the slide, coming within 48 pixels on both axes triggers a
						// smaller hop (3.375); landing from it restarts the three-hop cycle.
						if((Mathf.Abs(Game_MyCtrl.myy-eny)<48)&&(Mathf.Abs(Game_MyCtrl.myx-enx)<48)){ ena[2]=0; encvz=3.375f;}
					} else if(ena[2]==0){
						if(encvz==0){ena[1]=0; ena[2]=3;
							encvx=0; encvy=0; encvz=4.125f;}
					} break;
			}
			// 重力
			encvz=encvz-0.25f; if(encvz<(-6.5f)){ encvz=(-6.5f); }
			envx=envx+encvx; envy=envy+encvy; envz=envz+encvz;
			// 接触判定
			shb=new Game_SpHitBG().SpHitBG(enn,enx,eny,enz,px,py,w,h,envx,envy,envz,encvx,encvy,encvz);
			enx=shb.x; eny=shb.y; encvx=shb.z; encvy=shb.w;
			// 耐地面判定
			enz=enz+envz; if(enz<0){ enz=0; encvz=0; envz=0;}
		}
	}

	// クマール：
	void Kumar() {
		//ent==0
		if(ent==0) {
			// 初期化
			enlife=6;
			if(Mathf.Abs(Game_MyCtrl.myy-eny)>Mathf.Abs(Game_MyCtrl.myx-enx)){
				encvx=0;
				encvy=Mathf.Sign(Game_MyCtrl.myy-eny)*0.25f;
			}else{
				encvx=Mathf.Sign(Game_MyCtrl.myx-enx)*0.25f;
				encvy=0;
			}
			encvz=0;
		}
		// キャラパターン制御
		envx=0;envy=0;envz=0;
		anit=(anit+1)%12; anic=Mathf.FloorToInt(anit/2);
		if(Mathf.Abs(encvy)>Mathf.Abs(encvx)){ if(encvy<0){ anih=0; }else{ anih=1; } } else { if(encvx<0){ anih=2; }else{ anih=3; } }
		enSR.sprite=Kumar_Chr[anih*6+anic];
		// 動作パターン制御
		if(endie==false) {
			// 移動
			encvx=Mathf.Min(Mathf.Max((-3)*3/2f,encvx+Mathf.Sign(Game_MyCtrl.myx-enx)*0.0625f),3*3/2f);
			encvy=Mathf.Min(Mathf.Max((-3)*3/2f,encvy+Mathf.Sign(Game_MyCtrl.myy-eny)*0.0625f),3*3/2f);
			// 重力
			encvz=encvz-0.25f;
			if(encvz<(-6.5f)){
				encvz=(-6.5f);
			}
			envx=envx+encvx;
			envy=envy+encvy;
			envz=envz+encvz;
			// 接触判定
			shb=new Game_SpHitBG().SpHitBG(enn,enx,eny,enz,px,py,w,h,envx,envy,envz,encvx,encvy,encvz);
			enx=shb.x;
			eny=shb.y;
			encvx=shb.z;
			encvy=shb.w;
			// 耐地面判定
			enz=enz+envz;
			if(enz<0){
				enz=0;
				encvz=0;
				envz=0;
			}
		}
	}

	// オピュナ：
	void Opuna() {
		//ent==0
		if(ent==0) {
			// 初期化
			enlife=8.75f;
			encvx=0;
			encvy=0;
			encvz=0;
			ena[1]=0;ena[2]=120;
		}
		// キャラパターン制御
		envx=0;envy=0;envz=0;
		switch(Mathf.FloorToInt(ena[1])) {
			case 0: anic=0; break;
			case 1:	anic=1; break;
		}
		// The sprite always faces the player, and the column comes from the phase.
		if(Mathf.Abs(Game_MyCtrl.myy-eny)>Mathf.Abs(Game_MyCtrl.myx-enx)){
			if(Game_MyCtrl.myy-eny<0){ anih=0; }else{ anih=1; }
		} else { if(Game_MyCtrl.myx-enx<0){ anih=2; }else{ anih=3; } }
		enSR.sprite=Opuna_Chr[anih*2+anic];
		// 動作パターン制御
		if(endie==false) {
			// カウント
			ena[2]=ena[2]-1;
			switch(Mathf.FloorToInt(ena[1])) {
				case 0: // 弾を打つ
					// Within the 120-frame phase, fires every 15 frames from 115 down to 25, seven
					// shots in all.
					if(ena[2]==25||ena[2]==40||ena[2]==55||ena[2]==70||ena[2]==85||ena[2]==100||ena[2]==115){
						soundM.sePlay(23,0.75f);
						// Angle in whole degrees 0–359; for example, -90° plus 360 gives 270.
						float angle=Mathf.Atan2(Game_MyCtrl.myy-eny,Game_MyCtrl.myx-enx)*180/Mathf.PI; angle=Mathf.RoundToInt(angle+360)%360;
						enpEB.EnemyBorn(-1,48,enx,eny,enz,false,angle,0,null);
					}else if(ena[2]==0){
						// Followed by a 120-frame phase 1 with eng set, after which firing
						// resumes.
						ena[1]=1; ena[2]=120; eng=true;
					}break;
				case 1:
					if(ena[2]==0){
						ena[1]=0; ena[2]=120; eng=false;
					} break;
			}
			// 重力
			encvz=encvz-0.25f;
			if(encvz<(-6.5f)){
				encvz=(-6.5f);
			}
			envx=envx+encvx;
			envy=envy+encvy;
			envz=envz+encvz;
			// 接触判定
			shb=new Game_SpHitBG().SpHitBG(enn,enx,eny,enz,px,py,w,h,envx,envy,envz,encvx,encvy,encvz);
			enx=shb.x;
			eny=shb.y;
			encvx=shb.z;
			encvy=shb.w;
			// 耐地面判定
			enz=enz+envz;
			if(enz<0){
				enz=0;
				encvz=0;
				envz=0;
			}
		}
	}

	// ハインリッヒ：
	void Heinrich() {
		//ent==0
		if(ent==0) {
			// 初期化
			enlife=7.5f;
			encvx=0;
			encvy=0;
			encvz=0;
			ena[1]=0;ena[2]=45;
		}
		// キャラパターン制御
		envx=0;envy=0;envz=0;
		switch(Mathf.FloorToInt(ena[1])) {
			case 0: anic=0; break;
			case 1:	anic=1; break;
		}
		if(Mathf.Abs(Game_MyCtrl.myy-eny)>Mathf.Abs(Game_MyCtrl.myx-enx)){
			if(Game_MyCtrl.myy-eny<0){ anih=0; }else{ anih=1; }
		} else { if(Game_MyCtrl.myx-enx<0){ anih=2; }else{ anih=3; } }
		enSR.sprite=Heinrich_Chr[anih*2+anic];
		// 動作パターン制御
		if(endie==false) {
			// カウント
			ena[2]=ena[2]-1;
			switch(Mathf.FloorToInt(ena[1])) {
				case 0: // 弾を打つ
					// Waits 45 frames, fires one type-49 shot at the player, then rests for 100
					// frames.
					if(ena[2]==0){
						soundM.sePlay(24,0.75f);
						float angle=Mathf.Atan2(Game_MyCtrl.myy-eny,Game_MyCtrl.myx-enx)*180/Mathf.PI; angle=Mathf.RoundToInt(angle+360)%360;
						enpEB.EnemyBorn(-1,49,enx,eny,enz,false,angle,0,null);
						// 滞留型へ
						ena[1]=1; ena[2]=100;
					}break;
				case 1:
					if(ena[2]==0){
						ena[1]=0; ena[2]=45;
					} break;
			}
			// 重力
			encvz=encvz-0.25f;
			if(encvz<(-6.5f)){
				encvz=(-6.5f);
			}
			envx=envx+encvx;
			envy=envy+encvy;
			envz=envz+encvz;
			// 接触判定
			shb=new Game_SpHitBG().SpHitBG(enn,enx,eny,enz,px,py,w,h,envx,envy,envz,encvx,encvy,encvz);
			enx=shb.x;
			eny=shb.y;
			encvx=shb.z;
			encvy=shb.w;
			// 耐地面判定
			enz=enz+envz;
			if(enz<0){
				enz=0;
				encvz=0;
				envz=0;
			}
		}
	}

	// ロマネスク：
	void Romanesque() {
		//ent==0
		if(ent==0) {
			// 初期化
			enlife=3.75f;
			encvx=0;
			encvy=0;
			encvz=0;
			ena[1]=0;ena[2]=180;
		}
		// キャラパターン制御
		envx=0;envy=0;envz=0;
		switch(Mathf.FloorToInt(ena[1])) {
			case 0: anit=(anit+1)%9; anic=Mathf.FloorToInt(anit/3);
				enSR.sprite=Romanesque_Chr[anic]; break;
			case 1:	anic=3;
				// While ena[2] is above 40 the object backs away, and the direction mapping is
				// swapped so the sprite faces against its motion; index 3 plus the row selects the
				// sprite.
				if(ena[2]>40){ if(Mathf.Abs(encvy)>Mathf.Abs(encvx)){ if(encvy<0){ anih=1; }else{ anih=0; } } else { if(encvx<0){ anih=3; }else{ anih=2; } } } else { if(Mathf.Abs(encvy)>Mathf.Abs(encvx)){ if(encvy<0){ anih=0; }else{ anih=1; } } else { if(encvx<0){ anih=2; }else{ anih=3; } } }
				enSR.sprite=Romanesque_Chr[anih+anic]; break;
		}
		// 動作パターン制御
		if(endie==false) {
			// カウント
			if(!(ena[1]==5&&ena[2]<=39)){
				ena[2]=ena[2]-1;
			}
			switch(Mathf.FloorToInt(ena[1])) {
				case 0: // プレイヤーへ移動
					// Approaches the player at 1.75 on the ground plane and matches height at 1.5
					// unless already within 2.
					float angle=Mathf.Atan2(Game_MyCtrl.myy-eny,Game_MyCtrl.myx-enx);
					encvx=Mathf.Cos(angle)*1.75f; encvy=Mathf.Sin(angle)*1.75f;
					if(Mathf.Abs(Game_MyCtrl.myz-enz)<2){
						encvz=0;
					}else{
						encvz=Mathf.Sign(Game_MyCtrl.myz-enz)*1.5f;
					}
					if(ena[2]==0){
						ena[1]=1; ena[2]=55; // 突進へ
						// After 180 frames it backs off at speed 2 for 15 frames.
						encvx=-Mathf.Cos(angle)*2; encvy=-Mathf.Sin(angle)*2; encvz=0; } break;
				case 1: // 逆方向へ突進
					if(ena[2]==40){
						soundM.sePlay(25,0.75f);
						// Reversing and multiplying by 3.5 gives a dash of 7 toward the player's
						// side; it stops when the 55-frame timer ends.
						encvx=-encvx*3.5f; encvy=-encvy*3.5f; encvz=0; } else if(ena[2]==0){ // 移動ストップ、通常状態へ
							encvx=0; encvy=0; encvz=0;
							ena[1]=0; ena[2]=180; } break;
			}
			// 移動
			envx=envx+encvx;
			envy=envy+encvy;
			envz=envz+encvz;
			// 移動
			enx=enx+envx;
			eny=eny+envy;
			enz=enz+envz;
			// 耐地面判定
			if(enz<0){
				enz=0;
				encvz=0;
				envz=0;
			}
		}
	}
}
