/*
 * Chooses and animates the bowler. SetBowler picks a fast or off-spin profile and places the
 * standing figure for the chosen side. StartBowlerRun swaps the standing animation for the
 * matching run-up, and the run-up's release_ball frame event tells the ball to start. Reset
 * returns to the standing figure and switches bowler type when the challenge's ball count is a
 * multiple of six. Start must run before StartBowlerRun, Reset or GetSpeedFactor, because it
 * initialises every animation and sets curBowlerAnim.
 */
using UnityEngine;

public class BowlerManager : MonoBehaviour, AnimEventListener {
    public AnimationManager FastBowler_RO;
    public AnimationManager FastBowler_RR;
    public AnimationManager BowlerStand;
    public AnimationManager OffSpinBowler_RO;
    public AnimationManager OffSpinBowler_RR;

    /// <summary>
    /// Positions for the standing figure: the RO pair is used when OverTheWicket is true, and the
    /// RR pair when it is false.
    /// </summary>
    public Vector2 FastPos_RO;
    public Vector2 FastPos_RR;

    public Vector2 OffSpinPos_RO;
    public Vector2 OffSpinPos_RR;

    AnimationManager curBowlerAnim;

    BowlerAttribute._BowlerProfile curBowler;
    public BowlerAttribute._BowlerProfile CurrentBowler {
        get {
            return curBowler;
        }
    }

    public bool OverTheWicket;
    public float PitchLengthStart;
    public float PitchLengthEnd;
    public float PitchLineStart;
    public float PitchLineEndTop;
    public float PitchLineEndBottom;

    /// <summary>
    /// Gives a fast-bowler default so CurrentBowler holds valid values before SetBowler is first
    /// called.
    /// </summary>
    void Awake () {
        curBowler = new BowlerAttribute._BowlerProfile ();
        curBowler.accuracy = 100f;
        curBowler.speed = 100f;
        curBowler.spin = 0f;
        curBowler.swing = 100f;
        curBowler.type = BowlerAttribute.BOWLER_TYPE.FAST;
    }

    void Start () {
        BowlerStand.Init (TeamData.BowlingTeamColor, TeamData.BowlingTeamMaterial, this, null, null);
        System.Collections.Generic.List<AnimationManager._EventData> events = new System.Collections.Generic.List<AnimationManager._EventData> ();
        // The fast run-up raises release_ball on frame 15 and the off-spin run-up on frame 11.
        // OnFrameEventTrigger turns that event into the ball's start.
        events.Add (new AnimationManager._EventData (15, "release_ball"));
        FastBowler_RO.Init (TeamData.BowlingTeamColor, TeamData.BowlingTeamMaterial, this, events, null);
        FastBowler_RR.Init (TeamData.BowlingTeamColor, TeamData.BowlingTeamMaterial, this, events, null);

        System.Collections.Generic.List<AnimationManager._EventData> events2 = new System.Collections.Generic.List<AnimationManager._EventData> ();
        events2.Add (new AnimationManager._EventData (11, "release_ball"));
        OffSpinBowler_RO.Init (TeamData.BowlingTeamColor, TeamData.BowlingTeamMaterial, this, events2, null);
        OffSpinBowler_RR.Init (TeamData.BowlingTeamColor, TeamData.BowlingTeamMaterial, this, events2, null);

        BowlerStand.transform.localPosition = FastPos_RR;
        OverTheWicket = false;
        curBowlerAnim = BowlerStand;
        curBowlerAnim.PlayAnim (true);
    }

    internal void SetBowler (BowlerAttribute.BOWLER_TYPE type, bool isRight) {
        // isRight is stored as OverTheWicket, so true selects the RO positions here and the RO
        // run-ups in StartBowlerRun.
        OverTheWicket = isRight;
        curBowler.accuracy = 100f;
        curBowler.speed = 100f;
        // Any type other than FAST gets the spin profile and the off-spin positions.
        if (type == BowlerAttribute.BOWLER_TYPE.FAST) {
            curBowler.spin = 0f;
            curBowler.swing = 100f;
            if (!OverTheWicket) {
                BowlerStand.transform.localPosition = FastPos_RR;
            } else {
                BowlerStand.transform.localPosition = FastPos_RO;
            }
        } else {
            curBowler.spin = 100f;
            curBowler.swing = 0f;
            if (!OverTheWicket) {
                BowlerStand.transform.localPosition = OffSpinPos_RR;
            } else {
                BowlerStand.transform.localPosition = OffSpinPos_RO;
            }
        }
        curBowler.type = type;
    }

    internal void StartBowlerRun () {
        // The standing animation is reset before the switch. curBowlerAnim then points at the
        // run-up until Reset swaps it back.
        curBowlerAnim.Reset ();
        if (curBowler.type == BowlerAttribute.BOWLER_TYPE.FAST) {
            if (!OverTheWicket) {
                curBowlerAnim = FastBowler_RR;
            } else {
                curBowlerAnim = FastBowler_RO;
            }
        } else {
            if (!OverTheWicket) {
                curBowlerAnim = OffSpinBowler_RR;
            } else {
                curBowlerAnim = OffSpinBowler_RO;
            }
        }
        curBowlerAnim.PlayAnim (false);
    }

    #region AnimEventListener
    public void OnAnimCycleEnd (AnimationManager anim) {

    }

    public void OnFrameEventTrigger (AnimationManager anim, FrameManager frame) {
        // Only release_ball is acted on; any other frame key is ignored.
        if (frame.EventKey.Equals ("release_ball"))
            GamePlayController.GetInstance ().Ball.StartBowlerBowl ();
    }
    #endregion

    internal void Reset () {
        curBowlerAnim.Reset ();
        curBowlerAnim = BowlerStand;
        // The four branches cover both types on both sides, placing the standing figure just as
        // SetBowler does.
        if (!OverTheWicket && curBowler.type == BowlerAttribute.BOWLER_TYPE.FAST) {
            curBowlerAnim.transform.localPosition = FastPos_RR;
        } else if (OverTheWicket && curBowler.type == BowlerAttribute.BOWLER_TYPE.FAST) {
            curBowlerAnim.transform.localPosition = FastPos_RO;
        } else if (!OverTheWicket && curBowler.type == BowlerAttribute.BOWLER_TYPE.OFF_SPIN) {
            curBowlerAnim.transform.localPosition = OffSpinPos_RR;
        } else if (OverTheWicket && curBowler.type == BowlerAttribute.BOWLER_TYPE.OFF_SPIN) {
            curBowlerAnim.transform.localPosition = OffSpinPos_RO;
        }
        curBowlerAnim.PlayAnim (true);
        // After repositioning, any ball number divisible by 6, including 0, swaps fast for
        // off-spin or off-spin for fast, with OverTheWicket false. For example, currentBall 6 with
        // a fast bowler gives the spin profile, and SetBowler moves the figure to OffSpinPos_RR.
        if (ChallengeManager.GetInstance ().CurrentChallenge.currentBall % 6 == 0) {
            if (curBowler.type == BowlerAttribute.BOWLER_TYPE.FAST) {
                SetBowler (BowlerAttribute.BOWLER_TYPE.OFF_SPIN, false);
            } else {
                SetBowler (BowlerAttribute.BOWLER_TYPE.FAST, false);
            }
        }
    }

    /// <summary>
    /// Divides the time to the active frame by the time to release_ball. For example, 0.2 and 0.8
    /// give 0.25. A release time of 0 yields infinity or NaN from float division, not an exception.
    /// </summary>
    internal float GetSpeedFactor () {
        float timeTillRelease = curBowlerAnim.GetTimeTillEvent ("release_ball");
        return curBowlerAnim.GetTimeTillFrame (curBowlerAnim.GetActiveFrameIndex ()) / timeTillRelease;
    }
}
