// Stand-in for the ad network's handler: prints what would be loaded or shown. No ads are served,
// and no rewarded video is ever available, so it grants nothing.
using System;
using UnityEngine;

public class AdHandler : MonoBehaviour
{
	public void LoadInterSlot() => Console.WriteLine("[ad] interstitial loaded for the slot machine");
	public void LoadInterGameplay() => Console.WriteLine("[ad] interstitial loaded for gameplay");
	public void ShowBanner() => Console.WriteLine("[ad] banner shown");
	public void HideBanner() => Console.WriteLine("[ad] banner hidden");
	public void ShowInterstisial() => Console.WriteLine("[ad] interstitial shown");
	public void ShowVideoReward() => Console.WriteLine("[ad] no rewarded video available");
}
