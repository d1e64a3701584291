using UnityEngine;

public class GPadErase : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Hides this sprite on devices without touch input support.
		if(!Input.touchSupported){
			GetComponent<SpriteRenderer>().enabled = false;
		}
	}
}
