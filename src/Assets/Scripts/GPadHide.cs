/*
 * On touch devices, hides this sprite while Game_WarpJudge.talkf is set and shows it again once it
 * clears, writing only when the state changes.
 */
using UnityEngine;

public class GPadHide : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		if(Input.touchSupported){
			if(GetComponent<SpriteRenderer>().enabled && Game_WarpJudge.talkf){
				GetComponent<SpriteRenderer>().enabled = false;
			}
			else if(!GetComponent<SpriteRenderer>().enabled && !Game_WarpJudge.talkf){
				GetComponent<SpriteRenderer>().enabled = true;
			}
		}
	}
}
