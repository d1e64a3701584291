/*
 * Drives the file select screen for four save slots A to D, whose PlayerPrefs keys are built from
 * the slot letter (slot index plus 65). Start labels each slot from its saved progress; Update
 * handles clicks while pbn is -1, and once a button is chosen it runs the same blink-and-fade
 * countdown as the clear screen. The Delete button toggles delete mode, in which a slot is erased
 * by holding the pointer on it. Choosing a slot loads all its saved values into Game_WarpJudge
 * before the next scene loads.
 */
using UnityEngine;

public class FSel_ButtonCtrl : MonoBehaviour {
	/// <summary>
	/// pbn is -1 while waiting for input; 0 means OK was chosen and 1 to 4 mean slots A to D.
	/// </summary>
	private int		pbn;
	/// <summary>
	/// Frames left in the countdown after a press, starting at 105.
	/// </summary>
	private int		pbc;
	private bool	delf;
	/// <summary>
	/// deln is the slot armed for deletion (-1 for none) and delt counts the frames it has been
	/// held.
	/// </summary>
	private int		deln,delt;
	private Vector2	tp;
	private Collider2D	col;
	private SpriteRenderer	buttonSR;
	private SoundManager	soundM;
	/// <summary>
	/// Status labels for slots A to D, in order.
	/// </summary>
	private CharParent[]	fstateCP = new CharParent[4];
	/// <summary>
	/// Index 0 is shown while delete mode is on, index 1 after it is turned off.
	/// </summary>
	public  Sprite[]		Chr_Del  = new Sprite[2];
	
	// Use this for initialization
	void Start () {
		GameObject.Find("CharParent_FSelNC").GetComponent<CharParent>().SetText("FILE SELECT",1.0f,1.0f,1.0f);

		for(int cnt = 0;cnt < 4;cnt++){
			fstateCP[cnt] = GameObject.Find("CharParent_File"+((char)(cnt+65)).ToString()).GetComponent<CharParent>();
			// A slot without a CStage key counts as never saved.
			if(!PlayerPrefs.HasKey("File_"+((char)(cnt+65)).ToString()+"_CStage")){
				fstateCP[cnt].SetText("  NEW  ",1.0f,1.0f,1.0f);
			}
			else{
				// Labels are checked in priority order: estagef 2, then 1, then cstage 8;
				// otherwise the shown stage is cstage plus one, e.g. 3 shows STAGE 4.
				if(PlayerPrefs.GetInt("File_"+((char)(cnt+65)).ToString()+"_EStageF") == 2){
					fstateCP[cnt].SetText("PERFECT",1.0f,1.0f,1.0f);
				}
				else if(PlayerPrefs.GetInt("File_"+((char)(cnt+65)).ToString()+"_EStageF") == 1){
					fstateCP[cnt].SetText(" EXTRA ",1.0f,1.0f,1.0f);
				}
				else if(PlayerPrefs.GetInt("File_"+((char)(cnt+65)).ToString()+"_CStage") == 8){
					fstateCP[cnt].SetText("CLEAR!!",1.0f,1.0f,1.0f);
				}
				else{
					fstateCP[cnt].SetText("STAGE "+(PlayerPrefs.GetInt("File_"+((char)(cnt+65)).ToString()+"_CStage")+1),1.0f,1.0f,1.0f);
				}
			}
		}

		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		soundM.bgmStop();

		pbn = -1;
		pbc = 105;

		delf = false;
		deln = -1;
		delt = 0;

		// Start Fade Light
		FadeChange.isFadeIn = true;
	}
	
	// Update is called once per frame
	void Update () {
		int	cntA;
		// Switch Push Button
		if(pbn == -1){
			// File Button
			if(Input.GetMouseButtonDown(0)){
				tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				col = Physics2D.OverlapPoint(tp);
				if(col != null){
					// Del Mode
					if(delf){
						if(col.gameObject.tag == "Button_OK"){
							buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
							soundM.sePlay(2,0.75f);
							pbn = 0;
						}
						else if(col.gameObject.tag == "Button_Delete"){
							buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
							soundM.sePlay(1,0.75f);
							// Leaving delete mode restores the heading and disarms any slot.
							GameObject.Find("CharParent_FSelNC").GetComponent<CharParent>().SetText("FILE SELECT",1.0f,1.0f,1.0f);
							delf = false;
							deln = -1;
							buttonSR.sprite = Chr_Del[1];
						}
						else if(col.gameObject.tag == "Button_FileA"){
							deln = 0;
							delt = 0;
						}
						else if(col.gameObject.tag == "Button_FileB"){
							deln = 1;
							delt = 0;
						}
						else if(col.gameObject.tag == "Button_FileC"){
							deln = 2;
							delt = 0;
						}
						else if(col.gameObject.tag == "Button_FileD"){
							deln = 3;
							delt = 0;
						}
					}
					else{
						if(col.gameObject.tag == "Button_OK"){
							buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
							soundM.sePlay(2,0.75f);
							pbn = 0;
						}
						else if(col.gameObject.tag == "Button_Delete"){
							buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
							soundM.sePlay(1,0.75f);
							GameObject.Find("CharParent_FSelNC").GetComponent<CharParent>().SetText("FILE DELETE",1.0f,1.0f,1.0f);
							delf = true;
							deln = -1;
							buttonSR.sprite = Chr_Del[0];
						}
						else if(col.gameObject.tag == "Button_FileA"){
							buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
							soundM.sePlay(1,0.75f);
							pbn = 1;
						}
						else if(col.gameObject.tag == "Button_FileB"){
							buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
							soundM.sePlay(1,0.75f);
							pbn = 2;
						}
						else if(col.gameObject.tag == "Button_FileC"){
							buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
							soundM.sePlay(1,0.75f);
							pbn = 3;
						}
						else if(col.gameObject.tag == "Button_FileD"){
							buttonSR = col.gameObject.GetComponent<SpriteRenderer>();
							soundM.sePlay(1,0.75f);
							pbn = 4;
						}
					}
				}
			}
			// File Delete
			if(Input.GetMouseButton(0)){
				tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				col = Physics2D.OverlapPoint(tp);
				if(col != null){
					if(delf){
						// Holding counts only while the pointer stays on the armed slot; leaving
						// it, touching nothing or releasing disarms it, so the slot must be
						// clicked again to restart.
						if(col.gameObject.tag == "Button_File"+((char)(deln+65)).ToString()){
							delt = delt + 1;
							// Erasure happens after 300 consecutive held frames (five seconds at
							// 60 frames per second); before that a tick sounds at delt 1, 61, 121,
							// 181 and 241.
							if(delt == 5*60){
								soundM.sePlay(12,0.75f);
								soundM.sePlay(17,0.75f);
								// Removes every key the load branch below reads for this slot, so
								// the slot shows as NEW afterwards.
								PlayerPrefs.DeleteKey("File_"+((char)(deln+65)).ToString()+"_CStage");
								PlayerPrefs.DeleteKey("File_"+((char)(deln+65)).ToString()+"_EStageF");
								PlayerPrefs.DeleteKey("File_"+((char)(deln+65)).ToString()+"_Coin");
								PlayerPrefs.DeleteKey("File_"+((char)(deln+65)).ToString()+"_Zanki");
								PlayerPrefs.DeleteKey("File_"+((char)(deln+65)).ToString()+"_PDrink");
								PlayerPrefs.DeleteKey("File_"+((char)(deln+65)).ToString()+"_SDrink");
								PlayerPrefs.DeleteKey("File_"+((char)(deln+65)).ToString()+"_LifeUp");
								PlayerPrefs.DeleteKey("File_"+((char)(deln+65)).ToString()+"_Socks");
								PlayerPrefs.DeleteKey("File_"+((char)(deln+65)).ToString()+"_Gloves");
								PlayerPrefs.DeleteKey("File_"+((char)(deln+65)).ToString()+"_Fur");
								for(cntA = 0;cntA < 7;cntA++){
									PlayerPrefs.DeleteKey("File_"+((char)(deln+65)).ToString()+"_EquipF_"+cntA.ToString());
								}
								for(cntA = 0;cntA < 40;cntA++){
									PlayerPrefs.DeleteKey("File_"+((char)(deln+65)).ToString()+"_AADataF_"+cntA.ToString("D2"));
								}

								fstateCP[deln].SetText("  NEW  ",1.0f,1.0f,1.0f);
								deln = -1;
								delt = 0;
							}
							else if(delt%60 == 1){
								soundM.sePlay(0,0.75f);
							}
						}
						else{
							deln = -1;
						}
					}
				}
				else{
					deln = -1;
				}
			}
			else{
				deln = -1;
			}
		}
		// After Push Button
		else{
			// Same countdown as the stage clear screen: six blinks, fade out at 45, scene change
			// at 0.
			pbc-- ;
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
				// Keeps SoundManager alive across the scene load.
				DontDestroyOnLoad(GameObject.Find("SoundManager"));

				switch(pbn){
				// Back Title
				case 0:
					Application.LoadLevel ("title");
					break;
				// Select File
				default:
					// BG Music Stop
					soundM.bgmStop();

					// Status Init

					Game_WarpJudge.savedn = pbn-1;

					Game_WarpJudge.stage  = 0;
					Game_WarpJudge.goalf  = false;
					Game_WarpJudge.missf  = false;

					Game_MyCtrl.mychr = 0;

					// pbn 1 to 4 maps to slot index 0 to 3 and letters A to D; each value falls
					// back to its default when the key is missing, with CStage -1 marking a new
					// file and 5 as the starting Zanki.
					Game_WarpJudge.cstage  = PlayerPrefs.GetInt("File_"+((char)(pbn-1+65)).ToString()+"_CStage",-1);
					Game_WarpJudge.estagef = PlayerPrefs.GetInt("File_"+((char)(pbn-1+65)).ToString()+"_EStageF",0);
					
					Game_WarpJudge.coin   = PlayerPrefs.GetInt("File_"+((char)(pbn-1+65)).ToString()+"_Coin",0);
					Game_WarpJudge.zanki  = PlayerPrefs.GetInt("File_"+((char)(pbn-1+65)).ToString()+"_Zanki",5);
					
					Game_WarpJudge.pdrink = PlayerPrefs.GetInt("File_"+((char)(pbn-1+65)).ToString()+"_PDrink",0);
					Game_WarpJudge.sdrink = PlayerPrefs.GetInt("File_"+((char)(pbn-1+65)).ToString()+"_SDrink",0);
					Game_WarpJudge.lifeup = PlayerPrefs.GetInt("File_"+((char)(pbn-1+65)).ToString()+"_LifeUp",0);
					
					Game_WarpJudge.socks  = PlayerPrefs.GetInt("File_"+((char)(pbn-1+65)).ToString()+"_Socks",0);
					Game_WarpJudge.gloves = PlayerPrefs.GetInt("File_"+((char)(pbn-1+65)).ToString()+"_Gloves",0);
					Game_WarpJudge.fur    = PlayerPrefs.GetInt("File_"+((char)(pbn-1+65)).ToString()+"_Fur",0);

					for(cntA = 0;cntA < 7;cntA++){
						// Flags are stored as ints, and only 1 reads as true.
						Game_WarpJudge.equipf[cntA] = PlayerPrefs.GetInt("File_"+((char)(pbn-1+65)).ToString()+"_EquipF_"+cntA.ToString(),0) == 1;
					}

					for(cntA = 0;cntA < 40;cntA++){
						// Keys use a two-digit index, e.g. _AADataF_07.
						Game_WarpJudge.aadataf[cntA] = PlayerPrefs.GetInt("File_"+((char)(pbn-1+65)).ToString()+"_AADataF_"+cntA.ToString("D2"),0) == 1;
					}

					// First Story
					if(Game_WarpJudge.cstage == -1){
						Game_WarpJudge.cstage = 0;
						Application.LoadLevel ("storyd_0");
					}
					// Select Stage
					else{
						Application.LoadLevel ("ssel");
					}
					break;
				}
			}
		}
	}
}
