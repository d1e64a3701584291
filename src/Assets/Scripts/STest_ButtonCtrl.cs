/*
 * Runs the sound test screen, where arrow buttons step a music number and an effect number shown
 * as two-digit text, and play buttons play the chosen entry through SoundManager. Start writes the
 * labels, stops any music and shows both numbers as 00. OK starts a 105-frame countdown that
 * blinks the button, fades out at pbc 45 and then loads the title with SoundManager kept alive.
 */
using UnityEngine;

public class STest_ButtonCtrl : MonoBehaviour {

	/// <summary>
	/// Ranges from 0 to 16. 0 stands for silence, and 1-16 play music clips 0-15.
	/// </summary>
	private int bgmtrack;
	/// <summary>
	/// Ranges from 0 to 34 and is passed to sePlay unchanged.
	/// </summary>
	private int setrack;
	
	private int pbn;
	private int pbc;
	private Vector2 tp;
	private Collider2D col;
	private CharParent charPBGM;
	private CharParent charPSE;
	private SpriteRenderer buttonSR;
	private SoundManager soundM;

	void Start () {

		GameObject.Find ("CharParent_STestNC").GetComponent <CharParent> ().SetText ("SOUND TEST MODE",
		                                                                             1.0f,
		                                                                             1.0f,
		                                                                             1.0f);
		GameObject.Find ("CharParent_BGMNC").GetComponent <CharParent> ().SetText ("BGM",
		                                                                           0.5f,
		                                                                           0.5f,
		                                                                           0.75f);
		GameObject.Find ("CharParent_SENC").GetComponent <CharParent> ().SetText ("SE",
		                                                                          0.75f,
		                                                                          0.5f,
		                                                                          0.5f);
		charPBGM = GameObject.Find ("CharParent_BGMTrack").GetComponent <CharParent> ();
		charPSE  = GameObject.Find ("CharParent_SETrack").GetComponent <CharParent> ();

		soundM = GameObject.Find ("SoundManager").GetComponent <SoundManager> ();
		soundM.bgmStop ();
		bgmtrack = 0;
		setrack  = 0;
		charPBGM.SetText (bgmtrack.ToString ("D2"),
		                  1.0f,
		                  1.0f,
		                  1.0f);
		charPSE.SetText (setrack.ToString ("D2"),
		                 1.0f,
		                 1.0f,
		                 1.0f);

		pbn = -1;
		pbc = 105;

		FadeChange.isFadeIn = true;

	}

	void Update () {

		if (pbn == -1) {

			if (Input.GetMouseButtonDown (0)) {
				tp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				col = Physics2D.OverlapPoint (tp);
				if (col != null) {
					if (col.gameObject.tag == "Button_OK") {
						buttonSR = col.gameObject.GetComponent <SpriteRenderer> ();
						soundM.sePlay (2, 0.75f);
						pbn = 0;
					} else if (col.gameObject.tag == "Button_BNext") {
						// Wraps 16 back to 0.
						bgmtrack = (bgmtrack + 1) % 17;
						charPBGM.SetText (bgmtrack.ToString ("D2"),
						                  1.0f,
						                  1.0f,
						                  1.0f);
					} else if (col.gameObject.tag == "Button_BPrev") {
						// Adding 16 instead of subtracting 1 keeps the remainder non-negative, so
						// 0 becomes 16 and 5 becomes 4.
						bgmtrack = (bgmtrack + 16) % 17;
						charPBGM.SetText (bgmtrack.ToString ("D2"),
						                  1.0f,
						                  1.0f,
						                  1.0f);
					} else if (col.gameObject.tag == "Button_BPlay") {
						// Number 0 stops the music. Otherwise the shown number is one above the
						// clip index, so 01 plays clip 0.
						if (bgmtrack == 0) {
							soundM.bgmStop ();
						} else {
							soundM.bgmPlay (bgmtrack - 1, 0.5f);
						}
					} else if (col.gameObject.tag == "Button_SNext") {
						setrack = (setrack + 1) % 35;
						charPSE.SetText (setrack.ToString ("D2"),
						                 1.0f,
						                 1.0f,
						                 1.0f);
					} else if (col.gameObject.tag == "Button_SPrev") {
						// Same wrap as for the music number, so 0 becomes 34.
						setrack = (setrack + 34) % 35;
						charPSE.SetText (setrack.ToString ("D2"),
						                 1.0f,
						                 1.0f,
						                 1.0f);
					} else if (col.gameObject.tag == "Button_SPlay") {
						soundM.sePlay (setrack, 0.75f);
					}
				}
			}
		} else {
			// The button blinks gray and white until pbc reaches 46, the fade starts at 45 and the
			// title loads at 0.
			pbc--;
			if (pbc > 45) {
				if (((pbc - 45) % 10) == 9) {
					buttonSR.color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
				} else if (((pbc - 45) % 10) == 4) {
					buttonSR.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
				}
			} else if (pbc == 45) {
				FadeChange.isFadeOut = true;
			} else if (pbc <= 0) {
				soundM.bgmStop ();
				DontDestroyOnLoad (GameObject.Find ("SoundManager"));
				Application.LoadLevel ("title");
			}
		}
	}
}
