/*
 * Each LateUpdate reads the touch count (the left mouse button in the editor) and stores the first
 * touch's movement since last frame in axis. It sets isMoving once a touch has travelled more than
 * 12 pixels in total. Results sit in static fields so other scripts can read them without a
 * reference. While nothing is touched, lerpAxis eases toward zero.
 */
using UnityEngine;

public class TouchMouse : MonoBehaviour
{

    public static TouchMouse instance = null;

    private static Vector3 touchPosition;

    private Vector2 oldTouchPosition;

    private static Vector2 axis;

    private static Vector2 lerpAxis;

    public static Vector2 Axis { get { return axis; } }

    public static bool isMoving;

    private float motion;

    public static int touchCount;

    void Awake()
    {
        instance = this;
    }

    void LateUpdate()
    {
        touchCount = Input.touchCount;

        if (Application.isEditor)
        {
            // In the editor the held left button counts as one touch, and Input.touchCount is
            // ignored.
            touchCount = Input.GetMouseButton(0) ? 1 : 0;
        }

        if (touchCount == 0)
        {
            lerpAxis = Vector3.Lerp(lerpAxis, Vector3.zero, Time.deltaTime * 4f);
        }
        else
        {
            StopAxisLerp();
        }

        if (touchCount == 1)
        {
            // On a touch's first frame the previous position is set to the current one, so axis
            // starts at zero rather than jumping from where the last touch ended.
            if (firstTouch)
            {
                firstTouch = false;
                oldTouchPosition = TouchPosition;
            }
            axis = TouchPosition - oldTouchPosition;
            oldTouchPosition = TouchPosition;
        }
        else
        {
            // Two or more fingers also give a zero axis and re-arm firstTouch.
            axis = Vector2.zero;
            firstTouch = true;
        }

        if (touchCount == 0)
        {
            isMoving = false;
            motion = 0;
        }
        else if (!isMoving)
        {
            // The distance adds up until it passes 12. For example, four frames of 4 pixels reach
            // 16 and set isMoving, which clears only when every touch ends.
            motion += axis.magnitude;

            if (motion > 12f)
            {
                isMoving = true;
            }
        }
    }

    public static void StopAxisLerp()
    {
        lerpAxis = axis;
    }

    private bool firstTouch = true;


    public static bool IsInteracting
    {
        get
        {
            // This uses the raw touch count, so unlike LateUpdate it never counts the mouse in the
            // editor.
            return Input.touchCount != 0;
        }
    }

    public static Vector2 TouchPosition
    {
        get
        {
            // touchPosition is static and left untouched when there is no touch, so the last known
            // position is returned.
            if (Application.isEditor)
            {
                touchPosition.x = Input.mousePosition.x;
                touchPosition.y = Input.mousePosition.y;
            }
            else if ( Input.touchCount >= 1 )
            {
                touchPosition.x = Input.touches[0].position.x;
                touchPosition.y = Input.touches[0].position.y;
            }
            return touchPosition;
        }
    }

    private bool GetTouchesDown()
    {
        for (int i = 0; i < Input.touches.Length; i++)
        {
            if (Input.touches[i].phase == TouchPhase.Began)
            {
                return true;
            }
        }
        return false;
    }

    private bool GetTouchesUp()
    {
        for (int i = 0; i < Input.touches.Length; i++)
        {
            if (Input.touches[i].phase == TouchPhase.Ended)
            {
                return true;
            }
        }
        return false;
    }
}
