// Test helper: launches the game through the host on a fresh data folder, as a new process of the
// app would start, and keeps what it writes. The version host's replacement serves on loopback and
// http_proxy points at it, so no request leaves the machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
	static Dictionary<FieldInfo, object> initial;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	public readonly string folder;

	static Game()
	{
		int port = VersionHost.Start(Path.Combine(AppContext.BaseDirectory, "www"));
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
	}

	/// <summary>
	/// Static fields go back to their first values, as in a new process.
	/// </summary>
	public Game(string folder = null, int seed = 7)
	{
		IEnumerable<FieldInfo> statics = new[] { typeof(GameManager).Assembly, typeof(Player).Assembly }
			.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsInitOnly && !f.IsLiteral);
		if (initial == null)
			initial = statics.ToDictionary(f => f, f => f.GetValue(null));
		foreach (KeyValuePair<FieldInfo, object> field in initial)
			field.Key.SetValue(null, field.Value);
		UnityEngine.Random.InitState(seed);
		this.folder = folder ?? Directory.CreateTempSubdirectory("game").FullName;
		Console.SetOut(output);
		Host.Launch(this.folder);
	}

	/// <summary>
	/// Runs host command lines and returns what they wrote.
	/// </summary>
	public string Do(params string[] lines)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string line in lines)
			Host.Run(line);
		return output.ToString().Substring(start);
	}

	public string Output { get { return output.ToString(); } }

	/// <summary>
	/// Waits in steps of a tenth of a second until the condition holds; false after the limit.
	/// </summary>
	public bool WaitFor(Func<bool> condition, float seconds = 60f)
	{
		for (float t = 0; t < seconds && !Player.hasQuit; t += 0.1f)
		{
			if (condition())
				return true;
			Do("wait 0.1");
		}
		return condition();
	}

	public string Menu { get { return MenuManager.instance.currentMenu ? MenuManager.instance.currentMenu.name : "none"; } }

	public void Tap(int gap)
	{
		Do("touch " + (252 + 192 * gap) + " 960");
	}

	/// <summary>
	/// The board's rows, bottom up, as the screen shows them.
	/// </summary>
	public string[] Board()
	{
		string screen = Host.Show();
		return screen.Substring(screen.IndexOf("board:")).Split('\n').Skip(1).Where(l => l.Contains(':')).Select(l => l.Substring(l.IndexOf(':') + 2)).ToArray();
	}

	/// <summary>
	/// The gap left of the lowest crossing on the board, or -1.
	/// </summary>
	public int LowestKnot()
	{
		foreach (string row in Board())
		{
			string[] strands = row.Split(' ');
			for (int c = 0; c < 4; c++)
				if (strands[c].EndsWith("/") && strands[c + 1].EndsWith("\\"))
					return c;
		}
		return -1;
	}

	/// <summary>
	/// A real round from the main menu, the tutorial already seen: the board waits for the first tap.
	/// </summary>
	public void NewRound()
	{
		Do("wait 1", "GameManager.showTutorial false", "MenuManager.Reset 0.5", "wait 1.2");
	}

	/// <summary>
	/// Starts a round with a tap that unties nothing far off and lets the knot sink.
	/// </summary>
	public void LoseRound()
	{
		NewRound();
		Tap(LowestKnot() < 2 ? 3 : 0);
		Assert.True(WaitFor(() => !GameManager.inGame && (Menu == "Score" || Menu == "AdHelp")));
	}

	/// <summary>
	/// A new install's data folder holding only the cloud save of a launch with a best time of 77.5
	/// that bought theme 1.
	/// </summary>
	public static string InstallWithCloudSave()
	{
		string cloud;
		using (Game game = new Game())
		{
			game.Do("wait 1", "GameManager.bestTime 77.5", "GameManager.userTest true", "key P", "press 1");
			cloud = Path.Combine(game.folder, "cloud", "profile");
		}
		string folder = Directory.CreateTempSubdirectory("game").FullName;
		Directory.CreateDirectory(Path.Combine(folder, "cloud"));
		File.Copy(cloud, Path.Combine(folder, "cloud", "profile"));
		return folder;
	}

	public void Dispose()
	{
		if (!Player.hasQuit)
			Player.Quit();
		Console.SetOut(console);
		Assert.DoesNotContain("[exception]", output.ToString());
	}
}
