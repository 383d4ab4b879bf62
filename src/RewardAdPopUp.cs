using UnityEngine;
using UnityEngine.UI;
public class RewardAdPopUp : MonoBehaviour
{
	public Text TextContent;

	public Button BtnShowAd;

	public GameObject BtnShowPop;

	/// <summary>
	/// BtnShowPop is hidden while the popup is open and shown again by OnClose or a received reward.
	/// </summary>
	private void OnEnable()
	{
		BtnShowPop.SetActive(false);
		if (AdHelper.GetInstance().CheckRewardAvailable())
		{
			BtnShowAd.interactable = true;
		}
		else
		{
			BtnShowAd.interactable = false;
		}
	}

	/// <summary>
	/// Keeps polling while the button is disabled, so it becomes usable as soon as a rewarded ad
	/// loads; once enabled it is left that way.
	/// </summary>
	private void Update()
	{
		if (!BtnShowAd.interactable)
		{
			if (AdHelper.GetInstance().CheckRewardAvailable())
			{
				BtnShowAd.interactable = true;
			}
			else
			{
				BtnShowAd.interactable = false;
			}
		}
	}

	internal void SetContentString(string msg)
	{
		TextContent.text = msg;
	}

	public void OnShowAd()
	{
		AdHelper.GetInstance().ShowRewardAd(true);
	}

	public void OnClose()
	{
		BtnShowPop.SetActive(true);
	}
}
