/*
 * Shows the row item's price each time the row is enabled, and a buy click opens the purchasing
 * popup for that item.
 */
using UnityEngine;
using UnityEngine.UI;

public class IapItemRow : MonoBehaviour
{
    public IAPHelper._IAP_ITEMS_ID ItemId;
    public Text PriceText;

    private void OnEnable()
    {
        PriceText.text = IAPHelper.GetInstance().GetPriceString(ItemId);
    }

    public void OnBuyClick()
    {
        MenuController.Instance.PurchaseResult.SetPurchaseState(IAPResult._STATE.PURCHASING, ItemId);
    }
}
