/*
 * Scales the UI canvas so that baseDim units span the screen height, and publishes the inverse as
 * screenFactor for turning pixels into canvas units. On a 1000 pixel tall screen with baseDim 500,
 * the scale is 2 and screenFactor is 0.5. Update repeats this, so size changes are followed, in
 * the editor too.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ScreenResizer : MonoBehaviour 
{
	public static ScreenResizer instance = null;
	CanvasScaler scaler;
	public static float screenFactor;
	public float baseDim = 500f;
	bool startResizer = true;

	void Awake()
	{
		instance = this;
		scaler = GetComponent<CanvasScaler>();
		if (scaler)
			scaler.scaleFactor = Screen.height / baseDim;

		screenFactor = baseDim / Screen.height;
	}

	void Update()
	{
		if (scaler)
			scaler.scaleFactor = Screen.height / baseDim;
		screenFactor = baseDim / Screen.height;
		
		if (Application.isEditor || startResizer)
		{
			startResizer = false;
			if (scaler)
				scaler.scaleFactor = Screen.height / baseDim;
		}
	}
}
