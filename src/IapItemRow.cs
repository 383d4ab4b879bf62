using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A store row bound to one item through ItemId.
/// </summary>
public class IapItemRow : MonoBehaviour
{
    public IAPHelper._IAP_ITEMS_ID ItemId;
    public Text PriceText;

    private void OnEnable()
    {
    }

    public void OnBuyClick()
    {
    }
}
