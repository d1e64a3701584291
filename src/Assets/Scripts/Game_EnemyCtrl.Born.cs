/*
 * Sets up a freshly placed enemy and holds its per-enemy state. EBorn caches scene components by
 * object name. A switch on the kind number then sets the BoxCollider2D box and the two hit codes
 * in enhitt, and for some kinds it also shifts the spawn point, picks the first action value or
 * sets the scale. After the switch it converts field pixels to world units against the scroll from
 * Game_FieldScrl, sets the sorting order and resets motion, action and trail state. The getters
 * and setters expose that state, and DestroyEnemy clears the entry's Game_StageInit.fldenf flag,
 * which lets BGScr spawn that entry again.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Game_EnemyCtrl : MonoBehaviour {

	// 敵をセットする
	public void EBorn(int id, int num, float x, float y, float z, bool die, float act0, float act1, GameObject parent){
		// 指定したオブジェクトを変数にキャッシュ
		myOB = GameObject.Find ("My");
		// These lookups run on every EBorn call, so EBorn must run before anything uses the cached
		// references. GameObject.Find returns null when no object has the name, and the chained
		// GetComponent calls would then throw.
		enSR = GetComponent <SpriteRenderer> ();
		enBC = GetComponent <BoxCollider2D> ();
		enpEB = GameObject.Find ("EnemyParent").GetComponent<Game_EnemyBorn> ();
		mainBGP = GameObject.Find ("BGParent_Main").GetComponent<BGParent> ();
		bgWJ = GameObject.Find ("BGParent_Main").GetComponent<Game_WarpJudge> ();
		soundM = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();


		// 詳細情報の代入
		switch (num){
		// Every case writes enhitt[0] and enhitt[1], which GetHitT returns. Kinds with the same
		// box and the same codes share one branch.
		case 0:			// 赤キラー
		case 1:			// 緑キラー
		case 2:			// だんご赤キラー
		case 3:			// だんご緑キラー
		case 4:			// だんごマロ
		case 5:			// 小マロ
		case 6:			// ↓だけマロ
		case 7:			// →だけマロ
		case 8:			// 以下同じ
		case 9:
		case 14:
		case 15:
		case 16:
		case 27:
		case 30:
		case 32:
		case 56:
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (14, 14);
			enhitt [0] = 1;
			enhitt [1] = 1;
			break;
		case 58:			// 赤キラー（～黄色）
		case 59:			// 緑キラー（～黄色）
		case 60:			// だんご赤キラー（～薄橙）
		case 61:			// だんご緑キラー（～薄橙）
		case 62:			// だんごマロ（～橙）
		case 63:			// 小マロ（～橙）
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (14, 14);
			enhitt [0] = 0;
			enhitt [1] = 1;
			break;
		case 10:		// 土管
		case 11:
		case 12:
		case 13:
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (30, 30);
			// Spawn points arrive at a cell centre, so (110,110) becomes (120,100). This moves the
			// 30×30 box's centre onto a cell corner.
			x += 10;
			y -= 10;
			enhitt [0] = 3;
			enhitt [1] = 2;
			break;
		case 17:		// たまたま
		case 18:		// 以下同じ
			// Kind 17 reads the cells above and below, and kind 18 reads the cells left and right.
			// The cell index is floor(y/20)*fldw + floor(x/20), so x=110, y=50 gives column 5, row
			// 2, and the cell above is row 1. The edge tests come first, which keeps the row or
			// column ±1 inside the field before the neighbours are read.
			if (num == 17) {
				// Yで
				if (Mathf.FloorToInt(y / 20) <= 0) {
					// 一番上なら下向き
					act0 = 1f;
				} else if (Mathf.FloorToInt(y / 20) >= Game_StageInit.fldh - 1) {
					// 一番下なら上向き
					act0 = 0f;
				} else if(Game_StageInit.fldhit[(Mathf.FloorToInt(y / 20) - 1) * Game_StageInit.fldw + Mathf.FloorToInt(x / 20)] == Game_StageInit.fldhit[(Mathf.FloorToInt(y / 20) + 1) * Game_StageInit.fldw + Mathf.FloorToInt(x / 20)]){
					// 上下が当たり判定設定値同じ（=乗ることのできるもの）なら突き出す
					act0 = 2f;
				} else if(Game_StageInit.fldhit[(Mathf.FloorToInt(y / 20) - 1) * Game_StageInit.fldw + Mathf.FloorToInt(x / 20)] == 0){
					// 上が当たり判定設定値0（=すり抜けられるもの）なら上向き
					act0 = 0f;
				} else {
					// それ以外なら下向き
					act0 = 1f;
				}
			} else {
				// Xで
				if (Mathf.FloorToInt(x / 20) <= 0) {
					// 一番左なら右向き
					act0 = 1f;
				} else if (Mathf.FloorToInt(x / 20) >= Game_StageInit.fldw - 1) {
					// 一番右なら左向き
					act0 = 0f;
				} else if(Game_StageInit.fldhit[Mathf.FloorToInt(y / 20) * Game_StageInit.fldw + (Mathf.FloorToInt(x / 20) - 1)] == Game_StageInit.fldhit[Mathf.FloorToInt(y / 20) * Game_StageInit.fldw + (Mathf.FloorToInt(x / 20) + 1)]){
					// 左右が当たり判定設定値同じ（=乗ることのできるもの）なら突き出す
					act0 = 2f;
				} else if(Game_StageInit.fldhit[Mathf.FloorToInt(y / 20) * Game_StageInit.fldw + (Mathf.FloorToInt(x / 20) - 1)] == 0){
					// 左が当たり判定設定値0（=すり抜けられるもの）なら左向き
					act0 = 0f;
				} else {
					// それ以外なら右向き
					act0 = 1f;
				}
			}
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (14, 14);
			enhitt [0] = 0;
			enhitt [1] = 2;
			break;
		case 19:		// ファイア
		case 29:
			enBC.offset = new Vector2 (0, 0);
			// A zero-size box with both codes 0 leaves these kinds without a collider area.
			enBC.size = new Vector2 (0, 0);
			enhitt [0] = 0;
			enhitt [1] = 0;
			break;
		case 20:		// パープー
			// Tile code 61 under the spawn cell flips this kind downward. The offset, the 6-pixel
			// y shift and act0 all change together.
			if (Game_StageInit.fld [Mathf.FloorToInt(y / 20) * Game_StageInit.fldw + Mathf.FloorToInt(x / 20)] == 61) {
				// 負（上向き）ブロック上にいるなら、オフセットを変更して下向きにする
				enBC.offset = new Vector2 (0, -24);
				enBC.size = new Vector2 (10, 46);
				y -= 6;
				act0 = 1;
			} else {
				// それ以外なら、オフセットを変更して上向きにする
				enBC.offset = new Vector2 (0, 24);
				enBC.size = new Vector2 (10, 46);
				y += 6;
				act0 = 0;
			}
			// The zero y scale also makes the offset correction after the switch skip this kind,
			// which avoids a division by zero.
			transform.localScale = new Vector3 (0.01f, 0.0f, transform.localScale.z);
			enhitt [0] = 2;
			enhitt [1] = 0;
			break;
		case 21:		// ノコ
			// Tile codes 61, 62 and 63 give act0 0, 1 and 2. Any other tile gives 3.
			if (Game_StageInit.fld [Mathf.FloorToInt(y / 20) * Game_StageInit.fldw + Mathf.FloorToInt(x / 20)] == 61) {
				// 上を向く
				act0 = 0;
			} else if (Game_StageInit.fld [Mathf.FloorToInt(y / 20) * Game_StageInit.fldw + Mathf.FloorToInt(x / 20)] == 62) {
				// 右を向く
				act0 = 1;
			} else if (Game_StageInit.fld [Mathf.FloorToInt(y / 20) * Game_StageInit.fldw + Mathf.FloorToInt(x / 20)] == 63) {
				// 下を向く
				act0 = 2;
			} else {
				// とりあえず左を向いておく
				act0 = 3;
			}
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (0, 0);
			enhitt [0] = 0;
			enhitt [1] = 0;
			break;
		case 22:		// バブル
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (10, 10);
			enhitt [0] = 1;
			enhitt [1] = 0;
			break;
		case 23:		// 風□
		case 24:		// 風◇↓↑
		case 25:		// 風火↓↑
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (10, 10);
			enhitt [0] = 1;
			enhitt [1] = 0;
			break;
		case 26:		// ホーミング
			// Only act0 = 7 with act1 of 40 or more starts half-transparent.
			if (act0 == 7f && act1 >= 40f) {
				// じわじわ上げの発射への予備デザイン
				enSR.color = new Color (1f, 1f, 1f, 0.5f);
			}
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (14, 14);
			enhitt [0] = 1;
			enhitt [1] = 0;
			break;
		case 28:		// メガ
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (102, 102);
			x -= 10;
			enhitt [0] = 1;
			enhitt [1] = 1;
			break;
		case 31:		// ファイアブロス
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (22, 22);
			enhitt [0] = 1;
			enhitt [1] = 1;
			break;
		case 33:		// チョロプー
		case 34:		// 気球チョロプー
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (46, 46);
			enhitt [0] = 1;
			enhitt [1] = 1;
			break;
		case 35:		// 亀
		case 36:		// 以下同じ
		case 39:
		case 40:
		case 45:
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (14, 14);
			// For these shell kinds, act1 = 0 gives codes (1,0) and any other act1 gives (0,0).
			// The same rule repeats in the branches below.
			if (act1 == 0) {
				enhitt [0] = 1;
				enhitt [1] = 0;
			} else {
				enhitt [0] = 0;
				enhitt [1] = 0;
			}
			break;
		case 37:		// ノコ亀
		case 38:		// 以下同じ
		case 41:
		case 44:
		case 46:
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (18, 18);
			if (act1 == 0) {
				enhitt [0] = 1;
				enhitt [1] = 0;
			} else {
				enhitt [0] = 0;
				enhitt [1] = 0;
			}
			break;
		case 42:		// ドカン亀
		case 43:		// 以下同じ
		case 67:
			enBC.offset = new Vector2 (0, 0);
			// act0 picks the orientation: 3 and 1 give a tall 18×38 box, and 2 and others give a
			// wide 38×18 box. The spawn point moves 28 pixels along that axis, so act0 = 3 at
			// y=110 gives y=82.
			if (act0 == 3f) {
				enBC.size = new Vector2 (18, 38);
				y -= 28;
			} else if (act0 == 1f) {
				enBC.size = new Vector2 (18, 38);
				y += 28;
			} else if (act0 == 2f) {
				enBC.size = new Vector2 (38, 18);
				x -= 28;
			} else {
				enBC.size = new Vector2 (38, 18);
				x += 28;
			}
			if (act1 == 0) {
				enhitt [0] = 1;
				enhitt [1] = 0;
			} else {
				enhitt [0] = 0;
				enhitt [1] = 0;
			}
			break;
		case 47:		// タートルキング
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (62, 62);
			if (act1 == 0) {
				enhitt [0] = 1;
				enhitt [1] = 0;
			} else {
				enhitt [0] = 0;
				enhitt [1] = 0;
			}
			break;
		case 48:		// トゲトゲ
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (10, 10);
			enhitt [0] = 1;
			enhitt [1] = 0;
			break;
		case 49:		// チョロプー（火壁）
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (22, 22);
			enhitt [0] = 1;
			enhitt [1] = 0;
			break;
		case 50:		// かべえ
		case 64:
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (18, 18);
			enhitt [0] = 2;
			enhitt [1] = 0;
			break;
		case 51:		// ヘイホー緑
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (18, 18);
			enhitt [0] = 4;
			enhitt [1] = 0;
			break;
		case 52:		// ヘイホー青
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (10, 10);
			enhitt [0] = 4;
			enhitt [1] = 0;
			break;
		case 53:		// ジュゲム
		case 54:		// クリボーター
		case 57:		// クリボー
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (14, 14);
			if (num == 57) {
				// クリボーだけ空飛ばない
				enhitt [0] = 1;
				enhitt [1] = 0;
			} else {
				enhitt [0] = 1;
				enhitt [1] = 1;
			}
			break;
		case 55:		// エキボ
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (18, 18);
			enhitt [0] = 3;
			enhitt [1] = 1;
			break;
		case 65:		// 追尾ファイア
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (22, 22);
			enhitt [0] = 2;
			enhitt [1] = 0;
			break;
		case 66:		// ドッスン
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (18, 18);
			enhitt [0] = 3;
			enhitt [1] = 0;
			break;
		case 68:		// 隠しヘイホー
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (18, 18);
			enhitt [0] = 1;
			enhitt [1] = 1;
			break;
		case 69:		// ロゼッタ
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (10, 10);
			// The kind's hit codes depend on whether a parent object was passed.
			if(parent == null){
				// 親子なしならX無敵
				enhitt [0] = 1;
				enhitt [1] = 1;
			} else {
				// 親子ならX有効
				enhitt [0] = 1;
				enhitt [1] = 0;
			}
			break;
		case 70:		// プクプク
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (18, 18);
			enhitt [0] = 1;
			enhitt [1] = 0;
			break;
		case 71:		// ボスガード
		case 72:		// ボス小
			enBC.offset = new Vector2 (0, 0);
			// Both kinds get a uniform scale of (act0 + 1) × 0.01, so act0 = 4 gives 0.05. Kind 71
			// has a zero box and codes (0,0), while 72 follows the act1 rule.
			if (num == 71) {
				enBC.size = new Vector2 (0, 0);
				enhitt [0] = 0;
				enhitt [1] = 0;
			} else {
				enBC.size = new Vector2 (26, 26);
				if (act1 == 0) {
					enhitt [0] = 1;
					enhitt [1] = 0;
				} else {
					enhitt [0] = 0;
					enhitt [1] = 0;
				}
			}
			// 規定ではscalexyが0.5で挿入されてしまう。挿入してから0.1から明示的に指定してみる
			transform.localScale =  new Vector3 ((act0 + 1) * 0.01f, (act0 + 1) * 0.01f, transform.localScale.z);
			break;
		case 73:		// ボスA
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (0, 0);
			enhitt [0] = 0;
			enhitt [1] = 0;
			// act0 = 24 gives scale 0.01 and act0 = 48 gives 0.02.
			transform.localScale =  new Vector3 (act0 / 24f * 0.01f, act0 / 24f * 0.01f, transform.localScale.z);
			break;
		case 74:		// ボスB
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (0, 0);
			enhitt [0] = 0;
			enhitt [1] = 0;
			break;
		case 75:		// ボスC
			enBC.offset = new Vector2 (0, 0);
			enBC.size = new Vector2 (0, 0);
			enhitt [0] = 0;
			enhitt [1] = 0;
			break;
		}
		// The sprite is raised by z below, so this lowers the box by half that height in local
		// units. With z=20 and scale.y=0.01, the offset drops by 10 local units, which is 10 field
		// pixels.
		if (transform.localScale.y != 0)
			enBC.offset = new Vector2 (enBC.offset.x, enBC.offset.y - z / 2 / transform.localScale.y / 100);
		// Field pixels become world units at 0.01 per pixel after subtracting the scroll. With
		// x=250 and scrx=100, x becomes 1.5, and z raises the drawn y.
		transform.position = new Vector3 ((x - Game_FieldScrl.scrx) * 0.01f, (y - Game_FieldScrl.scry + z) * 0.01f, 0f);
		// 表示優先度はY座標で（チョロプー系は表示優先度が高い値に）
		if(num == 71 || num == 72){
			// Kinds 71/72 and 73 use fixed orders, and 74 draws one above the player's sprite.
			// Other kinds use 180 - floor((y - scry)/2), so y - scry = 100 gives 130.
			enSR.sortingOrder = 203;
		} else if(num == 73){
			enSR.sortingOrder = 121;
		} else if(num == 74){
			enSR.sortingOrder = myOB.GetComponent<SpriteRenderer> ().sortingOrder + 1;
		} else {
			enSR.sortingOrder = 180 - Mathf.FloorToInt((y - Game_FieldScrl.scry) / 2);
		}
		// EnemyCtrlオブジェクトの各変数を代入
		enid = id;
		// All motion, angle, timer, action slots 2–4, guard and enmutd values are reset here, so
		// the new enemy inherits none of them.
		enn = num;
		enx = x;
		eny = y;
		enz = z;
		envx = 0;
		envy = 0;
		envz = 0;
		encvx = 0;
		encvy = 0;
		encvz = 0;
		ent = 0;
		endie = die;
		ena[0] = act0;
		ena[1] = act1;
		ena[2] = 0;
		ena[3] = 0;
		ena[4] = 0;
		eng = false;
		enmutd = 0;
		enp = parent;

		// The ten trail slots are the ones GetOPos reads. An index outside 0–9 throws.
		for (int i = 0; i < 10; i++) {
			enox [i] = 0;
			enoy [i] = 0;
			enoz [i] = 0;
		}

		// 当たり判定を配列に格納する処理は無し
	}
	
	/// <summary>
	/// Only the stored field coordinates change; transform.position is not touched here.
	/// </summary>
	public void SetPos(Vector3 pos){
		// 敵を移動するメソッド
		// XとYとZをまとめて変更するのを許可
		enx = pos.x;
		eny = pos.y;
		enz = pos.z;
	}
	
	public void SetVec(Vector3 vec){
		// enの速度を変えるメソッド
		envx = vec.x;
		envy = vec.y;
		envz = vec.z;
	}
	
	public void SetCVec(Vector3 cvec){
		// enの角度を変えるメソッド
		encvx = cvec.x;
		encvy = cvec.y;
		encvz = cvec.z;
	}
	
	public Vector3 GetPos(){
		// 敵の位置を返すメソッド
		return new Vector3 (enx, eny, enz);
	}
	
	public Vector3 GetVec(){
		// 敵の速度を返すメソッド
		return new Vector3 (envx, envy, envz);
	}
	
	public Vector3 GetCVec(){
		// 敵の角度を返すメソッド
		return new Vector3 (encvx, encvy, encvz);
	}

	/// <summary>
	/// backt selects one of the ten trail slots that EBorn zeroes.
	/// </summary>
	public Vector3 GetOPos(int backt){
		// xn個前の残像にあった位置を返すメソッド
		return new Vector3 (enox[backt], enoy[backt], enoz[backt]);
	}
	
	/// <summary>
	/// Index 0 returns px, 1 returns py and 2 returns w. Any other value returns h.
	/// </summary>
	public int GetCol(int bnum){
		// 敵の当たり判定を出すメソッド
		if(bnum == 0){
			return px;
		} else if(bnum == 1){
			return py;
		} else if(bnum == 2){
			return w;
		} else {
			return h;
		}
	}
	
	public float GetLife(){
		// 敵の残りライフを返すメソッド
		return enlife;
	}
	
	public bool GetDie(){
		// 死亡を返すメソッド
		return endie;
	}
	
	/// <summary>
	/// EBorn writes slots 0–4. There is no bounds check on n.
	/// </summary>
	public float GetAct(int n){
		// n番目のアクションデータを返すメソッド
		return ena[n];
		
	}

	public bool GetGuard(){
		// エビガードフラグ
		return eng;
		
	}
	
	/// <summary>
	/// Only indices 0 and 1 are set by EBorn.
	/// </summary>
	public int GetHitT(int n){
		// 敵の当たり判定設定を指定するメソッド
		return enhitt[n];
	}

	// オブジェクトを削除するメソッド
	public void DestroyEnemy(){
		// The boss reference is cleared first, so Game_WarpJudge never keeps a pointer to a
		// destroyed boss.
		if (Game_WarpJudge.bossob == gameObject) {
			// ボスなら、ボスのオブジェクトキャッシュを消す
			Game_WarpJudge.bossob = null;
		}

		// An enid of -1 has no table entry to clear. Any other id reopens its fldenf slot for
		// spawning by BGScr.
		if (enid != -1) {
			Game_StageInit.fldenf [enid] = false;
		}
		Destroy (gameObject);
	}
}
