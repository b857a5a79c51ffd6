using UnityEngine;

/// <summary>
/// A menu panel. A closed menu is hidden through its CanvasGroup while its object stays active, so
/// the scripts under it run from launch.
/// </summary>
public class Menu : MonoBehaviour
{
	CanvasGroup canvasGroup;
	bool isOpen;

	void Awake()
	{
		canvasGroup = GetComponent<CanvasGroup>();
		canvasGroup.alpha = 0f;
	}

	public bool IsOpen
	{
		get
		{
			return isOpen;
		}
		set
		{
			isOpen = value;
			canvasGroup.alpha = value ? 1f : 0f;
		}
	}
}
