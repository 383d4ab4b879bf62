/*
 * Toggles a team logo's selection: selecting shows the glow and draws the logo white, and
 * deselecting hides the glow and greys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoIconSelection : MonoBehaviour
{
	public GameObject SelectionGlow;

	public Image LogoBtn;

	public TeamData._TEAM_IDS ThisTeam;

	private bool selected;

	public bool isSelected
	{
		get
		{
			return selected;
		}
	}

	internal void SetSelected(bool select)
	{
		selected = select;
		if (selected)
		{
			SelectionGlow.SetActive(true);
			LogoBtn.color = Color.white;
		}
		else
		{
			SelectionGlow.SetActive(false);
			LogoBtn.color = Color.gray;
		}
	}
}
