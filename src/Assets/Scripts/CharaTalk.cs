/*
 * Shows a speaker name and reveals the dialogue text one character at a time in Update, with a
 * sound for each visible character. StartCT begins a line and needs Start to have found the
 * TalkName, TalkLines and TalkTap texts; talkf stays true until the whole line is shown. With the
 * tap flag set, a click or Jump press shows the rest at once, and the tap prompt appears at the
 * end.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharaTalk : MonoBehaviour {
	private	string	tname,tlines;
	private	bool	tapf;
	public	bool	talkf;
	private	int		talkc,talkm;
	private	bool	skipf;
	private	Text	tnameTX,tlinesTX,ttapTX;
	private SoundManager	soundM;

	// Use this for initialization
	void Start () {
		tnameTX = GameObject.Find("TalkName").GetComponent<Text>();
		tlinesTX= GameObject.Find("TalkLines").GetComponent<Text>();
		ttapTX  = GameObject.Find("TalkTap").GetComponent<Text>();

		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

		talkc = 0;
		talkm = 0;
		skipf = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(talkf){
			// Talk Lines
			if(skipf){
				tlinesTX.text = tlines;
				talkc = tlines.Length;
			}
			else{
				talkm++;
				// One character is appended every 5 frames; after a space, full-width space or
				// newline talkm is not reset, so the next character follows on the very next
				// frame, e.g. "A B" appends A at frame 5, the space at 10 and B at 11.
				if(talkm >= 5){
					tlinesTX.text = tlinesTX.text + tlines.Substring(talkc,1);
					if( tlines.Substring(talkc,1) != " "  &&
						tlines.Substring(talkc,1) != "　" &&
						tlines.Substring(talkc,1) != "\n"){
						talkm = 0;
						if(!skipf){
							soundM.sePlay(6,0.625f);
						}
					}
					talkc++;
				}
			}
			
			
			// Tap Skip
			if(tapf){
				if(Input.GetMouseButtonDown(0) || 
					Input.GetButtonDown ("Jump")){
					skipf = true;
				}
			}
			
			// Talk End
			if(tlines.Length == talkc){
				if(tapf){
					ttapTX.enabled = true;
				}

				talkf = false;
				skipf = false;
			}
		}
	}
	
	// Talk Start
	public void StartCT(string name,string lines,bool tapflag){
		tname  = name;
		tlines = lines;
		tapf   = tapflag;
		
		talkc = 0;
		talkm = 0;
		talkf = true;
		skipf = false;
		
		tnameTX.text  = tname;
		tlinesTX.text = string.Empty;
		
		ttapTX.enabled = false;
	}
	
	// Talk Reset
	public void ResetCT(){
		tnameTX.text  = string.Empty;
		tlinesTX.text = string.Empty;
		
		ttapTX.enabled = false;
	}
}
