using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The knockout stages and finish states that a tournament result leads to, through IPLTournament
/// as ManagerScreenTSelect and ManagerScreenChallengeEnd call it. Each case uses its own team.
/// </summary>
public class TournamentRulesTests
{
    private const TeamData._TEAM_IDS None = TeamData._TEAM_IDS.NONE;

    static TournamentRulesTests()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", HostRun.NewPrefs());
    }

    /// <summary>A saved tournament that has reached the knockouts: Q1 and E1 drawn, Q1 next.</summary>
    private static IPLTournament Knockouts(int team, int[] q1, int[] e1)
    {
        for (int i = 0; i < 2; i++)
        {
            PlayerPrefs.SetInt("Q1Teams" + i + team, q1[i]);
            PlayerPrefs.SetInt("E1Teams" + i + team, e1[i]);
        }
        PlayerPrefs.SetInt("LastLeagueMatchIndex" + team, 55);
        PlayerPrefs.SetInt("updatedIndex" + team, 55);
        IPLTournament tournament = IPLTournament.GetInstance();
        tournament.InitTournament(team);
        return tournament;
    }

    private static void AssertFinished(IPLTournament tournament, IPLTournament._FINISH_STATE state)
    {
        Assert.True(tournament.TournamentComplete);
        Assert.Equal(state, tournament.GetUserFinishState());
        Assert.Contains(tournament.GetWinnerTeam(), tournament.FinalTeams);
    }

    [Fact]
    public void KnockoutResultsLeadToTheirStagesAndFinishStates()
    {
        // Q1 won: straight to the final, which is won.
        IPLTournament t = Knockouts(0, new[] { 0, 1 }, new[] { 2, 3 });
        Assert.Equal(TeamData._TEAM_IDS.MI, ChallengeManager.GetInstance().tournamentChallenge.bowlingTeamId);
        Assert.True(t.UpdateResult(0, true));
        Assert.Equal(TeamData._TEAM_IDS.KKR, t.FinalTeams[0]);
        Assert.Equal(TeamData._TEAM_IDS.MI, t.Q2Teams[0]);
        Assert.Contains(t.FinalTeams[1], t.Q2Teams);
        Assert.Equal(t.FinalTeams[1], ChallengeManager.GetInstance().tournamentChallenge.bowlingTeamId);
        Assert.False(t.UpdateResult(0, true));
        AssertFinished(t, IPLTournament._FINISH_STATE.CHAMPION);
        Assert.Equal(TeamData._TEAM_IDS.KKR, t.GetWinnerTeam());
        // Once the final is played, no result changes the champion.
        t.InitTournament(0);
        Assert.False(t.UpdateResult(0, false));
        AssertFinished(t, IPLTournament._FINISH_STATE.CHAMPION);

        // Q1 lost: on to Q2 against the E1 winner, which is lost too.
        t = Knockouts(1, new[] { 1, 0 }, new[] { 2, 3 });
        Assert.True(t.UpdateResult(1, false));
        Assert.Equal(TeamData._TEAM_IDS.KKR, t.FinalTeams[0]);
        Assert.Equal(TeamData._TEAM_IDS.MI, t.Q2Teams[0]);
        Assert.Contains(t.Q2Teams[1], new[] { TeamData._TEAM_IDS.CSK, TeamData._TEAM_IDS.RCB });
        Assert.False(t.UpdateResult(1, false));
        AssertFinished(t, IPLTournament._FINISH_STATE.Q2_LOST);

        // E1 lost: out at once, the rest played out at random.
        t = Knockouts(2, new[] { 0, 1 }, new[] { 2, 3 });
        Assert.False(t.UpdateResult(2, false));
        Assert.Equal(TeamData._TEAM_IDS.RCB, t.Q2Teams[1]);
        Assert.DoesNotContain(None, t.FinalTeams);
        AssertFinished(t, IPLTournament._FINISH_STATE.E1_LOST);

        // E1 and Q2 won, the final lost.
        t = Knockouts(3, new[] { 0, 1 }, new[] { 3, 2 });
        Assert.True(t.UpdateResult(3, true));
        Assert.Equal(TeamData._TEAM_IDS.RCB, t.Q2Teams[1]);
        Assert.True(t.UpdateResult(3, true));
        Assert.Equal(TeamData._TEAM_IDS.RCB, t.FinalTeams[1]);
        Assert.False(t.UpdateResult(3, false));
        AssertFinished(t, IPLTournament._FINISH_STATE.RUNNER_UP);
        Assert.Equal(t.FinalTeams[0], t.GetWinnerTeam());
    }

    [Fact]
    public void MissingTheTopFourEndsInTheLeagueAndLaterResultsChangeNothing()
    {
        // DD (4) before its last league match (54, against MI), with no wins.
        string[] names = { "KKR", "MI", "CSK", "RCB", "DD", "KXIP", "RR", "SRH" };
        int[] wins = { 10, 9, 8, 7, 0, 6, 5, 4 };
        for (int i = 0; i < 8; i++)
        {
            PlayerPrefs.SetInt(names[i] + "MatchWon4", wins[i]);
            PlayerPrefs.SetInt(names[i] + "MatchPlayed4", 13);
        }
        PlayerPrefs.SetInt("LastLeagueMatchIndex4", 51);
        PlayerPrefs.SetInt("updatedIndex4", 53);
        IPLTournament t = IPLTournament.GetInstance();
        t.InitTournament(4);
        Assert.Equal(TeamData._TEAM_IDS.MI, ChallengeManager.GetInstance().tournamentChallenge.bowlingTeamId);

        Assert.False(t.UpdateResult(4, false));
        Assert.Equal(14, t.MatchPlayed[4]);
        Assert.Equal(1, t.MatchLost[4]);
        Assert.Equal(10, t.MatchWon[1]);
        var order = t.GetLeagueTeamOrder();
        Assert.Equal(new[] { order[0], order[1] }, t.Q1Teams.Select(x => (int)x));
        Assert.Equal(new[] { order[2], order[3] }, t.E1Teams.Select(x => (int)x));
        Assert.DoesNotContain(TeamData._TEAM_IDS.DD, t.Q1Teams.Concat(t.E1Teams));
        Assert.DoesNotContain(None, t.Q2Teams.Concat(t.FinalTeams));
        AssertFinished(t, IPLTournament._FINISH_STATE.LEAGUE_STAGE);

        Assert.False(t.UpdateResult(4, true));
        Assert.Equal(0, t.MatchWon[4]);
        Assert.Equal(14, t.MatchPlayed[4]);
    }
}
