/*
 * Shows a stage title through the sibling CharParent and clears it after 150 Update calls. StartSV
 * builds "ST-n NAME", or "ST-E NAME" for stage 8, and shifts left 0.08 per extra character.
 */
using UnityEngine;

public class Game_StageDraw : MonoBehaviour {
	private int drawt;
	private CharParent charSt;
	private string[] landname = {"KOMORIA","KASOLUZ","YUMBAR","REARSH","KENJAR","MEALDELISHA","LAWAROOLIN","KABAWO FORT","WAREX"};

	void Start () {
		charSt = GetComponent<CharParent>();
		drawt = 0;
	}
	
	void Update () {
		if (drawt > 0) {
			drawt --;
			if (drawt == 0) {
				charSt.ClrText();
			}
		}
	}

	public void StartSV (int stage) {
		string tmpchar = string.Empty;
		if (stage == 8) {
			tmpchar = "ST-E " + landname[stage];
		} else {
			tmpchar = "ST-" + (stage+1).ToString() + " " + landname[stage];
		}
		transform.position = new Vector3((tmpchar.Length-1) * -0.08f, transform.position.y, transform.position.z);
		charSt.SetText(tmpchar, 0.75f, 0.75f, 0);
		drawt = 150;
	}
}
