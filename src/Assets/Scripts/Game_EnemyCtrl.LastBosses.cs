/*
 * Two per-frame behaviour routines for boss enemies. Each runs a state machine in which ena[1]
 * holds the current state and ena[2] is that state's countdown. On each call a routine first does
 * its setup when ent is 0, then clears the per-frame step envx/envy/envz. It then picks a sprite
 * from a facing row (anih) and a frame (anic), runs the current state, and adds the velocity encv*
 * into the position. Boss6 uses gravity and Game_SpHitBG wall collision. Boss7 moves freely, and
 * once endie is set it counts down a death sequence that ends by setting Game_WarpJudge flags and
 * FadeChange.isFadeOut.
 */
using UnityEngine;
using System.Collections.Generic;					// リスト、キュー、スタックなど利用可能
using UnityEngine.UI;

public partial class Game_EnemyCtrl : MonoBehaviour {

	// ボス００６
	private void Boss6(){

		// Scratch values for this call only: nums holds an angle and a speed or target pair,
		// recomputed wherever it is used.
		int loop_i = 0;
		float[] nums = new float[2];

		// Setup when ent is 0: 30 life, no velocity, and idle state 0 with a 30-frame countdown.
		if(ent == 0){
			enlife = 30.0f;
			bgWJ.OnBoss(5, this.gameObject, 30.0f);
			encvx = 0.0f;
			encvy = 0.0f;
			encvz = 0.0f;
			ena[1] = 0.0f;
			ena[2] = 30.0f;
			// 会話の呼び出し
			if(Game_WarpJudge.stage != 8){
				GameObject.Find("BGParent_Main").GetComponent<Game_AllyTalk>().StartTalk(54);
			}
		}

		// env* hold only this frame's step, so they are cleared before velocity is added and never
		// carry over between frames.
		envx = 0.0f;
		envy = 0.0f;
		envz = 0.0f;

		// アニメーション
		if(endie == false){
			// Facing rule used throughout: if the vertical gap is larger, row 0 is used for
			// negative and row 1 for positive; otherwise row 2 for negative x and row 3 for
			// positive x. States 0, 4 and 5 face the player; the others face along the velocity.
			switch((int)ena[1]){
				case 0:
					anic = 0;
					if(Mathf.Abs(Game_MyCtrl.myy - eny) > Mathf.Abs(Game_MyCtrl.myx - enx)){
						if(Game_MyCtrl.myy - eny < 0){
							anih = 0;
						}
						else{
							anih = 1;
						}
					}
					else{
						if(Game_MyCtrl.myx - enx < 0){
							anih = 2;
						}
						else{
							anih = 3;
						}
					}
					break;
				case 1:
					// anit cycles 0 to 29, and integer division by 5 gives walking frames 1 to 6.
					// For example, anit 29 gives 5 + 1 = 6.
					anit = (anit + 1) % 30;
					anic = anit / 5 + 1;
					if(Mathf.Abs(encvy) > Mathf.Abs(encvx)){
						if(encvy < 0){
							anih = 0;
						}
						else{
							anih = 1;
						}
					}
					else{
						if(encvx < 0){
							anih = 2;
						}
						else{
							anih = 3;
						}
					}
					break;
				case 2:
					anic = 2;
					// The rows are swapped here because the knockback velocity points away from
					// the player, so the sprite keeps facing the player while it slides back.
					if(Mathf.Abs(encvy) > Mathf.Abs(encvx)){
						if(encvy < 0){
							anih = 1;
						}
						else{
							anih = 0;
						}
					}
					else{
						if(encvx < 0){
							anih = 3;
						}
						else{
							anih = 2;
						}
					}
					break;
				case 3:
					// The cycle of 12 gives anit/5 values 0 to 2, so the dash uses frames 1 to 3.
					anit = (anit + 1) % 12;
					anic = anit / 5 + 1;
					if(Mathf.Abs(encvy) > Mathf.Abs(encvx)){
						if(encvy < 0){
							anih = 0;
						}
						else{
							anih = 1;
						}
					}
					else{
						if(encvx < 0){
							anih = 2;
						}
						else{
							anih = 3;
						}
					}
					break;
				case 4:
					// Frame 7 is the wind-up; frame 8 starts from count 7, when state 4 fires its
					// fan.
					if(ena[2] > 7.0f){
						anic = 7;
					}
					else{
						anic = 8;
					}
					if(Mathf.Abs(Game_MyCtrl.myy - eny) > Mathf.Abs(Game_MyCtrl.myx - enx)){
						if(Game_MyCtrl.myy - eny < 0){
							anih = 0;
						}
						else{
							anih = 1;
						}
					}
					else{
						if(Game_MyCtrl.myx - enx < 0){
							anih = 2;
						}
						else{
							anih = 3;
						}
					}
					break;
				case 5:
					// Frame 8 matches state 5's firing window, which begins once the count is 150
					// or below.
					if(ena[2] > 150.0f){
						anic = 7;
					}
					else{
						anic = 8;
					}
					if(Mathf.Abs(Game_MyCtrl.myy - eny) > Mathf.Abs(Game_MyCtrl.myx - enx)){
						if(Game_MyCtrl.myy - eny < 0){
							anih = 0;
						}
						else{
							anih = 1;
						}
					}
					else{
						if(Game_MyCtrl.myx - enx < 0){
							anih = 2;
						}
						else{
							anih = 3;
						}
					}
					break;
				case 6:
					anic = 7;
					if(Mathf.Abs(encvy) > Mathf.Abs(encvx)){
						if(encvy < 0){
							anih = 0;
						}
						else{
							anih = 1;
						}
					}
					else{
						if(encvx < 0){
							anih = 2;
						}
						else{
							anih = 3;
						}
					}
					break;
				case 7:
					// The spin steps through rows 0 to 3, changing every 3 frames.
					anit = (anit + 1) % 12;
					anic = 8;
					anih = anit / 3;
					break;
			}
		}
		else{
			// The death pose is frame 9, with facing reversed against the velocity as in state 2.
			anic = 9;
			if(Mathf.Abs(encvy) > Mathf.Abs(encvx)){
				if(encvy < 0){
					anih = 1;
				}
				else{
					anih = 0;
				}
			}
			else{
				if(encvx < 0){
					anih = 3;
				}
				else{
					anih = 2;
				}
			}
		}
		// Each facing row holds 10 sprites, so the index is row × 10 + frame.
		enSR.sprite = Boss6_Chr[(anih * 10) + anic];

		if(endie == false){
			switch((int)ena[1]){
				case 0:
					ena[2]--;
						
					// 行動決定
					if(ena[2] == 0){
						ena[1] = 1;
						ena[2] = (Random.Range(0, 12) * 30) + 30;
						nums[0] = Random.Range(0, 24) * 15 / 180.0f * Mathf.PI;
						nums[1] = (Random.Range(0, 14) * 0.25f) + 1.0f;
						encvx = Mathf.Cos(nums[0]) * nums[1];
						encvy = Mathf.Sin(nums[0]) * nums[1];
						encvz = 0.0f;
					}
					break;
				case 1:
					ena[2]--;

					if(ena[2] == 0){
						// With a one-in-three chance, the boss leaps toward (fldw×10, fldh×10).
						// The upward speed is 5.625, and gravity takes 0.25 per frame before each
						// step, so the heights 5.375, 5.125 and so on sum to zero after 44 steps.
						// That matches the /44 spread of the horizontal velocity.
						if(Random.Range(0, 3) == 0){
							soundM.sePlay(5, 0.75f);
							ena[1] = 6;
							ena[2] = 0;
							encvx = (((Game_StageInit.fldw * 10) - enx) / 44.0f);
							encvy = (((Game_StageInit.fldh * 10) - eny) / 44.0f);
							encvz = 5.625f;
						}
						else{
							soundM.sePlay(25, 0.75f);
							// Otherwise the boss dashes at the player at speed 6 for distance/6
							// frames, with a minimum of 1. For example, a distance of 100 gives 16
							// frames and covers 96 units.
							nums[0] = Mathf.Atan2((Game_MyCtrl.myy - eny), (Game_MyCtrl.myx - enx));
							nums[1] = Mathf.Sqrt(Mathf.Pow((Game_MyCtrl.myy - eny), 2) + Mathf.Pow((Game_MyCtrl.myx - enx), 2));
							ena[1] = 3;
							ena[2] = Mathf.Max(1, Mathf.Floor(nums[1] / 6));
							encvx = Mathf.Cos(nums[0]) * 6;
							encvy = Mathf.Sin(nums[0]) * 6;
							encvz = 0.0f;
						}
					}
					else if(ena[2] % 30 == 0){
						nums[0] = Random.Range(0, 24) * 15 / 180.0f * Mathf.PI;
						nums[1] = (Random.Range(0, 14) * 0.25f) + 1.0f;
						encvx = Mathf.Cos(nums[0]) * nums[1];
						encvy = Mathf.Sin(nums[0]) * nums[1];
					}

					// 主人公の攻撃を調べる
					if(Game_MyCtrl.mychr != 4){
						if(Game_MyCtrl.myatn == 1){
							if(Game_MyCtrl.myatt == Mathf.FloorToInt(Game_MyCtrl.pfats / 3) * 2){
								soundM.sePlay(5, 0.75f);
								soundM.sePlay(9, 0.75f);
								ena[1] = 2;
								ena[2] = 0;
								enz = 0.0f;
								if(Mathf.Abs(Game_MyCtrl.myy - eny) > Mathf.Abs(Game_MyCtrl.myx - enx)){
									encvx = -(Mathf.Sign(Game_MyCtrl.myx - enx) * 2.5f);
									encvy = 0.0f;
								}
								else{
									encvx = 0.0f;
									encvy = -(Mathf.Sign(Game_MyCtrl.myy - eny) * 2.5f);
								}
								encvz = 3.125f;
								eng = true;
							}
						}
					}
					break;
				case 2:
					// Landing is detected by the floor clamp zeroing encvz. ena[2] is set to 1 so
					// that state 0's decrement reaches 0 on the next frame and picks a new action
					// at once.
					if(encvz == 0){
						soundM.sePlay(6, 0.75f);
						ena[1] = 0;
						ena[2] = 1;
						encvx = 0.0f;
						encvy = 0.0f;
						encvz = 0.0f;
						eng = false;
					}

					// 主人公の攻撃を調べる
					if(Game_MyCtrl.mychr != 4){
						if(Game_MyCtrl.myatn == 1){
							if(Game_MyCtrl.myatt == Mathf.FloorToInt(Game_MyCtrl.pfats / 3) * 2){
								soundM.sePlay(5, 0.75f);
								soundM.sePlay(9, 0.75f);
								ena[1] = 2;
								ena[2] = 0;
								enz = 0.0f;
								if(Mathf.Abs(Game_MyCtrl.myy - eny) > Mathf.Abs(Game_MyCtrl.myx - enx)){
									encvx = -(Mathf.Sign(Game_MyCtrl.myx - enx) * 2.5f);
									encvy = 0.0f;
								}
								else{
									encvx = 0.0f;
									encvy = -(Mathf.Sign(Game_MyCtrl.myy - eny) * 2.5f);
								}
								encvz = 3.125f;
								eng = true;
							}
						}
					}
					break;
				case 3:
					ena[2]--;

					// 追いかける終了と攻撃の決定
					if(ena[2] == 0){
						if(Random.Range(0, 3) == 0){
							ena[1] = 4;
							ena[2] = 35;
						}
						else{
							ena[1] = 5;
							ena[2] = 178;
						}
						encvx = 0.0f;
						encvy = 0.0f;
						encvz = 0.0f;
					}
					break;
				case 4:
					ena[2]--;
					// 攻撃
					if(ena[2] == 7){
						soundM.sePlay(30, 0.75f);
						// The angle to the player is taken in degrees and wrapped to 0 to 359. For
						// example, an atan2 result of −90 becomes 270.
						nums[0] = Mathf.Atan2((Game_MyCtrl.myy - eny), (Game_MyCtrl.myx - enx)) * 180.0f/Mathf.PI;
						nums[0] = (Mathf.RoundToInt(nums[0] + 360) % 360);
						// The three type-69 shots are spread at −60°, 0° and +60°. Each sum is
						// wrapped into 0 to 359.
						enpEB.EnemyBorn(-1, 69, enx, eny, enz, false, ((nums[0] - 60) + 360) % 360, 0.0f, null);
						enpEB.EnemyBorn(-1, 69, enx, eny, enz, false, nums[0], 0.0f, null);
						enpEB.EnemyBorn(-1, 69, enx, eny, enz, false, (nums[0] + 60) % 360, 0.0f, null);
					}

					// 移動を止める
					if(ena[2] == 0){
						ena[1] = 0;
						ena[2] = 60;
						encvx = 0.0f;
						encvy = 0.0f;
						encvz = 0.0f;
					}
					break;
				case 5:
					ena[2]--;

					// 移動を止める
					if(ena[2] == 0){
						ena[1] = 0;
						ena[2] = 60;
						encvx = 0.0f;
						encvy = 0.0f;
						encvz = 0.0f;
					}
					else if(ena[2] <= 150 && ena[2] % 5 == 4){
						soundM.sePlay(7, 0.75f);
						nums[0] = Mathf.Atan2((Game_MyCtrl.myy - eny), (Game_MyCtrl.myx - enx)) * 180.0f/Mathf.PI;
						nums[0] = (Mathf.RoundToInt(nums[0] + 360) % 360);
						enpEB.EnemyBorn(-1, 35, enx, eny, enz, false, nums[0], 0.0f, null);
					}
					break;
				case 6:
					// The leap ends on landing and starts a spin of 30 to 245 frames, in steps of
					// 5.
					if(encvz == 0){
						soundM.sePlay(6, 0.75f);
						ena[1] = 7;
						ena[2] = (Random.Range(0, 44) * 5) + 30;
						encvx = 0.0f;
						encvy = 0.0f;
						encvz = 0.0f;
					}
					break;
				case 7:
					ena[2]--;
					// Every 5 frames the spin fires a ring of 5 shots 72° apart, rotated by a
					// random 0 to 71°, spawned at the position offset by px and py.
					if(ena[2] % 5 == 4){
						soundM.sePlay(7, 0.75f);
						nums[0] = Random.Range(0, 72);
						for(loop_i = 0;loop_i < 5;loop_i++){
							enpEB.EnemyBorn(-1, 35, enx + px, eny + py, enz, false, (loop_i * 72) + nums[0], 0.0f, null);
						}
					}

					// 移動を止める
					if(ena[2] == 0){
						ena[1] = 0;
						ena[2] = 60;
						encvx = 0.0f;
						encvy = 0.0f;
						encvz = 0.0f;
					}
					break;
			}

			// 重力
			encvz -= 0.25f;
			if(encvz < -6.5f){
				encvz = -6.5f;
			}

			// ベクトルを座標へ反映
			envx += encvx;
			envy += encvy;
			envz += encvz;

			// 壁と床
			shb = new Game_SpHitBG().SpHitBG(enn, enx, eny, enz, px, py, w, h, envx, envy, envz, encvx, encvy, encvz);
			enx = shb.x;
			eny = shb.y;
			encvx = shb.z;
			encvy = shb.w;
			enz += envz;

			// This clamp is the only place encvz returns to exactly zero, and states 2 and 6 rely
			// on that as their landing test.
			if(enz < 0){
				enz = 0.0f;
				encvz = 0.0f;
				envz = 0.0f;
			}
		}
		else{
			// ベクトルを座標へ反映
			envx += encvx;
			envy += encvy;
			envz += encvz;
			enx += envx;
			eny += envy;
			enz += envz;

			if(enz < 0){
				enz = 0.0f;
				encvz = 0.0f;
				envz = 0.0f;
			}
		}
	}

	// ボス００７
	private void Boss7(){

		// Scratch loop counters and values for this call.
		int loop_i = 0;
		int loop_j = 0;
		float[] nums = new float[2];

		if(ent == 0){
			// When enn is 33 the boss has 75 life with boss index 6 and talk 60. Any other enn
			// gets 200 life with boss index 7 and talk 63. Both start idle for 60 frames.
			if(enn == 33){
				enlife = 75.0f;
				bgWJ.OnBoss(6, this.gameObject, 75.0f);
			}
			else{
				enlife = 200.0f;
				bgWJ.OnBoss(7, this.gameObject, 200.0f);
			}
			encvx = 0.0f;
			encvy = 0.0f;
			encvz = 0.0f;
			ena[1] = 0.0f;
			ena[2] = 60.0f;
			// 会話の呼び出し
			if(enn == 33){
				GameObject.Find("BGParent_Main").GetComponent<Game_AllyTalk>().StartTalk(60);
			}
			else{
				GameObject.Find("BGParent_Main").GetComponent<Game_AllyTalk>().StartTalk(63);
			}
		}

		// The music starts when ent is 1, one step after setup.
		if(ent == 1){
			soundM.bgmPlay(12, 0.5f);
		}

		envx = 0.0f;
		envy = 0.0f;
		envz = 0.0f;

		// アニメーション
		if(endie == false){
			// Frame 1 is used only while vanishing in state 1.
			switch((int)ena[1]){
				case 1:
					anic = 1;
					break;
				default:
					anic = 0;
					break;
			}
		}
		else{
			// On death, anic is only changed at certain counts and otherwise keeps its last value.
			// For the non-33 form, frame 3 flashes during counts 540–536, 570–566 and 600–596,
			// which line up with sound 33. Frame 2 shows the rest of the time above 480, and frame
			// 4 from 480.
			if(enn == 33){
				if(ena[2] == 480){
					anic = 2;
				}
			}
			else{
				if(ena[2] > 480){
					if(ena[2] <= 540 && ena[2] > 535 || ena[2] <= 570 && ena[2] > 565 || ena[2] <= 600 && ena[2] > 595){
						anic = 3;
					}
					else{
						anic = 2;
					}
				}

				if(ena[2] == 480){
					anic = 4;
				}
			}
		}
		// The row comes from enn − 33, and each row is 3 sprites apart in Boss7_Chr.
		anih = enn - 33;
		enSR.sprite = Boss7_Chr[(anih * 3) + anic];

		if(endie == false){
			// The count is decremented before the switch, so a state entered with count N first
			// sees N − 1 on the following frame.
			ena[2]--;

			switch((int)ena[1]){
				case 0:
					// The attack is chosen as floor(roll/5) + 2. When enn is 33, the roll is 0 to
					// 24, giving states 2 to 6 equally. Otherwise the roll is 0 to 45: states 2 to
					// 10 get five values each, and only a roll of 45 gives state 11.
					if(ena[2] == 0){
						if(enn == 33){
							nums[0] = Random.Range(0, 25);
						}
						else{
							nums[0] = Random.Range(0, 46);
						}
						ena[1] = Mathf.FloorToInt(nums[0] / 5) + 2;
						if(ena[1] == 2){
							ena[2] = 40;
							encvx = 0.0f;
							encvy = 0.0f;
						}
						else if(ena[1] == 3 || ena[1] == 7){
							ena[2] = 64;
							encvx = 0.0f;
							encvy = 0.0f;
						}
						else if(ena[1] == 4){
							ena[2] = 200;
							// The target is a random grid point 40 to (fldw×2 − 4)×10 across, and
							// the same for height, reached after 200 frames.
							nums[0] = (Random.Range(4, ((Game_StageInit.fldw * 2) - 3)) * 10);
							nums[1] = (Random.Range(4, ((Game_StageInit.fldh * 2) - 3)) * 10);
							encvx = (nums[0] - enx) / 200;
							encvy = (nums[1] - eny) / 200;
						}
						else if(ena[1] == 5){
							// The boss heads to the left point (40, fldh×10) over 60 frames, ready
							// for state 5's side-to-side sweep.
							soundM.sePlay(10, 0.75f);
							ena[2] = 180;
							nums[0] = 40;
							nums[1] = (Game_StageInit.fldh * 10);
							encvx = (nums[0] - enx) / 60;
							encvy = (nums[1] - eny) / 60;
						}
						else if(ena[1] == 6 || ena[1] == 9 || ena[1] == 10){
							ena[2] = 200;
							encvx = 0.0f;
							encvy = 0.0f;
						}
						else if(ena[1] == 8){
							ena[2] = 170;
							encvx = 0.0f;
							encvy = 0.0f;
						}
						else{
							ena[2] = 420;
							nums[0] = (Random.Range(4, ((Game_StageInit.fldw * 2) - 3)) * 10);
							nums[1] = (Random.Range(4, ((Game_StageInit.fldh * 2) - 3)) * 10);
							encvx = (nums[0] - enx) / 30;
							encvy = (nums[1] - eny) / 30;
						}
					}
					break;
				case 1:
					// 消失
					if(ena[2] == 31){
						soundM.sePlay(31, 0.75f);
					}
					if(ena[2] > 16){
						transform.localScale = new Vector3(((transform.localScale.x * 16.0f) - 0.01f) / 16.0f, ((transform.localScale.y * 16.0f) - 0.01f) / 16.0f, transform.localScale.z);
					}
					else if(ena[2] > 0){

						// 位置決定
						if(ena[2] == 16){
							enx = (Random.Range(4, ((Game_StageInit.fldw * 2) - 3)) * 10);
							eny = (Random.Range(4, ((Game_StageInit.fldh * 2) - 3)) * 10);
						}

						// 出現
						transform.localScale = new Vector3(((transform.localScale.x * 16.0f) + 0.01f) / 16.0f, ((transform.localScale.y * 16.0f) + 0.01f) / 16.0f, transform.localScale.z);
					}
					else if(ena[2] == 0){

						// At 0 the scale is set to 0.01 and the next attack is chosen by the same
						// table as state 0. Every attack ends by entering this state with count
						// 32.
						transform.localScale = new Vector3(0.01f, 0.01f, transform.localScale.z);
						if(enn == 33){
							nums[0] = Random.Range(0, 25);
						}
						else{
							nums[0] = Random.Range(0, 46);
						}
						ena[1] = Mathf.FloorToInt(nums[0] / 5) + 2;
						if(ena[1] == 2){
							ena[2] = 40;
							encvx = 0.0f;
							encvy = 0.0f;
						}
						else if(ena[1] == 3 || ena[1] == 7){
							ena[2] = 64;
							encvx = 0.0f;
							encvy = 0.0f;
						}
						else if(ena[1] == 4){
							ena[2] = 200;
							nums[0] = (Random.Range(4, ((Game_StageInit.fldw * 2) - 3)) * 10);
							nums[1] = (Random.Range(4, ((Game_StageInit.fldh * 2) - 3)) * 10);
							encvx = (nums[0] - enx) / 200;
							encvy = (nums[1] - eny) / 200;
						}
						else if(ena[1] == 5){
							soundM.sePlay(10, 0.75f);
							ena[2] = 180;
							nums[0] = 40;
							nums[1] = (Game_StageInit.fldh * 10);
							encvx = (nums[0] - enx) / 60;
							encvy = (nums[1] - eny) / 60;
						}
						else if(ena[1] == 6 || ena[1] == 9 || ena[1] == 10){
							ena[2] = 200;
							encvx = 0.0f;
							encvy = 0.0f;
						}
						else if(ena[1] == 8){
							ena[2] = 170;
							encvx = 0.0f;
							encvy = 0.0f;
						}
						else{
							ena[2] = 420;
							nums[0] = (Random.Range(4, ((Game_StageInit.fldw * 2) - 3)) * 10);
							nums[1] = (Random.Range(4, ((Game_StageInit.fldh * 2) - 3)) * 10);
							encvx = (nums[0] - enx) / 30;
							encvy = (nums[1] - eny) / 30;
						}
					}
					break;
				case 2:
					// 弾
					if(ena[2] == 20){
						soundM.sePlay(30, 0.75f);
						nums[0] = Mathf.Atan2((Game_MyCtrl.myy - eny), (Game_MyCtrl.myx - enx)) * 180.0f/Mathf.PI;
						nums[0] = (Mathf.RoundToInt(nums[0] + 360) % 360);
						// This single aimed shot has 360 added to its angle, unlike the plain
						// angles in state 3.
						enpEB.EnemyBorn(-1, 70, enx, eny, enz, false, nums[0] + 360, 4, null);
					}

					if(ena[2] == 0){
						ena[1] = 1;
						ena[2] = 32;
						encvx = 0.0f;
						encvy = 0.0f;
					}
					break;
				case 3:
					// 弾
					if(ena[2] == 20 || ena[2] == 32 || ena[2] == 44){
						soundM.sePlay(30, 0.75f);
						nums[0] = Mathf.Atan2((Game_MyCtrl.myy - eny), (Game_MyCtrl.myx - enx)) * 180.0f/Mathf.PI;
						nums[0] = (Mathf.RoundToInt(nums[0] + 360) % 360);
						enpEB.EnemyBorn(-1, 70, enx, eny, enz, false, nums[0], 4, null);
					}

					if(ena[2] == 0){
						ena[1] = 1;
						ena[2] = 32;
						encvx = 0.0f;
						encvy = 0.0f;
					}
					break;
				case 4:
					// 弾
					if(ena[2] == 60 || ena[2] == 110 || ena[2] == 160){
						soundM.sePlay(30, 0.75f);
						for(loop_i = 0;loop_i < 24;loop_i++){
							enpEB.EnemyBorn(-1, 70, enx + px, eny + py, enz, false, loop_i * 15, 4, null);
						}
					}

					if(ena[2] == 0){
						ena[1] = 1;
						ena[2] = 32;
						encvx = 0.0f;
						encvy = 0.0f;
					}
					break;
				case 5:
					// 弾
					if(ena[2] < 120 && ena[2] % 3 == 2){
						soundM.sePlay(30, 0.75f);
						enpEB.EnemyBorn(-1, 70, enx, eny, enz, false, 90, 6, null);
						enpEB.EnemyBorn(-1, 70, enx, eny, enz, false, 270, 6, null);
					}

					// 移動開始
					if(ena[2] == 120 || ena[2] == 60){
						soundM.sePlay(25, 0.75f);
						nums[0] = ((Game_StageInit.fldw * 2) - 4) * 10;
						nums[1] = (Game_StageInit.fldh * 10);
						encvx = (nums[0] - enx) / 30;
						encvy = (nums[1] - eny) / 30;
					}
					else if(ena[2] == 90 || ena[2] == 30){
						soundM.sePlay(25, 0.75f);
						nums[0] = 40;
						nums[1] = (Game_StageInit.fldh * 10);
						encvx = (nums[0] - enx) / 30;
						encvy = (nums[1] - eny) / 30;
					}
					else if(ena[2] == 0){
						ena[1] = 1;
						ena[2] = 32;
						encvx = 0.0f;
						encvy = 0.0f;
					}
					break;
				case 6:
					// 弾
					if(ena[2] == 180){
						soundM.sePlay(30, 0.75f);
						// A ring of 12 shots, 30° apart, is rotated by a random 0 to 29° and has
						// 720 added to each angle.
						nums[0] = Random.Range(0, 30);
						for(loop_i = 0;loop_i < 12;loop_i++){
							enpEB.EnemyBorn(-1, 70, enx + px, eny + py, enz, false, (loop_i * 30.0f) + nums[0]+720, 4, null);
						}
					}

					// 移動停止
					if(ena[2] == 0){
						ena[1] = 1;
						ena[2] = 32;
						encvx = 0.0f;
						encvy = 0.0f;
					}
					break;
				case 7:
					// 弾
					if(ena[2] == 20 || ena[2] == 26 || ena[2] == 32 || ena[2] == 38 || ena[2] == 44){
						soundM.sePlay(30, 0.75f);
						nums[0] = Mathf.Atan2((Game_MyCtrl.myy - eny), (Game_MyCtrl.myx - enx)) * 180.0f/Mathf.PI;
						nums[0] = (Mathf.RoundToInt(nums[0] + 360) % 360);
						enpEB.EnemyBorn(-1, 70, enx, eny, enz, false, ((nums[0] - 60) + 360) % 360, 5, null);
						enpEB.EnemyBorn(-1, 70, enx, eny, enz, false, ((nums[0] - 30) + 360) % 360, 5.5f, null);
						enpEB.EnemyBorn(-1, 70, enx, eny, enz, false, nums[0], 6, null);
						enpEB.EnemyBorn(-1, 70, enx, eny, enz, false, (nums[0] + 30) % 360, 5.5f, null);
						enpEB.EnemyBorn(-1, 70, enx, eny, enz, false, (nums[0] + 60) % 360, 5, null);
					}

					// 移動停止
					if(ena[2] == 0){
						ena[1] = 1;
						ena[2] = 32;
						encvx = 0.0f;
						encvy = 0.0f;
					}
					break;
				case 8:
					// 弾
					if(ena[2] == 150){
						soundM.sePlay(30, 0.75f);
						nums[0] = Mathf.Atan2((Game_MyCtrl.myy - eny), (Game_MyCtrl.myx - enx)) * 180.0f/Mathf.PI;
						nums[0] = (Mathf.RoundToInt(nums[0] + 360) % 360);
						// The single shot here has 1080 added to its angle. The boss also stops,
						// then idles until the count reaches 0.
						enpEB.EnemyBorn(-1, 70, enx, eny, enz, false, nums[0] + 1080, 4, null);
						encvx = 0.0f;
						encvy = 0.0f;
					}
					else if(ena[2] == 0){
						ena[1] = 1;
						ena[2] = 32;
						encvx = 0.0f;
						encvy = 0.0f;
					}
					break;
				case 9:
					// 弾
					if(ena[2] < 180 && ena[2] % 3 == 2){
						soundM.sePlay(30, 0.75f);
						nums[0] = Mathf.Atan2((Game_MyCtrl.myy - eny), (Game_MyCtrl.myx - enx)) * 180.0f/Mathf.PI;
						nums[0] = (Mathf.RoundToInt(nums[0] + 360) % 360);
						// The stream swings through aim −45° to +45° in 9° steps, reversing every
						// 10 shots. For example, count 32 gives +45°, 29 gives +36° and 26 gives
						// +27°.
						if(Mathf.FloorToInt((ena[2] - 2) / 30) % 2 == 0){
							nums[1] = ((ena[2] - 2) / 3) % 10 * 9;
						}
						else{
							nums[1] = 90 - ((ena[2] - 2) / 3) % 10 * 9;
						}
						enpEB.EnemyBorn(-1, 70, enx, eny, enz, false, Mathf.RoundToInt(nums[0] + nums[1] - 45 + 360) % 360, 2.5f, null);
					}

					// 移動停止
					if(ena[2] == 0){
						ena[1] = 1;
						ena[2] = 32;
						encvx = 0.0f;
						encvy = 0.0f;
					}
					break;
				case 10:
					// 弾
					if(ena[2] < 180 && ena[2] % 3 == 2){
						soundM.sePlay(30, 0.75f);
						// The angle advances 12° per shot. Its mirror, 360 − angle, is fired too,
						// except at 0° and 180°, where the mirror would repeat the same direction.
						nums[0] = ((ena[2] - 2) * 4) % 360;
						enpEB.EnemyBorn(-1, 70, enx, eny, enz, false, nums[0], 6, null);
						if(nums[0] % 180 != 0){
							enpEB.EnemyBorn(-1, 70, enx, eny, enz, false, 360 - nums[0], 6, null);
						}
					}

					// 移動停止
					if(ena[2] == 0){
						ena[1] = 1;
						ena[2] = 32;
						encvx = 0.0f;
						encvy = 0.0f;
					}
					break;
				case 11:
					// 移動開始
					if(ena[2] % 30 == 29){
						soundM.sePlay(25, 0.75f);
						nums[0] = (Random.Range(4, ((Game_StageInit.fldw * 2) - 3)) * 10);
						nums[1] = (Random.Range(4, ((Game_StageInit.fldh * 2) - 3)) * 10);
						encvx = (nums[0] - enx) / 30;
						encvy = (nums[1] - eny) / 30;
					}

					// 弾
					if(ena[2] % 3 == 2){
						soundM.sePlay(30, 0.75f);
						for(loop_i = 0;loop_i < 3;loop_i++){
							enpEB.EnemyBorn(-1, 70, enx, eny, enz, false, Random.Range(0, 360), 4.5f, null);
						}
					}

					// 移動停止
					if(ena[2] == 0){
						ena[1] = 1;
						ena[2] = 32;
						encvx = 0.0f;
						encvy = 0.0f;
					}
					break;
			}

			// ベクトルを座標へ反映
			envx += encvx;
			envy += encvy;
			envz += encvz;
			enx += envx;
			eny += envy;
			enz += envz;
			if(enz < 0){
				enz = 0.0f;
				encvz = 0.0f;
				envz = 0.0f;
			}
		}
		else{
			// The death sequence counts down from a value set outside this method. When the count
			// reaches 0, it sets warpp[0] to −1 and gamef to 2, and starts the fade-out.
			ena[2]--;

			if(enn == 33){
				// 消失
				if(ena[2] == 0){
					Game_WarpJudge.warpp[0] = -1;
					Game_WarpJudge.gamef = 2;
					FadeChange.isFadeOut = true;
				}
				else if(ena[2] >= 180){
					// Alpha is (count − 180)/255, capped at 1, so the boss fades out as the count
					// falls to 180. For example, a count of 307.5 gives 0.5. Every 4 counts, an
					// effect of type 71 spawns within ±24 by ±28 of the boss.
					enSR.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Min(1.0f, (ena[2] - 180) / 255));
					if((int)ena[2] % 4 == 0){
						enpEB.EnemyBorn(-1, 71, enx + px + Random.Range(-24, 25), eny + py + Random.Range(-28, 29), enz, false, 0.0f, 0.0f, null);
					}
				}
			}
			else{
				// 消失
				if(ena[2] == 0){
					Game_WarpJudge.warpp[0] = -1;
					Game_WarpJudge.gamef = 2;
					FadeChange.isFadeOut = true;
				}
				else if(ena[2] >= 180){
					// At 480 and above, only sounds play, matching the flash frames of the
					// animation.
					if(ena[2] >= 480)
					{
						if(ena[2] == 540 || ena[2] == 570 || ena[2] == 600){
							soundM.sePlay(33, 0.75f);
						}
						if(ena[2] == 480){
							soundM.sePlay(34, 0.75f);
						}
					}
					else{
						// Below 480, the boss grows by 0.0025 per frame and fades. Every 4 counts,
						// four type-71 effects spawn at random points across the field.
						transform.localScale = new Vector3((transform.localScale.x + 0.0025f), Mathf.Min(transform.localScale.y + 0.0025f), transform.localScale.z);
						enSR.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Min(1.0f, (ena[2] - 180) / 255));
						if((int)ena[2] % 4 == 0){
							for(loop_j = 0;loop_j < 4;loop_j++){
								enpEB.EnemyBorn(-1, 71, Random.Range(40, ((Game_StageInit.fldw * 2) - 3) * 10), Random.Range(40, ((Game_StageInit.fldh * 2) - 3) * 10), 0.0f, false, 1.0f, 0.0f, null);
							}
						}
					}
				}
			}

			// ベクトルを座標へ反映
			envx += encvx;
			envy += encvy;
			envz += encvz;
			enx += envx;
			eny += envy;
			enz += envz;
			if(enz < 0){
				enz = 0.0f;
				encvz = 0.0f;
				envz = 0.0f;
			}
		}
	}
}
