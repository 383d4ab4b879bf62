/*
 * Tests the power-up economy in two ways. Most tests script the Menu scene through HostRun.Play
 * and read counts back with HostRun.Pref, where each count is saved as PW_Count_ plus the PW_ID
 * index. RewardPowerUpsFallInTheirBands and
 * AShownRewardAdIsUnavailableUntilTheNextFrameSeesItReady instead call the PowerUpData and
 * AdHelper singletons in this process, advancing frames with EngineLoop. Expected counts are the
 * fresh-save defaults plus what a grant adds.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>Ads, rewards, the power-up inventory and the store rows, through the host's Menu scene.</summary>
public class RewardsAndStoreTests
{
    private const string ToMenu = "wait 4.5; ";

    /// <summary>
    /// Runs once, before the first test in the class, so the in-process tests see PLAYERPREFS_FILE
    /// pointing at a new prefs file.
    /// </summary>
    static RewardsAndStoreTests()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", HostRun.NewPrefs());
    }

    [Fact]
    public void RewardAdGrantsOneRandomPowerUpAndShowsItsIcon()
    {
        string prefs = HostRun.NewPrefs();
        // Opens the reward popup, watches the ad, then waits three seconds for the result popup to
        // close.
        string output = HostRun.Play(prefs, ToMenu + "tap MenuController.OpenRewardAdPopUp; screen; tap RewardAdPopUp.OnShowAd; screen; wait 3; screen");
        string[] screens = HostRun.Screens(output, "Menu");
        Assert.Contains("Menu/RewardAdPop/BtnShowAd\n", screens[0]);
        Assert.DoesNotContain("BtnShowPop", screens[0]);
        Assert.Contains("[ads] show rewardedVideo", output);
        Assert.DoesNotContain("RewardAdPop", screens[1]);
        Assert.Contains("Menu/HomeScreen/BtnShowPop", screens[1]);
        // The sprite name after PowerUpIcon_ is the granted PW_ID name; parsing it shows which
        // count should have risen.
        string granted = Regex.Match(screens[1], "Menu/RewardResult/ContentPanel/RewardResultIcon \\[PowerUpIcon_(\\w+)\\]").Groups[1].Value;
        var id = Enum.Parse<PowerUpData.PW_ID>(granted);
        // Fresh-save counts for indices 0 to 10. Only the granted index is one higher; for
        // example, if index 4 is granted, PW_Count_4 reads 3.
        int[] defaults = { 1, 1, 1, 2, 2, 2, 3, 3, 3, 6, 6 };
        for (int i = 0; i < defaults.Length; i++)
            Assert.Equal((defaults[i] + (i == (int)id ? 1 : 0)).ToString(), HostRun.Pref(prefs, "PW_Count_" + i));
        Assert.DoesNotContain("RewardResult", screens[2]);
    }

    [Fact]
    public void InventoryOpensOnceByItselfAndAdsEarnTheRowsPack()
    {
        string prefs = HostRun.NewPrefs();
        // At first start, the inventory opens by itself. One add-more tap each on SUPER_SHOT and
        // IRON_TIMING lowers their counters from 3 to 2, and two more SUPER_SHOT taps earn its
        // pack.
        string output = HostRun.Play(prefs, ToMenu + "screen; tap Row_SUPER_SHOT.OnAddMore; tap Row_IRON_TIMING.OnAddMore; screen; "
            + "tap Row_SUPER_SHOT.OnAddMore; tap Row_SUPER_SHOT.OnAddMore; wait 1; screen");
        string[] screens = HostRun.Screens(output, "Menu");
        Assert.Contains("Row_SUPER_SHOT/CountText \"6\"", screens[0]);
        Assert.Contains("Row_SUPER_SHOT/CounterLabel \"3\"", screens[0]);
        Assert.Contains("Row_SUPER_SHOT/CounterLabel \"2\"", screens[1]);
        Assert.Contains("Row_IRON_TIMING/CounterLabel \"2\"", screens[1]);
        Assert.DoesNotContain("PW_Inventory", screens[2]);
        Assert.Contains("PurchaseSucess/ContentPanel/ItemImage [PowerUpIcon_SUPER_SHOT]", screens[2]);
        Assert.Contains("PurchaseSucess/ContentPanel/ItemInfo \"You added 5 Super Shots to your inventory\"", screens[2]);
        // Index 9 goes from its default 6 plus the pack of 5 to 11; index 8 keeps its default 3
        // because one ad is not enough for a pack.
        Assert.Equal("11", HostRun.Pref(prefs, "PW_Count_9"));
        Assert.Equal("3", HostRun.Pref(prefs, "PW_Count_8"));

        // On the next start the inventory stays shut; opened by hand, its SUPER_SHOT counter is
        // back at 3.
        output = HostRun.Play(prefs, ToMenu + "screen; tap MenuController.OpenInventory; wait 1; screen; tap PW_Inventory.OnClosePopUp; wait 1; screen; "
            + "tap MenuController.OpenInventory; tap PW_Inventory.OnClosePopUp; wait 2; screen");
        screens = HostRun.Screens(output, "Menu");
        Assert.DoesNotContain("PW_Inventory", screens[0]);
        Assert.Contains("Row_SUPER_SHOT/CountText \"11\"", screens[1]);
        Assert.Contains("Row_SUPER_SHOT/CounterLabel \"3\"", screens[1]);
        Assert.DoesNotContain("PW_Inventory", screens[2]);
        // Closed while still sliding in, it still slides out.
        Assert.DoesNotContain("PW_Inventory", screens[3]);
    }

    [Fact]
    public void StoreRowShowsItsPriceAndABuyOpensPurchasing()
    {
        string prefs = HostRun.NewPrefs();
        // Buy opens Purchasing, and closing then retrying opens it again; index 2 stays at its
        // default 1, so nothing is granted.
        string output = HostRun.Play(prefs, ToMenu + "screen; tap Row_GOLD_TIMING.OnBuyClick; wait 1; screen; tap PopupTransform.OnClosePopUp; wait 1; tap IAPResult.OnRetryPurchase; wait 1; screen");
        string[] screens = HostRun.Screens(output, "Menu");
        Assert.Contains("Row_GOLD_TIMING/PriceText \"100\"", screens[0]);
        Assert.Contains("Row_REVERSE_BALL/PriceText \"25\"", screens[0]);
        Assert.Contains("Menu/PurchaseResult/Purchasing/ContentPanel", screens[1]);
        Assert.Contains("Menu/PurchaseResult/Purchasing/ContentPanel", screens[2]);
        Assert.Equal("1", HostRun.Pref(prefs, "PW_Count_2"));
    }

    [Fact]
    public void RewardPowerUpsFallInTheirBands()
    {
        var counts = new int[(int)PowerUpData.PW_ID.TOTAL_PW];
        // Draws 10000 rewards and allows for chance. Gold (0-2) must land at 6-10%, silver (3-5)
        // at 11-15% and iron (6-8) at 48-54%. Indices 9 and 10 together must land at 25-31%, and
        // every power-up must come up at least once.
        for (int i = 0; i < 10000; i++)
            counts[(int)PowerUpData.GetInstance().GetRewardPowerUp()]++;
        int gold = counts.Take(3).Sum(), silver = counts.Skip(3).Take(3).Sum(), iron = counts.Skip(6).Take(3).Sum();
        Assert.InRange(gold, 600, 1000);
        Assert.InRange(silver, 1100, 1500);
        Assert.InRange(iron, 4800, 5400);
        Assert.InRange(counts[9] + counts[10], 2500, 3100);
        Assert.All(counts, c => Assert.True(c > 0));
    }

    private static int PowerUpTotal()
    {
        // Sums the counts over every PW_ID below TOTAL_PW, so one grant shows as the total rising
        // by one.
        return Enumerable.Range(0, (int)PowerUpData.PW_ID.TOTAL_PW).Sum(i => PowerUpData.GetInstance().GetPowerUpCount((PowerUpData.PW_ID)i));
    }

    [Fact]
    public void AShownRewardAdIsUnavailableUntilTheNextFrameSeesItReady()
    {
        // Loads Menu in this process and runs one frame so the ad helper has seen the reward ad
        // ready.
        EngineLoop.RegisterScene("Menu", Scenes.BuildMenu);
        EngineLoop.LoadScene("Menu");
        EngineLoop.Frame();
        AdHelper ads = AdHelper.GetInstance();
        Assert.True(ads.CheckRewardAvailable());
        int total = PowerUpTotal();
        // The first show grants one power-up and marks the ad unavailable, so the second call in
        // the same frame adds nothing and the total rises by one, not two.
        ads.ShowRewardAd(true);
        Assert.False(ads.CheckRewardAvailable());
        // Not ready: nothing is shown or granted.
        ads.ShowRewardAd(true);
        Assert.Equal(total + 1, PowerUpTotal());
        EngineLoop.Frame();
        Assert.True(ads.CheckRewardAvailable());

        // A skipped reward ad grants nothing, nor does a later interstitial's finish.
        Advertisement.AddListener(ads);
        // Calls the finish callback directly for the reward placement with Skipped.
        ads.OnUnityAdsDidFinish(UnityAdsIntegration.placementRewardId, ShowResult.Skipped);
        ads.ShowInterstitialAd();
        Assert.Equal(total + 1, PowerUpTotal());
    }

    [Fact]
    public void RetryAfterATournamentLossReplaysFromTheCopyKeptBeforePlay()
    {
        // A screen is inserted before the details Play tap to capture the challenge at that point.
        // After the loss, retry asks for an ad, and confirming it reloads the match.
        string output = HostRun.Play(HostRun.NewPrefs(), MenuTests.TournamentLoss.Replace("tap ManagerScreenTDetails.OnPlay;", "screen; tap ManagerScreenTDetails.OnPlay;")
            + "; tap ManagerScreenChallengeEnd.OnRetry; screen; tap ManagerScreenChallengeEnd.OnRetryAdConfirm; screen; wait 1; tap LoadingScreen.OnScreenTap; screen", 7);
        string[] screens = HostRun.Screens(output, "Menu");
        // The retry's loading text must restate this challenge with "from" as "in" plus the IND
        // suffix, and the Game scene footer must show it unchanged.
        string before = Regex.Match(screens[0], "ChallengeString \"([^\"]+)\"").Groups[1].Value;
        Assert.Contains("ChallengeResult/RetryConfirmAdPopup/BtnConfirmAd\n", screens[1]);
        Assert.Contains("[ads] show rewardedVideo", output);
        Assert.DoesNotContain("ChallengeResult", screens[2]);
        Assert.Contains("Menu/LoadingTimeInfo/ChallengeText \"" + before.Replace("from", "in") + " to help IND win.\"", screens[2]);
        string game = HostRun.Screens(output, "Game").Last();
        Assert.Contains("FooterManager/InfoString \"" + before + "\"", game);
    }
}
