/*
 * Runs a cricket match one delivery at a time. Start places the ground and turns on either the
 * batting or the bowling controls. InitiateNextBall randomizes where and how the ball is bowled,
 * StartBallCycle starts the bowler and zooms the ground, and FixedUpdate checks on each physics
 * step whether the batsman's shot connects. The paused and ballCollideBat flags are shared by
 * these steps: the coroutine waits while the game is paused, and a bat hit stops both the ground
 * zoom and further hit checks. EndBallCycle either returns to the menu when the challenge is
 * complete or resets every actor through ResetBallCycle, which bowls the next ball when the user
 * is batting.
 */
using GoogleMobileAds.Api;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GamePlayController : MonoBehaviour
{
    public enum _OUT_TYPE
    {
        BOWLED,
        CAUGHT,
        RUNOUT,
        NOT_OUT
    }

    /// <summary>
    /// BallResult.ShowResult switches on the runs + 1: -1 (out) is OUT, 0 is DOT, 6 is SIX.
    /// </summary>
    public enum _SCORE_INDECATOR
    {
        OUT = 0,
        DOT = 1,
        SINGLE = 2,
        DOUBLE = 3,
        TRIPLE = 4,
        FOUR = 5,
        /// <summary>
        /// No member has the value 6, so a five-run result has no named indicator.
        /// </summary>
        SIX = 7
    }


    public float StrikerWicketPos;
    
    /// <summary>
    /// Centre of the vertical window, in the ball's local y, inside which CheckBatHit lets a shot
    /// connect.
    /// </summary>
    public float StrikerBatPos;


    public float WicketKeeperPos;

    public float ScaleFactor100p = 0.0227f;
    
    public Vector3 InitialGroundPos;
    public Vector3 InitialGroundScale;

    /// <summary>
    /// Centre and semi-axes of the boundary ellipse that CheckPositionOutOfBoundary tests against.
    /// </summary>
    public Vector2 GroundOrigin;
    public Vector2 GroundSize;

    /// <summary>
    /// Assigned in Awake with no duplicate check, so GetInstance returns the controller that woke
    /// most recently, or null before any has woken.
    /// </summary>
    private static GamePlayController _instance;

    /// <summary>
    /// Starts true in Awake, so FixedUpdate skips hit checks and StartBallCycle waits until
    /// SetPauseState(false) is called.
    /// </summary>
    private bool paused;

    private bool userBatting;

    public bool GamePaused => paused;
    public bool UserBattingInnings => userBatting;
    public bool CheckBallHit => ballCollideBat;



    public WicketManager Wickets;
    public BattingControl BattingUI;
    public BowlingControl BowlingUI;
    public BatsmanManager Batsman;
    public BowlerManager Bowler;
    public KeeperManager Keeper;
    public FielderManager Fielders;
    public UmpireManager Umpire;
    public BallDynamics Ball;

    public HUDManager HudElements;

    public NextBallInfo NextBallPause;

    public PauseScreen PauseMenu;

    public GameObject FieldGround;
    public GameObject PauseButton;

    public ParticleEffect ParticlaEmmitingSystem;

    /// <summary>
    /// Half-height of the hit window around StrikerBatPos. Awake sets it to 80, and timing
    /// power-ups widen it per shot without changing this field.
    /// </summary>
    private float batHitRegionRange;

    private bool ballCollideBat;

    private bool wicketCollisionChecked;

    /// <summary>
    /// Hides both control panels so that Start can enable only the one that matches userBatting. It
    /// also sets the static instance early, so other components can reach it in their own Start.
    /// </summary>
    private void Awake()
    {
        wicketCollisionChecked = false;

        ballCollideBat = false;
        batHitRegionRange = 80.0f;

        paused = true;
        userBatting = true;

        BattingUI.gameObject.SetActive(false);
        BowlingUI.gameObject.SetActive(false);

        _instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Puts the ground back in its starting pose, so the zoom in StartBallCycle always starts
        // from the same place.
        FieldGround.transform.localPosition = InitialGroundPos;
        FieldGround.transform.localScale = InitialGroundScale;

        if (userBatting)
        {
            BowlingUI.Reset();
            BattingUI.gameObject.SetActive(true);
            BattingUI.SetUIControlState(true);

            // Builds the bowler-style and side labels for the next-ball panel. EndBallCycle
            // repeats this and passes false instead of true.
            string speed = string.Empty;
            if(Bowler.CurrentBowler.type == BowlerAttribute.BOWLER_TYPE.FAST)
            {
                speed = "Right Arm Fast";
            } else
            {
                speed = "Off Spin";
            }

            string pos = string.Empty;
            if(Bowler.OverTheWicket)
            {
                pos = "Over the Wicket";
            } else
            {
                pos = "Round the Wicket";
            }
            NextBallPause.ShowNextBallInfo(speed, pos, true);
        }
        else
        {
            BattingUI.SwipwBatting.gameObject.SetActive(false);
            BattingUI.SetUIControlState(false);
            BowlingUI.gameObject.SetActive(true);
            BowlingUI.StartBowlingControl();
        }
        // Stores the current challenge's batting and bowling team ids in TeamData.
        TeamData.FrameRefTeamBatting = ChallengeManager.GetInstance().CurrentChallenge.battingTeamId;
        TeamData.FrameRefTeamBowling = ChallengeManager.GetInstance().CurrentChallenge.bowlingTeamId;
    }

    public void InitiateNextBall()
    {
        // Chooses a random length, then shifts the line in proportion to how far down that range
        // the length falls. For example, with a length range of 100 to 200 and a roll of 150, the
        // fraction is 0.5; if LineEndBottom − LineEndTop is 20, then 10 is added to a random line
        // between PitchLineStart and PitchLineEndTop.
        float pitchLengthRandom = Random.Range(Bowler.PitchLengthStart, Bowler.PitchLengthEnd);
        float pitchLengthLineEnd = (pitchLengthRandom - Bowler.PitchLengthStart) / (Bowler.PitchLengthEnd - Bowler.PitchLengthStart) * (Bowler.PitchLineEndBottom - Bowler.PitchLineEndTop);
        float pitchLengthLineStart = Random.Range(Bowler.PitchLineStart, Bowler.PitchLineEndTop) + pitchLengthLineEnd;
        
        Ball.SetPitchPoint(new Vector3(pitchLengthLineStart, pitchLengthRandom, 0));
        
        Ball.SetBowlerParameters(Bowler.CurrentBowler, true);
        
        float speedValue = Random.Range(0.2f, 1.0f);
        float sideValue = Random.Range(-0.5f, 0.5f);
        float afterTouch = Random.Range(-0.6f, 0.3f);
        float bounceFactor = Random.Range(20.0f, 80.0f);

        // Fast bowlers get a random sideways value and no after-touch. Others get 70% of the
        // rolled speed, no side value, a random after-touch from −0.6 to 0.3, and double the
        // bounce factor.
        if(Bowler.CurrentBowler.type == BowlerAttribute.BOWLER_TYPE.FAST)
        {
            Ball.SetBowlingParameter(speedValue, sideValue, 0, bounceFactor);
        } else
        {
            Ball.SetBowlingParameter(speedValue * 0.7f, 0, afterTouch, bounceFactor * 2);
        }
        StartCoroutine(StartBallCycle());
    }

    IEnumerator StartBallCycle()
    {
        // Waits two seconds, then keeps waiting as long as the game is paused, before the bowler
        // starts running.
        yield return new WaitForSeconds(2.0f);
        while(paused)
        {
            yield return new WaitForSeconds(Time.deltaTime);
        }
        Bowler.StartBowlerRun();
        Keeper.KeeperReady();
        Batsman.MakeBatsmanReady();

        yield return new WaitForSeconds(0.95f);

        Vector3 target = Vector3.zero;
        target.y = -100.0f;

        // Moves the ground 5% of the remaining gap toward y = −100 and scale 1 on each unpaused
        // step. For example, a gap of 200 becomes 190, then 180.5. The loop runs only while the
        // ground is more than one unit below the target, and it stops as soon as the bat connects.
        while(FieldGround.transform.localPosition.y < (target.y - 1.0f) && !ballCollideBat)
        {
            if(!paused)
            {
                FieldGround.transform.localScale = Vector3.Lerp(FieldGround.transform.localScale, Vector3.one, 0.05f);
                FieldGround.transform.localPosition = Vector3.Lerp(FieldGround.transform.localPosition, target, 0.05f);
                yield return new WaitForSeconds(Time.fixedDeltaTime);
            } else
            {
                yield return new WaitForSeconds(Time.deltaTime);
            }
        }
        // Snaps to the final pose only when no hit stopped the zoom. After a hit, the ground stays
        // where the loop left it.
        if(!ballCollideBat)
        {
            FieldGround.transform.localPosition = target;
            FieldGround.transform.localScale = Vector3.one;
        }
        yield return null;
    }

    internal void EndBallCycle()
    {
        // Pausing first stops FixedUpdate from checking bat hits while the delivery is being
        // closed.
        paused = true;

        // When the challenge is complete, the method returns before any reset, so no further ball
        // is set up.
        if(ChallengeManager.GetInstance().CheckChallengeComplete().isValid)
        {
            LoadMenu();
            return;
        }

        Ball.ResetBall();
        // Stops any StartBallCycle that is still running, so its ground zoom cannot fight the
        // reset in ResetBallCycle.
        StopAllCoroutines();
        StartCoroutine(ResetBallCycle());

        if (userBatting)
        {
            string speed = string.Empty;
            if (Bowler.CurrentBowler.type == BowlerAttribute.BOWLER_TYPE.FAST)
            {
                speed = "Right Arm Fast";
            }
            else
            {
                speed = "Off Spin";
            }

            string pos = string.Empty;
            if (Bowler.OverTheWicket)
            {
                pos = "Over the Wicket";
            }
            else
            {
                pos = "Round the Wicket";
            }
            NextBallPause.ShowNextBallInfo(speed, pos, false);
        }
    }

    internal void LoadMenu()
    {
        // Asks for an interstitial ad, then switches to the menu state after a 0.5-second delay.
        AdHelper.GetInstance().ShowInterstitialAd();

        StartCoroutine(LoadMenuScene());
    }

    IEnumerator LoadMenuScene()
    {
        yield return new WaitForSeconds(0.5f);
        RootGameController.GetController().ChangeState(RootGameController._GAME_STATE.MENU);
    }

    internal void SetUserBowlInput(float degree, float swipeLength)
    {
        // The cosine maps the swipe angle to a value from −1 to 1: 0° gives 1, 90° gives 0 and
        // 180° gives −1. Fast bowlers use it as sideways movement, others as after-touch, and
        // bounce is fixed at 2.
        float swipeDir = Mathf.Cos(degree * Mathf.Deg2Rad);
        float speedValue = Bowler.GetSpeedFactor();

        if(Bowler.CurrentBowler.type == BowlerAttribute.BOWLER_TYPE.FAST)
        {
            Ball.SetBowlingParameter(speedValue, swipeDir, 0, 2.0f);
        } else
        {
            Ball.SetBowlingParameter(speedValue, 0, swipeDir, 2.0f);
        }
    }

    IEnumerator ResetBallCycle()
    {
        // Resets every actor and UI panel, clears the hit flags and restores the ground, then
        // waits 0.2 seconds.
        Batsman.Reset();
        Bowler.Reset();
        Keeper.Reset();
        Fielders.Reset();
        Wickets.ResetWickets();
        BattingUI.Reset();
        BowlingUI.Reset();

        Umpire.Reset();

        wicketCollisionChecked = false;
        ballCollideBat = false;

        FieldGround.transform.localPosition = InitialGroundPos;
        FieldGround.transform.localScale = InitialGroundScale;

        yield return new WaitForSeconds(0.2f);

        // Only a batting user gets an automatic next ball. In the bowling branch, this coroutine
        // does not start a delivery.
        if (userBatting)
        {
            InitiateNextBall();
        }
    }

    private void FixedUpdate()
    {
        if(paused)
        {
            return;
        }

        CheckBatHit();
    }

    public static GamePlayController GetInstance()
    {
        return _instance;
    }

    private void CheckBatHit()
    {
        // Returns at once after a hit has been registered for this delivery, or while no shot is
        // being played.
        if(ballCollideBat || !Batsman.isPlayingShot)
        {
            return;
        }
        
        Vector3 ballPos = Ball.transform.localPosition;
        float hitRange = batHitRegionRange;
        // Only the strongest active timing power-up counts. Against the base 80, gold gives 120,
        // silver 96 and iron 88.
        if(HudElements.PowerUpUI.CheckActive(PowerUpData.PW_ID.GOLD_TIMING))
        {
            hitRange *= 1.5f;
        }
        else if (HudElements.PowerUpUI.CheckActive(PowerUpData.PW_ID.SILVER_TIMING))
        {
            hitRange *= 1.2f;
        }
        else if (HudElements.PowerUpUI.CheckActive(PowerUpData.PW_ID.IRON_TIMING))
        {
            hitRange *= 1.1f;
        }

        // Horizontal distance between the ball and the batsman's current sideways offset. Accuracy
        // power-ups shrink it below.
        float connectOffset = ballPos.x - BattingUI.MoveBatsman.MoveOffset();
        

        // A ball outside StrikerBatPos ± hitRange cannot connect unless SUPER_SHOT is active.
        if (ballPos.y < StrikerBatPos - hitRange || ballPos.y > StrikerBatPos + hitRange)
        {
            if(!HudElements.PowerUpUI.CheckActive(PowerUpData.PW_ID.SUPER_SHOT))
                return;
        }

        // This would cause only hit when the ball is in certain region only

        float eliminateRegionPer = 0;
        if(HudElements.PowerUpUI.CheckActive(PowerUpData.PW_ID.GOLD_ACCURACY))
        {
            // Gold halves the offset and passes 120 to GetHitData as eliminateRegionPer. Silver
            // uses 0.8 and 80, iron uses 0.9 and 40, and with none active the values are 1 and 0.
            connectOffset *= 0.5f;
            eliminateRegionPer = 120.0f;
        }
        else if (HudElements.PowerUpUI.CheckActive(PowerUpData.PW_ID.SILVER_ACCURACY))
        {
            connectOffset *= 0.8f;
            eliminateRegionPer = 80.0f;

        }
        else if (HudElements.PowerUpUI.CheckActive(PowerUpData.PW_ID.IRON_ACCURACY))
        {
            connectOffset *= 0.9f;
            eliminateRegionPer = 40.0f;

        }

        Debug.Log("Ball connect offset: " + connectOffset);
        BatsmanManager._ShotHitData shotHit = Batsman.GetHitData(connectOffset, eliminateRegionPer);
        // The hit goes ahead only when GetHitData reports shouldConnect, or when SUPER_SHOT
        // overrides that result.
        if (!shotHit.shouldConnect && !HudElements.PowerUpUI.CheckActive(PowerUpData.PW_ID.SUPER_SHOT))
        {
            return;
        }

        SoundHelper.GetInstance().PlaySFX(SoundHelper.SOUND_FILE_ID.SFX_BALL_HIT);

        // Bands: above 3 is late, 2–3 just late, −1..1 perfect, −3..−2 just early, below −3 early.
        int timingOffset = shotHit.perfectFrame - shotHit.connectFrame;
        // Swipe strength is the swipe length as a fraction of 40% of the screen width. On a
        // 1080-pixel-wide screen, a 216-pixel swipe gives 0.5.
        float playBatPos = BattingUI.SwipwBatting.SwipeDistance / (Screen.width * 0.4f);

        // SUPER_SHOT forces perfect timing and full strength.
        if (HudElements.PowerUpUI.CheckActive(PowerUpData.PW_ID.SUPER_SHOT))
        {
            timingOffset = 0;
            playBatPos = 1.0f;
        }

        // For example, perfectFrame 10 and connectFrame 6 give an offset of 4, which counts as
        // late: strength × 0.7 and elevation × 0.8.
        if (timingOffset > 3)
        {
            playBatPos *= 0.7f;
            shotHit.elevation *= 0.8f;
            HudElements.BallCycleFeedBack.ShowTiming(BallResult._HIT_TIMING.LATE);
        }
        else if (timingOffset > 1 && timingOffset <= 3)
        {
            playBatPos *= 0.85f;
            shotHit.elevation *= 0.9f;
            HudElements.BallCycleFeedBack.ShowTiming(BallResult._HIT_TIMING.JUST_LATE);
        }
        else if (timingOffset >= -1 && timingOffset <= 1)
        {
            HudElements.BallCycleFeedBack.ShowTiming(BallResult._HIT_TIMING.PERFECT);
        }
        else if (timingOffset >= -3 && timingOffset < -1)
        {
            playBatPos *= 0.85f;
            shotHit.speed *= 0.85f;
            shotHit.elevation *= 1.15f;
            HudElements.BallCycleFeedBack.ShowTiming(BallResult._HIT_TIMING.JUST_EARLY);
        }
        else
        {
            playBatPos *= 0.7f;
            shotHit.speed *= 0.6f;
            shotHit.elevation *= 1.3f;
            HudElements.BallCycleFeedBack.ShowTiming(BallResult._HIT_TIMING.EARLY);
        }

        // The cap is applied after the timing penalty, so a swipe longer than 40% of the width
        // that is also badly timed can still end above a shorter swipe with the same timing.
        if (playBatPos > 1.0f)
            playBatPos = 1.0f;

        // Strength scales both values. Strength 0.5 with a late hit gives 0.35, so speed ends at ×
        // 0.35 and elevation at × 0.8 × 0.35 = × 0.28.
        shotHit.speed *= playBatPos;
        shotHit.elevation *= playBatPos;
        float shotSpin = 0.0f;

        Ball.SetBallHitParameter(shotSpin, shotHit.elevation, shotHit.speed, shotHit.direction);

        BattingUI.SetUIControlState(false);
        BattingUI.Rbtw.gameObject.SetActive(true);

        // Setting this flag ends the ground-zoom loop in StartBallCycle and makes later
        // CheckBatHit calls return at once until ResetBallCycle clears it.
        ballCollideBat = true;

        Fielders.SelectProperFielder();
    }

    internal bool CheckPositionOutOfBoundary(Vector2 pos)
    {
        // Standard ellipse test. With origin (0,0), size (100,80) and pos (60,60), the value is
        // 0.36 + 0.5625 = 0.9225, so the point is inside; any value above 1 is outside.
        float ellipseValue = (Mathf.Pow(pos.x - GroundOrigin.x, 2) / Mathf.Pow(GroundSize.x, 2)) +
            (Mathf.Pow(pos.y - GroundOrigin.y, 2) / Mathf.Pow(GroundSize.y, 2));
        return ellipseValue > 1;
    }

    internal void SetPauseState(bool state)
    {
        paused = state;
        // The pause button is hidden while paused, so OnGamePause cannot be triggered again from
        // it.
        if(paused)
        {
            PauseButton.SetActive(false);
        } else
        {
            PauseButton.SetActive(true);
        }
    }

    public void OnGamePause()
    {

        SetPauseState(true);
        // If the next-ball panel was open, it is hidden, and the pause menu is told so through the
        // true argument.
        if(NextBallPause.gameObject.activeInHierarchy)
        {
            NextBallPause.gameObject.SetActive(false);
            PauseMenu.UpdatePauseDta(true);
        } else
        {
            PauseMenu.UpdatePauseDta(false);
        }
        PauseMenu.gameObject.SetActive(true);
    }
}
