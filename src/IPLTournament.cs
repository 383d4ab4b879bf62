/*
 * Runs a single-user cricket tournament: a 56-match league table followed by a four-match
 * knockout, with all progress saved in PlayerPrefs under keys that end in the user's team id.
 * InitTournament must run first, because it chooses the fixture table, loads the standings and
 * knockout pairs, and then simulates any fixtures between the last settled one and the user's next
 * one. Fixture indexes 0–55 are league matches and 56–59 are Q1, E1, Q2 and the final.
 * UpdateResult records the user's result, simulates the other teams' games up to the user's next
 * match, and seeds or resolves the knockout. Each time the user still has a match to play, a
 * ChallengeManager challenge is created for it.
 */
using UnityEngine;

// IPL tournament: league fixtures, standings and knockout stage progress
public class IPLTournament
{
    /// <summary>
    /// Values are stored as ints under "plTournamentFinishState"+team, so the order of these
    /// numbers must not change once saves exist.
    /// </summary>
    public enum _FINISH_STATE
    {
        /// <summary>
        /// Written when the league ends and the user is in none of the knockout pairs; the knockout
        /// is then simulated without the user.
        /// </summary>
        LEAGUE_STAGE=0,
        E1_LOST=1,
        Q2_LOST=2,
        RUNNER_UP=3,
        /// <summary>
        /// Also the value GetUserFinishState returns when no finish state has been saved.
        /// </summary>
        CHAMPION=4
    }

    /// <summary>
    /// Created lazily by GetInstance; the constructor reads PlayerPrefs.
    /// </summary>
    private static IPLTournament _instance;
    /// <summary>
    /// These five arrays are indexed by slot 0–7, which is the team id modulo 8, so ids 3 and 11
    /// share slot 3; the fixture table in use decides which of the two the slot stands for.
    /// </summary>
    public int[] MatchPlayed;
    public int[] MatchWon;
    public int[] MatchLost;
    public int[] TotalPoint;
    /// <summary>
    /// Updated by averaging with a random margin rather than computed from runs and overs; see the
    /// league update in UpdateResult.
    /// </summary>
    public float[] AvgRR;
    /// <summary>
    /// Fixtures 0–55 of the league for the first eight team ids; the row index is the fixture index
    /// used by every scan and by the "updatedIndex" and "LastLeagueMatchIndex" keys.
    /// </summary>
    private TeamData._TEAM_IDS[,] LeagueMatchesIPL = new TeamData._TEAM_IDS[,] 
																				{
                                                                            		{TeamData._TEAM_IDS.MI,TeamData._TEAM_IDS.CSK},
			                                                                		{TeamData._TEAM_IDS.KXIP,TeamData._TEAM_IDS.DD},
                                                                              		{TeamData._TEAM_IDS.KKR,TeamData._TEAM_IDS.RCB},
			                                                                		{TeamData._TEAM_IDS.SRH,TeamData._TEAM_IDS.RR},
                                                                             		{TeamData._TEAM_IDS.CSK,TeamData._TEAM_IDS.KKR},
			                                                                		{TeamData._TEAM_IDS.RR,TeamData._TEAM_IDS.DD},
                                                                             		{TeamData._TEAM_IDS.SRH,TeamData._TEAM_IDS.MI},
                                                                              		{TeamData._TEAM_IDS.RCB,TeamData._TEAM_IDS.KXIP},
                                                                              		{TeamData._TEAM_IDS.MI,TeamData._TEAM_IDS.DD},
                                                                        			{TeamData._TEAM_IDS.KKR,TeamData._TEAM_IDS.SRH},
                                                                             		{TeamData._TEAM_IDS.RCB,TeamData._TEAM_IDS.RR},
                                                                              		{TeamData._TEAM_IDS.KXIP,TeamData._TEAM_IDS.CSK},
                                                                              		{TeamData._TEAM_IDS.KKR,TeamData._TEAM_IDS.DD},
                                                                              		{TeamData._TEAM_IDS.MI,TeamData._TEAM_IDS.RCB},
                                                                              		{TeamData._TEAM_IDS.RR,TeamData._TEAM_IDS.KKR},
                                                                              		{TeamData._TEAM_IDS.KXIP,TeamData._TEAM_IDS.SRH},
                                                                              		{TeamData._TEAM_IDS.CSK,TeamData._TEAM_IDS.RR},
                                                                              		{TeamData._TEAM_IDS.KKR,TeamData._TEAM_IDS.KXIP},
                                                                              		{TeamData._TEAM_IDS.RCB,TeamData._TEAM_IDS.DD},
                                                                              		{TeamData._TEAM_IDS.SRH,TeamData._TEAM_IDS.CSK},
                                                                              		{TeamData._TEAM_IDS.RR,TeamData._TEAM_IDS.MI},
                                                                              		{TeamData._TEAM_IDS.DD,TeamData._TEAM_IDS.KXIP},
                                                                              		{TeamData._TEAM_IDS.MI,TeamData._TEAM_IDS.SRH},
                                                                              		{TeamData._TEAM_IDS.RCB,TeamData._TEAM_IDS.CSK},
                                                                              		{TeamData._TEAM_IDS.SRH,TeamData._TEAM_IDS.KXIP},
                                                                              		{TeamData._TEAM_IDS.DD,TeamData._TEAM_IDS.KKR},
                                                                              		{TeamData._TEAM_IDS.CSK,TeamData._TEAM_IDS.MI},
                                                                              		{TeamData._TEAM_IDS.RR,TeamData._TEAM_IDS.SRH},
                                                                              		{TeamData._TEAM_IDS.RCB,TeamData._TEAM_IDS.KKR},
                                                                              		{TeamData._TEAM_IDS.CSK,TeamData._TEAM_IDS.DD},
                                                                              		{TeamData._TEAM_IDS.RCB,TeamData._TEAM_IDS.MI},
                                                                              		{TeamData._TEAM_IDS.DD,TeamData._TEAM_IDS.RR},
                                                                              		{TeamData._TEAM_IDS.KKR,TeamData._TEAM_IDS.CSK},
                                                                              		{TeamData._TEAM_IDS.KXIP,TeamData._TEAM_IDS.MI},
                                                                              		{TeamData._TEAM_IDS.CSK,TeamData._TEAM_IDS.RCB},
                                                                              		{TeamData._TEAM_IDS.SRH,TeamData._TEAM_IDS.DD},
                                                                              		{TeamData._TEAM_IDS.MI,TeamData._TEAM_IDS.KKR},
                                                                              		{TeamData._TEAM_IDS.KXIP,TeamData._TEAM_IDS.RR},
                                                                              		{TeamData._TEAM_IDS.SRH,TeamData._TEAM_IDS.RCB},
																	                {TeamData._TEAM_IDS.RR,TeamData._TEAM_IDS.KXIP},
																	                {TeamData._TEAM_IDS.KKR,TeamData._TEAM_IDS.MI},
                                                                              		{TeamData._TEAM_IDS.DD,TeamData._TEAM_IDS.SRH},
                                                                              		{TeamData._TEAM_IDS.RR,TeamData._TEAM_IDS.CSK},
                                                                              		{TeamData._TEAM_IDS.KXIP,TeamData._TEAM_IDS.KKR},
                                                                              		{TeamData._TEAM_IDS.DD,TeamData._TEAM_IDS.RCB},
                                                                              		{TeamData._TEAM_IDS.CSK,TeamData._TEAM_IDS.SRH},
                                                                              		{TeamData._TEAM_IDS.MI,TeamData._TEAM_IDS.RR},
                                                                              		{TeamData._TEAM_IDS.KXIP,TeamData._TEAM_IDS.RCB},
                                                                              		{TeamData._TEAM_IDS.KKR,TeamData._TEAM_IDS.RR},
                                                                              		{TeamData._TEAM_IDS.MI,TeamData._TEAM_IDS.KXIP},
                                                                              		{TeamData._TEAM_IDS.RCB,TeamData._TEAM_IDS.SRH},
                                                                              		{TeamData._TEAM_IDS.DD,TeamData._TEAM_IDS.CSK},
                                                                              		{TeamData._TEAM_IDS.RR,TeamData._TEAM_IDS.RCB},
                                                                              		{TeamData._TEAM_IDS.SRH,TeamData._TEAM_IDS.KKR},
                                                                              		{TeamData._TEAM_IDS.DD,TeamData._TEAM_IDS.MI},
                                                                              		{TeamData._TEAM_IDS.CSK,TeamData._TEAM_IDS.KXIP},
																	    };
    /// <summary>
    /// Same 56 fixtures shifted by 8 to the other eight team ids; filled in the constructor.
    /// </summary>
    private TeamData._TEAM_IDS[,] LeagueMatchesCountry;
    /// <summary>
    /// Points to one of the two tables above; it is null until InitTournament runs, so the scans in
    /// UpdateResult and GetNextMatch need InitTournament first.
    /// </summary>
    private TeamData._TEAM_IDS[,] LeagueMatches;
    /// <summary>
    /// Knockout pairs: Q1 holds league places 1–2 and E1 places 3–4; Q2 is the Q1 loser at slot 0
    /// against the E1 winner at slot 1; the final is the Q1 winner at slot 0 against the Q2 winner
    /// at slot 1.
    /// </summary>
    public TeamData._TEAM_IDS[] Q1Teams;
    public TeamData._TEAM_IDS[] E1Teams;
    public TeamData._TEAM_IDS[] Q2Teams;
    public TeamData._TEAM_IDS[] FinalTeams;
    /// <summary>
    /// Loaded from the "TournamentStarted" key; InitTournament changes only the in-memory value.
    /// </summary>
    public int TournamentLastTeamSel;
    /// <summary>
    /// One entry per team id 0–15; the check-then-set logic in the constructor and
    /// UpdateOwnerStatus leaves each entry read at 1.
    /// </summary>
    public int[] TournamentTeamStarted;
    /// <summary>
    /// Index of the last user match whose result was recorded (0–59), or -1 before any; the search
    /// for the user's next match always starts one past it.
    /// </summary>
    int LastLeagueMatchIndex;
    /// <summary>
    /// Set to the user's team id by InitTournament; GetNextMatch matches fixtures against it.
    /// </summary>
    int tournamentId;
    /// <summary>
    /// Stays 0 until InitTournament sets it to 8, so GetLeagueTeamOrder returns an empty list
    /// before that.
    /// </summary>
    int playingTeamCount;
    bool isCompletePlaying;
    TeamData._TEAM_IDS teamId;
    private IPLTournament()
    {
        //initialize variables
        TournamentTeamStarted = new int[16];
        // 56 rows of two ids, matching LeagueMatchesIPL.
        LeagueMatchesCountry = new TeamData._TEAM_IDS[56, 2];
        // update the match country
        for (int i = 0; i < 56; i++)
        {
            // Adds 8 to each id, so a fixture between ids 2 and 5 becomes 10 against 13.
            LeagueMatchesCountry[i, 0] = (TeamData._TEAM_IDS)((int)LeagueMatchesIPL[i, 0] + 8);
            LeagueMatchesCountry[i, 1] = (TeamData._TEAM_IDS)((int)LeagueMatchesIPL[i, 1] + 8);
        }

        MatchWon = new int[8];
        MatchLost = new int[8];
        MatchPlayed = new int[8];
        TotalPoint = new int[8];
        AvgRR = new float[8];
        Q1Teams = new TeamData._TEAM_IDS[2];
        Q2Teams = new TeamData._TEAM_IDS[2];
        E1Teams = new TeamData._TEAM_IDS[2];
        FinalTeams = new TeamData._TEAM_IDS[2];
        // get playing teams for league matches
        for (int i=0; i<16; i++)
        {
            // Key suffix; the key for id 12 is "TournamentTeamStarted12".
            string s= "" + i;
            // update the playing status in shared pref
            TournamentTeamStarted[i] = PlayerPrefs.GetInt("TournamentTeamStarted" + s,0);
            // A missing key reads as 0 and is then written as 1, so the re-read below gives 1 for
            // every id.
            if (TournamentTeamStarted[i] == 0)
                PlayerPrefs.SetInt("TournamentTeamStarted" + s, 1);
            // get updated playing status
            TournamentTeamStarted[i] = PlayerPrefs.GetInt("TournamentTeamStarted" + s, 0);
        }
        // check for last teams selection for tournament
        TournamentLastTeamSel = PlayerPrefs.GetInt("TournamentStarted", -1);        
    }

    // get plying status
    public bool TournamentComplete
    {
        // Set from "plTournamentWon" and "updatedIndex" in InitTournament, raised by UpdateResult
        // when the user's run ends, and cleared by ResetTournamentForTeam.
        get{return isCompletePlaying; }
    }

    //return user team
    public TeamData._TEAM_IDS UserTeam 
    {
        // Valid only after InitTournament.
        get{ return teamId;}
    }
    
    //get instance of class
    public static IPLTournament GetInstance()
    {
        // Because the constructor calls PlayerPrefs, the first call must come from Unity's main
        // thread.
        if (_instance == null)
          _instance = new IPLTournament();
        return _instance;
    }
    
    //initialize the tournament
    public void InitTournament(int team)
    {
        // team is a team id 0–15; ids of 8 and above use the shifted fixture table and the second
        // half of TeamShortNameList.
        teamId= (TeamData._TEAM_IDS)team;
        // which match teams to used
        if ((int)teamId >= 8)
            LeagueMatches = LeagueMatchesCountry;
        else
            LeagueMatches = LeagueMatchesIPL;
        // count the play teams
        playingTeamCount = 8;
        // Sync tournament
        TournamentTeamStarted[team] = 1;
        // Only the in-memory value changes here; no key is written.
        TournamentLastTeamSel = team;
        tournamentId = team;
        //Get data of team
        string s = "" + team; 
        // Both the won flag and an "updatedIndex" of 59 or more count as finished; 59 is the value
        // written whenever the user's knockout run ends.
        isCompletePlaying = PlayerPrefs.GetInt("plTournamentWon"+s,0)==1;
        // "updatedIndex" is the last fixture index whose result is settled, whether the user
        // played it or it was simulated; -1 means nothing is settled yet.
        int currentPlayedIndex = PlayerPrefs.GetInt("updatedIndex"+s,-1);
        // Repairs a missing won flag when the settled index already shows the tournament is over.
        if (currentPlayedIndex >= 59)
        {
            isCompletePlaying = true;
            PlayerPrefs.SetInt("plTournamentWon" + s,1);
        }
        // extract the league data
        int index=0;
        // Offset into TeamShortNameList, so slot i maps to name i or name i+8; keys look like
        // name+"MatchWon"+team.
        if ((int)teamId >= 8)
            index = 8;
        for (int i = 0; i < 8; i++)
        {
            //get the values for all teams.
            MatchPlayed[i]= PlayerPrefs.GetInt(TeamData.TeamShortNameList[i+index] + "MatchPlayed"+s,0);
            // Missing keys read as 0, so a new tournament starts with an empty table.
            MatchWon[i] = PlayerPrefs.GetInt(TeamData.TeamShortNameList[i+index] + "MatchWon"+s, 0);
            MatchLost[i] = PlayerPrefs.GetInt(TeamData.TeamShortNameList[i+index] + "MatchLost"+s, 0);
            TotalPoint[i] = PlayerPrefs.GetInt(TeamData.TeamShortNameList[i+index] + "TotalPoint"+s, 0);
            // A missing AvgRR reads as 0.
            AvgRR[i] = PlayerPrefs.GetFloat(TeamData.TeamShortNameList[i+index] + "AvgRR"+s, 0);
        }

		// s is already this value; it is reassigned with the same string.
		s = "" + team;
       	// Keys are "Q1Teams"+slot+team, so slot 1 for team 4 is "Q1Teams14"; -1 is the default for
       	// a pair not yet set.
       	for (int i=0; i<2; i++)
       	{
       		Q1Teams[i]=(TeamData._TEAM_IDS)PlayerPrefs.GetInt("Q1Teams"+i+""+team,-1);
			E1Teams[i]=(TeamData._TEAM_IDS)PlayerPrefs.GetInt("E1Teams"+i+""+team,-1);		
			Q2Teams[i]=(TeamData._TEAM_IDS)PlayerPrefs.GetInt("Q2Teams"+i+""+team,-1);
			FinalTeams[i]=(TeamData._TEAM_IDS)PlayerPrefs.GetInt("FinalTeams"+i+""+team,-1);
        }
        ////Find last updated index from shared pref
        LastLeagueMatchIndex= PlayerPrefs.GetInt("LastLeagueMatchIndex"+s,-1);
        // find the next match
        int nextTarget = (LastLeagueMatchIndex+1);
        // Advances to the first fixture at or after LastLeagueMatchIndex+1 that involves the user;
        // if there is none, nextTarget stops at 56.
        for (; (nextTarget < 56) && (int)LeagueMatches[nextTarget,0] != team && (int)LeagueMatches[nextTarget,1]!= team; nextTarget++);
        // Simulates fixtures that are settled neither by the user nor by earlier simulation.
        // Example: "updatedIndex" -1 and the user's first fixture at 3, so fixtures 0, 1 and 2 are
        // simulated here. If the user's next fixture is the next unsettled one, the loop does
        // nothing.
        for (int updatelast = currentPlayedIndex + 1; (updatelast < nextTarget) && updatelast<56; updatelast ++)
        {
            // Modulo 8 turns an id from either table into a slot 0–7.
            int Team1=(int)LeagueMatches[updatelast, 0]%8;
            int Team2 = (int)LeagueMatches[updatelast, 1]%8;
            
            // Values 0–49 give the first-listed team the win, which is 50 of the 100 outcomes.
            int winRoll = Random.Range(0,100);
            // Float Range includes both ends, so the margin lies from 0.01 to 1.5.
            float rrMargin=Random.Range(0.01f,1.5f);
            if (winRoll < 50)
            {
                ////Update matchplayed
                MatchPlayed[Team1]= MatchPlayed[Team1]+1;
                ////Match Won
                MatchWon[Team1]= MatchWon[Team1]+1;
                ////Total Points
                TotalPoint[Team1]=TotalPoint[Team1]+2;
                // Winner's rate moves halfway toward +margin, loser's halfway toward -margin: with
                // 0.4 and a margin of 1.0 the winner gets 0.7 and the loser (0.4-1.0)/2 = -0.3.
                AvgRR[Team1]=(AvgRR[Team1]+rrMargin)/2;
                
                ////Update Match Palyed
                MatchPlayed[Team2]= MatchPlayed[Team2]+1;
                ////MatchLost
                MatchLost[Team2]= MatchLost[Team2]+1;
                AvgRR[Team2]=(AvgRR[Team2]-rrMargin)/2;
            }
            else
            {
                ////Update matchplayed
                MatchPlayed[Team2]= MatchPlayed[Team2]+1;
                ////Match Won
                MatchWon[Team2]= MatchWon[Team2]+1;
                ////Total Points
                TotalPoint[Team2]=TotalPoint[Team2]+2;
                AvgRR[Team2]=(AvgRR[Team2]+rrMargin)/2;
                
                ////Update Match Palyed
                MatchPlayed[Team1]= MatchPlayed[Team1]+1;
                ////MatchLost
                MatchLost[Team1]= MatchLost[Team1]+1;
                AvgRR[Team1]=(AvgRR[Team1]-rrMargin)/2;
            }
        }
        // Saved only while the league is running; in the knockout the index is left as
        // UpdateResult wrote it. Example: next fixture 9 saves 8.
        if (currentPlayedIndex < 56)
            PlayerPrefs.SetInt("updatedIndex"+s, nextTarget - 1);
        s = "" + team;
        // The loop stopped at 56, so the user's knockout pair decides the match; each later check
        // overrides an earlier one, giving the furthest stage the user has reached.
        if (nextTarget >= 56)
        {
            if ((int)Q1Teams[0] == team || (int)Q1Teams[1] == team)
                nextTarget = 56;

            if ((int)E1Teams[0] == team || (int)E1Teams[1] == team)
                nextTarget = 57;

            if ((int)Q2Teams[0] == team || (int)Q2Teams[1] == team)
                nextTarget = 58;

            if ((int)FinalTeams[0] == team || (int)FinalTeams[1] == team)
                nextTarget = 59;
        }
        // Writes the simulated standings back under the same keys they were read from;
        // PlayerPrefs.Save is not called in this method.
        index=0;                
        if(team >= 8)
            index = 8;
        for (int to=0;to<8;to++)
        {
            //Update matchplayed
            PlayerPrefs.SetInt(TeamData.TeamShortNameList[to + index] + "MatchPlayed" + s, MatchPlayed[to]);
            //Match Won
            PlayerPrefs.SetInt(TeamData.TeamShortNameList[to + index] + "MatchWon" + s, MatchWon[to]);
            //MatchLost
            PlayerPrefs.SetInt(TeamData.TeamShortNameList[to + index] + "MatchLost" + s, MatchLost[to]);
            //Total Point
            PlayerPrefs.SetInt(TeamData.TeamShortNameList[to + index] + "TotalPoint" + s, TotalPoint[to]);
            PlayerPrefs.SetFloat(TeamData.TeamShortNameList[to + index] + "AvgRR" + s, AvgRR[to]);
        }

        // Progress fraction passed to the challenge: fixture 28 gives 28/59 ≈ 0.47 and the final
        // gives 1.
        float completePer = (float)nextTarget / 59;
        // create the challenge for the next match
        if(nextTarget < 56)
            ChallengeManager.GetInstance().tournamentChallenge = ChallengeManager.GetInstance().CreateNewChallenge(completePer, LeagueMatches[nextTarget,0], LeagueMatches[nextTarget, 1], ChallengeManager.MATCH_TYPE.IPL, (TeamData._TEAM_IDS)team);
        else if (nextTarget == 56)
            ChallengeManager.GetInstance().tournamentChallenge = ChallengeManager.GetInstance().CreateNewChallenge(completePer, Q1Teams[0], Q1Teams[1], ChallengeManager.MATCH_TYPE.IPL, (TeamData._TEAM_IDS)team);
        else if (nextTarget == 57)
            ChallengeManager.GetInstance().tournamentChallenge = ChallengeManager.GetInstance().CreateNewChallenge(completePer, E1Teams[0], E1Teams[1], ChallengeManager.MATCH_TYPE.IPL, (TeamData._TEAM_IDS)team);
        else if(nextTarget == 58)
            ChallengeManager.GetInstance().tournamentChallenge = ChallengeManager.GetInstance().CreateNewChallenge(completePer, Q2Teams[0], Q2Teams[1], ChallengeManager.MATCH_TYPE.IPL, (TeamData._TEAM_IDS)team);
        else if(nextTarget == 59)
            ChallengeManager.GetInstance().tournamentChallenge = ChallengeManager.GetInstance().CreateNewChallenge(completePer, FinalTeams[0],FinalTeams[1], ChallengeManager.MATCH_TYPE.IPL, (TeamData._TEAM_IDS)team);
        // Activates whichever challenge is now held by ChallengeManager.
        ChallengeManager.GetInstance().SetCurActiveChallenge(ChallengeManager.GetInstance().tournamentChallenge);
    }

    //update the result of mathch
    public bool UpdateResult(int team, bool win)
    {
        // Key suffix for this team's tournament; team should be the id passed to InitTournament,
        // since LeagueMatches and the slot arrays belong to that run.
        string s = "" + team;
        //Get updated mpoints from shared pref
        int currentPlayedIndex = PlayerPrefs.GetInt("updatedIndex"+s,-1);
        
        // The run is already over; nothing is updated and no challenge is made.
        if (currentPlayedIndex >= 59)
        {
            isCompletePlaying = true;
            PlayerPrefs.SetInt("plTournamentWon"+s,1);
            return false;
        }
        // "updatedIndex" was saved as the user's fixture minus 1, so after this increment it is
        // the index of the match just played.
        currentPlayedIndex ++;
        //Find next match is scheduled
        int nextTarget = (LastLeagueMatchIndex + 1);
        // Same search as InitTournament, so it lands on the fixture the user was offered, provided
        // LastLeagueMatchIndex has not changed since.
        for (; nextTarget < 56 && (int)LeagueMatches[nextTarget, 0] != team && (int)LeagueMatches[nextTarget, 1]!= team; nextTarget++);
        
        int otherTeam;
        // if league matches then pickup selected opponent
        if (nextTarget < 56)
        {
            // The opponent is whichever side of the fixture is not the user.
            otherTeam = (int)LeagueMatches[nextTarget, 0];
            if (otherTeam == team)
                otherTeam = (int)LeagueMatches[nextTarget, 1];
        }
        else
        {
            // for ko stage find the current state
            if ((int)Q1Teams[0] == team || (int)Q1Teams[1] == team)
                nextTarget=56;

            if ((int)E1Teams[0] == team || (int)E1Teams[1] == team)
                nextTarget=57;

            if ((int)Q2Teams[0] == team || (int)Q2Teams[1] == team)
                nextTarget=58;

            if ((int)FinalTeams[0] == team || (int)FinalTeams[1] == team)
                nextTarget=59;

            if (nextTarget == 56)
                otherTeam=(int)Q1Teams[0] != team ? (int)Q1Teams[0] : (int)Q1Teams[1];
            else if (nextTarget == 57)
                otherTeam=(int)E1Teams[0] != team ? (int)E1Teams[0] : (int)E1Teams[1];
            else if (nextTarget == 58)
                otherTeam=(int)Q2Teams[0] != team ? (int)Q2Teams[0] : (int)Q2Teams[1];
            else
                otherTeam=(int)FinalTeams[0] != team ? (int)FinalTeams[0] : (int)FinalTeams[1];
        }
        // update the last match index
        LastLeagueMatchIndex= nextTarget;
        // Saved at once, so a restart looks for the next match after this one.
        PlayerPrefs.SetInt("LastLeagueMatchIndex"+s,LastLeagueMatchIndex);
        // One margin is used for both teams in this match; the catch-up loop below draws a new one
        // for each fixture.
        float rrMargin=Random.Range(0.01f,1.5f);
        // if match was not KO-stage
        if (nextTarget < 56)
        {            
            if (win)
            {
                // team%8 is the user's slot; an id of 11 updates slot 3.
                MatchPlayed[team%8]=MatchPlayed[team%8]+1;
                MatchWon[team%8]=MatchWon[team%8]+1;
                TotalPoint[team%8]=TotalPoint[team%8]+2;
                AvgRR[team%8]=(AvgRR[team%8]+rrMargin)/2;
                
                MatchPlayed[otherTeam%8]= MatchPlayed[otherTeam%8]+1;
                ////MatchLost
                MatchLost[otherTeam%8]= MatchLost[otherTeam%8]+1;
                AvgRR[otherTeam%8]=(AvgRR[otherTeam%8]-rrMargin)/2;
            }
            else
            {
                ////Update matchplayed
                MatchPlayed[otherTeam%8]=MatchPlayed[otherTeam%8]+1;
                ////Match Won
                MatchWon[otherTeam%8]=MatchWon[otherTeam%8]+1;
                ////Total Points
                TotalPoint[otherTeam%8]=TotalPoint[otherTeam%8]+2;
                AvgRR[otherTeam%8]=(AvgRR[otherTeam%8]+rrMargin)/2;
                
                ////Update Match Palyed
                MatchPlayed[team%8]=MatchPlayed[team%8]+1;
                ////MatchLost
                MatchLost[team%8]=MatchLost[team%8]+1;
                AvgRR[team%8]=(AvgRR[team%8]-rrMargin)/2;
            }
        }
        else if (nextTarget == 56)  // Q-stage 1
        {
            // 57 marks E1 as settled by simulation, because a Q1 side never plays E1.
            currentPlayedIndex = 57; // next is E1
            int winRoll = Random.Range(0,100);
            if(win)
            {
                FinalTeams[0] = (TeamData._TEAM_IDS)team;
                Q2Teams[0] = ((int)Q1Teams[0] != team) ?Q1Teams[0]: Q1Teams[1]; // loosing team
                // E1 is decided by this roll: 0–50 sends E1Teams[1] through, 51–99 sends
                // E1Teams[0].
                Q2Teams[1] = (winRoll <= 50)? E1Teams[1]:E1Teams[0]; // random E1 winner
                winRoll = Random.Range(0,100);
                // The user is already in the final, so Q2 is simulated too.
                FinalTeams[1] =	(winRoll <= 50)?Q2Teams[1]:Q2Teams[0]; // random Q2 winner
                // With Q2 also settled, the catch-up below finds the user in FinalTeams and
                // schedules fixture 59.
                currentPlayedIndex = 58;
            }
            else
            {
                // A Q1 loss sends the opponent to the final and puts the user in Q2 slot 0 against
                // a simulated E1 winner; the scan below then picks 58.
                FinalTeams[0] = (TeamData._TEAM_IDS)otherTeam;
                Q2Teams[0] = (TeamData._TEAM_IDS)team;
                Q2Teams[1] = (winRoll <= 50)? E1Teams[1]:E1Teams[0];                
            }
        }
        else if (nextTarget == 57)  // E-stage 1
        {
            // The user played E1, so Q1 was never the user's match and is simulated in the branch
            // below.
            currentPlayedIndex = 58; // next is Q2
            // Whoever won E1 takes Q2 slot 1.
            Q2Teams[1] =(TeamData._TEAM_IDS)((!win)?otherTeam:team);
            // The Q1 loser goes to Q2 slot 0 and the winner to the final's slot 0, decided 50/50.
            if (Random.Range(0,100) < 50)
            {
                Q2Teams[0] = Q1Teams[0];
                FinalTeams[0] = Q1Teams[1];
            }
            else
            {
                Q2Teams[0] = Q1Teams[1];
                FinalTeams[0] = Q1Teams[0];
            }
            // if E1 winner has lost the cup is over already, there for update the last wining match
            if (!win)
            {
                int winRoll = Random.Range(0,100);
                // Q2 is simulated: a roll of 50 or more sends the E1 winner, otherwise the Q1
                // loser.
                FinalTeams[1] =(winRoll >= 50)?Q2Teams[1]:Q2Teams[0]; // select one for E1 winner
                // check if this team is out or other one
                winRoll = Random.Range(0,100);
                // The final is simulated as a coin flip, and its winner is stored as the
                // tournament winner.
                if (winRoll < 50)
                    PlayerPrefs.SetInt("plTournamentWonTeam" + s, (int)FinalTeams[1]); // winning team is at index 1
                else
                    PlayerPrefs.SetInt("plTournamentWonTeam" + s, (int)FinalTeams[0]); // winning team is at index 0
                // move to final state
                isCompletePlaying = true;
                PlayerPrefs.SetInt("plTournamentWon"+s,1);
                // 59 makes a later InitTournament or UpdateResult treat the run as finished.
                currentPlayedIndex = 59;
                PlayerPrefs.SetInt("updatedIndex"+s,currentPlayedIndex);
                PlayerPrefs.SetInt("plTournamentFinishState" + s, (int)_FINISH_STATE.E1_LOST);
				// Only the knockout pairs are saved on this path; the league table was saved after
				// the last league match.
				SaveKoStageData (team);
                return false;
            }
        }
        else if	(nextTarget == 58)  // Q-stage 2
        {
            
            // Saved at once as the losing value; on a win the end of this method overwrites it
            // with 58.
            currentPlayedIndex = 59; // next match is cup
            PlayerPrefs.SetInt("updatedIndex"+s,currentPlayedIndex);
            if (!win) // this is considered that team has lost
            {
                // The Q2 winner fills the final's slot 1 opposite the Q1 winner, and the final is
                // then simulated.
                FinalTeams[1] =(TeamData._TEAM_IDS)otherTeam;
                if (Random.Range(0,100) < 50)
                    PlayerPrefs.SetInt("plTournamentWonTeam" + s, (int)FinalTeams[1]); // winning team is at index 1
                else
                    PlayerPrefs.SetInt("plTournamentWonTeam" + s, (int)FinalTeams[0]); // winning team is at index 0
                isCompletePlaying = true;
                // "plTournamentWon"+team is the same key as "plTournamentWon"+s.
                PlayerPrefs.SetInt("plTournamentWon"+team,1);
                PlayerPrefs.SetInt("plTournamentFinishState" + s, (int)_FINISH_STATE.Q2_LOST);
				SaveKoStageData (team);
                return false;
            }
            else
                FinalTeams[1] = (TeamData._TEAM_IDS)team;
        }
        else if(nextTarget == 59)
        {
            // Any final result ends the run; the winner is the user on a win and the opponent on a
            // loss.
            isCompletePlaying = true;
            PlayerPrefs.SetInt("plTournamentWon"+s,1);
            PlayerPrefs.SetInt("updatedIndex"+s,59);
            if (win)
            {
                PlayerPrefs.SetInt("plTournamentWonTeam" + s, team);
                PlayerPrefs.SetInt("plTournamentFinishState" + s, (int)_FINISH_STATE.CHAMPION);
            }
            else
            {
                PlayerPrefs.SetInt("plTournamentWonTeam" + s, otherTeam);
                PlayerPrefs.SetInt("plTournamentFinishState" + s, (int)_FINISH_STATE.RUNNER_UP);
            }
            return false;
        }
        // find the next match
        nextTarget = (LastLeagueMatchIndex + 1);
        for (; (nextTarget < 56) && (int)LeagueMatches[nextTarget,0] != team && (int)LeagueMatches[nextTarget,1]!= team; nextTarget++);
        // Simulates other teams' fixtures after the user's match and before the user's next one.
        // Example: user played 5 and plays next at 9, so 6, 7 and 8 are simulated. After the last
        // league match it runs to 55. For knockout matches currentPlayedIndex is 57 or more, so it
        // does nothing.
        for (int updatelast = currentPlayedIndex + 1; (updatelast < nextTarget) && updatelast<56; updatelast ++)
        {
            int Team1=(int)LeagueMatches[updatelast, 0]%8;
            int Team2 = (int)LeagueMatches[updatelast, 1]%8;
            
            int winRoll = Random.Range(0,100);
            rrMargin=Random.Range(0.01f,1.5f);
            if (winRoll < 50)
            {
                ////Update matchplayed
                MatchPlayed[Team1]= MatchPlayed[Team1]+1;
                ////Match Won
                MatchWon[Team1]= MatchWon[Team1]+1;
                ////Total Points
                TotalPoint[Team1]=TotalPoint[Team1]+2;
                AvgRR[Team1]=(AvgRR[Team1]+rrMargin)/2;
                
                ////Update Match Palyed
                MatchPlayed[Team2]= MatchPlayed[Team2]+1;
                ////MatchLost
                MatchLost[Team2]= MatchLost[Team2]+1;
                AvgRR[Team2]=(AvgRR[Team2]-rrMargin)/2;
            }
            else
            {
                ////Update matchplayed
                MatchPlayed[Team2]= MatchPlayed[Team2]+1;
                ////Match Won
                MatchWon[Team2]= MatchWon[Team2]+1;
                ////Total Points
                TotalPoint[Team2]=TotalPoint[Team2]+2;
                AvgRR[Team2]=(AvgRR[Team2]+rrMargin)/2;
                
                ////Update Match Palyed
                MatchPlayed[Team1]= MatchPlayed[Team1]+1;
                ////MatchLost
                MatchLost[Team1]= MatchLost[Team1]+1;
                AvgRR[Team1]=(AvgRR[Team1]-rrMargin)/2;
            }
        }
        // update last if still league matches are there
        if (nextTarget < 56)
            currentPlayedIndex = nextTarget -1;        
        else
        {
            // Only after a league match; knockout results arrive with currentPlayedIndex of 57 or
            // more and skip seeding.
            if (currentPlayedIndex < 56)
            {
                // schedule the ko stage from the league table
                if (Q1Teams[0] == TeamData._TEAM_IDS.NONE || E1Teams[0] == TeamData._TEAM_IDS.NONE)
                {
                    // Ranked by wins, then AvgRR, and already shifted by 8 when the user's team id
                    // is 8 or more.
                    System.Collections.Generic.List<int> order = GetLeagueTeamOrder();
                    Q1Teams[0] = (TeamData._TEAM_IDS)order[0];
                    Q1Teams[1] = (TeamData._TEAM_IDS)order[1];
                    E1Teams[0] = (TeamData._TEAM_IDS)order[2];
                    E1Teams[1] = (TeamData._TEAM_IDS)order[3];
                }
            }
            // The first match wins, starting from the final, so the latest stage the user reached
            // is chosen.
            if ((int)FinalTeams[0] == team || (int)FinalTeams[1] == team)
                nextTarget=59; // final match
            else if ((int)Q2Teams[0] == team || (int)Q2Teams[1] == team)
                nextTarget=58; // q2 match
            else if ((int)E1Teams[0] == team || (int)E1Teams[1] == team)
                nextTarget=57; // e1 match
            else if ((int)Q1Teams[0] == team || (int)Q1Teams[1] == team)
                nextTarget=56; // Q1 match
			else
			{
                // 60 means the user missed the top four; the whole knockout is simulated below and
                // no challenge is made.
                nextTarget=60;
                int winRoll = Random.Range(0,100);
                if (winRoll < 50)
				{
					FinalTeams[0] = Q1Teams[0];
					Q2Teams[0] = Q1Teams[1];
				}
				else
				{
					FinalTeams[0] = Q1Teams[1];
					Q2Teams[0] = Q1Teams[0];
				}
				winRoll = Random.Range(0,100);
				// A roll of 50 or more sends E1Teams[1] through E1.
				Q2Teams[1] =	(winRoll >= 50)?E1Teams[1]:E1Teams[0];
				winRoll = Random.Range(0,100);
				// Q2 is simulated the same way to fill the final's second slot.
				FinalTeams[1] =	(winRoll >= 50)?Q2Teams[1]:Q2Teams[0];
                winRoll = Random.Range(0,100);
                if (winRoll < 50)
                    PlayerPrefs.SetInt("plTournamentWonTeam" + s, (int)FinalTeams[1]); // winning team is at index 1
                else
                    PlayerPrefs.SetInt("plTournamentWonTeam" + s, (int)FinalTeams[0]); // winning team is at index 0
                PlayerPrefs.SetInt("plTournamentFinishState" + s, (int)_FINISH_STATE.LEAGUE_STAGE);
                isCompletePlaying = true;
                PlayerPrefs.SetInt("plTournamentWon"+s,1);
				// ko stage not played
			}
			// 59 becomes 58 and a marker of 60 becomes 59, which later InitTournament calls read
			// as finished.
			currentPlayedIndex = nextTarget - 1;
		}
		// save the league and KO stage state
		s = "" + team;
		// Saves both the league table and the knockout pairs, each followed by PlayerPrefs.Save.
		SaveLeagueData (s);
		SaveKoStageData (team);
		
		// Written after the flushes above, so it is not followed by another Save here.
		PlayerPrefs.SetInt("updatedIndex"+s, currentPlayedIndex);

		// Index 60 schedules no match for the user.
		if (nextTarget == 60)
			return false;
		// Same progress fraction as in InitTournament.
		float completePer = (float)nextTarget / 59;
        // create new challenge
        if (nextTarget < 56)
            ChallengeManager.GetInstance().tournamentChallenge = ChallengeManager.GetInstance().CreateNewChallenge(completePer, LeagueMatches[nextTarget, 0], LeagueMatches[nextTarget, 1], ChallengeManager.MATCH_TYPE.IPL, (TeamData._TEAM_IDS)team);
        else if (nextTarget == 56)
            ChallengeManager.GetInstance().tournamentChallenge = ChallengeManager.GetInstance().CreateNewChallenge(completePer, Q1Teams[0], Q1Teams[1], ChallengeManager.MATCH_TYPE.IPL, (TeamData._TEAM_IDS)team);
        else if (nextTarget == 57)
            ChallengeManager.GetInstance().tournamentChallenge = ChallengeManager.GetInstance().CreateNewChallenge(completePer, E1Teams[0], E1Teams[1], ChallengeManager.MATCH_TYPE.IPL, (TeamData._TEAM_IDS)team);
        else if(nextTarget == 58)
            ChallengeManager.GetInstance().tournamentChallenge = ChallengeManager.GetInstance().CreateNewChallenge(completePer, Q2Teams[0], Q2Teams[1], ChallengeManager.MATCH_TYPE.IPL, (TeamData._TEAM_IDS)team);
        else if(nextTarget == 59)
            ChallengeManager.GetInstance().tournamentChallenge = ChallengeManager.GetInstance().CreateNewChallenge(completePer, FinalTeams[0],FinalTeams[1], ChallengeManager.MATCH_TYPE.IPL,(TeamData._TEAM_IDS)team);
        ChallengeManager.GetInstance().SetCurActiveChallenge(ChallengeManager.GetInstance().tournamentChallenge);

        // True means a new challenge for the user's next match is now active.
        return true;
    }

	//update league status of tournament for owner team
	private void SaveLeagueData(string tid)
	{
		// Uses the teamId field set by InitTournament to pick which eight names make up the keys.
		int index = 0;
		if ((int)teamId >= 8)
			index = 8;
		for (int i=0;i<8;i++)
		{
			//Update matchplayed				
			PlayerPrefs.SetInt(TeamData.TeamShortNameList[i + index] + "MatchPlayed" + tid, MatchPlayed[i]);
			//Match Won
			PlayerPrefs.SetInt(TeamData.TeamShortNameList[i + index] + "MatchWon" + tid, MatchWon[i]);
			//MatchLost
			PlayerPrefs.SetInt(TeamData.TeamShortNameList[i + index] + "MatchLost" + tid, MatchLost[i]);
			//Total Point
			PlayerPrefs.SetInt(TeamData.TeamShortNameList[i + index] + "TotalPoint" + tid, TotalPoint[i]);
			// The stored AvgRR can be negative, because losses move the rate toward minus the
			// margin.
			PlayerPrefs.SetFloat(TeamData.TeamShortNameList[i + index] + "AvgRR" + tid, AvgRR[i]);
		}
		// Flushes these PlayerPrefs writes together with the earlier unflushed ones.
		PlayerPrefs.Save();
	}

	//update ko stage status of tournament for owner team
	private void SaveKoStageData(int team)
	{
		// Keys mirror the reads in InitTournament, for example "FinalTeams1"+team for the final's
		// second slot.
		for (int i=0;i<2;i++)
		{
			PlayerPrefs.SetInt("Q1Teams"+i+""+team,(int)Q1Teams[i]);
			PlayerPrefs.SetInt("E1Teams"+i+""+team,(int)E1Teams[i]);
			PlayerPrefs.SetInt("Q2Teams"+i+""+team,(int)Q2Teams[i]);
			PlayerPrefs.SetInt("FinalTeams"+i+""+team,(int)FinalTeams[i]);
		}
		PlayerPrefs.Save();
	}

    // get next match
    public void GetNextMatch(out TeamData._TEAM_IDS t1, out TeamData._TEAM_IDS t2)
    {
        //Find next match is scheduled
        int nextTarget = (LastLeagueMatchIndex +1);
        // Same scan as UpdateResult, so it returns the match that UpdateResult will record next.
        for (; (nextTarget < 56) && (int)LeagueMatches[nextTarget, 0] != tournamentId && (int)LeagueMatches[nextTarget, 1]!= tournamentId; nextTarget++);
        
        // if league matches then pickup selected opponent
        if (nextTarget < 56)
        {
            t1 = LeagueMatches[nextTarget, 0];
            t2 = LeagueMatches[nextTarget, 1];
        }
        else
        {
            // for ko stage find the current state
            if((int)FinalTeams[0] == tournamentId)
            {
                t1 = FinalTeams[0];
                t2 = FinalTeams[1];
            }
            else if((int)FinalTeams[1] == tournamentId)
            {
                t1 = FinalTeams[1];
                t2 = FinalTeams[0];
            }
            else if((int)Q2Teams[0] == tournamentId)
            {
                t1 = Q2Teams[0];
                t2 = Q2Teams[1];
            }
            else if((int)Q2Teams[1] == tournamentId)
            {
                t1 = Q2Teams[1];
                t2 = Q2Teams[0];
            }
            else if((int)E1Teams[0] == tournamentId)
            {
                t1 = E1Teams[0];
                t2 = E1Teams[1];
            }
            else if((int)E1Teams[1] == tournamentId)
            {
                t1 = E1Teams[1];
                t2 = E1Teams[0];
            }
            else if((int)Q1Teams[0] == tournamentId)
            {
                t1 = Q1Teams[0];
                t2 = Q1Teams[1];
            }
            else 
            {
                // Fallback when the user is in no other pair.
                t1 = Q1Teams[1];
                t2 = Q1Teams[0];
            }
        }
    }

    //update team status
    public void UpdateOwnerStatus(int team)
    {
        string s = "" + team;
        // Same check-then-set as the constructor, for one team id.
        TournamentTeamStarted[team] = PlayerPrefs.GetInt("TournamentTeamStarted" + s, 0);
        if (TournamentTeamStarted[team] == 0)
            PlayerPrefs.SetInt("TournamentTeamStarted" + s, 1);
        // get updated playing status
        TournamentTeamStarted[team] = PlayerPrefs.GetInt("TournamentTeamStarted" + s, 0);
    }

    // reset tournament
    public void ResetTournamentForTeam(int team)
    {
        // Resets only the saved keys; the in-memory arrays keep their values until InitTournament
        // reloads them.
        string s = "" + team;
        int index = 0;
        // The 0 or 8 name offset comes from the teamId field, not from team.
        if ((int)teamId >= 8)
            index = 8;
        for(int i=0;i<8;i++)
        {
            PlayerPrefs.SetInt(TeamData.TeamShortNameList[i + index] + "MatchPlayed" + s,0);
            PlayerPrefs.SetInt(TeamData.TeamShortNameList[i + index] + "MatchWon" + s, 0);
            PlayerPrefs.SetInt(TeamData.TeamShortNameList[i + index] + "MatchLost" + s, 0);
            PlayerPrefs.SetInt(TeamData.TeamShortNameList[i + index] + "TotalPoint" + s, 0);
            PlayerPrefs.SetFloat(TeamData.TeamShortNameList[i + index] + "AvgRR" + s, 0f);			
        }

        for (int i=0;i<2;i++)
        {
            PlayerPrefs.SetInt("Q1Teams"+i+""+team, -1);
            PlayerPrefs.SetInt("E1Teams"+i+""+team, -1);
            PlayerPrefs.SetInt("Q2Teams"+i+""+team, -1);
            PlayerPrefs.SetInt("FinalTeams"+i+""+team, -1);				
        }
        
        // Both indexes go back to -1, so the next InitTournament starts at fixture 0 and simulates
        // from there.
        PlayerPrefs.SetInt("updatedIndex" + s, -1);
        PlayerPrefs.SetInt("LastLeagueMatchIndex" + s, -1);
        // "plTournamentWonTeam" and "plTournamentFinishState" are left as they are, and
        // PlayerPrefs.Save is not called here.
        PlayerPrefs.SetInt("plTournamentWon" + s, 0);
        isCompletePlaying = false;
    }

    // get league team order
    public System.Collections.Generic.List<int> GetLeagueTeamOrder()
    {
        // select all teams in order
        System.Collections.Generic.List<int> teams=new System.Collections.Generic.List<int>();
        // Selection sort over slots: each pass picks the best slot not yet chosen.
        int[] teamSel={0,1,2,3,4,5,6,7};
       	bool[] status = new bool[8];
        // find top team
        for (int i = 0; i < playingTeamCount; i++)
		{

			// Starts from the lowest slot not yet picked.
			int selId = 0;
			for (; status[selId]; selId++);		
			for (int j=0;j<playingTeamCount;j++)
			{
				// A slot replaces the current pick only if it has more wins, or equal wins and a
				// higher AvgRR. With fully equal stats the lower slot comes first. Example: wins
				// 5, 7, 7 with AvgRR 0.1, 0.2, 0.5 ranks slot 2, then slot 1, then slot 0.
				if(MatchWon[selId] <= MatchWon[j] && !status[j] && !status[selId])
				{
					if(MatchWon[selId] == MatchWon[j])
					{
						if(AvgRR[selId] < AvgRR[j])
							selId = j;
					}
					else
						selId = j;
				}
			}
            status[selId] = true;
            teamSel[i] = selId;
            // Returns team ids rather than slots, so slot 3 is returned as 11 for the shifted
            // table.
            if ((int)teamId >= 8)
                teams.Add(selId + 8);
            else
                teams.Add(selId);
        }
        // Holds playingTeamCount ids, best first; UpdateResult reads the first four.
        return teams;
    }

    //generate ko stage
    private void ScheduleKoStage(int lastUpdate, int nextTarget)
	{
		//Find next match is scheduled
		if (nextTarget < 56)
			return; // league 
        // Does nothing while the league runs, when lastUpdate has already reached nextTarget, or
        // when Q1 is already seeded.
        if (lastUpdate >= nextTarget)
            return;
		
		if (Q1Teams[0] == TeamData._TEAM_IDS.NONE)
		{
			// select all teams in order
			int[] teamSel={0,1,2,3,4,5,6,7};
       			bool[] status = new bool[8];
			// find top team
			for (int i = 0; i < playingTeamCount; i++)
			{
				
				int selId = 0;
				for (; status[selId]; selId++);		
				// Same ranking rule as GetLeagueTeamOrder.
				for (int j=0;j<playingTeamCount;j++)
				{
					if(MatchWon[selId] <= MatchWon[j] && !status[j] && !status[selId])
					{
						if(MatchWon[selId] == MatchWon[j])
						{
							if(AvgRR[selId] < AvgRR[j])
								selId = j;
						}
						else
							selId = j;
					}
				}
                status[selId] = true;
                teamSel[i] = selId;
            }
			// Stores slot numbers 0–7 directly, without the +8 that GetLeagueTeamOrder adds for
			// the second eight ids.
			Q1Teams[0] = (TeamData._TEAM_IDS)teamSel[0];Q1Teams[1] = (TeamData._TEAM_IDS)teamSel[1];
			E1Teams[0] = (TeamData._TEAM_IDS)teamSel[2];E1Teams[1] = (TeamData._TEAM_IDS)teamSel[3];
            
        }
	}

    // get winning team
    internal TeamData._TEAM_IDS GetWinnerTeam()
    {
        // When no winner has been saved, the user's own team is returned.
        return (TeamData._TEAM_IDS)PlayerPrefs.GetInt("plTournamentWonTeam" + (int)teamId, (int)teamId);
    }

    // get user team state
    internal _FINISH_STATE GetUserFinishState()
    {
        // When no finish state has been saved, CHAMPION is returned.
        return (_FINISH_STATE)PlayerPrefs.GetInt("plTournamentFinishState" + (int)teamId, (int)_FINISH_STATE.CHAMPION);
    }
}
