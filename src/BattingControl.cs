/*
 * Holds the player's chosen shot type for the batting controls and passes swipe angles on to the
 * batsman. The shot button cycles LOFTED, DEFENSIVE, GROUNDED and back to LOFTED. PlayShot hands
 * the current type and the angle to BatsmanManager.PlayShotAnim. Awake starts on LOFTED with the
 * button hidden, and Reset shows the button and resets the RBTW and movement controls.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattingControl : MonoBehaviour
{
    public enum SHOT_TYPE
    {
        LOFTED,
        GROUNDED,
        DEFENSIVE,
    }
    private SHOT_TYPE curShotType;
    
    public Button ShotTypeButton;
    public Sprite LoftSprite;
    public Sprite GroundSprite;
    public Sprite DefenseSprite;
    public SwipeControl SwipwBatting;
    public MovementControl MoveBatsman;
    public RBTWControl Rbtw;

    public SHOT_TYPE ShotTypeSelection {
        get
        {
            return curShotType;
        }
    }

	// Use this for initialization
	void Awake ()
    {
        curShotType = SHOT_TYPE.LOFTED;
        SwipwBatting.Reset();
        ShotTypeButton.gameObject.SetActive(false);
    }

    private void Start()
    {
        Rbtw.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each press moves to the next type and shows that type's sprite; for example, from LOFTED the
    /// button switches to DefenseSprite and DEFENSIVE.
    /// </summary>
    public void SetShotButtonStateSwitch()
    {
        if(curShotType == SHOT_TYPE.GROUNDED)
        {
            ShotTypeButton.gameObject.GetComponent<Image>().sprite = LoftSprite;
            curShotType = SHOT_TYPE.LOFTED;
        }else if(curShotType == SHOT_TYPE.DEFENSIVE)
        {
            ShotTypeButton.gameObject.GetComponent<Image>().sprite = GroundSprite;
            curShotType = SHOT_TYPE.GROUNDED;
        }else if(curShotType == SHOT_TYPE.LOFTED)
        {
            ShotTypeButton.gameObject.GetComponent<Image>().sprite = DefenseSprite;
            curShotType = SHOT_TYPE.DEFENSIVE;
        }
    }

    public void SetUIControlState(bool visible)
    {
        ShotTypeButton.gameObject.SetActive(visible);
    }

    internal void PlayShot(float degree)
    {
        GamePlayController.GetInstance().Batsman.PlayShotAnim(curShotType, degree);
    }

    internal void Reset()
    {
        SetUIControlState(true);
        Rbtw.Reset();
        MoveBatsman.Reset();
    }
}
