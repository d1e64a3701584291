/*
 * Fades a full-screen Image in or out by stepping its alpha 0.02 per frame while the static
 * isFadeIn or isFadeOut flag is set. Any script can start a fade by setting a flag, and each flag
 * clears itself when its fade finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeChange : MonoBehaviour {
	private	float	red, green, blue, alfa;
	
	public	static	bool	isFadeOut = false;
	public	static	bool	isFadeIn  = false;
	
	private	float		fadeSpeed = 0.02f;

	private	Image	fadeImage;
	
	// Use this for initialization
	void Start () {
		fadeImage = GetComponent<Image>();
		red   = fadeImage.color.r;
		green = fadeImage.color.g;
		blue  = fadeImage.color.b;
		alfa  = fadeImage.color.a;
	}
	
	// Update is called once per frame
	void Update () {
		if(isFadeIn){
			StartFadeIn();
		}
		if(isFadeOut){
			StartFadeOut();
		}
	}
	
	// Fade In
	public void StartFadeIn(){
		alfa  -= fadeSpeed;
		SetAlpha();
		// From alpha 1 this takes about 50 frames; the image is then disabled so it no longer
		// covers the screen.
		if(alfa <= 0){
			isFadeIn = false;
			fadeImage.enabled = false;
		}
	}
	
	// Fade Out
	public void StartFadeOut(){
		fadeImage.enabled = true;
		alfa  += fadeSpeed;
		SetAlpha();
		if(alfa >= 1){
			isFadeOut = false;
		}
	}
	
	// Change Alpha
	private void SetAlpha(){
		fadeImage.color = new Color(red,green,blue,alfa);
	}
}
