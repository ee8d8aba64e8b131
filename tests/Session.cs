using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The player driven as a user types it, from a cleared world and an empty save folder.</summary>
public sealed class Session
{
	public readonly string Data = Directory.CreateTempSubdirectory("quiz-").FullName;
	Player player;

	/// <summary>Starts the app (again, for a restart) and returns what it printed.</summary>
	public string Start(int notification = -1) => Capture(() => player = new Player(Data, notification));

	/// <summary>Runs typed commands and returns what they printed; a script's exception fails the test.</summary>
	public string Do(params string[] commands) => Capture(() => { foreach (string c in commands) player.Run(c); });

	static string Capture(Action action)
	{
		TextWriter output = Console.Out, errors = Console.Error;
		StringWriter o = new StringWriter(), e = new StringWriter();
		Console.SetOut(o);
		Console.SetError(e);
		try { action(); }
		finally
		{
			Console.SetOut(output);
			Console.SetError(errors);
		}
		Assert.DoesNotContain("Exception", e.ToString());
		return o.ToString();
	}

	/// <summary>Starts and waits through the splash to the main menu.</summary>
	public string Menu(int notification = -1) => Start(notification) + Do("wait 3.4");

	public string OpenLevel(int level) => Do("tap BtnPlay", "wait 1", "tap Level_" + level, "wait 1");

	/// <summary>The answer to a level's n-th logo, from its data file's name.</summary>
	public static string Answer(int level, int n) =>
		Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", "Level" + level), n + "_*.txt")
			.Select(f => Path.GetFileNameWithoutExtension(f).Substring((n + "_").Length)).Single();

	/// <summary>Taps a letter tile for each letter of the word.</summary>
	public string Type(string word) => Do(word.Where(char.IsLetter).Select(c => "tap " + c + "_buttonLeter").ToArray());

	public string Solve(int level, int n) => Type(Answer(level, n)) + Do("wait 1");

	/// <summary>Sets a saved value, as an earlier run would have left it.</summary>
	public void Pref(string key, int value)
	{
		Application.persistentDataPath = Data;
		ObscuredPrefs.SetInt(key, value);
	}

	/// <summary>The last screen in what was printed.</summary>
	public static string Screen(string output) => output.Substring(output.LastIndexOf("----"));

	/// <summary>The answer slots' letters in order on the last screen, "_" for an empty one.</summary>
	public static string Slots(string output)
	{
		string[] lines = Screen(output).Split('\n');
		return string.Concat(Enumerable.Range(0, lines.Length).Where(i => lines[i].Contains("_fieldAnswer"))
			.Select(i => lines[i + 1].Split('"')[1]).Select(letter => letter.Length == 0 ? "_" : letter));
	}

	/// <summary>How many lines of the last screen hold the text and are not marked off.</summary>
	public static int Count(string output, string part) => Screen(output).Split('\n').Count(l => l.Contains(part) && !l.EndsWith(" off"));
}
