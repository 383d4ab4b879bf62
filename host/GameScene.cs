using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The "Game" scene: the batting match, built from the first commit's scripts. Ground units: the
/// striker's bat at y 0, the bowler's crease 700 up the pitch, the off side at +x, 25 to the metre
/// (the six distance); the ground MiniGround maps is 4586.4 × 3376.8 about the striker, and the
/// rope inside it an ellipse of 1800 × 1400 half-axes, which a well-timed lofted drive clears.
/// </summary>
public static class GameScene
{
    private const int FielderCount = 9;

    public static void Build()
    {
        GameObject root = Root("Game");
        // First child, so the controller wakes before BattingControl and SwipeControl ask for it.
        GameObject gamePlay = Child(root, "GamePlay");
        GameObject ground = Child(root, "FieldGround");
        // Prefabs: Instantiate copies them; under a hidden holder they never run themselves.
        GameObject prefabs = Child(root, "Prefabs", false);

        WicketManager wickets = Add<WicketManager>(ground, "Wickets", true, w => w.WicketRect = new Rect(-20, -40, 40, 60));
        UmpireManager umpire = Add<UmpireManager>(ground, "Umpire");
        BowlerManager bowler = Add<BowlerManager>(ground, "Bowler", true, b =>
        {
            // Run-ups release on frame 15 (fast) and 11 (off-spin).
            b.FastBowler_RO = Anim(b, "FastBowler_RO", 16, 0.1f);
            b.FastBowler_RR = Anim(b, "FastBowler_RR", 16, 0.1f);
            b.OffSpinBowler_RO = Anim(b, "OffSpinBowler_RO", 16, 0.1f);
            b.OffSpinBowler_RR = Anim(b, "OffSpinBowler_RR", 16, 0.1f);
            b.FastPos_RO = new Vector2(-60, 1100);
            b.FastPos_RR = new Vector2(60, 1100);
            b.OffSpinPos_RO = new Vector2(-60, 850);
            b.OffSpinPos_RR = new Vector2(60, 850);
            b.PitchLengthStart = 150;
            b.PitchLengthEnd = 350;
            b.PitchLineStart = -30;
            b.PitchLineEndTop = 30;
            b.PitchLineEndBottom = 40;
        });
        KeeperManager keeper = Add<KeeperManager>(ground, "Keeper", true, k =>
        {
            k.KeeperIdle = Anim(k, "KeeperIdle", 5, 0.1f);
            k.KeeperSit = Anim(k, "KeeperSit", 5, 0.1f);
            k.KeeperKeepNormal = Anim(k, "KeeperKeepNormal", 5, 0.1f);
            k.KeeperKeepJump = Anim(k, "KeeperKeepJump", 5, 0.1f);
        });
        BatsmanManager batsman = Add<BatsmanManager>(ground, "Batsman", true, b =>
        {
            b.NormalShots = Anims(b, "NormalShots", 8, 12, 0.06f);
            b.LoftedShots = Anims(b, "LoftedShots", 8, 12, 0.06f);
            b.DefenseShots = Anims(b, "DefenseShots", 3, 12, 0.06f);
        });
        FielderManager fielders = Add<FielderManager>(ground, "Fielders", true, m =>
        {
            m.FielderRunSpeed = 5;
            m.AllFielders = new Fielder[FielderCount];
            for (int i = 0; i < FielderCount; i++)
            {
                m.AllFielders[i] = Add<Fielder>(m, "AllFielders" + i, true, f =>
                {
                    f.IdleAnimations = Clips(f, "Idle_", 2);
                    f.RunAction = Add<FielderActionAnim>(f, "RunAction", true, a => a.AnimationList = Clips(a, "Run_", 2));
                    // Fielder tells a finished pick-up and catch apart by "_P_" and "_C_".
                    f.CatchAction = Add<FielderActionAnim>(f, "CatchAction", true, a => a.AnimationList = Clips(a, "Catch_C_", 3));
                    f.PickUpAction = Add<FielderActionAnim>(f, "PickUpAction", true, a => a.AnimationList = Clips(a, "PickUp_P_", 3));
                    f.ThrowAction = Add<FielderActionAnim>(f, "ThrowAction", true, a =>
                    {
                        a.AnimationList = Clips(a, "Throw_", 3);
                        foreach (AnimationManager clip in a.AnimationList)
                            clip.GetComponentsInChildren<FrameManager>(true)[1].EventKey = "ReleaseBall";
                    });
                });
            }
        });
        AddTo<FieldingAttribute>(fielders.gameObject, Field);
        GameObject trail = Child(prefabs, "pf_trail");
        AddTo<Image>(trail);
        AddTo<TrailNode>(trail);
        BallDynamics ball = Add<BallDynamics>(ground, "Ball", true, b =>
        {
            b.pitchPoint = Add<PitchPoint>(b, "pitchPoint", false, p =>
            {
                p.SwingIndecators = Many<Image>(p, "SwingIndecators", 5);
                p.SpinIndecators = Many<Image>(p, "SpinIndecators", 5);
            });
            b.CollissionEffect = Child(b, "CollissionEffect", false);
            // z is the release height.
            b.BowlingPosFast = new[] { new Vector3(-60, 700, 100), new Vector3(60, 700, 100) };
            b.BowlingPosOffSpin = new[] { new Vector3(-40, 700, 80), new Vector3(40, 700, 80) };
            b.BallScreenRect = new Rect(-500, -250, 1000, 1200);
            b.GroundRectMin = new Vector2(-1800, -1400);
            b.GroundRectMax = new Vector2(1800, 1400);
            b.GroundEndScale = 0.5f;
            b.pf_trail = trail;
        });

        GameObject loadingPanel = Child(root, "LoadingPanel");
        Add<LoadingScreen>(loadingPanel, "LoadingScreen", true, l => l.LoadingDone = true);
        // The pre-match picker sits on the loading panel, which the tap that starts the match hides.
        GameObject picker = Child(loadingPanel, "PwScrollContent");
        for (var id = PowerUpData.PW_ID.GOLD_STRENGTH; id <= PowerUpData.PW_ID.IRON_TIMING; id++)
        {
            PowerUpData.PW_ID pw = id;
            Add<PowerUpSelectElement>(picker, "PowerUp_" + pw, true, e => e.PowerUpID = pw);
        }

        HUDManager hud = Add<HUDManager>(root, "HudElements", true, h =>
        {
            h.MiniGroundManager = Add<MiniGround>(h, "MiniGroundManager", true, m =>
            {
                m.FieldersPoint = new Transform[FielderCount];
                for (int i = 0; i < FielderCount; i++)
                    m.FieldersPoint[i] = Child(m, "FieldersPoint" + i).transform;
                m.MiniGroundSize = new Vector2(458.64f, 337.68f);
            });
            h.BallCycleFeedBack = Add<BallResult>(h, "BallCycleFeedBack", true, r =>
            {
                // BallResult hides the distance's parent box.
                r.SixDist = Add<Text>(Child(r, "SixDistBox"), "SixDist");
                r.TimingResultSprites = Sprites("TimingResultSprites", 7);
                r.AllResultSprite = Sprites("AllResultSprite", 6);
                r.OutSprites = Sprites("OutSprites", 3);
            });
            h.PowerUpUI = Add<MatchPowerUpSelect>(h, "PowerUpUI", true, p =>
            {
                p.PwScrollContent = picker;
                p.PwHudSlots = Many<Image>(p, "PwHudSlots", 4);
                p.PW_Icons = Sprites("PW_Icons", (int)PowerUpData.PW_ID.TOTAL_PW);
            });
            h.PwBtn_SuperShot = Add<PowerUpSelectElement>(h, "PwBtn_SuperShot", true, e => e.PowerUpID = PowerUpData.PW_ID.SUPER_SHOT);
            h.PwBtn_ReverseBall = Add<PowerUpSelectElement>(h, "PwBtn_ReverseBall", true, e => e.PowerUpID = PowerUpData.PW_ID.REVERSE_BALL);
            h.ReverseBallPopup = Child(h, "ReverseBallPopup", false);
        });

        BattingControl batting = Add<BattingControl>(root, "BattingUI", true, b =>
        {
            GameObject shotType = Child(b, "ShotTypeButton");
            AddTo<Image>(shotType);
            b.ShotTypeButton = AddTo<Button>(shotType);
            b.Rbtw = Add<RBTWControl>(b, "Rbtw", true, r =>
            {
                // The two batsmen on the HUD pitch, a pitch length apart.
                r.Batsman = Add<Image>(r, "Batsman");
                r.Batsman.transform.localPosition = new Vector3(-350, 0, 0);
                r.Runner = Add<Image>(r, "Runner");
                r.Runner.transform.localPosition = new Vector3(350, 0, 0);
                r.pitchLength = 700;
                r.groundStrikerPosStart = new Vector3(0, 0, 0);
                r.groundStrikerPosL = new Vector3(-40, 0, 0);
                r.groundStrikerPosR = new Vector3(40, 0, 0);
                r.groundRunnerPosL = new Vector3(-40, 700, 0);
                r.groundRunnerPosR = new Vector3(40, 700, 0);
                // The running figures are on the ground, so they play while the HUD control is hidden.
                r.RBTW_RunFront = Add<AnimationManager>(ground, "RBTW_RunFront");
                r.RBTW_RunBack = Add<AnimationManager>(ground, "RBTW_RunBack");
                r.RBTW_ReachFront = Add<AnimationManager>(ground, "RBTW_ReachFront");
                r.RBTW_ReachBack = Add<AnimationManager>(ground, "RBTW_ReachBack");
                r.RunnerStand = Add<AnimationManager>(ground, "RunnerStand");
            });
            // The aiming arrows show only while a swipe is under way.
            b.SwipwBatting = Add<SwipeControl>(b, "SwipwBatting", true, s =>
            {
                s.normalArrow = Add<Image>(s, "normalArrow", false);
                s.loftedArrowShadow = Add<Image>(s, "loftedArrowShadow", false);
                s.arrow_d0 = Add<Image>(s, "arrow_d0", false);
                s.arrow_d45 = Add<Image>(s, "arrow_d45", false);
                s.arrow_d90 = Add<Image>(s, "arrow_d90", false);
            });
        });
        batting.ShotTypeButton.GetComponent<Image>().sprite = batting.LoftSprite;
        BowlingControl bowling = Add<BowlingControl>(root, "BowlingUI");
        GameObject pauseButton = Child(root, "PauseButton");
        NextBallInfo nextBall = Add<NextBallInfo>(root, "NextBallPause", false);
        // The quit popup is shown while the pause screen is hidden, so it sits beside it.
        GameObject quitPopup = Child(root, "QuitPopup", false);
        PauseScreen pause = Add<PauseScreen>(root, "PauseMenu", true, p => p.QuitPopup = quitPopup);
        GameObject ribbon = Child(prefabs, "PF_Ribbon");
        AddTo<Image>(ribbon);
        AddTo<Ribbon>(ribbon);
        ParticleEffect particles = Add<ParticleEffect>(root, "ParticlaEmmitingSystem", true, p =>
        {
            p.PF_Ribbon = ribbon;
            p.RibbonSprtes = Sprites("RibbonSprtes", 4);
            p.ParticlaCount = 10;
        });

        AddTo<GamePlayController>(gamePlay, g =>
        {
            g.StrikerBatPos = 0;
            g.StrikerWicketPos = -40;
            g.WicketKeeperPos = -150;
            g.InitialGroundPos = new Vector3(0, -400, 0);
            g.InitialGroundScale = new Vector3(0.8f, 0.8f, 1);
            g.GroundOrigin = Vector2.zero;
            g.GroundSize = new Vector2(1800, 1400);
            g.Wickets = wickets;
            g.BattingUI = batting;
            g.BowlingUI = bowling;
            g.Batsman = batsman;
            g.Bowler = bowler;
            g.Keeper = keeper;
            g.Fielders = fielders;
            g.Umpire = umpire;
            g.Ball = ball;
            g.HudElements = hud;
            g.NextBallPause = nextBall;
            g.PauseMenu = pause;
            g.FieldGround = ground;
            g.PauseButton = pauseButton;
            g.ParticlaEmmitingSystem = particles;
        });

        // Every other animation: a few frames.
        foreach (AnimationManager anim in root.GetComponentsInChildren<AnimationManager>(true))
        {
            if (anim.GetComponentsInChildren<FrameManager>(true).Length == 0)
                Frames(anim, 4, 0.1f);
        }
        root.SetActive(true);
    }

    private static AnimationManager Anim(Component parent, string name, int frames, float stayTime)
    {
        AnimationManager anim = Add<AnimationManager>(parent, name);
        Frames(anim, frames, stayTime);
        return anim;
    }

    private static AnimationManager[] Anims(Component parent, string name, int count, int frames, float stayTime)
    {
        var list = new AnimationManager[count];
        for (int i = 0; i < count; i++)
            list[i] = Anim(parent, name + i, frames, stayTime);
        return list;
    }

    /// <summary>One clip a FieldingAttribute._DIRECTION_ID, in its order.</summary>
    private static AnimationManager[] Clips(Component parent, string prefix, int frames)
    {
        var list = new AnimationManager[9];
        for (int i = 0; i < list.Length; i++)
            list[i] = Anim(parent, prefix + (FieldingAttribute._DIRECTION_ID)i, frames, 0.1f);
        return list;
    }

    private static void Frames(AnimationManager anim, int count, float stayTime)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject frame = Child(anim, "Frame" + i);
            AddTo<Image>(frame);
            AddTo<FrameManager>(frame, f => f.StayTime = stayTime);
        }
    }

    /// <summary>
    /// Field positions in ground units (slips and keeper behind the striker at −y, the deep
    /// fielders inside the boundary ellipse) and six field sets of one position a fielder.
    /// </summary>
    private static void Field(FieldingAttribute a)
    {
        a.AllFieldPostions = new[]
        {
            new Vector2(110, -170), new Vector2(170, -160), new Vector2(230, -140),         // slips
            new Vector2(90, -110), new Vector2(-60, -170), new Vector2(-150, 20),           // short slip, leg slip, short leg
            new Vector2(150, 20), new Vector2(110, 180), new Vector2(-110, 180),            // silly point, mid-off, mid-on
            new Vector2(380, -100), new Vector2(-380, -100),                                // gully, leg gully
            new Vector2(450, -600), new Vector2(-350, -350), new Vector2(-650, -200),       // deep slip, short fine leg, backward square leg
            new Vector2(-700, 0), new Vector2(-350, 0),                                     // square leg, short square leg
            new Vector2(-650, 400), new Vector2(-350, 250), new Vector2(-800, 550),         // mid-wicket, short, extra
            new Vector2(-300, 800), new Vector2(300, 800),                                  // mid-on, mid-off
            new Vector2(650, 450), new Vector2(400, 300), new Vector2(700, 250),            // extra cover, short extra cover, cover
            new Vector2(400, 150), new Vector2(700, 0), new Vector2(650, -200),             // short cover, point, backward point
            new Vector2(500, -450), new Vector2(-450, 1150), new Vector2(450, 1150),        // short third man, long-on, long-off
            new Vector2(1100, 800), new Vector2(1400, 500), new Vector2(1550, 0),           // deep extra cover, deep cover, deep point
            new Vector2(1450, -400), new Vector2(850, -1000),                               // deep backward point, third man
            new Vector2(-250, -1200), new Vector2(-700, -1050), new Vector2(-1150, -800),   // fine legs, long leg
            new Vector2(-1550, -250), new Vector2(-1400, 450), new Vector2(-1050, 850),     // deep square leg, deep mid-wicket, extra deep
        };
        a.FieldSet1 = Set("SLIP_1 SLIP_2 GULLY POINT COVER MID_OFF MID_ON SQUARE_LEG DEEP_FINE_LEG");
        a.FieldSet2 = Set("SLIP_1 POINT COVER MID_OFF MID_ON MID_WICKET SQUARE_LEG THIRD_MAN DEEP_FINE_LEG");
        a.FieldSet3 = Set("POINT COVER MID_OFF MID_ON MID_WICKET DEEP_SQUARE_LEG LONG_ON LONG_OFF THIRD_MAN");
        a.FieldSet4 = Set("SHORT_COVER EXTRA_COVER MID_OFF MID_ON SHORT_MID_WICKET DEEP_MID_WICKET DEEP_COVER DEEP_FINE_LEG THIRD_MAN");
        a.FieldSet5 = Set("COVER DEEP_POINT DEEP_COVER LONG_OFF LONG_ON DEEP_MID_WICKET DEEP_SQUARE_LEG DEEP_FINE_LEG THIRD_MAN");
        a.FieldSet6 = Set("POINT MID_WICKET DEEP_BW_PONT DEEP_EXTRA_COVER LONG_OFF LONG_ON EXTRA_DEEP_MID_WICKET LONG_LEG EXTRA_FINE_LEG");
    }

    private static FieldingAttribute._FIELD_POSITION_ID[] Set(string names)
    {
        string[] list = names.Split(' ');
        var set = new FieldingAttribute._FIELD_POSITION_ID[list.Length];
        for (int i = 0; i < list.Length; i++)
            set[i] = System.Enum.Parse<FieldingAttribute._FIELD_POSITION_ID>(list[i]);
        return set;
    }
}
