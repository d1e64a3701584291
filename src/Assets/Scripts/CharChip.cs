/*
 * Picks this character chip's sprite by index from all sprites under Images/, using the
 * datab_font_ prefix while the scene named datab is active and font_ otherwise; no match leaves
 * the sprite null.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class CharChip : MonoBehaviour {
	// Set Char
	public void SetChar(int idx){
		string	texname = "font_" + idx.ToString();

		Scene	thisScene = SceneManager.GetActiveScene();
		if(thisScene.name == "datab"){
			texname = "datab_font_" + idx.ToString();
		}

		SpriteRenderer	render = GetComponent<SpriteRenderer>();
		Sprite[]	allmap = Resources.LoadAll<Sprite>("Images/");
		Sprite	sprite = Array.Find(allmap, sp => sp.name.Equals(texname));

		render.sprite = sprite;
	}
}
