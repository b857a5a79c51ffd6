/*
 * Fades a reward button in and enables it when a rewarded ad is ready; otherwise it fades the
 * button out and disables it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardManager : MonoBehaviour 
{
	public static RewardManager instance;
	public Button controlledButton;
	CanvasGroup canvasGroup;
	public int allowedTimes;
	bool available;
	float targetAlpha = 1f, alpha = 1f;

	void Awake()
	{
		instance = this;
		canvasGroup = GetComponent<CanvasGroup>();
	}

	public void CheckAvailability()
	{
		available = AdvertisingManager.instance.IsRewardedReady(false);
		if (available)
			Show();
		else
		{
			// Each failed check uses up one of allowedTimes; Show sets it back to 2.
			allowedTimes--;
			Hide ();
		}
	}

	void LateUpdate()
	{
		// Alpha moves a share of the remaining gap each frame, so the fade slows as it nears the
		// target.
		alpha = Mathf.Lerp(alpha, targetAlpha, Time.deltaTime * 5f);
		canvasGroup.alpha = alpha;
	}

	public void Hide()
	{
		targetAlpha = 0f;
		controlledButton.interactable = false;
	}

	void Show()
	{
		targetAlpha = 1f;
		controlledButton.interactable = true;
		allowedTimes = 2;
	}
}
