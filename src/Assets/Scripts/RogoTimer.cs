using UnityEngine;

public class RogoTimer : MonoBehaviour {

	private int rogocnt;

	// Use this for initialization
	void Start () {
		rogocnt = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// The fade-out starts at frame 200 and gets 40 frames before the title loads.
		rogocnt++;
		if (rogocnt == 1) FadeChange.isFadeIn = true;
		else if (rogocnt == 200) FadeChange.isFadeOut =true;
		else if (rogocnt == 240) Application.LoadLevel("title");
	}
}
