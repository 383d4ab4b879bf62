/*
 * Keeps one persistent ad component. Each frame it polls Unity Ads readiness for an interstitial
 * placement and a rewarded placement, and latches flags that the show methods use up. ShowRewardAd
 * records whether the reward is a power-up and registers this object as the ads listener. When
 * that placement finishes, OnUnityAdsDidFinish unregisters it and, only on a Finished result,
 * passes the recorded flag to MenuController. Each show clears its flag, so another show needs
 * Update to see the placement ready again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;

public class AdHelper : MonoBehaviour, IUnityAdsListener
{
    private static AdHelper _instance;
    private bool Unity_TestMode = true;
    internal bool UnityAdActive = true;
    private ShowOptions unity_interstitialShowOptions;
    private ShowOptions unity_rewardShowOptions;
    private bool unity_interstialAdAvailable;
    private bool unity_rewardAdAvailable;
    private bool isRewardedPowerUp;

    private bool initialized;

    void Awake()
    {
        // A later copy destroys its own GameObject and returns, so only the first instance
        // survives and keeps its state.
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this;
        // The surviving instance outlives scene loads, so flags and the listener registration
        // carry across scenes.
        DontDestroyOnLoad(gameObject);

        initialized = false;
    }

    public static AdHelper GetInstance()
    {
        if (_instance == null)
        {
            // AddComponent runs Awake at once, which already stores the new component as
            // _instance; the fields below are then set on it.
            _instance = new GameObject("AdHelper").AddComponent<AdHelper>();
            _instance.Unity_TestMode = true;
            _instance.unity_interstitialShowOptions = new ShowOptions();
        }

        return _instance;
    }

    void Init()
    {
        isRewardedPowerUp = false;
        initialized = true;
    }

    void Update()
    {
		// The flags only ever latch to true here and go back to false only in the show methods, so
		// they mean the placement was ready at some earlier check.
		if (UnityAdActive)
		{
			if (!unity_interstialAdAvailable && Advertisement.IsReady (UnityAdsIntegration.placementInterestitialId))
			{
				unity_interstialAdAvailable = true;
			}
			if (!unity_rewardAdAvailable && Advertisement.IsReady (UnityAdsIntegration.placementRewardId))
			{
				unity_rewardAdAvailable = true;
			}
		}
    }

    internal void ShowInterstitialAd()
    {
		if (UnityAdActive && unity_interstialAdAvailable)
		{
			Advertisement.Show(UnityAdsIntegration.placementInterestitialId, unity_interstitialShowOptions);
			// Cleared right after Show, so a second call does nothing until Update sees the
			// placement ready again.
			unity_interstialAdAvailable = false;
		}
    }

    internal void ShowRewardAd(bool isPowerUp)
    {
        if (UnityAdActive && unity_rewardAdAvailable)
		{
			// Stored because the finish callback receives only the placement id and result, and it
			// needs this value to pick the reward.
			isRewardedPowerUp = isPowerUp;

			// The listener is added only around rewarded shows and removed when that placement
			// finishes.
			Advertisement.AddListener(this);
			Advertisement.Show(UnityAdsIntegration.placementRewardId);

			unity_rewardAdAvailable = false;
		}
    }

    public void OnInterstitialLoadSuccess(System.Object sender, EventArgs args)
    {
    }

    public void OnInterstitialOpened(System.Object sender, EventArgs args)
    {
    }

    public void OnInterstitialClosed(System.Object sender, EventArgs args)
    {
    }

    /// <summary>
    /// Clears initialized once; later calls return early.
    /// </summary>
    public void OnInterstitialAppQuit(System.Object sender, EventArgs args)
    {
        if (!initialized)
            return;

        initialized = false;
    }

	private void InterstitialAd_HandleShowResult(ShowResult result)
	{
		if (result == ShowResult.Finished)
		{
			Debug.Log ("Video completed - Offer a reward to the player");
		}
		else if (result == ShowResult.Skipped)
		{
			Debug.LogWarning ("Video was skipped - Do NOT reward the player");

		}
		else if (result == ShowResult.Failed)
		{
			Debug.LogError ("Video failed to show");
		}
	}

    void OnDestroy()
    {
        if (!initialized)
            return;

        initialized = false;
    }

    internal bool CheckRewardAvailable()
    {
		// Same condition that ShowRewardAd checks, so true means a call to ShowRewardAd will show
		// an ad.
		if (UnityAdActive && unity_rewardAdAvailable)
		{
			return true;
		}
		else
			return false;
    }

    #region interface of IUnityAdsListener
    public void OnUnityAdsReady(string placementId)
    {
    }
    public void OnUnityAdsDidError(string message)
    {
    }
    public void OnUnityAdsDidStart(string placementId)
    {
    }
    public void OnUnityAdsDidFinish(string placementId, ShowResult result)
    {
        // Only the rewarded placement is answered, and its end removes the listener whatever the
        // result. Only a Finished result grants the reward. Skipped and Failed results just log.
        if (placementId != UnityAdsIntegration.placementRewardId)
            return;
        Advertisement.RemoveListener(this);
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            MenuController.Instance.RewardPowerUpReceived(isRewardedPowerUp);
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }
    #endregion
}
