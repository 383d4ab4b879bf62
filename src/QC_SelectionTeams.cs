/*
 * Team picker for a quick challenge, with two lists of logo buttons: one for the user's team and
 * one for the opponent. Each list keeps one selected entry. Selecting a team moves the highlight,
 * records the team and tells the quick-challenge screen to refresh. A selection is refused when it
 * matches the other side's team.
 */
using UnityEngine;
using UnityEngine.UI;

public class QC_SelectionTeams : MonoBehaviour {
	LogoIconSelection[] UserTeamList;
	LogoIconSelection[] OppTeamList;

	public GameObject userList, oppList;
	TeamData._TEAM_IDS SelectedUser,SelectedOpp;

	int UserTeamIndex,OppTeamIndex;

	// Use this for initialization
	void Awake () {
		UserTeamList = userList.GetComponentsInChildren<LogoIconSelection>();
		OppTeamList = oppList.GetComponentsInChildren<LogoIconSelection>();

		foreach (LogoIconSelection item in UserTeamList)
		{
			// Only the user list's logos are registered with TeamData.
			TeamData.SetLogoRef(item.ThisTeam,item.LogoBtn.sprite);
		}

		bool defaultToggle = true;
		foreach (LogoIconSelection item in UserTeamList)
		{
			item.SetSelected(defaultToggle);
			defaultToggle=false;
		}
		defaultToggle = true;
		foreach (LogoIconSelection item in OppTeamList)
		{
			item.SetSelected(defaultToggle);
			defaultToggle=false;
		}

		UserTeamIndex = 0;
		OppTeamIndex = 0;

		SelectedUser = UserTeamList[UserTeamIndex].ThisTeam;
		SelectedOpp = OppTeamList[OppTeamIndex].ThisTeam;

		// Setup runs in Awake, then the panel hides until it is shown.
		this.gameObject.SetActive(false);

	}
	public void OnUserTeamSelect(int id)
	{
		// id indexes the child order found in Awake; clicks on the current pick or on the
		// opponent's team do nothing.
		if(!UserTeamList[id].isSelected && UserTeamList[id].ThisTeam != SelectedOpp)
		{
			SoundHelper.GetInstance().PlaySFX(SoundHelper.SOUND_FILE_ID.SFX_BUTTON_CLICK);
			UserTeamList[UserTeamIndex].SetSelected(false);
			UserTeamIndex = id;
			UserTeamList[UserTeamIndex].SetSelected(true);
			SelectedUser = UserTeamList[UserTeamIndex].ThisTeam;
			MenuController.Instance.QuickChallenge.SelectChallengeUser();
		}
	}
	public void OnOppTeamSelect(int id)
	{
		if(!OppTeamList[id].isSelected && OppTeamList[id].ThisTeam !=SelectedUser)
		{
			SoundHelper.GetInstance().PlaySFX(SoundHelper.SOUND_FILE_ID.SFX_BUTTON_CLICK);
			OppTeamList[OppTeamIndex].SetSelected(false);
			OppTeamIndex = id;
			OppTeamList[OppTeamIndex].SetSelected(true);
			SelectedOpp = OppTeamList[OppTeamIndex].ThisTeam;
			MenuController.Instance.QuickChallenge.SelectChallengeUser();
		}
	}

	public LogoIconSelection GetUserSelection() {
		return UserTeamList[UserTeamIndex]; }

	public LogoIconSelection GetOppSelection() {
		return OppTeamList[OppTeamIndex]; }

}
