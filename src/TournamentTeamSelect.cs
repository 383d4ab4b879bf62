/*
 * Runs the tournament team picker. Awake records each icon's logo in TeamData so GetLogo can
 * return it, Start selects only the first icon, and a tap moves the single selection and tells
 * MenuController.
 */
using UnityEngine;
using UnityEngine.UI;

public class TournamentTeamSelect : MonoBehaviour {

    private LogoIconSelection[] UserTeamList;

    public GameObject userList;

    private TeamData._TEAM_IDS SelectedUser;

    private int UserTeamIndex;

    void Awake()
    {
       UserTeamList = userList.GetComponentsInChildren<LogoIconSelection>(); 
       foreach (LogoIconSelection icon in UserTeamList)
       {
           TeamData.SetLogoRef(icon.ThisTeam, icon.LogoBtn.sprite);
       }
    }

    void Start()
    {
        bool selected = true;

        foreach (LogoIconSelection icon in UserTeamList)
        {
            icon.SetSelected(selected);
            selected = false;
        }

        UserTeamIndex = 0;
        SelectedUser = UserTeamList[0].ThisTeam;
    }

    /// <summary>
    /// id is the icon's position among userList's children. Tapping the icon that is already
    /// selected does nothing.
    /// </summary>
    public void OnUserTeamSelect(int id)
    {
        if (!UserTeamList[id].isSelected)
        {
            UserTeamList[UserTeamIndex].SetSelected(false);

            UserTeamIndex = id;

            UserTeamList[UserTeamIndex].SetSelected(true);

            SelectedUser = UserTeamList[UserTeamIndex].ThisTeam;

            MenuController.Instance.TournamentSelect.SelectTeamData();
        }
    }

    public LogoIconSelection GetUserSelection()
    {
        return UserTeamList[UserTeamIndex];
    }
}
