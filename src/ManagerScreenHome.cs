/*
 * Drives the home menu. Buttons open the quick-challenge or tournament screens, toggle music, show
 * info, start a remove-ads purchase or open the app's store page. Update sends Escape to a back
 * handler that closes the open box or offers to exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerScreenHome : MonoBehaviour
{
	public Image ButtonSound;

	public Sprite SoundOn;

	public Sprite SoundOff;

	public GameObject InfoBox;

	public GameObject ExitBox;

	public Text Version;

	private void Start()
	{
		ExitBox.SetActive(false);
	}

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			OnBackKey();
		}
	}

	public void OnQuickChallenge()
	{
		MenuController.Instance.ChangeScreen(MenuController._MENU_STATE.QC_SELECT);
	}

	public void OnTournament()
	{
		MenuController.Instance.ChangeScreen(MenuController._MENU_STATE.TOURNAMENT_SELECT);
	}

	public void OnSound()
	{
		// The icon is chosen from the state read after the toggle, so it matches the actual music
		// setting.
		SoundHelper.GetInstance().SetEnableBgMusic(!SoundHelper.GetInstance().MusicEnabled);
		if (SoundHelper.GetInstance().MusicEnabled)
		{
			ButtonSound.sprite = SoundOn;
		}
		else
		{
			ButtonSound.sprite = SoundOff;
		}
	}

	public void OnInfo()
	{
		InfoBox.SetActive(true);
	}

	public void OnInfoClose()
	{
		InfoBox.SetActive(false);
	}

	public void OnRemoveAd()
	{
		MenuController.Instance.PurchaseResult.SetPurchaseState(IAPResult._STATE.PURCHASING, IAPHelper._IAP_ITEMS_ID.REMOVE_ADS);
	}

	public void OnFBLink()
	{
	}

	public void OnRateUs()
	{
		// The store-page URI is built from this app's identifier.
		Application.OpenURL("market://details?id=" + Application.identifier);
	}

	/// <summary>
	/// Back closes the info box first, then the exit box; only when neither is open does it show
	/// the exit box.
	/// </summary>
	private void OnBackKey()
	{
		if (InfoBox.activeInHierarchy)
		{
			OnInfoClose();
		}
		else if (ExitBox.activeInHierarchy)
		{
			OnExitBack();
		}
		else
		{
			ExitBox.SetActive(true);
		}
	}

	public void OnExitConfirm()
	{
		Application.Quit();
	}

	public void OnExitBack()
	{
		ExitBox.SetActive(false);
	}
}
