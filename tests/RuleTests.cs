/*
 * Tests drive the game through a Session and check its rules against the printed screens and the
 * saved prefs. Each test writes its prefs before Menu starts the app, then taps and waits its way
 * through, reading answers from the names of the level data files. Hint costs, deletion limits,
 * score per wrong try and unlock thresholds are all shown by the numbers asserted here.
 */
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own empty save folder.
	/// </summary>
	readonly Session s = new Session();

	[Fact]
	public void EveryLevelOpensOnItsFirstLogo()
	{
		// Opens all ten levels before start so that each one can be tapped.
		for (int level = 1; level <= 10; level++) s.Pref("IsOpen" + level, 1);
		s.Menu();
		s.Do("tap BtnPlay", "wait 1");
		for (int level = 1; level <= 10; level++)
		{
			string word = Session.Answer(level, 1), screen = s.Do("tap Level_" + level, "wait 1");
			Assert.Contains("Soal \"" + File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Level" + level, "1_" + word + ".txt")) + "\"", screen);
			Assert.Contains("LevelText \"LOGO 1\"", screen);
			Assert.Equal(16, Session.Count(screen, "_buttonLeter"));
			// There is one answer slot per letter, so spaces or other signs in the answer get
			// none.
			Assert.Equal(word.Count(char.IsLetter), Session.Slots(screen).Length);
			s.Do("tap BtnBack", "wait 1");
		}
	}

	[Fact]
	public void HintsWithTooFewCoinsOpenNotifCoinAndTellHowManyMore()
	{
		s.Pref("StartCoin", 1);
		s.Pref("Coin", 30);
		s.Menu();
		s.OpenLevel(1);
		string reveal = s.Do("tap BtnReveal");
		// With 30 coins, the messages imply a reveal costs 60, a delete 40 and a solve 200.
		Assert.Contains("[toast] Not Enough Coin, 30 more coin", reveal);
		Assert.Contains("BtnCoinFree", reveal);
		Assert.Contains("[toast] Not Enough Coin, need 10 more coin", s.Do("tap BtnDelete"));
		Assert.Contains("[toast] Not Enough Coin, need 170 more coin", s.Do("tap BtnSolve"));
		Assert.Equal(new string('_', Session.Answer(1, 1).Length), Session.Slots(s.Do("wait 0.1")));
		Assert.Equal(30, ObscuredPrefs.GetInt("Coin"));
		Assert.Contains("BtnSpin", s.Do("tap BtnCoinFree"));
	}

	[Fact]
	public void RemovingTilesStopsWhenFewerThanThreeWrongTilesAreLeft()
	{
		string word = Session.Answer(1, 3);
		int decoys = 16 - word.Count(char.IsLetter);
		s.Pref("StartCoin", 1);
		s.Pref("Coin", 1000);
		// The last Solve uses logo 3, so the level is expected to open on that logo.
		s.Pref("LevelWord1", 2);
		s.Menu();
		s.OpenLevel(1);
		// Each delete removes three wrong tiles for 40 coins. For example, 9 letters leave 7 wrong
		// tiles, so 2 deletes cost 80 and 1 tile stays.
		for (int i = 0; i < decoys / 3; i++) s.Do("tap BtnDelete");
		Assert.Equal(1000 - 40 * (decoys / 3), ObscuredPrefs.GetInt("Coin"));
		string refused = s.Do("tap BtnDelete");
		Assert.Contains("[toast] Letters to deleted are less than 3, " + decoys % 3 + " letter", refused);
		// Count skips tiles whose line ends in " off".
		Assert.Equal(16 - decoys / 3 * 3, Session.Count(refused, "_buttonLeter"));
		Assert.Contains("WordRight \"" + word + "\"", s.Solve(1, 3));
	}

	[Fact]
	public void WrongTriesLowerTheScore_TwoTo80_FiveTo60()
	{
		s.Menu();
		s.OpenLevel(1);
		Assert.Contains("ScoreAdd \"+80\"", Play(1, 2));
		s.Do("tap BtnContinue", "wait 1");
		Assert.Contains("ScoreAdd \"+60\"", Play(2, 5));
		Assert.Equal(140, ObscuredPrefs.GetInt("Score"));
	}

	string Play(int logo, int wrongTries)
	{
		string word = Session.Answer(1, logo);
		for (int i = 0; i < wrongTries; i++)
		{
			// The reversed word is a wrong try unless it reads the same both ways; tapping each
			// slot then empties the slots again.
			s.Type(new string(word.Reverse().ToArray()));
			foreach (char letter in word) s.Do("tap " + letter + "_fieldAnswer");
		}
		return s.Solve(1, logo);
	}

	[Fact]
	public void OnlyEveryFifthSolvedLogoUpToTheFortyFifthOpensALevel()
	{
		// The solve raises the total to 16, and 16 is not a multiple of 5.
		s.Pref("SemuaCompleted", 15);
		s.Menu();
		s.OpenLevel(1);
		Assert.DoesNotContain("UnlockNotif", Session.Screen(s.Solve(1, 1)));
		Assert.Equal(0, ObscuredPrefs.GetInt("IsOpen5"));

		// 50 is a multiple of 5, but it is past 45.
		s.Pref("SemuaCompleted", 49);
		s.Do("tap BtnContinue", "wait 1");
		Assert.DoesNotContain("UnlockNotif", Session.Screen(s.Solve(1, 2)));
		Assert.False(ObscuredPrefs.HasKey("IsOpen11"));
	}

	[Fact]
	public void TheTwoHundredthSolvedLogoUnlocksEveryAchievement()
	{
		s.Pref("SemuaCompleted", 199);
		s.Menu();
		s.OpenLevel(1);
		string won = s.Solve(1, 1);
		for (int i = 1; i <= 6; i++) Assert.Contains("achievement unlocked: ACHIEVEMENT_ID_" + i, won);
	}
}
