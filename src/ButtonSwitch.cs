/*
 * Turns a screen area into a button that switches the weave node numbered by numButton. Input is
 * read only while interaction is allowed, a game is running and it is not paused. Editor and web
 * builds accept a mouse click inside the box collider or the activator key; other builds accept
 * any touch that begins inside it. Each switch flashes the sprite, plays a sound and starts a game
 * if none is running.
 */
using UnityEngine;

public class ButtonSwitch : MonoBehaviour
{
    new Camera camera;
    public int numButton = 0;
    static Color off = new Color(1, 1, 1, 0);
    static Color on = new Color(1, 1, 1, 0.25f);

    BoxCollider2D box;
    SpriteRenderer render;
    float visibility;

    public PlayEffect playEffect;

    public KeyCode keyActivator;
    void Awake()
    {
        box = GetComponent<BoxCollider2D>();
        render = GetComponent<SpriteRenderer>();
        camera = Camera.main;
        off = new Color(1, 1, 1, 0);
        on = new Color(1, 1, 1, 0.25f);
    }
    void Update()
    {
        if (GameManager.allowInteraction && MenuManager.InGame && !MenuManager.InPause)
        {
            if (Application.isEditor || Application.isWebPlayer)
            {
                if ((Input.GetMouseButtonDown(0) && box.OverlapPoint(camera.ScreenToWorldPoint(Input.mousePosition))) || Input.GetKeyDown(keyActivator))
                {
                    Swap();
                }
            }
            else
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Input.touches[i].phase == TouchPhase.Began)
                    {
                        if (box.OverlapPoint(camera.ScreenToWorldPoint(Input.touches[i].position)))
                        {
                            Swap();
                            // Stops after the first matching touch, so several fingers in one
                            // frame still switch the node only once.
                            break;
                        }
                    }
                }

            }
        }
        // Runs every frame, even without input, so the flash fades; at 60 frames per second about
        // 13% of the remaining visibility is lost each frame.
        visibility = Mathf.Lerp(visibility, 0, Time.deltaTime * 8);
        render.color = Color.Lerp(off, on, visibility);
    }

    private void Swap()
    {
        WeaveManager.instance.SwitchNode(numButton);
        visibility = 1;
        playEffect.Play();

        if (!GameManager.inGame && !GameManager.inTutorial)
        {
            GameManager.instance.StartGame(false);
        }
    }
}
