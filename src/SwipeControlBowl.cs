/*
 * Turns a one-finger swipe into a bowling input. The arrow starts at the ball's pitch point and
 * stretches and turns with the drag once it passes 10 pixels. Release passes the swipe angle in
 * degrees and its pixel length to SetUserBowlInput, and Reset then hides the arrow.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwipeControlBowl : MonoBehaviour
{
    private Vector2 swipeStart;
    private Vector2 swipeEnd;
    /// <summary>
    /// Pitch point position taken at press; the arrow is placed there.
    /// </summary>
    private Vector3 positionOffset;
    private float swipeLength;
    private bool isPressed;
    private bool shotSwipeEnable;

    public Image normalArrow;
    
    public float SwipeDistance
    {
        get
        {
            return swipeLength;
        }
    }

    public bool isSwipeEnable
    {
        get
        {
            return shotSwipeEnable;
        }
        set
        {
            shotSwipeEnable = value;
        }
    }

    void Start()
    {
        isSwipeEnable = true;
        positionOffset = Vector2.zero;

         Input.simulateMouseWithTouches = true;

        // Hides and zero-scales the arrow so nothing shows before the first drag.
        Reset();
    }

    private void Update()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is read.
            Touch t = Input.GetTouch(0);

            switch (t.phase)
            {
                case TouchPhase.Began:
                    OnTouchBegan(t.position);
                    break;

                case TouchPhase.Moved:
                    OnTouchMove(t.position);
                    break;

                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    OnTouchEnd(t.position);
                    break;
            }
        }
    }

    private void OnTouchBegan(Vector2 point)
    {
        // Pause is checked when a touch starts and before a release submits the swipe; moving
        // checks only the enable flag.
        if (!shotSwipeEnable || GamePlayController.GetInstance().GamePaused)
            return;

        swipeStart = point;
        swipeLength = 0;

        positionOffset = GamePlayController.GetInstance().Ball.pitchPoint.transform.localPosition;
        normalArrow.transform.localPosition = positionOffset;
    }

    private void OnTouchMove(Vector2 point)
    {
        if (!shotSwipeEnable)
            return;

        swipeLength = Vector2.Distance(point, swipeStart);

        // A drag of 10 pixels or less leaves isPressed false, so the release sends no input.
        if (swipeLength > 10)
        {
            if (!normalArrow.gameObject.activeInHierarchy)
            {
                normalArrow.gameObject.SetActive(true);
            }

            float direction = Mathf.Atan2((point.y - swipeStart.y), (point.x - swipeStart.x)) * 180 / Mathf.PI;
            // The arrow length follows the swipe: 150 px over a 50 px wide arrow gives scale 3.
            float scaleFactor = swipeLength / normalArrow.rectTransform.sizeDelta.x;
            Vector3 scaleVector = new Vector3(scaleFactor, scaleFactor, 1);
            normalArrow.gameObject.transform.localScale = scaleVector;
            Vector3 rotate = new Vector3(0, 0, direction);
            normalArrow.transform.localEulerAngles = rotate;

            isPressed = true;
        }
    }

    private void OnTouchEnd(Vector2 point)
    {
        if (!shotSwipeEnable)
            return;

        if (isPressed && !GamePlayController.GetInstance().GamePaused)
        {
            swipeEnd = point;
            swipeLength = Vector2.Distance(swipeEnd, swipeStart);

            // The length is measured to the release point: a release 30 px right and 40 px up
            // gives length 50 and about 53.1 degrees.
            float direction = Mathf.Atan2((swipeEnd.y - swipeStart.y), (swipeEnd.x - swipeStart.x)) * 180 / Mathf.PI;
            Debug.Log("degree:: " + direction + " Length:: " + swipeLength);
            GamePlayController.GetInstance().SetUserBowlInput(direction, swipeLength);
        }

        Reset();
    }

    /// <summary>
    /// Unlike the batting swipe, this Reset leaves isSwipeEnable as it is.
    /// </summary>
    public void Reset()
    {
        isPressed = false;
        normalArrow.transform.localScale = Vector3.zero;
        normalArrow.gameObject.SetActive(false);
    }
}
