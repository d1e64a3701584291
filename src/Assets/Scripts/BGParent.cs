/*
 * Builds and manages a grid of background chips under this transform, stored row by row in chipGO
 * at index y*width+x. SetChip and FillChip need ChangeScr to have run, since it creates the chips
 * and records the width and height used for indexing and loop bounds. OfsBG moves the grid and
 * shows or hides each chip by whether it lies inside a fixed window.
 */
using UnityEngine;

public class BGParent : MonoBehaviour {
	private int	bgw, bgh;
	/// <summary>
	/// Flat grid storage; the w*h passed to ChangeScr must not exceed 128*128 entries.
	/// </summary>
	private GameObject[]	chipGO = new GameObject[128*128];

	// Change Screen
	public void ChangeScr(int w,int h){
		int cntH,cntW;
		
		GameObject child = null;
		
		ClrBG();
		for(cntH = 0;cntH < h;cntH++){
			for(cntW = 0;cntW < w;cntW++){
				GameObject asset = Resources.Load("Prefabs/BGChip") as GameObject;
				// Chips are 20 hundredths (0.2 units) apart, e.g. column 3 sits at x 0.6.
				Vector3 vec = new Vector3(cntW*0.01f*20,cntH*0.01f*20,0);
			
				child = Instantiate(asset);
				child.name = "BGChip_" + cntH + "_" + cntW;
				child.transform.parent = this.transform;
				child.transform.localPosition = vec;
				child.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
				
				chipGO[cntH*w+cntW] = child;
			}
		}

		bgw = w;
		bgh = h; 
	}

	// Set Char on Screen
	public void SetChip(int x,int y,int num,float tr,float tg,float tb){
		BGChip	tc = chipGO[y*bgw+x].GetComponent<BGChip>();

		tc.SetChip(num);
		chipGO[y*bgw+x].GetComponent<SpriteRenderer>().color = new Color(tr,tg,tb,1.0f);

	}

	// Fill Char
	public void FillChip(int sx,int sy,int ex,int ey,int num,float tr,float tg,float tb){
		int	cntH,cntW;
		
		// Both end coordinates are inclusive, so (0,0) to (2,1) sets six chips.
		for(cntH = sy;cntH <= ey;cntH++){
			for(cntW = sx;cntW <= ex;cntW++){
				SetChip(cntW,cntH,num,tr,tg,tb);
			}
		}
	}

	// Clear
	public void ClrBG(){
		int	cntH,cntW;
		
		// Uses the size recorded by the previous ChangeScr, so it removes the whole old grid
		// before the new size is stored.
		for(cntH = 0;cntH < bgh;cntH++){
			for(cntW = 0;cntW < bgw;cntW++){
				chipGO[cntH*bgw+cntW].SetActive(false);
				Destroy(chipGO[cntH*bgw+cntW]);
			}
		}
	}
	
	// Offset BG Screen
	public void OfsBG(Vector3 pos){
		int	cntH,cntW;
		float	befx,befy,curx,cury;
		
		befx = transform.position.x;
		befy = transform.position.y;
		transform.position = pos;
		// The visibility pass runs only when the position's hundredths modulo 20, its offset
		// within one chip, changes on either axis, e.g. x from 0.00 to 0.05 compares 0 with 5 and
		// runs it.
		if(Mathf.Floor(befx*100)%20 != Mathf.Floor(pos.x*100)%20 || 
			Mathf.Floor(befy*100)%20 != Mathf.Floor(pos.y*100)%20){
			for(cntH = 0;cntH < bgh;cntH++){
				for(cntW = 0;cntW < bgw;cntW++){
					curx = transform.position.x + cntW*0.2f;
					cury = transform.position.y + cntH*0.2f;
					if(chipGO[cntH*bgw+cntW].activeSelf){
						// A chip is shown only while its world position lies in x from -2.2 up to
						// 2.0 and y from -1.4 up to 1.2; chips are switched only when they cross
						// that edge.
						if(curx < -2.2f || curx >= 2.0f ||
							cury < -1.4f || cury >= 1.2f){
							chipGO[cntH*bgw+cntW].SetActive (false);
						}
					}
					else{
						if(curx >= -2.2f && curx < 2.0f &&
							cury >= -1.4f && cury < 1.2f){
							chipGO[cntH*bgw+cntW].SetActive (true);
						}
					}
					
				}
			}
		}
	}
	
	// Set Priority BG
	public void PrioBG(int prio){
		int	cntH,cntW;

		for(cntH = 0;cntH < bgh;cntH++){
			for(cntW = 0;cntW < bgw;cntW++){
				chipGO[cntH*bgw+cntW].GetComponent<SpriteRenderer>().sortingOrder = prio;
			}
		}
	}
}
