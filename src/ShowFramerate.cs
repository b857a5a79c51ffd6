/*
 * Averages the frame rate over each updateInterval, shows it rounded in the first child's Text,
 * and tints this object's Image by speed band at half opacity.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFramerate : MonoBehaviour {
    public float updateInterval = 0.25f;

    private Image panel;
    private Text text;
    private Color color;

    private float accum;
    private int frames;
    private float timeleft;

    void Awake()
    {
        panel = GetComponent<Image>();
        text = transform.GetChild(0).GetComponent<Text>();
        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Time.timeScale divided by deltaTime is one frame's rate scaled by the time scale. For
        // example, a 0.02 s frame at scale 1 adds 50, so dividing accum by frames gives the mean.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0.0)
        {
            float fps = accum / frames;
            text.text = Mathf.RoundToInt(fps).ToString();

            if(fps < 20)
            {
                color = Color.red;
            }
            else if (fps < 30)
            {
                color = Color.yellow;
            }
            else if (fps < 40)
            {
                color = Color.white;
            }
            else
            {
                color = Color.green;
            }
            color.a = 0.5f;

            panel.color = color;

            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
}
