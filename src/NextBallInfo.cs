/*
 * Shows the upcoming delivery's info before each ball and hides it when the player faces the
 * bowler. Showing it also reveals the movement control and the power-up buttons; facing the bowler
 * unpauses play.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextBallInfo : MonoBehaviour
{
    public Text BowlInfo;
    public Text BowlSide;

    internal void ShowNextBallInfo(string info, string side, bool isFirstBall=false)
    {
        BowlInfo.text = info;
        BowlSide.text = side;
        gameObject.SetActive(true);
        GamePlayController.GetInstance().BattingUI.MoveBatsman.gameObject.SetActive(true);


        GamePlayController.GetInstance().HudElements.ShowPowerUpButtons(isFirstBall);
    }

   
    public void OnFaceBowler()
    {
        gameObject.SetActive(false);
        GamePlayController.GetInstance().SetPauseState(false);
        GamePlayController.GetInstance().BattingUI.MoveBatsman.gameObject.SetActive(false);

        // A selected super shot is consumed once, when the ball is faced, and the button is
        // redrawn with the new count.
        if (GamePlayController.GetInstance().HudElements.PwBtn_SuperShot.Selected)
        {
            PowerUpData.GetInstance().UsedPowerUp(PowerUpData.PW_ID.SUPER_SHOT);
            GamePlayController.GetInstance().HudElements.PwBtn_SuperShot.SetElementData(PowerUpData.GetInstance().GetPowerUpCount(PowerUpData.PW_ID.SUPER_SHOT));
        }

    }
  

}
