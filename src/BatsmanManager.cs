/*
 * Drives the batsman's animations and turns the chosen shot into ball-hit data. Each pose is a
 * separate AnimationManager object: curBatsmanAnim points at the one in use and curAnim records
 * its ID. Every switch resets the old pose, plays the new one and re-applies the sideways offset
 * through MoveBatsman. Reset returns to the stand pose, MakeBatsmanReady plays the getting-ready
 * pose, and OnAnimCycleEnd moves from that into the stance. PlayShotAnim maps the shot type and
 * swipe angle to a shot animation, and GetHitData must follow it, because it reads curAnim to
 * produce speed, direction, elevation and frame data.
 */
using UnityEngine;

public class BatsmanManager : MonoBehaviour, AnimEventListener
{    
    /// <summary>
    /// The shot IDs come first, in groups of 8, 8 and 3 whose order matches the Normal, Lofted and
    /// Defence arrays. Their ordinals also index PerfectConnectFrame.
    /// </summary>
    public enum _BATSMAN_ANIM_ID
    {
        NORMAL_COVER_DRIVE,
        NORMAL_OFF_DRIVE,
        NORMAL_STRAIGHT_DRIVE,
        NORMAL_ON_DRIVE,
        NORMAL_PULL,
        NORMAL_FLICK,
        NORMAL_SWEEP,
        NORMAL_SQUARE_CUT,

        LOFTED_COVER_DRIVE,
        LOFTED_OFF_DRIVE,
        LOFTED_STRAIGHT_DRIVE,
        LOFTED_ON_DRIVE,
        LOFTED_PULL,
        LOFTED_FLICK,
        LOFTED_SWEEP,
        LOFTED_SQUARE_CUT,

        DEFENCE_OFF_DRIVE,
        DEFENCE_STRAIGHT_DRIVE,
        DEFENCE_ON_DRIVE,

        STAND_IDLE,
        GETTING_READY,
        STANCE,
    }

    /// <summary>
    /// Per-shot tables indexed by position within each group, in enum order. GetHitData takes the
    /// launch direction in degrees, the hit speed and the elevation from them as base values before
    /// applying the offset adjustment.
    /// </summary>
    private float[] NormalDirection = new float[] { 15f, 47.5f, 82.5f, 115f, 145f, 180f, 235f, 325f };
    private float[] LoftedDirection = new float[] { 15f, 47.5f, 82.5f, 115f, 145f, 180f, 235f, 325f };
    private float[] DefenceDirection = new float[] { 30f, 85f, 135.5f };

    private float[] NormalHitSpeed = new float[] { 32, 34f, 34f, 36f, 34f, 34f, 32f, 32f };
    private float[] LoftedHitSpeed = new float[] { 26f, 26f, 28f, 28f, 28f, 28f, 26f, 26f };
    private float[] DefenceHitSpeed = new float[] { 10f, 10f, 10f };

    private float[] NormalElevation = new float[] { 6f, 4f, 4f, 5f, 8f, 7f, 4f, 7f };
    private float[] LoftedElevation = new float[] { 22f, 20f, 20f, 20f, 22f, 20f, 20f, 20f };
    private float[] DefenceElevation = new float[] { 5f, 5f, 5f };

    public AnimationManager[] NormalShots;
    public AnimationManager[] LoftedShots;
    public AnimationManager[] DefenseShots;
    public AnimationManager PlayerStand;
    public AnimationManager GettingReady;
    public AnimationManager Stance;

    public struct _ShotHitData
    {
        public float speed;
        public float direction;
        public float elevation;
        public int connectFrame;
        public int perfectFrame;
        public bool shouldConnect;
    }

    private AnimationManager curBatsmanAnim;
    private bool playingShot;
    private _BATSMAN_ANIM_ID curAnim;

    /// <summary>
    /// Indexed by (int)curAnim. Its 19 entries cover only the shot IDs, so GetHitData must run
    /// while a shot animation is current, not during stand, ready or stance.
    /// </summary>
    private int[] PerfectConnectFrame = new int[] { 6, 7, 6, 7, 9, 9, 6, 8, 6, 7, 6, 7, 9, 9, 6, 8, 6, 7, 6 };

    public bool isPlayingShot { get { return playingShot; } }
    public _BATSMAN_ANIM_ID CurrentAnimId { get { return curAnim; } }

    // Use this for initialization
    void Start ()
    {
        // curBatsmanAnim must be set before Reset, because Reset activates and resets the current
        // animation before switching to the stand pose.
        LoadAllAnimations();
        curBatsmanAnim = PlayerStand;
        Reset();
	}

    private void LoadAllAnimations()
    {
        // Every pose receives the batting team's colour and material and gets this object passed
        // to Init as its listener.
        foreach (AnimationManager anim in NormalShots)
        {
            anim.Init(TeamData.BattingTeamColor, TeamData.BattingTeamMaterial, this, null, null);
        }
        foreach (AnimationManager anim in LoftedShots)
        {
            anim.Init(TeamData.BattingTeamColor, TeamData.BattingTeamMaterial, this, null, null);
        }
        foreach (AnimationManager anim in DefenseShots)
        {
            anim.Init(TeamData.BattingTeamColor, TeamData.BattingTeamMaterial, this, null, null);
        }
        PlayerStand.Init(TeamData.BattingTeamColor, TeamData.BattingTeamMaterial, this, null, null);
        GettingReady.Init(TeamData.BattingTeamColor, TeamData.BattingTeamMaterial, this, null, null);
        Stance.Init(TeamData.BattingTeamColor, TeamData.BattingTeamMaterial, this, null, null);
    }

    /// <summary>
    /// Hides only the current animation; the next Reset makes it active again.
    /// </summary>
    internal void DisableShotAnim()
    {
        curBatsmanAnim.gameObject.SetActive(false);
    }

    internal void Reset()
    {
        // Reactivates and resets whichever animation was current, such as one hidden by
        // DisableShotAnim, before the switch to PlayerStand below.
        curBatsmanAnim.gameObject.SetActive(true);
        curBatsmanAnim.Reset();
        playingShot = false;
        curAnim = _BATSMAN_ANIM_ID.STAND_IDLE;
        curBatsmanAnim = PlayerStand;
        curBatsmanAnim.PlayAnim(false);
        // Position belongs to each animation object, so only the stand pose is put back at x 0.
        // The other poses keep their last x until they are next chosen and moved.
        MoveBatsman(0f);
    }

    internal void MakeBatsmanReady()
    {
        curBatsmanAnim.Reset();
        curBatsmanAnim = GettingReady;
        curAnim = _BATSMAN_ANIM_ID.GETTING_READY;
        curBatsmanAnim.PlayAnim(false);
        // MoveOffset comes from the movement control, so the ready pose appears where the player
        // has placed the batsman.
        MoveBatsman(GamePlayController.GetInstance().BattingUI.MoveBatsman.MoveOffset());
    }

    internal void PlayShotAnim(BattingControl.SHOT_TYPE curShotType, float degree)
    {
        curBatsmanAnim.Reset();
        switch (curShotType)
        {
            case BattingControl.SHOT_TYPE.LOFTED:
                // Angle bands in degrees, each with a negative twin 360 lower: [0,30) cover,
                // [30,65) off, [65,100) straight, [100,130) on, [130,160) pull, [160,200) flick,
                // [200,270) sweep, and everything else square cut. For example, -280 lies in
                // (-295,-260], the twin of 80, so it picks the straight drive just as 80 would.
                // The grounded branch below uses the same bands.
                if ((degree >= 0f && degree < 30f) || (degree <= -330f && degree > -360f))
                {
                    curBatsmanAnim = LoftedShots[0];
                    curAnim = _BATSMAN_ANIM_ID.LOFTED_COVER_DRIVE;
                }
                else if ((degree >= 30f && degree < 65f) || (degree <= -295f && degree > -330f))
                {
                    curBatsmanAnim = LoftedShots[1];
                    curAnim = _BATSMAN_ANIM_ID.LOFTED_OFF_DRIVE;
                }
                else if ((degree >= 65f && degree < 100f) || (degree <= -260f && degree > -295f))
                {
                    curBatsmanAnim = LoftedShots[2];
                    curAnim = _BATSMAN_ANIM_ID.LOFTED_STRAIGHT_DRIVE;
                }
                else if ((degree >= 100f && degree < 130f) || (degree <= -230f && degree > -260f))
                {
                    curBatsmanAnim = LoftedShots[3];
                    curAnim = _BATSMAN_ANIM_ID.LOFTED_ON_DRIVE;
                }
                else if ((degree >= 130f && degree < 160f) || (degree <= -200f && degree > -230f))
                {
                    curBatsmanAnim = LoftedShots[4];
                    curAnim = _BATSMAN_ANIM_ID.LOFTED_PULL;
                }
                else if ((degree >= 160f && degree < 200f) || (degree <= -160f && degree > -200f))
                {
                    curBatsmanAnim = LoftedShots[5];
                    curAnim = _BATSMAN_ANIM_ID.LOFTED_FLICK;
                }
                else if ((degree >= 200f && degree < 270f) || (degree <= -90f && degree > -160f))
                {
                    curBatsmanAnim = LoftedShots[6];
                    curAnim = _BATSMAN_ANIM_ID.LOFTED_SWEEP;
                }
                else
                {
                    curBatsmanAnim = LoftedShots[7];
                    curAnim = _BATSMAN_ANIM_ID.LOFTED_SQUARE_CUT;
                }
                break;

            case BattingControl.SHOT_TYPE.GROUNDED:
                if ((degree >= 0f && degree < 30f) || (degree <= -330f && degree > -360f))
                {
                    curBatsmanAnim = NormalShots[0];
                    curAnim = _BATSMAN_ANIM_ID.NORMAL_COVER_DRIVE;
                }
                else if ((degree >= 30f && degree < 65f) || (degree <= -295f && degree > -330f))
                {
                    curBatsmanAnim = NormalShots[1];
                    curAnim = _BATSMAN_ANIM_ID.NORMAL_OFF_DRIVE;
                }
                else if ((degree >= 65f && degree < 100f) || (degree <= -260f && degree > -295f))
                {
                    curBatsmanAnim = NormalShots[2];
                    curAnim = _BATSMAN_ANIM_ID.NORMAL_STRAIGHT_DRIVE;
                }
                else if ((degree >= 100f && degree < 130f) || (degree <= -230f && degree > -260f))
                {
                    curBatsmanAnim = NormalShots[3];
                    curAnim = _BATSMAN_ANIM_ID.NORMAL_ON_DRIVE;
                }
                else if ((degree >= 130f && degree < 160f) || (degree <= -200f && degree > -230f))
                {
                    curBatsmanAnim = NormalShots[4];
                    curAnim = _BATSMAN_ANIM_ID.NORMAL_PULL;
                }
                else if ((degree >= 160f && degree < 200f) || (degree <= -160f && degree > -200f))
                {
                    curBatsmanAnim = NormalShots[5];
                    curAnim = _BATSMAN_ANIM_ID.NORMAL_FLICK;
                }
                else if ((degree >= 200f && degree < 270f) || (degree <= -90f && degree > -160f))
                {
                    curBatsmanAnim = NormalShots[6];
                    curAnim = _BATSMAN_ANIM_ID.NORMAL_SWEEP;
                }
                else
                {
                    curBatsmanAnim = NormalShots[7];
                    curAnim = _BATSMAN_ANIM_ID.NORMAL_SQUARE_CUT;
                }
                break;

            case BattingControl.SHOT_TYPE.DEFENSIVE:
                // Defensive shots use three wider bands. Angles within 45 degrees of 0 or ±360
                // give the off drive. [45,135) and [225,315), plus their negative ranges, give the
                // straight drive. The rest, around ±180, gives the on drive.
                if ((degree >= 0f && degree < 45f) || (degree <= 0f && degree > -45f)
                    || (degree >= 315f && degree < 360f) || (degree <= -315f && degree > -360f))
                {
                    curBatsmanAnim = DefenseShots[0];
                    curAnim = _BATSMAN_ANIM_ID.DEFENCE_OFF_DRIVE;
                }
                else if ((degree >= 45f && degree < 135f) || (degree <= -45f && degree > -135f)
                    || (degree >= 225f && degree < 315f) || (degree <= -225f && degree > -315f))
                {
                    curBatsmanAnim = DefenseShots[1];
                    curAnim = _BATSMAN_ANIM_ID.DEFENCE_STRAIGHT_DRIVE;
                }
                else
                {
                    curBatsmanAnim = DefenseShots[2];
                    curAnim = _BATSMAN_ANIM_ID.DEFENCE_ON_DRIVE;
                }
                break;
        }

        // playingShot is set after the shot starts and cleared by OnAnimCycleEnd when its cycle
        // finishes.
        curBatsmanAnim.PlayAnim(false);
        MoveBatsman(GamePlayController.GetInstance().BattingUI.MoveBatsman.MoveOffset());
        playingShot = true;
    }

    internal _ShotHitData GetHitData(float dirOffset, float rangeExtention)
    {
        _ShotHitData data = new _ShotHitData();
        // Connection defaults to true and is cleared only when dirOffset falls outside the shot's
        // allowed window, widened by rangeExtention on both sides. The three defensive shots have
        // no window and always connect. Example: a grounded cover drive with rangeExtention 10
        // connects for dirOffset in [20, 200].
        data.shouldConnect = true;
        // The per-shot pivot for the direction error below. Straight drives use 1 rather than 0,
        // because with 0 the error term would be 0 for any nonzero dirOffset and undefined at 0.
        float dirShift = 1f;

        switch (curAnim)
        {
            case _BATSMAN_ANIM_ID.NORMAL_COVER_DRIVE:
                data.speed = NormalHitSpeed[0];
                data.direction = NormalDirection[0];
                data.elevation = NormalElevation[0];
                if(dirOffset < (30f - rangeExtention) || dirOffset > (190f + rangeExtention))
                {
                    data.shouldConnect = false;
                }
                dirShift = 60f;
                break;
            case _BATSMAN_ANIM_ID.NORMAL_OFF_DRIVE:
                data.speed = NormalHitSpeed[1];
                data.direction = NormalDirection[1];
                data.elevation = NormalElevation[1];
                if (dirOffset < (0 - rangeExtention) || dirOffset > (140 + rangeExtention))
                {
                    data.shouldConnect = false;
                }
                dirShift = 40f;
                break;
            case _BATSMAN_ANIM_ID.NORMAL_STRAIGHT_DRIVE:
                data.speed = NormalHitSpeed[2];
                data.direction = NormalDirection[2];
                data.elevation = NormalElevation[2];
                if (dirOffset < (-100 - rangeExtention) || dirOffset > (100 + rangeExtention))
                {
                    data.shouldConnect = false;
                }
                dirShift = 1f;
                break;
            case _BATSMAN_ANIM_ID.NORMAL_ON_DRIVE:
                data.speed = NormalHitSpeed[3];
                data.direction = NormalDirection[3];
                data.elevation = NormalElevation[3];
                if (dirOffset < (-130 - rangeExtention) || dirOffset > (10 + rangeExtention))
                {
                    data.shouldConnect = false;
                }
                dirShift = -65f;
                break;
            case _BATSMAN_ANIM_ID.NORMAL_PULL:
                data.speed = NormalHitSpeed[4];
                data.direction = NormalDirection[4];
                data.elevation = NormalElevation[4];
                if (dirOffset < (-150 - rangeExtention) || dirOffset > (60 + rangeExtention))
                {
                    data.shouldConnect = false;
                }
                dirShift = -30f;
                break;
            case _BATSMAN_ANIM_ID.NORMAL_FLICK:
                data.speed = NormalHitSpeed[5];
                data.direction = NormalDirection[5];
                data.elevation = NormalElevation[5];
                if (dirOffset < (-190 - rangeExtention) || dirOffset > (30 + rangeExtention))
                {
                    data.shouldConnect = false;
                }
                dirShift = -95f;
                break;
            case _BATSMAN_ANIM_ID.NORMAL_SWEEP:
                data.speed = NormalHitSpeed[6];
                data.direction = NormalDirection[6];
                data.elevation = NormalElevation[6];
                if (dirOffset < (-200 - rangeExtention) || dirOffset > (20 + rangeExtention))
                {
                    data.shouldConnect = false;
                }
                dirShift = -125f;
                break;
            case _BATSMAN_ANIM_ID.NORMAL_SQUARE_CUT:
                data.speed = NormalHitSpeed[7];
                data.direction = NormalDirection[7];
                data.elevation = NormalElevation[7];
                if (dirOffset < (40 - rangeExtention) || dirOffset > (200 + rangeExtention))
                {
                    data.shouldConnect = false;
                }
                dirShift = 125f;
                break;
            case _BATSMAN_ANIM_ID.LOFTED_COVER_DRIVE:
                data.speed = LoftedHitSpeed[0];
                data.direction = LoftedDirection[0];
                data.elevation = LoftedElevation[0];
                if (dirOffset < (40 - rangeExtention) || dirOffset > (190 + rangeExtention))
                {
                    data.shouldConnect = false;
                }
                dirShift = 105f;
                break;
            case _BATSMAN_ANIM_ID.LOFTED_OFF_DRIVE:
                data.speed = LoftedHitSpeed[1];
                data.direction = LoftedDirection[1];
                data.elevation = LoftedElevation[1];
                if (dirOffset < (0 - rangeExtention) || dirOffset > (150 + rangeExtention))
                {
                    data.shouldConnect = false;
                }
                dirShift = 70f;
                break;
            case _BATSMAN_ANIM_ID.LOFTED_STRAIGHT_DRIVE:
                data.speed = LoftedHitSpeed[2];
                data.direction = LoftedDirection[2];
                data.elevation = LoftedElevation[2];
                if (dirOffset < (-100 - rangeExtention) || dirOffset > (120 + rangeExtention))
                {
                    data.shouldConnect = false;
                }
                dirShift = 30f;
                break;
            case _BATSMAN_ANIM_ID.LOFTED_ON_DRIVE:
                data.speed = LoftedHitSpeed[3];
                data.direction = LoftedDirection[3];
                data.elevation = LoftedElevation[3];
                if (dirOffset < (-120 - rangeExtention) || dirOffset > (100 + rangeExtention))
                {
                    data.shouldConnect = false;
                }
                dirShift = -35f;
                break;
            case _BATSMAN_ANIM_ID.LOFTED_PULL:
                data.speed = LoftedHitSpeed[4];
                data.direction = LoftedDirection[4];
                data.elevation = LoftedElevation[4];
                if (dirOffset < (-130 - rangeExtention) || dirOffset > (80 + rangeExtention))
                {
                    data.shouldConnect = false;
                }
                dirShift = -30f;
                break;
            case _BATSMAN_ANIM_ID.LOFTED_FLICK:
                data.speed = LoftedHitSpeed[5];
                data.direction = LoftedDirection[5];
                data.elevation = LoftedElevation[5];
                if (dirOffset < (-170 - rangeExtention) || dirOffset > (40 + rangeExtention))
                {
                    data.shouldConnect = false;
                }
                dirShift = -70f;
                break;
            case _BATSMAN_ANIM_ID.LOFTED_SWEEP:
                data.speed = LoftedHitSpeed[6];
                data.direction = LoftedDirection[6];
                data.elevation = LoftedElevation[6];
                if (dirOffset < (-200 - rangeExtention) || dirOffset > (20 + rangeExtention))
                {
                    data.shouldConnect = false;
                }
                dirShift = -120f;
                break;
            case _BATSMAN_ANIM_ID.LOFTED_SQUARE_CUT:
                data.speed = LoftedHitSpeed[7];
                data.direction = LoftedDirection[7];
                data.elevation = LoftedElevation[7];
                if (dirOffset < (40 - rangeExtention) || dirOffset > (200 + rangeExtention))
                {
                    data.shouldConnect = false;
                }
                dirShift = 115f;
                break;
            case _BATSMAN_ANIM_ID.DEFENCE_OFF_DRIVE:
                data.speed = DefenceHitSpeed[0];
                data.direction = DefenceDirection[0];
                data.elevation = DefenceElevation[0];
                dirShift = 60f;
                break;
            case _BATSMAN_ANIM_ID.DEFENCE_STRAIGHT_DRIVE:
                data.speed = DefenceHitSpeed[1];
                data.direction = DefenceDirection[1];
                data.elevation = DefenceElevation[1];
                dirShift = 1f;
                break;
            case _BATSMAN_ANIM_ID.DEFENCE_ON_DRIVE:
                data.speed = DefenceHitSpeed[2];
                data.direction = DefenceDirection[2];
                data.elevation = DefenceElevation[2];
                dirShift = -60f;
                break;
        }
        // offsetMult = (1 - d/(d - s))·r, with r random in [2,20]. For a grounded cover drive (s
        // 60), d 0 gives r, d 30 gives 2r, d 59 gives 60r and d 61 gives -60r. The sign therefore
        // flips across s, and values near s hit the ±20 clamp. When d equals s, the division by
        // zero yields negative infinity, which the clamp turns into -20.
        float offsetMult = (1f - (dirOffset / (dirOffset - dirShift))) * UnityEngine.Random.Range(2f, 20f);
        if (offsetMult < -20f)
        {
            offsetMult = -20f;
        }
        else if (offsetMult > 20f)
        {
            offsetMult = 20f;
        }
        // The signed value bends the direction; only its size is used after this point.
        data.direction += offsetMult;
        if (offsetMult < 0)
        {
            offsetMult *= -1f;
        }
        // SUPER_SHOT forces a connection and removes the speed and elevation penalty, but the
        // direction has already been shifted above.
        if (GamePlayController.GetInstance().HudElements.PowerUpUI.CheckActive(PowerUpData.PW_ID.SUPER_SHOT))
        {
            offsetMult = 0f;
            data.shouldConnect = true;
        }
        // At an offsetMult of 20, speed drops 30% and elevation 10%, so a grounded cover drive
        // goes from 32 to 22.4 and from 6 to 5.4. At 10 it goes to 27.2 and 5.7.
        data.speed = data.speed * (1f - ((offsetMult / 20f) * 0.3f));
        data.elevation = data.elevation * (1f - ((offsetMult / 20f) * 0.1f));

        data.perfectFrame = PerfectConnectFrame[(int)curAnim];
        // The frame the shot animation is showing at the moment of the call, while perfectFrame is
        // the table value for the shot.
        data.connectFrame = curBatsmanAnim.GetActiveFrameIndex();
        return data;
    }

    public void OnAnimCycleEnd(AnimationManager anim)
    {
        // The end of any animation cycle clears playingShot. Only the end of the getting-ready
        // pose chains into the stance, which is played with true where every other pose passes
        // false.
        playingShot = false;
        if (curAnim.Equals(_BATSMAN_ANIM_ID.GETTING_READY))
        {
            curBatsmanAnim.Reset();
            curBatsmanAnim = Stance;
            curAnim = _BATSMAN_ANIM_ID.STANCE;
            curBatsmanAnim.PlayAnim(true);
            // The stance is a separate object, so the current offset is applied to it again.
            MoveBatsman(GamePlayController.GetInstance().BattingUI.MoveBatsman.MoveOffset());
        }
    }

    public void OnFrameEventTrigger(AnimationManager anim, FrameManager frame)
    {        
    }

    internal void MoveBatsman(float x)
    {
        // Only the local x changes; y and z keep the animation object's own values.
        Vector3 pos = curBatsmanAnim.transform.localPosition;
        pos.x = x;
        curBatsmanAnim.transform.localPosition = pos;
    }

    internal Vector3 GetBatsmanPosition()
    {
        // Reads the current animation's position, so the result follows whichever pose is active.
        return curBatsmanAnim.transform.localPosition;
    }
}
