using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class SplashScreen : MonoBehaviour {

	public GameObject loadingImg;
	public GameObject splashScr;

	/// <summary>
	/// Shows the splash for 2 s and the loading image for 1.2 s, then loads MainMenu.
	/// </summary>
	IEnumerator execSplashScreen() {

		loadingImg.SetActive(false);
		splashScr.SetActive(true);

		yield return new WaitForSeconds(2.0f);

		loadingImg.SetActive(true);
		splashScr.SetActive(false);

		yield return new WaitForSeconds(1.2f);

		AsyncOperation ao = Application.LoadLevelAsync ("MainMenu");
		Loading.loadingBar = ao;
		Loading.activate = true;
		yield return ao;
		
	}
	void Start () {
		ImmersiveMode.instance.EnableImmersiveMode();
		SetNotifRate();
		StartCoroutine(execSplashScreen());
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Counts opens per day; the second open on the same day raises ShowNotif.
	/// </summary>
	void SetNotifRate(){
		if(ObscuredPrefs.GetInt("Rated") != 1){
		// The whole date as yyyyMMdd, so a start on any other calendar day resets the counter.
		int day = int.Parse(System.DateTime.Now.ToString("yyyyMMdd"));

		if(!ObscuredPrefs.HasKey("Date")){
			// 0 is never a date, so the first run always resets GameOpen.
			ObscuredPrefs.SetInt("Date",0);

		}

		if(ObscuredPrefs.GetInt("Date") != day){
			ObscuredPrefs.SetInt("GameOpen",0);
			ObscuredPrefs.SetInt("Date",day);


		}

		Debug.Log("hari " + day);
		Debug.Log("saved " + ObscuredPrefs.GetInt("Date"));

		Debug.Log("1 " + ObscuredPrefs.GetInt("GameOpen"));
		ObscuredPrefs.SetInt("GameOpen",ObscuredPrefs.GetInt("GameOpen")+1);
		Debug.Log("2 " + ObscuredPrefs.GetInt("GameOpen"));

		// Only an exact 2 sets the flag. Nothing here clears it again.
		if(ObscuredPrefs.GetInt("GameOpen") == 2){
			ObscuredPrefs.SetInt("ShowNotif",1);
		}

		}
	}
}
