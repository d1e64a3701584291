/*
 * Loads one stage area from CSV resources into static arrays that Game_SpHitBG and others read,
 * then rebuilds the scene. MapInit needs MapLoad to run first, because it sets fldw and fldh, and
 * ItemLoad and AADLoad flip their y values with fldh. MapInit then derives fldhit, redraws every
 * chip, resets Game_MyCtrl, and spawns only the pickups whose collected flag is clear. Music
 * changes only when the area's track differs from the last one played.
 */
using UnityEngine;

public class Game_StageInit : MonoBehaviour {
	public static int bgm;
	public static int fldw, fldh, fldenc, fldwpc, obgm, nritemc;
	/// <summary>
	/// Tiles are stored row-major at y*fldw+x, so fldw*fldh must fit within 16384, for example 128
	/// by 128.
	/// </summary>
	public static int[] fld = new int[16384];
	/// <summary>
	/// A cell is 1 when it blocks and 0 when it is passable, as set in MapInit.
	/// </summary>
	public static int[] fldhit = new int[16384];
	/// <summary>
	/// Each row holds the first CSV column, a flipped row index and a type; fldenc counts the rows
	/// in use.
	/// </summary>
	public static int[,] flden = new int[100,3];
	public static bool[] fldenf = new bool[100];
	public static int[] fldaln = new int[100];
	public static int[,] fldwp = new int[40,5];
	public static int[,] nritemp = new int[50,4];
	public static int[,] equipp = new int[7,4];
	public static int[,] aadatap = new int[40,4];
	private BGParent mainBGP;
	private Game_EnemyBorn enpEB;
	private Game_WarpJudge bgWJ;
	private SoundManager soundM;
	private CSVReader csvCB = new CSVReader();

	private void Awake () {
		mainBGP = GameObject.Find("BGParent_Main").GetComponent<BGParent>();
		enpEB = GameObject.Find("EnemyParent").GetComponent<Game_EnemyBorn>();
		bgWJ = GameObject.Find("BGParent_Main").GetComponent<Game_WarpJudge>();
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}

	public void MapInit (int stage, int area, int startx, int starty) {
		int kk, mm;
		MapLoad(stage, area);
		ItemLoad(stage);
		AADLoad();
		for (kk=0; kk<100; kk++) {
			fldenf[kk] = false;
		}
		// The threshold sets blocking: a value of 35 is passable and 36 blocks.
		for (kk=0; kk<fldw*fldh; kk++) {
			if (fld[kk] < 36) {
				fldhit[kk] = 0;
			} else {
				fldhit[kk] = 1;
			}
		}
		// Old enemies are cleared before any pickups for this area are spawned.
		GameObject.Find("EnemyParent").GetComponent<Game_EnemyBorn>().DestroyEnemys();
		Game_FieldScrl.scrx = 0;
		Game_FieldScrl.scry = 0;
		mainBGP.ChangeScr(fldw, fldh);
		for (kk=0; kk<fldh; kk++) {
			for (mm=0; mm<fldw; mm++) {
				mainBGP.SetChip(mm, kk, fld[kk*fldw+mm], 1, 1, 1);
			}
		}
		mainBGP.PrioBG(30);
		// Per-character stats are assigned here for mychr 0 to 4.
		switch (Game_MyCtrl.mychr) {
		case 0:
			Game_MyCtrl.pfats = 15;
			Game_MyCtrl.pfjh = 6.5f;
			Game_MyCtrl.pfrs = 3;
			break;
		case 1:
			Game_MyCtrl.pfats = 15;
			Game_MyCtrl.pfjh = 7.25f;
			Game_MyCtrl.pfrs = 2.5f;
			break;
		case 2:
			Game_MyCtrl.pfats = 12;
			Game_MyCtrl.pfjh = 6;
			Game_MyCtrl.pfrs = 3.75f;
			break;
		case 3:
			Game_MyCtrl.pfats = 24;
			Game_MyCtrl.pfjh = 6;
			Game_MyCtrl.pfrs = 2.25f;
			break;
		case 4:
			Game_MyCtrl.pfats = 12;
			Game_MyCtrl.pfjh = 7;
			Game_MyCtrl.pfrs = 3.5f;
			break;
		}
		Game_MyCtrl.myatn = 0;
		Game_MyCtrl.myatt = 0;
		Game_MyCtrl.myatch = 0;
		Game_MyCtrl.myswt = 0;
		Game_MyCtrl.myatcn = 0;
		Game_MyCtrl.mymuts = 0;
		Game_MyCtrl.mydam = 0;
		Game_MyCtrl.mymutd = 0;
		Game_MyCtrl.mydj = 1;
		Game_MyCtrl.mylake = 0;
		Game_MyCtrl.myh = 0;
		// A tile is converted to its pixel centre with y flipped. startx=2, starty=3, fldh=30
		// gives myx=50 and myy=600-70=530.
		Game_MyCtrl.myx = startx * 20 + 10;
		Game_MyCtrl.myy = fldh * 20 - (starty * 20 + 10);
		Game_MyCtrl.myz = 0;
		Game_MyCtrl.myvx = 0;
		Game_MyCtrl.myvy = 0;
		Game_MyCtrl.myvz = 0;
		Game_MyCtrl.mycvx = 0;
		Game_MyCtrl.mycvy = 0;
		Game_MyCtrl.mycvz = 0;
		Game_WarpJudge.bossf = false;
		Game_EnemyBorn.romacn = 0;
		// Only entries whose column 0 matches this area are spawned, and only if nritemf is still
		// false.
		for (kk=0; kk<nritemc; kk++) {
			if (nritemp[kk,0] == area) {
				if (!Game_WarpJudge.nritemf[kk]) {
					enpEB.EnemyBorn(-1, 26, nritemp[kk,1] * 20 + 10, nritemp[kk,2] * 20 + 10, 0, false, nritemp[kk,3] + 8, kk);
				}
			}
		}
		for (kk=0; kk<7; kk++) {
			if (equipp[kk,0] == stage) {
				if (equipp[kk,1] == area) {
					if (!Game_WarpJudge.equipf[kk]) {
						enpEB.EnemyBorn(-1, 26, equipp[kk,2] * 20 + 10, equipp[kk,3] * 20 + 10, 0, false, kk, 0);
					}
				}
			}
		}
		for (kk=0; kk<40; kk++) {
			if (aadatap[kk,0] == stage) {
				if (aadatap[kk,1] == area) {
					if (!Game_WarpJudge.aadatasf[kk]) {
						// The last argument is kk+40 when aadataf is set and kk otherwise.
						if (Game_WarpJudge.aadataf[kk]) {
							enpEB.EnemyBorn(-1, 26, aadatap[kk,2] * 20 + 10, aadatap[kk,3] * 20 + 10, 0, false, 7, kk+40);
						} else {
							enpEB.EnemyBorn(-1, 26, aadatap[kk,2] * 20 + 10, aadatap[kk,3] * 20 + 10, 0, false, 7, kk);
						}
					}
				}
			}
		}
		GameObject.Find("BGParent_Main").GetComponent<Game_FieldScrl>().BGScr(true);
		bgWJ.DrawGuage(0);
		bgWJ.DrawGuage(1);
		Vector3 myscl = GameObject.Find("My").transform.localScale;
		// A zero y scale would divide by zero, so the offset is set to zero instead.
		if (myscl.y == 0) {
			GameObject.Find("My").GetComponent<BoxCollider2D>().offset = new Vector2(0, 0);
		} else {
			GameObject.Find("My").GetComponent<BoxCollider2D>().offset = new Vector2(0, -Game_MyCtrl.myz / 2 / GameObject.Find("My").transform.localScale.y / 100);
		}
		GameObject.Find("My").GetComponent<BoxCollider2D>().size = new Vector2(14, 14);
		// Pixels become world units at 0.01, offset by the scroll and by 200 and 120. With no
		// scroll, myx=200 maps to x 0. Sorting order falls as screen y rises.
		GameObject.Find("My").transform.position = new Vector3((Game_MyCtrl.myx - Game_FieldScrl.scrx - 200) * 0.01f, (Game_MyCtrl.myy - Game_FieldScrl.scry + Game_MyCtrl.myz - 120) * 0.01f, 0);
		GameObject.Find("My").GetComponent<SpriteRenderer>().sortingOrder = 180 - Mathf.FloorToInt((Game_MyCtrl.myy - Game_FieldScrl.scry) / 2);
		// Music changes only when bgm differs from obgm, so the same track keeps playing across
		// areas, and -1 stops it.
		if (bgm != obgm) {
			if (bgm == -1) {
				soundM.bgmStop();
			} else {
				soundM.bgmPlay(bgm, 0.5f);
			}
			obgm = bgm;
		}
	}
	
	public void MapLoad (int stage, int area) {
		int flength, tmpx, tmpy;
		// Special cases take priority. Otherwise the track is stage+2, so stage 2 plays track 4.
		if (stage == 6 && area == 7) {
			bgm = 0;
		} else if (stage == 7 && (area == 0 || area == 14) || (stage == 8 && area == 24)) {
			bgm = -1;
		} else if ((stage == 1 && area == 4) || (stage == 3 && area == 5) || (stage == 4 && area == 5) || (stage == 5 && area == 5) || (stage == 6 && (area == 5 || area == 6))) {
			bgm = 11;
		} else {
			bgm = stage + 2;
		}
		csvCB.CSVRead("Stages/f" + (stage+1).ToString() + "_" + (area+1).ToString());
		fldw = int.Parse(csvCB.csvDatas[0][1]);
		fldh = int.Parse(csvCB.csvDatas[0][2]);
		for (tmpy=0; tmpy<fldh; tmpy++) {
			for (tmpx=0; tmpx<fldw; tmpx++) {
				// Row 0 of the CSV is a header holding the width and height. Each cell uses three
				// columns and is stored as col2*12 + col1, for example 3*12+5 = 41. CSV row tmpy
				// fills field row fldh-1-tmpy.
				fld[(fldh-1-tmpy) * fldw + tmpx] = int.Parse(csvCB.csvDatas[tmpy+1][tmpx*3+2]) * 12 + int.Parse(csvCB.csvDatas[tmpy+1][tmpx*3+1]);
			}
		}
		csvCB.CSVRead("Stages/o" + (stage+1).ToString() + "_" + (area+1).ToString());
		flength = csvCB.csvDatas.Count;
		fldenc = flength;
		for (tmpx=0; tmpx<flength; tmpx++) {
			flden[tmpx,0] = int.Parse(csvCB.csvDatas[tmpx][0]);
			flden[tmpx,1] = fldh-1-int.Parse(csvCB.csvDatas[tmpx][1]);
			flden[tmpx,2] = int.Parse(csvCB.csvDatas[tmpx][2]);
			// Only type 22 carries a fourth column into fldaln; every other type stores 0.
			if (flden[tmpx,2] == 22) {
				fldaln[tmpx] = int.Parse(csvCB.csvDatas[tmpx][3]);
			} else {
				fldaln[tmpx] = 0;
			}
		}
		csvCB.CSVRead("Stages/w" + (stage+1).ToString() + "_" + (area+1).ToString());
		flength = csvCB.csvDatas.Count;
		fldwpc = flength;
		for (tmpx=0; tmpx<flength; tmpx++) {
			fldwp[tmpx,0] = int.Parse(csvCB.csvDatas[tmpx][0]);
			fldwp[tmpx,1] = fldh-1-int.Parse(csvCB.csvDatas[tmpx][1]);
			fldwp[tmpx,2] = int.Parse(csvCB.csvDatas[tmpx][2]);
			fldwp[tmpx,3] = int.Parse(csvCB.csvDatas[tmpx][3]);
			fldwp[tmpx,4] = int.Parse(csvCB.csvDatas[tmpx][4]);
		}
	}
		
	public void ItemLoad (int stage) {
		int tmpx, flength;
		// Items are read per stage, not per area; column 0 holds the area, which MapInit filters
		// on.
		csvCB.CSVRead("Stages/i" + (stage+1).ToString());
		flength = csvCB.csvDatas.Count;
		nritemc = flength;
		for (tmpx=0; tmpx<flength; tmpx++) {
			nritemp[tmpx,0] = int.Parse(csvCB.csvDatas[tmpx][0]);
			nritemp[tmpx,1] = int.Parse(csvCB.csvDatas[tmpx][1]);
			nritemp[tmpx,2] = fldh-1-int.Parse(csvCB.csvDatas[tmpx][2]);
			nritemp[tmpx,3] = int.Parse(csvCB.csvDatas[tmpx][3]);
		}
	}

	public void AADLoad () {
		int tmpx;
		// The first 7 rows fill equipp and the next 40 fill aadatap. Both flip y with the current
		// fldh.
		csvCB.CSVRead("Stages/datachip");
		for (tmpx=0; tmpx<7; tmpx++) {
			equipp[tmpx,0] = int.Parse(csvCB.csvDatas[tmpx][0]);
			equipp[tmpx,1] = int.Parse(csvCB.csvDatas[tmpx][1]);
			equipp[tmpx,2] = int.Parse(csvCB.csvDatas[tmpx][2]);
			equipp[tmpx,3] = fldh-1-int.Parse(csvCB.csvDatas[tmpx][3]);
		}
		for (tmpx=0; tmpx<40; tmpx++) {
			aadatap[tmpx,0] = int.Parse(csvCB.csvDatas[tmpx+7][0]);
			aadatap[tmpx,1] = int.Parse(csvCB.csvDatas[tmpx+7][1]);
			aadatap[tmpx,2] = int.Parse(csvCB.csvDatas[tmpx+7][2]);
			aadatap[tmpx,3] = fldh-1-int.Parse(csvCB.csvDatas[tmpx+7][3]);
		}
	}
}
