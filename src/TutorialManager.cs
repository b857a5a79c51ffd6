/*
 * Moves a tutorial Animator on with a "Next" trigger up to two times. Each step is accepted only
 * once the current animation state has played to its end. The second step clears
 * GameManager.inTutorial and starts the game, and taps are ignored while paused.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    Animator animator;
    int state;

    public PlayEffect swapEffect;

    void Awake()
    {
        animator = GetComponent<Animator>();
        state = 0;

        swapEffect.Play();
    }

    public void ContinueTutorial()
    {
        if (MenuManager.InPause)
        {
            return;
        }


        if (state < 2)
        {
            // normalizedTime reaches 1 when the current state finishes one play-through, so taps
            // during an animation are dropped.
            if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                animator.SetTrigger("Next");
                state++;
                if (state == 2)
                {
                    print("Start Game");
                    GameManager.inTutorial = false;
                    GameManager.instance.StartGame(false);
                }
            }
        }
    }

    public void Disable()
    {
        transform.parent.gameObject.SetActive(false);
        state = 0;
        GameManager.inTutorial = false;
    }
}
