/*
 * Plays each feature of the game end to end through the host's command lines. Every test opens a
 * Game, which restores static fields to their first values, seeds the random generator and
 * launches the host on a data folder. The test then drives it with Do and checks the console text
 * Do returns, the screen dump from show, static fields of the game's classes and the
 * PlayerPrefs.json saved in the folder. Tests that need a relaunch keep game.folder and pass it to
 * a second Game, so what the first launch saved is read back as on a restart. Disposing a Game
 * quits the player and fails the test if any output held an exception marker.
 */
using System.IO;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job, played through the host's commands on the scene it builds.
/// </summary>
public class JobTests
{
	[Fact]
	public void LaunchOpensTheMainMenuOverAScrollingDemoBoard()
	{
		using (Game game = new Game())
		{
			string output = game.Do("wait 1", "show");
			Assert.Contains("menus: MainMenu", output);
			Assert.Contains("Canvas/CashVisualizer: 0", output);
			Assert.Contains("[analytics] Game version=20", output);
			Assert.Contains("[audio] play Theme_Main", output);
			// The offset is sampled and one more second is played; it must have grown, so the
			// board behind the main menu moves in demo mode with no tap sent.
			float offset = Mover.offset;
			game.Do("wait 1");
			Assert.True(GameManager.demoMode && Mover.offset > offset);
		}
	}

	[Fact]
	public void ARoundStartsOnATapSwapsTwoStrandsAndEndsWhenAKnotSinks()
	{
		using (Game game = new Game())
		{
			// A best time of 5 seconds is low enough for the played round to beat it, which the
			// check that bestTime equals globalTime after the round depends on.
			game.Do("wait 1", "GameManager.bestTime 5");
			game.NewRound();
			Assert.Equal("none", game.Menu);
			Assert.False(Mover.IsMoving());
			string[] before = game.Board();
			// Tap turns a gap into a touch at x = 252 + 192 * gap, y = 960; with the lowest knot
			// at gap 1 that is x = 444.
			game.Tap(game.LowestKnot());
			game.Do("wait 0.5");
			Assert.True(GameManager.inGame && Mover.IsMoving());
			Assert.NotEqual(before, game.Board());

			Assert.True(game.WaitFor(() => game.Menu == "Score" || game.Menu == "AdHelp"));
			Assert.False(GameManager.inGame);
			Assert.Equal(GameManager.globalTime, GameManager.bestTime);
			// The saved value is matched through its round-trip (R) text in the invariant culture
			// behind the float: prefix, so any difference in the stored number fails the check.
			Assert.Contains("\"BestTime\":\"float:" + GameManager.globalTime.ToString("R", System.Globalization.CultureInfo.InvariantCulture), File.ReadAllText(Path.Combine(game.folder, "PlayerPrefs.json")));
		}
	}

	[Fact]
	public void TheTutorialShowsOnceAndStartsTheRoundAfterTwoSteps()
	{
		string folder;
		using (Game game = new Game())
		{
			folder = game.folder;
			// With no showTutorial false, Reset on a fresh folder leads into the tutorial instead
			// of a round.
			game.Do("wait 1", "MenuManager.Reset 0.5", "wait 1");
			Assert.Contains("TutorialText: Tap between two strands", game.Do("show"));
			Assert.False(Mover.IsMoving());
			// A step counts once its animation has played for a second.
			game.Do("TutorialManager.ContinueTutorial", "wait 0.6", "TutorialManager.ContinueTutorial", "TutorialManager.ContinueTutorial");
			// Only 0.6 s after the first step, the quick second and third calls have not completed
			// both steps, so no round has started yet.
			Assert.False(GameManager.inGame);
			Assert.Contains("Start Game", game.Do("wait 1.1", "TutorialManager.ContinueTutorial"));
			Assert.True(GameManager.inGame && !GameManager.inTutorial);
			Assert.DoesNotContain("TutorialText", game.Do("wait 0.1", "show"));
			Assert.Contains("TutorialText", game.Do("MenuManager.ShowTutorial", "show"));
		}
		// The same folder relaunched remembers that the tutorial was seen, so Reset goes straight
		// to the round without its text.
		using (Game game = new Game(folder))
		{
			game.Do("wait 1", "MenuManager.Reset 0.5", "wait 1");
			Assert.DoesNotContain("TutorialText", game.Do("show"));
		}
	}

	[Fact]
	public void AContinuePlaysAnUnpaidVideoAndTheRoundRunsOn()
	{
		using (Game game = new Game())
		{
			// Rounds are lost until the continue offer (AdHelp) appears, at most four times; the
			// next assert fails if it never does.
			for (int round = 0; round < 4 && game.Menu != "AdHelp"; round++)
				game.LoseRound();
			Assert.Equal("AdHelp", game.Menu);
			// Played games and cash are noted so the end can show that the continued round adds no
			// played game and its video pays nothing.
			int games = GameManager.instance.numPlayedGames;
			int cash = CashManager.cashValue;

			// The board rolls back and waits there, the round's time with it, while the video plays.
			Assert.Contains("[ads] rewarded video shown", game.Do("MenuManager.Continue", "wait 1.5"));
			float offset = Mover.offset, time = GameManager.globalTime;
			game.Do("wait 4");
			Assert.Equal(offset, Mover.offset);
			Assert.Equal(time, GameManager.globalTime);
			Assert.Equal("none", game.Menu);

			game.Do("closead", "wait 1.5");
			// Closing this video leaves cash unchanged, unlike the 500 paid when a rewarded video
			// opened from the menu closes.
			Assert.Equal(cash, CashManager.cashValue);
			Assert.True(GameManager.inGame && Mover.IsMoving());
			Assert.Equal("none", game.Menu);

			Assert.True(game.WaitFor(() => !GameManager.inGame));
			Assert.Equal(games, GameManager.instance.numPlayedGames);
		}
	}

	[Fact]
	public void AnInterstitialShowsOnTheThirdLostRound()
	{
		using (Game game = new Game())
		{
			// With minVelocity at 3, lost rounds stay under ten seconds, as RuleTests checks, so
			// each ends on Score and no continue offer stops the count.
			game.Do("wait 1", "DifficultManager.minVelocity 3");
			game.LoseRound();
			game.LoseRound();
			Assert.DoesNotContain("[ads] interstitial", game.Output);
			game.LoseRound();
			Assert.Contains("[ads] interstitial shown", game.Output);
			Assert.Equal("Score", game.Menu);
		}
	}

	[Fact]
	public void ARewardedVideoPays500WhenItCloses()
	{
		using (Game game = new Game())
		{
			// The rewarded video is opened by a direct call; while it is open no cash is paid and
			// the mixer is switched to the allMute snapshot.
			game.Do("wait 1", "AdvertisingManager.ShowRewardedAd true", "wait 1");
			Assert.Equal(0, CashManager.cashValue);
			Assert.Contains("[audio] snapshot allMute", game.Output);
			game.Do("closead", "wait 1");
			Assert.Equal(500, CashManager.cashValue);
			Assert.Contains("\"CashValue\":\"int:500\"", File.ReadAllText(Path.Combine(game.folder, "PlayerPrefs.json")));
		}
	}

	[Fact]
	public void TheCashLabelsCountUpAndShowTheChange()
	{
		using (Game game = new Game())
		{
			// With userTest on, key P adds 1000 cash, shown at once by the CashAdder label while
			// the visualizer counts up.
			game.Do("wait 1", "GameManager.userTest true", "key P", "wait 0.5");
			Assert.Contains("Canvas/CashAdder: +1000", game.Do("show"));
			Assert.Contains("Canvas/CashVisualizer: 1000", game.Do("wait 3", "show"));
			Assert.Contains("Canvas/CashAdder: -1000", game.Do("key L", "wait 0.5", "show"));
			Assert.DoesNotContain("CashAdder", game.Do("wait 3", "show"));
		}
	}

	[Fact]
	public void ThemesAreBoughtDeniedSelectedAndRandom()
	{
		using (Game game = new Game())
		{
			// Key P gives 1000 cash before the Themes menu opens, enough for theme 1 at 500 but
			// not for theme 14 at 7500.
			game.Do("wait 1", "GameManager.userTest true", "key P", "MenuManager.AddMenu Themes", "wait 0.5");
			Assert.Contains("ThemesManager/1/ThemeName: THEME 1", game.Do("show"));

			Assert.Contains("[audio] play Unlock", game.Do("press 1"));
			// Only the selected card is marked.
			Assert.Single(UnityEngine.Object.FindObjectsOfType<Image>(), i => i.name == "Unlocked" && i.color.a > 0);
			Assert.Equal(500, CashManager.cashValue);
			Assert.Equal(1, WeaveManager.instance.SelectedTheme);
			Assert.Contains("[audio] play Denied", game.Do("press 14"));
			Assert.False(ThemesManager.allThemes[14].unlocked);
			game.Do("press 0");
			Assert.Equal("BASIC", PlayerPrefs.GetString("SelectedTheme"));
			game.Do("press Random");
			Assert.Equal("RANDOM", PlayerPrefs.GetString("SelectedTheme"));
			Assert.True(WeaveManager.instance.randomTheme);
		}
	}

	[Fact]
	public void MenusOpenAndCloseAndTheBackButtonExits()
	{
		using (Game game = new Game())
		{
			game.Do("wait 1", "MenuManager.AddMenu Settings", "wait 0.1");
			Assert.Contains("menus: MainMenu Settings", game.Do("show"));
			game.Do("key Escape");
			// The newline right after MainMenu proves nothing else is still listed once Escape
			// closed Settings.
			Assert.Contains("menus: MainMenu\n", game.Do("show"));
			// Escape on the bare main menu starts the exit: within 0.4 s the GooglePlay_Manager
			// instance is gone and an Exit object exists, and one more second quits the player.
			game.Do("key Escape", "wait 0.4");
			Assert.False(GooglePlay_Manager.instance);
			Assert.True(GameObject.Find("Exit"));
			game.Do("wait 1");
			Assert.True(Player.hasQuit);
		}
	}

	[Fact]
	public void SettingsSwitchSnapshotsAndTheQualityIsKeptAcrossLaunches()
	{
		string folder;
		using (Game game = new Game())
		{
			folder = game.folder;
			Assert.Contains("[audio] snapshot musicMute", game.Do("wait 1", "Music.ChangeStatus"));
			Assert.Contains("[audio] snapshot allMute", game.Do("Sound.ChangeStatus"));
			game.Do("Vibration.ChangeStatus");
			Assert.Contains("[vibrate]", game.Do("Vibration.ChangeStatus"));
			Assert.Contains("[quality] level 0", game.Do("Quality.ChangeStatus", "ShadowCamera.SwapState", "MenuManager.AddMenu Settings", "wait 0.1"));
			Assert.Contains("icon Quality: off", game.Do("show"));
		}
		using (Game game = new Game(folder))
		{
			// Output holds everything written from the constructor on, so this shows the saved
			// quality level is applied during launch, before any command.
			Assert.Contains("[quality] level 0", game.Output);
			Assert.Contains("icon Quality: off", game.Do("wait 1", "MenuManager.AddMenu Settings", "wait 0.1", "show"));
			Assert.False(GameObject.Find("ShadowCamera"));
			// The button reaches the shadow camera on its inactive object.
			Assert.Contains("[quality] level 1", game.Do("Quality.ChangeStatus", "ShadowCamera.SwapState", "wait 0.1"));
			Assert.Contains("icon Quality: on", game.Do("show"));
			Assert.True(GameObject.Find("ShadowCamera"));
		}
	}

	[Fact]
	public void MusicChangesWithTheMenuTheRoundAndTheScore()
	{
		using (Game game = new Game())
		{
			Assert.Contains("[audio] play Theme_Level (loop)", game.Do("wait 2.5"));
			game.NewRound();
			game.Tap(0);
			Assert.Contains("[audio] play Theme_StartLevel", game.Do("wait 0.5"));
			Assert.Contains("[audio] play Theme_Score (loop)", game.Do("MenuManager.ShowScore", "wait 0.5"));
		}
	}

	[Fact]
	public void SharingSendsTheScoreWithAPictureOrTheLoveText()
	{
		using (Game game = new Game())
		{
			string love = game.Do("wait 1", "MenuManager.Share", "wait 0.1");
			Assert.Contains("I bet you can't beat my high score of 20 --> market://", love);
			Assert.Contains("[android] com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent.createChooser())", love);
			string score = game.Do("ShareScreenshot.Share", "wait 0.1");
			Assert.Contains("[android] android.content.Intent.putExtra(\"android.content.Intent.EXTRA_STREAM\", android.net.Uri.parse())", score);
			Assert.Contains("I just scored 0 seconds", score);
			byte[] picture = File.ReadAllBytes(Path.Combine(game.folder, "toShare.jpg"));
			// The saved picture must begin with the JPEG start-of-image bytes, and shareNum counts
			// both shares.
			Assert.Equal(new byte[] { 0xFF, 0xD8 }, picture.Take(2));
			Assert.Equal(2, PlayerPrefs.GetInt("shareNum"));
		}
	}

	[Fact]
	public void TheUpdatePromptShowsOnTheNextLaunchAndWaitsAfterClose()
	{
		string folder;
		using (Game game = new Game())
		{
			folder = game.folder;
			Assert.DoesNotContain("UpdateText", game.Do("wait 1", "show"));
		}
		using (Game game = new Game(folder))
		{
			Assert.Contains("UpdateText: A new version is out", game.Do("wait 1", "show"));
			// Closing the prompt holds it back for the next two launches; the third launch after
			// the close shows it again.
			game.Do("UpdateManager.Close");
		}
		for (int launch = 0; launch < 2; launch++)
			using (Game game = new Game(folder))
				Assert.DoesNotContain("UpdateText", game.Do("wait 1", "show"));
		using (Game game = new Game(folder))
			Assert.Contains("UpdateText", game.Do("wait 1", "show"));
	}

	[Fact]
	public void TheCloudProfileIsSavedAndMergedIntoANewInstall()
	{
		string fresh = Game.InstallWithCloudSave();
		Assert.Contains("\"THEME 1\":true", File.ReadAllText(Path.Combine(fresh, "cloud", "profile")));
		using (Game game = new Game(fresh))
		{
			game.Do("wait 1");
			// The first launch merges the cloud profile: theme 1 is unlocked and cash is the 1000
			// - 500 left after that purchase.
			Assert.True(ThemesManager.allThemes[1].unlocked);
			Assert.Equal(500, CashManager.cashValue);
		}
		// The merged profile is kept at the next launch.
		using (Game game = new Game(fresh))
		{
			game.Do("wait 1");
			Assert.Equal(500, CashManager.cashValue);
			Assert.Equal(77.5f, GameManager.bestTime);
		}
	}

	[Fact]
	public void LinksOpenTheStoreTheSiteAndMail()
	{
		using (Game game = new Game())
		{
			string output = game.Do("wait 1", "MenuManager.OpenStore", "MenuManager.OpenSite https://site.example/", "MenuManager.SendEmail");
			Assert.Contains("[url] market://details?id=com.example.strands", output);
			Assert.Contains("[url] https://site.example/", output);
			Assert.Matches(@"\[url\] mailto:\S+\?subject=", output);
		}
	}

	[Fact]
	public void DebugAndFrameRateOverlaysShowTheirText()
	{
		using (Game game = new Game())
		{
			string screen = game.Do("wait 1", "DebugManager.FixedPrint speed 1", "DebugManager.AddPrint first", "DebugManager.AddPrint second", "wait 0.1", "show");
			// The fixed line comes first, then a separator, then the added lines newest first.
			Assert.Contains("DebugText: speed 1 | ------- | second | first", screen);
			Assert.Contains("ShowFramerate/Fps: 60", screen);
		}
	}

	[Fact]
	public void TheCanvasScalesToTheScreenAndTheShadowCameraReplacesItsShader()
	{
		using (Game game = new Game())
		{
			game.Do("wait 0.1");
			Assert.Equal(1920f / 500f, GameObject.Find("Canvas").GetComponent<CanvasScaler>().scaleFactor);
			Assert.Equal("Transparent", GameObject.Find("ShadowCamera").GetComponent<Camera>().replacementShader.name);
		}
	}
}
