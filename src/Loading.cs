/*
 * Shows a loading panel while the static activate flag is set, scaling the progress image
 * horizontally from the shared AsyncOperation loadingBar. The back button stays disabled while
 * start is true.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class Loading : MonoBehaviour 
{
	public Image progress;
	public GameObject panel;
	public static bool	activate;
	public static bool start;
	public static AsyncOperation loadingBar;
	public Button btnBack;

	void Start () 
	{
		progress.transform.localScale = new Vector2(0,1);
		activate = false;
		start = false;
	}
	
	void Update() 
	{
		if(btnBack != null)
		{
			if(start)
				btnBack.interactable = false;
			else
				btnBack.interactable = true;
		}

		if(activate)
		{
			panel.SetActive(true);
			StartCoroutine(LevelCoroutine());
		}

		else
		{
			progress.transform.localScale = new Vector2(0,1);
			panel.SetActive(false);
		}
	}
	
	IEnumerator LevelCoroutine()
	{
		while (!loadingBar.isDone)
		{
			// Unity's async load progress stops at 0.9 until activation, so dividing by 0.9 fills
			// the bar: 0.45 gives a scale of 0.5.
			progress.transform.localScale = new Vector2(loadingBar.progress/ 0.9f, 1);
			yield return null;
		}

		// Clearing both flags hides the panel and re-enables the back button on the next Update.
		activate = false;
		start = false;
	}
}
