/*
 * Tracks which power-ups the player picks before a match and shows used ones in HUD slots during
 * play. A click toggles the matching PowerUpSelectElement found under the scroll content, but only
 * when the player owns at least one. Strength, accuracy and timing each come in gold, silver and
 * iron tiers, and picking one tier drops the other two of the same kind. SelectedList holds the
 * current picks: UpdatePowerUpUsed consumes them and fills HUD slots, and CheckActive reports
 * whether a power-up is on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MatchPowerUpSelect : MonoBehaviour
{
    public GameObject PwScrollContent;
    /// <summary>
    /// Slots are filled from the front and all start hidden in Awake.
    /// </summary>
    public Image[] PwHudSlots;
    /// <summary>
    /// Indexed by the PW_ID int value, so the sprite order must follow the enum.
    /// </summary>
    public Sprite[] PW_Icons;
    
    private PowerUpSelectElement[] PwElementList;
    private List<PowerUpData.PW_ID> SelectedList;

    private bool isSuperShot;


    void Awake()
    {
        // Passing true also collects inactive children, so elements in hidden parts of the list
        // are found.
        PwElementList = PwScrollContent.GetComponentsInChildren<PowerUpSelectElement>(true);
        SelectedList = new List<PowerUpData.PW_ID>();

        foreach (var item in PwHudSlots)
        {
            item.gameObject.SetActive(false);
        }
    }
  


    public void OnPowerUpClick(int id)
    {
        // The method returns before any toggling when the count is zero or less, so such a
        // power-up cannot be clicked on or off.
        if (PowerUpData.GetInstance().GetPowerUpCount((PowerUpData.PW_ID)id) <= 0)
            return;

        foreach (var item in PwElementList)
        {
            if (id == (int)item.PowerUpID)
            {
                // The element flips its own state first, and Selected then shows which way the
                // click went.
                item.ToggleSelecton();
                if (item.Selected)
                {
                    // Conflicting tiers are cleared before the new pick is added, so at most one
                    // tier per kind stays in SelectedList.
                    CheckGroupSelection((PowerUpData.PW_ID)id);
                    SelectedList.Add(item.PowerUpID);
                }
                else
                {
                    SelectedList.Remove(item.PowerUpID);
                }
                return;
            }
        }
    }

    /// <summary>
    /// For example, selecting SILVER_TIMING while GOLD_TIMING and IRON_TIMING are picked removes
    /// both from SelectedList and flips their elements off. Ids outside the three tiered kinds,
    /// such as SUPER_SHOT, fall through with no change.
    /// </summary>
    private void CheckGroupSelection(PowerUpData.PW_ID pwid)
    {
        switch (pwid)
        {
            case PowerUpData.PW_ID.GOLD_STRENGTH:
                if (SelectedList.Contains(PowerUpData.PW_ID.SILVER_STRENGTH))
                {
                    SelectedList.Remove(PowerUpData.PW_ID.SILVER_STRENGTH);
                    DeSelectElement(PowerUpData.PW_ID.SILVER_STRENGTH);
                }
                if (SelectedList.Contains(PowerUpData.PW_ID.IRON_STRENGTH))
                {
                    SelectedList.Remove(PowerUpData.PW_ID.IRON_STRENGTH);
                    DeSelectElement(PowerUpData.PW_ID.IRON_STRENGTH);
                }
                break;
            case PowerUpData.PW_ID.GOLD_ACCURACY:
                if (SelectedList.Contains(PowerUpData.PW_ID.SILVER_ACCURACY))
                {
                    SelectedList.Remove(PowerUpData.PW_ID.SILVER_ACCURACY);
                    DeSelectElement(PowerUpData.PW_ID.SILVER_ACCURACY);
                }
                if (SelectedList.Contains(PowerUpData.PW_ID.IRON_ACCURACY))
                {
                    SelectedList.Remove(PowerUpData.PW_ID.IRON_ACCURACY);
                    DeSelectElement(PowerUpData.PW_ID.IRON_ACCURACY);
                }
                break;
            case PowerUpData.PW_ID.GOLD_TIMING:
                if (SelectedList.Contains(PowerUpData.PW_ID.SILVER_TIMING))
                {
                    SelectedList.Remove(PowerUpData.PW_ID.SILVER_TIMING);
                    DeSelectElement(PowerUpData.PW_ID.SILVER_TIMING);
                }
                if (SelectedList.Contains(PowerUpData.PW_ID.IRON_TIMING))
                {
                    SelectedList.Remove(PowerUpData.PW_ID.IRON_TIMING);
                    DeSelectElement(PowerUpData.PW_ID.IRON_TIMING);
                }
                break;
            case PowerUpData.PW_ID.SILVER_STRENGTH:
                if (SelectedList.Contains(PowerUpData.PW_ID.GOLD_STRENGTH))
                {
                    SelectedList.Remove(PowerUpData.PW_ID.GOLD_STRENGTH);
                    DeSelectElement(PowerUpData.PW_ID.GOLD_STRENGTH);
                }
                if (SelectedList.Contains(PowerUpData.PW_ID.IRON_STRENGTH))
                {
                    SelectedList.Remove(PowerUpData.PW_ID.IRON_STRENGTH);
                    DeSelectElement(PowerUpData.PW_ID.IRON_STRENGTH);
                }
                break;
            case PowerUpData.PW_ID.SILVER_ACCURACY:
                if (SelectedList.Contains(PowerUpData.PW_ID.GOLD_ACCURACY))
                {
                    SelectedList.Remove(PowerUpData.PW_ID.GOLD_ACCURACY);
                    DeSelectElement(PowerUpData.PW_ID.GOLD_ACCURACY);
                }
                if (SelectedList.Contains(PowerUpData.PW_ID.IRON_ACCURACY))
                {
                    SelectedList.Remove(PowerUpData.PW_ID.IRON_ACCURACY);
                    DeSelectElement(PowerUpData.PW_ID.IRON_ACCURACY);
                }
                break;
            case PowerUpData.PW_ID.SILVER_TIMING:
                if (SelectedList.Contains(PowerUpData.PW_ID.GOLD_TIMING))
                {
                    SelectedList.Remove(PowerUpData.PW_ID.GOLD_TIMING);
                    DeSelectElement(PowerUpData.PW_ID.GOLD_TIMING);
                }
                if (SelectedList.Contains(PowerUpData.PW_ID.IRON_TIMING))
                {
                    SelectedList.Remove(PowerUpData.PW_ID.IRON_TIMING);
                    DeSelectElement(PowerUpData.PW_ID.IRON_TIMING);
                }
                break;
            case PowerUpData.PW_ID.IRON_STRENGTH:
                if (SelectedList.Contains(PowerUpData.PW_ID.GOLD_STRENGTH))
                {
                    SelectedList.Remove(PowerUpData.PW_ID.GOLD_STRENGTH);
                    DeSelectElement(PowerUpData.PW_ID.GOLD_STRENGTH);
                }
                if (SelectedList.Contains(PowerUpData.PW_ID.SILVER_STRENGTH))
                {
                    SelectedList.Remove(PowerUpData.PW_ID.SILVER_STRENGTH);
                    DeSelectElement(PowerUpData.PW_ID.SILVER_STRENGTH);
                }
                break;
            case PowerUpData.PW_ID.IRON_ACCURACY:
                if (SelectedList.Contains(PowerUpData.PW_ID.SILVER_ACCURACY))
                {
                    SelectedList.Remove(PowerUpData.PW_ID.SILVER_ACCURACY);
                    DeSelectElement(PowerUpData.PW_ID.SILVER_ACCURACY);
                }
                if (SelectedList.Contains(PowerUpData.PW_ID.GOLD_ACCURACY))
                {
                    SelectedList.Remove(PowerUpData.PW_ID.GOLD_ACCURACY);
                    DeSelectElement(PowerUpData.PW_ID.GOLD_ACCURACY);
                }
                break;
            case PowerUpData.PW_ID.IRON_TIMING:
                if (SelectedList.Contains(PowerUpData.PW_ID.SILVER_TIMING))
                {
                    SelectedList.Remove(PowerUpData.PW_ID.SILVER_TIMING);
                    DeSelectElement(PowerUpData.PW_ID.SILVER_TIMING);
                }
                if (SelectedList.Contains(PowerUpData.PW_ID.GOLD_TIMING))
                {
                    SelectedList.Remove(PowerUpData.PW_ID.GOLD_TIMING);
                    DeSelectElement(PowerUpData.PW_ID.GOLD_TIMING);
                }
                break;
        }
    }

    /// <summary>
    /// This toggles rather than forcing the element off; callers only pass ids they just found in
    /// SelectedList, whose elements are selected, so the toggle turns them off. Only the first
    /// match is touched.
    /// </summary>
    private void DeSelectElement(PowerUpData.PW_ID pwid)
    {
        foreach (var item in PwElementList)
        {
            if (pwid == item.PowerUpID)
            {
                item.ToggleSelecton();
                return;
            }
        }
    }

    internal void UpdatePowerUpUsed()
    {
        // Every item here is already in SelectedList, so EnableHudShow skips its Add and the list
        // is not changed while being enumerated.
        foreach (var powerup in SelectedList)
        {
            PowerUpData.GetInstance().UsedPowerUp(powerup);
            EnableHudShow(powerup);
        }
    }


    /// <summary>
    /// The icon goes into the first inactive slot, sized to its sprite. If every slot is already
    /// shown, nothing is displayed but the id is still recorded in SelectedList.
    /// </summary>
    internal void EnableHudShow(PowerUpData.PW_ID pwid)
    {
        foreach (var hud in PwHudSlots)
        {
            if (!hud.gameObject.activeInHierarchy)
            {
                hud.gameObject.SetActive(true);
                hud.sprite = PW_Icons[(int)pwid];
                hud.SetNativeSize();
                break;
            }
        }

        if (!SelectedList.Contains(pwid))
        {
            SelectedList.Add(pwid);
        }
    }

    internal void HudShowDisableLast()
    {
        // Walks back from the last slot so the most recently filled slot is hidden, because
        // EnableHudShow fills from the front.
        for (int i = PwHudSlots.Length - 1; i >= 0; i--)
        {
            if (PwHudSlots[i].gameObject.activeInHierarchy)
            {
                PwHudSlots[i].gameObject.SetActive(false);
                break;
            }
        }

        // Only SUPER_SHOT is dropped from SelectedList; every other pick stays active.
        if (SelectedList.Contains(PowerUpData.PW_ID.SUPER_SHOT))
        {
            SelectedList.Remove(PowerUpData.PW_ID.SUPER_SHOT);
        }
    }

    internal bool CheckActive(PowerUpData.PW_ID pwid)
    {
        // Every check is logged before the result is returned.
        Debug.Log("Active " + pwid+" : "+SelectedList.Contains(pwid));
        return SelectedList.Contains(pwid);
    }
}
