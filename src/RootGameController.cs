/*
 * Keeps the game's top-level state in a singleton that is built on first use, and switches scenes.
 * MENU stops all sound and loads the menu scene. INGAME stops sound, loads both teams' materials
 * and colours for the current challenge into TeamData, and then passes the game scene name to
 * MenuController.Instance.StartIngameLoad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class RootGameController
{
	public enum _GAME_STATE
	{
		MENU,
		INGAME
	}

	private static RootGameController _instance;

	public _GAME_STATE CurrentState;

	/// <summary>
	/// Indexed by the enum value, so the order must match _GAME_STATE: MENU is 0 and INGAME is 1.
	/// </summary>
	private string[] SceneIds = new string[2] { "Menu", "Game" };

	private RootGameController()
	{
		AdHelper.GetInstance();
	}

	public static RootGameController GetController()
	{
		if (_instance == null)
		{
			_instance = new RootGameController();
		}
		return _instance;
	}

	public void ChangeState(_GAME_STATE next)
	{
		switch (next)
		{
		case _GAME_STATE.MENU:
			SoundHelper.GetInstance().StopAllSound();
			SceneManager.LoadSceneAsync(SceneIds[(int)next]);
			break;
		case _GAME_STATE.INGAME:
		{
			SoundHelper.GetInstance().StopAllSound();
			TeamData.BattingTeamMaterial = Resources.Load(TeamData.TeamMaterialPathList[(int)ChallengeManager.GetInstance().CurrentChallenge.battingTeamId]) as Material;
			TeamData.BowlingTeamMaterial = Resources.Load(TeamData.TeamMaterialPathList[(int)ChallengeManager.GetInstance().CurrentChallenge.bowlingTeamId]) as Material;
			int battingIndex = 0;
			// The index becomes the position of the first name whose upper-case form equals the
			// team id's enum name.
			foreach (string teamName in TeamData.TeamFullNameListColor)
			{
				if (teamName.ToUpper().Equals(ChallengeManager.GetInstance().CurrentChallenge.battingTeamId.ToString()))
				{
					break;
				}
				battingIndex++;
			}
			int bowlingIndex = 0;
			foreach (string teamName in TeamData.TeamFullNameListColor)
			{
				if (teamName.ToUpper().Equals(ChallengeManager.GetInstance().CurrentChallenge.bowlingTeamId.ToString()))
				{
					break;
				}
				bowlingIndex++;
			}
			string battingColorHex = TeamData.ColorList[battingIndex];
			string bowlingColorHex = TeamData.ColorList[bowlingIndex];
			// On failure TryParseHtmlString sets the colour to clear; its result is not checked
			// here.
			ColorUtility.TryParseHtmlString(battingColorHex, out TeamData.BattingTeamColor);
			ColorUtility.TryParseHtmlString(bowlingColorHex, out TeamData.BowlingTeamColor);
			MenuController.Instance.StartIngameLoad(SceneIds[(int)next]);
			break;
		}
		}
		// Set as soon as the load is started, not when the scene finishes loading.
		CurrentState = next;
	}
}
