/*
 * Keeps global audio settings as static flags and applies the sound and music pair to an audio
 * mixer by moving to one of four snapshots. The SoundEnabled and MusicEnabled setters call
 * SetSnapshots through the static instance, so Awake must have run first. Update mutes everything
 * while any ad view is visible and restores the chosen snapshot once it closes. HighQuality is
 * stored in PlayerPrefs; the other flags are held only in memory here.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
    public AudioMixerSnapshot normal;
    public AudioMixerSnapshot soundEffectsMuted;
    public AudioMixerSnapshot musicMute;
    public AudioMixerSnapshot allMute;
    public static AudioManager instance;

    /// <summary>
    /// Records that the ad mute is applied, so each transition runs once when an ad opens or closes
    /// rather than every frame.
    /// </summary>
    static bool adsMute;

    private static bool soundEnabled = true;
    public static bool SoundEnabled
    {
        get
        {
            return soundEnabled;
        }
        set
        {
            soundEnabled = value;
            instance.SetSnapshots();
        }
    }

    private static bool musicEnabled = true;
    public static bool MusicEnabled
    {
        get
        {
            return musicEnabled;
        }
        set
        {
            musicEnabled = value;
            instance.SetSnapshots();
        }
    }

    private static bool vibrationEnabled = true;
    public static bool VibrationEnabled
    {
        get
        {
            return vibrationEnabled;
        }
        set
        {
            vibrationEnabled = value;

        }
    }

    private static bool highQuality = true;
    public static bool HighQuality
    {
        get
        {
            return highQuality;
        }
        set
        {
            highQuality = value;
            PlayerPrefs.SetInt("HighQuality", value ? 1 : 0);
        }
    }

    void Awake()
    {
        instance = this;
        highQuality = PlayerPrefs.GetInt("HighQuality", 1) == 1;
    }

    void SetSnapshots()
    {
        float d = 0.2f;
        // The four branches cover every combination of the two flags, so exactly one snapshot is
        // chosen, fading over 0.2 seconds.
        if (soundEnabled && musicEnabled)
        {
            normal.TransitionTo(d);
        }
        else if (!soundEnabled && musicEnabled)
        {
            soundEffectsMuted.TransitionTo(d);
        }
        else if (soundEnabled && !musicEnabled)
        {
            musicMute.TransitionTo(d);
        }
        else if (!soundEnabled && !musicEnabled)
        {
            allMute.TransitionTo(d);
        }
    }

    void Update()
    {
        if (AdvertisingManager.instance.IsShowing() && !adsMute)
        {
            allMute.TransitionTo(0.01f);
            adsMute = true;
        }
        else if (!AdvertisingManager.instance.IsShowing() && adsMute)
        {
            SetSnapshots();
            adsMute = false;
        }
    }
}
