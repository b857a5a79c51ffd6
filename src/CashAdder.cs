/*
 * Shows a floating label for the last cash change reported by CashManager. When CashManager raises
 * the static startAnimation flag and the change passes this label's Values filter, the fader
 * restarts. While the fade runs, the label slides ten units up or down, uses the gain color or the
 * loss color, and takes its alpha from the fader's sine value. The flag is cleared in LateUpdate,
 * after every label's Update has seen it that frame.
 */
using UnityEngine;
using UnityEngine.UI;
using static Utility;

public class CashAdder : MonoBehaviour
{
    public enum Values
    {
        onlyPositive,
        onlyNegative,
        both
    }
    RectTransform rectTransform;
    Text label;
    /// <summary>
    /// Set by CashManager whenever cash changes; it is cleared only by a label that started its
    /// animation.
    /// </summary>
    public static bool startAnimation;

    Vector3 startPosition;
    Color startColor, traspColor;

    Fader animFader = new Fader(2.5f);

    public Values values = Values.both;
    public enum Directions
    {
        up,
        down
    }
    public Directions direction = Directions.up;

    Color usedColor;

    bool resetStart;

    Color red = Utility.HexToColor("da8080");
    Color green = Utility.HexToColor("ffcc31");
    
	void Awake ()
	{
        label = GetComponent<Text>();
        rectTransform = GetComponent<RectTransform>();
        startPosition = rectTransform.localPosition;
        startColor = traspColor = label.color;
        traspColor.a = 0;
	}
	void Start () 
	{
        label.text = (CashManager.addedCash > 0 ? "+" : string.Empty) + CashManager.addedCash.ToString();
        label.color = traspColor;
	}

    bool Check()
    {
        // For example, a change of -300 passes for onlyNegative and both but fails for
        // onlyPositive; a change of zero never passes.
        if (CashManager.addedCash > 0 && values == Values.onlyPositive)
        {
            return true;
        }
        else if (CashManager.addedCash < 0 && values == Values.onlyNegative)
        {
            return true;
        }
        else if (CashManager.addedCash != 0 && values == Values.both)
        {
            return true;
        }

        return false;
    }

	void Update ()
	{
	    if(startAnimation && Check())
        {
            resetStart = true;
            animFader.Reset();
            animFader.StartFade();
        }
        if(animFader.IsFading)
        {
            label.text = (CashManager.addedCash > 0 ? "+" : string.Empty) + CashManager.addedCash.ToString();
            
            rectTransform.localPosition = Vector3.Lerp(startPosition, startPosition + 10.0f * Vector3.up * (direction == Directions.up ? 1 : -1), animFader.GetFastSlowValue());
            if(CashManager.addedCash > 0)
            {
                usedColor = green;
            }
            else
            {
                usedColor = red;
            }
            usedColor.a = animFader.GetSinValue();
            label.color = usedColor;
        }
	}
    void LateUpdate()
    {
        if(resetStart)
        {
            startAnimation = resetStart = false;
        }
    }
}
