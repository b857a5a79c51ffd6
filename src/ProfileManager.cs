/*
 * Keeps a running total of app usage time and packs the player's progress into a JSON string or
 * restores it from one. appUsage starts from PlayerPrefs, grows each frame, and is written back by
 * GetAppUsage and on destroy. Numbers are restored only from a profile with more app time than the
 * local one. Theme unlocks from any profile are added to the local ones.
 */
using UnityEngine;

public class ProfileManager : MonoBehaviour 
{
	public static ProfileManager instance;

	public float appUsage;

	void Awake()
	{
		instance = this;
		appUsage = PlayerPrefs.GetFloat("AppUsageSeconds", 0f);
	}

	void Update()
	{
		appUsage += Time.deltaTime;
	}

	public static string GetProfileString()
	{
		JSONObject jObject = new JSONObject();
		JSONObject jSonThemes = new JSONObject();

		jObject.AddField("bestTime", GameManager.bestTime);

		jObject.AddField("bestOffsetUsed", GameManager.bestOffset);

		jObject.AddField("cash", CashManager.cashValue);

		jObject.AddField("totalTime", GameManager.instance.totalPlayTime);
		jObject.AddField("totalKnots", GameManager.instance.numUntiedKnots);
		jObject.AddField("totalGames", GameManager.instance.numPlayedGames);
		jObject.AddField("totalAppTime", instance.appUsage);
		jObject.AddField("rewardedAdsNum", AdvertisingManager.rewardedAdsNum);
		jObject.AddField("shareNum", ShareScreenshot.shareNum);

		// Only unlocked themes are listed, each as its name mapped to true.
		for (int a = 0; a < ThemesManager.allThemes.Length; a++)
		{
			if (ThemesManager.allThemes[a].unlocked)
				jSonThemes.AddField(ThemesManager.allThemes[a].ThemeName(), true);
		}
		jObject.AddField("unlockedThemes", jSonThemes);
		return jObject.ToString();
	}

	/// <summary>
	/// A missing field leaves the target value as it was.
	/// </summary>
	static void SetValue(JSONObject jSon, ref float toSet)
	{
		if (jSon != null)
			toSet = jSon.f; else return;
	}

	static void SetValue(JSONObject jSon, ref int toSet)
	{
		if (jSon != null)
			toSet = (int)jSon.f; else return;
	}

	public static void SetProfileString(string data)
	{
		if (data == string.Empty)
			return;
		JSONObject jObject = new JSONObject(data, -2, false, false);
		
		JSONObject themes = new JSONObject(jObject["unlockedThemes"].ToString(), -2, false, false);

		// Longer app usage decides which values win: a stored 5000 seconds against a local 3000
		// replaces the local numbers, but a stored 2000 does not.
		if (jObject["totalAppTime"].f > instance.appUsage)
		{
			SetValue(jObject["bestTime"], ref GameManager.bestTime);
			SetValue(jObject["bestOffsetUsed"], ref GameManager.bestOffset);
			// One stored offset fills both offset values, and the stored cash fills both the real
			// and the displayed cash.
			SetValue(jObject["bestOffsetUsed"], ref GameManager.bestOffsetUsed);
			SetValue(jObject["cash"], ref CashManager.cashValue);
			SetValue(jObject["cash"], ref CashManager.visualizedCashValue);
			SetValue(jObject["totalTime"], ref GameManager.instance.totalPlayTime);
			SetValue(jObject["totalKnots"], ref GameManager.instance.numUntiedKnots);
			SetValue(jObject["totalGames"], ref GameManager.instance.numPlayedGames);
			SetValue(jObject["totalAppTime"], ref instance.appUsage);
		}

		// Unlocks run whatever the app time and send no analytics, so themes unlocked on either
		// side are kept.
		for (int a = 0; a < ThemesManager.allThemes.Length; a++)
			if (themes.HasField(ThemesManager.allThemes[a].ThemeName()))
				ThemesManager.allThemes[a].Unlock(false);
	}

	public static System.TimeSpan GetAppUsage()
	{
		SaveTimestamp();

		// Fractions are dropped: 3725.9 seconds gives 1 hour, 2 minutes and 5 seconds.
		return new System.TimeSpan(0, 0, (int)instance.appUsage);
	}

	void OnDestroy()
	{
		SaveTimestamp();
	}

	static void SaveTimestamp()
	{
		PlayerPrefs.SetFloat("AppUsageSeconds", instance.appUsage);
		PlayerPrefs.Save();
	}

	public void ResetBestTime()
	{
		GameManager.bestTime = 20f;
	}
}
