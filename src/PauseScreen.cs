/*
 * Pause overlay that shows challenge progress, toggles sound and commentary, and sends resume or
 * quit back to GamePlayController. UpdatePauseDta is expected before the panel is shown, because
 * it records whether the pause came between balls, and OnResume uses that to choose how to resume.
 * Each sound and commentary button pair is re-read from the singletons' current flags, so one
 * button of each pair is visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseScreen : MonoBehaviour {

	
	public GameObject BtnResume;
	public GameObject BtnSound;
	public GameObject BtnNoSound;
	public GameObject BtnCommentry;
	public GameObject BtnNoCommentry;
	public GameObject BtnHome;
	public GameObject QuitPopup;

	public Text ChallengeString;

	bool showNextBall;
	// Use this for initialization
	void Start () {
		showNextBall = false;
		BtnSound.SetActive(SoundHelper.GetInstance().MusicEnabled);
		BtnNoSound.SetActive(!SoundHelper.GetInstance().MusicEnabled);

		BtnCommentry.SetActive(Commentry.GetInstance().CommentryEnable);
		BtnNoCommentry.SetActive(!Commentry.GetInstance().CommentryEnable);
		QuitPopup.SetActive(false);
		// Once its buttons are synced the panel hides itself; later showing is done by activating
		// the object.
		this.gameObject.SetActive(false);
	}

    internal void UpdatePauseDta(bool nextballPause)
    {
		showNextBall = nextballPause;

		int runsToMake = ChallengeManager.GetInstance().CurrentChallenge.runsToMake;
		int ball = ChallengeManager.GetInstance().CurrentChallenge.ballToFace;

		// Example: 12 runs and 6 balls give "Only 12 runs remaining from 6 balls to complete this
		// challenge".
		ChallengeString.text = "Only "+runsToMake+ " runs remaining from "+ball+" balls to complete this challenge";
	}

	public void OnResume()
	{
		this.gameObject.SetActive(false);
		// A between-balls pause brings back that screen and the pause button instead of clearing
		// the pause state.
		if(showNextBall)
		{
			GamePlayController.GetInstance().NextBallPause.gameObject.SetActive(true);
			GamePlayController.GetInstance().PauseButton.SetActive(true);
		}
		else
			GamePlayController.GetInstance().SetPauseState(false);
	}
	public void OnHome()
	{
		this.gameObject.SetActive(false);
		QuitPopup.SetActive(true);
	}
	public void OnCommentry(int state)
	{
		// 0 enables commentary; any other value disables it.
		if(state==0)
		{
			Commentry.GetInstance().SetEnableCommentry(true);
		}
		else
		{
			Commentry.GetInstance().SetEnableCommentry(false);
		}
		BtnCommentry.SetActive(Commentry.GetInstance().CommentryEnable);
		BtnNoCommentry.SetActive(!Commentry.GetInstance().CommentryEnable);
	}
	public void OnSound(int state)
	{
		
			if(state==0)
			{
				SoundHelper.GetInstance().SetEnableBgMusic(true);
				SoundHelper.GetInstance().SetEnableSFX(true);
			}
			else
			{
				SoundHelper.GetInstance().SetEnableBgMusic(false);
				SoundHelper.GetInstance().SetEnableSFX(false);
			}
			// Visibility follows MusicEnabled only, even though music and effects are switched
			// together above.
			BtnSound.SetActive(SoundHelper.GetInstance().MusicEnabled);
			BtnNoSound.SetActive(!SoundHelper.GetInstance().MusicEnabled);
	}

	public void OnQuitPopClose()
	{
		// Reverses OnHome: the pause panel returns and the quit popup closes.
		this.gameObject.SetActive(true);
		QuitPopup.SetActive(false);
	}

	public void OnQuitContinue()
	{
		GamePlayController.GetInstance().LoadMenu();
	}
}
