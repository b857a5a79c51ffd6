// The game scene and the Exit scene, built as the Unity editor's scene files would hold them: the
// objects that the scripts look up, with unique names, and their inspector values. Art is blank
// placeholder sprites and silent clips with a length.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Each scene is stored as a builder keyed by its name. The builders create objects in an order
/// that the scripts' Awake and Start calls depend on.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Sizes both the themes array and the Themes menu, which gets one card per theme plus Random,
	/// 29 cards in all.
	/// </summary>
	public const int ThemeCount = 28;

	/// <summary>
	/// Registers the scenes and the Resources table with the player.
	/// </summary>
	public static void Register()
	{
		// The builder is stored, not run, so the Game objects and the Resources entries are made
		// only when the player loads that scene.
		Player.scenes["Game"] = BuildGame;
		Player.scenes["Exit"] = () => new GameObject("Exit").AddComponent<Exit>();
	}

	/// <summary>
	/// UI objects get a RectTransform before parenting; the best and last lines later read it back
	/// to set their anchored position. A null parent leaves the object at the scene's root.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool ui = false)
	{
		GameObject go = new GameObject(name);
		if (ui)
			go.AddComponent<RectTransform>();
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static Text Label(string name, GameObject parent, string text)
	{
		Text label = Make(name, parent, true).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Clips carry only a name and a length; effects last 0.3 s and the songs 2 s.
	/// </summary>
	static AudioClip Clip(string name, float length)
	{
		return new AudioClip { name = name, length = length };
	}

	/// <summary>
	/// Each sound effect is its own object with an AudioSource, and the returned PlayEffect is the
	/// reference the other components hold.
	/// </summary>
	static PlayEffect Effect(string name)
	{
		GameObject go = Make(name);
		go.AddComponent<AudioSource>().clip = Clip(name, 0.3f);
		return go.AddComponent<PlayEffect>();
	}

	/// <summary>
	/// A sprite object with a child sprite named Shadow, registered in Resources rather than left
	/// for scripts to find by name.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject go = Make(name);
		go.AddComponent<SpriteRenderer>();
		Make("Shadow", go).AddComponent<SpriteRenderer>();
		return go;
	}

	/// <summary>
	/// Maps a hue in turns to a full colour: h is scaled to 0..6 and each channel is a clamped
	/// triangle. For h = 0.2, h becomes 1.2, giving red 0.8, green 1 and blue 0.
	/// </summary>
	static Color Hue(float h)
	{
		h = (h % 1f) * 6f;
		return new Color(Mathf.Clamp01(System.Math.Abs(h - 3f) - 1f), Mathf.Clamp01(2f - System.Math.Abs(h - 2f)), Mathf.Clamp01(2f - System.Math.Abs(h - 4f)));
	}

	static void BuildGame()
	{
		Resources.Add("Prefabs/Sphere", Prefab("Sphere"));
		Resources.Add("Prefabs/Segment", Prefab("Segment"));
		foreach (string song in new[] { "Theme_Main", "Theme_Level", "Theme_StartLevel", "Theme_Score" })
			Resources.Add("Sounds/" + song, Clip(song, 2f));

		// The view spans y -4 to 16 around the weave's rows; gaps sit at x -3, -1, 1 and 3.
		GameObject mainCamera = Make("MainCamera");
		mainCamera.transform.position = new Vector3(0, 6, -10);
		mainCamera.AddComponent<Camera>().orthographicSize = 10f;
		// The shadow camera copies the main camera's position and size, so both frame the same
		// area.
		GameObject shadowCamera = Make("ShadowCamera");
		shadowCamera.transform.position = new Vector3(0, 6, -10);
		shadowCamera.AddComponent<Camera>().orthographicSize = 10f;
		shadowCamera.AddComponent<ShadowCamera>();
		shadowCamera.AddComponent<ReplaceShader>();

		// CheckVersion comes before UpdateManager, whose Start reads what CheckVersion's Start loads.
		Make("CheckVersion").AddComponent<CheckVersion>();
		Make("GameManager").AddComponent<GameManager>().enableRewardedVideo = true;
		Make("ProfileManager").AddComponent<ProfileManager>();
		Make("UnityAnalyticsIntegration").AddComponent<UnityAnalyticsIntegration>();
		Make("GooglePlay_Manager").AddComponent<GooglePlay_Manager>();
		Make("TouchMouse").AddComponent<TouchMouse>();
		Make("AdvertisingManager").AddComponent<AdvertisingManager>().ding = Effect("Ding");
		Make("CashManager").AddComponent<CashManager>().tick = Effect("Tick");

		AudioManager audioManager = Make("AudioManager").AddComponent<AudioManager>();
		audioManager.normal = new AudioMixerSnapshot { name = "normal" };
		audioManager.soundEffectsMuted = new AudioMixerSnapshot { name = "soundEffectsMuted" };
		audioManager.musicMute = new AudioMixerSnapshot { name = "musicMute" };
		audioManager.allMute = new AudioMixerSnapshot { name = "allMute" };
		GameObject music = Make("MusicManager");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicManager>();

		DifficultManager difficult = Make("DifficultManager").AddComponent<DifficultManager>();
		difficult.minVelocity = 0.6f;
		difficult.maxVelocity = 4f;
		difficult.difficult = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

		GameObject share = Make("ShareScreenshot");
		share.AddComponent<ShareScreenshot>();
		// The GUITexture starts disabled.
		share.AddComponent<GUITexture>().enabled = false;

		WeaveManager.Theme[] themes = new WeaveManager.Theme[ThemeCount];
		for (int t = 0; t < ThemeCount; t++)
		{
			// Theme 0 is BASIC and the rest are THEME 1 to THEME 27. Each theme gets five hues a
			// fifth of a turn apart, shifted 0.037 turn per theme, so theme 1 starts at hue 0.037
			// and theme 27 at 0.999.
			themes[t] = new WeaveManager.Theme { name = t == 0 ? "BASIC" : "THEME " + t };
			for (int k = 0; k < 5; k++)
				themes[t].colors[k] = Hue(k / 5f + t * 0.037f);
		}
		GameObject weave = Make("Weave");
		weave.AddComponent<Mover>();
		weave.AddComponent<WeaveManager>().themes = themes;

		EndAnimation end = Make("EndAnimation").AddComponent<EndAnimation>();
		end.anim = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		end.weave = weave.transform;
		// The pins sit at x 2p - 5, that is -3, -1, 1 and 3, the same columns as the gaps.
		for (int p = 1; p <= 4; p++)
			Make("Pin_" + p, end.gameObject).transform.position = new Vector3(2 * p - 5, 0, 0);

		// All four gap buttons share this one Swap effect.
		PlayEffect swap = Effect("Swap");
		for (int j = 0; j < 4; j++)
		{
			GameObject gap = Make("Gap_" + j);
			gap.transform.position = new Vector3(2 * j - 3, 6, 0);
			// The 2 by 20 collider centred at y 6 covers y -4 to 16, the whole view, so a tap
			// anywhere in column j hits button j.
			gap.AddComponent<BoxCollider2D>().size = new Vector2(2, 20);
			gap.AddComponent<SpriteRenderer>();
			ButtonSwitch button = gap.AddComponent<ButtonSwitch>();
			button.numButton = j;
			button.playEffect = swap;
		}

		GameObject canvas = Make("Canvas", null, true);
		canvas.AddComponent<CanvasScaler>();
		canvas.AddComponent<ScreenResizer>();
		// The lines start at the game-over height: 4.7 units under the view's centre, 25 UI units a unit.
		foreach (bool last in new[] { false, true })
		{
			GameObject line = Make(last ? "LastLine" : "BestLine", canvas, true);
			// 4.7 units at 25 UI units a unit is 117.5, rounded to 118.
			line.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -118);
			line.AddComponent<BestLine>().last = last;
		}
		Label("CashVisualizer", canvas, "0").gameObject.AddComponent<CashVisualizer>();
		Label("CashAdder", canvas, "").gameObject.AddComponent<CashAdder>();

		MenuManager menus = Make("MenuManager", canvas, true).AddComponent<MenuManager>();
		menus.metalMenu_Score = Effect("MetalScore");
		menus.metalMenu_Pause = Effect("MetalPause");
		GameObject[] menu = new GameObject[8];
		// The order of these names fixes the indices used below. MainMenu, Settings, Score,
		// Credits, Themes and AdHelp (0, 1, 2, 3, 6, 7) get their children by index, so reordering
		// the names moves those children.
		string[] menuNames = { "MainMenu", "Settings", "Score", "Credits", "Pause", "Rate", "Themes", "AdHelp" };
		for (int m = 0; m < menu.Length; m++)
		{
			menu[m] = Make(menuNames[m], menus.gameObject, true);
			// Menu's Awake fetches the CanvasGroup and sets its alpha to 0, so the group goes on
			// first and every menu starts hidden.
			menu[m].AddComponent<CanvasGroup>();
			menu[m].AddComponent<Menu>();
		}
		// The dark background is created inactive.
		Make("DarkBackground", menus.gameObject, true).AddComponent<Image>().gameObject.SetActive(false);
		GameObject tutorial = Make("TutorialManager", Make("Tutorial", menus.gameObject, true), true);
		// The controller's third state, reached by the second Next, hides the tutorial.
		Animator animator = tutorial.AddComponent<Animator>();
		animator.lastState = 2;
		animator.hides = tutorial.transform.parent.gameObject;
		tutorial.AddComponent<TutorialManager>().swapEffect = Effect("TutorialSwap");
		Label("TutorialText", tutorial, "Tap between two strands to swap them");

		GameObject badge = Make("NewThemeCounter", menu[0], true);
		badge.AddComponent<CanvasGroup>();
		Label("Count", badge, "");
		badge.AddComponent<NewThemeCounter>();

		foreach (ChangeSprite.Type type in new[] { ChangeSprite.Type.Music, ChangeSprite.Type.Sound, ChangeSprite.Type.Vibration, ChangeSprite.Type.Quality })
		{
			// A toggle such as MusicToggle holds an icon named for the type alone, such as Music.
			// Host.Show lists that icon with its sprite, on or off.
			GameObject toggle = Make(type + "Toggle", menu[1], true);
			GameObject icon = Make(type.ToString(), toggle, true);
			icon.AddComponent<Image>();
			ChangeSprite changeSprite = icon.AddComponent<ChangeSprite>();
			changeSprite.type = type;
			changeSprite.on = new Sprite { name = "on" };
			changeSprite.off = new Sprite { name = "off" };
			Make("Shadow", toggle, true).AddComponent<Image>();
		}

		GameObject watch = Make("WatchVideo", menu[2], true);
		watch.AddComponent<CanvasGroup>();
		RewardManager reward = watch.AddComponent<RewardManager>();
		// The RewardManager controls the Button on its own object, and the video offer is allowed
		// twice.
		reward.controlledButton = watch.AddComponent<Button>();
		reward.allowedTimes = 2;
		Label("WatchVideoText", watch, "Watch a video: +500");

		Label("Version", menu[3], "Version 20").gameObject.AddComponent<Version>().version = "20";
		Label("AdHelpText", menu[7], "Watch a video to continue?");

		// 28 cards 100 UI units apart, then Random. The cards are made before ThemesManager, so their
		// Start marks the unlocked themes before its Start restores the saved choice.
		GameObject list = Make("ThemesList", menu[6], true);
		Scroll scroll = list.AddComponent<Scroll>();
		// Equals the last card's depth: Random, at index 28, sits at -100 × 28 = -2800.
		scroll.maxSlide = 2800f;
		scroll.getInCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		GameObject[] cards = new GameObject[ThemeCount + 1];
		PlayEffect denied = Effect("Denied"), unlocked = Effect("Unlock"), click = Effect("Click");
		for (int i = 0; i <= ThemeCount; i++)
		{
			// Index 28 becomes Random with theme number -1; every other card takes its index as
			// its name and theme number.
			int t = i < ThemeCount ? i : -1;
			GameObject card = cards[i] = Make(t < 0 ? "Random" : t.ToString(), list, true);
			card.transform.localPosition = new Vector3(0, -100 * i, 0);
			if (t >= 0)
			{
				// Only theme cards get the Locked cover with a Price label, a name label and the
				// swatches c_0 to c_4.
				GameObject locked = Make("Locked", card, true);
				locked.AddComponent<CanvasGroup>();
				// Host.Show names this label by its two ancestors, so theme 5's price prints as
				// 5/Locked/Price.
				Label("Price", locked, "");
				Label("ThemeName", card, "");
				for (int k = 0; k < 5; k++)
					Make("c_" + k, card, true).AddComponent<Image>();
			}
			// Only the selected card's mark is opaque.
			Make("Unlocked", card, true).AddComponent<Image>().color = Utility.whiteTransp;
			Theme theme = card.AddComponent<Theme>();
			theme.themeNum = t;
			theme.denied = denied;
			theme.unlockedEffect = unlocked;
			theme.buttonClick = click;
		}
		GameObject manager = Make("ThemesManager", list, true);
		manager.AddComponent<ThemesManager>();
		// The cards are built under ThemesList and only then moved under ThemesManager. This keeps
		// them created before the manager, as the comment above needs, while ending up as its
		// children.
		foreach (GameObject card in cards)
			card.transform.parent = manager.transform;

		GameObject update = Make("UpdateManager", canvas, true);
		update.AddComponent<UpdateManager>();
		GameObject prompt = Make("UpdatePrompt", update, true);
		Label("UpdateText", prompt, "A new version is out");
		// The prompt starts inactive, but Host's Find still reaches it by name.
		prompt.SetActive(false);

		GameObject debug = Make("DebugManager", canvas, true);
		Label("DebugText", debug, "");
		// The DebugText and Fps labels are made before their components are added, so each child
		// already exists when its component is created.
		debug.AddComponent<DebugManager>();
		GameObject framerate = Make("ShowFramerate", canvas, true);
		framerate.AddComponent<Image>();
		Label("Fps", framerate, "");
		framerate.AddComponent<ShowFramerate>();
	}
}
