/*
 * Power-up row that earns a reward after a set number of rewarded ads. OnAddMore registers the row
 * as an ads listener, marks it in the shared static current and waits for the reward placement
 * before showing. When an ad completes, the matching row counts it, and at the required number it
 * triggers the purchase-success flow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class PowerUpRow : MonoBehaviour, IUnityAdsListener{
	public Text CountText;
	public PowerUpData.PW_ID PowerId;
	public Image PowerUpIcon;

	public int AdsNeededToShow;
	int AdViewed;
	public Text CounterLabel;

#region MONETIZATION
	public string ID="";
	/// <summary>
	/// Shared by all rows; every registered listener receives the finish callback, and only the row
	/// whose ID equals this acts on it.
	/// </summary>
	public static string current;
	void Awake()
    {
		Debug.Log("Icon "+PowerId+" loaded ");
		PowerUpData.GetInstance().ConnectPowerUpSprite(PowerId,PowerUpIcon.sprite);
		// ID is the object name, so rows need distinct names for the current check.
		ID=gameObject.name;
    }
	void OnEnable()
	{
		CountText.text = ""+PowerUpData.GetInstance().GetPowerUpCount(PowerId);
		Debug.Log("Setting Count: "+PowerId+" = "+ CountText.text);
		CounterLabel.text=(AdsNeededToShow-AdViewed).ToString();
		ID = gameObject.name;
	}
	void OnDisable()
    {
		Advertisement.RemoveListener(this);
	}

	void OnDestroy()
    {
		Advertisement.RemoveListener(this);
	}

	void AdFinished(UnityEngine.Monetization.ShowResult result)
	{
	}

	#endregion

	/*** UNITY ADS ***/
	public void OnAddMore()
    {
        Advertisement.AddListener(this);
        Debug.Log(name);
        current=ID;
        ShowAd();
    }


    /*** UNITY ADS ***/
    public void ShowAd()
    {
        StartCoroutine(WaitForAd());
    }
    IEnumerator WaitForAd()
    {
        Advertisement.Initialize(UnityAdsIntegration.AndroidUnityID);
        // Polls every half second until the reward placement is ready.
        while (!Advertisement.IsReady(UnityAdsIntegration.placementRewardId))
		{
			yield return new WaitForSeconds(0.5f);
		}
        Advertisement.Show(UnityAdsIntegration.placementRewardId);

    }

    /*** UNITY ADS ***/
    public void OnUnityAdsReady(string placementId)
    {
        Debug.Log("Ready");
    }

    // Implement IUnityAdsListener interface methods:
    public void OnUnityAdsDidError(string message)
    {
    }

    public void OnUnityAdsDidStart(string placementId)
    {
    }

    public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
    {
        if (current == ID)
        {
            // Reward the user for watching the ad to completion.
            if (showResult == ShowResult.Finished)
            {
                AdViewed++;

                Debug.Log(name);

                if (CounterLabel != null)
					CounterLabel.text=(AdsNeededToShow-AdViewed).ToString();

				// Example: AdsNeededToShow 3 needs three finished ads; the label counts down 2, 1,
				// 0 and the third triggers crediting.
				if(AdsNeededToShow-AdViewed == 0)
				{
					//do process for crediting
					MenuController.Instance.PW_Inventory.OnClosePopUp();
					MenuController.Instance.PurchaseResult.PurchaseSucess.ShowPopup();

					// Needs an IapItemRow on the same object; its ItemId names the reward passed
					// to the result popup.
					IAPHelper._IAP_ITEMS_ID id = gameObject.GetComponent<IapItemRow>().ItemId;

					MenuController.Instance.PurchaseResult.SetPurchaseState(IAPResult._STATE.SUCCESS,id);

					AdViewed = 0;

					Advertisement.RemoveListener(this);
			    }
            }

            CountText.text = "" + PowerUpData.GetInstance().GetPowerUpCount(PowerId);
        }
    }

}
