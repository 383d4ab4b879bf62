/*
 * Fills the points table from IPLTournament's per-team results, in the order GetLeagueTeamOrder
 * returns, using league or national names depending on the team passed in.
 */
using UnityEngine;
using System.Collections.Generic;

public class TournamentStandingPanel : MonoBehaviour {

    public TeamStandingRow[] pointRow;

    internal void SetPointTable(TeamData._TEAM_IDS forTeam)
    {
        List<int> order = IPLTournament.GetInstance().GetLeagueTeamOrder();

        string[] teamList = new string[8];

        // IDs 8 and up take the national names at positions 8 to 15, India to Newzealand; lower
        // IDs take the eight league names.
        if ((int)forTeam >= 8)
        {
            for (int index = 0; index < 8; index++)
            {
                teamList[index] = TeamData.TeamFullNameList[index + 8];
            }
        }
        else
        {
            for (int index = 0; index < 8; index++)
            {
                teamList[index] = TeamData.TeamFullNameList[index];
            }
        }

        int[] matchPlayed = IPLTournament.GetInstance().MatchPlayed;
        int[] matchWon = IPLTournament.GetInstance().MatchWon;
        int[] matchLost = IPLTournament.GetInstance().MatchLost;
        int[] totalPoint = IPLTournament.GetInstance().TotalPoint;
        float[] avgRR = IPLTournament.GetInstance().AvgRR;

        // Rows are filled only if the row count and all five stat arrays have the same length;
        // otherwise the table is left unchanged.
        if (pointRow.Length == matchPlayed.Length && matchPlayed.Length == matchWon.Length && matchWon.Length == matchLost.Length && matchLost.Length == totalPoint.Length && totalPoint.Length == avgRR.Length)
        {
            for (int rowIndex = 0; rowIndex < pointRow.Length; rowIndex++)
            {
                // Order holds team ids, 8–15 for the international league; % 8 turns them into
                // slots 0–7.
                pointRow[rowIndex].SetData(teamList[order[rowIndex] % 8], matchPlayed[order[rowIndex] % 8], matchWon[order[rowIndex] % 8], matchLost[order[rowIndex] % 8], totalPoint[order[rowIndex] % 8], avgRR[order[rowIndex] % 8]);
            }
        }
    }
} 
