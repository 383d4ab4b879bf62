/*
 * Holds one action's direction-indexed animations and colours them for the bowling team.
 */
using UnityEngine;

public class FielderActionAnim : MonoBehaviour
{

    public AnimationManager[] AnimationList;

    internal void InitAnims (Material m)
    {
        foreach (AnimationManager t in AnimationList)
        {
            t.Init(TeamData.BowlingTeamColor, m);
        }
    }
};
