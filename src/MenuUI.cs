/*
 * Base for the menu scripts: shared bar, side and coin panel references, animated show and hide
 * helpers, and store, share and quit actions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuUI : MonoBehaviour {

	public GameObject menuBar;
	public GameObject menuSide;
	public GameObject getCoinPanel;

	/// <summary>
	/// MainMenuUI and PlayUI declare their own ButtonBack, which hides this one rather than
	/// overriding it. A call made through a MenuUI reference runs this empty method.
	/// </summary>
	public void ButtonBack(){}

	public void PanelShow(GameObject panel){
		panel.SetActive(true);
		if(panel.GetComponent<Animator>()){
			panel.GetComponent<Animator>().SetBool("Show",true);
		}
	}

	/// <summary>
	/// The panel stays active for 0.5 s so its Show=false animation can play. A PanelShow call
	/// during that wait is undone when the wait ends.
	/// </summary>
	public void PanelHide(GameObject panel){
		StartCoroutine(Hide(panel));
	}

	IEnumerator Hide(GameObject panel){
		if(panel.GetComponent<Animator>()){
			panel.GetComponent<Animator>().SetBool("Show",false);
		}
		yield return new WaitForSeconds(0.5f);
		panel.SetActive(false);
	}

	public void ShareLink(){
		AndroidSocialGate.StartShareIntent ("Car Logo Quiz 2", "https://play.google.com/store/apps/details?id=com.minonia.carlogoquiz2", string.Empty);
	}

	public void GameLink(string packageId){
		Application.OpenURL("market://details?id=" + packageId);
	}

	public void RateGame(){
		Application.OpenURL("market://details?id=com.minonia.carlogoquiz2");
	}

	public void ExitApp(){
		Application.Quit();
	}
}
