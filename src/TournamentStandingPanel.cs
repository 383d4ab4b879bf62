using UnityEngine;
using System.Collections.Generic;

public class TournamentStandingPanel : MonoBehaviour {

    public TeamStandingRow[] pointRow;

    internal void SetPointTable(TeamData._TEAM_IDS forTeam)
    {
        List<int> order = IPLTournament.GetInstance().GetLeagueTeamOrder();

        string[] teamList = new string[8];
        int[] matchPlayed = new int[8], matchWon = new int[8], matchLost = new int[8], totalPoint = new int[8];
        float[] avgRR = new float[8];

        // Any ID of 8 or above shows the international names, so 8 league rows map onto indices
        // 8–15.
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

        // These replace the arrays created above; the new int[8] arrays are discarded.
        matchPlayed = IPLTournament.GetInstance().MatchPlayed;
        matchWon = IPLTournament.GetInstance().MatchWon;
        matchLost = IPLTournament.GetInstance().MatchLost;
        totalPoint = IPLTournament.GetInstance().TotalPoint;
        avgRR = IPLTournament.GetInstance().AvgRR;

        // Rows are filled only when the row count matches every stat array. On any mismatch the
        // table is left unchanged.
        if (pointRow.Length == matchPlayed.Length && matchPlayed.Length == matchWon.Length && matchWon.Length == matchLost.Length && matchLost.Length == totalPoint.Length && totalPoint.Length == avgRR.Length)
        {
            for (int rowIndex = 0; rowIndex < pointRow.Length; rowIndex++)
            {
                // The % 8 folds an order value into 0–7, so order entries are expected to be 8
                // apart at most.
                pointRow[rowIndex].SetData(teamList[order[rowIndex] % 8], matchPlayed[order[rowIndex] % 8], matchWon[order[rowIndex] % 8], matchLost[order[rowIndex] % 8], totalPoint[order[rowIndex] % 8], avgRR[order[rowIndex] % 8]);
            }
        }
    }
} 
