/*
 * Shows the number of themes that can be unlocked as a badge, hidden by alpha when that number is
 * zero or less.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewThemeCounter: MonoBehaviour {

	Text countText;
	RectTransform rectTransform;
	int oldUnlockableThemes = -1;
	CanvasGroup group;

	void Awake()
	{
		countText = transform.GetChild(0).GetComponent<Text>();
		group = GetComponent<CanvasGroup>();
	}

	void Update()
	{
		int newUnlockable = ThemesManager.UnlockableThemesNum();
		
		if (newUnlockable > 0)
		{
			group.alpha = 1f;
			// The text is rewritten only when the count changes; starting at -1 forces the first
			// write.
			if (oldUnlockableThemes != newUnlockable)
			{
				oldUnlockableThemes = newUnlockable;
				countText.text = newUnlockable.ToString();
			}
		}
		else
			group.alpha = 0f;
	}
}
