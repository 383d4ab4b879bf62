/// <summary>
/// A lazily created singleton that builds randomized run-chase challenges and tracks the active one
/// ball by ball. CreateNewChallenge derives a target from the profile's win-percentage history and
/// a completion fraction, and returns a bundle without storing it. The caller then installs it with
/// SetCurActiveChallenge, which also snapshots it as the backup, or with SetChallengeData.
/// UpdateScore then advances runs, balls and wickets and remembers that delivery so ReverseLastBall
/// can undo it. CheckChallengeComplete decides when the chase is over. Both bundles are structs, so
/// every getter hands out a copy, not the live state.
/// </summary>
public class ChallengeManager
{
    public enum MATCH_TYPE
    {
        INVALID_CHALLENGE = 0,
        QUICK_CHALLENGE,
        IPL,
    }

    /// <summary>
    /// One challenge's state. ballToFace and runsToMake count down as balls are played, while
    /// currentBall, currentRun and currentWicket count up.
    /// </summary>
    public struct _ChallengeDataBundle
    {
        //Data is available for every over
        //Respect Wickets in Hand and amount of runs to make are 2 different entities
        public int ballToFace;
        public int runsToMake;

        //Data not available at the start but has to be synced out of the game
        public int currentBall;
        public int currentRun;
        public int currentWicket;

        //Team names
        public TeamData._TEAM_IDS battingTeamId;
        public TeamData._TEAM_IDS bowlingTeamId;

        public bool isTournament;

        //For challenge
        public bool isFirstInnings;
        public int oppRun;
        public int oppBall;
        public int oppWicket;

        public bool isComplete;
        public MATCH_TYPE challengeID;
    }

    /// <summary>
    /// isValid and isUserWin are only set once the challenge has ended; challengeData is a copy of
    /// the active state at the time of the check.
    /// </summary>
    public struct _ResultBundle
    {
        public bool isValid;
        public bool isUserWin;
        public bool isTournament;

        public _ChallengeDataBundle challengeData;
    }

    #region Variables

    private static ChallengeManager _instance;

    private _ChallengeDataBundle curActiveChallenge;
    /// <summary>
    /// Snapshot written only by the constructor and SetCurActiveChallenge; scoring never changes
    /// it.
    /// </summary>
    private _ChallengeDataBundle curBackupeChallenge;

    public _ChallengeDataBundle quickChallenge;
    public _ChallengeDataBundle tournamentChallenge;


    public int targetBoundary;
    public int targetFourCount;
    public int targetSixCount;

    public int currentBoundary;
    public int currentFourCount;
    public int currentSixCount;

    public bool isChallengeWon;
    public int challengeLostCoin;

    private int lastBallRun; //Required if last ball is cancelled
    /// <summary>
    /// Restored directly on undo because UpdateScore clamps runsToMake at zero, so adding the runs
    /// back could overshoot the true value.
    /// </summary>
    private int lastBallRunsToMake;
    private bool lastBallOut;
    #endregion
    #region Main Functions

    private ChallengeManager() //Private to prevent any instance from outside
    {
        lastBallRun = -1;
        lastBallOut = false;
        curActiveChallenge = new _ChallengeDataBundle() { isComplete = false, challengeID = MATCH_TYPE.INVALID_CHALLENGE };
        curBackupeChallenge = curActiveChallenge;
        quickChallenge = new _ChallengeDataBundle();
        // Overwrites the fields just set with the -1 "no challenge" sentinels and resets the
        // boundary targets and counters.
        ResetChallengeData();
    }

    public _ChallengeDataBundle CurrentChallenge { get { return curActiveChallenge; } }
    public _ChallengeDataBundle CurrentChallengeBackUp { get { return curBackupeChallenge; } }

    public string GetChallengeString(_ChallengeDataBundle challenge)
    {
        // For example, 63 runs and 36 balls give "Score 63 runs from 36 balls".
        return "Score " + challenge.runsToMake.ToString() + " runs from " + challenge.ballToFace.ToString() + " balls";
    }

    public string GetChallengeString()
    {
        return "Score " + CurrentChallenge.runsToMake.ToString() + " runs from " + CurrentChallenge.ballToFace.ToString() + " balls";
    }

    public string GetBattingTeamName()
    {
        return TeamData.TeamShortNameList[(int)curActiveChallenge.battingTeamId];
    }

    public string GetTeamsString(int id)
    {
        // Team names come from indexing TeamShortNameList by the enum's integer value.
        return TeamData.TeamShortNameList[(int)curActiveChallenge.battingTeamId] + " VS " + TeamData.TeamShortNameList[(int)curActiveChallenge.bowlingTeamId];
    }

    public _ChallengeDataBundle CreateNewChallenge(float completion, TeamData._TEAM_IDS t1, TeamData._TEAM_IDS t2, MATCH_TYPE tag, TeamData._TEAM_IDS userTeam)
    {
        _ChallengeDataBundle bundle = new _ChallengeDataBundle();
        // A history of 50 becomes 0.5, so the formulas below work with fractions.
        float profileWinPct = ProfileManager.GetInstance().GetWinPercentHistory() / 100f;

        float difficulty = (profileWinPct + completion) / 2;

        // With win fraction 0.5 and completion 0.5, difficulty is 0.5 and runRate is 6 + 1 + 2 +
        // 1.5 plus 0 to 2, so 10.5 to 12.5 runs per over.
        float runRate = 6 + 2 * completion + 4 * difficulty + 3 * profileWinPct + UnityEngine.Random.Range(0f, 2f);

        // The base is at least 6, so after rounding down to whole overs the challenge always has
        // at least one over.
        float ballToFace = 6 + UnityEngine.Random.Range(0f, 6f) + 10 * difficulty;

        if (tag == MATCH_TYPE.QUICK_CHALLENGE)
        {
            // The integer Random.Range excludes its maximum, so this adds 0 to 19 extra balls.
            ballToFace += 40 * profileWinPct + UnityEngine.Random.Range(0, 20);
        }
        else
        {
            ballToFace += 10 * profileWinPct + 40 * completion;
        }

        bundle.ballToFace = (int)ballToFace;
        int mod = bundle.ballToFace % 6;
        // Rounds down to a whole number of overs; 37 balls becomes 36.
        bundle.ballToFace -= mod;
        // Target equals overs times run rate: 36 balls at 10.5 gives 63 runs.
        bundle.runsToMake = (int)UnityEngine.Mathf.Abs(bundle.ballToFace * runRate / 6);

        // The already-played balls are drawn from 10 up to but not including 100 minus the
        // challenge length, then rounded down to whole overs, so 10 becomes 6.
        bundle.currentBall = UnityEngine.Random.Range(10, (100 - bundle.ballToFace));
        mod = bundle.currentBall % 6;
        bundle.currentBall -= mod;

        //Run Rate Calculation 
        if (runRate < 8)
        {
            bundle.currentRun = (int)((bundle.currentBall / 6.0f) * (runRate * 0.9f) * UnityEngine.Random.Range(0.8f, 1.2f));
        }
        else if (runRate < 12)
        {
            bundle.currentRun = (int)((bundle.currentBall / 6.0f) * (runRate * 0.7f) * UnityEngine.Random.Range(0.8f, 1.1f));
        }
        else if (runRate < 16)
        {
            bundle.currentRun = (int)((bundle.currentBall / 6.0f) * (runRate * 0.5f) * UnityEngine.Random.Range(0.8f, 1.1f));
        }
        else if (runRate < 20)
        {
            bundle.currentRun = (int)((bundle.currentBall / 6.0f) * (runRate * 0.3f) * UnityEngine.Random.Range(0.8f, 1.2f));
        }
        else
        {
            bundle.currentRun = (int)((bundle.currentBall / 6.0f) * (runRate * 0.2f) * UnityEngine.Random.Range(0.8f, 1.2f));
        }

        // Totals above 200 are replaced by a random 40 to 79, or 90 to 129 once 9 or more overs
        // have been played.
        if (bundle.currentRun > 200)
        {
            if ((bundle.currentBall / 6) < 9)
            {
                //Within 9 overs cant be more than 100
                bundle.currentRun = UnityEngine.Random.Range(40, 80);
            }
            else
            {
                bundle.currentRun = UnityEngine.Random.Range(90, 130);
            }
        }

        if (tag == MATCH_TYPE.QUICK_CHALLENGE)
        {
            // With difficulty 0.5 and win fraction 0.5 this is 3 wickets already down.
            bundle.currentWicket = (int)(4 * difficulty + 2 * profileWinPct);
        }
        else
        {
            bundle.currentWicket = (int)(4 * difficulty + 2 * completion + UnityEngine.Random.Range(0.5f, 1.5f));
        }

        // The user's team always bats; if userTeam matches neither, t2 bats.
        if (userTeam == t1)
        {
            bundle.battingTeamId = t1;
            bundle.bowlingTeamId = t2;
        }
        else
        {
            bundle.battingTeamId = t2;
            bundle.bowlingTeamId = t1;
        }

        if (tag == MATCH_TYPE.IPL)
        {
            bundle.isTournament = true;
        }
        else
        {
            bundle.isTournament = false;
        }

        bundle.challengeID = tag;

        //For challenge
        bundle.isFirstInnings = UnityEngine.Random.Range(0, 100) < 50;
        // Opponent figures are filled in only for a second-innings chase; otherwise they stay
        // zero. runRate 10.5 gives 210 runs from 120 balls.
        if (!bundle.isFirstInnings)
        {
            bundle.oppRun = (int)(runRate * 20);
            bundle.oppBall = 120;//Hardcoded for 20 overs
            bundle.oppWicket = 3 + UnityEngine.Random.Range(0, 6);
        }

        return bundle;
    }

    public void SetChallengeData(_ChallengeDataBundle data)
    {
        // Copies every field except isTournament and leaves the backup untouched.
        this.curActiveChallenge.ballToFace = data.ballToFace;

        this.curActiveChallenge.battingTeamId = data.battingTeamId;
        this.curActiveChallenge.bowlingTeamId = data.bowlingTeamId;

        this.curActiveChallenge.challengeID = data.challengeID;

        this.curActiveChallenge.currentBall = data.currentBall;
        this.curActiveChallenge.currentRun = data.currentRun;
        this.curActiveChallenge.currentWicket = data.currentWicket;

        this.curActiveChallenge.isComplete = data.isComplete;

        this.curActiveChallenge.runsToMake = data.runsToMake;

        this.curActiveChallenge.isFirstInnings = data.isFirstInnings;
        this.curActiveChallenge.oppRun = data.oppRun;
        this.curActiveChallenge.oppBall = data.oppBall;
        this.curActiveChallenge.oppWicket = data.oppWicket;
    }


    //BRUTE FORCE-ish backup function
    internal void ReverseLastBall()
    {
        // Only the most recent delivery is remembered, so this undoes the last UpdateScore call.
        curActiveChallenge.currentRun = curActiveChallenge.currentRun - lastBallRun;
        curActiveChallenge.currentBall = curActiveChallenge.currentBall - 1;
        curActiveChallenge.ballToFace = curActiveChallenge.ballToFace + 1;
        curActiveChallenge.runsToMake = lastBallRunsToMake;

        if (lastBallOut)
            curActiveChallenge.currentWicket = curActiveChallenge.currentWicket - 1;

    }

    public int GetBallCount()
    {
        return curActiveChallenge.currentBall;
    }

    public int GetScore()
    {
        return curActiveChallenge.currentRun;
    }

    public int GetWicketCount()
    {
        return curActiveChallenge.currentWicket;
    }

    public TeamData._TEAM_IDS GetBattingTeamID()
    {
        return curActiveChallenge.battingTeamId;
    }

    public TeamData._TEAM_IDS GetBowlingTeamID()
    {
        return curActiveChallenge.bowlingTeamId;
    }



    public void ResetChallengeData()
    {
        // -1 marks that no challenge is loaded yet.
        curActiveChallenge.runsToMake = -1;
        curActiveChallenge.ballToFace = -1;
        curActiveChallenge.isComplete = false;
        curActiveChallenge.challengeID = MATCH_TYPE.INVALID_CHALLENGE;
        curActiveChallenge.currentRun = -1;
        curActiveChallenge.currentWicket = 0;
        curActiveChallenge.currentBall = -1;

        isChallengeWon = false;

        targetBoundary = 5;
        targetFourCount = 3;
        targetSixCount = 3;
        currentBoundary = 0;
        currentFourCount = 0;
        currentSixCount = 0;

        challengeLostCoin = 0;
    }

    public void SetCurActiveChallenge(_ChallengeDataBundle bundle)
    {
        curActiveChallenge = bundle;
        // Keeps an unchanged copy so the starting state can be retrieved after scoring.
        curBackupeChallenge = curActiveChallenge;
    }

    public static ChallengeManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new ChallengeManager();
        }

        return _instance;
    }

    public void UpdateScore(int runs, bool isOut)
    {
        // Saved before the update so ReverseLastBall can restore the unclamped value.
        lastBallRunsToMake = curActiveChallenge.runsToMake;
        curActiveChallenge.currentRun = curActiveChallenge.currentRun + runs;
        curActiveChallenge.currentBall = curActiveChallenge.currentBall + 1;
        curActiveChallenge.ballToFace = curActiveChallenge.ballToFace - 1;
        curActiveChallenge.runsToMake = curActiveChallenge.runsToMake - runs;
        // Clamped so a six needing only two runs leaves 0, not -4.
        if (curActiveChallenge.runsToMake < 0)
        {
            curActiveChallenge.runsToMake = 0;
        }

        if (isOut)
        {
            curActiveChallenge.currentWicket = curActiveChallenge.currentWicket + 1;
        }


        lastBallRun = runs;
        lastBallOut = isOut;
    }

    public _ResultBundle CheckChallengeComplete()
    {
        bool challengeOver = false;

        // The chase ends when the balls run out, the target is reached or ten wickets fall. Only
        // runsToMake decides the win, so reaching the target on the final ball still counts as a
        // win.
        if (curActiveChallenge.ballToFace == 0 || curActiveChallenge.runsToMake <= 0
            || curActiveChallenge.currentWicket == 10)
        {
            if (curActiveChallenge.runsToMake <= 0)
            {
                isChallengeWon = true;
            }
            else
            {
                isChallengeWon = false;
            }

            challengeOver = true;
        }

        _ResultBundle resBundle = new _ResultBundle() { isValid = false, isUserWin = false, challengeData = curActiveChallenge };
        if (challengeOver)
        {
            resBundle.isValid = true;
            resBundle.isUserWin = isChallengeWon;
        }

        // Copied whether or not the result is valid.
        resBundle.isTournament = curActiveChallenge.isTournament;
        return resBundle;
    }
    #endregion
}
