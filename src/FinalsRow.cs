/*
 * Shows the two finalists' logos and full names, starting with hidden logos and placeholder text
 * until SetTeams supplies teams.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalsRow : MonoBehaviour
{
    public Image Team1Logo;
    public Text Team1Name;
    public Image Team2Logo;
    public Text Team2Name;

    // Use this for initialization
    void Start()
    {

        Team1Logo.gameObject.SetActive(false);
        Team1Name.text = "Not yet decided";

        Team2Logo.gameObject.SetActive(false);
        Team2Name.text = "Not yet decided";

    }

    /// <summary>
    /// NONE leaves that side unchanged, so each team can be filled in separately; a call made
    /// before Start runs is overwritten by Start.
    /// </summary>
    internal void SetTeams(TeamData._TEAM_IDS t1, TeamData._TEAM_IDS t2)
    {
        if (t1 != TeamData._TEAM_IDS.NONE)
        {
            Team1Logo.sprite = TeamData.GetLogo(t1);
            Team1Name.text = TeamData.TeamFullNameList[(int)t1];
            Team1Logo.gameObject.SetActive(true);
        }

        if (t2 != TeamData._TEAM_IDS.NONE)
        {
            Team2Logo.sprite = TeamData.GetLogo(t2);
            Team2Name.text = TeamData.TeamFullNameList[(int)t2];
            Team2Logo.gameObject.SetActive(true);
        }
    }
}
