/*
 * Serves two roles, chosen by LoadingDone. When LoadingDone is false, Awake hides the object. Each
 * enable then fills the logos, names, scores and target from ChallengeManager's current challenge,
 * and Start runs a pulsing, spinning loading effect that loops while the object stays active. When
 * LoadingDone is true, Start restarts the crowd loop sound, and a tap hides the parent and starts
 * the next ball.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour
{
	public bool LoadingDone;

	public Image T1Logo;

	public Image T2Logo;

	public Text T1Name;

	public Text T2Name;

	public Text T1Score;

	public Text T2Score;

	public Text ChallengeText;

	public Image LoadingCircle;

	public Text LoadingText;

	private void Awake()
	{
		if (!LoadingDone)
		{
			gameObject.SetActive(false);
		}
	}

	private void Start()
	{
		if (!LoadingDone)
		{
			StartCoroutine(StartEffect());
		}
		else
		{
			SoundHelper.GetInstance().StopAllSound();
			SoundHelper.GetInstance().PlayLoopSound(SoundHelper.SOUND_FILE_ID.BG_CROWD, false);
		}
	}

	private IEnumerator StartEffect()
	{
		Vector3 scale = LoadingText.transform.localScale;
		Vector3 rot = LoadingCircle.transform.localEulerAngles;
		Color c = LoadingText.color;
		// The first half-cycle starts from alpha 0.3 and the text's current scale.
		c.a = 0.3f;
		bool isUp = true;
		float animSec = 0.8f;
		// The per-step amounts make each half-cycle last animSec: alpha moves 0.8 (from 0.2 to 1)
		// while scale moves 0.2 (from 1 to 0.8). With a 0.02 step, alpha changes by 0.02 and scale
		// by 0.005 per step, so a half-cycle takes 40 steps, or 0.8 s.
		float scaleSpeed = 0.2f / animSec * Time.fixedDeltaTime;
		float fadeSpeed = 0.8f / animSec * Time.fixedDeltaTime;
		while (gameObject.activeInHierarchy)
		{
			rot.z -= 5f;
			LoadingCircle.transform.localEulerAngles = rot;
			if (isUp)
			{
				c.a += fadeSpeed;
				scale.x -= scaleSpeed;
				scale.y -= scaleSpeed;
				// Each end is snapped to exact values, so rounding drift cannot build up over many
				// cycles.
				if (c.a >= 1f)
				{
					c.a = 1f;
					scale.x = 0.8f;
					scale.y = 0.8f;
					isUp = false;
				}
			}
			else
			{
				c.a -= fadeSpeed;
				scale.x += scaleSpeed;
				scale.y += scaleSpeed;
				if (c.a <= 0.2f)
				{
					c.a = 0.2f;
					scale.x = 1f;
					scale.y = 1f;
					isUp = true;
				}
			}
			LoadingText.transform.localScale = scale;
			LoadingText.color = c;
			yield return new WaitForSeconds(Time.fixedDeltaTime);
		}
		yield return null;
	}

	private void OnEnable()
	{
		ChallengeManager._ChallengeDataBundle curChallenge = ChallengeManager.GetInstance().CurrentChallenge;
		// In the first innings, T1 is the batting side with the live score and T2 has yet to bat.
		// In the second innings, T1 is the bowling side with its finished score and T2 shows the
		// live chase.
		if (curChallenge.isFirstInnings)
		{
			T1Logo.sprite = TeamData.GetLogo(curChallenge.battingTeamId);
			T2Logo.sprite = TeamData.GetLogo(curChallenge.bowlingTeamId);
			T1Name.text = TeamData.TeamFullNameList[(int)curChallenge.battingTeamId];
			T2Name.text = TeamData.TeamFullNameList[(int)curChallenge.bowlingTeamId];
			// The overs count is balls/6 then balls%6, so 27 balls shows "4.3 Over".
			T1Score.text = string.Empty + curChallenge.currentRun + "/" + curChallenge.currentWicket + " (" + curChallenge.currentBall / 6 + "." + curChallenge.currentBall % 6 + " Over)";
			T2Score.text = "Yet to bat";
		}
		else
		{
			T1Logo.sprite = TeamData.GetLogo(curChallenge.bowlingTeamId);
			T2Logo.sprite = TeamData.GetLogo(curChallenge.battingTeamId);
			T1Name.text = TeamData.TeamFullNameList[(int)curChallenge.bowlingTeamId];
			T2Name.text = TeamData.TeamFullNameList[(int)curChallenge.battingTeamId];
			T2Score.text = string.Empty + curChallenge.currentRun + "/" + curChallenge.currentWicket + " (" + curChallenge.currentBall / 6 + "." + curChallenge.currentBall % 6 + " Over)";
			T1Score.text = string.Empty + curChallenge.oppRun + "/" + curChallenge.oppWicket + " (" + curChallenge.oppBall / 6 + "." + curChallenge.oppBall % 6 + " Over)";
		}
		ChallengeText.text = "Score " + curChallenge.runsToMake + " runs in " + curChallenge.ballToFace + " balls to help " + TeamData.TeamShortNameList[(int)curChallenge.battingTeamId] + " win.";
	}

	public void OnScreenTap()
	{
		if (LoadingDone)
		{
			// Hides the parent container rather than just this object, then refreshes power-up
			// usage before the next ball.
			transform.parent.gameObject.SetActive(false);
			GamePlayController.GetInstance().HudElements.PowerUpUI.UpdatePowerUpUsed();
			GamePlayController.GetInstance().InitiateNextBall();
		}
	}
}
