/*
 * Runs the per-frame behaviour of four bosses, each a method for one boss. Each method does its
 * setup only on the first frame (ent == 0): it sets life, registers with bgWJ.OnBoss, clears
 * velocities, sets the state timer and may start a talk. It then runs a state machine: ena[1]
 * holds the current state and ena[2] its countdown timer. Spawning goes through enpEB.EnemyBorn.
 * Movement is rebuilt each frame: envx/y/z are zeroed and then set from encvx/y/z. Height enz is
 * clamped at ground level 0, and vertical speed is cleared on landing.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Game_EnemyCtrl : MonoBehaviour {

	void Boss2()
	{
		int i;
		float[] XY;

		// First-frame setup: 30 life, state 0, and 30 frames before the first choice.
		if (ent == 0) {
			enlife = 30;
			bgWJ.OnBoss(1,gameObject,30);

			encvx = 0;
			encvy = 0;
			encvz = 0;
			ena[1] = 0;
			ena[2] = 30;

			if( Game_WarpJudge.stage!=8 ){
				GameObject.Find ("BGParent_Main").GetComponent<Game_AllyTalk> ().StartTalk (29);
			}
		}

		///loop
		envx = 0;
		envy = 0;
		envz = 0;

		if (endie == false) {
			anic = 0;
		} else {
			anic = 1;
		}
		// Sprite 0 while alive, 1 once dying.
		enSR.sprite = Boss2_Chr [anic];

		if (endie == false) {
			// The decrement runs before the switch, so a state entered with timer 30 sees 29 on
			// its first frame.
			ena[2]--;

			//Act
			switch ((int)ena [1]) {
			//基本行動
			case 0:
				if( ena[2]==0 ){
					if( UnityEngine.Random.Range(0,2)==0 ){
						ena[1] = 1;
						ena[2] = 30;
					}else{
						ena[1] = 2;
						// Range's upper bound is exclusive, so this gives 3..7 volleys of 30
						// frames, which is 90..210 frames.
						ena[2] = UnityEngine.Random.Range (3, 8) * 30;
					}
				}
				break;
			//弾生成R
			case 1:
				if( ena[2]==29 ){
					soundM.sePlay(29,0.75f);
					for( i=0; i<2; i++ ){
						XY = new float[2];

						// Random spawn points on a 10-pixel grid, for example x in
						// 40..(fldw*2-4)*10.
						XY[0] = UnityEngine.Random.Range (4, (Game_StageInit.fldw * 2 - 3)) * 10;
						XY[1] = UnityEngine.Random.Range (4, (Game_StageInit.fldh * 2 - 21)) * 10;
						enpEB.EnemyBorn(-1,56,XY[0],XY[1],320,false,0,0,null);
					}
				}
				if( ena[2]==0 ){
					ena[1] = 0;
					// Range(0,7) gives 0..6, so the wait is 90, 95, ... or 120 frames.
					ena[2] = UnityEngine.Random.Range (0, 7) * 5 + 90;
				}
				break;
			//自機狙い弾生成
			case 2:
				// Fires on timer values 29, 59, 89 and so on, one shot per 30 frames; a 90-frame
				// timer gives 3 shots.
				if( ena[2]%30==29 ){
					soundM.sePlay(25,0.75f);
					XY = new float[2];
					XY[0] = Mathf.Atan2 (Game_MyCtrl.myy - eny, Game_MyCtrl.myx - enx) * 180 / Mathf.PI;
					// Converts the aim to whole degrees in 0..359; for example atan2 of -90°
					// becomes 270.
					XY[0] = Mathf.RoundToInt (XY[0] + 360) % 360;
					enpEB.EnemyBorn(-1,57,enx,eny,enz,false,XY[0],0,null);
				}
				if( ena[2]==0 ){
					ena[1] = 0;
					ena[2] = UnityEngine.Random.Range (0, 7) * 5 + 90;
				}
				break;
			}

			//移動
			envx += encvx;
			envy += encvy;
			envz += encvz;

			enx += envx;
			eny += envy;
			enz += envz;

			// Ground clamp: height never goes below 0, and vertical speed stops on landing.
			if( enz < 0 ){
				enz = 0;
				encvz = 0;
				envz = 0;
			}
		} else {
			//移動
			envx += encvx;
			envy += encvy;
			envz += encvz;

			enx += envx;
			eny += envy;
			enz += envz;

			if( enz < 0 ){
				enz = 0;
				encvz = 0;
				envz = 0;
			}
		}
	}



	void Boss3()
	{
		// Six parts are spawned around the body with this object passed as the last argument. The
		// body's own sprite is hidden.
		if (ent == 0) {
			enlife = 6;
			bgWJ.OnBoss(2,gameObject,6);

			enpEB.EnemyBorn (-1, 58, 110, 190, 0, false, 0, 0, gameObject);
			enpEB.EnemyBorn (-1, 59, 290, 190, 0, false, 0, 0, gameObject);
			enpEB.EnemyBorn (-1, 60, 370, 110, 0, false, 0, 0, gameObject);
			enpEB.EnemyBorn (-1, 61, 290, 30, 0, false, 0, 0, gameObject);
			enpEB.EnemyBorn (-1, 62, 110, 30, 0, false, 0, 0, gameObject);
			enpEB.EnemyBorn (-1, 63, 30, 110, 0, false, 0, 0, gameObject);

			encvx = 0;
			encvy = 0;
			encvz = 0;
			ena[1] = 0;
			ena[2] = 0;

			enSR.enabled = false;

			if( Game_WarpJudge.stage!=8 ){
				GameObject.Find ("BGParent_Main").GetComponent<Game_AllyTalk> ().StartTalk (38);
			}
		}

		//テトリミノ落下
		if( endie==false ){
			// About once per 400 frames it toggles ena[1] between 0 and 1 with a sound. This boss
			// reads no timer.
			if( UnityEngine.Random.Range(0,400)==0 ){
				soundM.sePlay(21,0.75f);
				if( ena[1]==0 ){
					ena[1] = 1;
				}else{
					ena[1] = 0;
				}
			}
		}

		///loop
		envx = 0;
		envy = 0;
		envz = 0;

		//ダメージ判定
		if (endie == false) {
			// encvx is read here as a damage counter. Each whole 100 costs one life and the
			// remainder is kept; for example 250 takes 2 life and leaves 50.
			if (encvx > 0) {
				enlife -= Mathf.Floor (encvx / 100);
				encvx -= Mathf.Floor (encvx / 100) * 100;

				if( enlife <= 0 ){
					soundM.sePlay(22,0.75f);
					enpEB.EnemyBorn (-1, 71, enx + px, eny + py, 0, false, 7, 0, null);
					bgWJ.DrawGuage(2);

					endie = true;

					//クリアフラグ消化
					if( Game_WarpJudge.sitemf[enn-27]==false ){
						enpEB.EnemyBorn(-1,26,170,190,0,false,enn-19,0,null);
					}

					//ポイント
					enpEB.EnemyBorn(-1,25,230,190,0,false,0,0,null);

					// Removes the boss right after the death effects and rewards are spawned.
					DestroyEnemy();
				}
			}
		}
	}



	void Boss4()
	{
		float r;

		if (ent == 0) {
			enlife = 30;
			bgWJ.OnBoss(3,gameObject,30);

			encvx = 0;
			encvy = 0;
			encvz = 0;
			ena[1] = 0;
			ena[2] = 30;

			if( Game_WarpJudge.stage!=8 ){
				GameObject.Find ("BGParent_Main").GetComponent<Game_AllyTalk> ().StartTalk (45);
			}
		}

		///loop
		envx = 0;
		envy = 0;
		envz = 0;

		//Img
		if (endie == false) {
			switch( (int)ena[1] ){
			case 0:
				anic = 0;
				if( Mathf.Abs(Game_MyCtrl.myy - eny) > Mathf.Abs(Game_MyCtrl.myx - enx) ){
					if( Game_MyCtrl.myy - eny < 0 ){
						anih = 0;
					}else{
						anih = 1;
					}

				}else{
					if( Game_MyCtrl.myx - enx < 0 ){
						anih = 2;
					}else{
						anih = 3;
					}
				}
				break;
			case 1:
				// A 30-frame cycle showing frames 1..6, 5 frames each.
				anit = (anit + 1) % 30;
				anic = anit / 5 + 1;
				if( Mathf.Abs(encvy) > Mathf.Abs(encvx) ){
					if( encvy < 0 ){
						anih = 0;
					}else{
						anih = 1;
					}

				}else{
					if( encvx < 0 ){
						anih = 2;
					}else{
						anih = 3;
					}
				}
				break;
			case 2:
				// During a jump, sprite 6 is shown while rising and sprite 1 while falling.
				if( encvz > 0 ){
					anic = 6;
				}else{
					anic = 1;
				}
				if( Mathf.Abs(encvy) > Mathf.Abs(encvx) ){
					if( encvy < 0 ){
						anih = 0;
					}else{
						anih = 1;
					}

				}else{
					if( encvx < 0 ){
						anih = 2;
					}else{
						anih = 3;
					}
				}
				break;
			case 3:
			case 4:
				// Attack wind-up sprite 7, then sprite 8 from the shooting frame (timer 7) onward.
				if( ena[2] > 7 ){
					anic = 7;
				}else{
					anic = 8;
				}
				if( Mathf.Abs(Game_MyCtrl.myy - eny) > Mathf.Abs(Game_MyCtrl.myx - enx) ){
					if( Game_MyCtrl.myy - eny < 0 ){
						anih = 0;
					}else{
						anih = 1;
					}

				}else{
					if( Game_MyCtrl.myx - enx < 0 ){
						anih = 2;
					}else{
						anih = 3;
					}
				}
				break;
			}
		} else {
			// The dying sprite uses the opposite row to the motion direction.
			anic = 9;
			if( Mathf.Abs(encvy) > Mathf.Abs(encvx) ){
				if( encvy < 0 ){
					anih = 1;
				}else{
					anih = 0;
				}

			}else{
				if( encvx < 0 ){
					anih = 3;
				}else{
					anih = 2;
				}
			}
		}
		enSR.sprite = Boss4_Chr [anih*10+anic];

		// Act
		if (endie == false) {
			switch( (int)ena[1] ){
			case 0:
				ena[2]--;
				if( ena[2]==0 ){
					ena[1] = 1;
					// Range(0,19) gives 0..18, so the walk lasts 60..150 frames at speed 3.25
					// toward the player.
					ena[2] = UnityEngine.Random.Range(0,19)*5+60;

					//3.25pix set
					r = Mathf.Atan2(Game_MyCtrl.myy - eny , Game_MyCtrl.myx - enx);
					encvx = Mathf.Cos(r) * 3.25f;
					encvy = Mathf.Sin(r) * 3.25f;
					encvz = 0;
				}
				break;
			case 1:
				ena[2]--;
				// Re-aims only when the player is outside a box of roughly ±100 pixels, so close
				// up the boss keeps its heading.
				if( Game_MyCtrl.myx - enx <= -100 || Game_MyCtrl.myx - enx > 100 || Game_MyCtrl.myy - eny <= -100 || Game_MyCtrl.myy - eny > 100 ){
					r = Mathf.Atan2 (Game_MyCtrl.myy - eny, Game_MyCtrl.myx - enx);
					encvx = Mathf.Cos (r) * 3.25f;
					encvy = Mathf.Sin (r) * 3.25f;
				}

				if( ena[2]==0 ){
					if( UnityEngine.Random.Range(0,10)<3 ){
						soundM.sePlay(5,0.75f);
						ena[1] = 2;
						ena[2] = 0;

						// A 6.125 take-off under 0.25 gravity lands after about 48 frames.
						// Dividing by 48 spreads the distance plus 40 pixels past the player over
						// the jump; for example, a player 80 to the right gives encvx 2.5.
						encvx = (Game_MyCtrl.myx - enx + Mathf.Sign(Game_MyCtrl.myx - enx) * 40) / 48;
						encvy = (Game_MyCtrl.myy - eny + Mathf.Sign(Game_MyCtrl.myy - eny) * 40) / 48;
						encvz = 6.125f;
					}else{
						if( UnityEngine.Random.Range(0,2)==0 ){
							ena[1] = 3;
							ena[2] = 11;
						}else{
							ena[1] = 4;
							ena[2] = 29;
						}
						encvx = 0;
						encvy = 0;
						encvz = 0;
					}
				}
				break;
			case 2:
				// encvz is 0 only after the ground clamp, so this fires on landing.
				if( encvz == 0 ){
					soundM.sePlay(6,0.75f);
					if( UnityEngine.Random.Range(0,2)==0 ){
						ena[1] = 3;
						ena[2] = 11;
					}else{
						ena[1] = 4;
						ena[2] = 29;
					}
					encvx = 0;
					encvy = 0;
					encvz = 0;
				}
				break;
			case 3:
			case 4:
				ena[2]--;
				if( ena[2]==7 ){
					soundM.sePlay(10,0.75f);
					// State 3 fires kind 67 in one of four directions, with parameter 3 for up, 1
					// for down, 2 for left and 0 for right, and passes this object. State 4 fires
					// an aimed kind 68 in degrees.
					if( ena[1]==3 ){
						if( Mathf.Abs(Game_MyCtrl.myy - eny) > Mathf.Abs(Game_MyCtrl.myx - enx) ){
							if( Game_MyCtrl.myy - eny < 0 ){
								enpEB.EnemyBorn(-1,67,enx,eny,enz,false,3,0,gameObject);
							}else{
								enpEB.EnemyBorn(-1,67,enx,eny,enz,false,1,0,gameObject);
							}

						}else{
							if( Game_MyCtrl.myx - enx < 0 ){
								enpEB.EnemyBorn(-1,67,enx,eny,enz,false,2,0,gameObject);
							}else{
								enpEB.EnemyBorn(-1,67,enx,eny,enz,false,0,0,gameObject);
							}
						}
					}else{
						r = Mathf.Atan2 (Game_MyCtrl.myy - eny, Game_MyCtrl.myx - enx) * 180 / Mathf.PI;
						r = Mathf.RoundToInt (r + 360) % 360;
						enpEB.EnemyBorn(-1,68,enx,eny,enz,false,r,0,null);
					}
				}else if( ena[2]==0 ){
					ena[1] = 0;
					ena[2] = 30;
					
					encvx = 0;
					encvy = 0;
					encvz = 0;
				}
				break;
			}

			// Gravity of 0.25 per frame, with fall speed capped at 6.5.
			encvz -= 0.25f;
			if( encvz < -6.5f ){
				encvz = -6.5f;
			}

			//移動
			envx += encvx;
			envy += encvy;
			envz += encvz;

			//SP壁
			shb = (new Game_SpHitBG()).SpHitBG(enn,enx,eny,enz,px,py,w,h,envx,envy,envz,encvx,encvy,encvz);
			enx = shb.x;
			eny = shb.y;
			encvx = shb.z;
			encvy = shb.w;
			enz += envz;

			if( enz < 0 ){
				enz = 0;
				encvz = 0;
				envz = 0;
			}
		} else {
			//移動
			envx += encvx;
			envy += encvy;
			envz += encvz;

			enx += envx;
			eny += envy;
			enz += envz;

			if( enz < 0 ){
				enz = 0;
				encvz = 0;
				envz = 0;
			}
		}
	}


	void Boss5()
	{
		int i;
		int r;
		float angle;

		if (ent == 0) {
			enlife = 30;
			bgWJ.OnBoss(4,gameObject,30);

			encvx = 0;
			encvy = 0;
			encvz = 0;
			ena[1] = 0;
			ena[2] = 30;

			if( Game_WarpJudge.stage!=8 ){
				GameObject.Find ("BGParent_Main").GetComponent<Game_AllyTalk> ().StartTalk (53);
			}
		}

		///loop
		envx = 0;
		envy = 0;
		envz = 0;

		//Img
		if (endie == false) {
			switch( (int)ena[1] ){
			case 0:
				anic = 0;
				break;
			case 1:
			case 2:
				// A two-frame walk cycle alternating every 6 frames. State 3 doubles the rate
				// while its timer is above 60.
				anit = (anit + 1) % 12;
				anic = anit / 6;
				break;
			case 3:
				if( ena[2] > 60 ){
					anit = (anit + 1) % 6;
					anic = anit / 3;
				}else{
					anit = (anit + 1) % 12;
					anic = anit / 6;
				}
				break;
			case 4:
				anit = (anit + 1) % 6;
				anic = anit / 3;
				break;
			case 5:
				anic = 2;
				break;
			}
		} else {
			anic = 3;
		}
		// Sprite index is anih*4+anic, four sprites per row.
		enSR.sprite = Boss5_Chr [anih*4+anic];

		// Act
		if (endie == false) {
			switch( (int)ena[1] ){
			// HP回復待ち
			case 0:
				ena[2]--;
				if( ena[2]==0 ){
					// A 1-in-8 chance of state 2, the shooting walk; otherwise state 1.
					if( UnityEngine.Random.Range(0,8)==0 ){
						ena[1] = 2;	//弾ドカンに
					}else{
						ena[1] = 1;
					}
					ena[2] = UnityEngine.Random.Range(0,19)*5+60;

					// Moves along only the dominant axis toward the player, at speed 3.25.
					if( Mathf.Abs(Game_MyCtrl.myy - eny) > Mathf.Abs(Game_MyCtrl.myx - enx) ){
						encvx = 0;
						encvy = Mathf.Sign(Game_MyCtrl.myy - eny) * 3.25f;
					}else{
						encvx = Mathf.Sign(Game_MyCtrl.myx - enx) * 3.25f;
						encvy = 0;
					}

					encvz = 0;
				}
				break;
			//基本行動
			case 1:
			case 2:
				ena[2]--;

				// About once per 25 frames it turns onto the other axis, still heading toward the
				// player.
				if( UnityEngine.Random.Range(0,25)==0 ){
					if( Mathf.Abs (encvy) > Mathf.Abs (encvx) ){
						encvx = Mathf.Sign (Game_MyCtrl.myx - enx) * 3.25f;
						encvy = 0;
					}else{
						encvx = 0;
						encvy = Mathf.Sign (Game_MyCtrl.myy - eny) * 3.25f;
					}
				}

				if( ena[1]==2 ){
					if( ena[2]%30==29 ){
						soundM.sePlay(28,0.75f);
						angle = Mathf.Atan2 (Game_MyCtrl.myy - eny, Game_MyCtrl.myx - enx) * 180 / Mathf.PI;
						angle = Mathf.RoundToInt (angle + 360) % 360;
						enpEB.EnemyBorn(-1,55,enx,eny,enz,false,angle,0,null);
					}
				}

				if( ena[2]==0 ){
					if( ena[1]==1 ){
						// When a state 1 walk ends it picks evenly among state 3, state 4 and
						// state 5. A state 2 walk always returns to state 0.
						r = UnityEngine.Random.Range(0,3);
						if( r==0 ){
							soundM.sePlay(24,0.75f);
							ena[1] = 3;
							ena[2] = 180;
							encvx = 0;
							encvy = 0;
							encvz = 0;
						}else if( r==1 ){
							soundM.sePlay(5,0.75f);
							ena[1] = 4;
							ena[2] = UnityEngine.Random.Range(0,5)+3;
							encvx = (Game_MyCtrl.myx - enx) / 44;
							encvy = (Game_MyCtrl.myy - eny) / 44;
							encvz = 5.625f;
						}else{
							ena[1] = 5;
							ena[2] = 10;
							encvx = 0;
							encvy = 0;
							encvz = 0;
						}
					}else{
						ena[1] = 0;
						ena[2] = 30;
						encvx = 0;
						encvy = 0;
						encvz = 0;
					}
				}
				break;
			//バリア
			case 3:
				ena[2]--;
				// Frames 180..121 stand still. At 120 it dashes at speed 10 toward the player,
				// then slows at 60, 45, 30 and 15 to 8, 6, 4 and 2, and stops at 0.
				if( ena[2]==120 ){
					soundM.sePlay(25,0.75f);
					angle = Mathf.Atan2 (Game_MyCtrl.myy - eny, Game_MyCtrl.myx - enx);
					encvx = Mathf.Cos (angle) * 10;
					encvy = Mathf.Sin (angle) * 10;
				}else if( ena[2]==60 ){
					encvx = encvx/10*8;
					encvy = encvy/10*8;
				}else if( ena[2]==45 ){
					encvx = encvx/8*6;
					encvy = encvy/8*6;
				}else if( ena[2]==30 ){
					encvx = encvx/6*4;
					encvy = encvy/6*4;
				}else if( ena[2]==15 ){
					encvx = encvx/4*2;
					encvy = encvy/4*2;
				}else if( ena[2]==0 ){
					ena[1] = 0;
					ena[2] = 30;
					
					encvx = 0;
					encvy = 0;
					encvz = 0;
				}
				break;
			//突進
			case 4:
				// Starting from 5.625 and losing 0.25 a frame, encvz reaches exactly -0.125 on the
				// 23rd frame. This drops kind 64 once per hop, just after the peak.
				if( encvz == -0.125f ){
					soundM.sePlay(29,0.75f);
					enpEB.EnemyBorn(-1,64,enx,eny,enz,false,0,0,null);
				}else if( encvz == 0 ){
					// On each landing one hop is used up. ena[2] counts total hops, so 3 means the
					// first hop plus two more. The 44 divisor matches the roughly 45-frame
					// airtime.
					ena[2]--;
					if( ena[2] > 0 ){
						soundM.sePlay(5,0.75f);
					}
					encvx = (Game_MyCtrl.myx - enx) / 44;
					encvy = (Game_MyCtrl.myy - eny) / 44;
					encvz = 5.625f;
				}

				// After the last landing the same frame returns to state 0, which cancels the hop
				// just set.
				if( ena[2]==0 ){
					ena[1] = 0;
					ena[2] = 60;

					encvx = 0;
					encvy = 0;
					encvz = 0;
				}
				break;
			//自機狙い攻撃
			case 5:
				ena[2]--;
				if( ena[2]==0 ){
					soundM.sePlay(8,0.75f);
					// Twelve iterations fire 24 bullets alternating kinds 37 and 35. Kind 37 goes
					// at 0, 30, ... 330 degrees and kind 35 at 15, 45, ... 345 degrees.
					for( i=0; i<24; i+=2 ){
						//ここに弾き出し
						enpEB.EnemyBorn(-1,37,enx+px,eny+py,enz,false,i * 15,0,null);
						enpEB.EnemyBorn(-1,35,enx+px,eny+py,enz,false,(i+1)*15,0,null);
					}

					ena[1] = 0;
					ena[2] = 60;

					encvx = 0;
					encvy = 0;
					encvz = 0;
				}
				break;
			}

			encvz -= 0.25f;
			if( encvz < -6.5f ){
				encvz = -6.5f;
			}

			//移動
			envx += encvx;
			envy += encvy;
			envz += encvz;

			//SP壁
			shb = (new Game_SpHitBG()).SpHitBG(enn,enx,eny,enz,px,py,w,h,envx,envy,envz,encvx,encvy,encvz);
			enx = shb.x;
			eny = shb.y;
			encvx = shb.z;
			encvy = shb.w;
			enz += envz;

			if( enz < 0 ){
				enz = 0;
				encvz = 0;
				envz = 0;
			}
		} else {
			//移動
			envx += encvx;
			envy += encvy;
			envz += encvz;

			enx += envx;
			eny += envy;
			enz += envz;

			if( enz < 0 ){
				enz = 0;
				encvz = 0;
				envz = 0;
			}
		}
	}
}
