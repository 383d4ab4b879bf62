/*
 * Selectable power-up tile showing the owned count; toggling selection shows a tick and turns the
 * count green.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUpSelectElement : MonoBehaviour {
	public Text CountText;
	public Image Tick;
	public PowerUpData.PW_ID PowerUpID;

	/// <summary>
	/// Read-only; only ToggleSelecton changes the state.
	/// </summary>
	public bool Selected { get  {return isSelected;} }
	
	bool isSelected;

	void Awake()
	{
		isSelected = false;
		Tick.gameObject.SetActive(isSelected);
		SetElementData(PowerUpData.GetInstance().GetPowerUpCount(PowerUpID));
	}

    internal void SetElementData(int count)
    {
		// Example: a count of 3 displays "x3".
		CountText.text= "x"+count;
	}

#region SELECTON
	internal void ToggleSelecton()
    {
		isSelected = !isSelected;
		Tick.gameObject.SetActive(isSelected);
		if(isSelected)
		{
			CountText.color = Color.green;
		}
		else
		{
			CountText.color = Color.white;
		}
	}
	#endregion
}
