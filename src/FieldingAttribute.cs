/*
 * Holds the fielding setup configured in the Inspector: coordinates for each named field position,
 * six field sets listing one position per fielder, and the animation state and direction enums
 * used by Fielder and FielderManager.
 */
using UnityEngine;

public class FieldingAttribute : MonoBehaviour
{
    /// <summary>
    /// A member's int value indexes AllFieldPostions, and the FieldSet arrays store these values as
    /// ints, so inserting or reordering members shifts every later mapping.
    /// </summary>
    public enum _FIELD_POSITION_ID
    {
        //1
        SLIP_1,
        SLIP_2,
        SLIP_3,

        SLIP_SHORT,
        SLIP_LEG,
        SHORT_LEG,

        SILLY_POINT,
        SILLY_MID_OFF,
        SILLY_MID_ON,

        //2 
        GULLY,
        GULLY_LEG,


        //3
        DEEP_SLIP,

        SHORT_FINE_LEG,
        BW_SQUARE_LEG,
        SQUARE_LEG,
        SHORT_SQUARE_LEG,

        MID_WICKET,
        SHORT_MID_WICKET,
        EXTRA_MID_WICKET,
        MID_ON,
        MID_OFF,

        EXTRA_COVER,
        SHORT_EXTRA_COVER,
        COVER,
        SHORT_COVER,
        POINT,
        BW_POINT,

        //4
        SHORT_THIRD_MAN,
        LONG_ON,
        LONG_OFF,
        DEEP_EXTRA_COVER,
        DEEP_COVER,
        DEEP_POINT,
        DEEP_BW_PONT,


        //5
        THIRD_MAN,
        EXTRA_FINE_LEG,
        DEEP_FINE_LEG,
        LONG_LEG,
        DEEP_SQUARE_LEG,
        DEEP_MID_WICKET,
        EXTRA_DEEP_MID_WICKET

    };

    /// <summary>
    /// One coordinate per _FIELD_POSITION_ID, in enum order.
    /// </summary>
    public Vector2[] AllFieldPostions;
    public Vector2[] CatchAnimOffset;
    public Vector2[] ThrowAnimOffset;

    public enum _FIELDER_ANIM_TYPE { IDLE, RUNNING, PICKING_UP, THROWING, CATCHING };
    /// <summary>
    /// This order also indexes IdleAnimations and each FielderActionAnim.AnimationList.
    /// </summary>
    public enum _DIRECTION_ID { BACK, FRONT, LEFT, LEFT_DOWN, LEFT_UP, SLIGHT_BACK, SLIGHT_FRONT, SLIGHT_LEFT_DOWN, SLIGHT_LEFT_UP };

    /// <summary>
    /// Entry i is where AllFielders[i] stands in this set.
    /// </summary>
    public _FIELD_POSITION_ID[] FieldSet1;
    public _FIELD_POSITION_ID[] FieldSet2;
    public _FIELD_POSITION_ID[] FieldSet3;
    public _FIELD_POSITION_ID[] FieldSet4;
    public _FIELD_POSITION_ID[] FieldSet5;
    public _FIELD_POSITION_ID[] FieldSet6;
}
