/*
 * Lays out a row of character chips for a string, reusing existing children in order and creating
 * new ones from the CharChip prefab when the text is longer than any before. Each character's
 * sprite index is its position in the _decode table.
 */
using UnityEngine;
using System;

public class CharParent : MonoBehaviour {
	private static string	_decode =   " !\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`｡｢｣､･ｦｧｨｩｪｫｬｭｮｯｰｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜﾝﾞﾟabcdefghijklmnopqrstuvwxyz";

	// Set Text On Parent
	public void SetText(string text,float tr,float tg,float tb){
		int	cnt;

		cnt = 0;
		// Children past the end of the text are left as they were, so shorter text keeps earlier
		// trailing characters unless ClrText ran first.
		foreach(char c in text){
			GameObject child = null;
			if(cnt < transform.childCount){
				child = transform.GetChild(cnt).gameObject;
			}
			else{
				GameObject asset = Resources.Load("Prefabs/CharChip") as GameObject;
				// New chips are spaced 8 hundredths apart, e.g. the fifth character sits at x
				// 0.32.
				Vector3 vec = new Vector3(cnt*0.01f*8,0,0);
				
				child = Instantiate(asset);
				child.transform.parent = this.transform;
				child.transform.localPosition = vec;
				child.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
			}

			// A character absent from the table gives -1.
			int	idx = _decode.IndexOf(c);
			CharChip cc = child.GetComponent<CharChip>();
			cc.SetChar(idx);
			child.GetComponent<SpriteRenderer>().color = new Color(tr,tg,tb,1.0f);
			
			cnt++;
		}
	}

	// Clear Chip
	public void ClrText(){
		foreach(Transform child in this.gameObject.transform){
			Destroy(child.gameObject);
		}
	}
}
