using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Signs in to Google Play Games at launch and merges the saved profile into this one;
/// SaveStatus writes the profile to the saved game.
/// </summary>
public class GooglePlay_Manager : MonoBehaviour
{
	public static GooglePlay_Manager instance;
	const string saveName = "profile";

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		PlayGamesPlatform.Instance.Authenticate(success =>
		{
			if (success)
				PlayGamesPlatform.Instance.OpenAndRead(saveName, data =>
				{
					if (data != null)
					{
						ProfileManager.SetProfileString(System.Text.Encoding.UTF8.GetString(data));
						// What was merged is stored as the game stores it, so the next launch keeps it.
						PlayerPrefs.SetInt("CashValue", CashManager.cashValue);
						GameManager.instance.SaveStats();
					}
				});
		});
	}

	public void SaveStatus()
	{
		if (PlayGamesPlatform.Instance.IsAuthenticated)
			PlayGamesPlatform.Instance.Write(saveName, System.Text.Encoding.UTF8.GetBytes(ProfileManager.GetProfileString()));
	}
}
