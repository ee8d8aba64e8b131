/*
 * Loads the current level's word files from Resources in numeric order and publishes their count
 * as Game_Handler.jumlahLogo.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class WordDatabase : MonoBehaviour {

	int levelWord;

	public TextAsset[] textAsset;

	void Start () {

		// Sorting by the number before the first underscore puts 10_x after 2_x, whereas plain
		// text order would put it first.
		textAsset = Resources.LoadAll<TextAsset>("Level"+Game_Handler.currentLevel).OrderBy(go => getNumber(go.name) ).ToArray();

		for (int i = 0; i < textAsset.Length; i++) {
			print(textAsset[i].name.ToUpper() + " index " + i );
		}

		Game_Handler.jumlahLogo = textAsset.Length;


	}
	void Update () {
	
	}
	void SortImage(){
		System.Collections.IComparer myComparer = new ImagesLogo();
		System.Array.Sort(textAsset, myComparer);

		foreach(TextAsset obj in textAsset){
			Debug.Log("obj = "+obj.name);
		}
	}

	int getNumber(string name){
		// A name without an underscore makes Substring throw, because IndexOf returns -1.
		string newName = name.Substring(0,name.IndexOf("_"));
		return int.Parse(newName);
	}

	public class ImagesLogo : System.Collections.IComparer{
		int System.Collections.IComparer.Compare (object x, object y)
		{
			return new CaseInsensitiveComparer().Compare(int.Parse(((TextAsset)x).name),int.Parse(((TextAsset)y).name));
		}
	}
}
