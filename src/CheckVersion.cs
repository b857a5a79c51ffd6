/*
 * Downloads the current store version number as text, retrying every two minutes on error, and
 * saves it. NeedUpdate counts down a saved askUpdate counter on each call. It reports true once
 * the counter is at or below zero while the store version exceeds actualVersion. SetUpdateRequest
 * sets the counter to 3, so the next two calls return false, and a newer store version resets it
 * to 0.
 */
using UnityEngine;
using System.Collections;

public class CheckVersion : MonoBehaviour
{

    public static int storeVersion;

    public static int actualVersion = 20;

    static int askUpdate;

    void Start()
    {
        StartCoroutine(LoadVersion());
        storeVersion = PlayerPrefs.GetInt("StoreVersion", 0);
        askUpdate = PlayerPrefs.GetInt("AskUpdate", 0);
    }
    IEnumerator LoadVersion()
    {
        WWW www = new WWW("http://www.versionhost.example/utils/version.html");
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
            yield return new WaitForSeconds(120); //retry in two minutes
            StartCoroutine(LoadVersion());
        }
        else
        {
            int newStoreVersion = 0;
            // Text that does not parse leaves zero, which sets the stored store version to zero,
            // so no update is reported.
            int.TryParse(www.text, out newStoreVersion);

            if (storeVersion < newStoreVersion)
            {
                askUpdate = 0;
            }
            storeVersion = newStoreVersion;
            PlayerPrefs.SetInt("StoreVersion", storeVersion);



        }
    }

    public static bool NeedUpdate()
    {
        askUpdate--;
        PlayerPrefs.SetInt("AskUpdate", askUpdate);

        return ((askUpdate <= 0) && (storeVersion > actualVersion));
    }

    public static void SetUpdateRequest()
    {
        askUpdate = 3;
        PlayerPrefs.SetInt("AskUpdate", askUpdate);
    }
}
