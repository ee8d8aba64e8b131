/*
 * Runs the UI inside the gameplay scene: answer sounds and animations, the hint button, the coin
 * panel, rating prompts and screenshot sharing. On Start it borrows the coin bar and coin panel
 * from the main-menu scene. ButtonContinue either hands control back to MainMenuUI.ButtonBack when
 * the level is complete, or reloads GamePlay_UI for the next logo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayUI : MenuUI {

	public Animator levelAnim;
	public GameObject hintButton;
	public GameObject sceneObj;
	public AudioClip[] rightClip;
	public AudioClip wrongClip;
	public GameObject notifRate, notifCoin;

	// Use this for initialization
	void Start () {
		levelAnim.SetTrigger("Show");
		menuBar = GameObject.Find("MenuBar_JustCoin");
		getCoinPanel = GameObject.Find("Scripts").GetComponent<MainMenuUI>().getCoinPanel;
		GameObject.Find("AdHandler").GetComponent<AdHandler>().ShowBanner();
	}



	public void ButtonBack(){
		Application.LoadLevel("MainMenu");
	}

	public void ButtonGetCoin(bool state){
		ShowMenuBar();
		PanelShow(getCoinPanel);
		getCoinPanel.GetComponent<GetCoinUI>().activatePanel(state);
	}

	public void LogoZoom(bool inOut){
		levelAnim.SetBool("LogoZoom",inOut);
	}

	public void HideMenuBar(){
		PanelHide(menuBar);
	}

	public void ShowMenuBar(){
		PanelShow(menuBar);
	}

	public void ButtonContinue(){
		ShowMenuBar();
		// The level counts as finished when its saved progress for Game_Handler.currentLevel
		// equals jumlahLogo, the number of word files WordDatabase loaded.
		if(ObscuredPrefs.GetInt("LevelWord" + Game_Handler.currentLevel) == Game_Handler.jumlahLogo){
			GameObject.Find("Scripts").GetComponent<MainMenuUI>().ButtonBack();
		}else{
			ShowMenuBar();
			Destroy(sceneObj);
			StartCoroutine(NextLogo());
		}
	}

	IEnumerator NextLogo(){
		// gamePlayLoaded is true again before the load completes, so MainMenuUI's Update treats
		// gameplay as active while loading.
		MainMenuUI.gamePlayLoaded = false;
		AsyncOperation ao = Application.LoadLevelAdditiveAsync("GamePlay_UI");
		Loading.loadingBar = ao;
		Loading.activate = true;
		MainMenuUI.gamePlayLoaded = true;
		yield return ao;
	}

	public void WrongAnswer(){
		levelAnim.SetTrigger("Wrong");
		GetComponent<AudioSource>().clip = wrongClip;
		GetComponent<AudioSource>().Play();
	}

	public void ActiveHintAnim(bool active){
		hintButton.GetComponent<Animator>().SetBool("Ngode",active); 
	}

	public void ShareFB(){
		StartCoroutine(PostScreenshot());
	}
	
	IEnumerator PostScreenshot(){
		yield return new WaitForSeconds(0.5f);
		// Waiting for the end of the frame lets ReadPixels copy the finished frame. The texture is
		// destroyed right after the share call.
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		AndroidSocialGate.StartShareIntent("Car Logo Quiz 2", "https://play.google.com/store/apps/details?id=com.minonia.carlogoquiz2", tex, "facebook.katana");
		Destroy(tex);
	}

	public void SoundRightAnswer(){
		GetComponent<AudioSource>().clip = rightClip[Random.Range(0,2)];
		GetComponent<AudioSource>().Play();
	}

	public void ShowNotifRate(){
		PanelShow(notifRate);
	}
	public void ShowNotifCoin(){
		PanelShow(notifCoin);
	}
	/// <summary>
	/// Both answers set Rated to 1, which stops SplashScreen from counting daily launches for the
	/// rating prompt.
	/// </summary>
	public void RateYes(){
		RateGame();
		ObscuredPrefs.SetInt("Rated",1);
	}
	public void RateNo(){
		ObscuredPrefs.SetInt("Rated",1);
	}

}
