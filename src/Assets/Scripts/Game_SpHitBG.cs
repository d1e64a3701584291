/*
 * Resolves one box's movement against the Game_StageInit tile grid for a frame. It tests the box's
 * edges, shifted by its velocity, against blocking tiles and the field border. It then snaps the
 * box flush with any wall it would enter and returns the new position with adjusted cvx and cvy.
 * When num is -1 it also updates shared Game_MyCtrl and Game_WarpJudge state: it opens matching
 * tile pairs through BGParent.SetChip and applies the effect of the floor cell. Other num values
 * choose whether a hit bounces, stops, or writes a 100 marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_SpHitBG : MonoBehaviour {

	public float x1, y1, cvx1, cvy1;

	/// <summary>
	/// Coordinates are in pixels with 20-pixel tiles, and the box is centred on (x+px, y+py). w/2
	/// and h/2 are integer halves, so w=14 gives edges x1-7 to x1+6. Tile indices are clamped into
	/// the field, and the border is tested separately below.
	/// </summary>
	public Vector4 SpHitBG(int num, float x, float y, float z, int px, int py, int w, int h, float vx, float vy, float vz, float cvx, float cvy, float cvz) {
		SpriteRenderer myspr = GameObject.Find("My").GetComponent<SpriteRenderer>();
		Game_WarpJudge warpsc = GameObject.Find("BGParent_Main").GetComponent<Game_WarpJudge>();
		BGParent bgpsc = GameObject.Find("BGParent_Main").GetComponent<BGParent>();
		SoundManager soundsc = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		int kk;
		float x1, y1, leftx, upy, rightx, downy, bchk;
		float touchx, touchy, leftx2, upy2, rightx2, downy2;
		bool[] touchhit = new bool[4];
		x1 = x + px;
		y1 = y + py;
		leftx = x1 - w / 2;
		upy = y1 - h / 2;
		rightx = x1 + w / 2 - 1;
		downy = y1 + h / 2 - 1;
		// The touch point and the *2 edges are the same box shifted by (vx, vy), so hits are
		// tested where the box would be after this frame's move.
		touchx = x1 + vx;
		touchy = y1 + vy;
		leftx2 = leftx + vx;
		upy2 = upy + vy;
		rightx2 = rightx + vx;
		downy2 = downy + vy;
		// Each index is floor(coord/20) clamped to 0..fldw-1 or 0..fldh-1. For x=100, px=0, w=14,
		// vx=3 the right edge moves from 106 to 109, giving tmpx2b = 5.
		int tmpx1a = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(x1 / 20)), Game_StageInit.fldw - 1);
		int tmpy1a = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(y1 / 20)), Game_StageInit.fldh - 1);
		int tmpx1 = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(leftx / 20)), Game_StageInit.fldw - 1);
		int tmpy1 = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(upy / 20)), Game_StageInit.fldh - 1);
		int tmpx2 = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(rightx / 20)), Game_StageInit.fldw - 1);
		int tmpy2 = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(downy / 20)), Game_StageInit.fldh - 1);
		int tmpx1b = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(touchx / 20)), Game_StageInit.fldw - 1);
		int tmpy1b = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(touchy / 20)), Game_StageInit.fldh - 1);
		int tmpx1c = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(leftx2 / 20)), Game_StageInit.fldw - 1);
		int tmpy1c = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(upy2 / 20)), Game_StageInit.fldh - 1);
		int tmpx2b = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(rightx2 / 20)), Game_StageInit.fldw - 1);
		int tmpy2b = (int)Mathf.Min(Mathf.Max(0, Mathf.Floor(downy2 / 20)), Game_StageInit.fldh - 1);

		// touchhit[0..3] flag the low-y, high-y, low-x and high-x sides. Each side samples three
		// cells along the moved edge: both corners and the centre line.
		if (Game_StageInit.fldhit[tmpy1c * Game_StageInit.fldw + tmpx1] == 1 || Game_StageInit.fldhit[tmpy1c * Game_StageInit.fldw + tmpx1a] == 1 || Game_StageInit.fldhit[tmpy1c * Game_StageInit.fldw + tmpx2] == 1) {
			touchhit[0] = true;
		}
		if (Game_StageInit.fldhit[tmpy2b * Game_StageInit.fldw + tmpx1] == 1 || Game_StageInit.fldhit[tmpy2b * Game_StageInit.fldw + tmpx1a] == 1 || Game_StageInit.fldhit[tmpy2b * Game_StageInit.fldw + tmpx2] == 1) {
			touchhit[1] = true;
		}
		if (Game_StageInit.fldhit[tmpy1a * Game_StageInit.fldw + tmpx1c] == 1 || Game_StageInit.fldhit[tmpy1 * Game_StageInit.fldw + tmpx1c] == 1 || Game_StageInit.fldhit[tmpy2 * Game_StageInit.fldw + tmpx1c] == 1) {
			touchhit[2] = true;
		}
		if (Game_StageInit.fldhit[tmpy1a * Game_StageInit.fldw + tmpx2b] == 1 || Game_StageInit.fldhit[tmpy1 * Game_StageInit.fldw + tmpx2b] == 1 || Game_StageInit.fldhit[tmpy2 * Game_StageInit.fldw + tmpx2b] == 1) {
			touchhit[3] = true;
		}
		if (num != -1) {
			// For these num values, fld values 1 to 4 also block, although MapInit leaves fldhit
			// at 0 for every value below 36.
			if (num < 19 || num == 45 || num == 46 || num == 56) {
				for (kk=0; kk<4; kk++) {
					if (Game_StageInit.fld[tmpy1c * Game_StageInit.fldw + tmpx1] == kk+1 || Game_StageInit.fld[tmpy1c * Game_StageInit.fldw + tmpx1a] == kk+1 || Game_StageInit.fld[tmpy1c * Game_StageInit.fldw + tmpx2] == kk+1) {
						touchhit[0] = true;
					}
					if (Game_StageInit.fld[tmpy2b * Game_StageInit.fldw + tmpx1] == kk+1 || Game_StageInit.fld[tmpy2b * Game_StageInit.fldw + tmpx1a] == kk+1 || Game_StageInit.fld[tmpy2b * Game_StageInit.fldw + tmpx2] == kk+1) {
						touchhit[1] = true;
					}
					if (Game_StageInit.fld[tmpy1a * Game_StageInit.fldw + tmpx1c] == kk+1 || Game_StageInit.fld[tmpy1 * Game_StageInit.fldw + tmpx1c] == kk+1 || Game_StageInit.fld[tmpy2 * Game_StageInit.fldw + tmpx1c] == kk+1) {
						touchhit[2] = true;
					}
					if (Game_StageInit.fld[tmpy1a * Game_StageInit.fldw + tmpx2b] == kk+1 || Game_StageInit.fld[tmpy1 * Game_StageInit.fldw + tmpx2b] == kk+1 || Game_StageInit.fld[tmpy2 * Game_StageInit.fldw + tmpx2b] == kk+1) {
						touchhit[3] = true;
					}
				}
			}
		}
		// The border test uses the current position, not the moved one, so a box already sticking
		// out keeps that side flagged.
		if (y1 - h / 2 < 0) {
			touchhit[0] = true;
		}
		if (Game_StageInit.fldh * 20 < y1 + h / 2 - 1) {
			touchhit[1] = true;
		}
		if (x1 - w / 2 < 0) {
			touchhit[2] = true;
		}
		if (Game_StageInit.fldw * 20 < x1 + w / 2 - 1) {
			touchhit[3] = true;
		}
		// A side is resolved only when its opposite side is clear. If both opposing flags are set,
		// that axis gets neither the snap nor the velocity change.
		if (touchhit[0] && !touchhit[1]) {
			if (num == -1) {
				for (kk=0; kk<7; kk++) {
					// When sitemf[kk] is set, a centre-column cell of value kk*2+37 becomes chip 9
					// and loses its hit flag, and so does the cell at the row index one less. The
					// next loop does the same for value kk*2+51 when mychr equals kk.
					if (Game_WarpJudge.sitemf[kk] && Game_StageInit.fld[tmpy1c * Game_StageInit.fldw + tmpx1a] == kk*2+37) {
						soundsc.sePlay(12, 0.75f);
						bgpsc.SetChip(tmpx1a, tmpy1c, 9, 1, 1, 1);
						Game_StageInit.fld[tmpy1c * Game_StageInit.fldw + tmpx1a] = 9;
						Game_StageInit.fldhit[tmpy1c * Game_StageInit.fldw + tmpx1a] = 0;
						bgpsc.SetChip(tmpx1a, tmpy1c-1, 9, 1, 1, 1);
						Game_StageInit.fld[(tmpy1c-1) * Game_StageInit.fldw + tmpx1a] = 9;
						Game_StageInit.fldhit[(tmpy1c-1) * Game_StageInit.fldw + tmpx1a] = 0;
					}
				}
				for (kk=0; kk<5; kk++) {
					if (Game_MyCtrl.mychr == kk && Game_StageInit.fld[tmpy1c * Game_StageInit.fldw + tmpx1a] == kk*2+51) {
						soundsc.sePlay(12, 0.75f);
						bgpsc.SetChip(tmpx1a, tmpy1c, 9, 1, 1, 1);
						Game_StageInit.fld[tmpy1c * Game_StageInit.fldw + tmpx1a] = 9;
						Game_StageInit.fldhit[tmpy1c * Game_StageInit.fldw + tmpx1a] = 0;
						bgpsc.SetChip(tmpx1a, tmpy1c-1, 9, 1, 1, 1);
						Game_StageInit.fld[(tmpy1c-1) * Game_StageInit.fldw + tmpx1a] = 9;
						Game_StageInit.fldhit[(tmpy1c-1) * Game_StageInit.fldw + tmpx1a] = 0;
					}
				}
			}
			// Example: h=14, y1=50, vy=-5 gives upy2=38 and bchk = 40+7 = 47, so y1 becomes 47 and
			// the low edge sits at 40, flush with a blocking row that ends at 39.
			bchk = Mathf.Ceil(upy2 / 20) * 20 + h / 2;
			if (y1 > bchk) {
				y1 = bchk;
			}
		}
		if (touchhit[1] && !touchhit[0]) {
			if (num == -1) {
				for (kk=0; kk<7; kk++) {
					// This is the same opening rule on the high-y side, using values kk*2+38 and
					// kk*2+52 and the next row index.
					if (Game_WarpJudge.sitemf[kk] && Game_StageInit.fld[tmpy2b * Game_StageInit.fldw + tmpx1a] == kk*2+38) {
						soundsc.sePlay(12, 0.75f);
						bgpsc.SetChip(tmpx1a, tmpy2b, 9, 1, 1, 1);
						Game_StageInit.fld[tmpy2b * Game_StageInit.fldw + tmpx1a] = 9;
						Game_StageInit.fldhit[tmpy2b * Game_StageInit.fldw + tmpx1a] = 0;
						bgpsc.SetChip(tmpx1a, tmpy2b+1, 9, 1, 1, 1);
						Game_StageInit.fld[(tmpy2b+1) * Game_StageInit.fldw + tmpx1a] = 9;
						Game_StageInit.fldhit[(tmpy2b+1) * Game_StageInit.fldw + tmpx1a] = 0;
					}
				}
				for (kk=0; kk<5; kk++) {
					if (Game_MyCtrl.mychr == kk && Game_StageInit.fld[tmpy2b * Game_StageInit.fldw + tmpx1a] == kk*2+52) {
						soundsc.sePlay(12, 0.75f);
						bgpsc.SetChip(tmpx1a, tmpy2b, 9, 1, 1, 1);
						Game_StageInit.fld[tmpy2b * Game_StageInit.fldw + tmpx1a] = 9;
						Game_StageInit.fldhit[tmpy2b * Game_StageInit.fldw + tmpx1a] = 0;
						bgpsc.SetChip(tmpx1a, tmpy2b+1, 9, 1, 1, 1);
						Game_StageInit.fld[(tmpy2b+1) * Game_StageInit.fldw + tmpx1a] = 9;
						Game_StageInit.fldhit[(tmpy2b+1) * Game_StageInit.fldw + tmpx1a] = 0;
					}
				}
			}
			// Example: h=14, y1=50, vy=5 gives downy2=61 and bchk = 60-7 = 53, so the high edge
			// sits at 59, just before a blocking row that starts at 60.
			bchk = Mathf.Floor(downy2 / 20) * 20 - h / 2;
			if (y1 < bchk) {
				y1 = bchk;
			}
		}
		if (touchhit[2] && !touchhit[3]) {
			if (num == -1) {
				for (kk=0; kk<7; kk++) {
					// The x sides test the centre row and the row after it, using the same values
					// as the high-y side.
					if (Game_WarpJudge.sitemf[kk] && Game_StageInit.fld[tmpy1a * Game_StageInit.fldw + tmpx1c] == kk*2+38) {
						soundsc.sePlay(12, 0.75f);
						bgpsc.SetChip(tmpx1c, tmpy1a, 9, 1, 1, 1);
						Game_StageInit.fld[tmpy1a * Game_StageInit.fldw + tmpx1c] = 9;
						Game_StageInit.fldhit[tmpy1a * Game_StageInit.fldw + tmpx1c] = 0;
						bgpsc.SetChip(tmpx1c, tmpy1a+1, 9, 1, 1, 1);
						Game_StageInit.fld[(tmpy1a+1) * Game_StageInit.fldw + tmpx1c] = 9;
						Game_StageInit.fldhit[(tmpy1a+1) * Game_StageInit.fldw + tmpx1c] = 0;
					}
				}
				for (kk=0; kk<5; kk++) {
					if (Game_MyCtrl.mychr == kk && Game_StageInit.fld[tmpy1a * Game_StageInit.fldw + tmpx1c] == kk*2+52) {
						soundsc.sePlay(12, 0.75f);
						bgpsc.SetChip(tmpx1c, tmpy1a, 9, 1, 1, 1);
						Game_StageInit.fld[tmpy1a * Game_StageInit.fldw + tmpx1c] = 9;
						Game_StageInit.fldhit[tmpy1a * Game_StageInit.fldw + tmpx1c] = 0;
						bgpsc.SetChip(tmpx1c, tmpy1a+1, 9, 1, 1, 1);
						Game_StageInit.fld[(tmpy1a+1) * Game_StageInit.fldw + tmpx1c] = 9;
						Game_StageInit.fldhit[(tmpy1a+1) * Game_StageInit.fldw + tmpx1c] = 0;
					}
				}
			}
			bchk = Mathf.Ceil(leftx2 / 20) * 20 + w / 2;
			if (x1 > bchk) {
				x1 = bchk;
			}
		}
		if (touchhit[3] && !touchhit[2]) {
			if (num == -1) {
				for (kk=0; kk<7; kk++) {
					if (Game_WarpJudge.sitemf[kk] && Game_StageInit.fld[tmpy1a * Game_StageInit.fldw + tmpx2b] == kk*2+38) {
						soundsc.sePlay(12, 0.75f);
						bgpsc.SetChip(tmpx2b, tmpy1a, 9, 1, 1, 1);
						Game_StageInit.fld[tmpy1a * Game_StageInit.fldw + tmpx2b] = 9;
						Game_StageInit.fldhit[tmpy1a * Game_StageInit.fldw + tmpx2b] = 0;
						bgpsc.SetChip(tmpx2b, tmpy1a+1, 9, 1, 1, 1);
						Game_StageInit.fld[(tmpy1a+1) * Game_StageInit.fldw + tmpx2b] = 9;
						Game_StageInit.fldhit[(tmpy1a+1) * Game_StageInit.fldw + tmpx2b] = 0;
					}
				}
				for (kk=0; kk<5; kk++) {
					if (Game_MyCtrl.mychr == kk && Game_StageInit.fld[tmpy1a * Game_StageInit.fldw + tmpx2b] == kk*2+52) {
						soundsc.sePlay(12, 0.75f);
						bgpsc.SetChip(tmpx2b, tmpy1a, 9, 1, 1, 1);
						Game_StageInit.fld[tmpy1a * Game_StageInit.fldw + tmpx2b] = 9;
						Game_StageInit.fldhit[tmpy1a * Game_StageInit.fldw + tmpx2b] = 0;
						bgpsc.SetChip(tmpx2b, tmpy1a+1, 9, 1, 1, 1);
						Game_StageInit.fld[(tmpy1a+1) * Game_StageInit.fldw + tmpx2b] = 9;
						Game_StageInit.fldhit[(tmpy1a+1) * Game_StageInit.fldw + tmpx2b] = 0;
					}
				}
			}
			bchk = Mathf.Floor(rightx2 / 20) * 20 - w / 2;
			if (x1 < bchk) {
				x1 = bchk;
			}
		}
		// Floor effects are read from the single cell under the moved centre, and only while z is
		// 0. mylake and myice are cleared first, so they hold only this frame's result.
		if (num == -1) {
			Game_MyCtrl.mylake = 0;
			Game_MyCtrl.myice = false;
			if (z == 0) {
				for (kk=0; kk<4; kk++) {
					if (Game_StageInit.fld[tmpy1b * Game_StageInit.fldw + tmpx1b] == kk+1) {
						if (kk == 0) {
							// Value 1 hurts only when myswt, mymuts and mymutd are all at or below
							// 0 and missf is clear. A positive fur count is spent first and only
							// starts the 120 timer.
							if (Game_MyCtrl.myswt <= 0 && Game_MyCtrl.mymuts <= 0 && Game_MyCtrl.mymutd <= 0 && !Game_WarpJudge.missf) {
								if (Game_WarpJudge.fur > 0) {
									soundsc.sePlay(13, 0.75f);
									Game_WarpJudge.fur --;
									Game_MyCtrl.mymutd = 120;
								} else {
									soundsc.sePlay(13, 0.75f);
									Game_MyCtrl.mylife --;
									warpsc.DrawGuage(0);
									Game_MyCtrl.myatn = 0;
									Game_MyCtrl.myatt = 0;
									if (Game_MyCtrl.mylife > 0) {
										cvz = 5.5f;
										vz = cvz;
										Game_MyCtrl.mydam = 24;
										Game_MyCtrl.mymutd = 120;
									} else {
										soundsc.sePlay(17, 0.75f);
										soundsc.bgmStop();
										Game_WarpJudge.missf = true;
										Game_WarpJudge.missc = 180;
									}
									// Every fifth life-costing hit resets myilc and lowers socks
									// and gloves by one each, floored at 0.
									Game_MyCtrl.myilc ++;
									if (Game_MyCtrl.myilc >= 5) {
										Game_MyCtrl.myilc = 0;
										Game_WarpJudge.socks = Mathf.Max(Game_WarpJudge.socks - 1, 0);
										Game_WarpJudge.gloves = Mathf.Max(Game_WarpJudge.gloves - 1, 0);
									}
								}
							}
						} else {
							// Values 2 to 4 store 1 to 3 in mylake and clear the attack state,
							// restoring the sprite colour when myatch was set.
							if (Game_MyCtrl.myatch > 0) {
								myspr.color = new Color(1, 1, 1, 1);
							}
							Game_MyCtrl.myatn = 0;
							Game_MyCtrl.myatt = 0;
							Game_MyCtrl.myatch = 0;
							Game_MyCtrl.myswt = 0;
							Game_MyCtrl.mylake = kk;
						}
					}
				}
				// Value 5 lowers myconvy, 6 raises it, 7 lowers myconvx and 8 raises it.
				for (kk=0; kk<4; kk++) {
					if (Game_StageInit.fld[tmpy1b * Game_StageInit.fldw + tmpx1b] == kk+5) {
						switch (kk) {
							case 0:
								Game_MyCtrl.myconvy --;
								break;
							case 1:
								Game_MyCtrl.myconvy ++;
								break;
							case 2:
								Game_MyCtrl.myconvx --;
								break;
							case 3:
								Game_MyCtrl.myconvx ++;
								break;
						}
					}
				}
				if (Game_StageInit.fld[tmpy1b * Game_StageInit.fldw + tmpx1b] == 26) {
					Game_MyCtrl.myice = true;
				}
			}
		}
		leftx = x1 - w / 2;
		upy = y1 - h / 2;
		rightx = x1 + w / 2 - 1;
		downy = y1 + h / 2 - 1;
		// For num -1, any velocity component heading into a resolved side is zeroed, so after the
		// snap the box stays flush.
		if (num == -1) {
			if (touchhit[0] && !touchhit[1]) {
				if (cvy < 0) {
					cvy = 0;
				}
				if (vy < 0) {
					vy = 0;
				}
			}
			if (touchhit[1] && !touchhit[0]) {
				if (cvy > 0) {
					cvy = 0;
				}
				if (vy > 0) {
					vy = 0;
				}
			}
			if (touchhit[2] && !touchhit[3]) {
				if (cvx < 0) {
					cvx = 0;
				}
				if (vx < 0) {
					vx = 0;
				}
			}
			if (touchhit[3] && !touchhit[2]) {
				if (cvx > 0) {
					cvx = 0;
				}
				if (vx > 0) {
					vx = 0;
				}
			}
		} else if (num < 19 || num == 30 || num == 31 || num == 32 || num == 56) {
			// These num values bounce: cvy or cvx is negated and copied into vy or vx, but only
			// when moving into that side.
			if (touchhit[0] && !touchhit[1] && vy < 0) {
				cvy = -cvy;
				vy = cvy;
			}
			if (touchhit[1] && !touchhit[0] && vy > 0) {
				cvy = -cvy;
				vy = cvy;
			}
			if (touchhit[2] && !touchhit[3] && vx < 0) {
				cvx = -cvx;
				vx = cvx;
			}
			if (touchhit[3] && !touchhit[2] && vx > 0) {
				cvx = -cvx;
				vx = cvx;
			}
		} else if (35 <= num && num < 39 || num == 44 || num == 45 || num == 46 || num == 48 || num == 50 || num == 51 || num == 52 || num == 53 || num == 55 || num == 57) {
			// Here a low-side hit stops the box even at rest, while a high side needs nonzero
			// velocity. Both axes write 100 into cvx.
			if (touchhit[0] || (touchhit[1] && vy != 0)) {
				cvx = 100;
				vy = 0;
			}
			if (touchhit[2] || (touchhit[3] && vx != 0)) {
				cvx = 100;
				vx = 0;
			}
		} else if (num == 68 || num == 70) {
			// A y hit here writes 100 into cvy instead.
			if (touchhit[0] || (touchhit[1] && vy != 0)) {
				cvy = 100;
				vy = 0;
			}
			if (touchhit[2] || (touchhit[3] && vx != 0)) {
				cvx = 100;
				vx = 0;
			}
		}

		// The final velocity is added after the snap, and the px, py offset is removed so the
		// result matches the caller's x and y.
		x1 += vx;
		y1 += vy;
		return new Vector4(x1-px,y1-py,cvx,cvy);
	}
}
