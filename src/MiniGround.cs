/*
 * Maps a fielder's field position onto a minimap by turning each axis into a fraction of a fixed
 * extent.
 */
using UnityEngine;

public class MiniGround : MonoBehaviour
{
    public Transform[] FieldersPoint;
    public Transform BallPoint;
    public Vector2 MiniGroundSize;

    internal void SetHUDFielderPosition(int index, Vector2 actualFielderPosition)
    {
        float actual_X = 4586.400F;
        float actual_Y = 3376.800F;

        // For example, an x of 2293.2 gives 0.5, which places the point at half of
        // MiniGroundSize.x.
        float cur_x = actualFielderPosition.x / actual_X;
        float cur_y = actualFielderPosition.y / actual_Y;

        FieldersPoint[index].localPosition = new Vector3(MiniGroundSize.x * cur_x, MiniGroundSize.y * cur_y);

    }
}
