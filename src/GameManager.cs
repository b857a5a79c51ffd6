using UnityEngine;
using System.Collections;

/// <summary>
/// The round's state: demo board or real round, the round's time, the bests and the totals kept in
/// PlayerPrefs, and the start, end and continue of a round.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager instance;

	/// <summary>
	/// The menu's board scrolls by itself and cannot be lost.
	/// </summary>
	public static bool demoMode = true;
	/// <summary>
	/// False while the pre-game countdown runs, so taps are not taken.
	/// </summary>
	public static bool allowInteraction = true;
	public static bool inGame, inTutorial, showTutorial;
	public static float globalTime, bestTime, bestOffset, bestOffsetUsed, lastOffsetUsed;

	public bool userTest;
	public bool enableRewardedVideo;
	public float totalPlayTime, numUntiedKnots;
	public int numPlayedGames;

	/// <summary>
	/// Seconds after a reset or a pause during which taps are not taken.
	/// </summary>
	public float preGameTime = 0.5f;
	public int cashPerKnot = 10;

	/// <summary>
	/// How far back a continue rolls the board: two rows, so the knot that ended the round is
	/// above its line again.
	/// </summary>
	const float continueRollback = 4f;

	float preGameTimer;
	float paidKnots;
	bool roundCounted;

	void Awake()
	{
		instance = this;
		demoMode = true;
		bestTime = PlayerPrefs.GetFloat("BestTime", 20f);
		bestOffset = bestOffsetUsed = PlayerPrefs.GetFloat("BestOffset", 0f);
		totalPlayTime = PlayerPrefs.GetFloat("TotalPlayTime", 0f);
		numUntiedKnots = PlayerPrefs.GetFloat("TotalKnots", 0f);
		numPlayedGames = PlayerPrefs.GetInt("TotalGames", 0);
		showTutorial = PlayerPrefs.GetInt("ShowTutorial", 1) == 1;
	}

	void Update()
	{
		if (preGameTimer > 0f && !MenuManager.InPause)
		{
			preGameTimer -= Time.deltaTime;
			allowInteraction = preGameTimer <= 0f;
		}
		if (inGame && MenuManager.InGame && !MenuManager.InPause)
		{
			globalTime += Time.deltaTime;
			totalPlayTime += Time.deltaTime;
		}
	}

	public void ResetPreGameTimer()
	{
		preGameTimer = preGameTime;
		allowInteraction = false;
	}

	/// <summary>
	/// A new board: a demo one moves at once under the main theme, a real one waits for the first tap.
	/// </summary>
	public void Reset(bool demo)
	{
		// A continue not yet under way is called off.
		StopAllCoroutines();
		demoMode = demo;
		inGame = false;
		globalTime = 0f;
		bestOffsetUsed = bestOffset;
		paidKnots = 0f;
		roundCounted = false;
		WeaveManager.instance.Reset();
		Mover.Reset();
		if (demo)
		{
			Mover.Play();
			MusicManager.instance.PlayMainTheme();
		}
		ResetPreGameTimer();
	}

	public void StartGame(bool demo)
	{
		demoMode = demo;
		inGame = true;
		Mover.Play();
		MusicManager.instance.PlayLevelTheme();
		PlayerPrefs.SetInt("ShowTutorial", showTutorial ? 1 : 0);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Stops the round, keeps a better time, pays the knots untied since the last payment and saves
	/// the totals. A continued round is counted once.
	/// </summary>
	public void EndGame(bool showContinue)
	{
		inGame = false;
		Mover.Stop();
		lastOffsetUsed = Mover.offset;
		if (globalTime > bestTime)
		{
			bestTime = globalTime;
			bestOffset = Mover.offset;
		}

		float knots = WeaveManager.instance.untiedNodePerGame;
		int cash = Mathf.RoundToInt((knots - paidKnots) * cashPerKnot);
		if (cash > 0)
			CashManager.Add(cash, 1f);
		paidKnots = knots;
		if (!roundCounted)
			numPlayedGames++;
		roundCounted = true;
		SaveStats();

		UnityAnalyticsIntegration.instance.EndGame(globalTime, (int)knots);
		EndAnimation.instance.StartShake(Mathf.Min(WeaveManager.instance.lowerBendedNodeColumn, 3));
	}

	/// <summary>
	/// Stores the bests and the totals.
	/// </summary>
	public void SaveStats()
	{
		PlayerPrefs.SetFloat("BestTime", bestTime);
		PlayerPrefs.SetFloat("BestOffset", bestOffset);
		PlayerPrefs.SetFloat("TotalPlayTime", totalPlayTime);
		PlayerPrefs.SetFloat("TotalKnots", numUntiedKnots);
		PlayerPrefs.SetInt("TotalGames", numPlayedGames);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Plays an unpaid rewarded video, rolls the board back and lets the round run on once the video
	/// is closed.
	/// </summary>
	public void Continue()
	{
		AdvertisingManager.instance.ShowRewardedAd(false);
		WeaveManager.instance.ResetAdCount();
		inGame = true;
		Mover.instance.Continue(Mover.offset - continueRollback);
		StartCoroutine(ContinueAnim());
	}

	IEnumerator ContinueAnim()
	{
		// The knot stays lost until the board has rolled back.
		yield return new WaitForSeconds(1f);
		// While the video plays the board stays there, takes no taps and the round's time doesn't
		// count. The roll-back, started first, has set the board moving when this stops it.
		while (AdvertisingManager.instance.IsShowing())
		{
			Mover.Stop();
			inGame = allowInteraction = false;
			yield return null;
		}
		inGame = allowInteraction = true;
		Mover.Play();
		WeaveManager.instance.Continue();
	}

	public void AddUntiedNodes(float nodes)
	{
		numUntiedKnots += nodes;
	}

	public static string GetStoreUrl()
	{
		return "market://details?id=com.example.strands";
	}
}
