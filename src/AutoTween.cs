/*
 * Pulses a transform's local scale between TweenLimitMin and TweenLimitMax. On each FixedUpdate it
 * lerps toward the current target. Within a small snapping distance it snaps to the target and
 * reverses when Continuous, or stops otherwise.
 */
using UnityEngine;

public class AutoTween : MonoBehaviour
{
    public enum _TWEEN_TYPE
    {
        SIMPLE_SCALE
    };
    
    public _TWEEN_TYPE CurTween;
    public Vector3 TweenLimitMin;
    public Vector3 TweenLimitMax;
    public float TweenTime;
    public bool Continuous = true;

    private Vector3 CurTarget;
    private float checkRange;
    private bool isAnimating;
	// Use this for initialization
	void Start ()
    {
        isAnimating = true;
        if (CurTween == _TWEEN_TYPE.SIMPLE_SCALE)
        {
            CurTarget = TweenLimitMax;
            transform.localScale = TweenLimitMin;
        }

        // 0.5% of the limits' separation. Limits of (1,1,1) and (2,2,2) are about 1.732 apart,
        // giving about 0.0087.
        checkRange = Vector3.Distance(TweenLimitMin, TweenLimitMax) * 0.005f;
    }

    private void OnEnable()
    {
        isAnimating = true;
    }

    void FixedUpdate()
    {
        if (gameObject.activeInHierarchy && isAnimating)
        {
            if (CurTween == _TWEEN_TYPE.SIMPLE_SCALE)
            {
                // TweenTime is a fraction per fixed step, not seconds. With 0.1, each step closes
                // 10% of the remaining gap, so the approach never lands exactly and needs the snap
                // threshold.
                transform.localScale = Vector3.Lerp(transform.localScale, CurTarget, TweenTime);

                if (Vector3.Distance(transform.localScale, TweenLimitMax) < checkRange && CurTarget == TweenLimitMax)
                {
                    if (Continuous)
                    {
                        transform.localScale = TweenLimitMax;
                        CurTarget = TweenLimitMin;
                    }
                    else
                    {
                        isAnimating = false;
                    }
                }
                else if (Vector3.Distance(transform.localScale, TweenLimitMin) < checkRange && CurTarget == TweenLimitMin)
                {
                    if (Continuous)
                    {
                        transform.localScale = TweenLimitMin;
                        CurTarget = TweenLimitMax;
                    }
                    else
                    {
                        isAnimating = false;
                    }
                }
            }
        }
    }
}
