/*
 * Animates the pins. ShakeAnimation moves every child of weave under the chosen pin and restarts
 * the fader so Update swells the pins. After the fader's duration it resets that pin's scale and
 * returns the children to weave. The four pins are found by name in Awake.
 */
using UnityEngine;
using System.Collections;
using static Utility;

public class EndAnimation : MonoBehaviour
{
    public static EndAnimation instance;
    public AnimationCurve anim;
    public Transform[] pin;
    public Transform weave;
    Transform transform;
    Fader endAnimationFader = new Fader(0.4f);
	// Use this for initialization
	void Awake ()
    {
        instance = this;
        transform = GetComponent<Transform>();

        pin = new Transform[4];
        pin[0] = transform.RecursiveSearch("Pin_1");
        pin[1] = transform.RecursiveSearch("Pin_2");
        pin[2] = transform.RecursiveSearch("Pin_3");
        pin[3] = transform.RecursiveSearch("Pin_4");

	}

    void Start()
    {
        instance = this;
    }
	// Update is called once per frame
	void Update ()
    {
        // Scale is one plus half the curve value, so a curve value of 1 gives a scale of 1.5.
        pin[0].localScale = pin[1].localScale = pin[2].localScale = pin[3].localScale = Vector3.one * anim.Evaluate(endAnimationFader.GetValue()) * 0.5f + Vector3.one;
	}

    public void StartShake(int pinNum)
    {
        StartCoroutine(ShakeAnimation(pinNum));
        
    }

    IEnumerator ShakeAnimation(int pinNum)
    {
        int childCount = weave.childCount;
        for(int i = 0; i < childCount; i++)
        {
            // Always takes child 0, because reparenting removes it and shifts the rest; the count
            // is read before the loop.
            weave.GetChild(0).parent = pin[pinNum];
        }
        // A new Fader with the same duration restarts the fade from the beginning.
        endAnimationFader = new Fader(endAnimationFader.Duration);
        endAnimationFader.StartFadeUp(1);
        yield return new WaitForSeconds(endAnimationFader.Duration + 0.1f);

        pin[pinNum].localScale = Vector3.one;
        childCount = pin[pinNum].childCount;
        for (int i = 0; i < childCount; i++)
        {
            pin[pinNum].GetChild(0).parent = weave;
        }
        

    }
    
}
