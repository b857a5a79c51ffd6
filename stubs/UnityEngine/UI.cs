// Stand-in for the Unity engine's UI, audio mixer and event system (not the engine's code).
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class CanvasScaler : Behaviour
	{
		public float scaleFactor = 1f;
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerSnapshot : Object
	{
		/// <summary>
		/// Only prints the snapshot name; Unity blends the mixer to it over timeToReach seconds.
		/// </summary>
		public void TransitionTo(float timeToReach)
		{
			Console.WriteLine("[audio] snapshot " + name);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}
