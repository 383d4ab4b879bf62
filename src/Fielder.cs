/*
 * Moves one fielder across a 2D ground and switches its sprite animation between idle, running,
 * picking up, throwing and catching. Each movement picks one of sixteen direction sectors, and
 * mirrors the sprite through a negative x scale for the sectors in the other half. FielderManager
 * starts a run by passing a per-step velocity and a target point. FixedUpdate then moves the
 * fielder, rescales it by depth, updates its minimap marker and, on arrival, switches to picking
 * up or catching. Animation callbacks chain pick-up into throw, report a catch when the catch
 * cycle ends, and release the ball at a frame keyed "ReleaseBall".
 */
using UnityEngine;


public class Fielder : MonoBehaviour, AnimEventListener
{
    /// <summary>
    /// Index used for this fielder's minimap marker; it stays -1 from Awake until Init assigns the
    /// position in FielderManager.AllFielders.
    /// </summary>
    private int fielderId;

    public FielderActionAnim RunAction;
    public FielderActionAnim CatchAction;
    public FielderActionAnim PickUpAction;
    public FielderActionAnim ThrowAction;

    /// <summary>
    /// Indexed by (int)_DIRECTION_ID, as is each action's AnimationList, so each needs one entry
    /// per direction in enum order; Awake reads element 0, so it must not be empty.
    /// </summary>
    public AnimationManager[] IdleAnimations;
    /// <summary>
    /// Only this animation's transform is drawn, so its position and scale are copied from this
    /// object after every move or state change.
    /// </summary>
    private AnimationManager curAnimation;
    private FieldingAttribute._FIELDER_ANIM_TYPE curAnimState;
    private FieldingAttribute._DIRECTION_ID curDirection;

    /// <summary>
    /// Remembers the last computed mirroring so that a state change with no movement (pos equal to
    /// endPoint) keeps facing the same way.
    /// </summary>
    private bool isAnimFlipped;
    /// <summary>
    /// Displacement added once per FixedUpdate while running, not units per second.
    /// </summary>
    private Vector2 speed;
    /// <summary>
    /// Destination of the current run; it is updated only when a RUNNING state is set with a
    /// nonzero distance.
    /// </summary>
    private Vector3 targetRun;

    public int FielderIndex { get { return fielderId; } }

    void Awake()
    {
        curAnimation = IdleAnimations[0];
        speed = Vector2.zero;
        isAnimFlipped = false;
        fielderId = -1; 

    }
    void Start()
    {
        foreach (AnimationManager t in IdleAnimations)
        {
            // Action animations are initialised in Init without this fielder and receive it later
            // through SetListener when played; idle animations get no SetListener call.
            t.Init (TeamData.BowlingTeamColor, TeamData.BowlingTeamMaterial, this);
        }

        curAnimation.Reset();
        curAnimation.PlayAnim(false);
        
    }

    /// <summary>
    /// Called by FielderManager.Start with this fielder's index in AllFielders.
    /// </summary>
    internal void Init (int id)
    {
        fielderId = id;

        RunAction.InitAnims(TeamData.BowlingTeamMaterial);
        CatchAction.InitAnims(TeamData.BowlingTeamMaterial);
        PickUpAction.InitAnims(TeamData.BowlingTeamMaterial);
        ThrowAction.InitAnims(TeamData.BowlingTeamMaterial);

    }

    void FixedUpdate()
    {
        // While paused, neither movement nor the arrival and boundary checks run.
        if (GamePlayController.GetInstance().GamePaused)
        {
            return;
        }
        // Only running fielders move; the other states stay still until an animation callback
        // moves them on.
        if (curAnimState == FieldingAttribute._FIELDER_ANIM_TYPE.RUNNING)
        {
            transform.localPosition += new Vector3(speed.x, speed.y, 0);
            Vector3 scale = Vector3.one;
            // Size shrinks linearly with y, by ScaleFactor100p per 100 units; for example, y = 50
            // with a factor of 0.2 gives 1 - 0.5 * 0.2 = 0.9.
            scale.x = 1 - (transform.localPosition.y / 100f) * GamePlayController.GetInstance().ScaleFactor100p;
            scale.y = 1 - (transform.localPosition.y / 100f) * GamePlayController.GetInstance().ScaleFactor100p;

            if (isAnimFlipped)
            {
                scale.x *= -1;
            }
            // The animation object is moved to follow this transform, because it is the animation
            // object that is seen.
            curAnimation.transform.localPosition = transform.localPosition;
                
            curAnimation.transform.localScale = scale;
            GamePlayController.GetInstance().HudElements.MiniGroundManager.SetHUDFielderPosition(fielderId, (Vector2)curAnimation.transform.localPosition);
            
            //distance check first
            if (Vector3.Distance(transform.localPosition, targetRun) < Mathf.Sqrt(speed.x * speed.x + speed.y * speed.y) && GamePlayController.GetInstance().Fielders.ShouldField)
            { 
                // Arrival means the remaining distance is below one step's length, e.g. speed (3,
                // 4) gives a 5-unit threshold. It also needs ShouldField, which FielderManager
                // sets only when this run can reach the ball in time.
                GamePlayController.GetInstance().Ball.SetBallFielded();
                // A ball that has already bounced is picked up, and that chains into a throw.
                // Otherwise the fielder catches it, facing (0, StrikerWicketPos).
                if (GamePlayController.GetInstance().Ball.BallDroppedOnce)
                {
                    SetFielderStateAnim(FieldingAttribute._FIELDER_ANIM_TYPE.PICKING_UP, transform.localPosition, transform.localPosition, Vector2.zero);

                }
                else
                {
                    SetFielderStateAnim(FieldingAttribute._FIELDER_ANIM_TYPE.CATCHING, transform.localPosition, new Vector2(0, GamePlayController.GetInstance().StrikerWicketPos), Vector2.zero);
                }
            }
            else if (GamePlayController.GetInstance().CheckPositionOutOfBoundary(transform.localPosition))
            {
                // Stepping outside the boundary undoes the last step and goes idle in place;
                // endPoint equals pos, so the previous facing is kept.
                transform.localPosition -= new Vector3(speed.x, speed.y, 0);
                curAnimation.transform.localPosition = transform.localPosition;
                SetFielderStateAnim(FieldingAttribute._FIELDER_ANIM_TYPE.IDLE, transform.localPosition, transform.localPosition, Vector3.zero);
            }

        }

    }
    /// <summary>
    /// Assigns state, velocity and position first, so FixedUpdate and the scale at the end both see
    /// the new values. The facing comes from the angle between pos and endPoint.
    /// </summary>
    internal void SetFielderStateAnim(FieldingAttribute._FIELDER_ANIM_TYPE state, Vector2 pos, Vector2 endPoint, Vector2 spd)
    {
        speed = spd;
        curAnimState = state;
        this.transform.localPosition = pos;

        bool isFlippedAnim = false;
        FieldingAttribute._DIRECTION_ID tempId;

        //get direction
        if (Vector2.Distance(pos, endPoint) > 0) { 
            // Skipped when pos equals endPoint, which would give no usable angle; the else branch
            // reuses the stored direction.
            if (state == FieldingAttribute._FIELDER_ANIM_TYPE.RUNNING)
            {
                targetRun = endPoint;
            }
            //direction check
            float angleDeg = Mathf.Atan2(endPoint.y - pos.y, endPoint.x - pos.x) * 180 / Mathf.PI;
            

            // Left
            if (checkDirectionInRange(angleDeg, 0f, 11.25f))
            {
                
                // Atan2 gives degrees in (-180, 180], and checkDirectionInRange wraps negatives
                // into [0, 360). Each sector is 22.5 degrees wide, centred on a multiple of 22.5.
                // For example, 30 degrees falls in [11.25, 33.75) and gives SLIGHT_LEFT_UP.
                tempId = FieldingAttribute._DIRECTION_ID.LEFT;
            }

            // Slight Left Up
            else if (checkDirectionInRange(angleDeg, 360f / 16, 11.25f))
            {
                tempId = FieldingAttribute._DIRECTION_ID.SLIGHT_LEFT_UP;
            }

            // Left Up
            else if (checkDirectionInRange(angleDeg, 2 * (360f / 16), 11.25f))
            {                
                tempId = FieldingAttribute._DIRECTION_ID.LEFT_UP;
            }

            // Slight Back
            else if (checkDirectionInRange(angleDeg, 3 * (360f / 16), 11.25f))
            {
                tempId = FieldingAttribute._DIRECTION_ID.SLIGHT_BACK;
            }

            // Back
            else if (checkDirectionInRange(angleDeg, 4 * (360f / 16), 11.25f))
            {
                tempId = FieldingAttribute._DIRECTION_ID.BACK;
            }

            // Slight Back
            else if (checkDirectionInRange(angleDeg, 5 * (360f / 16), 11.25f))
            {
                tempId = FieldingAttribute._DIRECTION_ID.SLIGHT_BACK;
                // Sectors 5 to 11 (angles 101.25 up to 258.75) reuse the direction mirrored across
                // the y axis, e.g. 112.5 pairs with 67.5, and set the flip.
                isFlippedAnim = true;
            }

            // Left Up
            else if (checkDirectionInRange(angleDeg, 6 * (360f / 16), 11.25f))
            {                
                tempId = FieldingAttribute._DIRECTION_ID.LEFT_UP;
                isFlippedAnim = true;
            }

            // Slight Left Up
            else if (checkDirectionInRange(angleDeg, 7 * (360f / 16), 11.25f))
            {
                tempId = FieldingAttribute._DIRECTION_ID.SLIGHT_LEFT_UP;
                isFlippedAnim = true;
            }

            // Left 
            else if (checkDirectionInRange(angleDeg, 8 * (360f / 16), 11.25f))
            {
                tempId = FieldingAttribute._DIRECTION_ID.LEFT;
                isFlippedAnim = true;
            }

            // Slight Left Down
            else if (checkDirectionInRange(angleDeg, 9 * (360f / 16), 11.25f))
            {
                tempId = FieldingAttribute._DIRECTION_ID.SLIGHT_LEFT_DOWN;
                isFlippedAnim = true;
            }

            // Left Down
            else if (checkDirectionInRange(angleDeg, 10 * (360f / 16), 11.25f))
            {            
                tempId = FieldingAttribute._DIRECTION_ID.LEFT_DOWN;
                isFlippedAnim = true;
            }

            // Slight Front
            else if (checkDirectionInRange(angleDeg, 11f * (360f / 16), 11.25f))
            {
                tempId = FieldingAttribute._DIRECTION_ID.SLIGHT_FRONT; 
                isFlippedAnim = true;
            }

            // Front            
            else if (checkDirectionInRange(angleDeg, 12f * (360f / 16), 11.25f))
            {
                // 270 degrees and the sectors after it are drawn unflipped again.
                tempId = FieldingAttribute._DIRECTION_ID.FRONT;
            }

            // Slight Front
            else if (checkDirectionInRange(angleDeg, 13f * (360f / 16), 11.25f))
            {
                tempId = FieldingAttribute._DIRECTION_ID.SLIGHT_FRONT;
            }


            // Left Down
            else if (checkDirectionInRange(angleDeg, 14f * (360f / 16), 11.25f))
            {
                tempId = FieldingAttribute._DIRECTION_ID.LEFT_DOWN;
            }

            // Slight Left Down
            else if (checkDirectionInRange(angleDeg, 15f * (360f / 16), 11.25f))
            {
                tempId = FieldingAttribute._DIRECTION_ID.SLIGHT_LEFT_DOWN;
            }
            else
            {
                // Reached for [348.75, 360), the wrapped-around half of the zero-degree sector, so
                // it gets the same LEFT as that sector.
                tempId = FieldingAttribute._DIRECTION_ID.LEFT;
            }
            // Stored only when a new angle was computed, so a zero-length call can fall back on
            // these values.
            isAnimFlipped = isFlippedAnim;
            curDirection = tempId;
        }
        else
        {
            tempId = curDirection;
            isFlippedAnim = isAnimFlipped;
        }
        // The outgoing animation is reset before curAnimation is replaced, so it is left in its
        // reset state rather than mid-cycle.
        curAnimation.Reset();       
        switch (curAnimState)
        {
            case FieldingAttribute._FIELDER_ANIM_TYPE.IDLE:
                
                curAnimation = IdleAnimations[(int)tempId];
                curAnimation.transform.localPosition = this.transform.localPosition;
                curAnimation.PlayAnim(false);                
                break;
            case FieldingAttribute._FIELDER_ANIM_TYPE.RUNNING:

                // Running plays with true and every other state with false; OnAnimCycleEnd acts
                // only on pick-up and catch names.
                curAnimation = RunAction.AnimationList[(int)tempId];
                curAnimation.SetListener(this);
                curAnimation.transform.localPosition = this.transform.localPosition;
                curAnimation.PlayAnim(true);
                break;
            case FieldingAttribute._FIELDER_ANIM_TYPE.PICKING_UP:
                curAnimation = PickUpAction.AnimationList[(int)tempId];
                curAnimation.SetListener(this);
                curAnimation.transform.localPosition = this.transform.localPosition;
                curAnimation.PlayAnim(false);
                break;
            case FieldingAttribute._FIELDER_ANIM_TYPE.THROWING:
                curAnimation = ThrowAction.AnimationList[(int)tempId];
                
                curAnimation.SetListener(this);
                curAnimation.transform.localPosition = this.transform.localPosition;
                curAnimation.PlayAnim(false);
                break;
            case FieldingAttribute._FIELDER_ANIM_TYPE.CATCHING:
                GamePlayController.GetInstance().BattingUI.Rbtw.StopRBTW ();
                curAnimation = CatchAction.AnimationList[(int)tempId];
                curAnimation.SetListener(this);
                curAnimation.transform.localPosition = this.transform.localPosition;
                curAnimation.PlayAnim(false);
                break;
            default:
                
                break;
        }
        // Uses the same depth formula as FixedUpdate; pos was just assigned to the transform, so
        // the size does not jump on a state change.
        Vector3 scaleXY = Vector3.one;
        scaleXY.x = 1 - (pos.y / 100f) * GamePlayController.GetInstance().ScaleFactor100p;
        scaleXY.y = 1 - (pos.y / 100f) * GamePlayController.GetInstance().ScaleFactor100p;
        
        if (isFlippedAnim) {
            scaleXY.x *= -1;
        }
        curAnimation.transform.localScale = scaleXY;

    }

    /// <summary>
    /// Interval is half-open, [base - range, base + range), so a boundary angle such as exactly
    /// 11.25 matches only the later sector.
    /// </summary>
    private bool checkDirectionInRange(float targetAngle, float baseAngle, float range)
    {
        if(targetAngle < 0)
        {
            targetAngle += 360f;
        }

        return ((targetAngle >= (baseAngle - range ) && targetAngle < (baseAngle + range)));
    }
    
    /// <summary>
    /// Puts the fielder idle at pos, facing the striker's wicket; if pos is that point, the
    /// previous facing is kept.
    /// </summary>
    internal void Reset(Vector3 pos)
    {
        SetFielderStateAnim(FieldingAttribute._FIELDER_ANIM_TYPE.IDLE, pos, new Vector2(0, GamePlayController.GetInstance().StrikerWicketPos), Vector2.zero);

    }

    /// <summary>
    /// Animation type is recognised by a substring of the animation object's name, so renaming
    /// those objects changes which branch runs; any other name is ignored.
    /// </summary>
    public void OnAnimCycleEnd(AnimationManager anim)
    {
        //picking up to throwing
        if (anim.gameObject.name.Contains("_P_"))
        {
            SetFielderStateAnim(FieldingAttribute._FIELDER_ANIM_TYPE.THROWING, transform.localPosition, new Vector2(0, GamePlayController.GetInstance().StrikerWicketPos), Vector2.zero);
        }
        //catch 
        else if (anim.gameObject.name.Contains("_C_"))
        {
            GamePlayController.GetInstance().HudElements.ShowBallResult(-1, GamePlayController._OUT_TYPE.CAUGHT, 0);
            GamePlayController.GetInstance().Ball.ResetBall();
        }
    }
    /// <summary>
    /// Fires at a keyed frame, not at cycle end, so the ball leaves partway through the throw from
    /// the fielder's current position.
    /// </summary>
    public void OnFrameEventTrigger(AnimationManager anim, FrameManager frame)
    {
        if (frame.EventKey.Equals("ReleaseBall"))
        {
            GamePlayController.GetInstance().Ball.SetBallReturnToKeeper(transform.localPosition, 170, false);
        }
        
    }
    
}
