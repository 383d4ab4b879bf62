/*
 * Turns a one-finger swipe into a batting shot: the first touch's press, drag and release drive an
 * on-screen arrow and then a shot angle passed to the batting UI. A press counts only when swiping
 * is allowed and the game is not paused, mid-shot or checking a ball hit. Dragging beyond 10
 * pixels shows and stretches the arrow, and release submits the angle. Lofted shots add one of
 * three angled arrow images, chosen by the swipe angle, over a shadow arrow; other shot types use
 * the plain arrow alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwipeControl : MonoBehaviour
{
    /// <summary>
    /// Screen positions of the first touch at press and at release.
    /// </summary>
    private Vector2 swipeStart;
    private Vector2 swipeEnd;
    /// <summary>
    /// Batsman position taken at press; each arrow is placed here so it starts at the batsman.
    /// </summary>
    private Vector3 positionOffset;
    private float swipeLength;
    /// <summary>
    /// Set only once a drag passes 10 pixels; release fires a shot only when it is set.
    /// </summary>
    private bool isPressed;
    private bool shotSwipeEnable;

    /// <summary>
    /// Which of arrow_d0, arrow_d45 or arrow_d90 is currently used for a lofted shot.
    /// </summary>
    private Image loftedArrow;
    /// <summary>
    /// The arrow being stretched: normalArrow for plain shots, loftedArrowShadow for lofted ones.
    /// </summary>
    private Image directionIndicator;

    public Image normalArrow;
    public Image loftedArrowShadow;
    public Image arrow_d0, arrow_d45, arrow_d90;
    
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

    void Awake()
    {
        shotSwipeEnable = true;
        positionOffset = Vector2.zero;

        // Both references are set before Reset, which dereferences them and reads the batting UI's
        // shot type through GamePlayController.
        loftedArrow = arrow_d0;
        directionIndicator = loftedArrowShadow;

         Input.simulateMouseWithTouches = true;

        Reset();
    }

    private void Update()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is read; other fingers are ignored.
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
        if (!shotSwipeEnable || GamePlayController.GetInstance().GamePaused || GamePlayController.GetInstance().Batsman.isPlayingShot || GamePlayController.GetInstance().CheckBallHit)
            return;

        swipeStart = point;
        swipeLength = 0;

        positionOffset = GamePlayController.GetInstance().Batsman.GetBatsmanPosition();

        // The lofted shot type uses the lofted arrows; any other type uses the plain arrow only.
        if (GamePlayController.GetInstance().BattingUI.ShotTypeSelection != BattingControl.SHOT_TYPE.LOFTED)
        {
            directionIndicator = normalArrow;
        }
        else
        {
            directionIndicator = loftedArrowShadow;
            loftedArrow.transform.localPosition = positionOffset;
        }

        directionIndicator.transform.localPosition = positionOffset;
    }

    private void OnTouchMove(Vector2 point)
    {
        if (!shotSwipeEnable || GamePlayController.GetInstance().GamePaused || GamePlayController.GetInstance().Batsman.isPlayingShot || GamePlayController.GetInstance().CheckBallHit)
            return;

        swipeLength = Vector2.Distance(point, swipeStart);

        // A drag of 10 pixels or less draws nothing and leaves isPressed false, so a tap does not
        // fire a shot.
        if (swipeLength > 10)
        {
            if (!directionIndicator.gameObject.activeInHierarchy)
            {
                directionIndicator.gameObject.SetActive(true);

                if (GamePlayController.GetInstance().BattingUI.ShotTypeSelection == BattingControl.SHOT_TYPE.LOFTED)
                {
                    loftedArrow.gameObject.SetActive(true);
                }
            }

            // Atan2 gives the swipe angle in degrees from -180 to 180, with 0 pointing right and
            // 90 pointing up; a drag of (0, 50) gives 90.
            float direction = Mathf.Atan2((point.y - swipeStart.y), (point.x - swipeStart.x)) * 180 / Mathf.PI;
            // Dividing the swipe length by the arrow's width makes the arrow as long as the swipe:
            // a 200 px swipe on a 100 px wide arrow gives scale 2.
            float scaleFactor = swipeLength / directionIndicator.rectTransform.sizeDelta.x;
            Vector3 scaleVector = new Vector3(scaleFactor, scaleFactor, 1);
            directionIndicator.gameObject.transform.localScale = scaleVector;
            Vector3 rotate = new Vector3(0, 0, direction);
            directionIndicator.transform.localEulerAngles = rotate;

            if (GamePlayController.GetInstance().BattingUI.ShotTypeSelection == BattingControl.SHOT_TYPE.LOFTED)
            {
                loftedArrow.transform.localScale = Vector3.one;
                
                // Calculate the new direction
                if ((direction > 75 && direction <= 105) || (direction < -75 && direction >= -105))
                {
                    if (loftedArrow != arrow_d90)
                    {
                        loftedArrow.gameObject.SetActive(false);
                        loftedArrow = arrow_d90;
                        loftedArrow.transform.localPosition = positionOffset;
                        loftedArrow.gameObject.SetActive(true);
                    }
                }
                else if ((direction > 30 && direction <= 150) || (direction < -30 && direction >= -150))
                {
                    if (loftedArrow != arrow_d45)
                    {
                        loftedArrow.gameObject.SetActive(false);
                        loftedArrow = arrow_d45;
                        loftedArrow.transform.localPosition = positionOffset;
                        loftedArrow.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (loftedArrow != arrow_d0)
                    {
                        loftedArrow.gameObject.SetActive(false);
                        loftedArrow = arrow_d0;
                        loftedArrow.transform.localPosition = positionOffset;
                        loftedArrow.gameObject.SetActive(true);
                    }
                }

                loftedArrow.transform.localEulerAngles = new Vector3(0, 0, direction);
                loftedArrow.transform.localScale = Vector3.one;
                float loftedScale = swipeLength / loftedArrow.rectTransform.sizeDelta.x;

                // When the arrow points left (above 90 or at most -90), the y scale is negated so
                // the rotated image is mirrored vertically; 135 degrees gives (s, -s, 1).
                if (direction > 90 || direction <= -90)
                {
                    loftedArrow.transform.localScale = new Vector3(loftedScale, -loftedScale, 1);
                }
                else
                {
                    loftedArrow.transform.localScale = new Vector3(loftedScale, loftedScale, 1);
                }
            }

            isPressed = true;
            // Batting controls stay disabled while a drag is shown and are turned back on at
            // release only when the shot is submitted.
            GamePlayController.GetInstance().BattingUI.SetUIControlState(false);
        }
    }

    private void OnTouchEnd(Vector2 point)
    {
        if (!shotSwipeEnable || GamePlayController.GetInstance().Batsman.isPlayingShot)
            return;

        // A shot fires only if the move stage passed the 10 px threshold; a lift while paused or
        // once the ball-hit check has started only clears the swipe.
        if (isPressed && !GamePlayController.GetInstance().GamePaused && !GamePlayController.GetInstance().CheckBallHit)
        {
            swipeEnd = point;
            swipeLength = Vector2.Distance(swipeEnd, swipeStart);

            // The shot angle uses the release point, not the last drag point, in the same -180 to
            // 180 degree range.
            float direction = Mathf.Atan2((swipeEnd.y - swipeStart.y), (swipeEnd.x - swipeStart.x)) * 180 / Mathf.PI;
            GamePlayController.GetInstance().BattingUI.PlayShot(direction);
            GamePlayController.GetInstance().BattingUI.SetUIControlState(true);
        }

        Reset();
    }

    /// <summary>
    /// Reset also sets swiping back on, so an earlier isSwipeEnable = false is undone. The lofted
    /// arrow is hidden only when the shot type is still lofted.
    /// </summary>
    public void Reset()
    {
        isPressed = false;
        shotSwipeEnable = true;
        directionIndicator.transform.localScale = Vector3.zero;
        directionIndicator.gameObject.SetActive(false);

        if (GamePlayController.GetInstance().BattingUI.ShotTypeSelection == BattingControl.SHOT_TYPE.LOFTED)
        {
            loftedArrow.transform.localScale = Vector3.zero;
            loftedArrow.gameObject.SetActive(false);
        }
    }
}
