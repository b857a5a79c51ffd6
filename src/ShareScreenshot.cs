/*
 * Opens the Android share chooser, either with a JPEG of the current screen and a score message,
 * or with a text-only message quoting the best time and the store link. Share and ShareText both
 * start the same coroutine, and isProcessing keeps a second share from starting while one runs.
 * Each share raises shareNum, saves it to PlayerPrefs and reports the run time to analytics. In
 * the editor nothing is shared.
 */
using System.Collections;
using UnityEngine;

public class ShareScreenshot : MonoBehaviour
{
    public static ShareScreenshot instance;
    bool isProcessing=false;
    public enum ShareType{Score, Love};
	public static int shareNum = 0;

    void Awake()
    {
        instance = this;
		shareNum = PlayerPrefs.GetInt("shareNum", 0);
    }


    public void Share()
    {
        if (!isProcessing && !Application.isEditor)
        {
            StartCoroutine(ShareScreenshotAsync(ShareType.Score));
        }
    }

	public void ShareText()
	{
		if (!isProcessing && !Application.isEditor)
		{
			StartCoroutine(ShareScreenshotAsync(ShareType.Love));
		}
	}
    
    IEnumerator ShareScreenshotAsync(ShareType shareType = ShareType.Score)
    {
        isProcessing = true;
        if (!Application.isEditor)
        {
			PlayerPrefs.SetInt("shareNum", ++shareNum);
			UnityAnalyticsIntegration.instance.ShareResult(GameManager.globalTime);
            float screenPerc = 1f;
            float offset = 0f;
            // Reading pixels has to wait until the frame is fully drawn.
            yield return new WaitForEndOfFrame();
            string destination="";
            if (shareType==ShareType.Score)
            {
				Texture2D screenTexture = new Texture2D(Screen.width, (int)(Screen.height * screenPerc), TextureFormat.RGB24, true);
                // With screenPerc 1 and offset 0, the rectangle starts at y 0 and covers the whole
                // screen.
                screenTexture.ReadPixels(new Rect(0, Screen.height - Screen.height * (screenPerc + offset), Screen.width, Screen.height * screenPerc), 0, 0);
                screenTexture.Apply();
                byte[] dataToSave = screenTexture.EncodeToJPG();
                Destroy(screenTexture);
                // Every share overwrites the same file.
                destination = System.IO.Path.Combine(Application.persistentDataPath, "toShare.jpg");
                System.IO.File.WriteAllBytes(destination, dataToSave);
            }
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			if (shareType==ShareType.Score)
			{
				AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
				// The saved file is handed over as a file URI in the stream extra.
				AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			}
			string shareString = string.Empty;
			switch (shareType)
            {
                case ShareType.Love:
					// Times are cut to two decimals, not rounded: 12.3456 becomes 12.34.
					shareString = "Hey, I'm playing this cool new game #XTRIK. Check it out, I bet you can't beat my high score of " + (int)(GameManager.bestTime * 100f) / 100f + " --> " + GameManager.GetStoreUrl();
                    break;
				case ShareType.Score:
					shareString = "I just scored " + (int)(GameManager.globalTime * 100f) / 100f + " seconds on #XTRIK! Can you do better? " + GameManager.GetStoreUrl();
					break;
            }
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareString);

			// The type is set to JPEG for the text-only share as well.
			intentObject.Call<AndroidJavaObject>("setType", "image/jpeg");

			
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			// A chooser is started from the current activity so the player picks the target app.
			AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share to...");
			currentActivity.Call("startActivity", jChooser);
        }
        isProcessing = false;
        // This also runs in the editor, where the share itself is skipped.
        GetComponent<GUITexture>().enabled = true;
    }
}
