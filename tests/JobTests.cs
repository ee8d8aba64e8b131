/*
 * Drives the game end to end through one Session per test: it starts the app, passes typed
 * commands ("wait", "tap", "key") to Do and checks the text it returns. It also checks saved
 * values through ObscuredPrefs and live objects through GameObject.Find and AudioListener. Tests
 * seed saved values with Pref before calling Menu, Start or OpenLevel, because a value set later
 * is not read. Checks that something is absent run on Session.Screen of the output, while log
 * lines such as "[share]" or "[toast]" are matched on the whole output. Board is the one helper;
 * it reduces a screen to its answer slots, letter tiles and labels.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

/// <summary>One test per job of shared/JOBS.md, through the player's scenes and typed commands.</summary>
public class JobTests
{
	/// <summary>
	/// xUnit builds a new JobTests for each fact, so each test gets its own Session.
	/// </summary>
	readonly Session s = new Session();

	[Fact]
	public void Job01_SplashThenLoadingThenMainMenu_AndTheStartCoinsOnce()
	{
		Assert.Contains("immersive mode on", s.Start());
		Assert.Contains("Splash [splash]", s.Do("wait 1.9"));
		// The waits add up: 1.9 s on the splash, then 0.2 s to reach 2.1 s, when the loading image
		// has replaced it.
		string loading = Session.Screen(s.Do("wait 0.2"));
		Assert.Contains("LoadingImg [loading]", loading);
		Assert.DoesNotContain("Splash [splash]", loading);
		// At 3.2 s the menu is still not up; at 3.4 s it shows the 50 start coins. The restart
		// then waits the same 3.4 s and still shows 50, so the coins are not granted twice.
		Assert.DoesNotContain("BtnPlay", Session.Screen(s.Do("wait 1.1")));
		Assert.Contains("Coin \"50\"", s.Do("wait 0.2"));
		s.Start();
		Assert.Contains("Coin \"50\"", s.Do("wait 3.4"));
	}

	[Fact]
	public void Job02_CoinsAndScoreShownAndCountedFrameByFrame()
	{
		// With StartCoin already set, the 50 start coins are not added on top of the seeded 100.
		s.Pref("StartCoin", 1);
		s.Pref("Coin", 100);
		s.Pref("Score", 250);
		string menu = s.Menu();
		Assert.Contains("Coin \"100\"", menu);
		Assert.Contains("Score \"250\"", menu);
		// The like reward is 20, as Job12 shows. Right after the taps the label reads 101, so it
		// counts up frame by frame: 100 -> 101 -> ... -> 120 after one second.
		Assert.Contains("Coin \"101\"", s.Do("tap BtnBuyCoin", "tap BtnLikeFB"));
		Assert.Contains("Coin \"120\"", s.Do("wait 1"));
		// The count is saved: after going to level select and into level 1, the coin label still
		// reads 120.
		Assert.Contains("Coin \"120\"", s.Do("tap BtnBack", "wait 1", "tap BtnPlay", "wait 1", "tap Level_1"));
	}

	[Fact]
	public void Job03_SettingsPanelAndSoundKeptAfterARestart()
	{
		s.Menu();
		Assert.Contains("SoundImage [soundOn]", s.Do("tap BtnSettings"));
		// A second tap on BtnSettings closes the panel; after one second SoundImage has left the
		// screen.
		Assert.DoesNotContain("SoundImage", Session.Screen(s.Do("tap BtnSettings", "wait 1")));
		string off = s.Do("tap BtnSettings", "tap BtnSound", "wait 1");
		Assert.Contains("SoundSide \"Sound Off\"", off);
		Assert.DoesNotContain("SoundImage", Session.Screen(off));
		Assert.Equal(0f, AudioListener.volume);
		// After the restart, sound stays off, shown both by the soundOff sprite and by volume 0.
		// Turning it on again sets the volume to 1.
		s.Start();
		Assert.Contains("SoundImage [soundOff]", s.Do("wait 3.4", "tap BtnSettings"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.Contains("SoundSide \"Sound On\"", s.Do("tap BtnSound"));
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void Job04_BackKeyOpensTheExitPanel_NoClosesIt_YesQuits()
	{
		s.Menu();
		Assert.Contains("BtnNo", s.Do("key Escape"));
		Assert.DoesNotContain("BtnNo", Session.Screen(s.Do("tap BtnNo", "wait 1")));
		Assert.Contains("[quit]", s.Do("key Escape", "tap BtnYes"));
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void Job05_ShareRateAndAnotherGame()
	{
		s.Menu();
		Match link = Regex.Match(s.Do("tap BtnShare"), @"^\[share\] .+: https://play\.google\.com/store/apps/details\?id=([\w.]+)$", RegexOptions.Multiline);
		Assert.True(link.Success);
		Assert.Contains("[open url] market://details?id=" + link.Groups[1].Value + "\n", s.Do("tap BtnRate"));
		Assert.Contains("[open url] market://details?id=com.example.moregames\n", s.Do("tap BtnMoreGames"));
	}

	[Fact]
	public void Job06_LevelSelectShowsOpenLockedAndClearedLevels_AndTheMusicFades()
	{
		// Seeds level 1 at 10 of 20 logos, and level 2 as open with 20 cleared. Level 10 stays at
		// its defaults.
		s.Pref("CompletedLogo1", 10);
		s.Pref("IsOpen2", 1);
		s.Pref("CompletedLogo2", 20);
		s.Menu();
		string levels = s.Do("tap BtnPlay", "wait 2");
		// Open levels print with no suffix. Cleared (Level_2) and locked (Level_10) levels carry "
		// off" and show iconClear and iconLock.
		Assert.Contains("Level_1\n      Icon [icon]\n      Logo [logo1]\n      Tittle \"LEVEL 1\"\n      Progress \"10/20\"", levels);
		Assert.Contains("Level_2 off\n      Icon [iconClear]", levels);
		Assert.Contains("Level_10 off\n      Icon [iconLock]\n      Logo [logo10]\n      Tittle \"LEVEL 10\"\n      Progress \"0/7\"", levels);
		// The bar's x scale is completed over total: 10/20 = 0.5.
		Assert.Equal(0.5f, GameObject.Find("Level_1").GetComponent<Level>().progressBar.transform.localScale.x);
		AudioSource music = GameObject.Find("BGSound").GetComponent<AudioSource>();
		// The menu music fades to 0 on level select and back to at least 1 on the menu.
		Assert.True(music.volume <= 0f);
		Assert.Contains("BtnPlay", s.Do("tap BtnBack", "wait 2"));
		Assert.True(music.volume >= 1f);
		Assert.DoesNotContain("Level_1", Session.Screen(s.Do("tap BtnPlay", "wait 1", "tap BtnHome", "wait 1")));
	}

	[Fact]
	public void Job07_PlayALogo_TilesAndSlots_WrongMarked_RightWins_ContinueOpensTheNext()
	{
		s.Menu();
		// The clue text (Soal) must equal the file Resources/Level1/1_<answer>.txt next to the
		// test binaries.
		string word = Session.Answer(1, 1), screen = s.OpenLevel(1);
		Assert.Contains("Soal \"" + File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Level1", "1_" + word + ".txt")) + "\"", screen);
		Assert.Contains("LevelText \"LOGO 1\"", screen);
		Assert.Equal(16, Session.Count(screen, "_buttonLeter"));
		Assert.Equal(new string('_', word.Length), Session.Slots(screen));
		// Tapping the tile for word[1] puts it in the first slot, so the slots read word[1] then
		// underscores, and only 15 tiles remain.
		screen = s.Do("tap " + word[1] + "_buttonLeter");
		Assert.Equal(word[1] + new string('_', word.Length - 1), Session.Slots(screen));
		Assert.Equal(15, Session.Count(screen, "_buttonLeter"));
		// The first slot is tapped by the name word[0]_fieldAnswer even though it holds word[1].
		// This returns the tile: 16 tiles again, all slots empty.
		screen = s.Do("tap " + word[0] + "_fieldAnswer");
		Assert.Equal(new string('_', word.Length), Session.Slots(screen));
		Assert.Equal(16, Session.Count(screen, "_buttonLeter"));

		// A full but reversed answer sets the Level animator's "Wrong" flag. Each slot is then
		// tapped to empty the board before Solve.
		s.Type(new string(word.Reverse().ToArray()));
		Assert.True(GameObject.Find("Level").GetComponent<Animator>().GetBool("Wrong"));
		foreach (char letter in word) s.Do("tap " + letter + "_fieldAnswer");
		screen = s.Solve(1, 1);
		Assert.Contains("WordRight \"" + word + "\"", screen);
		Assert.Contains("CoinAdd \"+10\"", screen);
		Assert.Contains("ScoreAdd \"+100\"", screen);
		// The start coins plus the win: 50 + 10 = 60.
		Assert.Equal(60, ObscuredPrefs.GetInt("Coin"));
		Assert.Contains("LevelText \"LOGO 2\"", s.Do("tap BtnContinue", "wait 1"));
	}

	[Fact]
	public void Job07_TheLastLogoOfALevelReturnsToLevelSelectWithTheLevelCleared()
	{
		// Seeds level 10 as open with 6 logos done, so it opens on logo 7, its last. Solving it
		// leads back to level select showing 7/7 and iconClear.
		s.Pref("IsOpen10", 1);
		s.Pref("LevelWord10", 6);
		s.Pref("CompletedLogo10", 6);
		s.Menu();
		Assert.Contains("LevelText \"LOGO 7\"", s.OpenLevel(10));
		s.Solve(10, 7);
		string levels = s.Do("tap BtnContinue", "wait 1");
		Assert.Contains("Level_10 off\n      Icon [iconClear]\n      Logo [logo10]\n      Tittle \"LEVEL 10\"\n      Progress \"7/7\"", levels);
		Assert.DoesNotContain("LevelText", Session.Screen(levels));
	}

	[Fact]
	public void Job08_TheFifthSolvedLogoUnlocksTheNextLevelForAbout3s_AndTheFirstAchievement()
	{
		// With 4 logos already solved overall, this win is the fifth. It must unlock
		// ACHIEVEMENT_ID_1 but not ACHIEVEMENT_ID_2.
		s.Pref("SemuaCompleted", 4);
		s.Menu();
		s.OpenLevel(1);
		string won = s.Solve(1, 1);
		Assert.Contains("UnlockNotif", Session.Screen(won));
		Assert.Contains("[play games] achievement unlocked: ACHIEVEMENT_ID_1", won);
		Assert.DoesNotContain("ACHIEVEMENT_ID_2", won);
		// The unlock notice is still up at 1.5 s and gone by 3.0 s.
		Assert.Contains("UnlockNotif", s.Do("wait 1.5"));
		Assert.DoesNotContain("UnlockNotif", Session.Screen(s.Do("wait 1.5")));
		// "Level_2" followed directly by a newline means it is listed without the " off" mark that
		// cleared and locked levels carry in Job06.
		Assert.Contains("Level_2\n", s.Do("tap BtnContinue", "wait 1", "tap BtnBack", "wait 1"));
	}

	[Fact]
	public void Job09_HintsRevealRemoveAndSolve_AndTheirStateKeptOnReopenAndRestart()
	{
		s.Pref("StartCoin", 1);
		s.Pref("Coin", 1000);
		s.Menu();
		s.OpenLevel(1);
		string word = Session.Answer(1, 1), screen = s.Do("tap BtnReveal");
		string slots = Session.Slots(screen);
		// Exactly one slot is filled, and with the right letter. Example with answer "ABC" and
		// slots "_B_": the split gives three parts, so 2 underscores = 3 - 1. Removing underscores
		// gives "B", and keeping the letters of "ABC" where the slot equals the answer also gives
		// "B".
		Assert.Equal(word.Length - 1, slots.Split('_').Length - 1);
		Assert.Equal(slots.Replace("_", ""), string.Concat(word.Where((c, i) => slots[i] == c)));
		// Costs traced by the asserts: reveal 1000 -> 940, delete 940 -> 900 and removes 4 tiles
		// (16 -> 12), solve 900 -> 710.
		Assert.Equal(940, ObscuredPrefs.GetInt("Coin"));
		screen = s.Do("tap BtnDelete");
		Assert.Equal(12, Session.Count(screen, "_buttonLeter"));
		Assert.Equal(900, ObscuredPrefs.GetInt("Coin"));
		string board = Board(screen);
		// The board must come back the same after going home and reopening, and again after a full
		// restart. Both the slots and the removed tiles are kept.
		Assert.Equal(board, Board(s.Do("tap BtnHome", "wait 1") + s.OpenLevel(1)));
		s.Start();
		Assert.Equal(board, Board(s.Do("wait 3.4") + s.OpenLevel(1)));
		Assert.Contains("WordRight \"" + word + "\"", s.Do("tap BtnSolve", "wait 1"));
		Assert.Equal(710, ObscuredPrefs.GetInt("Coin"));
	}

	[Fact]
	public void Job09_ADamagedSaveFileDoesNotStopTheLogoFromOpening()
	{
		s.Menu();
		// Overwrites level 1's save file in the session's data folder with a single int. The logo
		// must still open with 16 tiles and empty slots, as if no save existed.
		using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(s.Data, "wordData1.dat")))) w.Write(5);
		string screen = s.OpenLevel(1);
		Assert.Equal(16, Session.Count(screen, "_buttonLeter"));
		Assert.Equal(new string('_', Session.Answer(1, 1).Length), Session.Slots(screen));
	}

	[Fact]
	public void Job09_ATappedSlotGivesBackItsOwnTile_NotTheOneARevealUsed()
	{
		s.Pref("StartCoin", 1);
		s.Pref("Coin", 1000);
		// LevelWord1 = 9 opens level 1 on logo 10, whose answer is read with Answer(1, 10).
		s.Pref("LevelWord1", 9);
		s.Menu();
		s.OpenLevel(1);
		string word = Session.Answer(1, 10), last = word.Substring(word.Length - 1);
		// "#2" picks the second tile with the answer's last letter. Type then enters the answer
		// with every copy of that letter removed, before the reveal.
		s.Do("tap " + last + "_buttonLeter#2");
		s.Type(word.Replace(last, ""));
		s.Do("tap BtnReveal");
		// After the reveal, the first slot is cleared. Of the two tiles with the last letter, the
		// first must stay used (" off") and the second, the one tapped by "#2", must be back.
		string[] tiles = Session.Screen(s.Do("tap " + word[0] + "_fieldAnswer")).Split('\n').Where(l => l.Contains(last + "_buttonLeter")).ToArray();
		Assert.EndsWith(" off", tiles[0]);
		Assert.DoesNotContain(" off", tiles[1]);
	}

	/// <summary>
	/// Keeps only the lines for answer slots, letter tiles and labels. Comparing these strings
	/// compares board state without the rest of the screen.
	/// </summary>
	static string Board(string output) =>
		string.Join("\n", Session.Screen(output).Split('\n').Where(l => l.Contains("_fieldAnswer") || l.Contains("_buttonLeter") || l.Contains("Label")));

	[Fact]
	public void Job10_CoinShopTabsAndBackToWhereItWasOpened()
	{
		// StartCoin without Coin gives a balance of 0, as Job11 asserts with the same setup.
		s.Pref("StartCoin", 1);
		s.Menu();
		Assert.Contains("BtnSpin", s.Do("tap BtnBuyCoin"));
		// The Buy tab hides the banner ad and shows the coin packs. The Free tab shows the banner
		// again and the spin button.
		string buy = s.Do("tap BtnBuy");
		Assert.Contains("[ad] banner hidden", buy);
		Assert.Contains("Btn500", buy);
		Assert.DoesNotContain("BtnSpin", Session.Screen(buy));
		string free = s.Do("tap BtnFree");
		Assert.Contains("[ad] banner shown", free);
		Assert.Contains("BtnSpin", free);
		string menu = s.Do("tap BtnBack", "wait 1");
		Assert.DoesNotContain("BtnFree", Session.Screen(menu));
		Assert.Contains("BtnPlay", menu);

		// The shop is opened from level select and then from gameplay. Each time BtnBack must
		// return to where it was opened, not to the menu.
		string shop = s.Do("tap BtnPlay", "wait 1", "tap BtnBuyCoin", "wait 1");
		Assert.Contains("BtnFree", shop);
		Assert.DoesNotContain("Tittle \"LEVEL 1\"", Session.Screen(shop));
		string levels = s.Do("tap BtnBack", "wait 1");
		Assert.Contains("Tittle \"LEVEL 1\"", levels);
		Assert.DoesNotContain("BtnFree", Session.Screen(levels));
		Assert.Contains("BtnPlay", s.Do("tap BtnBack", "wait 2"));

		s.OpenLevel(1);
		Assert.DoesNotContain("LevelText", Session.Screen(s.Do("tap BtnBuyCoin")));
		string game = s.Do("tap BtnBack", "wait 1");
		Assert.Contains("LevelText \"LOGO 1\"", game);
		Assert.DoesNotContain("BtnFree", Session.Screen(game));
		// From gameplay at 0 coins, BtnReveal then BtnCoinBuy opens the buy tab. Back returns to
		// logo 1.
		Assert.Contains("Btn500", s.Do("tap BtnReveal", "tap BtnCoinBuy"));
		game = s.Do("tap BtnBack", "wait 1");
		Assert.Contains("LevelText \"LOGO 1\"", game);
		Assert.DoesNotContain("Btn500", Session.Screen(game));
	}

	[Fact]
	public void Job11_SlotMachineFirstSpinPays10To50_LaterSpins2To7()
	{
		s.Pref("StartCoin", 1);
		s.Menu();
		s.Do("tap BtnBuyCoin", "tap BtnSpin");
		// During the first second of a spin the stop button is not yet shown and no coins have
		// been paid. It is tapped after 1.3 s in all.
		Assert.DoesNotContain("BtnStopSpin", Session.Screen(s.Do("wait 1")));
		Assert.Equal(0, ObscuredPrefs.GetInt("Coin"));
		string stopped = s.Do("wait 0.3", "tap BtnStopSpin", "wait 1.3");
		int first = ObscuredPrefs.GetInt("Coin");
		// The first payout is one of 10, 20 or 50, and the third slot shows that value. The second
		// spin's gain, new balance minus the first payout, must be 2, 5 or 7.
		Assert.Contains(first, new[] { 10, 20, 50 });
		Assert.Contains("Slot3 \"" + first + "\"", stopped);
		s.Do("tap BtnSpin", "wait 1.3", "tap BtnStopSpin", "wait 1.3");
		Assert.Contains(ObscuredPrefs.GetInt("Coin") - first, new[] { 2, 5, 7 });
	}

	[Fact]
	public void Job12_FreeCoinsForTheLikePageOnceAndForRating()
	{
		s.Pref("StartCoin", 1);
		s.Menu();
		string like = s.Do("tap BtnBuyCoin", "tap BtnLikeFB");
		Assert.Contains("[open url] fb://facewebmodal/f?href=https://www.facebook.com/", like);
		Assert.Contains("[toast] Coin add 20", like);
		Assert.Equal(20, ObscuredPrefs.GetInt("Coin"));
		// After 0.1 s the like button has left the shop. The restart shows it stays gone, so the
		// 20 coins are granted once.
		Assert.DoesNotContain("BtnLikeFB", Session.Screen(s.Do("wait 0.1")));
		string rate = s.Do("tap BtnRateCoin");
		Assert.Contains("[open url] market://details?id=", rate);
		Assert.Contains("[toast] Coin add 100", rate);
		Assert.Equal(120, ObscuredPrefs.GetInt("Coin"));
		s.Start();
		Assert.DoesNotContain("BtnLikeFB", Session.Screen(s.Do("wait 3.4", "tap BtnBuyCoin", "wait 0.1")));
	}

	[Fact]
	public void Job13_PurchasesAreUnpaidHere_APaidPackAddsCoins_PaidRemoveAdsRemovesTheAds()
	{
		// No StartCoin is seeded, so the balance is the 50 start coins. Every unpaid purchase
		// leaves it at 50 and the banner in place.
		s.Menu();
		s.Do("tap BtnBuyCoin", "tap BtnBuy");
		foreach (string pack in new[] { "500", "1700", "3400", "7000", "15000" })
			Assert.Contains("[billing] " + pack + "coins: not paid", s.Do("tap Btn" + pack));
		Assert.Contains("[billing] removeads: not paid", s.Do("tap BtnRemoveAds"));
		Assert.Equal(50, ObscuredPrefs.GetInt("Coin"));
		Assert.Contains("BannerAds", s.Do("wait 0.1"));

		SA_Singleton<AndroidInAppPurchaseManager>.Instance.MarkPaid("1700coins");
		Assert.Contains("[toast] Coin add 1700", s.Do("tap Btn1700"));
		Assert.Equal(1750, ObscuredPrefs.GetInt("Coin"));
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.MarkPaid("removeads");
		string screen = s.Do("tap BtnRemoveAds", "wait 0.1");
		Assert.DoesNotContain("BtnRemoveAds", Session.Screen(screen));
		Assert.DoesNotContain("BannerAds", Session.Screen(screen));
		Assert.Null(GameObject.Find("BannerAds"));
	}

	[Fact]
	public void Job14_PlayGamesSignInScoreLeaderboardAndAchievements()
	{
		s.Pref("Score", 300);
		// As in Job08, the first solve here is the fifth overall and unlocks ACHIEVEMENT_ID_1.
		// That is what the achievements list shows later.
		s.Pref("SemuaCompleted", 4);
		string start = s.Menu();
		Assert.Contains("[play games] signed in", start);
		Assert.Contains("[play games] score 300 submitted to LEADERBOARD_ID", start);
		Assert.Contains("[play games] leaderboard LEADERBOARD_ID: best 300", s.Do("tap BtnLeaderboard"));
		s.OpenLevel(1);
		s.Solve(1, 1);
		Assert.Contains("[play games] achievements: ACHIEVEMENT_ID_1", s.Do("tap BtnContinue", "wait 1", "tap BtnHome", "wait 1", "tap BtnAchievement"));
	}

	[Fact]
	public void Job15_AReminderIsScheduled_AndAStartFromItGrants50Coins()
	{
		string start = s.Menu();
		// The first start schedules reminder #1 for 72 h and grants nothing. The second start,
		// made through Menu(7), shows the toast and brings the balance to 50 + 50 = 100.
		Assert.Matches("\\[notification\\] #1 \".+: You get 50 coins, Play now\" in 72 h", start);
		Assert.DoesNotContain("Coin add 50", start);
		Assert.Contains("[toast] Coin add 50", s.Menu(7));
		Assert.Equal(100, ObscuredPrefs.GetInt("Coin"));
	}

	[Fact]
	public void Job16_TheSecondStartInADayPromptsOnce_YesOpensTheStore_AndBothAnswersStopIt()
	{
		// The first start of the day opens level 1 with no prompt, and the second one prompts.
		// Setting GameOpen to 1 stops later prompts.
		s.Menu();
		Assert.DoesNotContain("BtnNo", Session.Screen(s.OpenLevel(1)));
		s.Menu();
		Assert.Contains("BtnNo", s.OpenLevel(1));
		Assert.Contains("[open url] market://details?id=", s.Do("tap BtnYes"));
		Assert.DoesNotContain("BtnNo", Session.Screen(s.Do("wait 1")));
		s.Pref("GameOpen", 1);
		s.Menu();
		Assert.DoesNotContain("BtnNo", Session.Screen(s.OpenLevel(1)));

		// A second, separate Session checks that answering No also stops the prompt.
		Session other = new Session();
		other.Menu();
		other.Menu();
		Assert.Contains("BtnNo", other.OpenLevel(1));
		Assert.DoesNotContain("BtnNo", Session.Screen(other.Do("tap BtnNo", "wait 1")));
		other.Pref("GameOpen", 1);
		other.Menu();
		Assert.DoesNotContain("BtnNo", Session.Screen(other.OpenLevel(1)));
	}

	[Fact]
	public void Job16_AStartOnTheSameDayOfAnotherYearIsNotASecondStart()
	{
		// Seeds the saved day to today's day of the year with GameOpen set. The test expects
		// opening level 1 then shows no prompt.
		s.Pref("Date", System.DateTime.Now.DayOfYear);
		s.Pref("GameOpen", 1);
		s.Menu();
		Assert.DoesNotContain("BtnNo", Session.Screen(s.OpenLevel(1)));
	}

	[Fact]
	public void Job17_ShareAScreenshotFromGameplay()
	{
		s.Menu();
		s.OpenLevel(1);
		// The screenshot share is not logged within 0.4 s. By 0.5 s it appears with a 720x1280
		// image via facebook.katana.
		Assert.DoesNotContain("[share]", s.Do("tap BtnShare", "wait 0.4"));
		Assert.Matches(new Regex(@"^\[share\] .+: https://play\.google\.com/store/apps/details\?id=\S+ with a 720x1280 image, via facebook\.katana$", RegexOptions.Multiline), s.Do("wait 0.1"));
	}

	[Fact]
	public void Job18_HomeFromLevelSelectShopAndGameplay()
	{
		s.Menu();
		Assert.Contains("BtnPlay", s.Do("tap BtnPlay", "wait 1", "tap BtnHome", "wait 1"));
		s.OpenLevel(1);
		// Home from the shop opened in gameplay goes to the menu and removes the GamePlay object,
		// not just the shop.
		string menu = s.Do("tap BtnBuyCoin", "tap BtnHome", "wait 1");
		Assert.Contains("BtnPlay", menu);
		Assert.DoesNotContain("BtnFree", Session.Screen(menu));
		Assert.Null(GameObject.Find("GamePlay"));
		s.OpenLevel(1);
		menu = s.Do("tap BtnHome", "wait 1");
		Assert.Contains("BtnPlay", menu);
		Assert.DoesNotContain("LevelText", Session.Screen(menu));
	}

	[Fact]
	public void Job19_AdsGoToTheStandIn_AndNoRewardedVideo()
	{
		s.Menu();
		string play = s.OpenLevel(1);
		Assert.Contains("[ad] banner hidden", play);
		Assert.Contains("[ad] banner shown", play);
		// No rewarded video is available, so BtnVideo leaves the balance at the 50 start coins.
		Assert.Contains("[ad] no rewarded video available", s.Do("tap BtnVideo"));
		Assert.Equal(50, ObscuredPrefs.GetInt("Coin"));
		Assert.Contains("[ad] interstitial loaded for the slot machine", s.Do("tap BtnBuyCoin"));
		// The interstitial loads when the shop opens and shows after one full spin.
		Assert.Contains("[ad] interstitial shown", s.Do("tap BtnSpin", "wait 1.3", "tap BtnStopSpin", "wait 1.3"));
	}

	[Fact]
	public void Job20_SpaceInGameplayClearsAllSavedProgress()
	{
		s.Pref("Coin", 1000);
		s.Menu();
		s.OpenLevel(1);
		// Space during gameplay deletes the saved coins and the hint state of the level.
		s.Do("tap BtnReveal", "key Space");
		Assert.False(ObscuredPrefs.HasKey("Coin"));
		Assert.False(ObscuredPrefs.HasKey("LevelWord1"));
		s.Start();
		// With StartCoin cleared as well, the restart grants the 50 start coins again, and logo 1
		// opens with empty slots.
		Assert.Contains("Coin \"50\"", s.Do("wait 3.4"));
		Assert.Equal(new string('_', Session.Answer(1, 1).Length), Session.Slots(s.OpenLevel(1)));
	}
}
