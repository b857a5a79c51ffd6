/*
 * Binds a settings button to one AudioManager flag, chosen by type. Update polls the flag every
 * frame and shows the on or off sprite on both this Image and the sibling Shadow image, so the
 * icon also follows changes made elsewhere. ChangeStatus inverts the flag through the AudioManager
 * property. For music and sound this also switches mixer snapshots, and for quality it saves the
 * choice.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChangeSprite : MonoBehaviour
{
    public enum Type
    {
        Music,
        Sound,
        Vibration,
        Quality
    }

    public Sprite on;
    public Sprite off;
    UnityEngine.UI.Image spriteRenderer;
    UnityEngine.UI.Image shadowSpriteRenderer;

    public Type type = Type.Music;
    void Awake()
    {
        spriteRenderer = GetComponent<Image>();
        // Requires the parent to have a child named Shadow that carries an Image component.
        shadowSpriteRenderer = transform.parent.FindChild("Shadow").GetComponent<Image>();
    }
    void Update()
    {
        switch (type)
        {
            case Type.Music:
                {
                    spriteRenderer.sprite = AudioManager.MusicEnabled ? on : off;
                    shadowSpriteRenderer.sprite = AudioManager.MusicEnabled ? on : off;
                }
                break;

            case Type.Sound:
                {
                    spriteRenderer.sprite = AudioManager.SoundEnabled ? on : off;
                    shadowSpriteRenderer.sprite = AudioManager.SoundEnabled ? on : off;
                }
                break;

            case Type.Vibration:
                {
                    spriteRenderer.sprite = AudioManager.VibrationEnabled ? on : off;
                    shadowSpriteRenderer.sprite = AudioManager.VibrationEnabled ? on : off;
                }
                break;

            case Type.Quality:
                {
                    spriteRenderer.sprite = AudioManager.HighQuality ? on : off;
                    shadowSpriteRenderer.sprite = AudioManager.HighQuality ? on : off;
                }
                break;
        }
    }
    public void ChangeStatus()
    {
        switch (type)
        {
            case Type.Music:
                {
                    AudioManager.MusicEnabled = !AudioManager.MusicEnabled;
                }
                break;
            case Type.Sound:
                {
                    AudioManager.SoundEnabled = !AudioManager.SoundEnabled;
                }
                break;
            case Type.Vibration:
                {
                    AudioManager.VibrationEnabled = !AudioManager.VibrationEnabled;
                    // Vibrates once, only when vibration is turned on, as feedback that it works.
                    if (AudioManager.VibrationEnabled)
                    {
                        Handheld.Vibrate();
                    }
                }
                break;

            case Type.Quality:
                {
                    AudioManager.HighQuality = !AudioManager.HighQuality;
                }
                break;
        }

    }

}
