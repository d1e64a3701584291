/*
 * Runs the stage clear screen: fades the music down, waits for a click on the OK button, blinks
 * it, fades out, then merges this stage's collected flags into the progress in Game_WarpJudge and
 * loads the next scene.
 */
using UnityEngine;

public class Clear_ButtonCtrl : MonoBehaviour {
	private int		pbn;
	private int		pbc;
	private float	bgmvol;
	private Vector2	tp;
	private Collider2D	col;
	private SpriteRenderer	buttonSR;
	private SoundManager	soundM;
	
	// Use this for initialization
	void Start () {
		GameObject.Find("CharParent_SClearNC").GetComponent<CharParent>().SetText("STAGE CLEAR",0.0f,0.75f,0.75f);

		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

		pbn = -1;
		pbc = 105;

		bgmvol = 0.5f;

		// Start Fade Light
		FadeChange.isFadeIn = true;
	}
	
	// Update is called once per frame
	void Update () {
		int	cntA;
		int	fcnt = 0;

		// Volume drops from 0.5 by 0.005 per frame, reaching zero after about 100 frames.
		if(bgmvol > 0){
			bgmvol -= 0.005f;
			soundM.bgmVolC(bgmvol);
		}

		if(pbn == -1){
			if(Input.GetMouseButtonDown(0)){
				tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				col = Physics2D.OverlapPoint(tp);
				if(col != null){
					if(col.gameObject.tag == "Button_OK"){
						buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
						soundM.sePlay(1,0.75f);
						pbn = 0;
					}
				}
			}
		}
		else{
			pbc-- ;
			// Counting down from 105, the button turns grey at 104, 94 … 54 and white at 99, 89 …
			// 49, giving six blinks before the fade starts at 45.
			if(pbc > 45){
				if((pbc-45)%10 == 9){
					buttonSR.color = new Color(0.5f,0.5f,0.5f,1.0f);
				}
				
				if((pbc-45)%10 == 4){
					buttonSR.color = new Color(1.0f,1.0f,1.0f,1.0f);
				}
			}
			else if(pbc == 45){
				FadeChange.isFadeOut = true;
			}
			else if(pbc <=0 ){
				DontDestroyOnLoad(GameObject.Find("SoundManager"));

				// Save Status
				for(cntA = 0;cntA < 40;cntA++){
					if(!Game_WarpJudge.aadataf[cntA]){
						Game_WarpJudge.aadataf[cntA] = Game_WarpJudge.aadatasf[cntA];
					}
				}
				if(Game_WarpJudge.stage == 8){
					Game_WarpJudge.estagef = 2;
				}
				else{
					// Clearing an earlier stage never lowers the furthest stage, e.g. stage 2 with
					// cstage 5 keeps 5.
					Game_WarpJudge.cstage = Mathf.Max(Game_WarpJudge.stage + 1,Game_WarpJudge.cstage);
				}

				for(cntA = 0;cntA < 40;cntA++){
					if(Game_WarpJudge.aadataf[cntA]){fcnt++;}
				}

				// Next Stage Story
				if(Game_WarpJudge.stage == 7){
					Application.LoadLevel ("storyd_3");
				}
				else if(Game_WarpJudge.estagef == 0 && fcnt >= 40){
					Game_WarpJudge.estagef = 1;
					Application.LoadLevel ("storyd_1");
				}
				else{
					Application.LoadLevel ("ssel");
				}
			}
		}
	}
}
