/*
 * Plays the AudioSource's own clip as a one-shot, either at once or after a delay, so repeated
 * calls overlap instead of restarting.
 */
using UnityEngine;
using System.Collections;

public class PlayEffect : MonoBehaviour 
{
	AudioSource audio;

	void Awake()
	{
		audio = GetComponent<AudioSource>();
	}

	public void Play()
	{
		audio.PlayOneShot(audio.clip);
	}

	public void PlayDelayed(float delay)
	{
		StartCoroutine(PlayDelayedAnim(delay));
	}

	IEnumerator PlayDelayedAnim(float delay)
	{
		yield return new WaitForSeconds(delay);
		audio.PlayOneShot(audio.clip);
	}
}
