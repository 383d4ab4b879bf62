/*
 * Persistent component that initialises Unity Ads with the instance androidID and can hide the
 * banner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsIntegration : MonoBehaviour
{
    /// <summary>
    /// Start initialises with the instance androidID, not this static value.
    /// </summary>
    public static string AndroidUnityID = "YOUR_UNITY_GAME_ID";

    public string androidID = "";

    public static string placementRewardId = "rewardedVideo";
    public static string placementInterestitialId = "video";
    public string placementId = "Banner";

    // Start is called before the first frame update
    void Start()
    {
        // Keeps this component alive across scene loads so initialisation runs once.
        DontDestroyOnLoad(this);
        Advertisement.Initialize(this.androidID);
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Coroutine that polls the banner placement every half second and finishes once it is ready.
    /// </summary>
    IEnumerator ShowBannerWhenReady()
    {
        while (!Advertisement.IsReady(placementId))
        {
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void HideBanner()
    {
        Advertisement.Banner.Hide(false);
    }
}
