/*
 * Owns all fielders, places them in one of six preset field sets chosen by ball count, and picks
 * which fielder runs for each delivery. SelectProperFielder walks the ball's simulated positions
 * in list order. For each point it finds the nearest fielder and takes the first point that
 * fielder can reach no later than the ball. That sets ShouldField, so the fielder fields on
 * arrival. Reset clears the flag before the next ball and repositions everyone.
 */
using UnityEngine;
using System.Collections.Generic;


public class FielderManager : MonoBehaviour
{
    public float scaleFactor100p;
    public float scaleRefY;
    /// <summary>
    /// Distance per physics step: reaching a point d away takes d / FielderRunSpeed steps.
    /// </summary>
    public float FielderRunSpeed = 5;
    /// <summary>
    /// Position in this array is each fielder's id and its index into every FieldSet array, so each
    /// set needs at least this many entries.
    /// </summary>
    public Fielder[] AllFielders;
    private FieldingAttribute FieldData;
    
    private bool fieldBall;
    /// <summary>
    /// Reused by Reset, so every ball of an over keeps the same set.
    /// </summary>
    private int currentFieldSet;

    public bool ShouldField { get { return fieldBall; } }
    // Use this for initialization
    void Start()
    {
        fieldBall = false;
        // FieldingAttribute must sit on the same GameObject.
        FieldData = transform.GetComponent<FieldingAttribute>();

        int ballCount = ChallengeManager.GetInstance().CurrentChallenge.currentBall;

        int tempId = 0;
        foreach(Fielder fld in AllFielders)
        {
            fld.Init (tempId);
            // Minimap markers start from FieldSet1; SelectFieldSetAI, called right after, moves
            // the fielders and markers to the chosen set.
            GamePlayController.GetInstance().HudElements.MiniGroundManager.SetHUDFielderPosition(tempId, FieldData.AllFieldPostions[(int)FieldData.FieldSet1[tempId]]);
            tempId++;
        }

        SelectFieldSetAI (ballCount);
    }

    /// <summary>
    /// Random.Range with ints excludes its maximum. Below 36 balls this picks set 0 or 1, below 60
    /// it picks 4 or 5, below 90 it picks 2 or 3, and after that 4 or 5 again. For example, ball 40
    /// gives FieldSet5 or FieldSet6.
    /// </summary>
    internal void SelectFieldSetAI(int ballCount)
    {
        if(ballCount < 36)
        {
            SetFieldPosition(Random.Range (0,2));
        }else if(ballCount < 60)
        {
            SetFieldPosition(Random.Range(4, 6));
        }else if(ballCount < 90)
        {
            SetFieldPosition (Random.Range (2,4));
        }else
        {
            SetFieldPosition(Random.Range(4, 6));
        }
    }
    /// <summary>
    /// Indices 0 to 4 select FieldSet1 to FieldSet5; any other value, negatives included, uses
    /// FieldSet6. Each fielder is reset to idle facing the wicket, and its marker is moved.
    /// </summary>
    internal void SetFieldPosition(int index)
    {
        
        currentFieldSet = index;
        if (index == 0)
        {
            int t1 = 0;
            foreach (Fielder fl in AllFielders)
            {
                fl.Reset(FieldData.AllFieldPostions[(int)FieldData.FieldSet1[t1]]);
                GamePlayController.GetInstance().HudElements.MiniGroundManager.SetHUDFielderPosition(t1, FieldData.AllFieldPostions[(int)FieldData.FieldSet1[t1]]);
                t1++;
            }
        }
        else if (index == 1)
        {
            int t1 = 0;
            foreach (Fielder fl in AllFielders)
            {
                fl.Reset(FieldData.AllFieldPostions[(int)FieldData.FieldSet2[t1]]);
                GamePlayController.GetInstance().HudElements.MiniGroundManager.SetHUDFielderPosition(t1, FieldData.AllFieldPostions[(int)FieldData.FieldSet2[t1]]);
                t1++;
            }
        }
        else if (index == 2)
        {
            int t1 = 0;
            foreach (Fielder fl in AllFielders)
            {
                fl.Reset(FieldData.AllFieldPostions[(int)FieldData.FieldSet3[t1]]);
                GamePlayController.GetInstance().HudElements.MiniGroundManager.SetHUDFielderPosition(t1, FieldData.AllFieldPostions[(int)FieldData.FieldSet3[t1]]);
                t1++;
            }
        }
        else if (index == 3)
        {
            int t1 = 0;
            foreach (Fielder fl in AllFielders)
            {
                fl.Reset(FieldData.AllFieldPostions[(int)FieldData.FieldSet4[t1]]);
                GamePlayController.GetInstance().HudElements.MiniGroundManager.SetHUDFielderPosition(t1, FieldData.AllFieldPostions[(int)FieldData.FieldSet4[t1]]);
                t1++;
            }
        }
        else if (index == 4)
        {
            int t1 = 0;
            foreach (Fielder fl in AllFielders)
            {
                fl.Reset(FieldData.AllFieldPostions[(int)FieldData.FieldSet5[t1]]);
                GamePlayController.GetInstance().HudElements.MiniGroundManager.SetHUDFielderPosition(t1, FieldData.AllFieldPostions[(int)FieldData.FieldSet5[t1]]);
                t1++;
            }
        }
        else
        {
            int t1 = 0;
            foreach (Fielder fl in AllFielders)
            {
                fl.Reset(FieldData.AllFieldPostions[(int)FieldData.FieldSet6[t1]]);
                GamePlayController.GetInstance().HudElements.MiniGroundManager.SetHUDFielderPosition(t1, FieldData.AllFieldPostions[(int)FieldData.FieldSet6[t1]]);
                t1++;
            }
        }
    }

    public void SelectProperFielder()
    {
        List<BallDynamics._BallPositionData> allPositions = GamePlayController.GetInstance().Ball.SimulatedFieldPositions;
        int properId = -1;
        float minDist = 0;
        BallDynamics._BallPositionData targetPoint = new BallDynamics._BallPositionData();

        if (allPositions != null && allPositions.Count > 0)
        {
            // Default target if no point qualifies; it is replaced in both branches before use.
            targetPoint = allPositions[0];

            foreach (BallDynamics._BallPositionData t in allPositions)
            {
                int tempId = 0;
                // Needs at least one fielder; ties keep the lower index.
                minDist = Vector2.Distance(AllFielders[tempId].transform.localPosition, t.Position);
                for (int i = 1; i < AllFielders.Length; i++)
                {
                    float tmpDist = Vector2.Distance(AllFielders[i].transform.localPosition, t.Position);
                    if (tmpDist < minDist)
                    {
                        minDist = tmpDist;
                        tempId = i;
                    }
                }
                // Converts steps to seconds, e.g. 100 units at speed 5 is 20 steps, or 0.4 s with
                // a 0.02 s physics step.
                float reqTime = (minDist / FielderRunSpeed) * Time.fixedDeltaTime;
                // First qualifying point in list order wins, even if a later point would need a
                // shorter run.
                if (t.ETA >= reqTime)
                {
                    properId = tempId;
                    targetPoint = t;
                    break;
                }
            }
        }

        if (properId != -1)
        {
            // Per-step speed that arrives exactly at ETA, e.g. 60 units, ETA 1.2 s and a 0.02 s
            // step give 1 unit per step. Since ETA >= reqTime, it never exceeds FielderRunSpeed.
            float speed = minDist / targetPoint.ETA * Time.fixedDeltaTime;
            Vector3 humanPos = AllFielders[properId].transform.localPosition;
            // Radians here, then split into x and y components of the speed.
            float targetAngle = Mathf.Atan2(targetPoint.Position.y - humanPos.y, targetPoint.Position.x - humanPos.x);
            Vector2 speedVector = Vector2.zero;
            speedVector.x = speed * Mathf.Cos(targetAngle);
            speedVector.y = speed * Mathf.Sin(targetAngle);
            // Must be true before the run starts, or the fielder's arrival check will not field
            // the ball.
            fieldBall = true;
            AllFielders[properId].SetFielderStateAnim(FieldingAttribute._FIELDER_ANIM_TYPE.RUNNING, humanPos, targetPoint.Position, speedVector);

        }
        else
        {
            //ball is out so doesnt matter much
            //still find a proper guy
            if (allPositions != null && allPositions.Count > 0)
            {
                // With a null or empty list, nobody moves.
                int tempId = 0;
                // Takes the nearest fielder to the last simulated point and sends it there.
                targetPoint = allPositions[allPositions.Count - 1];
                minDist = Vector2.Distance(AllFielders[tempId].transform.localPosition, allPositions[allPositions.Count-1].Position);
                for (int i = 1; i < AllFielders.Length; i++)
                {
                    float tmpDist = Vector2.Distance(AllFielders[i].transform.localPosition, allPositions[allPositions.Count - 1].Position);
                    if (tmpDist < minDist)
                    {
                        minDist = tmpDist;
                        tempId = i;
                    }
                }
                // ShouldField stays false, so on arrival this fielder does not field and keeps
                // moving at the same velocity unless the boundary check stops it.
                properId = tempId;
                float speed = minDist / targetPoint.ETA * Time.fixedDeltaTime;
                Vector3 humanPos = AllFielders[properId].transform.localPosition;
                float targetAngle = Mathf.Atan2(targetPoint.Position.y - humanPos.y, targetPoint.Position.x - humanPos.x);
                Vector2 speedVector = Vector2.zero;
                speedVector.x = speed * Mathf.Cos(targetAngle);
                speedVector.y = speed * Mathf.Sin(targetAngle);
                AllFielders[properId].SetFielderStateAnim(FieldingAttribute._FIELDER_ANIM_TYPE.RUNNING, humanPos, targetPoint.Position, speedVector);

            }
        }
    }
    internal void Reset ()
    {
        fieldBall = false;
        int ballCount = ChallengeManager.GetInstance().CurrentChallenge.currentBall;
        // A new set is chosen whenever the ball count is a multiple of 6, e.g. 12, while ball 13
        // keeps the current set.
        if (ballCount % 6 == 0)
        {
            SelectFieldSetAI(ballCount);
        }
        else
        {
            SetFieldPosition(currentFieldSet);
        }
    }
}
