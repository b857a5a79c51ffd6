/*
 * Turns this camera on or off together with quality level 1 or 0. The starting state comes from
 * the HighQuality pref, which defaults to on.
 */
using UnityEngine;

public class ShadowCamera : MonoBehaviour 
{
	void Awake()
	{
		if (PlayerPrefs.GetInt("HighQuality", 1) == 0)
        {
			gameObject.SetActive(false);
			QualitySettings.SetQualityLevel(0);
		}
        else
        {
            QualitySettings.SetQualityLevel(1);
        }
	}

	public void SwapState()
	{
		gameObject.SetActive(!gameObject.activeSelf);
		QualitySettings.SetQualityLevel(gameObject.activeSelf ? 1 : 0);
	}
}
