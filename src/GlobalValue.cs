/*
 * Holds the coin and score totals as statics, persisted through ObscuredPrefs. The static Add and
 * Min methods write the stored value and the target at once, and Update then moves the displayed
 * counters toward that target and plays the coin sound.
 */
using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

public class GlobalValue : MonoBehaviour 
{
	public static int coin,score,nextCoin,nextScore;
	public Text coinMenuBarText,coinText,scoreText;
	/// <summary>
	/// Static because it is set by the static AddCoin, which has no instance; Update consumes it on
	/// the next frame.
	/// </summary>
	private static bool coinSound;
	public AudioClip coinClip;

	void Start()
	{
		coinSound = false;
		SetText();
	}

	void Update()
	{
		if(coinSound == true)
		{
			audio.Stop();
			audio.clip = coinClip;
			audio.Play();
			coinSound = false;
		}

		// Counters change by one per frame, so a gain of 500 takes about 500 frames to show.
		if(coin <= nextCoin)
		{
			coin++;
			coinText.text = coin.ToString("n0");
			coinMenuBarText.text = coin.ToString("n0");
		}

		if(coin > nextCoin)
		{
			coin--;
			coinMenuBarText.text = coin.ToString("n0");
			coinText.text = coin.ToString("n0");
		}

		if(score <= nextScore)
		{
			score++;
			scoreText.text = score.ToString("n0");
		}

		if(score > nextScore)
		{
			score--;
			scoreText.text = score.ToString("n0");
		}
	}

	public void SetText()
	{
		coin = ObscuredPrefs.GetInt("Coin");
		score = ObscuredPrefs.GetInt("Score");
		nextCoin = coin;
		nextScore = score;
		coinMenuBarText.text = coin.ToString("n0");
		coinText.text = coin.ToString("n0");
		scoreText.text = score.ToString("n0");
	}

	public static void AddCoin(int coinAdd)
	{
		// The base is the stored value, not the animating coin, so back-to-back calls accumulate:
		// stored 100, AddCoin(20) twice gives 140.
		nextCoin = ObscuredPrefs.GetInt("Coin") + coinAdd;
		ObscuredPrefs.SetInt("Coin",nextCoin);
		coinSound = true;
	}

	public static void AddScore(int scoreAdd)
	{
		nextScore = ObscuredPrefs.GetInt("Score") + scoreAdd;
		ObscuredPrefs.SetInt("Score",nextScore);
	}

	public static void MinCoin(int value)
	{
		nextCoin = ObscuredPrefs.GetInt("Coin") - value;
		// Unlike AddCoin, this does not set coinSound.
		ObscuredPrefs.SetInt("Coin",nextCoin);
	}

}
