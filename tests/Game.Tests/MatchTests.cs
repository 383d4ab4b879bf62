/*
 * Plays the batting innings through the console host. Each fact runs HostRun.Play with a fixed
 * seed and a typed script, cuts the output into the screens printed under the Game root, and
 * checks sprite names, footer texts, audio lines and saved prefs. The constants are the pieces of
 * those scripts: ToGame and Face reach the first delivery, and Next faces each later one. Outcomes
 * rest on both the seed and the waits. With seed 7 a straight swipe after 4.14 s is a four, and
 * waits only 0.12 s apart get different timing badges. The last fact instead builds the Game scene
 * in-process through EngineLoop.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The batting innings in the Game scene, played through the host's typed commands. With a fixed
/// seed each delivery is the same, so a swipe after a set wait meets the ball at a set frame.
/// </summary>
public class MatchTests
{
    // The splash, the quick challenge, then the Game scene with its loading panel up.
    private const string ToGame = "wait 4.5; tap ManagerScreenHome.OnQuickChallenge; tap ManagerScreenQcSelect.OnPlay; wait 1";

    // The first ball faced: the run-up starts 2 s later and the ball reaches the bat about 4.7 s later.
    private const string Face = ToGame + "; tap LoadingScreen.OnScreenTap; tap NextBallInfo.OnFaceBowler";

    // The next ball faced once the card has been up 2.2 s, so the run-up starts at the tap.
    private const string Next = "wait 8; tap NextBallInfo.OnFaceBowler";

    /// <summary>
    /// Same x, 500 pixels along y. With seed 7 this is a four after 4.14 s, and across waits from
    /// 3.90 to 4.44 s it gives the five timing badges.
    /// </summary>
    private const string Straight = "swipe 540 500 540 1000";

    /// <summary>
    /// One press and 0.75 s of running. Two in a row complete two runs and a third is run out,
    /// while a second press within 0.3 s turns the batsmen back.
    /// </summary>
    private const string Run = "tap RBTWControl.OnRunState; wait 0.75";

    // Lofted, defensive, grounded: two presses from the lofted start.
    private const string Grounded = "tap BattingControl.SetShotButtonStateSwitch; tap BattingControl.SetShotButtonStateSwitch";

    /// <summary>
    /// Uses a new prefs file unless one is passed, so stock counts and switches saved by one run
    /// don't reach the next.
    /// </summary>
    private static string[] Screens(int seed, string commands, string prefs = null)
    {
        return HostRun.Screens(HostRun.Play(prefs ?? HostRun.NewPrefs(), commands, seed), "Game");
    }

    private static string Last(int seed, string commands, string prefs = null)
    {
        // The final screen printed, for facts that only check where the ball ended.
        return Screens(seed, commands, prefs).Last();
    }

    private static int Count(string text, string part)
    {
        // Counts lines rather than occurrences, so each printed ribbon particle counts once.
        return text.Split('\n').Count(line => line.Contains(part));
    }

    [Fact]
    public void BallWithNoShotIsADotBallForTheKeeperOrBowled()
    {
        // With seed 7 and no swipe, the ball goes to the keeper for a dot. The over moves from 2.0
        // to 2.1 and "35 from 24" becomes "35 from 23", while the score stays 11/1. Three seconds
        // later the result icon is gone and the next-ball card names the bowler.
        string[] dot = Screens(7, Face + "; wait 5; screen; wait 3; screen");
        Assert.Contains("Keeper/KeeperKeepNormal/Frame", dot[0]);
        Assert.Contains("BallCycleFeedBack/ResIcon [AllResultSprite0]", dot[0]);
        Assert.Contains("FooterManager/Score \"11/1\"", dot[0]);
        Assert.Contains("FooterManager/Over \"2.1\"", dot[0]);
        Assert.Contains("FooterManager/InfoString \"Score 35 runs from 23 balls\"", dot[0]);
        Assert.DoesNotContain("ResIcon", dot[1]);
        Assert.Contains("NextBallPause/BowlInfo \"Right Arm Fast\"", dot[1]);
        Assert.Contains("NextBallPause/BowlSide \"Round the Wicket\"", dot[1]);

        // Seed 22 bowls the unplayed ball onto the stumps. Its challenge begins at 19/1, as the
        // reverse-ball fact shows, so being bowled makes it 19/2.
        string output = HostRun.Play(HostRun.NewPrefs(), Face + "; wait 5; screen", 22);
        string bowled = HostRun.Screens(output, "Game").Last();
        Assert.Contains("[audio] play bowled", output);
        Assert.Contains("Wickets/WicketBreakStrike/Frame", bowled);
        Assert.Contains("Umpire/UmPireSignalOut/Frame", bowled);
        Assert.Contains("ResIcon [OutSprites0]", bowled);
        Assert.Contains("FooterManager/Score \"19/2\"", bowled);
    }

    [Fact]
    public void RunsCountWhenTheBatsmenReachTheCrease()
    {
        // A grounded shot swiped to the right: 0.5 s later the button offers a run. After two runs
        // the batsmen are back at the crease, with the footer still at 11/1 until the ball ends at
        // 13/1.
        string[] two = Screens(7, Face + "; " + Grounded + "; wait 4.2; swipe 540 500 840 900; wait 0.5; screen; "
            + Run + "; " + Run + "; screen; wait 1.5; screen");
        Assert.Contains("Rbtw/RunStatusButton [TakeRun]", two[0]);
        // At the crease after the second run; the footer takes the runs when the ball ends.
        Assert.Contains("FieldGround/RBTW_ReachBack/Frame", two[1]);
        Assert.Contains("FooterManager/Score \"11/1\"", two[1]);
        Assert.Contains("ResIcon [AllResultSprite2]", two[2]);
        Assert.Contains("FooterManager/Score \"13/1\"", two[2]);

        // Pressed again while running, the batsmen turn back: no run, and not out.
        string back = Last(7, Face + "; " + Grounded + "; wait 4.2; swipe 540 500 840 900; wait 0.5; tap RBTWControl.OnRunState; wait 0.3; "
            + Run + "; wait 1.5; screen");
        Assert.Contains("ResIcon [AllResultSprite0]", back);
        Assert.Contains("FooterManager/Score \"11/1\"", back);

        // A new run after one run and a turn-back still needs running, and counts one run.
        string[] again = Screens(7, Face + "; " + Grounded + "; wait 4.2; swipe 540 500 300 820; wait 0.5; " + Run + "; tap RBTWControl.OnRunState; wait 0.3; "
            + "tap RBTWControl.OnRunState; wait 0.4; tap RBTWControl.OnRunState; wait 0.1; screen; wait 3; screen");
        Assert.Contains("Rbtw/RunStatusButton [CancelRun]", again[0]);
        Assert.Contains("FooterManager/Score \"13/1\"", again[1]);
    }

    [Fact]
    public void ThrowArrivingWhileTheBatsmenRunIsARunOut()
    {
        // Three runs in a row: the throw beats the third, so the two completed runs count and the
        // wicket falls, taking 11/1 to 13/2.
        string screen = Last(7, Face + "; " + Grounded + "; wait 4.2; swipe 540 500 840 900; wait 0.5; "
            + Run + "; " + Run + "; " + Run + "; wait 0.5; screen");
        Assert.Contains("ResIcon [OutSprites2]", screen);
        Assert.Contains("FooterManager/Score \"13/2\"", screen);
    }

    [Fact]
    public void BallCaughtBeforeItBouncesIsOut()
    {
        // A flat swipe to the left at 4.2 s is caught on the full, giving the catch animation, the
        // umpire's out signal and 11/2.
        string output = HostRun.Play(HostRun.NewPrefs(), Face + "; wait 4.2; swipe 540 500 140 500; wait 2; screen", 7);
        string screen = HostRun.Screens(output, "Game").Last();
        Assert.Contains("CatchAction/Catch_C_", screen);
        Assert.Contains("Umpire/UmPireSignalOut/Frame", screen);
        Assert.Contains("ResIcon [OutSprites1]", screen);
        Assert.Contains("FooterManager/Score \"11/2\"", screen);
        // Only the audio between the first ball_hit and the next one is searched, so the catch
        // sound has to follow the hit.
        Assert.Contains(" catch", output.Split("[audio] play ball_hit")[1]);
    }

    [Fact]
    public void BoundaryIsFourAfterABounceAndSixOnTheFull()
    {
        // After a bounce the ball reaches the rope for four. Expected are one of two commentary
        // lines, the boundary background, no six distance, ten ribbon lines and a score of 15/1.
        string output = HostRun.Play(HostRun.NewPrefs(), Face + "; wait 4.14; " + Straight + "; wait 2.5; screen", 7);
        string four = HostRun.Screens(output, "Game").Last();
        Assert.Matches("\\[audio\\] play (That's a magnificent|O what a shot)\n", output);
        Assert.Contains("ResIcon [AllResultSprite4]", four);
        Assert.Contains("BallCycleFeedBack/BoundaryBg", four);
        Assert.DoesNotContain("SixDist", four);
        Assert.Equal(10, Count(four, "ParticlaEmmitingSystem/PF_Ribbon"));
        Assert.Contains("FooterManager/Score \"15/1\"", four);

        // Seed 40, with a longer swipe 4.08 s in, clears the rope on the full. That gives a six of
        // 61.77 m, twice as many ribbon lines, and 11/1 to 17/1.
        output = HostRun.Play(HostRun.NewPrefs(), Face + "; wait 4.08; swipe 540 900 563 1349; wait 2; screen", 40);
        string six = HostRun.Screens(output, "Game").Last();
        Assert.Matches("\\[audio\\] play (That was a huge|And that's a SIX|That one's over|That is hit in the air|A massive one)\n", output);
        Assert.Contains("ResIcon [AllResultSprite5]", six);
        Assert.Contains("SixDistBox/SixDist \"61.77 m\"", six);
        Assert.Equal(20, Count(six, "ParticlaEmmitingSystem/PF_Ribbon"));
        Assert.Contains("FooterManager/Score \"17/1\"", six);
    }

    [Fact]
    public void TimingBadgeRunsFromEarlyToLate()
    {
        // Later swipes meet the ball at earlier frames of the shot, against its perfect frame.
        string[] waits = { "3.90", "4.02", "4.14", "4.32", "4.44" };
        // The expected badge index is EARLY plus the position in the list. The five waits, 0.12 s
        // or 0.18 s apart, therefore expect five consecutive _HIT_TIMING values from EARLY upward.
        for (int i = 0; i < waits.Length; i++)
        {
            string screen = Last(7, Face + "; wait " + waits[i] + "; " + Straight + "; wait 0.7; screen");
            Assert.Contains("BallCycleFeedBack/TimingResult [TimingResultSprites" + (int)(BallResult._HIT_TIMING.EARLY + i) + "]", screen);
        }
    }

    [Fact]
    public void SwipeAnglePicksTheShotOfItsType()
    {
        // Shots played while the ball is still far off each stay on their last frame; the third
        // waits for the batsman to get ready, 2 s after the tap.
        string[] screens = Screens(7, Face + "; swipe 540 900 940 1000; wait 0.76; screen; swipe 540 900 590 1300; wait 0.76; screen; "
            + "wait 0.4; swipe 540 900 140 900; wait 0.76; screen; tap BattingControl.SetShotButtonStateSwitch; screen; "
            + "swipe 540 900 540 1300; wait 0.76; screen; tap BattingControl.SetShotButtonStateSwitch; screen; "
            + "swipe 540 900 479 550; wait 0.1; screen");
        Assert.Contains("Batsman/LoftedShots0/Frame", screens[0]);
        Assert.Contains("Batsman/LoftedShots2/Frame", screens[1]);
        Assert.Contains("Batsman/LoftedShots5/Frame", screens[2]);
        Assert.Contains("BattingUI/ShotTypeButton [DefenseSprite]", screens[3]);
        Assert.Contains("Batsman/DefenseShots1/Frame", screens[4]);
        Assert.Contains("BattingUI/ShotTypeButton [GroundSprite]", screens[5]);
        // −100°, a negative angle, is the sweep's band.
        Assert.Contains("Batsman/NormalShots6/Frame", screens[6]);
    }

    [Fact]
    public void PowerUpPickerKeepsOneTierAKindAndUsesThemAtTheTap()
    {
        // No gold accuracy in stock.
        string prefs = HostRun.PrefsWith(("PW_Count_1", 0));
        // Of the six taps, 8 twice ends unpicked and 1 has none in stock. The ticks then show one
        // strength tier and one timing tier. After the loading tap, 3 and 2 fill the two HUD slots
        // in that order, with PW_Count_3 at 1 and PW_Count_2 at 0.
        string output = HostRun.Play(prefs, ToGame + "; tap MatchPowerUpSelect.OnPowerUpClick 0; tap MatchPowerUpSelect.OnPowerUpClick 3; "
            + "tap MatchPowerUpSelect.OnPowerUpClick 8; tap MatchPowerUpSelect.OnPowerUpClick 8; tap MatchPowerUpSelect.OnPowerUpClick 2; "
            + "tap MatchPowerUpSelect.OnPowerUpClick 1; screen; tap LoadingScreen.OnScreenTap; screen", 7);
        string[] screens = HostRun.Screens(output, "Game");
        Assert.Contains("[audio] play crowd_cheer_bg", output);
        Assert.Contains("LoadingScreen/T2Name \"India\"", screens[0]);
        Assert.Contains("LoadingScreen/T2Score \"11/1 (2.0 Over)\"", screens[0]);
        Assert.Contains("LoadingScreen/ChallengeText \"Score 35 runs in 24 balls to help IND win.\"", screens[0]);
        Assert.Contains("PowerUp_SILVER_STRENGTH/Tick", screens[0]);
        Assert.DoesNotContain("PowerUp_GOLD_STRENGTH/Tick", screens[0]);
        Assert.DoesNotContain("PowerUp_IRON_TIMING/Tick", screens[0]);
        Assert.Contains("PowerUp_GOLD_TIMING/Tick", screens[0]);
        Assert.DoesNotContain("PowerUp_GOLD_ACCURACY/Tick", screens[0]);

        // After the tap the loading panel is gone and there are only two HUD slots.
        Assert.DoesNotContain("LoadingPanel", screens[1]);
        Assert.Contains("PowerUpUI/PwHudSlots0 [PW_Icons3]", screens[1]);
        Assert.Contains("PowerUpUI/PwHudSlots1 [PW_Icons2]", screens[1]);
        Assert.DoesNotContain("PwHudSlots2", screens[1]);
        Assert.Equal("1", HostRun.Pref(prefs, "PW_Count_3"));
        Assert.Equal("0", HostRun.Pref(prefs, "PW_Count_2"));
        Assert.Equal("1", HostRun.Pref(prefs, "PW_Count_0"));
        Assert.Equal("3", HostRun.Pref(prefs, "PW_Count_8"));
    }

    [Fact]
    public void PauseTellsTheTargetAndSwitchesSoundAndCommentary()
    {
        string prefs = HostRun.NewPrefs();
        // Sound and commentary are switched off on the pause menu before the first ball. The ball
        // is then paused in flight for 3 s and resumed, and finally pause then home opens the quit
        // popup.
        string output = HostRun.Play(prefs, ToGame + "; tap LoadingScreen.OnScreenTap; tap GamePlayController.OnGamePause; screen; "
            + "tap PauseScreen.OnSound 1; tap PauseScreen.OnCommentry 1; screen; tap PauseScreen.OnResume; screen; "
            + "tap NextBallInfo.OnFaceBowler; wait 4.02; " + Straight + "; wait 0.5; tap GamePlayController.OnGamePause; wait 3; screen; "
            + "tap PauseScreen.OnResume; wait 2.5; screen; tap GamePlayController.OnGamePause; tap PauseScreen.OnHome; screen", 7);
        string[] screens = HostRun.Screens(output, "Game");
        Assert.Contains("PauseMenu/ChallengeString \"Only 35 runs remaining from 24 balls to complete this challenge\"", screens[0]);
        Assert.DoesNotContain("NextBallPause", screens[0]);
        Assert.Contains("PauseMenu/BtnSound", screens[0]);
        Assert.Contains("PauseMenu/BtnCommentry", screens[0]);
        Assert.Contains("PauseMenu/BtnNoSound", screens[1]);
        Assert.Contains("PauseMenu/BtnNoCommentry", screens[1]);
        // Back to the next-ball card it came from.
        Assert.DoesNotContain("PauseMenu", screens[2]);
        Assert.Contains("NextBallPause/BowlInfo", screens[2]);
        // Paused in flight, the ball waits; resumed, it goes on to the four, and no sound plays.
        Assert.DoesNotContain("ResIcon", screens[3]);
        Assert.Contains("ResIcon [AllResultSprite4]", screens[4]);
        // Searches the output from the first BtnNoSound onward, so any audio line printed after
        // sound was switched off fails the fact.
        Assert.DoesNotContain("[audio]", output.Substring(output.IndexOf("BtnNoSound")));
        Assert.Contains("Game/QuitPopup", screens[5]);
        Assert.DoesNotContain("PauseMenu", screens[5]);
        // The two switch taps leave three prefs at 0: both sound prefs and the commentary pref.
        Assert.Equal("0", HostRun.Pref(prefs, "sound_state"));
        Assert.Equal("0", HostRun.Pref(prefs, "sfx_state"));
        Assert.Equal("0", HostRun.Pref(prefs, "commentry_state"));
    }

    [Fact]
    public void SuperShotUsedAtFaceConnectsPerfectlyAtFullPower()
    {
        // A short, late swipe that would otherwise be weak and late.
        string prefs = HostRun.NewPrefs();
        // The super shot taken before facing fills HUD slot 0 with icon 9 and is counted at the
        // face tap, leaving x5 and PW_Count_9 at 5. A 120-pixel swipe at 4.44 s, the wait that
        // gets EARLY + 4 in the timing fact, then still times PERFECT and goes for six.
        string[] screens = Screens(7, ToGame + "; tap LoadingScreen.OnScreenTap; tap HUDManager.OnSuperShot; screen; "
            + "tap NextBallInfo.OnFaceBowler; screen; wait 4.44; swipe 540 500 560 620; wait 0.3; screen; wait 1; screen", prefs);
        Assert.Contains("PowerUpUI/PwHudSlots0 [PW_Icons9]", screens[0]);
        Assert.Contains("PwBtn_SuperShot/CountText \"x5\"", screens[1]);
        Assert.Equal("5", HostRun.Pref(prefs, "PW_Count_9"));
        Assert.Contains("TimingResult [TimingResultSprites" + (int)BallResult._HIT_TIMING.PERFECT + "]", screens[2]);
        Assert.Contains("ResIcon [AllResultSprite5]", screens[3]);
    }

    [Fact]
    public void ReverseBallUndoesTheLastBallRunsAndWicket()
    {
        string prefs = HostRun.NewPrefs();
        // Before the first ball only the super shot button shows. After the four the reverse
        // button shows x6 and its popup opens. The confirm tap takes the score back to 11/1 at 2.0
        // overs with 35 from 24, leaving x5 and PW_Count_10 at 5.
        string[] four = Screens(7, ToGame + "; tap LoadingScreen.OnScreenTap; screen; tap NextBallInfo.OnFaceBowler; wait 4.14; " + Straight
            + "; wait 8; screen; tap HUDManager.OnReverseBall; screen; tap HUDManager.ReverseBallConfirm; screen", prefs);
        // Not before the first ball.
        Assert.Contains("PwBtn_SuperShot", four[0]);
        Assert.DoesNotContain("PwBtn_ReverseBall", four[0]);
        Assert.Contains("PwBtn_ReverseBall/CountText \"x6\"", four[1]);
        Assert.Contains("FooterManager/Score \"15/1\"", four[1]);
        Assert.Contains("HudElements/ReverseBallPopup", four[2]);
        Assert.Contains("FooterManager/Score \"11/1\"", four[3]);
        Assert.Contains("FooterManager/Over \"2.0\"", four[3]);
        Assert.Contains("FooterManager/InfoString \"Score 35 runs from 24 balls\"", four[3]);
        Assert.Contains("PwBtn_ReverseBall/CountText \"x5\"", four[3]);
        Assert.Equal("5", HostRun.Pref(prefs, "PW_Count_10"));

        // Seed 22's bowled ball, once reversed, takes 19/2 back to 19/1.
        string bowled = Last(22, Face + "; wait 8; tap HUDManager.OnReverseBall; tap HUDManager.ReverseBallConfirm; screen");
        Assert.Contains("FooterManager/Score \"19/1\"", bowled);

        // With none in stock the button is hidden and the popup doesn't open.
        string none = Last(7, Face + "; wait 8; tap HUDManager.OnReverseBall; screen", HostRun.PrefsWith(("PW_Count_10", 0)));
        Assert.DoesNotContain("PwBtn_ReverseBall", none);
        Assert.DoesNotContain("ReverseBallPopup", none);
    }

    [Fact]
    public void EverySixthBallTheBowlerChangesType()
    {
        // Face plus five Next taps is six balls, one whole over: 2.0 becomes 3.0 and the card for
        // the seventh ball names an off spinner. 2.5 s after facing, the spin bowler and the pitch
        // indicators show.
        string[] screens = Screens(7, Face + "; " + string.Join("; ", Enumerable.Repeat(Next, 5)) + "; wait 8; screen; "
            + "tap NextBallInfo.OnFaceBowler; wait 2.5; screen");
        Assert.Contains("FooterManager/Over \"3.0\"", screens[0]);
        Assert.Contains("NextBallPause/BowlInfo \"Off Spin\"", screens[0]);
        Assert.Contains("Bowler/OffSpinBowler_RR/Frame", screens[1]);
        Assert.Contains("pitchPoint/SpinIndecators", screens[1]);
    }

    private static float ConnectOffset(string drag)
    {
        // Plays the same straight four on each call, with an optional drag before the face tap,
        // and reads the ball's connect offset from the host's log.
        string output = HostRun.Play(HostRun.NewPrefs(), ToGame + "; tap LoadingScreen.OnScreenTap; " + drag + "tap NextBallInfo.OnFaceBowler; wait 4.14; " + Straight + "; wait 1", 7);
        string line = output.Split('\n').First(l => l.StartsWith("[log] Ball connect offset: "));
        // 27 is the length of the "[log] Ball connect offset: " prefix. The invariant culture
        // reads the decimal point whatever the machine's locale.
        return float.Parse(line.Substring(27), System.Globalization.CultureInfo.InvariantCulture);
    }

    [Fact]
    public void DraggingMovesTheBatsmanWithinItsRange()
    {
        // A drag from x 500 to 600, with an OnDragBatsman tap after each touch.
        string drag = "touch began 500 300; tap MovementControl.OnDragBatsman; touch moved 600 300; tap MovementControl.OnDragBatsman; ";
        float still = ConnectOffset("");
        // Moving 100 pixels right lowers the offset by 100, compared to two decimal places.
        Assert.Equal(still - 100, ConnectOffset(drag + "touch ended 600 300; tap MovementControl.OnDragEnd; "), 2);
        // Past 160 the last position within range holds.
        Assert.Equal(still - 100, ConnectOffset(drag + "touch moved 700 300; tap MovementControl.OnDragBatsman; "), 2);
    }

    [Fact]
    public void InningsEndsOnTheTargetAndTheMenuOpensOnTheResult()
    {
        // Nine runs from six balls: two super-shot sixes.
        string superShot = "tap HUDManager.OnSuperShot; tap NextBallInfo.OnFaceBowler; wait ";
        string prefs = HostRun.NewPrefs();
        // Seed 19, with a super shot before each face. The first ball waits 4.2 s because its
        // run-up starts 2 s after the tap. The second waits 2.2 s because its card has been up
        // long enough for the run-up to start at the tap. Two sixes make 12 from 2 balls.
        string output = HostRun.Play(prefs, ToGame + "; tap LoadingScreen.OnScreenTap; " + superShot + "4.2; " + Straight
            + "; wait 8; " + superShot + "2.2; " + Straight + "; wait 8; screen; tap ManagerScreenChallengeEnd.OnContinue; screen", 19);
        Assert.Contains("[ads] show video", output);
        // The last two Menu screens: the result, then what Continue opens.
        string[] menu = HostRun.Screens(output, "Menu")[^2..];
        Assert.Contains("Menu/ChallengeResult/ResultHead [WinSprite]", menu[0]);
        Assert.Contains("Menu/ChallengeResult/RunsMade \"12\"", menu[0]);
        Assert.Contains("Menu/ChallengeResult/BallsFaced \"2\"", menu[0]);
        Assert.Contains("Menu/ChallengeResult/Wickets \"0\"", menu[0]);
        Assert.Contains("Menu/ChallengeResult/WinnerName \"India\"", menu[0]);
        Assert.Contains("Menu/ChallengeResult/LoserName \"Australia\"", menu[0]);
        Assert.Matches("Menu/ChallengeResult/MatchResult \"By \\d+ Runs\"", menu[0]);
        Assert.Contains("Menu/ChallengeResult/ContinueButton", menu[0]);
        Assert.DoesNotContain("RetrySet", menu[0]);
        // The win also saves data_13 as 1.
        Assert.Equal("1", HostRun.Pref(prefs, "data_13"));
        // A quick challenge is cleared, and home opens.
        Assert.Contains("Menu/HomeScreen\n", menu[1]);
        Assert.DoesNotContain("ChallengeResult", menu[1]);
    }

    [Fact]
    public void SwipeLiftedWhilePausedIsClearedAndALaterTapPlaysNoShot()
    {
        // The swipe's touch ends while the game is paused. After resuming, no swipe arrow remains,
        // and a later tap with no movement plays no shot.
        string[] screens = Screens(7, Face + "; touch began 540 500; touch moved 540 1000; tap GamePlayController.OnGamePause; touch ended 540 1000; "
            + "tap PauseScreen.OnResume; screen; touch began 540 500; touch ended 540 500; wait 0.3; screen");
        Assert.DoesNotContain("SwipwBatting/loftedArrowShadow", screens[0]);
        Assert.DoesNotContain("SwipwBatting/arrow_d90", screens[0]);
        Assert.DoesNotMatch("Batsman/\\w+Shots\\d/Frame", screens[1]);
    }

    [Fact]
    public void FieldersIdleWhereTheyStandAndTheRopeFollowsTheGroundOrigin()
    {
        // Built in-process, without the host. One frame after loading, each fielder's single idle
        // animation that has frames stands at the fielder's own local position.
        EngineLoop.RegisterScene("Game", GameScene.Build);
        EngineLoop.LoadScene("Game");
        EngineLoop.Frame();
        foreach (Fielder fielder in EngineLoop.SceneRoots()[0].GetComponentsInChildren<Fielder>())
        {
            AnimationManager idle = fielder.IdleAnimations.Single(a => a.GetComponentsInChildren<FrameManager>().Length > 0);
            Assert.Equal(fielder.transform.localPosition, idle.transform.localPosition);
        }

        GamePlayController game = GamePlayController.GetInstance();
        // With the origin at (0, 500), a point 1350 below it is inside the rope and one 1450 above
        // it is outside.
        game.GroundOrigin = new Vector2(0, 500);
        Assert.False(game.CheckPositionOutOfBoundary(new Vector2(0, -850)));
        Assert.True(game.CheckPositionOutOfBoundary(new Vector2(0, 1950)));
    }
}
