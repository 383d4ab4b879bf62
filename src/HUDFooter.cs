/*
 * Fills the match footer from the current challenge: the batting team logo, the score as
 * runs/wickets, overs, and the challenge text. Start also sets the logo, and UpdateResult
 * refreshes everything else after each ball.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDFooter : MonoBehaviour
{
    public Image Logo;
    public Text Score;
    public Text Over;

    public Text InfoString;

    private void Start()
    {
        Logo.sprite = TeamData.GetLogo(ChallengeManager.GetInstance().GetBattingTeamID());
        Score.text = string.Empty + ChallengeManager.GetInstance().CurrentChallenge.currentRun +
            "/" + ChallengeManager.GetInstance().CurrentChallenge.currentWicket;
        // currentBall counts every ball bowled, so 14 balls are shown as over 2, ball 2, that is
        // "2.2".
        int currentOver = ChallengeManager.GetInstance().CurrentChallenge.currentBall / 6;
        int currentBall = ChallengeManager.GetInstance().CurrentChallenge.currentBall % 6;
        Over.text = string.Empty + currentOver + "." + currentBall;

        InfoString.text = ChallengeManager.GetInstance().GetChallengeString();
    }

    internal void Reset()
    {
    }

    internal void UpdateResult()
    {
        Score.text = string.Empty + ChallengeManager.GetInstance().CurrentChallenge.currentRun +
            "/" + ChallengeManager.GetInstance().CurrentChallenge.currentWicket;
        int currentOver = ChallengeManager.GetInstance().CurrentChallenge.currentBall / 6;
        int currentBall = ChallengeManager.GetInstance().CurrentChallenge.currentBall % 6;
        Over.text = string.Empty + currentOver + "." + currentBall;

        InfoString.text = ChallengeManager.GetInstance().GetChallengeString();
    }
}
