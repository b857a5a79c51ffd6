using UnityEngine;

/// <summary>
/// Helpers shared by the scripts: a fader over game time, colours and a search of a transform's
/// descendants.
/// </summary>
public static class Utility
{
	public static Color white = new Color(1f, 1f, 1f, 1f);
	public static Color whiteTransp = new Color(1f, 1f, 1f, 0f);

	/// <summary>
	/// Parses "rrggbb" into an opaque colour.
	/// </summary>
	public static Color HexToColor(string hex)
	{
		int rgb = System.Convert.ToInt32(hex, 16);
		return new Color(((rgb >> 16) & 255) / 255f, ((rgb >> 8) & 255) / 255f, (rgb & 255) / 255f, 1f);
	}

	/// <summary>
	/// The first descendant with this name at any depth, or null.
	/// </summary>
	public static Transform RecursiveSearch(this Transform parent, string name)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			Transform found = child.name == name ? child : RecursiveSearch(child, name);
			if (found != null)
				return found;
		}
		return null;
	}

	/// <summary>
	/// A value that runs from 0 to 1 (up) or from 1 to 0 (down) over Duration seconds of game time.
	/// A fader never started reads 0; a finished fade up reads exactly 1, a finished fade down 0.
	/// </summary>
	public class Fader
	{
		float duration, startTime, speed = 1f;
		bool started, up;

		public Fader(float duration)
		{
			this.duration = duration;
		}

		public float Duration { get { return duration; } }

		float Progress { get { return Mathf.Clamp01((Time.time - startTime) * speed / duration); } }

		public bool IsFading { get { return started && Progress < 1f; } }

		/// <summary>
		/// Back to 0, not fading.
		/// </summary>
		public void Reset()
		{
			started = false;
		}

		public void StartFade()
		{
			StartFadeUp();
		}

		/// <summary>
		/// speed runs the fade that many times faster than Duration.
		/// </summary>
		public void StartFadeUp(float speed = 1f)
		{
			Begin(true, speed);
		}

		public void StartFadeDown()
		{
			Begin(false, 1f);
		}

		void Begin(bool up, float speed)
		{
			this.up = up;
			this.speed = speed;
			startTime = Time.time;
			started = true;
		}

		/// <summary>
		/// Linear in time.
		/// </summary>
		public float GetValue()
		{
			if (!started)
				return 0f;
			return up ? Progress : 1f - Progress;
		}

		/// <summary>
		/// Eases out: fast at first, slow at the end.
		/// </summary>
		public float GetFastSlowValue()
		{
			float value = GetValue();
			return 1f - (1f - value) * (1f - value);
		}

		/// <summary>
		/// 0 to 1 along half a cosine, slow at both ends.
		/// </summary>
		public float GetCosValue()
		{
			return (1f - Mathf.Cos(GetValue() * Mathf.PI)) * 0.5f;
		}

		/// <summary>
		/// 0 to 1 and back to 0 along half a sine.
		/// </summary>
		public float GetSinValue()
		{
			return Mathf.Sin(GetValue() * Mathf.PI);
		}
	}
}
