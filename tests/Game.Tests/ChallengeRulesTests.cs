/*
 * Checks ChallengeManager's match rules in-process, without the console host. Start gives the
 * manager a quick challenge already standing at 50 runs from 30 balls. Each fact then feeds balls
 * through UpdateScore, undoes them with ReverseLastBall, builds bundles with CreateNewChallenge or
 * opens the Menu scene. It asserts on the bundle, the counters and the result texts. Every scoring
 * case installs its own bundle first, so one fact's balls aren't carried into the next.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The rules the match rests on, through ChallengeManager as the scripts call it.</summary>
public class ChallengeRulesTests
{
    /// <summary>
    /// Runs once, before this class is first used, and sets PLAYERPREFS_FILE to a new temp path for
    /// the scripts in this process; HostRun sets the same variable for each host process it starts.
    /// </summary>
    static ChallengeRulesTests()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", HostRun.NewPrefs());
    }

    /// <summary>
    /// runsToMake and ballToFace hold what is still needed and count down as balls are scored,
    /// while currentRun and currentBall count up from 50 and 30.
    /// </summary>
    private static ChallengeManager Start(int runsToMake, int ballToFace, int wickets)
    {
        ChallengeManager manager = ChallengeManager.GetInstance();
        manager.SetCurActiveChallenge(new ChallengeManager._ChallengeDataBundle
        {
            runsToMake = runsToMake, ballToFace = ballToFace, currentRun = 50, currentBall = 30, currentWicket = wickets,
            challengeID = ChallengeManager.MATCH_TYPE.QUICK_CHALLENGE
        });
        return manager;
    }

    [Fact]
    public void ChallengeEndsOnTargetBallsOrTenWickets()
    {
        // Ten needed from six balls: after the four, 6 are still needed and no result is valid
        // yet; the six reaches the target at 60 runs from 32 balls.
        ChallengeManager manager = Start(10, 6, 0);
        manager.UpdateScore(4, false);
        Assert.False(manager.CheckChallengeComplete().isValid);
        manager.UpdateScore(6, false);
        ChallengeManager._ResultBundle won = manager.CheckChallengeComplete();
        Assert.True(won.isValid && won.isUserWin);
        Assert.Equal(60, won.challengeData.currentRun);
        Assert.Equal(32, won.challengeData.currentBall);

        // A six with 4 to make leaves runsToMake at 0, not −2, and still counts as a win.
        manager = Start(4, 1, 0);
        manager.UpdateScore(6, false);
        Assert.Equal(0, manager.CurrentChallenge.runsToMake);
        Assert.True(manager.CheckChallengeComplete().isUserWin);

        // Two balls for 3 runs leaves 7 unmade when the balls run out, which is a valid loss.
        manager = Start(10, 2, 0);
        manager.UpdateScore(1, false);
        manager.UpdateScore(2, false);
        ChallengeManager._ResultBundle lost = manager.CheckChallengeComplete();
        Assert.True(lost.isValid);
        Assert.False(lost.isUserWin);

        // With nine down, one more wicket is the tenth and ends the chase lost, even with eleven
        // balls in hand.
        manager = Start(10, 12, 9);
        manager.UpdateScore(0, true);
        lost = manager.CheckChallengeComplete();
        Assert.True(lost.isValid);
        Assert.False(lost.isUserWin);
    }

    [Fact]
    public void ReverseLastBallUndoesRunsBallAndWicket()
    {
        ChallengeManager manager = Start(20, 12, 3);
        // A four and its reversal put the target, the balls left, the score and the ball count
        // back where Start set them.
        manager.UpdateScore(4, false);
        manager.ReverseLastBall();
        Assert.Equal(20, manager.CurrentChallenge.runsToMake);
        Assert.Equal(12, manager.CurrentChallenge.ballToFace);
        Assert.Equal(50, manager.GetScore());
        Assert.Equal(30, manager.GetBallCount());

        // A wicket ball lifts the count from 3 to 4; reversing it returns both the wicket and the
        // ball.
        manager.UpdateScore(0, true);
        Assert.Equal(4, manager.GetWicketCount());
        manager.ReverseLastBall();
        Assert.Equal(3, manager.GetWicketCount());
        Assert.Equal(12, manager.CurrentChallenge.ballToFace);

        // A last ball that scores more than were needed gives back only what was needed.
        manager = Start(3, 12, 0);
        // With three needed, the six takes runsToMake to 0; the reversal brings it back to 3, not
        // 6.
        manager.UpdateScore(6, false);
        manager.ReverseLastBall();
        Assert.Equal(3, manager.CurrentChallenge.runsToMake);
    }

    [Fact]
    public void NewChallengeHasWholeOversAndTheUserBats()
    {
        // Twenty rounds, so any value that differs between calls is checked more than once.
        ChallengeManager manager = ChallengeManager.GetInstance();
        for (int i = 0; i < 20; i++)
        {
            // The last argument names the batting side: INDIA here, and CSK in the league call,
            // which leaves MI to bowl. The IPL type marks a tournament and the quick type doesn't.
            ChallengeManager._ChallengeDataBundle quick = manager.CreateNewChallenge(0.5f, TeamData._TEAM_IDS.INDIA, TeamData._TEAM_IDS.NEPAL, ChallengeManager.MATCH_TYPE.QUICK_CHALLENGE, TeamData._TEAM_IDS.INDIA);
            // Both ball counts are whole overs of six.
            Assert.Equal(0, quick.ballToFace % 6);
            Assert.Equal(0, quick.currentBall % 6);
            Assert.Equal(TeamData._TEAM_IDS.INDIA, quick.battingTeamId);
            Assert.False(quick.isTournament);
            ChallengeManager._ChallengeDataBundle league = manager.CreateNewChallenge(0.2f, TeamData._TEAM_IDS.MI, TeamData._TEAM_IDS.CSK, ChallengeManager.MATCH_TYPE.IPL, TeamData._TEAM_IDS.CSK);
            Assert.Equal(TeamData._TEAM_IDS.CSK, league.battingTeamId);
            Assert.Equal(TeamData._TEAM_IDS.MI, league.bowlingTeamId);
            Assert.True(league.isTournament);
        }
    }

    [Fact]
    public void ResultScreenShowsThisAttemptAndItsMargin()
    {
        // A lost chase goes to the bowling side by runs; a won one by the wickets left.
        (bool firstInnings, int runsToMake, int wickets, string winner, string margin)[] cases =
        {
            (true, 30, 0, "Nepal", "By 2 Runs"), (false, 30, 3, "Nepal", "By 30 Runs"), (false, 0, 3, "India", "By 6 Wickets"), (false, 0, 8, "India", "By 1 Wicket")
        };
        // Registers the builder so that LoadScene("Menu") can create the result screen.
        EngineLoop.RegisterScene("Menu", Scenes.BuildMenu);
        foreach (var c in cases)
        {
            ChallengeManager manager = ChallengeManager.GetInstance();
            // Two balls to face from ball 12, played as a dot then a wicket, ends the chase on its
            // balls. The screen shows only this attempt's 0 runs, 2 balls and 1 wicket, whatever
            // currentWicket began at.
            manager.SetCurActiveChallenge(new ChallengeManager._ChallengeDataBundle
            {
                runsToMake = c.runsToMake, ballToFace = 2, currentRun = 0, currentBall = 12, currentWicket = c.wickets, isFirstInnings = c.firstInnings,
                battingTeamId = TeamData._TEAM_IDS.INDIA, bowlingTeamId = TeamData._TEAM_IDS.NEPAL, challengeID = ChallengeManager.MATCH_TYPE.QUICK_CHALLENGE
            });
            manager.UpdateScore(0, false);
            manager.UpdateScore(0, true);
            EngineLoop.LoadScene("Menu");
            // One frame after loading, the result screen is read from the first scene root.
            EngineLoop.Frame();
            ManagerScreenChallengeEnd end = EngineLoop.SceneRoots()[0].GetComponentsInChildren<ManagerScreenChallengeEnd>()[0];
            Assert.Equal("0", end.RunsMade.text);
            Assert.Equal("2", end.BallsFaced.text);
            Assert.Equal("1", end.Wickets.text);
            Assert.Equal(c.winner, end.WinnerName.text);
            // With 3 down, the wicket makes 4 and leaves 6 of ten; with 8 down, it leaves 1,
            // printed in the singular.
            Assert.Equal(c.margin, end.MatchResult.text);
        }
    }
}
