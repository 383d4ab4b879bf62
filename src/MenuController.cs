/*
 * Controls the menu scene: it holds the screen managers and keeps one visible at a time through
 * ChangeScreen. It exposes itself through the static Instance set in Awake. Start chooses the
 * first screen, which is the challenge result when a challenge id is set and home otherwise, and
 * shows the power-up inventory on first run. The class also starts game loading through
 * RootGameController, loads scenes asynchronously on request and handles the inventory and
 * reward-ad popups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{

    public enum _MENU_STATE
    {
        HOME=0, QC_SELECT, TOURNAMENT_SELECT, TOURNAMENT_STATUS, CHALLENGE_END
    }

    private static MenuController _instance;

    private _MENU_STATE CurrentMenu;

    public ManagerScreenHome HomeScreen;
    public ManagerScreenQcSelect QuickChallenge;
    public ManagerScreenTSelect TournamentSelect;
    public ManagerScreenTDetails TournamentDetail;
    public ManagerScreenChallengeEnd ChallengeResult;

    public LoadingScreen LoadingTimeInfo;
    public IAPResult PurchaseResult;
    public PopupTransform PW_Inventory;
    public RewardAdPopUp RewardAdPop;
    public Image RewardResultIcon;

    private GameObject currentScreen;
    public GoogleAdIntegration Ads;

    public static MenuController Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        // Instance stays null until this Awake runs, and a second MenuController would replace it.
        _instance = this;
        // Only touched here so these singletons are created as the menu loads.
        RootGameController.GetController();
        IAPHelper.GetInstance();
        PowerUpData.GetInstance();
    }

    // Use this for initialization
    void Start()
    {
        SoundHelper.GetInstance().PlayLoopSound(SoundHelper.SOUND_FILE_ID.BG_MUSIC_MENU, false);

        QuickChallenge.gameObject.SetActive(false);
        TournamentSelect.gameObject.SetActive(false);
        TournamentDetail.gameObject.SetActive(false);

        // The flag is saved at once, so the inventory intro appears only on the first launch that
        // reaches here.
        if (PlayerPrefs.GetInt("first_power_up_intro", 0) == 0)
        {
            PlayerPrefs.SetInt("first_power_up_intro", 1);
            PlayerPrefs.Save();
            PW_Inventory.gameObject.SetActive(true);
        }
        else
        {
            PW_Inventory.gameObject.SetActive(false);
        }

        // A non-zero challenge id sends the player to the result screen instead of home. Start
        // must set currentScreen because ChangeScreen deactivates it first.
        if (ChallengeManager.GetInstance().CurrentChallenge.challengeID != 0)
        {
            CurrentMenu = _MENU_STATE.CHALLENGE_END;
            currentScreen = ChallengeResult.gameObject;
            HomeScreen.gameObject.SetActive(false);
            ChallengeResult.gameObject.SetActive(true);
        }
        else
        {
            CurrentMenu = _MENU_STATE.HOME;
            currentScreen = HomeScreen.gameObject;
            HomeScreen.gameObject.SetActive(true);
            ChallengeResult.gameObject.SetActive(false);
        }

    }

  

    /// <summary>
    /// Hides the current screen before picking the next one. An unhandled state (CHALLENGE_END)
    /// reactivates the current screen. The banner shows only on home.
    /// </summary>
    public void ChangeScreen(_MENU_STATE next)
    {
        currentScreen.SetActive(false);

        switch (next)
        {

            case _MENU_STATE.HOME:
                currentScreen = HomeScreen.gameObject;
                Ads.showAdmobBanner();
                break;
            case _MENU_STATE.QC_SELECT:
                currentScreen = QuickChallenge.gameObject;
                Ads.hideAdmobBanner();
                break;
            case _MENU_STATE.TOURNAMENT_SELECT:
                Ads.hideAdmobBanner();
                currentScreen = TournamentSelect.gameObject;
                break;
            case _MENU_STATE.TOURNAMENT_STATUS:
                currentScreen = TournamentDetail.gameObject;
                Ads.hideAdmobBanner();
                // The status screen's data is refreshed before it becomes active: the points table
                // for the user's team, then the next challenge, then the finals.
                TournamentDetail.PointTable.SetPointTable(IPLTournament.GetInstance().UserTeam);
                TournamentDetail.SetNextChallenge();
                TournamentDetail.KnockOutTable.SetFinalsData();
                break;
        }

        currentScreen.SetActive(true);
        CurrentMenu = next;
    }


    internal void InitiateLoadingGame()
    {
        LoadingTimeInfo.gameObject.SetActive(true);
        // Control passes to RootGameController, and the loading panel stays visible in the
        // meantime.
        RootGameController.GetController().ChangeState(RootGameController._GAME_STATE.INGAME);

    }

    internal void StartIngameLoad(string sceneName)
    {
        StartCoroutine(StartAsyncLoad(sceneName));
    }


    IEnumerator StartAsyncLoad(string sceneName)
    {
        // Waits 0.1 seconds before starting the scene load, then checks at each frame-length
        // interval until the load has finished.
        yield return new WaitForSeconds(0.1f);

        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);

        while (!async.isDone)
        {
            yield return new WaitForSeconds(Time.deltaTime);
        }

        yield return null;
    }

    

    #region Store Integration Process

    public void OpenStoreScreen()
    {
        // The inventory popup closes only if it is open, and nothing else happens here.
        if (PW_Inventory.gameObject.activeInHierarchy)
            PW_Inventory.OnClosePopUp();
    }


    public void OpenInventory()
    {
        PW_Inventory.gameObject.SetActive(true);
    }


    public void OpenRewardAdPopUp()
    {
        RewardAdPop.gameObject.SetActive(true);
    }


    internal void RewardPowerUpReceived(bool pwUp)
    {
        // When true, one unit of the power-up from GetRewardPowerUp is granted and its icon is
        // shown in the panel two levels above RewardResultIcon. When false, the reward goes to the
        // challenge result screen's retry handling.
        if (pwUp)
        {
            RewardAdPop.gameObject.SetActive(false);
            // The popup is hidden, but its opening button is shown again.
            RewardAdPop.BtnShowPop.SetActive(true);
            var pw = PowerUpData.GetInstance().GetRewardPowerUp();
            PowerUpData.GetInstance().IncreasedPowerUp(pw, 1);
            RewardResultIcon.sprite = PowerUpData.GetInstance().GetIconSprite(pw);
            RewardResultIcon.transform.parent.parent.gameObject.SetActive(true);
        }
        else
        {
            ChallengeResult.OnRetryRewardReceived();
        }

    }

    #endregion
}
