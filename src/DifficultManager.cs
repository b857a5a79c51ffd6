/*
 * Each frame maps globalTime over maxSeconds through the difficulty curve and lerps the velocity
 * between its bounds.
 */
using UnityEngine;

public class DifficultManager : MonoBehaviour
{
    public static DifficultManager instance;

    public float minVelocity, maxVelocity;
    public AnimationCurve difficult;

    public float alpha;

    public float velocity;

    public int knotsNum = 2;

    public float maxSeconds = 80;

    void Awake()
    {
        instance = this;
    }

	void Update ()
    {
        alpha = difficult.Evaluate(GameManager.globalTime / maxSeconds);
        // Mathf.Lerp clamps alpha to 0..1; with bounds 2 and 6, an alpha of 0.5 gives 4.
        velocity = Mathf.Lerp(minVelocity, maxVelocity, alpha);
	}

    public int GetKnotsNum()
    {
        return knotsNum;
    }
    public float GetVelocity()
    {
        return velocity;
    }
}
