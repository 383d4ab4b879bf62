/*
 * Shows the outcome of each ball on screen. A timing badge pops in and then shrinks away. A result
 * icon, with an optional boundary banner, animates in, holds, and then hands control back to
 * GamePlayController.EndBallCycle. ShowTiming starts a scale-up that Update drives, and when the
 * badge reaches full size Update launches the TimingStay coroutine. ShowResult sets up sprites,
 * sounds and start scales, then runs the EmulateResult coroutine. isResultShowing blocks a second
 * result until Reset runs, which EmulateResult calls at its end and Start calls once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BallResult : MonoBehaviour
{
    /// <summary>
    /// The ordinals index TimingResultSprites, so that array must hold one sprite per value in this
    /// order, starting with TOO_EARLY.
    /// </summary>
    public enum _HIT_TIMING
    {
        TOO_EARLY,
        EARLY,
        JUST_EARLY,
        PERFECT,
        JUST_LATE,
        LATE,
        TOO_LATE,
    }
    public Image BoundaryBg;
    public Image NormalBg;
    public Image ResIcon;
    public Text SixDist;

    public Sprite[] TimingResultSprites;
    public Image TimingResult;

    /// <summary>
    /// ShowResult indexes this array 0 to 5 for dot, single, double, triple, four and six in that
    /// order, and indexes OutSprites by the _OUT_TYPE ordinal.
    /// </summary>
    public Sprite[] AllResultSprite;
    public Sprite[] OutSprites;
    /// <summary>
    /// Seconds the finished result stays on screen before Reset and EndBallCycle run.
    /// </summary>
    public float StayTime = 2f;

    private bool isResultShowing;
    private bool isTimingShowing;
    /// <summary>
    /// Grows for as long as the timing badge grows and is cleared only in Reset. Each frame adds
    /// updateTimer times accr to the scale, so the badge speeds up as it grows.
    /// </summary>
    private float updateTimer;
    private float accr;

    private void Start()
    {
        Reset();
    }

    private void Update()
    {
        if (isTimingShowing)
        {
            updateTimer += Time.deltaTime;
            Vector3 curScale = TimingResult.transform.localScale;
            // The growth overshoots past 1 for one frame, and then this branch clamps it back and
            // hands off to TimingStay. With accr 0.5 at 60 fps, the n-th frame adds n/120, so the
            // scale first passes 1 after 16 frames (136/120).
            if (curScale.x > 1f)
            {
                curScale.x = 1f;
                curScale.y = curScale.x;
                TimingResult.transform.localScale = curScale;
                isTimingShowing = false;
                StartCoroutine(TimingStay());
            }
            else
            {
                curScale.x += (updateTimer * accr);
                curScale.y = curScale.x;
                TimingResult.transform.localScale = curScale;
            }
        }
    }

    internal void ShowResult(int scoreIndecator, GamePlayController._OUT_TYPE outType, float dist)
    {
        if (isResultShowing)
        {
            return;
        }
        isResultShowing = true;
        // The incoming indicator is shifted up by one before it is matched against the
        // _SCORE_INDECATOR values. An indicator that matches no case sets no sprite, but the
        // scaling and animation below still run.
        switch (scoreIndecator+1)
        {
            case (int)GamePlayController._SCORE_INDECATOR.OUT:
                Commentry.GetInstance().PlayCommentry(Commentry._COMMENTRY_ID.SOUND_OUT);
                GamePlayController.GetInstance().Umpire.ShowOut();
                NormalBg.gameObject.SetActive(true);
                ResIcon.sprite = OutSprites[(int)outType];
                ResIcon.gameObject.SetActive(true);
                break;

            case (int)GamePlayController._SCORE_INDECATOR.DOT:
                NormalBg.gameObject.SetActive(true);
                ResIcon.sprite = AllResultSprite[0];
                ResIcon.gameObject.SetActive(true);
                break;

            case (int)GamePlayController._SCORE_INDECATOR.SINGLE:
                NormalBg.gameObject.SetActive(true);
                ResIcon.sprite = AllResultSprite[1];
                ResIcon.gameObject.SetActive(true);
                break;

            case (int)GamePlayController._SCORE_INDECATOR.DOUBLE:
                NormalBg.gameObject.SetActive(true);
                ResIcon.sprite = AllResultSprite[2];
                ResIcon.gameObject.SetActive(true);
                break;

            case (int)GamePlayController._SCORE_INDECATOR.TRIPLE:
                NormalBg.gameObject.SetActive(true);
                ResIcon.sprite = AllResultSprite[3];
                ResIcon.gameObject.SetActive(true);
                break;

            case (int)GamePlayController._SCORE_INDECATOR.FOUR:
                SoundHelper.GetInstance().PlaySFX(SoundHelper.SOUND_FILE_ID.SFX_CROWD_CHEER);
                Commentry.GetInstance().PlayCommentry(Commentry._COMMENTRY_ID.SOUND_FOUR);
                BoundaryBg.gameObject.SetActive(true);
                ResIcon.sprite = AllResultSprite[4];
                ResIcon.gameObject.SetActive(true);
                break;

            case (int)GamePlayController._SCORE_INDECATOR.SIX:
                SoundHelper.GetInstance().PlaySFX(SoundHelper.SOUND_FILE_ID.SFX_CROWD_CHEER);
                Commentry.GetInstance().PlayCommentry(Commentry._COMMENTRY_ID.SOUND_SIX);
                BoundaryBg.gameObject.SetActive(true);
                ResIcon.sprite = AllResultSprite[5];
                ResIcon.gameObject.SetActive(true);
                // The distance label's parent is shown only for a six, and Reset hides it again.
                SixDist.transform.parent.gameObject.SetActive(true);

                // For a dist of 87.456 the label reads "87.46 m".
                SixDist.text = string.Empty + dist.ToString("F2") + " m";
                break;
        }

        // Start state for EmulateResult: the banner is collapsed to zero width and the icon is at
        // five times its size and fully transparent.
        ResIcon.SetNativeSize();
        BoundaryBg.transform.localScale = new Vector3(0f, 1f, 1f);
        ResIcon.transform.localScale = new Vector3(5f, 5f, 1f);

        Color tempCol = ResIcon.color;
        tempCol.a = 0f;
        ResIcon.color = tempCol;

        // Stopping all coroutines also ends a running TimingStay, so the timing badge freezes at
        // its current scale until EmulateResult hides it.
        StopAllCoroutines();
        StartCoroutine(EmulateResult());
    }

    private IEnumerator EmulateResult()
    {
        TimingResult.gameObject.SetActive(false);
        bool bgSet = false;
        float acc = 80f;
        float t = 0f;
        // The banner widens with S = 0.5·80·t² and reaches 1 once t is about 0.158 s. With a 0.02
        // s fixed step, that is the eighth step (S 1.024, clamped). The loop is skipped while
        // BoundaryBg is inactive, which is the case for every result except four and six.
        while (!bgSet && BoundaryBg.gameObject.activeInHierarchy)
        {
            t += Time.fixedDeltaTime;
            float S = 0.5f * acc * t * t;
            if (S >= 1f)
            {
                S = 1f;
                bgSet = true;
            }
            BoundaryBg.transform.localScale = new Vector3(S, 1f, 1f);

            yield return new WaitForSeconds(Time.fixedDeltaTime);
        }

        bool snapped = false;
        t = 0f;
        // The icon then shrinks from 5 to 1 while it fades in, using S = 80·t², which grows twice
        // as fast. With a 0.02 s step, S is 0.8 (scale 1.8) on the fifth step and clamps on the
        // sixth.
        while (!snapped)
        {
            t += Time.fixedDeltaTime;
            float S = acc * t * t;
            Color tempColor = ResIcon.color;
            if (S >= 1f)
            {
                S = 1f;
                snapped = true;
            }
            ResIcon.transform.localScale = new Vector3(5f - 4f*S, 5f - 4f * S, 1f);
            tempColor.a = S;
            ResIcon.color = tempColor;

            yield return new WaitForSeconds(Time.fixedDeltaTime);
        }

        yield return new WaitForSeconds(StayTime);
        // Reset clears isResultShowing, so ShowResult accepts the next ball only after this point.
        Reset();
        GamePlayController.GetInstance().EndBallCycle();
        yield return null;
    }

    internal void ShowTiming(_HIT_TIMING t)
    {
        // Each call restarts the badge from scale 0 and re-enables the growth in Update, using the
        // updateTimer value left from any earlier growth.
        TimingResult.sprite = TimingResultSprites[(int)t];
        TimingResult.gameObject.SetActive(true);
        Vector3 tempScale = TimingResult.transform.localScale;
        tempScale.x = 0f;
        tempScale.y = 0f;
        TimingResult.transform.localScale = tempScale;
        isTimingShowing = true;
    }

    private IEnumerator TimingStay()
    {
        // Holds the badge at full size for half a second, then shrinks it by 0.04 per fixed step,
        // which takes 25 steps from 1. The clamp makes sure the loop ends at exactly 0 despite
        // float rounding.
        yield return new WaitForSeconds(0.5f);

        Vector3 scale = TimingResult.transform.localScale;
        while (scale.x > 0)
        {
            scale.x -= 0.04f;
            scale.y -= 0.04f;
            if (scale.x < 0f)
            {
                scale.x = 0f;
                scale.y = 0f;
            }
            TimingResult.transform.localScale = scale;
            yield return new WaitForSeconds(Time.fixedDeltaTime);
        }

        yield return null;
    }

    internal void Reset()
    {
        updateTimer = 0f;
        // accr is restored here together with updateTimer, so every badge shown after a Reset
        // grows at the same rate.
        accr = 0.5f;
        isResultShowing = false;
        isTimingShowing = false;
        NormalBg.gameObject.SetActive(false);
        BoundaryBg.gameObject.SetActive(false);
        ResIcon.gameObject.SetActive(false);
        TimingResult.gameObject.SetActive(false);
        SixDist.transform.parent.gameObject.SetActive(false);
    }
}
