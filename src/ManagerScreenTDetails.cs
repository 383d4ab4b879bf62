/*
 * Drives the tournament status screen, which MenuController fills through SetNextChallenge each
 * time it switches to that screen. When the tournament is finished, the screen shows the winner,
 * the user's finishing stage and a reset button. Otherwise it shows the next challenge's two teams
 * and an enter button. Two tabs, the points table and the knockout table, are swapped by
 * OnPointTable and OnKOState, and SetNextChallenge picks the tab that fits the current stage.
 * Resetting takes two steps: OnReset shows a confirmation panel, then OnResetConfirm resets the
 * user's team and returns to tournament selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerScreenTDetails : MonoBehaviour
{
    public TournamentStandingPanel PointTable;
    public TournamentFinalsPanel KnockOutTable;
    public GameObject PointsActive;
    public GameObject PointsBtn;
    public GameObject KOStageActive;
    public GameObject KOStageBtn;
    public GameObject TournamentComplete;
    public Image WinnerTeamLogo;
    public Text WinnerTeamName;
    public Text UserFinishState;
    public GameObject NextMatchInfo;
    public Image UserTeamLogo;
    public Text UserTeamName;
    public Image OppTeamLogo;
    public Text OppTeamName;
    public Text ChallengeString;   
    public Button BtnEnter;
    public Button BtnReset;

    public GameObject ResetConfirmation;

    private void Awake()
    {
        // The reset confirmation stays hidden until OnReset asks for it.
        ResetConfirmation.SetActive(false);
    }

    private void Start()
    {
        // The screen opens on the points tab, the same state that OnPointTable sets.
        PointsActive.SetActive(true);
        PointTable.gameObject.SetActive(true);
        PointsBtn.SetActive(false);

        KOStageActive.SetActive(false);
        KnockOutTable.gameObject.SetActive(false);
        KOStageBtn.SetActive(true);
    }

    internal void SetNextChallenge()
    {
        // The finished and in-progress branches toggle the same four objects in opposite ways, so
        // exactly one of the result and next-match panels shows, and one of the reset and enter
        // buttons.
        if (IPLTournament.GetInstance().TournamentComplete)
        {
            TournamentComplete.SetActive(true);
            NextMatchInfo.SetActive(false);
            BtnReset.gameObject.SetActive(true);
            BtnEnter.gameObject.SetActive(false);

            var wintm = IPLTournament.GetInstance().GetWinnerTeam();
            WinnerTeamLogo.sprite = TeamData.GetLogo(wintm);
            // Team ids are cast to int to index TeamFullNameList, so the list order must match the
            // _TEAM_IDS values.
            WinnerTeamName.text = TeamData.TeamFullNameList[(int)wintm];
                       
            // A finish state not listed here leaves UserFinishState holding its previous text; the
            // champion line is the only one without the team's short name.
            switch (IPLTournament.GetInstance().GetUserFinishState())
            {
                case IPLTournament._FINISH_STATE.LEAGUE_STAGE:
                    UserFinishState.text = "You Finished LEAGUE STAGE With " + TeamData.TeamShortNameList[(int)IPLTournament.GetInstance().UserTeam];
                    break;
                case IPLTournament._FINISH_STATE.E1_LOST:
                    UserFinishState.text = "You Reached ELIMINATION STAGE With " + TeamData.TeamShortNameList[(int)IPLTournament.GetInstance().UserTeam];
                    break;
                case IPLTournament._FINISH_STATE.Q2_LOST:
                    UserFinishState.text = "You Reached SEMIFINAL With " + TeamData.TeamShortNameList[(int)IPLTournament.GetInstance().UserTeam];
                    break;
                case IPLTournament._FINISH_STATE.RUNNER_UP:
                    UserFinishState.text = "You Finished RUNNER UP With " + TeamData.TeamShortNameList[(int)IPLTournament.GetInstance().UserTeam];
                    break;
                case IPLTournament._FINISH_STATE.CHAMPION:
                    UserFinishState.text = "You Hold the Title !!";
                    break;
            }

            // A finished tournament always lands on the knockout tab.
            OnKOState();
        }
        else
        {
            TournamentComplete.SetActive(false);
            NextMatchInfo.SetActive(true);
            BtnReset.gameObject.SetActive(false);
            BtnEnter.gameObject.SetActive(true);

            var challenge = ChallengeManager.GetInstance().tournamentChallenge;

            // The challenge's batting team fills the user side and its bowling team fills the
            // opponent side.
            UserTeamLogo.sprite = TeamData.GetLogo(challenge.battingTeamId);
            OppTeamLogo.sprite = TeamData.GetLogo(challenge.bowlingTeamId);
            UserTeamName.text = TeamData.TeamFullNameList[(int)challenge.battingTeamId];
            OppTeamName.text = TeamData.TeamFullNameList[(int)challenge.bowlingTeamId];

            ChallengeString.text = ChallengeManager.GetInstance().GetChallengeString(challenge);

            // A first qualifier slot other than NONE means knockout pairings exist, so the
            // knockout tab is shown; while it is still NONE the points table is shown.
            if (IPLTournament.GetInstance().Q1Teams[0] != TeamData._TEAM_IDS.NONE)
            {
                OnKOState();
            }
            else
            {
                OnPointTable();
            }
        }
    }


    /// <summary>
    /// Each tab has an active header, a table and a switch button; the shown tab hides its own
    /// button and shows the other tab's. OnKOState is the exact mirror.
    /// </summary>
    public void OnPointTable()
    {
        PointsActive.SetActive(true);
        PointTable.gameObject.SetActive(true);
        PointsBtn.SetActive(false);

        KOStageActive.SetActive(false);
        KnockOutTable.gameObject.SetActive(false);
        KOStageBtn.SetActive(true);
    }

    public void OnKOState()
    {
        PointsActive.SetActive(false);
        PointTable.gameObject.SetActive(false);
        PointsBtn.SetActive(true);

        KOStageActive.SetActive(true);
        KnockOutTable.gameObject.SetActive(true);
        KOStageBtn.SetActive(false);
    }

    public void OnBack()
    {
        MenuController.Instance.ChangeScreen(MenuController._MENU_STATE.TOURNAMENT_SELECT);
    }

    public void OnPlay()
    {
        MenuController.Instance.InitiateLoadingGame();
        // MenuController starts loading the game before this screen is hidden.
        this.gameObject.SetActive(false);
    }

    public void OnReset()
    {
        ResetConfirmation.SetActive(true);
    }


    public void OnResetConfirm()
    {
        // The tournament is reset for the user's current team, then ChangeScreen hides this screen
        // and opens team selection.
        IPLTournament.GetInstance().ResetTournamentForTeam((int)IPLTournament.GetInstance().UserTeam);
        OnBack();
    }

}
