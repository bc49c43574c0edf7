/*
 * Holds the store product IDs and both halves of each purchase. Buy methods start a store purchase
 * through PurchaseManager's controller. Purchase methods are called back from
 * PurchaseManager.ProcessPurchase and record the result in PlayerPrefs, marking owned items by
 * storing 6 under keys such as TipsG3, ADS or LevelOpen2. Tips and ad-removal purchases are also
 * appended to SaveBuy's list. Every Buy method except BuyAD checks initFinish first and, when the
 * store isn't ready, hides the DoRotate indicator instead of buying.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class PurchaseProcess : MonoBehaviour {

    #region PurchaseID
    /// <summary>
    /// Tip products 1-6 map to level numbers 1-6 in BuyLevelTips and ProcessPurchase.
    /// </summary>
    public const string AllTipsID1 = "finddog_tips1";
    public const string AllTipsID2 = "finddog_tips2";
    public const string AllTipsID3 = "finddog_tips3";
    public const string AllTipsID4 = "finddog_tips4";
    public const string AllTipsID5 = "finddog_tips5";
    public const string AllTipsID6 = "finddog_tips6";

    public const string AllTipsInGame = "finddog_alltips";

    public const string Level2ID = "mishi18_guo_unlock";
    public const string Level3ID = "room_18_unlock3";
    public const string Level4ID = "room_18_unlock4";

    public const string ADID = "finddog_ad";

    public const string Golds = "finddog_coin";
    #endregion

    public static void BuyAD()
    {
        PurchaseManager.instance.controller.InitiatePurchase(ADID);
    }

    public static void BuyLevelTips(int level)
    {
        if (!PurchaseManager.initFinish)
        {
            DoRotate.HideRotate();
            return;
        }
        // A level outside 1-6 starts no purchase and does not hide the indicator.
        switch (level)
        {
            case 1:
            PurchaseManager.instance.controller.InitiatePurchase(AllTipsID1);
            break;
            case 2:
            PurchaseManager.instance.controller.InitiatePurchase(AllTipsID2);
            break;
            case 3:
            PurchaseManager.instance.controller.InitiatePurchase(AllTipsID3);
            break;
            case 4:
            PurchaseManager.instance.controller.InitiatePurchase(AllTipsID4);
            break;
            case 5:
            PurchaseManager.instance.controller.InitiatePurchase(AllTipsID5);
            break;
            case 6:
            PurchaseManager.instance.controller.InitiatePurchase(AllTipsID6);
            break;
        }
    }

    public static void BuyLevels(int l)
    {
        if (!PurchaseManager.initFinish)
        {
            DoRotate.HideRotate();
            return;
        }
        // Only levels 2-4 are sold; any other value does nothing.
        if(l == 2)
        {
            PurchaseManager.instance.controller.InitiatePurchase(Level2ID);
        }
        else if(l == 3)
        {
            PurchaseManager.instance.controller.InitiatePurchase(Level3ID);
        }
        else if(l == 4)
        {
            PurchaseManager.instance.controller.InitiatePurchase(Level4ID);
        }
    }

    public static void BuyAllTips()
    {
        if (!PurchaseManager.initFinish)
        {
            DoRotate.HideRotate();
            return;
        }
        PurchaseManager.instance.controller.InitiatePurchase(AllTipsInGame);
    }

    public static void BuyGolds()
    {
        if (!PurchaseManager.initFinish)
        {
            DoRotate.HideRotate();
            return;
        }
        PurchaseManager.instance.controller.InitiatePurchase(Golds);
    }

    public static void PurchaseTips(int level)
    {
        // 6 is the ownership marker that Tips.CheckPermission checks for the whole level; for
        // example, level 3 stores TipsG3 = 6.
        PlayerPrefs.SetInt("TipsG" + level, 6);
        SaveBuy.instance.Save("TipsG" + level);
    }

    public static void PurchaseAllTips()
    {
        // Same result as buying the tips for levels 1 through 6 one by one.
        for (int i = 1;i <= 6;i++)
        {
            PlayerPrefs.SetInt("TipsG" + i, 6);
            SaveBuy.instance.Save("TipsG" + i);
        }
    }

    public static void PurchaseAD()
    {
        PlayerPrefs.SetInt("ADS", 6);
        SaveBuy.instance.Save("ADS");
        // Checked because the banner object may already have been destroyed by an earlier call.
        // The banner is hidden before its object is destroyed.
        if(ADS.instance != null)
        {
            ADS.instance.HideBanner();
            Destroy(ADS.instance.gameObject);
        }
    }

    public static void PurchaseGold()
    {
        // Adds 20 to the gold count. GetInt returns 0 when Counts is unset, so a first purchase
        // leaves 20. Nothing is recorded in SaveBuy, matching the product's Consumable type.
        PlayerPrefs.SetInt("Counts", PlayerPrefs.GetInt("Counts") + 20);
        UIDO.UpdateGoldText();
    }

    public static void PurchaseLevel(int level)
    {
        // Recorded in PlayerPrefs only, not in SaveBuy.
        PlayerPrefs.SetInt("LevelOpen" + level, 6);
    }

    public static void RestoreProducts()
    {
        PurchaseManager.instance.Restore();
    }
}
