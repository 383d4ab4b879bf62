/*
 * Runs the tournament team-selection screen, which has two tabs, international and IPL, each a
 * TournamentTeamSelect panel. On start it restores the team saved under "lastSelectedTeam" in
 * PlayerPrefs and opens the tab that team belongs to. Every tab switch refreshes the logo, name
 * and batting and bowling bars from the active panel's selection. OnPlay starts the tournament
 * with that team, saves it and switches to the status screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerScreenTSelect : MonoBehaviour
{
    public TournamentTeamSelect InternationalPanel;
    public TournamentTeamSelect IPLPanel;
    public GameObject InternationalHeadActive;
    public GameObject InternationalHeadBtn;
    public GameObject IPLHeadActive;
    public GameObject IPLHeadBtn;

    public Image SelectedUserLogo;
    public Text SelectedUserName;
    public Image BarBat;
    public Image BarBowl;

    private TeamData._TEAM_IDS lastSelectedTeam;
    public GoogleAdIntegration Ads;

    private void Start()
    {
        IPLPanel.gameObject.SetActive(false);
        IPLHeadActive.SetActive(false);
        IPLHeadBtn.SetActive(true);

        InternationalHeadActive.SetActive(true);
        InternationalPanel.gameObject.SetActive(true);
        InternationalHeadBtn.SetActive(false);

        // NONE is the default when nothing is saved.
        lastSelectedTeam = (TeamData._TEAM_IDS)PlayerPrefs.GetInt("lastSelectedTeam", (int)TeamData._TEAM_IDS.NONE);

        if (lastSelectedTeam != TeamData._TEAM_IDS.NONE)
        {
            // Saved ids below 8 belong to the IPL panel and are passed unchanged; higher ids go to
            // the international panel as id modulo 8, so a saved 11 selects international entry 3.
            if ((int)lastSelectedTeam < 8)
            {
                IPLPanel.OnUserTeamSelect((int)lastSelectedTeam);
                OnIPLHead();
            }
            else
            {
                InternationalPanel.OnUserTeamSelect((int)lastSelectedTeam % 8);
                OnInternationalHead();
            }
        }

        // This runs even when no team is saved, showing the international tab's default selection.
        SelectTeamData();
    }

    /// <summary>
    /// Reads whichever panel is active in the hierarchy, so the tab objects must already be
    /// switched. Strengths are stored on a 0 to 100 scale and divided by 100 to fit
    /// Image.fillAmount's 0 to 1 range, so 75 fills 0.75; column 0 feeds the batting bar and column
    /// 1 the bowling bar.
    /// </summary>
    internal void SelectTeamData()
    {
        if (InternationalPanel.gameObject.activeInHierarchy)
        {
            SelectedUserLogo.sprite = InternationalPanel.GetUserSelection().LogoBtn.sprite;
            SelectedUserName.text = TeamData.TeamFullNameList[(int)InternationalPanel.GetUserSelection().ThisTeam];

            BarBat.fillAmount = TeamData.TeamStrengthList[(int)InternationalPanel.GetUserSelection().ThisTeam, 0] / 100.0f;
            BarBowl.fillAmount = TeamData.TeamStrengthList[(int)InternationalPanel.GetUserSelection().ThisTeam, 1] / 100.0f;
        }
        else
        {
            SelectedUserLogo.sprite = IPLPanel.GetUserSelection().LogoBtn.sprite;
            SelectedUserName.text = TeamData.TeamFullNameList[(int)IPLPanel.GetUserSelection().ThisTeam];

            BarBat.fillAmount = TeamData.TeamStrengthList[(int)IPLPanel.GetUserSelection().ThisTeam, 0] / 100.0f;
            BarBowl.fillAmount = TeamData.TeamStrengthList[(int)IPLPanel.GetUserSelection().ThisTeam, 1] / 100.0f;
        }
    }

    public void OnIPLHead()
    {
        IPLPanel.gameObject.SetActive(true);
        IPLHeadActive.SetActive(true);
        IPLHeadBtn.SetActive(false);

        InternationalHeadActive.SetActive(false);
        InternationalPanel.gameObject.SetActive(false);
        InternationalHeadBtn.SetActive(true);

        // This call comes after the SetActive lines because SelectTeamData checks which panel is
        // active.
        SelectTeamData();
    }

    public void OnInternationalHead()
    {
        IPLPanel.gameObject.SetActive(false);
        IPLHeadActive.SetActive(false);
        IPLHeadBtn.SetActive(true);

        InternationalHeadActive.SetActive(true);
        InternationalPanel.gameObject.SetActive(true);
        InternationalHeadBtn.SetActive(false);

        SelectTeamData();
    }

    public void OnBack()
    {
        MenuController.Instance.ChangeScreen(MenuController._MENU_STATE.HOME);
    }

    
    public void OnPlay()
    {
        if (InternationalPanel.gameObject.activeInHierarchy)
        {
            // InitTournament receives the full team id, not the panel index, and the same id is
            // saved so Start can restore the right tab later.
            IPLTournament.GetInstance().InitTournament((int)InternationalPanel.GetUserSelection().ThisTeam);
            lastSelectedTeam = InternationalPanel.GetUserSelection().ThisTeam;
        }
        else
        {
            IPLTournament.GetInstance().InitTournament((int)IPLPanel.GetUserSelection().ThisTeam);
            lastSelectedTeam = IPLPanel.GetUserSelection().ThisTeam;
        }

        PlayerPrefs.SetInt("lastSelectedTeam", (int)lastSelectedTeam);

        MenuController.Instance.ChangeScreen(MenuController._MENU_STATE.TOURNAMENT_STATUS);
    }
}
