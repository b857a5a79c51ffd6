/*
 * Slides a panel up and down by dragging, keeping its place as alpha, a share from 0 to 1 of
 * maxSlide. It plays a curve-driven entrance each time it is enabled.
 */
using UnityEngine;

public class Scroll : MonoBehaviour 
{
	RectTransform rectTransform;
	public float alpha = 0f, maxSlide;
	Utility.Fader getInAnimation = new Utility.Fader(1.1f);
	public AnimationCurve getInCurve;
	float zeroTimer, lerpAlpha = 0f;
	float axisAdder = 0;

	void Awake()
	{
		rectTransform = GetComponent<RectTransform>();
	}

	void Update()
	{
		// While touching, the panel follows the drag directly; otherwise it eases toward the axis
		// value.
		if (TouchMouse.touchCount == 0)
			axisAdder = Mathf.Lerp(axisAdder, TouchMouse.Axis.y, Time.deltaTime * 4f);
		else
			axisAdder = TouchMouse.Axis.y;
		// With screenFactor 0.5 and maxSlide 500, a 20 pixel drag adds 0.02 to alpha.
		alpha += axisAdder * ScreenResizer.screenFactor / maxSlide;
		alpha = Mathf.Clamp(alpha, 0f, 1f);
		// The entrance curve value times -400 shifts the panel down on top of its slide position.
		rectTransform.localPosition = Vector3.up * maxSlide * alpha + Vector3.up * getInCurve.Evaluate(getInAnimation.GetValue()) * -400f;
	}

	public void OnEnable()
	{
		getInAnimation.Reset();
		getInAnimation.StartFadeUp();
	}
}
