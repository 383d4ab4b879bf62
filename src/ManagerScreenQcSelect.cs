/*
 * Sets up a quick challenge from two tabs, International and IPL, each with its own team-selection
 * panel. The tab handlers keep only one panel and one active header visible. SelectChallengeUser
 * reads the user and opponent picks from the visible panel, shows their logos and names, and
 * stores a newly built challenge on ChallengeManager with its description. OnPlay commits that
 * stored challenge and starts loading the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerScreenQcSelect : MonoBehaviour
{
	public GameObject InternationalHeadActive;

	public GameObject InternationalHeadBtn;

	public QC_SelectionTeams InternationalPanel;

	public GameObject IPLHeadActive;

	public GameObject IPLHeadBtn;

	public QC_SelectionTeams IPLPanel;

	public Image SelectedUserLogo;

	public Image SelectedOppLogo;

	public Text SelectedUserName;

	public Text SelectedOppName;

	public Text ChallengeText;

	public GoogleAdIntegration Ads;

	private void Start()
	{
		IPLHeadActive.SetActive(false);
		IPLHeadBtn.SetActive(true);
		InternationalHeadActive.SetActive(true);
		InternationalPanel.gameObject.SetActive(true);
		InternationalHeadBtn.SetActive(false);
		// Start shows the International tab and builds its challenge at once, so the summary is
		// filled before any tap.
		SelectChallengeUser();
	}

	internal void SelectChallengeUser()
	{
		TeamData._TEAM_IDS teamUser;
		TeamData._TEAM_IDS teamOpp;
		// The source panel is chosen by visibility, so each tab handler must switch panels before
		// calling this.
		if (InternationalPanel.gameObject.activeInHierarchy)
		{
			SelectedUserLogo.sprite = InternationalPanel.GetUserSelection().LogoBtn.sprite;
			SelectedOppLogo.sprite = InternationalPanel.GetOppSelection().LogoBtn.sprite;
			teamUser = InternationalPanel.GetUserSelection().ThisTeam;
			teamOpp = InternationalPanel.GetOppSelection().ThisTeam;
			SelectedUserName.text = TeamData.TeamFullNameList[(int)teamUser];
			SelectedOppName.text = TeamData.TeamFullNameList[(int)teamOpp];
		}
		else
		{
			SelectedUserLogo.sprite = IPLPanel.GetUserSelection().LogoBtn.sprite;
			SelectedOppLogo.sprite = IPLPanel.GetOppSelection().LogoBtn.sprite;
			teamUser = IPLPanel.GetUserSelection().ThisTeam;
			teamOpp = IPLPanel.GetOppSelection().ThisTeam;
			SelectedUserName.text = TeamData.TeamFullNameList[(int)teamUser];
			SelectedOppName.text = TeamData.TeamFullNameList[(int)teamOpp];
		}
		// A fresh challenge is built on every call and replaces the previous one, with the user's
		// team passed as the fourth argument as well.
		ChallengeManager.GetInstance().quickChallenge = ChallengeManager.GetInstance().CreateNewChallenge(0.5f, teamUser, teamOpp, ChallengeManager.MATCH_TYPE.QUICK_CHALLENGE, teamUser);
		ChallengeText.text = ChallengeManager.GetInstance().GetChallengeString(ChallengeManager.GetInstance().quickChallenge);
	}

	public void OnIPLHead()
	{
		IPLPanel.gameObject.SetActive(true);
		IPLHeadActive.SetActive(true);
		IPLHeadBtn.SetActive(false);
		InternationalHeadActive.SetActive(false);
		InternationalPanel.gameObject.SetActive(false);
		InternationalHeadBtn.SetActive(true);
		SelectChallengeUser();
	}

	public void OnInternationalHead()
	{
		IPLPanel.gameObject.SetActive(false);
		IPLHeadActive.SetActive(false);
		IPLHeadBtn.SetActive(true);
		InternationalHeadActive.SetActive(true);
		InternationalPanel.gameObject.SetActive(true);
		InternationalHeadBtn.SetActive(false);
		SelectChallengeUser();
	}

	public void OnBack()
	{
		MenuController.Instance.ChangeScreen(MenuController._MENU_STATE.HOME);
	}

	public void OnPlay()
	{
		// The same challenge object becomes both the challenge data and the active challenge
		// before loading starts and this screen hides.
		ChallengeManager.GetInstance().SetChallengeData(ChallengeManager.GetInstance().quickChallenge);
		ChallengeManager.GetInstance().SetCurActiveChallenge(ChallengeManager.GetInstance().quickChallenge);
		MenuController.Instance.InitiateLoadingGame();
		gameObject.SetActive(false);
	}
}
