/*
 * Plays the menu, level and score music, each as an optional one-shot intro followed by a looping
 * clip. Each Play call stops the running transition, fades the volume out, swaps clips and fades
 * back in, while Update sets the volume from the shared fader every frame.
 */
using UnityEngine;
using System.Collections;

public class MusicManager : MonoBehaviour 
{
	public static MusicManager instance;
	public AudioClip mainStart, mainTheme, levelStart, score;
	AudioSource audio;
	enum MusicState { main, game, score };

	Utility.Fader changeSong = new Utility.Fader(0.25f);
	Coroutine actualCoroutine;

	void Awake()
	{
		instance = this;
		audio = GetComponent<AudioSource>();
		mainStart = (AudioClip)Resources.Load("Sounds/Theme_Main");
		mainTheme = (AudioClip)Resources.Load("Sounds/Theme_Level");
		levelStart = (AudioClip)Resources.Load("Sounds/Theme_StartLevel");
		score = (AudioClip)Resources.Load("Sounds/Theme_Score");
	}

	void Start()
	{
		PlayMainTheme();
	}

	void Update()
	{
		// Volume is 1 minus the fader's cosine value, so it falls while the fader goes up and
		// rises again as it goes down.
		audio.volume = 1f - changeSong.GetCosValue();
	}

	public void PlayMainTheme()
	{
		// Stopping the earlier transition keeps two coroutines from swapping clips against each
		// other.
		if (actualCoroutine != null)
			StopCoroutine(actualCoroutine);
		actualCoroutine = StartCoroutine(ChangeSongAsync(mainStart, mainTheme));
	}

	public void PlayLevelTheme()
	{
		if (actualCoroutine != null)
			StopCoroutine(actualCoroutine);
		actualCoroutine = StartCoroutine(ChangeSongAsync(levelStart, mainTheme));
	}

	public void StopMusic()
	{
		audio.Stop();
	}

	public void PlayScoreTheme()
	{
		if (actualCoroutine != null)
			StopCoroutine(actualCoroutine);
		actualCoroutine = StartCoroutine(ChangeSongAsync(null, score));
	}

	IEnumerator ChangeSongAsync(AudioClip clip, AudioClip loopClip)
	{
		// A fresh fader with the same duration makes a half-finished fade restart from the
		// beginning.
		changeSong = new Utility.Fader(changeSong.Duration);
		changeSong.StartFadeUp();
		yield return new WaitForSeconds(changeSong.Duration);
		changeSong.StartFadeDown();

		// With no intro, as for the score theme, the loop starts right after the fade-out.
		if (clip != null)
		{
			audio.loop = false;
			audio.Stop();
			audio.clip = clip;
			audio.Play();

			yield return new WaitForSeconds(clip.length);
		}
		audio.loop = true;
		audio.Stop();
		audio.clip = loopClip;
		audio.Play();
	}
}
