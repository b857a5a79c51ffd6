/*
 * Checks the rules that the jobs rest on, each on a fresh Game: which taps swap strands, how high
 * a round ends, how cash is earned, priced and clamped, how themes are drawn, how cloud and local
 * saves merge, and how the back button and audio toggles behave. Reach scans the rows from
 * Game.Board, while LowestBendHeight parses the screen dump directly.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// The lowest row where either strand of the gap bends, as WeaveManager scans it, or -1.
	/// </summary>
	static int Reach(string[] board, int gap)
	{
		// Rows come bottom up and a strand ending in | is straight in that row, so the first row
		// where either strand beside the gap ends otherwise is returned; gap 2 reads strands 2 and
		// 3, and all-straight rows give -1.
		for (int row = 0; row < board.Length; row++)
		{
			string[] strands = board[row].Split(' ');
			if (!strands[gap].EndsWith("|") || !strands[gap + 1].EndsWith("|"))
				return row;
		}
		return -1;
	}

	[Fact]
	public void ASwapReachesOnlyBendsInRowsOneToNine()
	{
		// With this seed the first board bends gap 3 nowhere, gap 2 first in row 10 and gap 0 in row 5.
		using (Game game = new Game(null, 6))
		{
			game.NewRound();
			bool swapped = false, refused = false;
			foreach (int gap in new[] { 3, 2, 0 })
			{
				string[] before = game.Board();
				int reach = Reach(before, gap);
				game.Tap(gap);
				game.Do("wait 0.3");
				string[] after = game.Board();
				// Bend marks are stripped before comparing, so a redrawn bend alone does not count
				// as a change; only strands trading places does.
				bool changed = Enumerable.Range(0, before.Length).Any(r => before[r].Replace("/", "").Replace("\\", "").Replace("|", "") != after[r].Replace("/", "").Replace("\\", "").Replace("|", ""));
				// Only a reach in rows 1 to 9 may swap, so gaps 3 and 2 must leave the board as it
				// was and gap 0 must change it.
				Assert.Equal(reach >= 1 && reach <= 9, changed);
				swapped |= changed;
				refused |= !changed;
			}
			Assert.True(swapped && refused);
		}
	}

	/// <summary>
	/// The height of the lowest row with a bend, read off the screen.
	/// </summary>
	static float LowestBendHeight()
	{
		string row = Host.Show().Split('\n').First(l => l.StartsWith("  y") && (l.Contains('/') || l.Contains('\\')));
		// The text from index 3 up to the colon is the row's height, parsed in the invariant
		// culture.
		return float.Parse(row.Substring(3, row.IndexOf(':') - 3), System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void AWiderBendEndsTheRoundHigher()
	{
		foreach (bool widen in new[] { false, true })
			using (Game game = new Game())
			{
				// The first knot crosses gap 1; a swap at gap 2 moves one of its strands a column away.
				game.NewRound();
				Assert.Equal(1, game.LowestKnot());
				game.Tap(widen ? 2 : 3);
				Assert.True(game.WaitFor(() => !GameManager.inGame));
				// The lowest bend must end at most 0.1 below its line: 1.283 after the tap at gap
				// 3, 1.708049 after the widening tap at gap 2.
				float line = widen ? 1.708049f : 1.283f;
				Assert.InRange(LowestBendHeight(), line - 0.1f, line);
			}
	}

	[Fact]
	public void BottomRowsAreRecycledAndTheirUntiedKnotsCountedAndPaid()
	{
		using (Game game = new Game())
		{
			game.NewRound();
			game.Tap(game.LowestKnot());
			// For up to 120 steps of 0.25 s the lowest knot is tapped, untying knots while the
			// board sinks.
			for (int step = 0; step < 120 && GameManager.inGame; step++)
			{
				int knot = game.LowestKnot();
				if (knot >= 0)
					game.Tap(knot);
				game.Do("wait 0.25");
			}
			Assert.True(game.WaitFor(() => !GameManager.inGame, 120));
			float knots = WeaveManager.instance.untiedNodePerGame;
			Assert.True(knots >= 1);
			Assert.Equal(knots, GameManager.instance.numUntiedKnots);
			Assert.Equal(11, game.Board().Length);
			game.Do("wait 5");
			// After five seconds for the payout, cash is ten per untied knot, rounded: 3 knots pay
			// 30.
			Assert.Equal(Mathf.RoundToInt(knots * 10), CashManager.cashValue);
		}
	}

	[Fact]
	public void ThemePricesAreRoundedDownByBand()
	{
		using (Game game = new Game())
		{
			game.Do("wait 0.1");
			int[] cards = { 1, 9, 10, 14, 18, 19, 27 };
			int[] prices = { 500, 4750, 5500, 7500, 9500, 10000, 15000 };
			// Cards and prices pair up by position: card 9 costs 4750 and card 19 costs 10000.
			Assert.Equal(prices, cards.Select(c => ThemesManager.allThemes[c].price));
		}
	}

	[Fact]
	public void TheBadgeCountsThemesAffordableInOneRunOfPurchases()
	{
		using (Game game = new Game())
		{
			Assert.DoesNotContain("Count", game.Do("wait 1", "show"));
			game.Do("GameManager.userTest true", "key P", "wait 0.1");
			Assert.Contains("NewThemeCounter/Count: 1", game.Do("show"));
			game.Do("key P", "wait 0.1");
			Assert.Contains("NewThemeCounter/Count: 2", game.Do("show"));
		}
	}

	[Fact]
	public void ARandomThemeNeverRepeatsTheLastWhileAnotherIsUnlockedAndIsDrawnAgainAtLaunch()
	{
		string folder;
		using (Game game = new Game())
		{
			folder = game.folder;
			game.Do("wait 1", "press Random");
			Assert.Equal(0, WeaveManager.instance.SelectedTheme);
			// Themes 1 and 2 are bought with 1000 cash each; after Random is pressed, every Reset
			// must draw a theme other than the last.
			game.Do("GameManager.userTest true", "key P", "press 1", "key P", "press 2", "press Random");
			for (int round = 0; round < 4; round++)
			{
				int last = WeaveManager.instance.SelectedTheme;
				game.Do("MenuManager.Reset 0", "wait 0.1");
				Assert.NotEqual(last, WeaveManager.instance.SelectedTheme);
			}
		}
		// Without a cloud copy the launch's draw knows the unlocks only from the cards.
		Directory.Delete(Path.Combine(folder, "cloud"), true);
		using (Game game = new Game(folder, 3))
		{
			game.Do("wait 0.1");
			Assert.Contains(WeaveManager.instance.SelectedTheme, new[] { 1, 2 });
		}
	}

	[Fact]
	public void ADragCancelsAPressOnAThemeCard()
	{
		using (Game game = new Game())
		{
			game.Do("wait 1", "GameManager.userTest true", "key P", "MenuManager.AddMenu Themes", "wait 0.5");
			Theme card = GameObject.Find("1").GetComponent<Theme>();
			card.OnPointerDown(null);
			game.Do("drag 540 600 0 300 0.3");
			card.OnPointerUp(null);
			Assert.False(card.unlocked);
			Assert.Equal(1000, CashManager.cashValue);
		}
	}

	[Fact]
	public void CashTakenIsClampedAtZero()
	{
		using (Game game = new Game())
		{
			// Cash 1000, theme 1 bought for 500, then key L takes 1000 from the 500 left: cash
			// stops at 0 and the label shows -500, the amount actually taken.
			game.Do("wait 1", "GameManager.userTest true", "key P", "press 1", "wait 3", "key L", "wait 0.5");
			Assert.Equal(0, CashManager.cashValue);
			Assert.Contains("CashAdder: -500", game.Do("show"));
		}
	}

	[Fact]
	public void AnOlderCloudCopyLeavesTheStatsButItsUnlocksMerge()
	{
		string folder = Game.InstallWithCloudSave();
		// Local prefs holding AppUsageSeconds 1000 and cash 42 keep their stats over the cloud
		// copy, yet its theme 1 unlock still merges in.
		File.WriteAllText(Path.Combine(folder, "PlayerPrefs.json"), "{\"AppUsageSeconds\":\"float:1000\",\"CashValue\":\"int:42\"}");
		using (Game game = new Game(folder))
		{
			game.Do("wait 1");
			Assert.True(ThemesManager.allThemes[1].unlocked);
			Assert.Equal(42, CashManager.cashValue);
		}
	}

	[Fact]
	public void TheBackButtonClosesOverlaysInnermostFirstAndPausesARound()
	{
		using (Game game = new Game())
		{
			game.Do("wait 1", "MenuManager.AddMenu Settings", "MenuManager.AddMenu Credits", "wait 0.1");
			Assert.Contains("menus: MainMenu Settings Credits\n", game.Do("show"));
			Assert.Contains("menus: MainMenu Settings\n", game.Do("key Escape", "show"));
			Assert.Contains("menus: MainMenu\n", game.Do("key Escape", "show"));

			game.NewRound();
			game.Tap(0);
			// Escape during a round opens Pause; a second Escape after one more second closes it,
			// and the board has not moved during the pause.
			Assert.Contains("menus: Pause\n", game.Do("wait 0.5", "key Escape", "show"));
			float offset = Mover.offset;
			Assert.Contains("menus: \n", game.Do("wait 1", "key Escape", "show"));
			Assert.Equal(offset, Mover.offset);
			// No time passes in the background.
			game.Do("wait 0.5");
			offset = Mover.offset;
			Assert.Contains("menus: Pause\n", game.Do("pause", "wait 3", "resume", "wait 0.1", "show"));
			Assert.Equal(offset, Mover.offset);
			// A round already paused stays paused across the background.
			Assert.Contains("menus: Pause\n", game.Do("pause", "resume", "wait 0.1", "show"));

			game.Do("MenuManager.ShowScore", "key Escape");
			Assert.Equal("MainMenu", game.Menu);
		}
	}

	[Fact]
	public void EachPairOfSoundAndMusicTogglesHasItsSnapshot()
	{
		using (Game game = new Game())
		{
			game.Do("wait 1");
			// Each toggle's snapshot is the last line written: music off gives musicMute, both off
			// allMute, music back on soundEffectsMuted, then both on normal.
			Assert.EndsWith("[audio] snapshot musicMute\n", game.Do("Music.ChangeStatus"));
			Assert.EndsWith("[audio] snapshot allMute\n", game.Do("Sound.ChangeStatus"));
			Assert.EndsWith("[audio] snapshot soundEffectsMuted\n", game.Do("Music.ChangeStatus"));
			Assert.EndsWith("[audio] snapshot normal\n", game.Do("Sound.ChangeStatus"));
		}
	}

	[Fact]
	public void AContinueIsOfferedOnlyAfterTenSecondsOfPlay()
	{
		using (Game game = new Game())
		{
			game.Do("wait 1", "DifficultManager.minVelocity 3");
			for (int round = 0; round < 4; round++)
			{
				game.LoseRound();
				Assert.True(GameManager.globalTime < 10);
				Assert.Equal("Score", game.Menu);
			}
		}
	}
}
