/*
 * Holds the player's cash as a static value saved to PlayerPrefs on every change. A separate
 * displayed value counts toward the real one in a short coroutine with tick sounds. Add and Sub
 * update the saved total at once, start the count animation, record the change in addedCash and
 * raise CashAdder.startAnimation so the labels show it. The static methods need the instance set
 * in Awake to run coroutines.
 */
using UnityEngine;
using System.Collections;
using static Utility;
public class CashManager : MonoBehaviour
{

    
    public static CashManager instance;
    public static int cashValue = 0;
    public static int visualizedCashValue = 0;

    public static int addedCash;

    public PlayEffect tick;

    void Awake()
    {
        instance = this;
        cashValue = visualizedCashValue = PlayerPrefs.GetInt("CashValue", 0);
    }
    public void Update()
    {
        // In userTest mode the P and L keys add or remove 1000 for testing.
        if(GameManager.instance.userTest)
        {
            if(Input.GetKeyDown(KeyCode.P))
            {
                CashManager.Add(1000);
            }
            if (Input.GetKeyDown(KeyCode.L))
            {
                CashManager.Sub(1000);
            }
        }
    }

    public static void Add(int value, float delay = 0)
    {
        cashValue += value;
        PlayerPrefs.SetInt("CashValue", cashValue);
        PlayerPrefs.Save();
        instance.StartCoroutine(SetCashAnim(value, delay));
        addedCash = value;
        CashAdder.startAnimation = true;
    }
    public void AddCash(int value)
    {
        cashValue += value;
        PlayerPrefs.SetInt("CashValue", cashValue);
        PlayerPrefs.Save();
        instance.StartCoroutine(SetCashAnim(value, 0));
        addedCash = value;
        CashAdder.startAnimation = true;

    }

    public static void Sub(int value, float delay = 0)
    {
        // Clamps the amount so no more than the current balance is removed; with 300 held,
        // Sub(1000) removes 300 and reports -300.
        if(value > cashValue)
        {
            value = cashValue; 
        }
        cashValue -= value;
        PlayerPrefs.SetInt("CashValue", cashValue);
        PlayerPrefs.Save();
        instance.StartCoroutine(SetCashAnim(-value, delay));
        addedCash = -value;
        CashAdder.startAnimation = true;
    }

    public static bool AllowSub(int value)
    {
        return value <= cashValue;

    }
    static IEnumerator SetCashAnim(int value, float delay = 0)
    {
        // Starts from the displayed value, captured before the delay.
        int startValue = visualizedCashValue;
        int endValue = startValue + value;

        yield return new WaitForSeconds(delay);

        float wait = 0.01f;
        float oldValue = 0;
        // Steps by one fifteenth of the change on each pass, with waits growing 1.2 times each
        // step. From 100 adding 500 the display shows 100, 133, 167 and so on; a zero change skips
        // the loop.
        for (float i = startValue; (value > 0 ? i < endValue : i > endValue); i += (endValue - startValue) / 15.0f)
        {
            visualizedCashValue = Mathf.RoundToInt(i);
            if (visualizedCashValue != oldValue)
            {
                instance.tick.Play();
                
                oldValue = visualizedCashValue;
            }

            yield return new WaitForSeconds(wait);
            wait *= 1.2f;
        }
        // Snaps to the real total at the end, which also covers rounding in the float steps.
        visualizedCashValue = cashValue;

    }
}
