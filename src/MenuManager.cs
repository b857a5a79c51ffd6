/*
 * Drives the menu screens through two slots: a full-screen menu in currentMenu and an overlay in
 * currentAddedMenu. The game counts as running while no full-screen menu is set, and as paused
 * while the pause menu is the overlay. ShowMenu swaps the full-screen menu and clears any overlay,
 * AddMenu toggles an overlay, and RemoveMenu empties whichever slot holds the given menu. Update
 * maps the Escape key onto these calls, and the reset paths close menus before handing control to
 * GameManager after a delay.
 */
using UnityEngine;
using System.Collections;

public class MenuManager : MonoBehaviour {
	
	public static MenuManager instance;
	/// <summary>
	/// Both properties read through instance, so they only work once Awake has run.
	/// </summary>
	public static bool InPause { get { return instance.currentAddedMenu == instance.pause; } }
	public static bool InGame { get { return instance.currentMenu == null; } }

	public Menu currentMenu, currentAddedMenu;
	Menu mainMenu, settings, score, credits, pause, rate, themes, adHelp;
	GameObject tutorial, darkBackground;

	public PlayEffect metalMenu_Score, metalMenu_Pause;

	/// <summary>
	/// Copies of InPause and InGame are taken each frame, so OnApplicationPause sees the inGame
	/// value from the last Update.
	/// </summary>
	public bool inPause, inGame;
	public bool showRate;
	bool exitStarted = false;

	void Awake()
	{
		instance = this;

		mainMenu = transform.FindChild("MainMenu").GetComponent<Menu>();
		settings = transform.FindChild("Settings").GetComponent<Menu>();
		score = transform.FindChild("Score").GetComponent<Menu>();
		credits = transform.FindChild("Credits").GetComponent<Menu>();
		pause = transform.FindChild("Pause").GetComponent<Menu>();
		rate = transform.FindChild("Rate").GetComponent<Menu>();
		themes = transform.FindChild("Themes").GetComponent<Menu>();
		adHelp = transform.FindChild("AdHelp").GetComponent<Menu>();
		darkBackground = transform.FindChild("DarkBackground").gameObject;

		tutorial = transform.FindChild("Tutorial").gameObject;
		tutorial.SetActive(false);
	}
	
	void Start()
	{
		// A menu set in the inspector is kept; otherwise the game opens on the main menu.
		if (currentMenu == null)
			currentMenu = mainMenu;

		// The rate overlay opens only when showRate is set; otherwise its object is switched off
		// for good.
		if (showRate)
			currentAddedMenu = rate;
		else
			rate.gameObject.SetActive(false);

		if (currentMenu)
			currentMenu.IsOpen = true;
		if (currentAddedMenu)
			currentAddedMenu.IsOpen = true;
	}

	void Update()
	{
		inPause = InPause;
		inGame = InGame;

		// Escape closes the topmost overlay first; then the main menu starts the exit, score
		// returns to the main menu, and a running game gets the pause overlay. It is ignored once
		// exit has started or while an ad shows, and the click plays even when no branch matched.
		if (!exitStarted && Input.GetKeyDown(KeyCode.Escape) && !AdvertisingManager.instance.IsShowing())
		{
			if (credits.IsOpen)
				RemoveMenu(credits);
			else if (settings.IsOpen)
				RemoveMenu(settings);
			else if (themes.IsOpen)
				RemoveMenu(themes);
			else if (pause.IsOpen)
				RemoveMenu(pause);
			else if (currentMenu == mainMenu)
				StartCoroutine(ExitGameAnim());
			else if (currentMenu == score)
				ShowMenu(mainMenu);
			else if (currentMenu == null)
				AddMenu(pause);

			metalMenu_Pause.Play();
		}
	}

	IEnumerator ExitGameAnim()
	{
		// Set first so another Escape press during the 0.3 second wait can't start a second exit.
		exitStarted = true;
		darkBackground.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		Destroy(GooglePlay_Manager.instance);
		Application.LoadLevelAsync("Exit");
	}

	void OnApplicationPause(bool status)
	{
		// A false status means the app is resuming, so a game in progress comes back paused; one
		// already paused stays so.
		if (!status)
			if (inGame && !InPause)
				AddMenu(pause);
	}

	public void ShowMenu(Menu menu)
	{
		if (currentAddedMenu != null)
		{
			currentAddedMenu.IsOpen = false;
			currentAddedMenu = null;
		}
		if (currentMenu != null)
			currentMenu.IsOpen = false;
		currentMenu = menu;

		if (menu != null)
			currentMenu.IsOpen = true;
	}

	public void AddMenu(Menu menu)
	{
		// Adding the overlay already shown closes it instead, so one button can both open and
		// close pause.
		if (menu != currentAddedMenu)
		{
			menu.IsOpen = true;
			currentAddedMenu = menu;

			if (menu == pause)
				GameManager.instance.ResetPreGameTimer();
		}
		else
			RemoveMenu(menu);
	}

	public void RemoveMenu(Menu menu)
	{
		menu.IsOpen = false;
		if (currentAddedMenu == menu)
			currentAddedMenu = null;
		if (currentMenu == menu)
			currentMenu = null;
	}

	public void Reset(float delay)
	{
		// Clearing both slots makes the game count as running before the delayed reset.
		ShowMenu(null);
		StartCoroutine(ResetAnim(delay));
	}

	public void Continue()
	{
		ShowMenu(null);
		GameManager.instance.Continue();
	}

	public void ResetMainMenu(float delay)
	{
		// Unlike Reset, this leaves the menus as they are and resets in demo mode.
		StartCoroutine(ResetAnim(delay, true));
	}

	IEnumerator ResetAnim(float delay, bool demo = false)
	{
		yield return new WaitForSeconds(delay);
		// The tutorial appears at most once, because ShowTutorial clears the flag, and it is
		// skipped while paused.
		if (GameManager.showTutorial && !InPause)
			ShowTutorial();
		GameManager.instance.Reset(demo);
	}

	public void ShowTutorial()
	{
		tutorial.SetActive(true);
		GameManager.inTutorial = true;
		GameManager.showTutorial = false;
	}

	public void OpenSite(string url)
	{
		Application.OpenURL(url);
	}

	public void OpenStore()
	{
		Application.OpenURL(GameManager.GetStoreUrl());
	}
	
	public void Share()
	{
		ShareScreenshot.instance.ShareText();
	}

	public void ShowScore()
	{
		ShowMenu(score);
		metalMenu_Score.Play();
		MusicManager.instance.PlayScoreTheme();
	}

	public void ShowAdHelp()
	{
		ShowMenu(adHelp);
	}

	public void SendEmail()
	{
		Application.OpenURL("mailto:support@priletix.example?subject=XTRIK&body=");
	}
}
