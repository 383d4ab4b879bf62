/*
 * Shows the outcome of a challenge attempt. Start gets the result from ChallengeManager, records
 * win or loss in the profile, and shows this attempt's runs, balls and wickets. These are
 * differences between the result and the CurrentChallengeBackUp snapshot. Start also names the
 * winner and loser and builds the margin text. Continue updates the tournament or resets challenge
 * data, then returns to the matching menu. Retry is offered only after a tournament loss; it asks
 * for a reward ad, and the reward restores the snapshot and reloads the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerScreenChallengeEnd : MonoBehaviour
{
	public Sprite WinSprite;

	public Sprite LoseSprite;

	public Image ResultHead;

	public Text RunsMade;

	public Text BallsFaced;

	public Text Wickets;

	public Image WinnerLogo;

	public Text WinnerName;

	public Image LoserLogo;

	public Text LoserName;

	public Text MatchResult;

	public GameObject ContinueButton;

	public GameObject RetrySet;

	public GameObject RetryConfirmAdPopup;

	public Button BtnConfirmAd;

	private void Awake()
	{
		RetryConfirmAdPopup.SetActive(false);
		gameObject.SetActive(false);
	}

	private void Start()
	{
		ChallengeManager._ResultBundle result = ChallengeManager.GetInstance().CheckChallengeComplete();
		ProfileManager.GetInstance().SetMatchResult(result.isUserWin);
		if (result.isUserWin)
		{
			RetrySet.SetActive(false);
			ContinueButton.SetActive(true);
			RunsMade.color = Color.green;
			ResultHead.sprite = WinSprite;
		}
		else
		{
			// Only a tournament loss offers a retry; any other result goes straight to Continue.
			if (result.isTournament)
			{
				RetrySet.SetActive(true);
				ContinueButton.SetActive(false);
			}
			else
			{
				RetrySet.SetActive(false);
				ContinueButton.SetActive(true);
			}
			RunsMade.color = Color.red;
			ResultHead.sprite = LoseSprite;
		}
		ResultHead.SetNativeSize();
		// Wickets show red if any fell during this attempt, green otherwise.
		if (result.challengeData.currentWicket - ChallengeManager.GetInstance().CurrentChallengeBackUp.currentWicket > 0)
		{
			Wickets.color = Color.red;
		}
		else
		{
			Wickets.color = Color.green;
		}
		// Each figure counts only this attempt. For example, a snapshot of 40 runs and a result of
		// 65 shows 25.
		RunsMade.text = string.Empty + (result.challengeData.currentRun - ChallengeManager.GetInstance().CurrentChallengeBackUp.currentRun);
		BallsFaced.text = string.Empty + (result.challengeData.currentBall - ChallengeManager.GetInstance().CurrentChallengeBackUp.currentBall);
		Wickets.text = string.Empty + (result.challengeData.currentWicket - ChallengeManager.GetInstance().CurrentChallengeBackUp.currentWicket);
		if (result.isUserWin)
		{
			WinnerLogo.sprite = TeamData.GetLogo(result.challengeData.battingTeamId);
			WinnerName.text = TeamData.TeamFullNameList[(int)result.challengeData.battingTeamId];
			LoserLogo.sprite = TeamData.GetLogo(result.challengeData.bowlingTeamId);
			LoserName.text = TeamData.TeamFullNameList[(int)result.challengeData.bowlingTeamId];
		}
		else
		{
			WinnerLogo.sprite = TeamData.GetLogo(result.challengeData.bowlingTeamId);
			WinnerName.text = TeamData.TeamFullNameList[(int)result.challengeData.bowlingTeamId];
			LoserLogo.sprite = TeamData.GetLogo(result.challengeData.battingTeamId);
			LoserName.text = TeamData.TeamFullNameList[(int)result.challengeData.battingTeamId];
		}
		if (ChallengeManager.GetInstance().CurrentChallenge.isFirstInnings)
		{
			// A first-innings margin is a random 10–30% of the runs, truncated. For example, 20 ×
			// 0.2 gives "By 4 Runs", while 3 runs gives 0, which becomes 2.
			int runsTouch = (int)(result.challengeData.currentRun * Random.Range(0.1f, 0.3f));
			if (runsTouch <= 0)
			{
				runsTouch = 2;
			}
			if (runsTouch > 1)
			{
				MatchResult.text = "By " + runsTouch + " Runs";
			}
			else
			{
				MatchResult.text = "By " + runsTouch + " Run";
			}
		}
		else if (!result.isUserWin)
		{
			// A lost chase goes to the bowling side by the runs still needed.
			int runsShort = result.challengeData.runsToMake;
			// Only a shortfall above 1 takes the plural.
			MatchResult.text = "By " + runsShort + ((runsShort > 1) ? " Runs" : " Run");
		}
		else
		{
			// A won chase is by the wickets left out of 10, e.g. 7 down gives "By 3 Wickets".
			int wicketsLeft = 10 - result.challengeData.currentWicket;
			if (wicketsLeft > 1)
			{
				MatchResult.text = "By " + wicketsLeft + " Wickets";
			}
			else
			{
				MatchResult.text = "By " + wicketsLeft + " Wicket";
			}
		}
	}

	public void OnContinue()
	{
		// The result is recomputed here rather than kept from Start.
		ChallengeManager._ResultBundle result = ChallengeManager.GetInstance().CheckChallengeComplete();
		if (result.isTournament)
		{
			IPLTournament.GetInstance().UpdateResult((int)result.challengeData.battingTeamId, result.isUserWin);
		}
		else
		{
			ChallengeManager.GetInstance().ResetChallengeData();
		}
		if (result.isTournament)
		{
			MenuController.Instance.ChangeScreen(MenuController._MENU_STATE.TOURNAMENT_STATUS);
		}
		else
		{
			MenuController.Instance.ChangeScreen(MenuController._MENU_STATE.HOME);
		}
	}

	public void OnRetry()
	{
		// Confirm is clickable only if a reward ad is available when the popup opens.
		BtnConfirmAd.interactable = AdHelper.GetInstance().CheckRewardAvailable();
		RetryConfirmAdPopup.SetActive(true);
	}

	internal void OnRetryRewardReceived()
	{
		// Restores the data saved before this attempt, so the retry replays from the same point.
		ChallengeManager.GetInstance().SetChallengeData(ChallengeManager.GetInstance().CurrentChallengeBackUp);
		MenuController.Instance.InitiateLoadingGame();
		gameObject.SetActive(false);
	}

	public void OnRetryAdConfirm()
	{
		AdHelper.GetInstance().ShowRewardAd(false);
	}
}
