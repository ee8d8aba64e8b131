/*
 * Drives one entry in the level-select list. InitiateData stores its sprites and logo count,
 * creates any missing saved keys, then draws the entry, and OnEnable redraws it whenever it
 * becomes active. Selected saves the chosen level and, after a half-second delay, loads the
 * gameplay UI scene additively while Loading shows the progress.
 */
using UnityEngine;
using System.Collections;

using System.Xml.Serialization;

using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

public class Level : MonoBehaviour 
{
	public Image icon,logo;
	public Text tittle,progress;
	public Image progressBar;

	public int lvlNum;
	public int completedLogo;
	public int jmlLogo;

	private Sprite lvlIconSprite,lvlIconLock,lvlIconClear;

	void Start () 
	{

	}
	
	public void InitiateData(int num, string tittleTxt, Sprite logoSprite, Sprite icon, Sprite iconLock, Sprite iconClear, int jumlahLogo)
	{
		lvlNum = num;
		logo.sprite = logoSprite;
		lvlIconSprite = icon;
		lvlIconLock = iconLock;
		lvlIconClear = iconClear;
		jmlLogo = jumlahLogo;
		
		// Zero is written only when the key is absent, so an unlock that was already saved is
		// kept; UpdateLevel treats zero as locked.
		if (!ObscuredPrefs.HasKey("IsOpen"+lvlNum)) ObscuredPrefs.SetInt("IsOpen"+lvlNum,0);
		
		tittle.text = tittleTxt;
		
		GetProgress();
		UpdateLevel();
	}

	public void Selected()
	{
		Loading.start = true;
		audio.Play();
		ObscuredPrefs.SetInt("LvlSel",lvlNum);
		StartCoroutine(LoadGamePlay());
		GameObject.Find("Scripts").GetComponent<MainMenuUI>().BarJCoinShow();
	}	
	
	IEnumerator LoadGamePlay()
	{
		// The flag stays false during the half-second wait and becomes true before the scene load
		// starts.
		MainMenuUI.gamePlayLoaded = false;
		yield return new WaitForSeconds(0.5f);
		MainMenuUI.gamePlayLoaded = true;
		ObscuredPrefs.SetInt("CurrentLevel",lvlNum);
		AsyncOperation ao = Application.LoadLevelAdditiveAsync("Gameplay_UI");
		Loading.loadingBar = ao;
		Loading.activate = true;
		yield return ao;
	}


	void GetProgress()
	{
		if (!ObscuredPrefs.HasKey("CompletedLogo"+lvlNum)) ObscuredPrefs.SetInt("CompletedLogo"+lvlNum,0);		
	}
	
	/// <summary>
	/// A cleared level overrides the locked or open result: the clear icon is shown and the button
	/// is disabled even when the level is unlocked.
	/// </summary>
	void UpdateLevel()
	{
		Button tempButton = GetComponent<Button>();
		
		if(ObscuredPrefs.GetInt("IsOpen"+lvlNum) == 0)
		{
			icon.sprite = lvlIconLock;
			tempButton.interactable = false;
		}
		else
		{
			icon.sprite = lvlIconSprite;
			tempButton.interactable = true;
		}
		
		completedLogo = ObscuredPrefs.GetInt("CompletedLogo"+lvlNum);
		
		progress.text = completedLogo + "/" + jmlLogo;
		
		// Only the x scale changes, by the completed fraction; for example, 5 of 20 gives 0.25.
		progressBar.transform.localScale = new Vector3((float)completedLogo / jmlLogo, 1, 1);
		
		if(completedLogo == jmlLogo)
		{
			icon.sprite = lvlIconClear;
			tempButton.interactable = false;
		}
	}

	void OnEnable()
	{
		UpdateLevel();
	}

}
