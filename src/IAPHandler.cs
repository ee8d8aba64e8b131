/*
 * Connects UI purchase buttons to IAPManager. The first instance persists across scenes and later
 * duplicates destroy themselves. IAPManager.init is still called on every Awake, but its own flag
 * makes repeat calls return early. The price labels are copied each frame from IAPManager statics,
 * which hold no text until the product details load.
 */
using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

public class IAPHandler : MonoBehaviour 
{
	public static IAPHandler iap;
	public Text coin500Txt;
	public Text coin1700Txt;
	public Text coin3400Txt;
	public Text coin7000Txt;
	public Text coin15000Txt;

	void Awake()
	{
		if (iap == null)
		{
			DontDestroyOnLoad (gameObject);
			iap = this;
		}
		else if (iap != this)
		{
			Destroy (gameObject);
		}
		
		IAPManager.init ();
	}

	void Update()
	{
		SetText();
	}

	public static void AddCoin(int value)
	{
		GlobalValue.AddCoin(value);
	}

	public static void RemoveAds()
	{
		ObscuredPrefs.SetInt("AdsFree",1);
		// Requires an object named "Scripts" with a MainMenuUI in the current scene.
		GameObject.Find("Scripts").GetComponent<MainMenuUI>().SetButtonAds();

	}
	
	private void SetText()
	{
		coin500Txt.text = IAPManager.coin500;
		coin1700Txt.text = IAPManager.coin1700;
		coin3400Txt.text = IAPManager.coin3400;
		coin7000Txt.text = IAPManager.coin7000;
		coin15000Txt.text = IAPManager.coin15000;
	}

	public void Purchase500()
	{
		// These literals equal the IAPManager SKU constants that the purchase callbacks switch on.
		IAPManager.purchase ("500coins");
	}

	public void Purchase1700()
	{
		IAPManager.purchase ("1700coins");
	}

	public void Purchase3400()
	{
		IAPManager.purchase ("3400coins");
	}

	public void Purchase7000()
	{
		IAPManager.purchase ("7000coins");
	}

	public void Purchase15000()
	{
		IAPManager.purchase ("15000coins");
	}

	public void PurchaseAds()
	{
		IAPManager.purchase ("removeads");
	}

}
