/*
 * Sets up Unity IAP with the game's product list and passes store callbacks to PurchaseProcess,
 * which applies each purchase. Awake registers this object as the singleton and starts
 * initialization. OnInitialized stores the controller and sets the static initFinish flag, which
 * PurchaseProcess's guarded Buy methods check before calling that controller. Completed and failed
 * purchases both hide the DoRotate indicator, so a caller that shows it before buying gets it
 * cleared either way.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class PurchaseManager : MonoBehaviour,IStoreListener {

    /// <summary>
    /// Set only on successful initialization and never reset here, so once the store is ready it
    /// stays true for the session.
    /// </summary>
    public static bool initFinish;

    #region Singleton
    /// <summary>
    /// If no copy has woken yet, this creates a bare GameObject with the component; AddComponent
    /// runs Awake, which starts its own store initialization.
    /// </summary>
    public static PurchaseManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject().AddComponent<PurchaseManager>();
            }
            return _instance;
        }
    }
    private static PurchaseManager _instance;

    #endregion Singleton

    /// <summary>
    /// Null until OnInitialized runs.
    /// </summary>
    public IStoreController controller;
    public IExtensionProvider extensions;

    void Awake()
    {
        // Assigned unconditionally, so a copy that wakes later replaces the earlier one as the
        // singleton.
        _instance = this;
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Each ID must match a product set up in the store, and ProcessPurchase matches against
        // the same constants. Golds is the only consumable, so it is the only product that can be
        // bought repeatedly.
        builder.AddProduct(PurchaseProcess.ADID, ProductType.NonConsumable);
        builder.AddProduct(PurchaseProcess.AllTipsID1, ProductType.NonConsumable);
        builder.AddProduct(PurchaseProcess.AllTipsID2, ProductType.NonConsumable);
        builder.AddProduct(PurchaseProcess.AllTipsID3, ProductType.NonConsumable);
        builder.AddProduct(PurchaseProcess.AllTipsID4, ProductType.NonConsumable);
        builder.AddProduct(PurchaseProcess.AllTipsID5, ProductType.NonConsumable);
        builder.AddProduct(PurchaseProcess.AllTipsID6, ProductType.NonConsumable);
        builder.AddProduct(PurchaseProcess.AllTipsInGame, ProductType.NonConsumable);
        builder.AddProduct(PurchaseProcess.Golds, ProductType.Consumable);
        builder.AddProduct(PurchaseProcess.Level2ID, ProductType.NonConsumable);
        builder.AddProduct(PurchaseProcess.Level3ID, ProductType.NonConsumable);
        builder.AddProduct(PurchaseProcess.Level4ID, ProductType.NonConsumable);
        // Initialization is asynchronous: OnInitialized or OnInitializeFailed is called later on
        // this listener.
        UnityPurchasing.Initialize(this, builder);
    }

    #region Initialization
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        initFinish = true;
        this.controller = controller;
        this.extensions = extensions;

        // Expects /Canvas/Panel to exist in the scene that is active when initialization finishes.
        // The ADS button under it is shown only if it is found.
        Transform tr = GameObject.Find("/Canvas/Panel").transform;
        Transform btnAD = tr.Find("SomeThings/ADS");

        if (btnAD != null)
            btnAD.gameObject.SetActive(true);
    }
    #endregion

    #region Purchases
    /// <summary>
    /// Compares the product id against the constants in turn and calls the matching apply method.
    /// An id that matches none applies nothing but still returns Complete, so the store treats the
    /// transaction as finished either way.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (e.purchasedProduct.definition.id == PurchaseProcess.AllTipsID1)
        {
            PurchaseProcess.PurchaseTips(1);
        }
        else if (e.purchasedProduct.definition.id == PurchaseProcess.AllTipsID2)
        {
            PurchaseProcess.PurchaseTips(2);
        }
        else if (e.purchasedProduct.definition.id == PurchaseProcess.AllTipsID3)
        {
            PurchaseProcess.PurchaseTips(3);
        }
        else if (e.purchasedProduct.definition.id == PurchaseProcess.AllTipsID4)
        {
            PurchaseProcess.PurchaseTips(4);
        }
        else if (e.purchasedProduct.definition.id == PurchaseProcess.AllTipsID5)
        {
            PurchaseProcess.PurchaseTips(5);
        }
        else if (e.purchasedProduct.definition.id == PurchaseProcess.AllTipsID6)
        {
            PurchaseProcess.PurchaseTips(6);
        }
        else if (e.purchasedProduct.definition.id == PurchaseProcess.AllTipsInGame)
        {
            PurchaseProcess.PurchaseAllTips();
        }
        else if (e.purchasedProduct.definition.id == PurchaseProcess.Level2ID)
        {
            PurchaseProcess.PurchaseLevel(2);
        }
        else if (e.purchasedProduct.definition.id == PurchaseProcess.Level3ID)
        {
            PurchaseProcess.PurchaseLevel(3);
        }
        else if (e.purchasedProduct.definition.id == PurchaseProcess.Level4ID)
        {
            PurchaseProcess.PurchaseLevel(4);
        }
        else if (e.purchasedProduct.definition.id == PurchaseProcess.ADID)
        {
            PurchaseProcess.PurchaseAD();
        }
        else if (e.purchasedProduct.definition.id == PurchaseProcess.Golds)
        {
            PurchaseProcess.PurchaseGold();
        }
        // Clears the busy indicator that was shown before the purchase started.
        DoRotate.HideRotate();
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// The failure reason is ignored; only the indicator is cleared.
    /// </summary>
    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        DoRotate.HideRotate();
    }
    #endregion

    /// <summary>
    /// initFinish stays false, so each guarded Buy method in PurchaseProcess just hides the
    /// indicator and returns.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Initialize Faild");
    }

    /// <summary>
    /// Looks up buttons by absolute path in build index 0 or 2 and leaves other scenes alone. ADS
    /// is shown only when the store is ready and the ad-removal flag (ADS == 6) isn't set. In scene
    /// 0, ReBuy depends on initFinish alone.
    /// </summary>
    void ShowHideADButton()
    {
        int sceneID = SceneManager.GetActiveScene().buildIndex;
        if(sceneID == 0)
        {
            GameObject go = GameObject.Find("/Canvas/Panel/SomeThings/ADS");
            GameObject reBuy = GameObject.Find("/Canvas/Panel/SomeThings/ReBuy");
            if(reBuy != null)
            {
                if(initFinish)
                {
                    reBuy.SetActive(true);
                }
                else
                {
                    reBuy.SetActive(false);
                }
            }
            if (go != null)
            {
                if (initFinish && PlayerPrefs.GetInt("ADS") != 6)
                {
                    if (go != null)
                    {
                        go.SetActive(true);
                    }
                    else
                    {
                        Debug.Log("Not found");
                    }
                }
                else if (go != null)
                {
                    go.SetActive(false);
                }
            }
        }
        else if(sceneID == 2)
        {
            // In scene 2 the button sits under Options/Mask/Things rather than SomeThings, and
            // there is no ReBuy button.
            GameObject go = GameObject.Find("/Canvas/Panel/Options/Mask/Things/ADS");
            if (initFinish && PlayerPrefs.GetInt("ADS") != 6)
            {
                if (go != null)
                {
                    go.SetActive(true);
                }
                else
                {
                    Debug.Log("Not found");
                }
            }
            else if (go != null)
            {
                go.SetActive(false);
            }
        }
    }

    /// <summary>
    /// When the store isn't initialized, hides the indicator shown by the caller and returns.
    /// </summary>
    public void Restore()
    {
        if (!initFinish)
        {
            DoRotate.HideRotate();
            return;
        }
    }
}
