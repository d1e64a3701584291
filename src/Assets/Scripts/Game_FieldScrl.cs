/*
 * Scrolls the field to keep the player near the screen centre and spawns table enemies as their
 * rows or columns enter view. Update skips work while any pause, item box, talk or miss flag is
 * set, and otherwise calls BGScr(false). BGScr steps scry, then scrx, one pixel per pass until the
 * player is centred or a field edge stops it. On each 20-pixel boundary it spawns entries on the
 * edge line just crossed. BGScr(true) skips those per-step spawns and instead spawns every
 * unspawned entry inside the whole window at once, and both modes finish by offsetting the
 * background parent.
 */
using UnityEngine;

public class Game_FieldScrl : MonoBehaviour {

	// フィールドスクロールクラス

	// セット済変数
	public static int scrx;		// X方向スクロール座標
	/// <summary>
	/// Game_EnemyCtrl.EBorn also reads both static scroll values for world placement.
	/// </summary>
	public static int scry;		// Y方向スクロール座標

	// Componentキャッシュ
	private BGParent mainBGP;					// BG親オブジェクト内のスクリプト
	private Game_EnemyBorn enpEB;				// 敵配置親オブジェクト内のスクリプト

	void Awake () {
		// キャッシュ
		mainBGP = GameObject.Find ("BGParent_Main").GetComponent <BGParent> ();
		enpEB = GameObject.Find ("EnemyParent").GetComponent<Game_EnemyBorn> ();
	}
	
	void Update () {
		// ポーズ中は無し
		if (Game_WarpJudge.pausef || Game_WarpJudge.iboxf || Game_WarpJudge.talkf || Game_WarpJudge.missf) return;

		// 処理
		BGScr (false);
	}

	// 画面に応じて背景の位置を変更する処理
	public void BGScr (bool bornf) {
		int i;
		// cutm[0] records the step direction, -1 when the scroll grew and +1 when it shrank.
		// cutm[1] holds the scroll-relative line where spawning happens.
		int[] cutm = new int[2];

		// スクロールバーの制御
		// Y
		while (true) {
			// Each pass moves scry by one pixel toward myy - scry in 119–120, so a value of 125
			// takes five passes. The loop stops at 0 or at fldh*20 - 240.
			cutm[0] = 0;

			// もしも、自機が画面中央80dotの範囲か、
			// 画面最下部か、画面最上部に接していたら、もう動かさない
			if (119 <= Game_MyCtrl.myy - scry && Game_MyCtrl.myy - scry < 121) break;

			// どちらかだけを判定しました。下はバグらなかった
			// Unity式にそのまま真似したところ、最下と最上が逆になってしまった
			if (Game_MyCtrl.myy - scry >= 121 && Game_StageInit.fldh * 20 - 241 < scry) break;
			if (Game_MyCtrl.myy - scry < 119 && scry <= 0) break;


			if (Game_MyCtrl.myy - scry >= 121) {
				cutm[0]--;
				scry ++;
			}
			if (Game_MyCtrl.myy - scry < 119) {
				cutm[0]++;
				scry --;
			}

			// 動いた場所に敵出現判定があり、かつ未出現の敵がいて、その敵がまだ出ていなかったら、
			// 敵を出して出現済にする
			// スクロール位置が見づらくなるのを防ぐため、スクロールを20回に1回行うようにする
			// （ただし別に処理が軽くなるわけでもない。X判定も同様にした）
			// 敵が生成される判定ラインは上左右は（スクロールが）ピッタリ、下は20dot近く
			// （スクロールされた状態に対してなので実際に表示される座標はもう20dot上）余分に取る
			if (!bornf) {
				if (cutm[0] < 0) {
					cutm[1] = 340;
				} else {
					cutm[1] = -120;
				}

				// Row*20, 340 and -120 are all multiples of 20, so the match below can only
				// succeed at these positions.
				if (scry % 20 == 0) {
					// Table columns 0, 1 and 2 hold the column, row and kind. Kind 6 is skipped
					// while romacn > 0, and kinds 27–34 are skipped while bossf is set.
					for (i = 0; i < Game_StageInit.fldenc; i ++) {
						// ロゼッタでかつ、ロゼッタ出現無効なら何もしない
						if (Game_StageInit.flden [i, 2] == 6 && Game_EnemyBorn.romacn > 0) continue;
						// ボス出現直前の場合、ボスより前にいる敵は、出ないようにして出しておく。であると再スクロールしたら出しなおされる……
						// であると、ボスよりも後にいる敵が出ない(ボスの規定番号が27～34の間なので、その間だけ除外する)
						if (27 <= Game_StageInit.flden [i, 2] && Game_StageInit.flden[i, 2] < 35 && Game_WarpJudge.bossf) continue;

						// The flag is set before spawning, so an entry spawns at most once until
						// DestroyEnemy clears it. Negative kinds never spawn here.
						if (Game_StageInit.flden [i, 1] * 20 - scry == cutm [1] && -120 <= Game_StageInit.flden [i, 0] * 20 - scrx && Game_StageInit.flden [i, 0] * 20 - scrx <= 500
							&& 0 <= Game_StageInit.flden [i, 2] && !Game_StageInit.fldenf [i]) {
							// フラグケチり条件緩和：Noで負の場合は何本出しても平気、0～から出してはいけない
							Game_StageInit.fldenf [i] = true;

							// Spawns happen at the cell centre with z 0 and no parent. Only kind
							// 22 passes fldaln[i] as act0.
							if (Game_StageInit.flden [i, 2] == 22) {
								// ロゼッタを出す（アクションデータ付）
								enpEB.EnemyBorn (i, Game_StageInit.flden [i, 2], Game_StageInit.flden [i, 0] * 20 + 10, Game_StageInit.flden [i, 1] * 20 + 10, 0, false, Game_StageInit.fldaln [i], 0, null);
							} else {
								enpEB.EnemyBorn (i, Game_StageInit.flden [i, 2], Game_StageInit.flden [i, 0] * 20 + 10, Game_StageInit.flden [i, 1] * 20 + 10, 0, false, 0, 0, null);
							}
						}
					}
				}
			}
		}

		// X
		while (true) {
			// The x loop mirrors the y loop. It aims for myx - scrx in 199–200 with an upper limit
			// of fldw*20 - 400, spawns on the 500 or -120 line, and requires the row offset to be
			// within -120..340.
			cutm[0] = 0;
			if (199 <= Game_MyCtrl.myx - scrx && Game_MyCtrl.myx - scrx < 201) break;
			if (Game_MyCtrl.myx - scrx >= 201 && Game_StageInit.fldw * 20 - 401 < scrx) break;
			if (Game_MyCtrl.myx - scrx < 199 && scrx <= 0) break;

			if (Game_MyCtrl.myx - scrx >= 201) {
				cutm[0]--;
				scrx ++;
			}
			if (Game_MyCtrl.myx - scrx < 199) {
				cutm[0]++;
				scrx --;
			}



			if (!bornf) {

				if (cutm[0] < 0) {
					cutm[1] = 500;
				} else {
					cutm[1] = -120;
				}

				if (scrx % 20 == 0) {
					for (i = 0; i < Game_StageInit.fldenc; i ++) {
						// ロゼッタでかつ、ロゼッタ出現無効なら何もしない
						if (Game_StageInit.flden [i, 2] == 6 && Game_EnemyBorn.romacn > 0) continue;
						// ボス出現直前の場合、ボスより前にいる敵は、出ないようにして出しておく。であると再スクロールしたら出しなおされる……
						// であると、ボスよりも後にいる敵が出ない(ボスの規定番号が27～34の間なので、その間だけ除外する)
						if (27 <= Game_StageInit.flden [i, 2] && Game_StageInit.flden[i, 2] < 35 && Game_WarpJudge.bossf) continue;

						if (Game_StageInit.flden [i, 0] * 20 - scrx == cutm [1] && -120 <= Game_StageInit.flden [i, 1] * 20 - scry && Game_StageInit.flden [i, 1] * 20 - scry <= 340
							&& 0 <= Game_StageInit.flden [i, 2] && !Game_StageInit.fldenf [i]) {
							// フラグケチり条件緩和：Noで負の場合は何本出しても平気、0～から出してはいけない
							Game_StageInit.fldenf [i] = true;

							if (Game_StageInit.flden [i, 2] == 22) {
								// ロゼッタを出す（アクションデータ付）
								enpEB.EnemyBorn (i, Game_StageInit.flden [i, 2], Game_StageInit.flden [i, 0] * 20 + 10, Game_StageInit.flden [i, 1] * 20 + 10, 0, false, Game_StageInit.fldaln [i], 0, null);
							} else {
								enpEB.EnemyBorn (i, Game_StageInit.flden [i, 2], Game_StageInit.flden [i, 0] * 20 + 10, Game_StageInit.flden [i, 1] * 20 + 10, 0, false, 0, 0, null);
							}
						}
					}
				}
			}
		}

		// The bounds here form the full window, -120..340 vertically and -120..500 horizontally,
		// and they are tested once per entry.
		if (bornf) {
			// スクロール終了直後で、bornテイゴ枠が奇数なら、枠内の敵が出ないので出す
			for (i = 0; i < Game_StageInit.fldenc; i ++) {
				// ロゼッタでかつ、ロゼッタ出現無効なら何もしない
				if (Game_StageInit.flden [i, 2] == 6 && Game_EnemyBorn.romacn > 0) continue;
				// ボス出現直前の場合、ボスより前にいる敵は、出ないようにして出しておく。であると再スクロールしたら出しなおされる……
				// であると、ボスよりも後にいる敵が出ない(ボスの規定番号が27～34の間なので、その間だけ除外する)
				if (27 <= Game_StageInit.flden [i, 2] && Game_StageInit.flden[i, 2] < 35 && Game_WarpJudge.bossf) continue;

				if (-120 <= Game_StageInit.flden [i, 1] * 20 - scry && Game_StageInit.flden [i, 1] * 20 - scry <= 340
					&& -120 <= Game_StageInit.flden [i, 0] * 20 - scrx && Game_StageInit.flden [i, 0] * 20 - scrx <= 500
					&& 0 <= Game_StageInit.flden [i, 2] && !Game_StageInit.fldenf [i]) {
					// フラグケチり条件緩和：Noで負の場合は何本出しても平気、0～から出してはいけない
					Game_StageInit.fldenf [i] = true;

					if (Game_StageInit.flden [i, 2] == 22) {
						// ロゼッタを出す（アクションデータ付）
						enpEB.EnemyBorn (i, Game_StageInit.flden [i, 2], Game_StageInit.flden [i, 0] * 20 + 10, Game_StageInit.flden [i, 1] * 20 + 10, 0, false, Game_StageInit.fldaln [i], 0, null);
					} else {
						enpEB.EnemyBorn (i, Game_StageInit.flden [i, 2], Game_StageInit.flden [i, 0] * 20 + 10, Game_StageInit.flden [i, 1] * 20 + 10, 0, false, 0, 0, null);
					}
				}
			}
		}

		// BG親オブジェクトを動かす
		GetComponent <BGParent> ().OfsBG (new Vector3 ((-scrx - 200) * 0.01f, (-scry - 120) * 0.01f, 0f));

	}
}
