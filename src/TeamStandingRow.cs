/*
 * Fills one points-table row's text fields and records the ID of the team it shows.
 */
using UnityEngine;

using UnityEngine.UI;

public class TeamStandingRow : MonoBehaviour {

    public Text TeamName, MatchPlayed, MatchWon, MatchLost, TotalPoint, RunRate;

    internal void SetData(string team, int played, int won, int lost, int point, float rr)
    {
        // Cuts the run rate to two decimals toward zero: 1.2389 becomes 1.23, and -0.456 becomes
        // -0.45.
        rr = ((int)(rr * 100)) / 100.0f; 

        TeamName.text = team;
        MatchPlayed.text = string.Empty + played;
        MatchWon.text = string.Empty + won;
        MatchLost.text = string.Empty + lost;
        TotalPoint.text = string.Empty + point;
        RunRate.text = string.Empty + rr;

        // team must match a TeamFullNameList entry exactly, or GetIdFromName throws.
        team_id = TeamData.GetIdFromName(team);
    }

    private TeamData._TEAM_IDS team_id;
    public TeamData._TEAM_IDS TEAM_IDS
    {
        get
        {
            return team_id;
        }
    }
}
