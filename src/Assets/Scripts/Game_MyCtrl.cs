/*
 * Runs the player character once per frame. Input comes from touched on-screen buttons on touch
 * devices, or from input axes and buttons otherwise, and is turned into held, pressed and released
 * flags. Game_WarpJudge's shared flags then choose the branch: an idle sprite, the downed sequence
 * after a miss, or the full sequence of jump, attack, movement, hazards, collision, placement and
 * animation, in that order. State is kept in public static fields. myconvx, myconvy, mysenpx and
 * mysenpy are only read and cleared here, so their values must be set elsewhere. Attack objects
 * and effects are spawned through Game_EnemyBorn.EnemyBorn, and Game_SpHitBG.SpHitBG's result
 * overwrites position and control velocity.
 */
using UnityEngine;

public class Game_MyCtrl : MonoBehaviour {
    /// <summary>
    /// Picks this character's block of 52 sprites (index mychr*52) and the attack branch used for
    /// values 0 to 4.
    /// </summary>
    public static int mychr = 0;//性格
    /// <summary>
    /// Frame length of a normal attack. Other timings come from the integer pfats/3. For example,
    /// 15 gives 5, so a normal hit spawns at frame 10 and the motion ends at 15.
    /// </summary>
    public static int pfats;//攻撃速度
    /// <summary>
    /// Start value of upward control velocity for a ground jump, before the socks bonus of 0.125
    /// each.
    /// </summary>
    public static float pfjh;//ジャンプの高さ
	/// <summary>
	/// Cap on the magnitude of mycvx and mycvy, plus socks*0.125. The cap is halved in a lake or
	/// during the mychr 4 spin.
	/// </summary>
	public static float pfrs;//歩く速度
	/// <summary>
	/// Set to 0 here whenever poison or lake type 3 causes a miss.
	/// </summary>
	public static int mylife;//寿命の秒数
	/// <summary>
	/// Counts those misses. On the fifth one it resets to 0 and lowers socks and gloves by one
	/// each, never below 0.
	/// </summary>
	public static int myilc=0;//寿命で消滅した回数
	/// <summary>
	/// A special needs at least 10, or at least 5 when equipf[6] is set. With equipf[6] it costs 5
	/// instead of emptying the gauge.
	/// </summary>
	public static float mypow=0f;//むず力
	/// <summary>
	/// 0 means no attack, 1 a normal attack and 2 a special, as set in the attack start block.
	/// </summary>
	public static int myatn=0;//攻撃の種類
	/// <summary>
	/// Frame counter within the current attack. It is reset to 0 whenever an attack ends or a miss
	/// happens.
	/// </summary>
	public static int myatt=0;//攻撃動作の時間
	/// <summary>
	/// Eight-direction index. Multiplied by 45 it gives the spawn angle in degrees.
	/// </summary>
	public static int myath=0;//大攻撃の向き（いかりのキック用）
	/// <summary>
	/// Grows by one per frame while attack is held. Values of 30 and 90 pick the stronger hit
	/// objects, and it returns to 0 once the hit object spawns.
	/// </summary>
	public static int myatch=0;//強攻撃タイマー
	/// <summary>
	/// While positive, control velocity is zeroed and the character moves 7 units per frame in its
	/// facing direction. It counts down one per frame.
	/// </summary>
	public static int myswt=0;//レッグバンドでの滑りタイマー
	/// <summary>
	/// A normal attack can start, and a charge can grow, only while this is 0 or less. Some attacks
	/// raise it here.
	/// </summary>
	public static int myatcn=0;//強攻撃中の移動不可タイマー
	/// <summary>
	/// Set to 600 by the mychr 4 special. It counts down while the sprite colour cycles.
	/// </summary>
	public static int mymuts=0;//無敵タイマー
	/// <summary>
	/// While positive, jump, attack start and steering are blocked and the character is pushed
	/// back.
	/// </summary>
	public static int mydam=0;//被ダメタイマー
	/// <summary>
	/// Counts down only once mydam has run out, and makes the sprite blink every frame. The lake
	/// type 3 hit sets it to 120.
	/// </summary>
	public static int mymutd=0;//被ダメ時の無敵
	public static int mytoxt=0;//毒のタイマー
	/// <summary>
	/// Marks that the mychr 3 air jump was used. It is cleared on landing.
	/// </summary>
	public static int mydj=0;//ジャンプの回数
	public static bool myice=false;//氷床状態
	/// <summary>
	/// Any nonzero value slows acceleration and halves the speed cap. The code treats 2 as a poison
	/// countdown that also blocks jumping, and 3 as costing a fur or causing a miss.
	/// </summary>
	public static int mylake=0;//湖の種類
	/// <summary>
	/// Conveyor push, scaled by 1.25 into velocity and cleared every frame after use.
	/// </summary>
	public static int myconvx=0;//ベルトコンベアの影響
	public static int myconvy=0;//ベルトコンベアの影響
	/// <summary>
	/// Only the sign matters: it adds 1.5 per frame in that direction and is then cleared.
	/// </summary>
	public static int mysenpx=0;//分かれ道の影響
	public static int mysenpy=0;//分かれ道の影響
	/// <summary>
	/// Facing, as set from input: 0 down, 1 up, 2 left, 3 right. It selects sprite row myh*13.
	/// </summary>
	public static int myh=0;//向き
    /// <summary>
    /// Field coordinates. Drawing subtracts the scroll, multiplies by 0.01 and lifts the sprite by
    /// z/2.
    /// </summary>
    public static float myx=0f;//座標
    public static float myy=0f;
    public static float myz = 0f;
    /// <summary>
    /// Total movement for this frame. It is zeroed at the start of each frame and rebuilt from
    /// control velocity and pushes.
    /// </summary>
    public static float myvx=0f;//速度
    public static float myvy=0f;
    public static float myvz = 0f;
    /// <summary>
    /// Control velocity carried from frame to frame, with acceleration and friction applied by the
    /// input code.
    /// </summary>
    public static float mycvx=0f;//操作による速度
    public static float mycvy=0f;
    public static float mycvz = 0f;
    /// <summary>
    /// Position history, newest at index 0. The oldest of the 45 entries is dropped each active
    /// frame.
    /// </summary>
    public static float[] myox = new float[45];//足跡を残すときに使用する過去の座標等
    public static float[] myoy = new float[45];
    /// <summary>
    /// Turns myh into a multiple of 90 degrees for spawning. For example, facing down (0) gives
    /// 3*90=270.
    /// </summary>
    int[] shoth={3,1,2,0};//剣の向きに応じたオブジェクト追加用角度調整
	/// <summary>
	/// Row chosen by myh. The column counts frames since the spin point of a mychr 4 normal attack
	/// and picks which facing row to draw.
	/// </summary>
	int[,] spinh={{0,3,1,2},{0,1,3,2},{0,2,1,3},{0,2,3,1}};
    int anic=0;//アニメーション種類
    int anit=0;//アニメーションタイマー
    /// <summary>
    /// [0,k] is held, [1,k] pressed this frame, [2,k] released this frame. k runs 0 up, 1 down, 2
    /// left, 3 right, 4 jump, 5 attack, 6 special, 7 pause, 8 item box.
    /// </summary>
    bool[,] btn=new bool[3,9];//押してるボタン
    /// <summary>
    /// Raw button state for this frame. itsbtno keeps the previous frame's state for edge
    /// detection.
    /// </summary>
    bool[] itsbtnf = new bool[9];
    bool[] itsbtno = new bool[9];
    /// <summary>
    /// Collider offset and size truncated to ints and passed to the collision routine. py has the
    /// height lift removed.
    /// </summary>
    int px = 0;//当たり判定
    int py = 0;//当たり判定
    int w = 0;//当たり判定
    int h = 0;//当たり判定
    
    public Sprite[] Chr;
	
	bool itsf=false;//スマホかどうか
	int itc=0;//指の数
	float itx=0f;//指のx座標
	float ity=0f;//指のy座標
	/// <summary>
	/// One mask per button, in the same order as the btn columns.
	/// </summary>
	public LayerMask[] ckLM;//どのゲームオブジェクトに背面から指が接しているかを判定する足場
	/// <summary>
	/// Holds SpHitBG's packed result: x and y are the new position, z and w the new mycvx and
	/// mycvy.
	/// </summary>
	Vector4 shb;//複数の戻り値を設定する(x,y,mcx,mcy)
	Vector3 lip;//指の座標
	Vector2 tp;
	Collider2D col;
	
	//手足のゲームオブジェクトを格納
    SpriteRenderer mySR;
    BoxCollider2D myBC;
    Game_ItemBox iboxIB;
    Game_EnemyBorn enpEB;
    Game_WarpJudge bgWJ;
    SoundManager soundM;
	
	/// <summary>
	/// Caches components from objects found by name. A missing object makes GetComponent throw
	/// here. It also picks the touch input path and starts with the item box hidden.
	/// </summary>
	void Start () {
        mySR = this.GetComponent<SpriteRenderer>();
        myBC = this.GetComponent<BoxCollider2D>();
        iboxIB = GameObject.Find("ItemBox").GetComponent<Game_ItemBox>();
        enpEB = GameObject.Find("EnemyParent").GetComponent<Game_EnemyBorn>();
        bgWJ = GameObject.Find("BGParent_Main").GetComponent<Game_WarpJudge>();
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        itsf=Input.touchSupported;
        iboxIB.ShowIB(false);
	}
	
	void Update () {
		
		//指がどの足場にあるか判定
		if(itsf){
			// Touch path: clear all flags, then set any button whose tagged collider lies under
			// any finger, so several fingers combine by OR.
			for(int i=0;i<9;i++){
				itsbtnf[i]=false;
			}
			itc=Input.touchCount;
			for(int i=0;i<itc;i++){
				itx=Input.touches[i].position.x;
				ity=Input.touches[i].position.y;
				tp=Camera.main.ScreenToWorldPoint(new Vector3(itx,ity,0));
				col=Physics2D.OverlapPoint(tp,ckLM[0]);
				if(col!=null&&col.gameObject.tag=="Button_UpArrow"){
					itsbtnf[0]=true;
				}
				col=Physics2D.OverlapPoint(tp,ckLM[1]);
				if(col!=null&&col.gameObject.tag=="Button_DownArrow"){
					itsbtnf[1]=true;
				}
				col=Physics2D.OverlapPoint(tp,ckLM[2]);
				if(col!=null&&col.gameObject.tag=="Button_LeftArrow"){
					itsbtnf[2]=true;
				}
				col=Physics2D.OverlapPoint(tp,ckLM[3]);
				if(col!=null&&col.gameObject.tag=="Button_RightArrow"){
					itsbtnf[3]=true;
				}
                col = Physics2D.OverlapPoint(tp, ckLM[4]);
				if(col!=null&&col.gameObject.tag=="Button_Jump"){
					itsbtnf[4]=true;
				}
                col = Physics2D.OverlapPoint(tp, ckLM[5]);
				if(col!=null&&col.gameObject.tag=="Button_Attack"){
					itsbtnf[5]=true;
				}
                col = Physics2D.OverlapPoint(tp, ckLM[6]);
				if(col!=null&&col.gameObject.tag=="Button_Special"){
					itsbtnf[6]=true;
				}
                col = Physics2D.OverlapPoint(tp, ckLM[7]);
				if(col!=null&&col.gameObject.tag=="Button_Pause"){
					itsbtnf[7]=true;
				}
                col = Physics2D.OverlapPoint(tp, ckLM[8]);
				if(col!=null&&col.gameObject.tag=="Button_ItemBox"){
					itsbtnf[8]=true;
				}
			}
		}else{
			// Keyboard and pad path: only the sign of each raw axis matters, which gives four
			// digital directions.
			itsbtnf[0]=Input.GetAxisRaw("Arrow_Y")>0;
			itsbtnf[1]=Input.GetAxisRaw("Arrow_Y")<0;
			itsbtnf[2]=Input.GetAxisRaw("Arrow_X")<0;
			itsbtnf[3]=Input.GetAxisRaw("Arrow_X")>0;
			itsbtnf[4]=Input.GetButton("Jump");
			itsbtnf[5]=Input.GetButton("Attack");
			itsbtnf[6]=Input.GetButton("Special");
			itsbtnf[7]=Input.GetButton("Pause");
			itsbtnf[8]=Input.GetButton("ItemBox");
		}
		
		//ボタンの押し始め、押し終わりを格納
        if(itsbtnf[0]){
			btn[0,0]=true;
			btn[1,0]=!itsbtno[0];
			btn[2,0]=false;
			itsbtno[0]=true;
        }else{
			btn[0,0]=false;
			btn[1,0]=false;
			btn[2,0]=itsbtno[0];
			itsbtno[0]=false;
        }
		if(itsbtnf[1]){
			btn[0,1]=true;
			btn[1,1]=!itsbtno[1];
			btn[2,1]=false;
			itsbtno[1]=true;
        }else{
			btn[0,1]=false;
			btn[1,1]=false;
			btn[2,1]=itsbtno[1];
			itsbtno[1]=false;
        }
		if(itsbtnf[2]){
			btn[0,2]=true;
			btn[1,2]=!itsbtno[2];
			btn[2,2]=false;
			itsbtno[2]=true;
        }else{
			btn[0,2]=false;
			btn[1,2]=false;
			btn[2,2]=itsbtno[2];
			itsbtno[2]=false;
        }
		if(itsbtnf[3]){
			btn[0,3]=true;
			btn[1,3]=!itsbtno[3];
			btn[2,3]=false;
			itsbtno[3]=true;
        }else{
			btn[0,3]=false;
			btn[1,3]=false;
			btn[2,3]=itsbtno[3];
			itsbtno[3]=false;
        }
		if(itsbtnf[4]){
			btn[0,4]=true;
			btn[1,4]=!itsbtno[4];
			btn[2,4]=false;
			itsbtno[4]=true;
        }else{
			btn[0,4]=false;
			btn[1,4]=false;
			btn[2,4]=itsbtno[4];
			itsbtno[4]=false;
        }
		if(itsbtnf[5]){
			btn[0,5]=true;
			btn[1,5]=!itsbtno[5];
			btn[2,5]=false;
			itsbtno[5]=true;
        }else{
			btn[0,5]=false;
			btn[1,5]=false;
			btn[2,5]=itsbtno[5];
			itsbtno[5]=false;
        }
		if(itsbtnf[6]){
			btn[0,6]=true;
			btn[1,6]=!itsbtno[6];
			btn[2,6]=false;
			itsbtno[6]=true;
        }else{
			btn[0,6]=false;
			btn[1,6]=false;
			btn[2,6]=itsbtno[6];
			itsbtno[6]=false;
        }
		if(itsbtnf[7]){
			btn[0,7]=true;
			btn[1,7]=!itsbtno[7];
			btn[2,7]=false;
			itsbtno[7]=true;
        }else{
			btn[0,7]=false;
			btn[1,7]=false;
			btn[2,7]=itsbtno[7];
			itsbtno[7]=false;
        }
		if(itsbtnf[8]){
			btn[0,8]=true;
			btn[1,8]=!itsbtno[8];
			btn[2,8]=false;
			itsbtno[8]=true;
        }else{
			btn[0,8]=false;
			btn[1,8]=false;
			btn[2,8]=itsbtno[8];
			itsbtno[8]=false;
        }

        // When gamef is 0 the character is only drawn, using the first sprite of its block with
        // default flips and colour.
        if (Game_WarpJudge.gamef == 0) {
            mySR.sprite = Chr[mychr * 52];
            mySR.flipX = false;
            mySR.flipY = false;
            mySR.color = new Color(1f, 1f, 1f, 1f);
        } else if (Game_WarpJudge.gamef == 1) {
            // Adds back the lift written to the collider offset at the end of the last frame to
            // recover the base offset. The scale check avoids dividing by zero.
            px = (int)myBC.offset.x;
            if (transform.localScale.y == 0f) { py = (int)myBC.offset.y; } else py = (int)(myBC.offset.y + myz / 2f / transform.localScale.y / 100f);
            w = (int)myBC.size.x;
            h = (int)myBC.size.y;
            //速度初期化
            myvx = 0f;
            myvy = 0f;
            myvz = 0f;

            //ポーズ開閉
            if (btn[1,7]) {
                soundM.sePlay(4, 0.75f);
                Game_WarpJudge.pausef = !Game_WarpJudge.pausef;
            }
            //アイテムボックス開閉
            if (btn[1,8]) {
                // The box can always be closed. It opens only when the player is grounded, still,
                // not attacking or charging, and neither damaged nor invincible.
                if (Game_WarpJudge.iboxf || (myatn == 0 && myatch <= 0 && myatcn <= 0 && mymuts <= 0 && mydam <= 0 && myz == 0f && mycvx == 0f && mycvy == 0f && mycvz == 0f)) {
                    soundM.sePlay(4, 0.75f);
                    Game_WarpJudge.iboxf = !Game_WarpJudge.iboxf;
                    iboxIB.ShowIB(Game_WarpJudge.iboxf);
                }
            }

            // Paused, item box open or talking: all movement and timers freeze.
            if (!Game_WarpJudge.pausef && !Game_WarpJudge.iboxf && !Game_WarpJudge.talkf) {

                if (Game_WarpJudge.missf) {
                    //やられたあとの処理
                    if (Game_WarpJudge.missc >= 180) {
                        myz = 0f;
                        mycvx = 0f;
                        mycvy = 0f;
                        mycvz = 0f;
                        if (mylake == 0) { mySR.sprite = Chr[mychr * 52 + (myh * 13 + 11) % 52]; } else mySR.sprite = Chr[mychr * 52 + (myh * 13 + 12) % 52];
                        mySR.color = new Color(1f, 1f, 1f, 1f);
                        enpEB.EnemyBorn(-1, 75, myx, myy, myz, false, 0, 0, null);//倒れる
                    }
                    Game_WarpJudge.missc -= 1;
                    //伏せっているときは、追われるのと吹き飛びのみで移動する
                    myvx += mycvx;
                    myvy += mycvy;
                    myvz += mycvz;
                    myx += myvx;
                    myy += myvy;
                    myz += myvz;
                    // Example: myx=250 with scrx=0 gives world x 0.5. The sorting order falls as y
                    // rises, so lower characters draw in front.
                    transform.position = new Vector3((myx - Game_FieldScrl.scrx - 200f) * 0.01f, (myy - Game_FieldScrl.scry + myz / 2 - 120f) * 0.01f, 0f);
                    mySR.sortingOrder = 180 - Mathf.FloorToInt((myy - Game_FieldScrl.scry) / 2f);
                } else {
                    //ジャンプ処理(必ず他の処理より先に行う)
                    //湖の処理など他の処理よりジャンプが優先しないよう、mylakeが2と3の場合を除外した
                    //ジャンプ以外ではキャラ右下部分の壁を抜け落ちないようにするが(当たり判定でz軸の移動を判定していない)、ジャンプではそれを行わないようにしたい
                    if (btn[1,4] && mydam <= 0 && myswt <= 0 && myatn != 2 && mylake != 2) {
                        if (myz == 0f) {
                            soundM.sePlay(5, 0.75f);
                            mycvz = pfjh + Game_WarpJudge.socks * 0.125f;
                        } else if (mychr == 3 && mydj == 0) {//ブーツのジャンプ回数追加
                            soundM.sePlay(5, 0.75f);
                            mydj = 1;
                            mycvz = 3.75f + Game_WarpJudge.socks * 0.125f;
                        }
                    }
                    //被ダメージ時はジャンプを途中でやめられないようにする
                    if (!btn[0,4] && mycvz > 0f && mydam <= 0) {
                        mycvz -= 0.25f;
                    }

                    //やられたあとではないとき（ジャンプ処理、攻撃種類取得、空中の動作を含む）
                    if (myatn == 1) {
                        //攻撃中
                        if (mychr == 1) {
                            //アクの攻撃時間計算
                            //ならし値
                            if (myatt != Mathf.FloorToInt(pfats / 3) * 2 + 1) {
                                myatt += 1;
                            }
                        } else if (mychr == 2) {
                            // For mychr 2, while a slide runs, the counter holds just past the
                            // spawn frame. It resumes after the slide ends.
                            if (myswt <= 0) {
                                myatt += 1;
                            } else if (myatt != Mathf.FloorToInt(pfats / 3) * 2 + 1) {
                                myatt += 1;
                            }
                        } else if (mychr == 4) {
                            // For mychr 4, holding attack moves the counter back 4 frames whenever
                            // it reaches the spawn frame plus 4. This keeps the spin going. For
                            // example, with pfats 15 it loops 10 to 13.
                            myatt += 1;
                            if (btn[0,5] && myatt == Mathf.FloorToInt(pfats / 3) * 2 + 4) {
                                myatt -= 4;
                            }
                        } else {
                            myatt += 1;
                        }
                        if (myatt == Mathf.FloorToInt(pfats / 3) * 2) {
                            //弱攻撃オブジェクト作成
                            switch (mychr) {
                                case 0:
                                    soundM.sePlay(7, 0.75f);
                                    // Charge picks the object: under 30, under 90, or 90 and
                                    // above.
                                    if (myatch < 30) { enpEB.EnemyBorn(-1, 35, myx, myy, myz, false, shoth[myh] * 90, 1f, null); } else if (myatch < 90) { enpEB.EnemyBorn(-1, 36, myx, myy, myz, false, shoth[myh] * 90, 1f, null); } else { enpEB.EnemyBorn(-1, 37, myx, myy, myz, false, shoth[myh] * 90, 1f, null); }
                                    break;
                                case 1:
                                    soundM.sePlay(9, 0.75f);
                                    // Two held axes pick a diagonal (1, 3, 5, 7). Otherwise facing
                                    // maps right to 0, up to 2, left to 4 and down to 6. Times 45,
                                    // up plus left gives 135 degrees.
                                    if (btn[0,0] && btn[0,2]) {
                                        myath = 3;
                                    } else if (btn[0,0] && btn[0,3]) {
                                        myath = 1;
                                    } else if (btn[0,1] && btn[0,2]) {
                                        myath = 5;
                                    } else if (btn[0,1] && btn[0,3]) {
                                        myath = 7;
                                    } else {
                                        if (myh == 0) {
                                            myath = 6;
                                        } else if (myh == 1) {
                                            myath = 2;
                                        } else if (myh == 2) {
                                            myath = 4;
                                        } else if (myh == 3) {
                                            myath = 0;
                                        }
                                    }
                                    if (myatch < 90) {
                                        myatcn++;
                                        enpEB.EnemyBorn(-1, 39, myx, myy, myz, false, myath * 45, 1f, null);
                                    } else {
                                        // A full charge fires three objects: the aimed angle plus
                                        // 22 and minus 22, written as +338 so the modulo stays
                                        // positive.
                                        myatcn += 3;
                                        enpEB.EnemyBorn(-1, 40, myx, myy, myz, false, myath * 45, 1f, null);
                                        enpEB.EnemyBorn(-1, 40, myx, myy, myz, false, (myath * 45 + 22) % 360, 1f, null);
                                        enpEB.EnemyBorn(-1, 40, myx, myy, myz, false, (myath * 45 + 338) % 360, 1f, null);
                                    }
                                    break;
                                case 2:
                                    soundM.sePlay(10, 0.75f);
                                    // A full charge starts a 40-frame slide.
                                    if (myatch < 90) { enpEB.EnemyBorn(-1, 42, myx, myy, myz, false, shoth[myh], 1f, null); } else { myswt = 40; enpEB.EnemyBorn(-1, 43, myx, myy, myz, false, shoth[myh], 1f, null); }
                                    break;
                                case 3:
                                    soundM.sePlay(7, 0.75f);
                                    myatcn++;
                                    if (myatch < 90) { enpEB.EnemyBorn(-1, 45, myx, myy, myz, false, shoth[myh] * 90, 1f, null); } else { enpEB.EnemyBorn(-1, 46, myx, myy, myz, false, shoth[myh] * 90, 1f, null); }
                                    break;
                                case 4:
                            soundM.sePlay(9, 0.75f);
                                    enpEB.EnemyBorn(-1, 47, myx, myy, myz, false, myh, 1f, null);
                                    break;
                            }
                            // The charge is spent once the hit spawns.
                            myatch = 0;
                        }
                        // Normal attack ends. Any slide is also cut off.
                        if (myatt >= pfats) {
                            //モーション終了時処理
                            myatn = 0;
                            myatt = 0;
                            myswt = 0;
                        }

                    } else if (myatn == 2) {
                        //必殺攻撃中
                        if (mychr == 1) {
                            if (myatt != Mathf.FloorToInt(pfats / 3) * 4 + 1) {
                                myatt += 1;
                            }
                        } else {
                            myatt += 1;
                        }
                        if (mychr == 4) {
                            //むず力吸収
                            if (myatt == 1) {
                                soundM.sePlay(1, 0.75f);
                                mymuts = 600;
                            }
                        } else if (myatt == Mathf.FloorToInt(pfats / 3) * 4) {
                            //必殺攻撃中
                            switch (mychr) {
                                case 0:
                                    soundM.sePlay(8, 0.75f);
                                    enpEB.EnemyBorn(-1, 38, myx, myy, myz, false, shoth[myh] * 90, 1f, null);
                                    break;
                                case 1:
                                    soundM.sePlay(10, 0.75f);
                            if (btn[0,0] && btn[0,2]) {
                                        myath = 3;
                                    } else if (btn[0,0] && btn[0,3]) {
                                        myath = 1;
                                    } else if (btn[0,1] && btn[0,2]) {
                                        myath = 5;
                                    } else if (btn[0,1] && btn[0,3]) {
                                        myath = 7;
                                    } else {
                                        if (myh == 0) {
                                            myath = 6;
                                        } else if (myh == 1) {
                                            myath = 2;
                                        } else if (myh == 2) {
                                            myath = 4;
                                        } else if (myh == 3) {
                                            myath = 0;
                                        }
                                    }
                                    myatcn++;
                                    enpEB.EnemyBorn(-1, 41, myx, myy, myz, false, myath * 45, 1f, null);
                                    break;
                                case 2:
                                    soundM.sePlay(11, 0.75f);
                            // Eight objects, one every 45 degrees.
                            for (int i = 0; i < 8; i++) {
                                        enpEB.EnemyBorn(-1, 44, myx, myy, myz, false, i * 45, 1f, null);
                                    }
                                    break;
                                case 3:
                                    soundM.sePlay(12, 0.75f);
                            enpEB.ClashEnemys();
                                    break;
                            }
                        }
                        //モーション終了時処理
                        if (mychr == 1) {
                            if (myatt >= Mathf.FloorToInt(pfats / 3) * 5) {
                                myatn = 0;
                                myatt = 0;
                            }
                        } else if (mychr == 4) {
                            if (myatt >= 1) {
                                myatn = 0;
                                myatt = 0;
                            }
                        } else if (myatt >= Mathf.FloorToInt(pfats / 3) * 7) {
                            myatn = 0;
                            myatt = 0;
                        }
                    }

                    //攻撃開始処理(攻撃中はできないようにする)
                    if (myatn == 0 && mydam <= 0 && mylake == 0) {
                        if (btn[1,5] || (!btn[0,5] && myatch > 0)) {
                            if (myatcn <= 0) {
                                myatn = 1;
                                mySR.color = new Color(1f, 1f, 1f, 1f);
                            }
                        }
                        // A special needs enough gauge, no charge in progress and the player on
                        // the ground. It then redraws the gauge.
                        if (mypow >= 10f || (Game_WarpJudge.equipf[6] && mypow >= 5f)) {
                            if (btn[1,6] && myatch <= 0 && myz == 0f) {
                                myatn = 2;
                                if (Game_WarpJudge.equipf[6]) { mypow = Mathf.Max(mypow - 5f, 0f); } else mypow = 0f;
                                bgWJ.DrawGuage(1);
                            }
                        }
                        // The charge grows only while nothing else is going on. mychr 4 never
                        // charges.
                        if (btn[0,5] && mychr != 4 && myatn == 0 && myatcn <= 0) {
                            myatch++;
                        }
                    }

                    //移動処理(空中、攻撃中、湖の処理を含む)
                    if (mydam <= 0 && myswt <= 0) {
                        //向きの取得
                        if ((mychr != 2 && mychr != 4) || (myatn != 1 || myatt < Mathf.FloorToInt(pfats / 3) * 2)) {
                            if (btn[0,1]) {
                                if (btn[0,2]) {
                                    if (Mathf.Abs(mycvx) < Mathf.Abs(mycvy)) { myh = 0; } else myh = 2;
                                } else if (btn[0,3]) {
                                    if (Mathf.Abs(mycvx) < Mathf.Abs(mycvy)) { myh = 0; } else myh = 3;
                                } else {
                                    myh = 0;
                                }
                            } else if (btn[0,0]) {
                                if (btn[0,2]) {
                                    if (Mathf.Abs(mycvx) < Mathf.Abs(mycvy)) { myh = 1; } else myh = 2;
                                } else if (btn[0,3]) {
                                    if (Mathf.Abs(mycvx) < Mathf.Abs(mycvy)) { myh = 1; } else myh = 3;
                                } else {
                                    myh = 1;
                                }
                            } else if (btn[0,2]) { myh = 2; } else if (btn[0,3]) { myh = 3; }
                        }

                        //速度の取得
                        if (myatn != 2) {
                            if (btn[0,1]) {
                                if (mylake != 0f) {
                                    mycvy -= 0.0625f;
                                } else if (myice) { mycvy -= 0.041666668f; } else mycvy -= 0.125f;
                            } else if (btn[0,0]) {
                                if (mylake != 0f) {
                                    mycvy += 0.0625f;
                                } else if (myice) { mycvy += 0.041666668f; } else mycvy += 0.125f;
                            } else {
                                if (mycvy != 0f) {
                                    if (mylake != 0) {
                                        mycvy -= Mathf.Sign(mycvy) * 0.0625f;
                                    } else if (myice) { mycvy -= Mathf.Sign(mycvy) * 0.041666668f; } else mycvy -= Mathf.Sign(mycvy) * 0.125f;
                                }
                                if (Mathf.Abs(mycvy) < 0.125f) { mycvy = 0f; }
                            }
                            if (btn[0,2]) {
                                if (mylake != 0f) {
                                    mycvx -= 0.0625f;
                                } else if (myice) { mycvx -= 0.041666668f; } else mycvx -= 0.125f;
                            } else if (btn[0,3]) {
                                if (mylake != 0f) {
                                    mycvx += 0.0625f;
                                } else if (myice) { mycvx += 0.041666668f; } else mycvx += 0.125f;
                            } else {
                                if (mycvx != 0f) {
                                    if (mylake != 0) {
                                        mycvx -= Mathf.Sign(mycvx) * 0.0625f;
                                    } else if (myice) { mycvx -= Mathf.Sign(mycvx) * 0.041666668f; } else mycvx -= Mathf.Sign(mycvx) * 0.125f;
                                }
                                if (Mathf.Abs(mycvx) < 0.125f) { mycvx = 0f; }
                            }
                        } else {
                            if (mycvy != 0f) {
                                if (mylake != 0) {
                                    mycvy -= Mathf.Sign(mycvy) * 0.0625f;
                                } else if (myice) { mycvy -= Mathf.Sign(mycvy) * 0.041666668f; } else mycvy -= Mathf.Sign(mycvy) * 0.125f;
                            }
                            if (Mathf.Abs(mycvy) < 0.125f) { mycvy = 0f; }
                            if (mycvx != 0f) {
                                if (mylake != 0) {
                                    mycvx -= Mathf.Sign(mycvx) * 0.0625f;
                                } else if (myice) { mycvx -= Mathf.Sign(mycvx) * 0.041666668f; } else mycvx -= Mathf.Sign(mycvx) * 0.125f;
                            }
                            if (Mathf.Abs(mycvx) < 0.125f) { mycvx = 0f; }
                        }
                        // Speed cap. For example, pfrs 2 with socks 4 gives 2.5, or 1.25 in a
                        // lake.
                        if (mylake != 0 || (mychr == 4 && myatn == 1)) {
                            if (Mathf.Abs(mycvy) > (pfrs + Game_WarpJudge.socks * 0.125f) / 2f) {
                                mycvy = Mathf.Sign(mycvy) * (pfrs + Game_WarpJudge.socks * 0.125f) / 2f;
                            }
                            if (Mathf.Abs(mycvx) > (pfrs + Game_WarpJudge.socks * 0.125f) / 2f) {
                                mycvx = Mathf.Sign(mycvx) * (pfrs + Game_WarpJudge.socks * 0.125f) / 2f;
                            }
                        } else {
                            if (Mathf.Abs(mycvy) > (pfrs + Game_WarpJudge.socks * 0.125f)) {
                                mycvy = Mathf.Sign(mycvy) * (pfrs + Game_WarpJudge.socks * 0.125f);
                            }
                            if (Mathf.Abs(mycvx) > (pfrs + Game_WarpJudge.socks * 0.125f)) {
                                mycvx = Mathf.Sign(mycvx) * (pfrs + Game_WarpJudge.socks * 0.125f);
                            }
                        }
                    } else {
                        //被ダメ、スベリ
                        mycvx = 0f;
                        mycvy = 0f;
                    }

                    //z軸の操作による速度減少
                    mycvz -= 0.25f;
                    if (mycvz < -6.5f) { mycvz = -6.5f; }

                    //強攻撃の溜め中の点滅処理
                    if (myatn == 0 && mydam <= 0) {
                        if (myatch % 4 == 1) {
                            if (myatch >= 90) {
                                soundM.sePlay(0, 0.625f);
                            } else if (myatch >= 30) { soundM.sePlay(0, 0.3125f); }
                        }
                        if (mymutd <= 0) {
                            if (myatch % 4 < 2) {
                                if (myatch >= 90) {
                                    mySR.color = new Color(1f, 0.5f, 0.5f, 1f);
                                } else if (myatch >= 30) { mySR.color = new Color(0.5f, 1f, 1f, 1f); }
                            } else { mySR.color = new Color(1f, 1f, 1f, 1f); }
                        }
                    }

                    //各種タイマー処理
                    if (myswt > 0) { myswt -= 1; }
                    if (mydam > 0) {
                        mydam -= 1;
                    } else if (mymutd > 0) {
                        mymutd -= 1;
                        if (Mathf.Abs(mymutd) % 2 == 0) {
                            mySR.color = new Color(1f, 1f, 1f, 1f);
                        } else mySR.color = new Color(1f, 1f, 1f, 0f);
                    }
                    if (mymuts > 0) {
                        mymuts--;
                        if (Mathf.Abs(mymuts) % 8 / 2 == 0) {
                            mySR.color = new Color(1f, 1f, 1f, 1f);
                        } else if (Mathf.Abs(mymuts) % 8 / 2 == 2) { mySR.color = new Color(0f, 0f, 0f, 1f); } else mySR.color = new Color(0.5f, 0.5f, 0.5f, 1f);
                    }

                    //毒処理
                    if (mylake == 2) {
                        if (mydam <= 0) {
                            if (mytoxt > 0) {
                                mytoxt--;
                                if (Mathf.Abs(mytoxt) % 60 == 59) {
                                    soundM.sePlay(2, 0.75f);
                                } else if (mytoxt <= 120 && Mathf.Abs(mytoxt) % 15 == 14) { soundM.sePlay(2, 0.375f); }
                                if (Mathf.Abs(mytoxt) % 10 < 5) {
                                    mySR.color = new Color(1f, 1f, 1f, 1f);
                                } else mySR.color = new Color(0.75f, 1f, 0.75f, 1f);
                            } else {
                                soundM.sePlay(17, 0.75f);
                                soundM.bgmStop();
                                mylife = 0;
                                myatn = 0;
                                myatt = 0;
                                Game_WarpJudge.missf = true;
                                Game_WarpJudge.missc = 180;
                                myilc += 1;
                                if (myilc >= 5) {
                                    myilc = 0;
                                    Game_WarpJudge.socks = Mathf.Max(Game_WarpJudge.socks - 1, 0);
                                    Game_WarpJudge.gloves = Mathf.Max(Game_WarpJudge.gloves - 1, 0);
                                }
                            }
                        }
                    } else if (mylake == 3) {
                        // Each hit uses one fur and gives 120 frames of blinking. With no fur left
                        // it counts as a miss.
                        if (mydam <= 0 && mymutd <= 0) {
                            if (Game_WarpJudge.fur > 0) {
                                soundM.sePlay(14, 0.75f);
                                Game_WarpJudge.fur -= 1;
                                mymutd = 120;
                            } else {
                                soundM.sePlay(14, 0.75f);
                                soundM.sePlay(17, 0.75f);
                                soundM.bgmStop();
                                mylife = 0;
                                myatn = 0;
                                myatt = 0;
                                Game_WarpJudge.missf = true;
                                Game_WarpJudge.missc = 180;
                                myilc += 1;
                                if (myilc >= 5) {
                                    myilc = 0;
                                    Game_WarpJudge.socks = Mathf.Max(Game_WarpJudge.socks - 1, 0);
                                    Game_WarpJudge.gloves = Mathf.Max(Game_WarpJudge.gloves - 1, 0);
                                }
                            }
                        }
                    } else {
                        // Out of poison the timer refills to 300. Colour is reset only when
                        // leaving a countdown.
                        if (mytoxt < 300) {
                            mySR.color = new Color(1f, 1f, 1f, 1f);
                        }
                        mytoxt = 300;
                    }

                    //ベルトコンベアや分かれ道に巻き込まれる処理
                    myvx += myconvx * 1.25f;
                    myvy += myconvy * 1.25f;
                    if (mysenpx != 0) {
                        myvx += Mathf.Sign(mysenpx) * 1.5f;
                    }
                    if (mysenpy != 0) {
                        myvy += Mathf.Sign(mysenpy) * 1.5f;
                    }
                    myconvx = 0;
                    myconvy = 0;
                    mysenpx = 0;
                    mysenpy = 0;

                    //座標を移動
                    myvx += mycvx;
                    myvy += mycvy;
                    myvz += mycvz;
                    //被ダメ時はちょっとキャラが吹き飛ぶ
                    if (mydam > 0) {
                        if (myh == 0) {
                            myvy += 0.75f;
                        } else if (myh == 1) {
                            myvy -= 0.75f;
                        } else if (myh == 2) {
                            myvx += 0.75f;
                        } else if (myh == 3) { myvx -= 0.75f; }
                    }
                    //スリップ中に向いている方向へ高速移動する処理
                    if (myswt > 0) {
                        if (myh == 0) {
                            myvy -= 7f;
                        } else if (myh == 1) {
                            myvy += 7f;
                        } else if (myh == 2) {
                            myvx -= 7f;
                        } else if (myh == 3) { myvx += 7f; }
                    }
                    // The landing sound plays only on the frame z crosses from above 0 to 0 or
                    // below. Landing clamps z and clears all vertical velocity.
                    myz += myvz;
                    if (myz <= 0f && myz - myvz > 0f) {
                        soundM.sePlay(6, 0.75f);
                    }
                    if (myz < 0f) {
                        mydj = 0;
                        myz = 0f;
                        mycvz = 0f;
                        myvz = 0f;
                    }
                    // Takeoff spawns kind 73 at ground level, with size taken from (w+h)/2 in
                    // integer division.
                    if (myz > 0f && myz - myvz <= 0f) {
                        enpEB.EnemyBorn(-1, 73, myx, myy, 0f, false, Mathf.Round((w + h) / 2), 1f, null);
                    }

                    //当たり判定
                    shb = new Game_SpHitBG().SpHitBG(-1, myx, myy, myz, px, py, w, h, myvx, myvy, myvz, mycvx, mycvy, mycvz);
                    myx = shb.x;
                    myy = shb.y;
                    mycvx = shb.z;
                    mycvy = shb.w;

                    //座標反映
                    if (transform.localScale.y == 0f) {
                        myBC.offset = new Vector2(myBC.offset.x, py);//あたり判定
                    } else myBC.offset = new Vector2(myBC.offset.x, py - myz / 2f / transform.localScale.y / 100f);
                    transform.position = new Vector3((myx - Game_FieldScrl.scrx - 200f) * 0.01f, (myy - Game_FieldScrl.scry + myz / 2f - 120f) * 0.01f, 0f);
                    mySR.sortingOrder = 180 - Mathf.FloorToInt((myy - Game_FieldScrl.scry) / 2f);

                    //足跡情報更新
                    for (int i = 43; i >= 0; i--) {
                        myox[i + 1] = myox[i];
                        myoy[i + 1] = myoy[i];
                    }
                    myox[0] = myx;
                    myoy[0] = myy;

                    //テクスチャの設定(テクスチャの更新をswitchの外部にしたのは、ゲーム開始時に右下にいると判定に引っかかったことがあるから)
                    if (mydam > 0) {
                        anic = 10;
                    } else if (myatn != 0) {
                        //アクの縦攻撃の特別処理
                        if (mychr == 1) {
                            // myatn scales the threshold (×2 normal, ×4 special). The strike frame
                            // shows only for the 2 frames after it.
                            if (myatt < Mathf.FloorToInt(pfats / 3) * myatn * 2) {
                                anic = 7;
                            } else if (myatt < Mathf.FloorToInt(pfats / 3) * myatn * 2 + 2) { anic = 8; } else anic = 7;
                        } else {
                            if ((mychr == 2 || mychr == 3) && myatn == 2) {
                                if (myatt < Mathf.FloorToInt(pfats / 3) * 4) {
                                    anic = 8;
                                } else anic = 7;
                            } else if (mychr == 4 && myatn == 1) {
                                if (myatt < Mathf.FloorToInt(pfats / 3) * 2) {
                                    anic = 7;
                                } else anic = spinh[myh, myatt - Mathf.FloorToInt(pfats / 3) * 2] * 13 + 8;
                            } else if (myatt < Mathf.FloorToInt(pfats / 3) * myatn * 2) {
                                anic = 7;
                            } else anic = 8;
                        }
                    } else if (myz == 0f) {
                        if (mylake != 0) {
                            anic = 9;
                        } else if (mycvx == 0f && mycvy == 0f && !btn[0,1] && !btn[0,0] && !btn[0,2] && !btn[0,3]) {
                            anic = 0;
                        } else {
                            // Walk cycle: anit loops 0 to 29 and shows frames 1 to 6, changing
                            // every 5 frames.
                            anit = (anit + 1) % 30;
                            anic = anit / 5 + 1;
                        }
                    } else if (myz > 0f) { if (mycvz > 0f) { anic = 6; } else anic = 1; }
                    mySR.sprite = Chr[mychr * 52 + (myh * 13 + anic) % 52];
                }
            }
        }
	}

    /// <summary>
    /// Puts the character 16 units below the given point, stops control motion and draws frame 0 of
    /// row 1, the up-facing row, without changing myh.
    /// </summary>
    public void TalkPos(float x,float y){
        myx=x;
        myy=y-16f;
        mycvx=0f;
        mycvy=0f;
        mycvz=0f;
        transform.position = new Vector3((myx - Game_FieldScrl.scrx - 200f) * 0.01f, (myy - Game_FieldScrl.scry + myz - 120f) * 0.01f, 0f);
        mySR.sortingOrder = 180 - Mathf.FloorToInt((myy - Game_FieldScrl.scry) / 2f);
        mySR.sprite=Chr[mychr*52+13];
    }
}
