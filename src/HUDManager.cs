/*
 * Brings the in-match HUD together: the footer, the mini ground, the per-ball feedback and the
 * power-up buttons. Ball results go through ShowBallResult, which updates the challenge score
 * before refreshing the footer and feedback. The super shot and reverse ball buttons are shown
 * only while the player has stock, and each use goes through PowerUpData.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDManager : MonoBehaviour
{
    public HUDFooter FooterManager;
    public MiniGround MiniGroundManager;
    public BallResult BallCycleFeedBack;

    public MatchPowerUpSelect PowerUpUI;

    public PowerUpSelectElement PwBtn_ReverseBall;
    public PowerUpSelectElement PwBtn_SuperShot;

    public GameObject ReverseBallPopup;

    private void Awake()
    {
        ReverseBallPopup.SetActive(false);
    }

    internal void ShowBallResult(int score, GamePlayController._OUT_TYPE outState, int addedRun = 0, float dist = 0.0f)
    {
        // Handling negative runs
        int runToUpdate = (score < 1) ? 0 : score;

        ChallengeManager.GetInstance().UpdateScore(runToUpdate + addedRun, score == -1);
        FooterManager.UpdateResult();
        BallCycleFeedBack.ShowResult(score, outState, dist);
    }

    internal void ShowPowerUpButtons(bool isFirstBall)
    {
        // Clears any super shot selection left from the previous ball before the buttons are
        // refreshed.
        if(PwBtn_SuperShot.Selected)
        {
            PowerUpUI.HudShowDisableLast();
            PwBtn_SuperShot.ToggleSelecton();
        }

        if(PowerUpData.GetInstance().GetPowerUpCount(PowerUpData.PW_ID.SUPER_SHOT) > 0)
        {
            PwBtn_SuperShot.gameObject.SetActive(true);
        } else
        {
            PwBtn_SuperShot.gameObject.SetActive(false);
        }

        // Reverse ball is hidden on the first ball even when the player has stock.
        if(PowerUpData.GetInstance().GetPowerUpCount(PowerUpData.PW_ID.REVERSE_BALL) > 0
            && !isFirstBall)
        {
            PwBtn_ReverseBall.gameObject.SetActive(true);
        } else
        {
            PwBtn_ReverseBall.gameObject.SetActive(false);
        }

        PwBtn_SuperShot.SetElementData(PowerUpData.GetInstance().GetPowerUpCount(PowerUpData.PW_ID.SUPER_SHOT));
        PwBtn_ReverseBall.SetElementData(PowerUpData.GetInstance().GetPowerUpCount(PowerUpData.PW_ID.REVERSE_BALL));
    }

    public void OnSuperShot()
    {
        PwBtn_SuperShot.ToggleSelecton();

        if (PwBtn_SuperShot.Selected)
        {
            GamePlayController.GetInstance().HudElements.PowerUpUI.EnableHudShow(PowerUpData.PW_ID.SUPER_SHOT);

        }
        else
        {
            GamePlayController.GetInstance().HudElements.PowerUpUI.HudShowDisableLast();
        }
    }

    public void OnReverseBall()
    {
        if(PowerUpData.GetInstance().GetPowerUpCount(PowerUpData.PW_ID.REVERSE_BALL) <= 0)
        {
            return;
        }
        ReverseBallPopup.SetActive(true);
    }

    public void ReverseBallConfirm()
    {
        // Undoes the last ball in the challenge, refreshes the footer, then uses up one reverse
        // and updates the count on the button.
        ChallengeManager.GetInstance().ReverseLastBall();
        FooterManager.UpdateResult();
        PowerUpData.GetInstance().UsedPowerUp(PowerUpData.PW_ID.REVERSE_BALL);
        PwBtn_ReverseBall.SetElementData(PowerUpData.GetInstance().GetPowerUpCount(PowerUpData.PW_ID.REVERSE_BALL));
    }
}
