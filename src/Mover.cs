/*
 * Scrolls this object down from its start position by the distance in offset. The statics let
 * other code stop, restart or reset the scroll without a reference. While active in a running,
 * unpaused game, offset grows with the difficulty velocity after a ramp-in; outside that, in demo
 * mode, it grows by 4 per second. When inactive, Continue blends offset to a given value and
 * reactivates after one second.
 */
using UnityEngine;
using System.Collections;

public class Mover : MonoBehaviour 
{
	public static Mover instance;
	public static Transform transform;
	static bool activated = false;
	static Vector3 startPosition;

	/// <summary>
	/// startSlower falls from 1 to 0 at slowerSpeed per second, and speed is scaled by 1 -
	/// startSlower, so at 1.5 full speed comes after about 0.67 seconds.
	/// </summary>
	static float startSlower = 1f;
	static float slowerSpeed = 1.5f;
	public static float offset = 0f;
	float startOffset, endOffset;
	Utility.Fader setOffset = new Utility.Fader(1);

	void Awake()
	{
		instance = this;
		transform = GetComponent<Transform>();
		startPosition = transform.position;
		Reset();
	}

	public void Continue(float offsetValue)
	{
		StartCoroutine(ContinueAnimation(offsetValue));
	}

	IEnumerator ContinueAnimation(float offsetValue)
	{
		startOffset = offset;
		endOffset = offsetValue;
		startSlower = 1f;
		// After a continue the ramp is slower: at 0.75 per second it takes about 1.33 seconds to
		// reach full speed.
		slowerSpeed = 0.75f;

		setOffset.Reset();
		setOffset.StartFadeUp();
		yield return new WaitForSeconds(1.0f);
		activated = true;
	}

	public static void Reset()
	{
		// A continue still rolling back is called off with its blend.
		instance.StopAllCoroutines();
		instance.setOffset.Reset();
		transform.position = startPosition;
		activated = false;
		offset = 0f;
		startSlower = 1f;
		slowerSpeed = 1.5f;
	}

	void Update()
	{
		if (activated)
		{
			if (!MenuManager.InPause && MenuManager.InGame)
			{
				if (startSlower > 0f)
					startSlower = Mathf.Clamp01(startSlower - Time.deltaTime * slowerSpeed);
				offset += Time.deltaTime * DifficultManager.instance.GetVelocity() * (1 - startSlower);
			}
			else if (GameManager.demoMode)
				offset += Time.deltaTime * 4f;
		}
		else if (setOffset.IsFading)
			offset = Mathf.Lerp(startOffset, endOffset, setOffset.GetFastSlowValue());

		// A growing offset moves the object down along world Y from where it stood in Awake.
		transform.position = startPosition - Vector3.up * offset;
	}

	public static bool IsMoving()
	{
		return activated;
	}
	public static void Stop()
	{
		instance.StopAllCoroutines();
		activated = false;
	}
	public static void Play()
	{
		activated = true;
	}
}
