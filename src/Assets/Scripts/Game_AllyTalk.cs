using UnityEngine;
using System.Collections.Generic;

public class Game_AllyTalk : MonoBehaviour {
	/// <summary>
	/// Indexed by the talk number in column 0, which must be below 79. When several rows share a
	/// number, the last row's sprite value wins.
	/// </summary>
	public static int[] b_allyanic = new int[79];	// Ally_Chr index of each talk

	private CSVReader csvCB = new CSVReader();
	private List<string[]> talkl = new List<string[]>();
	private int talkc;
	private bool endf;
	private CharaTalk talkCT;
	private Game_WarpJudge bgWJ;

	// Use this for initialization
	void Start () {
		talkCT = GameObject.Find("TalkBack").GetComponent<CharaTalk>();
		bgWJ = GetComponent<Game_WarpJudge>();

		// talk table: number,sprite,name,line
		csvCB.CSVRead("Talks/talk");
		foreach (string[] row in csvCB.csvDatas) {
			b_allyanic[int.Parse(row[0])] = int.Parse(row[1]);
		}
		ShowTalk(false);
	}

	// Update is called once per frame
	void Update () {
		// resume one frame after the closing press (no jump)
		if (endf) {
			endf = false;
			Game_WarpJudge.talkf = false;
			return;
		}
		// An empty list means no talk is running.
		if (talkl.Count == 0) return;

		// next line once the line is typed out
		if (!talkCT.talkf) {
			if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("Jump")) {
				talkc++;
				if (talkc < talkl.Count) {
					talkCT.StartCT(talkl[talkc][2], talkl[talkc][3], true);
				}
				else {
					talkCT.ResetCT();
					ShowTalk(false);
					talkl.Clear();
					endf = true;
				}
			}
		}
	}

	// Talk Start
	public void StartTalk(int n) {
		Game_WarpJudge.talkf = true;
		talkl.Clear();
		foreach (string[] row in csvCB.csvDatas) {
			// Rows are kept in file order. n must have at least one row, because talkl[0] is read
			// below.
			if (int.Parse(row[0]) == n) talkl.Add(row);
		}
		talkc = 0;
		endf = false;
		ShowTalk(true);
		talkCT.StartCT(talkl[0][2], talkl[0][3], true);
	}

	// Show Talk Window
	private void ShowTalk(bool f) {
		foreach (GameObject go in bgWJ.talkGO) go.SetActive(f);
	}
}
