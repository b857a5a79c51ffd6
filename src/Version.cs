/*
 * Keeps static references to itself and its Text on Awake, also in edit mode. GetVersion returns
 * the displayed text, not the version field.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class Version : MonoBehaviour {

    public static Version instance;
    public string version;
    static Text text;

    public static string GetVersion()
    {
        return text.text;
    }

    void Awake()
    {
        instance = this;
        text = GetComponent<Text>();
    }
	
}
