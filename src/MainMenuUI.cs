/*
 * Drives the main-menu scene by showing and hiding panels through the MenuUI helpers. It loads the
 * level-select scene additively the first time Play is pressed, and sends the back, home and coin
 * buttons down different paths depending on lastActiveMenu. PlayUI sets the static gamePlayLoaded
 * flag, and Update then points lastActiveMenu at the gameplay object. Update also applies the
 * obscured "sounds" pref on every frame, where 0 means on and 1 means off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class MainMenuUI : MenuUI {

	public GameObject settingPanel, btnAds, btnAdsGetCoin, bannerAds, unlockNotif;
	public AudioClip btnClip;
	public Image soundImage;
	public Sprite soundOn, soundOff;
	public Text sndSide;
	public GameObject menuLevel, menuMain, menuBarMain, menuBarLvl;
	GameObject menuGamePlay;
	/// <summary>
	/// Static so that PlayUI can set it when it loads a gameplay scene. ButtonBack and ButtonHome
	/// clear it after destroying the GamePlay object.
	/// </summary>
	public static bool gamePlayLoaded;
	bool gameLvlLoaded;
	/// <summary>
	/// Selects the branch ButtonBack takes. It holds menuMain, menuLevel (set by BuyCoin when the
	/// coin panel covers the level list) or the gameplay object.
	/// </summary>
	public GameObject lastActiveMenu;
	public GameObject exitPanel;
	public Button btnBack;


	// Use this for initialization
	void Start () {
		StartCoin();
		getCoinPanel.GetComponent<GetCoinUI>().SetBtnRate();
		SetButtonAds();
		lastActiveMenu = menuMain;
	}
	
	// Update is called once per frame
	void Update () {
		if(unlockNotif.activeSelf){
			StartCoroutine("hideNotif");
		}else{
			StopCoroutine("hideNotif"); 
		}
		if(gamePlayLoaded){
			// Only BuyCoin fills in menuGamePlay, so until then this stores null. Unity's null ==
			// null is true, so ButtonBack still takes its gameplay branch.
			lastActiveMenu = menuGamePlay;
			menuLevel.SetActive(false);
		}
		if(ObscuredPrefs.GetInt("sounds") == 0){
			AudioListener.volume = 1f;
			soundImage.sprite = soundOn;
			sndSide.text = "Sound On";
		}else if(ObscuredPrefs.GetInt("sounds") == 1){
			AudioListener.volume = 0;
			soundImage.sprite = soundOff;
			sndSide.text = "Sound Off";
		}

		if(Input.GetKeyDown(KeyCode.Escape)){
			if (menuMain.activeSelf) {
				PanelShow(exitPanel);
			}
		}


	}

	IEnumerator hideNotif(){
		yield return new WaitForSeconds(3f);
		PanelHide(unlockNotif);
	}

	public void ShowNotif(){
		PanelShow(unlockNotif);
	}

	public void ButtonSettings(){
		if(settingPanel.activeSelf){
			PanelHide(settingPanel);
		}else{
			PanelShow(settingPanel);
		}
	}

	public void ButtonSound(){
		if(ObscuredPrefs.GetInt("sounds") == 1){
			ObscuredPrefs.SetInt("sounds",0);
		}else if(ObscuredPrefs.GetInt("sounds") == 0){
			ObscuredPrefs.SetInt("sounds",1);
		}
		if(settingPanel.activeSelf){
			PanelHide(settingPanel);
		}
	}

	public void ButtonBack(){
		// Main-screen branch: closes whichever overlay is open (the coin panel or the level list),
		// then shows the main menu and its bar again.
		if(lastActiveMenu == menuMain){
			if(getCoinPanel.activeSelf){
				PanelHide(getCoinPanel);
				PanelHide(menuBar);
			}else if(menuLevel.activeSelf == true){
				menuLevel.SetActive(false);
				PanelHide(menuBarLvl);
				BGSound.fadeIn = true;
				GameObject.Find("AdHandler").GetComponent<AdHandler>().ShowBanner();
			}
			PanelShow(menuBarMain);
			PanelShow(lastActiveMenu);
		}else if(lastActiveMenu == menuLevel){
			PanelHide(getCoinPanel);
			PanelShow(lastActiveMenu);
			lastActiveMenu = menuMain;
			BarJCoinHide();
			GameObject.Find("AdHandler").GetComponent<AdHandler>().HideBanner();
		}else if(lastActiveMenu == menuGamePlay){
			if(getCoinPanel.activeSelf){
				if(menuGamePlay != null)
				menuGamePlay.SetActive(true);
				PanelHide(getCoinPanel);
				GameObject.Find("AdHandler").GetComponent<AdHandler>().ShowBanner();
			}else{
				Destroy(GameObject.Find("GamePlay"));
				gamePlayLoaded = false;
				BarJCoinHide();
				PanelShow(menuLevel);
				lastActiveMenu = menuMain;
				GameObject.Find("AdHandler").GetComponent<AdHandler>().HideBanner();
			}
		}
	}

	public void BuyCoin(){
		PanelHide(menuSide);
		PanelShow(getCoinPanel);
		// Unity's null check skips a destroyed or unassigned menuLevel.
		if(menuLevel)
		if(menuLevel.activeSelf){
			PanelHide(menuLevel);
			lastActiveMenu = menuLevel;
		}
		if(gamePlayLoaded){
			// Caches the GamePlay object on first use so that ButtonBack can reactivate it after
			// the coin panel closes.
			if(menuGamePlay == null)
			menuGamePlay = GameObject.Find("GamePlay");
			if(menuGamePlay.activeSelf == true){
				menuGamePlay.SetActive(false);
			}
		}
	}

	public void ButtonPlay(){
		GameObject.Find("AdHandler").GetComponent<AdHandler>().HideBanner();
		PanelHide(menuBarMain);
		PanelHide(menuMain);
		BGSound.fadeIn = false;
		Loading.start = true;
		// Level select is loaded only once. Later presses show the MenuLevel that is already
		// loaded, and WaitAnim clears Loading.start after its animation.
		if(gameLvlLoaded == false){
			StartCoroutine(LoadLevelSel());
		}else{
			PanelShow(menuLevel);
			StartCoroutine(WaitAnim(menuLevel.GetComponent<Animator>()));
		}
		PanelShow(menuBarLvl);
	}

	IEnumerator LoadLevelSel(){
		yield return new WaitForSeconds(0.5f);
		AsyncOperation ao = Application.LoadLevelAdditiveAsync("LevelSelect");
		Loading.loadingBar = ao;
		Loading.activate = true;
		yield return ao;
		// MenuLevel exists only after the additive load finishes, so the field is replaced here
		// before gameLvlLoaded lets ButtonPlay reuse it.
		menuLevel = GameObject.Find("MenuLevel");
		gameLvlLoaded = true;
	}

	public void BarJCoinShow(){ 
		PanelHide(menuBarLvl);
		PanelShow(menuBar);
	}
	public void BarJCoinHide(){
		PanelHide(menuBar);
		PanelShow(menuBarLvl);
	}

	public void PlaySoundBtn(){
		GetComponent<AudioSource>().Stop();
		GetComponent<AudioSource>().clip = btnClip;
		GetComponent<AudioSource>().Play();
	}

	public void ButtonHome(){
		PanelShow(menuBarMain);
		if(menuBarLvl.activeSelf){
			PanelHide(menuBarLvl);
		}
		if(getCoinPanel.activeSelf){
			PanelHide(getCoinPanel);
			PanelHide(menuBar);
		}
		if(gameLvlLoaded){
			PanelHide(menuLevel);
		}
		if(gamePlayLoaded){
			PanelHide(menuBar);
			Destroy(GameObject.Find("GamePlay"));
			if(menuGamePlay != null){
				Destroy(menuGamePlay);
			}
			gamePlayLoaded = false;
		}
		BGSound.fadeIn = true;
		PanelShow(menuMain);
		lastActiveMenu = menuMain;
		GameObject.Find("AdHandler").GetComponent<AdHandler>().ShowBanner();
	}

	public void SetButtonAds(){
		if(ObscuredPrefs.GetInt("AdsFree") == 1){
			Destroy(btnAds);
			Destroy(btnAdsGetCoin);
			Destroy(bannerAds);
		}
	}

	public void SetBtnBack(bool isTrue){
		if(isTrue){
			btnBack.interactable = true;
		}else{
			btnBack.interactable = false;
		}
	}

	IEnumerator WaitAnim(Animator anim){
		// Waits out the current clip on layer 0 plus half a second. For example, a 1 s clip keeps
		// Loading.start true for 1.5 s.
		yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length + 0.5f);
		Loading.start = false;
	}

	void StartCoin(){
		// The StartCoin flag limits the 50-coin gift to once per saved prefs.
		if(ObscuredPrefs.GetInt("StartCoin") != 1){
			GlobalValue.AddCoin(50);
			ObscuredPrefs.SetInt("StartCoin",1);
		}
	}

}
