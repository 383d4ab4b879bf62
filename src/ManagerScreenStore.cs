using UnityEngine;
using UnityEngine.UI;

public class ManagerScreenStore : MonoBehaviour
{
	public Image[] ItemPackIcons;

	internal Sprite GetItemPackageSpriteIcon(IAPHelper._IAP_ITEMS_ID itemId)
	{
		// Store item ids start at 12, so id 12 maps to icon 0.
		int idx = (int)(itemId - 12);
		return ItemPackIcons[idx].sprite;
	}

	internal void OnBuyButtonClick(IAPHelper._IAP_ITEMS_ID item)
	{
	}
}
