// Stand-in for the Unity engine (not the engine's code): time, input, screen, camera, storage,
// assets, the app, the network, pictures, sound and the other components the scripts use. Effects
// that a person would see or hear are written as one line each to standard output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using StbImageWriteSharp;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return 1f / 60f; } }
		public static float timeScale = 1f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape, L, P }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// This frame's touches, key and mouse, set by the host before each frame.
	/// </summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static KeyCode keyDown;
		public static Vector3 mousePosition;
		public static bool mouseHeld, mouseDown;

		public static int touchCount { get { return touches.Length; } }

		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == keyDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	}

	public static class Screen
	{
		public static int width = 1080, height = 1920;
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Shader replacementShader;

		/// <summary>
		/// The first enabled camera on an active object.
		/// </summary>
		public static Camera main
		{
			get
			{
				Camera[] cameras = FindObjectsOfType<Camera>();
				return cameras.Length > 0 ? cameras[0] : null;
			}
		}

		/// <summary>
		/// Orthographic: the screen's height spans twice orthographicSize around the camera's position.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			float unitsPerPixel = 2f * orthographicSize / Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (point.x - Screen.width * 0.5f) * unitsPerPixel, centre.y + (point.y - Screen.height * 0.5f) * unitsPerPixel, point.z);
		}

		public void SetReplacementShader(Shader shader, string replacementTag)
		{
			replacementShader = shader;
			Console.WriteLine("[camera] " + name + " draws with " + shader.name);
		}
	}

	public class BoxCollider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);

		public bool OverlapPoint(Vector2 point)
		{
			Vector3 centre = transform.position;
			return Math.Abs(point.x - centre.x) <= size.x * 0.5f && Math.Abs(point.y - centre.y) <= size.y * 0.5f;
		}
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
		public int sortingOrder;
		public Sprite sprite;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	public class GUITexture : Behaviour
	{
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;

		public void Play()
		{
			Console.WriteLine("[audio] play " + (clip ? clip.name : "nothing") + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
		}

		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("[audio] play " + clip.name);
		}
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
	}

	/// <summary>
	/// Each state lasts 1 s; a trigger moves to the next state, and enabling starts again from the
	/// first. What the controller's last state does is set by the scene: reaching state lastState
	/// deactivates the object hides.
	/// </summary>
	public class Animator : Behaviour
	{
		public int lastState;
		public GameObject hides;
		float stateStart;
		int state;

		void OnEnable()
		{
			stateStart = Time.time;
			state = 0;
		}

		public void SetTrigger(string name)
		{
			stateStart = Time.time;
			if (++state == lastState)
				hides.SetActive(false);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { normalizedTime = Time.time - stateStart };
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			Console.WriteLine("[vibrate]");
		}
	}

	public static class QualitySettings
	{
		public static void SetQualityLevel(int index)
		{
			Console.WriteLine("[quality] level " + index);
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	/// <summary>
	/// Stands in for the player on a phone: not the editor, not a web player.
	/// </summary>
	public static class Application
	{
		/// <summary>
		/// The data folder, chosen by the host.
		/// </summary>
		public static string persistentDataPath = ".";

		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return false; } }

		public static void OpenURL(string url)
		{
			Console.WriteLine("[url] " + url);
		}

		/// <summary>
		/// Destroys the current scene's objects and builds the named one at the end of this frame.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			return Player.LoadLevelAsync(name);
		}

		public static void Quit()
		{
			Player.RequestQuit();
		}
	}

	/// <summary>
	/// Kept in one file under the data folder: read at first use, written by Save and at quit.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return prefs;
			}
		}

		static string Get(string key, string type)
		{
			string value;
			return Prefs.TryGetValue(key, out value) && value.StartsWith(type) ? value.Substring(type.Length) : null;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value = Get(key, "int:");
			return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			string value = Get(key, "float:");
			return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Get(key, "string:") ?? defaultValue;
		}

		public static void SetInt(string key, int value) { Prefs[key] = "int:" + value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Prefs[key] = "float:" + value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Prefs[key] = "string:" + value; }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}

		internal static void Unload()
		{
			prefs = null;
		}
	}

	/// <summary>
	/// Assets by path, a table that the host fills.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>
		/// Host side: makes the object an asset under the path; a GameObject leaves the scene.
		/// </summary>
		public static void Add(string path, Object asset)
		{
			if (asset is GameObject)
				Player.Unregister((GameObject)asset);
			assets[path] = asset;
		}

		public static Object Load(string path)
		{
			Object asset;
			assets.TryGetValue(path, out asset);
			return asset;
		}

		/// <summary>
		/// The scene's objects and components of type T, active or not.
		/// </summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			return Player.Objects().Concat<Object>(Player.Components()).OfType<T>().ToArray();
		}
	}

	/// <summary>
	/// A real HTTP GET through HttpClient, which follows the http_proxy setting. The answer is
	/// waited for when isDone is first asked, so a request ends within a frame.
	/// </summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task request;
		string body, failure;

		public WWW(string url)
		{
			request = Fetch(url);
		}

		async Task Fetch(string url)
		{
			try
			{
				HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false);
				body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
				if (!response.IsSuccessStatusCode)
					failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}

		public bool isDone { get { return request.Wait(TimeSpan.FromSeconds(30)); } }
		public string error { get { return isDone ? failure : null; } }
		public string text { get { return isDone ? body : null; } }
	}

	public enum TextureFormat { RGB24 }

	/// <summary>
	/// RGB pixels. ReadPixels copies from the screen, which is blank here since nothing renders.
	/// </summary>
	public class Texture2D : Object
	{
		readonly int width, height;
		readonly byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
				Array.Clear(pixels, (y * width + destX) * 3, Math.Min(width - destX, (int)source.width) * 3);
		}

		public void Apply()
		{
		}

		public byte[] EncodeToJPG()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new ImageWriter().WriteJpg(pixels, width, height, ColorComponents.RedGreenBlue, stream, 75);
				return stream.ToArray();
			}
		}
	}
}
