/*
 * Builds the level-select list at start. Level 1 is always marked open, then one Level object per
 * level is created under lvlParent and given its number, title, sprites and logo count.
 */
using UnityEngine;

using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

public class LevelMenuUI : MonoBehaviour 
{
	public Sprite[] logoSprites;
	public Sprite icon,iconLock,iconClear;

	public ScrollRect scrollR;

	public GameObject lvlPrefab;
	public GameObject lvlParent;
	public int jmlLvl;
	
	private int jumlahLogo;

	void Start () 
	{
		ObscuredPrefs.SetInt("IsOpen1",1);
		
		for (int i=0; i<jmlLvl; i++)
		{
			GameObject lvl = Instantiate (lvlPrefab);
			
			lvl.transform.parent = lvlParent.transform;
			
			lvl.name = "Level_" + (i+1);
			
			// Counts are fixed only for indexes 0 to 9; any later index reuses the count from the
			// previous pass.
			if(i == 0) jumlahLogo = 20;
			else if(i == 1) jumlahLogo = 20;
			else if(i == 2) jumlahLogo = 20;
			else if(i == 3) jumlahLogo = 21;
			else if(i == 4) jumlahLogo = 21;
			else if(i == 5) jumlahLogo = 20;
			else if(i == 6) jumlahLogo = 18;
			else if(i == 7) jumlahLogo = 12;
			else if(i == 8) jumlahLogo = 15;
			else if(i == 9) jumlahLogo = 7;
			
			Level l = lvl.GetComponent<Level>();
			// The modulo cycles the logo sprites; for example, with 10 sprites, level 11 gets
			// sprite 0.
			l.InitiateData(i + 1, "LEVEL "+ (i+1), logoSprites[i % logoSprites.Length], icon,iconLock,iconClear,jumlahLogo);
		}
		
		// A value of 1 scrolls the list to the top.
		scrollR.verticalScrollbar.value = 1;
		
		Resources.UnloadUnusedAssets();
		
	}
	void OnDisable()
	{
	
	}

}
