// The host: does what the Unity player and the phone do for the game's scripts. It builds the
// scene, runs frames of 1/60 s and turns typed lines into touches, keys and button clicks.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
	static readonly CultureInfo invariant = CultureInfo.InvariantCulture;

	public static void Main(string[] args)
	{
		Launch(args.Length > 0 ? args[0] : "data");
		string line;
		while (!Player.hasQuit && (line = Console.ReadLine()) != null)
			Run(line);
		// The end of input quits the app as the phone would.
		if (!Player.hasQuit)
			Player.Quit();
	}

	/// <summary>
	/// Starts the app on the data folder: PlayerPrefs, the shared screenshot and cloud saves live there.
	/// </summary>
	public static void Launch(string dataFolder)
	{
		Application.persistentDataPath = Path.GetFullPath(dataFolder);
		Scene.Register();
		Player.LoadScene("Game");
	}

	static void Frames(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds * 60f) && !Player.hasQuit; i++)
			Player.Frame();
	}

	static void Touch(TouchPhase phase, float x, float y)
	{
		Input.touches = new[] { new UnityEngine.Touch { phase = phase, position = new Vector2(x, y) } };
		Player.Frame();
		Input.touches = new UnityEngine.Touch[0];
	}

	static float Number(string text)
	{
		return float.Parse(text, invariant);
	}

	/// <summary>
	/// Carries out one command line; see the README for the commands.
	/// </summary>
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return;
		switch (words[0])
		{
			case "wait":
				Frames(Number(words[1]));
				break;
			case "touch":
				Touch(TouchPhase.Began, Number(words[1]), Number(words[2]));
				Touch(TouchPhase.Ended, Number(words[1]), Number(words[2]));
				break;
			case "drag":
				int steps = Math.Max(1, (int)Math.Round(Number(words[5]) * 60f));
				float x = Number(words[1]), y = Number(words[2]), dx = Number(words[3]), dy = Number(words[4]);
				Touch(TouchPhase.Began, x, y);
				for (int i = 1; i <= steps; i++)
					Touch(TouchPhase.Moved, x + dx * i / steps, y + dy * i / steps);
				Touch(TouchPhase.Ended, x + dx, y + dy);
				break;
			case "key":
				Input.keyDown = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
				Player.Frame();
				Input.keyDown = KeyCode.None;
				break;
			case "press":
				Press(words[1]);
				break;
			case "closead":
				Chartboost.CloseAd();
				break;
			case "pause":
			case "resume":
				Player.Pause(words[0] == "pause");
				break;
			case "show":
				Console.Write(Show());
				break;
			case "quit":
				Player.Quit();
				break;
			default:
				Click(words);
				break;
		}
	}

	/// <summary>
	/// Pointer down on the object's UI handlers, a frame, pointer up, a frame.
	/// </summary>
	static void Press(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			Console.WriteLine("[host] no object " + name);
			return;
		}
		IPointerDownHandler down = target.GetComponent<IPointerDownHandler>();
		if (down != null)
			down.OnPointerDown(new PointerEventData());
		Player.Frame();
		IPointerUpHandler up = target.GetComponent<IPointerUpHandler>();
		if (up != null)
			up.OnPointerUp(new PointerEventData());
		Player.Frame();
	}

	/// <summary>
	/// OBJECT.MEMBER ARGS: calls a public method of a component on the object, as a button's action
	/// does, or sets a public field, as the inspector does.
	/// </summary>
	static void Click(string[] words)
	{
		int dot = words[0].LastIndexOf('.');
		GameObject target = dot > 0 ? Find(words[0].Substring(0, dot)) : null;
		if (target == null)
		{
			Console.WriteLine("[host] unknown command " + words[0]);
			return;
		}
		string member = words[0].Substring(dot + 1);
		string[] args = words.Skip(1).ToArray();
		BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
		foreach (Component c in target.GetComponents<Component>())
		{
			FieldInfo field = c.GetType().GetField(member, flags);
			if (field != null && args.Length == 1)
			{
				field.SetValue(c, Convert(args[0], field.FieldType));
				return;
			}
			foreach (MethodInfo method in c.GetType().GetMethods(flags).Where(m => m.Name == member))
			{
				ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length == 1 && parameters[0].ParameterType == typeof(string))
				{
					method.Invoke(c, new object[] { string.Join(" ", args) });
					return;
				}
				if (parameters.Length == args.Length)
				{
					method.Invoke(c, parameters.Select((p, i) => Convert(args[i], p.ParameterType)).ToArray());
					return;
				}
			}
		}
		Console.WriteLine("[host] no member " + words[0]);
	}

	/// <summary>
	/// The scene object with this name, active or not, as a button's reference to its target is.
	/// </summary>
	static GameObject Find(string name)
	{
		return Resources.FindObjectsOfTypeAll<GameObject>().FirstOrDefault(go => go.name == name);
	}

	static object Convert(string text, Type type)
	{
		if (typeof(Component).IsAssignableFrom(type))
			return typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type).Invoke(Find(text), null);
		if (type.IsEnum)
			return Enum.Parse(type, text);
		return System.Convert.ChangeType(text, type, invariant);
	}

	static bool Visible(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			CanvasGroup group = t.GetComponent<CanvasGroup>();
			if (group != null && group.alpha <= 0f)
				return false;
		}
		return true;
	}

	/// <summary>
	/// The object's name under its parent's, and its grandparent's where it has one.
	/// </summary>
	static string PathOf(Transform t)
	{
		Transform grandparent = t.parent.parent;
		return (grandparent != null ? grandparent.name + "/" : "") + t.parent.name + "/" + t.name;
	}

	/// <summary>
	/// The screen: open menus, every visible Text (5% opaque or more) with its value, the settings icons, and the board's
	/// rows from the bottom up, each strand's colour number with its bend (/ right, \ left, | straight).
	/// </summary>
	public static string Show()
	{
		StringBuilder screen = new StringBuilder();
		screen.AppendLine("menus: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType<Menu>().Where(m => m.IsOpen).Select(m => m.name)));
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
			if (text.text != string.Empty && text.color.a >= 0.05f && Visible(text.transform))
				screen.AppendLine("text " + PathOf(text.transform) + ": " + text.text.Replace("\n", " | "));
		foreach (ChangeSprite icon in UnityEngine.Object.FindObjectsOfType<ChangeSprite>())
			if (Visible(icon.transform))
				screen.AppendLine("icon " + icon.name + ": " + icon.GetComponent<Image>().sprite.name);
		if (WeaveManager.instance)
		{
			screen.AppendLine("board:");
			IList rows = (IList)typeof(WeaveManager).GetField("sequence", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(WeaveManager.instance);
			foreach (WeaveManager.Node[] row in rows)
				screen.AppendLine(string.Format(invariant, "  y {0,6:0.00}: ", row[0].sphereInstance.position.y)
					+ string.Join(" ", row.Select(n => n.color + (!n.bended ? "|" : n.segmentInstance.rotation.z < 0 ? "/" : "\\"))));
		}
		return screen.ToString();
	}
}
