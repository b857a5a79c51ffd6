/*
 * Drives one button in the theme shop. It prices the theme from its index, loads its unlocked
 * state from PlayerPrefs under the theme name, and on a tap either activates the theme or tries to
 * buy it. A tap counts only when press and release land on the same button with no touch movement
 * between them, since any movement clears downButton. A failed purchase shakes the button; a
 * successful one takes the cash, saves the unlock and activates the theme. A themeNum of -1 marks
 * an entry with no price, name or lock that can always be activated.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Theme : MonoBehaviour, IPointerUpHandler, IPointerDownHandler 
{
	Transform transform;
	RectTransform rectTransform;
	public int themeNum;
	public bool unlocked;
	public static Theme downButton;
	bool active;
	Text titleName, priceText;
	Image[] colors;
	public Sprite activeImg, lockedImg;
	[HideInInspector] public int price = 100;
	GameObject lockedTr, unlockedTr;
	Image img;
	CanvasGroup lockedGroup;
	Utility.Fader blockAnimationFader = new Utility.Fader(0.4f);
	Utility.Fader unlockAnimationFader = new Utility.Fader(0.6f);
	Vector3 startPosition;
	public PlayEffect denied, unlockedEffect, buttonClick;

	void Awake()
	{
		transform = GetComponent<Transform>();
		rectTransform = GetComponent<RectTransform>();
		startPosition = rectTransform.localPosition;
		if (themeNum != -1)
		{
			lockedTr = Utility.RecursiveSearch(transform, "Locked").gameObject;
			lockedGroup = lockedTr.GetComponent<CanvasGroup>();

			// Prices rise in a straight line from 500 for theme 1 to 15000 for theme 27, then
			// round down to steps of 250, 500 or 1000 depending on size. Theme 14 gives 7750,
			// rounded down to 7500, and theme 0 clamps to 500.
			float percTheme = (themeNum - 1) / 26f;
			price = (int)Mathf.Lerp(500, 15000, percTheme);

			int price_rounder = 50;
			if (price < 5000)
				price_rounder = 250;
			else if (price < 10000)
				price_rounder = 500;
			else
				price_rounder = 1000;

			price = (int)(price / (float)price_rounder) * price_rounder;
		}
		unlockedTr = Utility.RecursiveSearch(transform, "Unlocked").gameObject;
		img = unlockedTr.GetComponent<Image>();
	}

	void Start()
	{
		if (themeNum != -1)
		{
			transform = GetComponent<Transform>();
			titleName = Utility.RecursiveSearch(transform, "ThemeName").GetComponent<Text>();
			titleName.text = ThemeName();

			priceText = Utility.RecursiveSearch(transform, "Price").GetComponent<Text>();
			priceText.text = price.ToString();

			colors = new Image[5];
			for (int a = 0; a < colors.Length; a++)
			{
				colors[a] = Utility.RecursiveSearch(transform, "c_" + a.ToString()).GetComponent<Image>();
				colors[a].color = WeaveManager.instance.themes[themeNum].colors[a];
			}

			// In the editor, with resetThemes set, the saved unlock is cleared and the theme
			// starts locked.
			if (ThemesManager.instance.resetThemes && Application.isEditor)
			{
				PlayerPrefs.SetInt("Theme_" + ThemeName(), 0);
				unlocked = false;
			}
			else
				unlocked = PlayerPrefs.GetInt("Theme_" + ThemeName(), 0) == 1;
			CheckLockedState ();
		}
	}
	
	public void CheckLockedState()
	{
		// Theme 0 is always unlocked, and any unlock is also copied to WeaveManager's theme data.
		if (themeNum == 0)
			unlocked = true;
		if (unlocked)
			WeaveManager.instance.themes[themeNum].unlocked = true;
		lockedTr.SetActive(!unlocked);
		unlockedTr.SetActive(unlocked);
	}

	void Update()
	{
		if (themeNum != -1)
		{
			if (blockAnimationFader.IsFading)
				rectTransform.localPosition = startPosition + Vector3.right * 10f * Mathf.Sin(4 * Mathf.PI * blockAnimationFader.GetValue()) * (1 - blockAnimationFader.GetFastSlowValue());

			if (unlockAnimationFader.IsFading)
				lockedGroup.alpha = 1f - unlockAnimationFader.GetCosValue();
			else if (lockedTr.activeSelf && unlocked)
				lockedTr.SetActive(false);
		}
		if (TouchMouse.isMoving)
			downButton = null;
	}

	public void Activate()
	{
		active = true;
		img.color = Utility.white;
	}

	public void Deactivate()
	{
		active = false;
		img.color = Utility.whiteTransp;
	}

	public void Interact()
	{
		buttonClick.Play();
		TouchMouse.StopAxisLerp();
		// An already active theme is not activated again.
		if (unlocked || themeNum == -1)
		{
			if (!active)
				ThemesManager.ActivateTheme(this);
		}
		else
		{
			if (CashManager.AllowSub(price))
			{
				// Cash is taken before the unlock is saved.
				CashManager.Sub(price, 0f);
				Unlock (true);
				ThemesManager.ActivateTheme(this);
				unlockAnimationFader.Reset();
				unlockAnimationFader.StartFadeUp();
				unlockedEffect.Play();

				WeaveManager.instance.themes[themeNum].unlocked = true;
				if (GooglePlay_Manager.instance)
					GooglePlay_Manager.instance.SaveStatus();
			}
			else
			{
				blockAnimationFader.Reset();
				blockAnimationFader.StartFadeUp();
				denied.Play();
			}
		}
	}

	public void Unlock(bool sendAnalytics)
	{
		unlocked = true;
		unlockedTr.SetActive(unlocked);
		// The pref holds 1 for unlocked, which is what Start reads.
		PlayerPrefs.SetInt("Theme_" + ThemeName(), 1);

		if (sendAnalytics)
		{
			UnityAnalyticsIntegration.instance.UnlockTheme(themeNum);
		}
		
		CheckLockedState();
	}

	public string ThemeName()
	{
		if (themeNum >= 0)
			return WeaveManager.instance.themes[themeNum].name;
		else
			return string.Empty;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// Remembered so that OnPointerUp acts only when the release lands on the same button.
		downButton = this;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (downButton == this)
			Interact();
	}
}
