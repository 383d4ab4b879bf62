/*
 * Shows the purchase flow as three popups and keeps exactly one of them visible for each state:
 * purchasing, success or failed. On success it grants the reward for the item. Remove-ads stores a
 * flag in PlayerPrefs, and each five-unit power-up sets the icon and texts, then adds five to the
 * PowerUpData inventory. The package items show the success popup without changing the image, the
 * texts or the inventory. The item is remembered on every call, so retry can start purchasing
 * again for the same item.
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPResult : MonoBehaviour
{
    public PopupTransform Purchasing;
    public PopupTransform PurchaseSucess;
    public PopupTransform PurchaseFail;

    public Image ItemImage;
    public Text ItemInfo;
    public Text ItemTag;

    public enum _STATE { PURCHASING, SUCCESS, FAILED };

    private IAPHelper._IAP_ITEMS_ID ItemPurchasing;

    private void Awake()
    {
        // Hiding all three at wake means nothing shows until SetPurchaseState is called.
        Purchasing.gameObject.SetActive(false);
        PurchaseSucess.gameObject.SetActive(false);
        PurchaseFail.gameObject.SetActive(false);
    }

    internal void SetPurchaseState(_STATE state, IAPHelper._IAP_ITEMS_ID item)
    {
        // The item is stored for every state, including FAILED, so OnRetryPurchase can reuse the
        // last item that was asked for.
        ItemPurchasing = item;
        switch (state)
        {
            case _STATE.SUCCESS:

                Debug.Log("Purchase SUCCESS ...");

                Purchasing.gameObject.SetActive(false);
                PurchaseFail.gameObject.SetActive(false);
                PurchaseSucess.gameObject.SetActive(true);

                // Resets the icon's rotation before a new sprite may be applied.
                ItemImage.transform.localEulerAngles = Vector3.zero;

                switch(item)
                {
                    // The key is "iap_state_" joined to this item's SKU. It is saved at once, so
                    // the flag is on disk even if the app closes. The image and texts are left as
                    // they were.
                    case IAPHelper._IAP_ITEMS_ID.REMOVE_ADS:
                        PlayerPrefs.SetInt("iap_state_ob_ec_pl_no_add", 1);
                        PlayerPrefs.Save();
                        break;
                    // Each single power-up case sets the icon, info and tag texts, then adds 5
                    // units. Calling SUCCESS twice for the same item adds 10.
                    case IAPHelper._IAP_ITEMS_ID.GOLDEN_STRENGTH_5:
                        ItemImage.sprite = PowerUpData.GetInstance().GetIconSprite(PowerUpData.PW_ID.GOLD_STRENGTH);
                        ItemInfo.text = "You added 5 Golden Strength to your inventory";
                        ItemTag.text = "+50% Hitting Strenth !!";
                        PowerUpData.GetInstance().IncreasedPowerUp(PowerUpData.PW_ID.GOLD_STRENGTH, 5);
                        break;
                    case IAPHelper._IAP_ITEMS_ID.GOLDEN_ACCURACY_5:
                        ItemImage.sprite = PowerUpData.GetInstance().GetIconSprite(PowerUpData.PW_ID.GOLD_ACCURACY);
                        ItemInfo.text = "You added 5 Golden Accuracy to your inventory";
                        ItemTag.text = "+50% Hit Accuracy !!";
                        PowerUpData.GetInstance().IncreasedPowerUp(PowerUpData.PW_ID.GOLD_ACCURACY, 5);
                        break;
                    case IAPHelper._IAP_ITEMS_ID.GOLDEN_TIMING_5:
                        ItemImage.sprite = PowerUpData.GetInstance().GetIconSprite(PowerUpData.PW_ID.GOLD_TIMING);
                        ItemInfo.text = "You added 5 Golden Timing to your inventory";
                        ItemTag.text = "+50% Hit Timing !!";
                        PowerUpData.GetInstance().IncreasedPowerUp(PowerUpData.PW_ID.GOLD_TIMING, 5);
                        break;
                    case IAPHelper._IAP_ITEMS_ID.SILVER_STRENGTH_5:
                        ItemImage.sprite = PowerUpData.GetInstance().GetIconSprite(PowerUpData.PW_ID.SILVER_STRENGTH);
                        ItemInfo.text = "You added 5 Silver Strength to your inventory";
                        ItemTag.text = "+20% Hitting Strength !!";
                        PowerUpData.GetInstance().IncreasedPowerUp(PowerUpData.PW_ID.SILVER_STRENGTH, 5);
                        break;
                    case IAPHelper._IAP_ITEMS_ID.SILVER_ACCURACY_5:
                        ItemImage.sprite = PowerUpData.GetInstance().GetIconSprite(PowerUpData.PW_ID.SILVER_ACCURACY);
                        ItemInfo.text = "You added 5 Silver Accuracy to your inventory";
                        ItemTag.text = "+20% Hit Accuracy !!";
                        PowerUpData.GetInstance().IncreasedPowerUp(PowerUpData.PW_ID.SILVER_ACCURACY, 5);
                        break;
                    case IAPHelper._IAP_ITEMS_ID.SILVER_TIMING_5:
                        ItemImage.sprite = PowerUpData.GetInstance().GetIconSprite(PowerUpData.PW_ID.SILVER_TIMING);
                        ItemInfo.text = "You added 5 Silver Timing to your inventory";
                        ItemTag.text = "+20% Hit Timing !!";
                        PowerUpData.GetInstance().IncreasedPowerUp(PowerUpData.PW_ID.SILVER_TIMING, 5);
                        break;
                    case IAPHelper._IAP_ITEMS_ID.IRON_STRENGTH_5:
                        ItemImage.sprite = PowerUpData.GetInstance().GetIconSprite(PowerUpData.PW_ID.IRON_STRENGTH);
                        ItemInfo.text = "You added 5 Iron Strength to your inventory";
                        ItemTag.text = "+10% Hitting Strength !!";
                        PowerUpData.GetInstance().IncreasedPowerUp(PowerUpData.PW_ID.IRON_STRENGTH, 5);
                        break;
                    case IAPHelper._IAP_ITEMS_ID.IRON_ACCURACY_5:
                        ItemImage.sprite = PowerUpData.GetInstance().GetIconSprite(PowerUpData.PW_ID.IRON_ACCURACY);
                        ItemInfo.text = "You added 5 Iron Accuracy to your inventory";
                        ItemTag.text = "+10% Hit Accuracy !!";
                        PowerUpData.GetInstance().IncreasedPowerUp(PowerUpData.PW_ID.IRON_ACCURACY, 5);
                        break;
                    case IAPHelper._IAP_ITEMS_ID.IRON_TIMING_5:
                        ItemImage.sprite = PowerUpData.GetInstance().GetIconSprite(PowerUpData.PW_ID.IRON_TIMING);
                        ItemInfo.text = "You added 5 Iron Timing to your inventory";
                        ItemTag.text = "+10% Hit Timing !!";
                        PowerUpData.GetInstance().IncreasedPowerUp(PowerUpData.PW_ID.IRON_TIMING, 5);
                        break;
                    case IAPHelper._IAP_ITEMS_ID.SUPER_SHOT:
                        ItemImage.sprite = PowerUpData.GetInstance().GetIconSprite(PowerUpData.PW_ID.SUPER_SHOT);
                        ItemInfo.text = "You added 5 Super Shots to your inventory";
                        ItemTag.text = "Hit for a Super Shot";
                        PowerUpData.GetInstance().IncreasedPowerUp(PowerUpData.PW_ID.SUPER_SHOT, 5);
                        break;
                    case IAPHelper._IAP_ITEMS_ID.BALL_REVERSE:
                        ItemImage.sprite = PowerUpData.GetInstance().GetIconSprite(PowerUpData.PW_ID.REVERSE_BALL);
                        ItemInfo.text = "You added 5 Ball Reverses to your inventory";
                        ItemTag.text = "Undo last ball result !";
                        PowerUpData.GetInstance().IncreasedPowerUp(PowerUpData.PW_ID.REVERSE_BALL, 5);
                        break;
                    // The package items, through ALL_SINGLE_UNIT, grant nothing and leave the
                    // popup content from any earlier success.
                    case IAPHelper._IAP_ITEMS_ID.GOLDEN_PACKAGE:
                        break;
                    case IAPHelper._IAP_ITEMS_ID.SILVER_PACKAGE:
                        break;
                    case IAPHelper._IAP_ITEMS_ID.IRON_PACKAGE:
                        break;
                    case IAPHelper._IAP_ITEMS_ID.BALL_ACTION_PACKAGE:
                        break;
                    case IAPHelper._IAP_ITEMS_ID.ALL_SINGLE_UNIT:
                        break;
                }

                // Sizes the image to its sprite's own pixel dimensions on every success, including
                // the cases that did not change the sprite.
                ItemImage.SetNativeSize();
                break;

            case _STATE.PURCHASING:

                Debug.Log("Purchasing ...");

                Purchasing.gameObject.SetActive(true);
                PurchaseFail.gameObject.SetActive(false);
                PurchaseSucess.gameObject.SetActive(false);

                break;

            // A failure only switches popups. No inventory or PlayerPrefs changes are made.
            case _STATE.FAILED:

                Debug.Log("Purchase FAILED ...");

                Purchasing.gameObject.SetActive(false);
                PurchaseFail.gameObject.SetActive(true);
                PurchaseSucess.gameObject.SetActive(false);

                break;
        }
    }

    /// <summary>
    /// Goes back to the purchasing popup for the item from the last call.
    /// </summary>
    public void OnRetryPurchase()
    {
        SetPurchaseState(_STATE.PURCHASING, ItemPurchasing);
    }
}
