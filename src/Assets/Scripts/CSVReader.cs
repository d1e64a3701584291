/*
 * Loads a text asset from Resources and replaces csvDatas with one string array per line, split at
 * every comma with no quote handling.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class CSVReader : MonoBehaviour {
	public	List<string[]>	csvDatas = new List<string[]>();

	// CSVRead
	public void CSVRead(string FileName){
		csvDatas.Clear();

		TextAsset	csvf = Resources.Load(FileName) as TextAsset;
		StringReader	reader = new StringReader(csvf.text);
		
		while(reader.Peek() > -1){
			string	line = reader.ReadLine();
			csvDatas.Add(line.Split(','));
		}
	}
}
