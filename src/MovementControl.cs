/*
 * Lets the player slide the batsman sideways by dragging. The first drag event stores the touch
 * point, and later events move the indicator and the batsman by the horizontal distance from that
 * point.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovementControl : MonoBehaviour
{
    public Image MoveIndecator;
    private bool started;
    private Vector2 startPos;
    
    internal void Reset()
    {
        // Clearing started makes the next drag record a fresh start point; the indicator and
        // batsman also return to 0.
        started = false;

        Vector3 pos = MoveIndecator.transform.localPosition;
        pos.x = 0;
        MoveIndecator.transform.localPosition = pos;
        GamePlayController.GetInstance().Batsman.MoveBatsman(0);
    }

    public void OnDragBatsman()
    {
        if (!started)
        {
            started = true;
            startPos = Input.GetTouch(0).position;
        }
        else
        {
            // Offsets outside the exclusive range of -130 to 160 are ignored, so the indicator
            // keeps its last accepted value, which MoveOffset returns.
            float dif = Input.GetTouch(0).position.x - startPos.x;


            // for portrait mode
            if (dif > -130f && dif < 160f)
            {
                Vector3 pos = MoveIndecator.transform.localPosition;
                pos.x = dif;
                MoveIndecator.transform.localPosition = pos;
                GamePlayController.GetInstance().Batsman.MoveBatsman(dif);
            }

        }
    }

    public void OnDragEnd()
    {
        started = false;
    }

    internal float MoveOffset()
    {
        return MoveIndecator.transform.localPosition.x;
    }


}
