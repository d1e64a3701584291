/*
 * Sets this chip's sprite to the one named game_backg_ plus the index among all sprites under
 * Images/, or null when none matches.
 */
using UnityEngine;
using System;

public class BGChip : MonoBehaviour {
	// Set AA Chip
	public void SetChip(int idx){
		string	texname = "game_backg_" + idx.ToString();
		
		SpriteRenderer	render = GetComponent<SpriteRenderer>();
		Sprite[]	allmap = Resources.LoadAll<Sprite>("Images/");
		Sprite	sprite = Array.Find(allmap, sp => sp.name.Equals(texname));
		
		render.sprite = sprite;
	}
}
