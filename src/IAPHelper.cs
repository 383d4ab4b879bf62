/*
 * Keeps one persistent store helper, with fixed tables of SKUs and default prices indexed by the
 * item enum. Both arrays hold 17 entries in the same order as the enum members before TOTAL_ITEMS,
 * and reordering any of the three breaks the lookups. GetItemId maps a SKU back to an item by its
 * array position, and GetPriceString prefers a matching entry in RemoteConfigItemList over the
 * default table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IAPHelper : MonoBehaviour
{
    private static IAPHelper _instance;

    public enum _IAP_ITEMS_ID
    {
        REMOVE_ADS,
        GOLDEN_STRENGTH_5,
        GOLDEN_ACCURACY_5,
        GOLDEN_TIMING_5,
        SILVER_STRENGTH_5,
        SILVER_ACCURACY_5,
        SILVER_TIMING_5,
        IRON_STRENGTH_5,
        IRON_ACCURACY_5,
        IRON_TIMING_5,
        SUPER_SHOT,
        BALL_REVERSE,
        GOLDEN_PACKAGE,
        SILVER_PACKAGE,
        IRON_PACKAGE,
        BALL_ACTION_PACKAGE,
        ALL_SINGLE_UNIT,
        TOTAL_ITEMS
    }

    string[] StoreSKUList =
    {
        "ob_ec_pl_no_add",

        "ob_ec_pl_gold_strength",
        "ob_ec_pl_gold_accuracy",
        "ob_ec_pl_gold_timing",

        "ob_ec_pl_silver_strength",
        "ob_ec_pl_silver_accuracy",
        "ob_ec_pl_silver_timing",

        "ob_ec_pl_bronze_strength",
        "ob_ec_pl_bronze_accuracy",
        "ob_ec_pl_bronze_timing",

        "ob_ec_pl_pw_super_shot",
        "ob_ec_pl_pw_reverse_ball",
        "ob_ec_pl_gold_pack",
        "ob_ec_pl_silver_pack",
        "ob_ec_pl_bronze_pack",
        "ob_ec_pl_pw_bat_pack",
        "ob_ec_pl_pw_up_all_single"
    };

    string[] ItemPriceList =
    {
        "30",

        "100",
        "100",
        "100",

        "60",
        "60",
        "60",

        "45",
        "45",
        "45",

        "30",
        "25",

        "100",
        "60",
        "45",
        "50",
        "120"
    };

    public struct StoreItemData
    {
        public _IAP_ITEMS_ID id;
        public string itemName;
        public string price;
        public string SKU;
    }

    /// <summary>
    /// Starts empty in Awake. Until entries are added, every price comes from ItemPriceList.
    /// </summary>
    private List<StoreItemData> RemoteConfigItemList;

    private bool initialized;

    private bool purchaseInProgress;
    private string purchaseQueue;

    private void Awake()
    {
        // A second helper destroys itself, and the first survives scene loads through
        // DontDestroyOnLoad.
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }

        initialized = false;
        RemoteConfigItemList = new List<StoreItemData>();

        _instance = this;

        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    public static IAPHelper GetInstance()
    {
        // When none exists, it creates a new object. AddComponent runs Awake, which registers the
        // instance before it is returned.
        if(_instance == null)
        {
            _instance = new GameObject("IAPHelper").AddComponent<IAPHelper>();
        }
        return _instance;
    }

    private void InitDefault()
    {
        purchaseInProgress = false;
    }

    private void InitRemote()
    {
        return;
    }

    /// <summary>
    /// Waits two seconds and then calls InitDefault, which clears the purchase-in-progress flag.
    /// </summary>
    IEnumerator TryInititializeAgain()
    {
        yield return new WaitForSeconds(2.0f);

        InitDefault();
    }

    private _IAP_ITEMS_ID GetItemId(string sku)
    {
        // TOTAL_ITEMS doubles as the not-found result. A SKU that matches no entry returns it, and
        // a SKU that matches several returns the first.
        _IAP_ITEMS_ID _toret = _IAP_ITEMS_ID.TOTAL_ITEMS;
        for(int i=0;i< StoreSKUList.Length;i++)
        {
            if(StoreSKUList[i].Equals(sku))
            {
                return (_IAP_ITEMS_ID)i;
            }
        }
        return _toret;
    }

    internal string GetPriceString(_IAP_ITEMS_ID itemId)
    {
        // The enum value is used directly as an index, so TOTAL_ITEMS or any value outside 0–16
        // throws IndexOutOfRangeException before the remote list is checked. The first remote
        // entry with a matching id wins.
        string _toret = ItemPriceList[(int)itemId];
        foreach(StoreItemData data in RemoteConfigItemList)
        {
            if(data.id == itemId)
            {
                return data.price;
            }
        }
        return _toret;
    }
}
