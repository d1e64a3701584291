/*
 * An item-box panel that, while shown, hit-tests each left mouse click against a layer mask and
 * acts on four tagged buttons: two drinks that restore life, an exit action that starts a fade,
 * and a character switch that cycles five characters and sets their stats. Counts and flags live
 * as statics on Game_WarpJudge and Game_MyCtrl, which this code both reads and writes. Awake must
 * run first, since it finds the icon sprites and counters by scene object name. ShowIB(true)
 * activates the panel, recolours every icon from those statics and refreshes the counters;
 * ShowIB(false) hides it.
 */
using UnityEngine;
using UnityEngine.SceneManagement; //SceneManagerを使いたい場合

using UnityEngine.UI;

public class Game_ItemBox : MonoBehaviour
{
	Vector2 tp;
	Collider2D col;
	public LayerMask ckLM;

	/// <summary>
	/// Slots 0 to 7 hold the fixed item icons and slots 8 to 22 the fifteen special items, which is
	/// why the array has 23 entries.
	/// </summary>
	SpriteRenderer[] ipanelSR = new SpriteRenderer[23];
	CharParent pdrinkCP;
	CharParent sdrinkCP;
	CharParent socksCP;
	CharParent glovesCP;
	CharParent furCP;
	CharParent coinCP;
	CharParent aadcCP;

	Game_WarpJudge bgWJ;
	SoundManager soundM;

	void Awake ()
	{
		ipanelSR[0] = GameObject.Find ("IBox_PDrink").GetComponent<SpriteRenderer> (); 
		ipanelSR[1] = GameObject.Find ("IBox_SDrink").GetComponent<SpriteRenderer> ();
		ipanelSR[2] = GameObject.Find ("IBox_ExitP").GetComponent<SpriteRenderer> ();
		ipanelSR[3] = GameObject.Find ("IBox_CChange").GetComponent<SpriteRenderer> ();
		ipanelSR[4] = GameObject.Find ("IBox_Socks").GetComponent<SpriteRenderer> (); 
		ipanelSR[5] = GameObject.Find ("IBox_Gloves").GetComponent<SpriteRenderer> (); 
		ipanelSR[6] = GameObject.Find ("IBox_Fur").GetComponent<SpriteRenderer> ();
		ipanelSR[7] = GameObject.Find ("IBox_SPow").GetComponent<SpriteRenderer> ();
		for (int i = 0; i < 15; i++) {
			ipanelSR [i + 8] = GameObject.Find ("IBox_SItem" + i).GetComponent<SpriteRenderer> (); 
		}
		pdrinkCP = GameObject.Find ("CharParent_PDrinkC").GetComponent<CharParent> ();
		sdrinkCP = GameObject.Find ("CharParent_SDrinkC").GetComponent<CharParent> ();
		socksCP = GameObject.Find ("CharParent_SocksC").GetComponent<CharParent> ();
		glovesCP = GameObject.Find ("CharParent_GlovesC").GetComponent<CharParent> ();
		furCP = GameObject.Find ("CharParent_FurC").GetComponent<CharParent> ();
		coinCP = GameObject.Find ("CharParent_Coin").GetComponent<CharParent> ();
		aadcCP = GameObject.Find ("CharParent_DataChip").GetComponent<CharParent> ();

		bgWJ = GameObject.Find ("BGParent_Main").GetComponent<Game_WarpJudge> ();
		soundM = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
	}

	void Update ()
	{
		if (this.gameObject.activeSelf) {
			if (Input.GetMouseButtonDown (0)) {
				tp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				// The click is converted to world space and only colliders on the ckLM layers are
				// considered; a miss returns null and the click is ignored.
				col = Physics2D.OverlapPoint (tp, ckLM);
				if (col != null) {
					if (col.gameObject.tag == "Button_FileA") {
						// Maximum life is lifeup + 8; the drink is used only if one is held and
						// life is below that maximum, otherwise sound 3 plays and nothing changes.
						if (Game_WarpJudge.pdrink > 0 && Game_MyCtrl.mylife < Game_WarpJudge.lifeup + 8) {
							soundM.sePlay (19, 0.75f);
							// Heals 3 but clamps to the maximum, e.g. lifeup 2 gives a maximum of
							// 10, so life 9 becomes min(12, 10) = 10.
							Game_MyCtrl.mylife = Mathf.Min (Game_MyCtrl.mylife + 3, Game_WarpJudge.lifeup + 8);
							bgWJ.DrawGuage (0);
							Game_WarpJudge.pdrink--;
							// The counter and icon are refreshed immediately, so the icon greys
							// out at zero without reopening the panel.
							pdrinkCP.SetText (Game_WarpJudge.pdrink.ToString (), 1, 1, 1);
							if (Game_WarpJudge.pdrink == 0) {
								ipanelSR [0].color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
							} else {
								ipanelSR [0].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
							}
						} else {
							soundM.sePlay (3, 0.75f);
						}
					} else if (col.gameObject.tag == "Button_FileB") {
						if (Game_WarpJudge.sdrink > 0 && Game_MyCtrl.mylife < Game_WarpJudge.lifeup + 8) {
							soundM.sePlay (19, 0.75f);
							// Unlike the other drink, this one fills life straight to the maximum.
							Game_MyCtrl.mylife = Game_WarpJudge.lifeup + 8;
							bgWJ.DrawGuage (0);
							Game_WarpJudge.sdrink--;
							sdrinkCP.SetText (Game_WarpJudge.sdrink.ToString (), 1, 1, 1);
							if (Game_WarpJudge.sdrink == 0) {
								ipanelSR [1].color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
							} else {
								ipanelSR [1].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
							}
						} else {
							soundM.sePlay (3, 0.75f);
						}
					} else if (col.gameObject.tag == "Button_FileC") {
						// Needs equipf[4]; outside stage 8 it works only when stage is below
						// cstage, and in stage 8 only when estagef is 2.
						if (Game_WarpJudge.equipf [4] &&
							((Game_WarpJudge.stage != 8 && Game_WarpJudge.stage < Game_WarpJudge.cstage)
							 || (Game_WarpJudge.stage == 8 && Game_WarpJudge.estagef == 2))) {
							soundM.sePlay (21, 0.75f);
							// gamef 4 together with the fade-out flag hands the exit off to
							// whatever code watches those values.
							Game_WarpJudge.gamef = 4;
							FadeChange.isFadeOut = true;
						} else {
							soundM.sePlay (3, 0.75f);
						}
					} else if (col.gameObject.tag == "Button_FileD") {
						if (Game_WarpJudge.equipf [5]) {
							soundM.sePlay (19, 0.75f);
							// Cycles through characters 0 to 4 and wraps, e.g. 4 becomes 0.
							Game_MyCtrl.mychr = (Game_MyCtrl.mychr + 1) % 5;
							bgWJ.ChangeMyChr (Game_MyCtrl.mychr);
							// Each character sets its own pfats, pfjh and pfrs, and every value
							// the modulo can produce has a case.
							switch (Game_MyCtrl.mychr) {
							case 0:
								Game_MyCtrl.pfats = 15;
								Game_MyCtrl.pfjh = 6.50f;
								Game_MyCtrl.pfrs = 3.00f;
								break;
							case 1:
								Game_MyCtrl.pfats = 15;
								Game_MyCtrl.pfjh = 7.25f;
								Game_MyCtrl.pfrs = 2.50f;
								break;
							case 2:
								Game_MyCtrl.pfats = 12;
								Game_MyCtrl.pfjh = 6.00f;
								Game_MyCtrl.pfrs = 3.75f;
								break;
							case 3:
								Game_MyCtrl.pfats = 24;
								Game_MyCtrl.pfjh = 6.00f;
								Game_MyCtrl.pfrs = 2.25f;
								break;
							case 4:
								Game_MyCtrl.pfats = 12;
								Game_MyCtrl.pfjh = 7.00f;
								Game_MyCtrl.pfrs = 3.50f;
								break;
							}
						} else {
							soundM.sePlay (3, 0.75f);
						}
					}
				}
			}
		}
	}
	public void ShowIB (bool showf)
	{
		if (showf) {
			// Counts the 40 entries where either flag is set, so an entry with both flags counts
			// once.
			int aadc = 0;
			for (int i = 0; i < 40; i++) {
				if (Game_WarpJudge.aadataf [i] || Game_WarpJudge.aadatasf [i]) {
					aadc++;
				}
			}
			this.gameObject.SetActive (true);
			// Grey marks an item that is empty or not owned, full white one that is available.
			if (Game_WarpJudge.pdrink == 0) {
				ipanelSR [0].color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
			} else {
				ipanelSR [0].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
			if (Game_WarpJudge.sdrink == 0) {
				ipanelSR [1].color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
			} else {
				ipanelSR [1].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
			if (! Game_WarpJudge.equipf [4]) {
				ipanelSR [2].color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
			} else {
				ipanelSR [2].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
			if (! Game_WarpJudge.equipf [5]) {
				ipanelSR [3].color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
			} else {
				ipanelSR [3].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
			if (Game_WarpJudge.socks == 0) {
				ipanelSR [4].color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
			} else {
				ipanelSR [4].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
			if (Game_WarpJudge.gloves == 0) {
				ipanelSR [5].color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
			} else {
				ipanelSR [5].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
			if (Game_WarpJudge.fur == 0) {
				ipanelSR [6].color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
			} else {
				ipanelSR [6].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
			if (! Game_WarpJudge.equipf [6]) {
				ipanelSR [7].color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
			} else {
				ipanelSR [7].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
			// Special items not yet owned are drawn fully black rather than grey.
			for (int i = 0; i < 15; i++) {
				if (! Game_WarpJudge.sitemf [i]) {
					ipanelSR [i + 8].color = new Color (0, 0, 0, 1.0f);
				} else {
					ipanelSR [i + 8].color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
				}
			}
			pdrinkCP.SetText (Game_WarpJudge.pdrink.ToString (), 1, 1, 1);
			sdrinkCP.SetText (Game_WarpJudge.sdrink.ToString (), 1, 1, 1);
			socksCP.SetText (Game_WarpJudge.socks.ToString (), 1, 1, 1);
			glovesCP.SetText (Game_WarpJudge.gloves.ToString (), 1, 1, 1);
			furCP.SetText (Game_WarpJudge.fur.ToString (), 1, 1, 1);
			// D3 pads the coin count to three digits, e.g. 7 shows as "007"; larger values print
			// all their digits.
			coinCP.SetText (Game_WarpJudge.coin.ToString ("D3"), 1, 1, 1);
			// D2 pads the count from the loop above, e.g. 5 shows as "05".
			aadcCP.SetText (aadc.ToString ("D2"), 1, 1, 1);
		} else {
			this.gameObject.SetActive (false);
		}
	}
}
