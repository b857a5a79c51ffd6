/*
 * Moves a UI marker vertically so it stays at a recorded offset while Mover.offset scrolls. It
 * uses the last or the best offset, or offset zero in demo mode.
 */
using UnityEngine;

public class BestLine : MonoBehaviour
{
    RectTransform rectTransform;
    float startY;
    float ratio = 1;

    public bool last = true;
	// Use this for initialization
	void Start ()
    {
        rectTransform = GetComponent<RectTransform>();
        startY = rectTransform.anchoredPosition.y;
        // Converts world units to UI units; for example, a baseDim of 1000 and an orthographic
        // size of 5 give a ratio of 100.
        ratio = ScreenResizer.instance.baseDim / Camera.main.orthographicSize * 0.5f;
    }
	void Update ()
	{
	    if(!GameManager.demoMode)
		{
            if(last)
            {
                rectTransform.anchoredPosition = new Vector2(0, (- Mover.offset + GameManager.lastOffsetUsed) * ratio + startY);
            }
            else
            {
                rectTransform.anchoredPosition = new Vector2(0, (-Mover.offset + GameManager.bestOffsetUsed) * ratio + startY);
            }
        }
        else
        {
            rectTransform.anchoredPosition = new Vector2(0,  - Mover.offset * ratio + startY);
        }
	}
}
