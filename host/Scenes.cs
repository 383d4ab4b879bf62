/*
 * Builds the Splash and Menu scenes. Root clears SceneKit.Shared and returns an inactive root; the
 * scripts are then added and wired under it, and the root is activated last. In Menu, the ad
 * component is put into Shared first, so every later Wire fills fields of that type with this one
 * object. Wired parts are then moved into their panels or given sprites and values. MenuController
 * is added last and receives the screens built before it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>The "Splash" and "Menu" scenes, built from the first commit's scripts.</summary>
public static class Scenes
{
    public static void BuildSplash()
    {
        GameObject root = Root("Splash");
        AddTo<LogoSplashController>(root);
        root.SetActive(true);
    }

    public static void BuildMenu()
    {
        GameObject root = Root("Menu");
        // This must happen before the screens are added, or each of their fields of this type
        // would get its own new child.
        Shared[typeof(GoogleAdIntegration)] = Add<GoogleAdIntegration>(root, "Ads");

        ManagerScreenHome home = Add<ManagerScreenHome>(root, "HomeScreen", true, h =>
        {
            h.InfoBox = Child(h, "InfoBox", false);
            h.Version = Text(h, "Version", "v1.0");
        });
        // ButtonSound and SoundOn were both created by Wire, so the button starts with the
        // sound-on sprite.
        home.ButtonSound.sprite = home.SoundOn;
        AddTo<ButtonSound>(home.gameObject);
        // This button is passed to RewardAdPopUp later, and a field set in setup is skipped by
        // Wire, so no second button is made.
        GameObject rewardButton = Child(home, "BtnShowPop");
        AddTo<AutoTween>(rewardButton, t =>
        {
            t.TweenLimitMin = Vector3.one;
            t.TweenLimitMax = new Vector3(1.1f, 1.1f, 1f);
            t.TweenTime = 0.1f;
        });

        ManagerScreenQcSelect quick = Add<ManagerScreenQcSelect>(root, "QuickChallenge");
        TeamLists(quick.InternationalPanel.userList, quick.InternationalPanel.oppList, TeamData._TEAM_IDS.INDIA, TeamData._TEAM_IDS.NEPAL);
        TeamLists(quick.IPLPanel.userList, quick.IPLPanel.oppList, TeamData._TEAM_IDS.KKR, TeamData._TEAM_IDS.SRH);
        // Index 0 is the first team added to the user list; GetComponentsInChildren with true also
        // finds hidden logos.
        AddTo<BorderEmitter>(quick.InternationalPanel.userList.GetComponentsInChildren<LogoIconSelection>(true)[0].SelectionGlow);
        ManagerScreenTSelect select = Add<ManagerScreenTSelect>(root, "TournamentSelect");
        TeamLists(select.InternationalPanel.userList, null, TeamData._TEAM_IDS.INDIA, TeamData._TEAM_IDS.NEWZEALAND);
        TeamLists(select.IPLPanel.userList, null, TeamData._TEAM_IDS.KKR, TeamData._TEAM_IDS.SRH);
        ManagerScreenTDetails details = Add<ManagerScreenTDetails>(root, "TournamentDetail", true, d =>
        {
            d.PointTable = Add<TournamentStandingPanel>(d, "PointTable", true, p => p.pointRow = Many<TeamStandingRow>(p, "pointRow", 8));
            d.KnockOutTable = Add<TournamentFinalsPanel>(d, "KnockOutTable", true, k => k.DisplayRows = Many<FinalsRow>(k, "DisplayRows", 4));
        });
        // These parts were wired as direct children of the details screen; moving them makes them
        // show and hide with their panel.
        Inside(details.TournamentComplete, details.WinnerTeamLogo, details.WinnerTeamName, details.UserFinishState);
        Inside(details.NextMatchInfo, details.UserTeamLogo, details.UserTeamName, details.OppTeamLogo, details.OppTeamName, details.ChallengeString);
        ManagerScreenChallengeEnd result = Add<ManagerScreenChallengeEnd>(root, "ChallengeResult");
        Inside(result.RetryConfirmAdPopup, result.BtnConfirmAd);

        LoadingScreen loading = Add<LoadingScreen>(root, "LoadingTimeInfo", true, l => l.LoadingText = Text(l, "LoadingText", "Loading"));
        // The rotator is on the same object and shares the loading screen's circle and text rather
        // than creating its own.
        AddTo<LoadingRotator>(loading.gameObject, r =>
        {
            r.RotaeImage = loading.LoadingCircle;
            r.LoadingText = loading.LoadingText;
        });

        IAPResult purchase = Add<IAPResult>(root, "PurchaseResult");
        Inside(purchase.PurchaseSucess.ContentPanel, purchase.ItemImage, purchase.ItemInfo, purchase.ItemTag);

        PopupTransform inventory = Add<PopupTransform>(root, "PW_Inventory");
        for (int i = 0; i < (int)PowerUpData.PW_ID.TOTAL_PW; i++)
        {
            var id = (PowerUpData.PW_ID)i;
            GameObject row = Child(inventory.ContentPanel, "Row_" + id);
            // Item ids are one above power-up ids; for example, power-up 2 pairs with item 3.
            AddTo<IapItemRow>(row, r => r.ItemId = (IAPHelper._IAP_ITEMS_ID)((int)id + 1));
            AddTo<PowerUpRow>(row, r =>
            {
                r.PowerId = id;
                r.AdsNeededToShow = 3;
                r.PowerUpIcon = Add<Image>(row, "PowerUpIcon_" + id);
            });
        }

        RewardAdPopUp rewardPop = Add<RewardAdPopUp>(root, "RewardAdPop", false, r => r.BtnShowPop = rewardButton);
        // The reward icon sits two levels below the popup that MenuController opens.
        PopupTransform rewardResult = Add<PopupTransform>(root, "RewardResult", false, p =>
        {
            p.AutoClose = true;
            p.CloseDelay = 1.5f;
        });
        Image rewardIcon = Add<Image>(rewardResult.ContentPanel, "RewardResultIcon");

        // This is added last, so each field it needs already holds a built screen and Wire leaves
        // it alone.
        AddTo<MenuController>(root, m =>
        {
            m.HomeScreen = home;
            m.QuickChallenge = quick;
            m.TournamentSelect = select;
            m.TournamentDetail = details;
            m.ChallengeResult = result;
            m.LoadingTimeInfo = loading;
            m.PurchaseResult = purchase;
            m.PW_Inventory = inventory;
            m.RewardAdPop = rewardPop;
            m.RewardResultIcon = rewardIcon;
        });
        // This object is outside the Menu root, so activating the root does not affect it.
        new GameObject("UnityAdsIntegration").AddComponent<UnityAdsIntegration>();
        root.SetActive(true);
    }

    public static Text Text(Component parent, string name, string text)
    {
        Text t = Add<Text>(parent, name);
        // The text is set after Add, because Add has already run Wire on the new Text.
        t.text = text;
        return t;
    }

    /// <summary>
    /// One logo a team from first to last; the opponent list starts from the second team, so the
    /// two sides never start on one team.
    /// </summary>
    private static void TeamLists(GameObject userList, GameObject oppList, TeamData._TEAM_IDS first, TeamData._TEAM_IDS last)
    {
        // Only the user list is filled when oppList is null.
        for (int pass = 0; pass < (oppList == null ? 1 : 2); pass++)
        {
            GameObject list = pass == 0 ? userList : oppList;
            // The opponent list starts from the second team and ends with the first.
            int count = (int)last - (int)first + 1;
            for (int i = pass; i < count + pass; i++)
            {
                // With four teams, pass 1 takes i from 1 to 4, and i % 4 gives offsets 1, 2, 3, 0.
                var team = (TeamData._TEAM_IDS)((int)first + i % count);
                Add<LogoIconSelection>(list, "Team_" + team, true, l =>
                {
                    l.ThisTeam = team;
                    l.LogoBtn = Add<Image>(l, "LogoBtn");
                    // This replaces the blank sprite that AddTo named after the object.
                    l.LogoBtn.sprite = Sprite("Logo_" + team);
                });
            }
        }
    }
}
