/*
 * Drives the Menu scene end to end. Each test builds a prefs file with HostRun.NewPrefs or
 * HostRun.PrefsWith, then runs a semicolon-separated script of wait, tap, key and screen commands
 * through HostRun.Play and asserts on the returned log. HostRun.Screens picks out the Menu scene
 * dumps, which the tests index in the order of the script's screen commands, and HostRun.Pref
 * reads saved values back. Passing the same prefs path to two Play calls checks what survives a
 * restart. Balls and Table parse the challenge text and the point table out of a dump.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The menu jobs, played through the host's Menu scene.</summary>
public class MenuTests
{
    /// <summary>
    /// StartTests shows the menu is up a little after 3.1 seconds, so a script that begins with
    /// this wait starts on the home screen.
    /// </summary>
    private const string ToMenu = "wait 4.5; ";

    [Fact]
    public void SoundChoiceIsSavedAndHoldsOnTheNextStart()
    {
        // The same prefs path goes to both Play calls, so the second run sees what the first one
        // saved.
        string prefs = HostRun.NewPrefs();
        // Three taps turn the sound off, on and off again; the odd count leaves it off, which is
        // saved as sound_state 0.
        string output = HostRun.Play(prefs, ToMenu + "tap ManagerScreenHome.OnSound; screen; tap ManagerScreenHome.OnSound; screen; tap ManagerScreenHome.OnSound");
        string[] screens = HostRun.Screens(output, "Menu");
        Assert.Contains("Menu/HomeScreen/ButtonSound [SoundOff]", screens[0]);
        Assert.Contains("Menu/HomeScreen/ButtonSound [SoundOn]", screens[1]);
        Assert.Equal("0", HostRun.Pref(prefs, "sound_state"));

        // On the restart with sound off, the menu still shows but the BG_Final background music
        // must not be played.
        output = HostRun.Play(prefs, ToMenu + "screen");
        Assert.Contains("Menu/HomeScreen", output);
        Assert.DoesNotContain("[audio] play BG_Final", output);
    }

    [Fact]
    public void BackKeyClosesInfoThenExitBoxElseOpensExit()
    {
        // The first escape closes the open InfoBox. With nothing open, the second opens ExitBox,
        // and the third closes it. The taps after that open the market link, start a purchase and
        // confirm the exit.
        string output = HostRun.Play(HostRun.NewPrefs(), ToMenu + "tap ManagerScreenHome.OnInfo; screen; key escape; screen; key escape; screen; key escape; screen; "
            + "tap ManagerScreenHome.OnRateUs; tap ManagerScreenHome.OnRemoveAd; screen; tap ManagerScreenHome.OnExitConfirm; screen");
        string[] screens = HostRun.Screens(output, "Menu");
        Assert.Contains("Menu/HomeScreen/InfoBox\n", screens[0]);
        Assert.DoesNotContain("InfoBox", screens[1]);
        Assert.DoesNotContain("ExitBox", screens[1]);
        Assert.Contains("Menu/HomeScreen/ExitBox\n", screens[2]);
        Assert.DoesNotContain("ExitBox", screens[3]);
        Assert.Contains("[app] open market://details?id=test.cricket.", output);
        Assert.Contains("Menu/PurchaseResult/Purchasing\n", screens[4]);
        Assert.EndsWith("[app] quit\n", output);
        // Six screen commands are scripted, but the last comes after the quit and yields no Menu
        // dump, so five are expected.
        Assert.Equal(5, screens.Length);
    }

    /// <summary>
    /// Reads the ball count, the second captured number, from a dump's challenge text; the dump is
    /// the failure message, so a missing match shows the whole screen.
    /// </summary>
    private static int Balls(string screen)
    {
        Match m = Regex.Match(screen, "ChallengeText \"Score (\\d+) runs from (\\d+) balls\"");
        Assert.True(m.Success, screen);
        return int.Parse(m.Groups[2].Value);
    }

    [Fact]
    public void QuickChallengePicksTeamsAndPlayLoadsTheMatch()
    {
        // Choosing user team 1 and then 0 still leaves India against Australia. Opponent 1 gives
        // Pakistan, and user 3 with opponent 8 gives SouthAfrica against India. The IPL head then
        // swaps both sides to league teams before Play loads the match.
        string output = HostRun.Play(HostRun.NewPrefs(), ToMenu + "tap ManagerScreenHome.OnQuickChallenge; screen; "
            + "tap QC_SelectionTeams.OnUserTeamSelect 1; tap QC_SelectionTeams.OnUserTeamSelect 0; screen; "
            + "tap QC_SelectionTeams.OnOppTeamSelect 1; screen; tap QC_SelectionTeams.OnUserTeamSelect 3; tap QC_SelectionTeams.OnOppTeamSelect 8; screen; tap ManagerScreenQcSelect.OnIPLHead; screen; tap ManagerScreenQcSelect.OnPlay; screen; wait 1; screen");
        string[] screens = HostRun.Screens(output, "Menu");
        Assert.Contains("[ads] banner hidden", output);
        Assert.Contains("SelectedUserName \"India\"", screens[0]);
        Assert.Contains("SelectedOppName \"Australia\"", screens[0]);
        // The target is a whole number of overs, e.g. 30 balls for 5 overs, leaving 0 modulo 6.
        Assert.Equal(0, Balls(screens[0]) % 6);
        Assert.Contains("SelectedOppName \"Australia\"", screens[1]);
        Assert.Contains("SelectedUserName \"India\"", screens[1]);
        // The count runs over the whole log, so exactly three of the scripted taps are expected to
        // play the click sound.
        Assert.Equal(3, Regex.Matches(output, Regex.Escape("[audio] play button_click")).Count);
        Assert.Contains("SelectedOppName \"Pakistan\"", screens[2]);
        Assert.Contains("SelectedUserName \"SouthAfrica\"", screens[3]);
        Assert.Contains("SelectedOppName \"India\"", screens[3]);
        Assert.Contains("SelectedUserName \"Kolkata King Royals\"", screens[4]);
        Assert.Contains("SelectedOppName \"Bombay Riders\"", screens[4]);

        // Keeps the IPL target so the loading screen can be checked to restate it, with "from"
        // worded as "in" and the KKR suffix appended.
        Match challenge = Regex.Match(screens[4], "ChallengeText \"Score (\\d+) runs from (\\d+) balls\"");
        Assert.Contains("Name \"Kolkata King Royals\"", screens[5]);
        Assert.Contains("Name \"Bombay Riders\"", screens[5]);
        Assert.Contains("Menu/LoadingTimeInfo/ChallengeText \"Score " + challenge.Groups[1].Value + " runs in " + challenge.Groups[2].Value + " balls to help KKR win.\"", screens[5]);
        // Each team's score line reads runs/wickets with whole overs, as in "120/4 (20.0 Over)".
        Assert.Matches("T\\dScore \"\\d+/\\d+ \\(\\d+\\.0 Over\\)\"", screens[5]);
        Assert.Equal(6, screens.Length);
        Assert.Contains("[audio] play crowd_cheer_bg", output);
    }

    [Fact]
    public void LastTenResultsMoveTheChallenge()
    {
        // Enumerable.Range(4, 10) yields data_4 through data_13: ten saved results, all set to 1,
        // a full run of wins.
        var wins = Enumerable.Range(4, 10).Select(i => ("data_" + i, 1)).ToArray();
        string hard = HostRun.Play(HostRun.PrefsWith(wins), ToMenu + "tap ManagerScreenHome.OnQuickChallenge; screen");
        string easy = HostRun.Play(HostRun.NewPrefs(), ToMenu + "tap ManagerScreenHome.OnQuickChallenge; screen");
        // Ten wins must push the target to at least 48 balls (8 overs), while fresh prefs stay at
        // 30 balls (5 overs) or fewer.
        Assert.True(Balls(hard) >= 48);
        Assert.True(Balls(easy) <= 30);
    }

    /// <summary>
    /// Returns one row per point-table entry in on-screen order: team name, played, won, lost,
    /// points and run rate.
    /// </summary>
    private static List<string[]> Table(string screen)
    {
        var rows = new List<string[]>();
        // Without RegexOptions.Singleline, .* cannot cross a newline, so the six fields must sit
        // on consecutive dump lines in this order. The run-rate class allows a minus sign and
        // exponent form such as 1.2E-05.
        foreach (Match m in Regex.Matches(screen, "pointRow\\d/TeamName \"([^\"]+)\"\n.*MatchPlayed \"(\\d+)\"\n.*MatchWon \"(\\d+)\"\n.*MatchLost \"(\\d+)\"\n.*TotalPoint \"(\\d+)\"\n.*RunRate \"([-0-9.E]+)\""))
            rows.Add(m.Groups.Values.Skip(1).Select(g => g.Value).ToArray());
        return rows;
    }

    [Fact]
    public void TournamentShowsNextMatchAndOrderedTableAndKeepsItPerTeam()
    {
        string prefs = HostRun.NewPrefs();
        // First run: enter India's tournament, view the knockout tab, go back via the point table,
        // then switch to the IPL, pick team 4 and enter again.
        string output = HostRun.Play(prefs, ToMenu + "tap ManagerScreenHome.OnTournament; screen; tap ManagerScreenTSelect.OnPlay; screen; tap ManagerScreenTDetails.OnKOState; screen; "
            + "tap ManagerScreenTDetails.OnPointTable; tap ManagerScreenTDetails.OnBack; tap ManagerScreenTSelect.OnIPLHead; tap TournamentTeamSelect.OnUserTeamSelect 4; tap ManagerScreenTSelect.OnPlay; screen");
        string[] screens = HostRun.Screens(output, "Menu");
        Assert.Contains("TournamentSelect/BarBat [BarBat] fill 0.81", screens[0]);
        Assert.Contains("TournamentSelect/BarBowl [BarBowl] fill 0.91", screens[0]);
        // Drops the select-screen dump so the indices below line up with the detail screens.
        screens = screens.Skip(1).ToArray();
        Assert.Contains("NextMatchInfo/UserTeamName \"India\"", screens[0]);
        Assert.Contains("NextMatchInfo/OppTeamName \"SouthAfrica\"", screens[0]);
        Assert.Matches("NextMatchInfo/ChallengeString \"Score \\d+ runs from \\d+ balls\"", screens[0]);
        List<string[]> table = Table(screens[0]);
        Assert.Equal(8, table.Count);
        // Fixtures 0 and 1 come before India's first match and are played out at random.
        Assert.Equal(4, table.Sum(r => int.Parse(r[1])));
        // Two fixtures give four appearances, and each fixture has one winner, so the won column
        // sums to 2.
        Assert.Equal(2, table.Sum(r => int.Parse(r[2])));
        // Rows must be ordered by wins descending, with ties broken by run rate descending;
        // parsing uses the invariant culture to match the "." decimal point in the dump.
        for (int i = 1; i < 8; i++)
        {
            int wonAbove = int.Parse(table[i - 1][2]), won = int.Parse(table[i][2]);
            Assert.True(wonAbove > won || (wonAbove == won && float.Parse(table[i - 1][5], CultureInfo.InvariantCulture) >= float.Parse(table[i][5], CultureInfo.InvariantCulture)));
        }
        // Before the knockouts, the bracket shows placeholder names, and the knockout tab hides
        // the point table.
        Assert.Contains("KnockOutTable/DisplayRows0/Team1Name \"Not yet decided\"", screens[1]);
        Assert.DoesNotContain("PointTable", screens[1]);
        Assert.Contains("NextMatchInfo/OppTeamName \"King of Punjub\"", screens[2]);
        // In this IPL tournament, one fixture, two appearances, is played before the chosen team's
        // first match.
        Assert.Equal(2, Table(screens[2]).Sum(r => int.Parse(r[1])));

        // Second run on the same prefs: select reopens on the IPL choice from the first run, then
        // the International tournament is entered, and finally team 7 is picked.
        output = HostRun.Play(prefs, ToMenu + "tap ManagerScreenHome.OnTournament; screen; tap ManagerScreenTSelect.OnInternationalHead; tap ManagerScreenTSelect.OnPlay; screen; "
            + "tap ManagerScreenTDetails.OnBack; tap TournamentTeamSelect.OnUserTeamSelect 7; tap ManagerScreenTSelect.OnPlay; screen");
        screens = HostRun.Screens(output, "Menu");
        Assert.Contains("TournamentSelect/SelectedUserName \"Deadly Delhi\"", screens[0]);
        Assert.Contains("TournamentSelect/IPLHeadActive", screens[0]);
        // The International table must come back row for row and field for field, so results
        // already played are kept and not drawn again.
        Assert.Equal(string.Join("|", table.Select(r => string.Join(",", r))), string.Join("|", Table(screens[1]).Select(r => string.Join(",", r))));
        Assert.Contains("NextMatchInfo/UserTeamName \"Newzealand\"", screens[2]);
        Assert.Contains("NextMatchInfo/OppTeamName \"Bangladesh\"", screens[2]);
    }

    /// <summary>India's first tournament match (6 balls), let go by with no shot and lost.</summary>
    public const string TournamentLoss = "wait 4.5; tap ManagerScreenHome.OnTournament; tap ManagerScreenTSelect.OnPlay; tap ManagerScreenTDetails.OnPlay; wait 1; "
        + "tap LoadingScreen.OnScreenTap; tap NextBallInfo.OnFaceBowler; wait 8; tap NextBallInfo.OnFaceBowler; wait 8; tap NextBallInfo.OnFaceBowler; "
        + "wait 8; tap NextBallInfo.OnFaceBowler; wait 8; tap NextBallInfo.OnFaceBowler; wait 8; tap NextBallInfo.OnFaceBowler; wait 8";

    [Fact]
    public void TournamentResultMovesTheTableOnAndResetStartsAgain()
    {
        // data_13 starts as a win so the shift caused by the loss shows up.
        string prefs = HostRun.PrefsWith(("data_13", 1));
        string output = HostRun.Play(prefs, TournamentLoss + "; screen; tap ManagerScreenChallengeEnd.OnContinue; screen; "
            + "tap ManagerScreenTDetails.OnReset; screen; tap ManagerScreenTDetails.OnResetConfirm; screen; tap ManagerScreenTSelect.OnPlay; screen", 7);
        string[] screens = HostRun.Screens(output, "Menu");
        Assert.Contains("ChallengeResult/ResultHead [LoseSprite]", screens[0]);
        Assert.Contains("ChallengeResult/RunsMade \"0\"", screens[0]);
        Assert.Contains("ChallengeResult/BallsFaced \"6\"", screens[0]);
        Assert.Contains("ChallengeResult/WinnerName \"SouthAfrica\"", screens[0]);
        Assert.Contains("ChallengeResult/LoserName \"India\"", screens[0]);
        Assert.Matches("ChallengeResult/MatchResult \"By \\d+ (Runs|Wickets)\"", screens[0]);
        // A loss offers the retry set and no continue button.
        Assert.Contains("ChallengeResult/RetrySet", screens[0]);
        Assert.DoesNotContain("ContinueButton", screens[0]);
        // The loss joins the last ten: the old newest moves one older.
        Assert.Equal("1", HostRun.Pref(prefs, "data_12"));
        // The new result lands in data_13 as 0, a loss.
        Assert.Equal("0", HostRun.Pref(prefs, "data_13"));

        // Fixtures 0, 1, the user's 2 and 3 are played; India meets Pakistan next.
        List<string[]> table = Table(screens[1]);
        // Four fixtures at two appearances each give 8 played; India's row has one played and one
        // lost, and SouthAfrica holds the win.
        Assert.Equal(8, table.Sum(r => int.Parse(r[1])));
        Assert.Contains(table, r => r[0] == "India" && r[1] == "1" && r[3] == "1");
        Assert.Contains(table, r => r[0] == "SouthAfrica" && r[2] == "1");
        Assert.Contains("NextMatchInfo/OppTeamName \"Pakistan\"", screens[1]);
        Assert.Contains("Menu/TournamentDetail/ResetConfirmation", screens[2]);
        Assert.Contains("Menu/TournamentSelect", screens[3]);
        // After the reset, the tournament starts over: two fixtures (4 appearances) before India,
        // who face SouthAfrica again.
        Assert.Equal(4, Table(screens[4]).Sum(r => int.Parse(r[1])));
        Assert.Contains("NextMatchInfo/OppTeamName \"SouthAfrica\"", screens[4]);
    }

    [Fact]
    public void FinishedTournamentShowsTheWinnerAndReset()
    {
        // Finish states 0 to 4 index these texts. State 4, the title, pairs with winner team 8,
        // which shows as India; the other states use 9, which shows as Australia.
        string[] texts = { "You Finished LEAGUE STAGE With IND", "You Reached ELIMINATION STAGE With IND", "You Reached SEMIFINAL With IND", "You Finished RUNNER UP With IND", "You Hold the Title !!" };
        for (int state = 0; state < texts.Length; state++)
        {
            // Each pass builds fresh prefs so nothing carries over between finish states.
            string prefs = HostRun.PrefsWith(("plTournamentWon8", 1), ("plTournamentFinishState8", state), ("plTournamentWonTeam8", state == 4 ? 8 : 9));
            string screen = HostRun.Screens(HostRun.Play(prefs, ToMenu + "tap ManagerScreenHome.OnTournament; tap ManagerScreenTSelect.OnPlay; screen"), "Menu")[0];
            Assert.Contains("TournamentComplete/UserFinishState \"" + texts[state] + "\"", screen);
            Assert.Contains("TournamentComplete/WinnerTeamName \"" + (state == 4 ? "India" : "Australia") + "\"", screen);
            // A finished tournament offers only a reset: no enter button and no next-match panel,
            // though the knockout table stays.
            Assert.Contains("Menu/TournamentDetail/BtnReset", screen);
            Assert.DoesNotContain("BtnEnter", screen);
            Assert.DoesNotContain("NextMatchInfo", screen);
            Assert.Contains("Menu/TournamentDetail/KnockOutTable", screen);
        }
    }
}
