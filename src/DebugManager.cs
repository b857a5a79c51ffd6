/*
 * Shows a debug panel on the first child's Text: the string from FixedPrint, a separator, then
 * every AddPrint message with the newest on top.
 */
using UnityEngine;
using UnityEngine.UI;
public class DebugManager : MonoBehaviour
{

    static string addStr = string.Empty;
    static string fixedStr = string.Empty;
    static Text text;

    void Awake()
    {

        text = transform.GetChild(0).GetComponent<Text>();
    }

    void Update()
    {
        text.text = fixedStr + "\n-------\n" + addStr;

    }

    public static void AddPrint(string str)
    {
        addStr = str + "\n" + addStr;
    }

    public static void FixedPrint(string str)
    {
        fixedStr = str;
    }
}
