/*
 * Shows the two teams of each knockout match from IPLTournament in four rows, in the order Q1, E1,
 * Q2 and final.
 */
using UnityEngine;

public class TournamentFinalsPanel : MonoBehaviour {

    public FinalsRow[] DisplayRows;

    /// <summary>
    /// DisplayRows needs at least four entries, and each team array at least two.
    /// </summary>
    internal void SetFinalsData()
    {
        DisplayRows[0].SetTeams(IPLTournament.GetInstance().Q1Teams[0], IPLTournament.GetInstance().Q1Teams[1]);
        DisplayRows[1].SetTeams(IPLTournament.GetInstance().E1Teams[0], IPLTournament.GetInstance().E1Teams[1]);
        DisplayRows[2].SetTeams(IPLTournament.GetInstance().Q2Teams[0], IPLTournament.GetInstance().Q2Teams[1]);
        DisplayRows[3].SetTeams(IPLTournament.GetInstance().FinalTeams[0], IPLTournament.GetInstance().FinalTeams[1]);
    }
} 
