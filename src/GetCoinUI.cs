/*
 * Runs the slot-machine coin screen: spinning, the coin payout after a spin stops, ad calls and
 * one-time coin rewards. Enabling and disabling the object switches which interstitial AdHandler
 * preloads. ButtonSpin(true) starts the reel animation and swaps in the stop button, and
 * ButtonSpin(false) pays out through GlobalValue.AddCoin once the delayed coroutine finishes.
 * Reward flags stored in ObscuredPrefs decide whether the like button is removed when the screen
 * starts.
 */
using UnityEngine;
using System.Collections;

using CodeStage.AntiCheat.ObscuredTypes;

public class GetCoinUI : MonoBehaviour 
{
	public GameObject slot_machine;
	public GameObject buttonSpin;
	public GameObject buttonStopSpin;
	public GameObject buttonBGFree;
	public GameObject buttonBGBuy;
	
	public GameObject freePanel;
	public GameObject buyPanel;

	public SlotMachine slotScript;
	public GameObject btnLikeFB;



	void Start()
	{
		// Removes the like button at startup if its reward was already granted in an earlier
		// session.
		SetLikeFB();
	}

	void OnEnable()
	{
		GameObject.Find ("AdHandler").GetComponent<AdHandler>().LoadInterSlot();
		Debug.Log("LoadSlot");
	}

	void OnDisable()
	{
		GameObject.Find ("AdHandler").GetComponent<AdHandler>().LoadInterGameplay();
		Debug.Log("LoadGame");
	}

	void Update()
	{
		// If the machine is hidden mid-spin, the pending coroutines are cancelled and the buttons
		// reset, so the screen reopens idle and no payout fires.
		if(!slot_machine.activeInHierarchy)
		{
			StopAllCoroutines();
			buttonSpin.SetActive(true);
			buttonStopSpin.SetActive(false);
		}
	}
	
	/// <summary>
	/// Passing true shows the free panel, disables its own tab button and enables the buy tab;
	/// false does the reverse. The banner is shown only on the free side.
	/// </summary>
	public void activatePanel(bool panel)
	{
		buttonBGFree.GetComponentInChildren<UnityEngine.UI.Button>().interactable = !panel;
		freePanel.SetActive(panel);
		buttonBGBuy.GetComponentInChildren<UnityEngine.UI.Button>().interactable = panel;
		buyPanel.SetActive(!panel);
		
		if(panel == false)
		{
			GameObject.Find ("AdHandler").GetComponent<AdHandler>().HideBanner();
		}
		
		else
		{
			GameObject.Find ("AdHandler").GetComponent<AdHandler>().ShowBanner();
		}
	}

	IEnumerator ButtonSpinHide()
	{
		buttonSpin.SetActive(false);
		// The stop button appears 1.2 seconds after the spin button is hidden.
		yield return new WaitForSeconds(1.2f);
		buttonStopSpin.SetActive(true);
	}
	
	IEnumerator ButtonSpinShow()
	{
		buttonStopSpin.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		audio.Play();
		yield return new WaitForSeconds(0.7f);
		buttonSpin.SetActive(true);
		// The payout is read from slotScript 1.2 seconds (0.5 + 0.7) after the stop is pressed, so
		// it reflects the reels' final state.
		GlobalValue.AddCoin(slotScript.GetCoinVal());
		
		GameObject.Find ("AdHandler").GetComponent<AdHandler>().ShowInterstisial();
	}

	public void ButtonSpin(bool spin)
	{
		slot_machine.GetComponent<Animator>().SetBool("Spin",spin);
		if(spin)
			StartCoroutine("ButtonSpinHide");
		else			
			StartCoroutine("ButtonSpinShow");
	}

	public void LikeFB()
	{		
		string url = "https://www.facebook.com/Minoniastudio";
		Application.OpenURL ("fb://facewebmodal/f?href=" + url);
		
		// The flag is saved before SetLikeFB is called so that call sees it and destroys the
		// button.
		ObscuredPrefs.SetInt("LikeFB",1);
		GlobalValue.AddCoin(20);
		SetLikeFB();
		
		SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification ("Coin add 20" , 3);
	}
	
	private void SetLikeFB()
	{
		if(ObscuredPrefs.GetInt("LikeFB") == 1)
		{
			Destroy(btnLikeFB);
			SetWatchAds();
		}
	}
	
	public void Rate()
	{
		Application.OpenURL ("market://details?id=com.minonia.logoquiz2");
		
		ObscuredPrefs.SetInt("Rate",1);
		GlobalValue.AddCoin(100);
		SetBtnRate();
		
		SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification ("Coin add 100" , 3);
	}
	
	public void SetBtnRate()
	{
		if(ObscuredPrefs.GetInt("Rate") == 1)
		{
		}
	}

	public void SetWatchAds()
	{
		if(ObscuredPrefs.GetInt("Rate") == 1 && ObscuredPrefs.GetInt("LikeFB") == 1 )
		{
		}
	}

}
