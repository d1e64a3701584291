/*
 * Shows the game over screen and waits for a click on a tagged button. Once a button is chosen it
 * plays a sound and counts pbc down from 105 frames, blinking the button, then starts a fade-out
 * at 45 and changes scene at 0. Continue sets zanki to 5 and goes to stage select. OK also stops
 * the music, writes progress from Game_WarpJudge's static fields to PlayerPrefs and returns to the
 * title.
 */
using UnityEngine;

public class Over_ButtonCtrl : MonoBehaviour {

	private int pbn, pbc;
	private Vector2 tp;
	private Collider2D col;
	private SpriteRenderer buttonSR;
	private SoundManager soundM;

	// Use this for initialization
	void Start () {
		GameObject.Find("CharParent_GOverNC").GetComponent<CharParent>().SetText("GAME OVER",0.75f,0,0.75f);
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		soundM.bgmPlay(15,0.5f);
		// pbn -1 means no choice yet; once set, further clicks are ignored.
		pbn = -1;
		pbc = 105;
		FadeChange.isFadeIn = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (pbn == -1) {
			if (Input.GetMouseButtonDown(0)) {
				tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				col = Physics2D.OverlapPoint(tp);
				if (col != null) {
					if (col.gameObject.tag == "Button_Continue") {
						buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						soundM.sePlay(1, 0.75f);
						pbn = 0;
					}
					else if (col.gameObject.tag == "Button_OK") {
						buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						soundM.sePlay(2, 0.75f);
						pbn = 1;
					}
				}
			}
		}
		else {
			pbc--;
			if (pbc > 45) {
				// Blinks every 10 frames: pbc 104 gives 59%10=9, grey, and pbc 99 gives 54%10=4,
				// white, for 60 frames in all.
				if ((pbc-45) % 10 == 9) {
					buttonSR.color = new Color (0.5f,0.5f,0.5f,1);
				}
				else if ((pbc-45) % 10 == 4) {
					buttonSR.color = new Color (1,1,1,1);
				}
			}
			else if (pbc == 45) {
				FadeChange.isFadeOut = true;
			}
			else if (pbc <= 0) {
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				switch(pbn) {
					case 0:
						Game_WarpJudge.zanki = 5;
						Application.LoadLevel("ssel");
						break;
					case 1:
						soundM.bgmStop();
						Game_WarpJudge.zanki = 5;
						// savedn+65 turns slot 0 into 'A', so keys read like File_A_CStage.
						PlayerPrefs.SetInt("File_"+((char)(Game_WarpJudge.savedn+65))+"_CStage",Game_WarpJudge.cstage);
						PlayerPrefs.SetInt("File_"+((char)(Game_WarpJudge.savedn+65))+"_EStageF",Game_WarpJudge.estagef);
						PlayerPrefs.SetInt("File_"+((char)(Game_WarpJudge.savedn+65))+"_Coin",Game_WarpJudge.coin);
						PlayerPrefs.SetInt("File_"+((char)(Game_WarpJudge.savedn+65))+"_Zanki",Game_WarpJudge.zanki);
						PlayerPrefs.SetInt("File_"+((char)(Game_WarpJudge.savedn+65))+"_PDrink",Game_WarpJudge.pdrink);
						PlayerPrefs.SetInt("File_"+((char)(Game_WarpJudge.savedn+65))+"_SDrink",Game_WarpJudge.sdrink);
						PlayerPrefs.SetInt("File_"+((char)(Game_WarpJudge.savedn+65))+"_LifeUp",Game_WarpJudge.lifeup);
						PlayerPrefs.SetInt("File_"+((char)(Game_WarpJudge.savedn+65))+"_Socks",Game_WarpJudge.socks);
						PlayerPrefs.SetInt("File_"+((char)(Game_WarpJudge.savedn+65))+"_Gloves",Game_WarpJudge.gloves);
						PlayerPrefs.SetInt("File_"+((char)(Game_WarpJudge.savedn+65))+"_Fur",Game_WarpJudge.fur);
						for (int i = 0; i < 7; i++) { 
							// Flags are stored as 1 or 0, since PlayerPrefs has no bool type.
							if (Game_WarpJudge.equipf[i]) PlayerPrefs.SetInt("File_"+((char)(Game_WarpJudge.savedn+65))+"_EquipF_"+i,1);
							else PlayerPrefs.SetInt("File_"+((char)(Game_WarpJudge.savedn+65))+"_EquipF_"+i,0);
						}
						for (int i = 0; i < 40; i++) { 
							// D2 pads the index, so 5 becomes _AADataF_05.
							if (Game_WarpJudge.aadataf[i]) PlayerPrefs.SetInt("File_"+((char)(Game_WarpJudge.savedn+65))+"_AADataF_"+i.ToString("D2"),1);
							else PlayerPrefs.SetInt("File_"+((char)(Game_WarpJudge.savedn+65))+"_AADataF_"+i.ToString("D2"),0);
						}
                        // Writes the PlayerPrefs changes to disk before the title scene loads.
                        PlayerPrefs.Save();
						Application.LoadLevel("title");
						break;
				}
			}
		}
	}
}
