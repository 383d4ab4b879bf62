using UnityEngine;
using UnityEngine.UI;

public class ManagerScreenStore : MonoBehaviour
{
	public Image[] ItemPackIcons;

	internal Sprite GetItemPackageSpriteIcon(IAPHelper._IAP_ITEMS_ID itemId)
	{
		// Store packages start at GOLDEN_PACKAGE, which maps to icon 0.
		int idx = itemId - IAPHelper._IAP_ITEMS_ID.GOLDEN_PACKAGE;
		return ItemPackIcons[idx].sprite;
	}

	internal void OnBuyButtonClick(IAPHelper._IAP_ITEMS_ID item)
	{
	}
}
