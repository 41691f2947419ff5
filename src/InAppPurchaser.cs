using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class InAppPurchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// These must stay const, because ProcessPurchase uses them as switch case labels. Each one is
    /// also the product ID in both the Apple and Google Play stores.
    /// </summary>
    public const string productId1 = "star_3000";
    public const string productId2 = "star_10000";
    public const string productId3 = "star_20000";            //20,000 star
    public const string productId4 = "diamond_1000";        //1,000 diamond
    public const string productId5 = "diamond_5000";        //5,000 diamond
    public const string productId6 = "diamond_10000";        //10,000 diamond
    public const string productId7 = "weapon_set";
    public const string productId8 = "cooltime";
    public const string productId9 = "allitemset";
    public const string productId10 = "stardiamond";
    public const string productId11 = "noad";

    public string pid = string.Empty;
    public string productid = string.Empty;
    public string purchasedate = string.Empty;
    public string transactionid = string.Empty;

    string urlSaveIAPInfo = "http://iap.example/amazon/SaveIAPInfo.php";


    /// <summary>
    /// These are static, so they outlive this component. They are set only in OnInitialized, and
    /// IsInitialized checks both of them.
    /// </summary>
    private static IStoreController storeController;          // The Unity Purchasing system.
    private static IExtensionProvider extensionProvider;      // The store-specific Purchasing subsystems.
    /// <summary>
    /// Each Awake overwrites this, so the most recently awakened InAppPurchaser is the one other
    /// scripts reach.
    /// </summary>
    public static InAppPurchaser instance = null;                    //Static instance of InAppPurchaser which allows it to be accessed by any other script.

    public int star = 0;
    public int diamond = 0;

    void Awake()
    {
        // Set up the Singleton for easy access to the Purchaser object
        instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        // pid stays empty until Start runs. Every receipt post made after this sends the value
        // read here.
        pid = EncryptedPlayerPrefs.GetString("ID", "DEFAULT");
        
        // If we haven't set up the Unity Purchasing reference
        InitializePurchasing();
    }

    /// <summary>
    /// This is false until the asynchronous OnInitialized callback has run. After an
    /// OnInitializeFailed it stays false.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return storeController != null && extensionProvider != null;
    }

    /// <summary>
    /// This returns early once both references are set. Otherwise it registers the eleven products
    /// and starts asynchronous initialization.
    /// </summary>
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }
        // The standard module picks the store that matches the running platform.
        var module = StandardPurchasingModule.Instance();

        var builder = ConfigurationBuilder.Instance(module);

        // All eleven products are registered as Consumable. One-time items are instead guarded by
        // the local WEAPONS and WEAPONSET flags that BuyWeaponSet and BuyAllItemSet check.
        builder.AddProduct(productId1, ProductType.Consumable, new IDs()
        {{productId1, AppleAppStore.Name},{ productId1, GooglePlay.Name }});
        builder.AddProduct(productId2, ProductType.Consumable, new IDs()
        {{productId2, AppleAppStore.Name},{ productId2, GooglePlay.Name }});
        builder.AddProduct(productId3, ProductType.Consumable, new IDs()
        {{productId3, AppleAppStore.Name},{ productId3, GooglePlay.Name }});
        builder.AddProduct(productId4, ProductType.Consumable, new IDs()
        {{productId4, AppleAppStore.Name},{ productId4, GooglePlay.Name }});
        builder.AddProduct(productId5, ProductType.Consumable, new IDs()
        {{productId5, AppleAppStore.Name},{ productId5, GooglePlay.Name }});
        builder.AddProduct(productId6, ProductType.Consumable, new IDs()
        {{productId6, AppleAppStore.Name},{ productId6, GooglePlay.Name }});
        builder.AddProduct(productId7, ProductType.Consumable, new IDs()
        {{productId7, AppleAppStore.Name},{ productId7, GooglePlay.Name }});
        builder.AddProduct(productId8, ProductType.Consumable, new IDs()
        {{productId8, AppleAppStore.Name},{ productId8, GooglePlay.Name }});
        builder.AddProduct(productId9, ProductType.Consumable, new IDs()
        {{productId9, AppleAppStore.Name},{ productId9, GooglePlay.Name }});
        builder.AddProduct(productId10, ProductType.Consumable, new IDs()
        {{productId10, AppleAppStore.Name},{ productId10, GooglePlay.Name }});
        builder.AddProduct(productId11, ProductType.Consumable, new IDs()
        {{productId11, AppleAppStore.Name},{ productId11, GooglePlay.Name }});


        // The result arrives later through OnInitialized or OnInitializeFailed. Until then,
        // BuyProductID only logs "Not initialized".
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// The Buy wrappers only start the store flow. The reward is granted in ProcessPurchase after
    /// the store reports the purchase.
    /// </summary>
    public void BuyStar_3000()
    {
        BuyProductID(productId1);
    }

    public void BuyStar_10000()
    {
        BuyProductID(productId2);
    }

    public void BuyStar_20000()
    {
        BuyProductID(productId3);
    }

    public void BuyDiamond_1000()
    {
        BuyProductID(productId4);
    }

    public void BuyDiamond_5000()
    {
        BuyProductID(productId5);
    }

    public void BuyDiamond_10000()
    {
        BuyProductID(productId6);
    }

    public void BuyStarDiamond()
    {
        BuyProductID(productId10);
    }

    /// <summary>
    /// The first call only shows the notice and sets WEAPONSCLICK, so the purchase can start from
    /// the second call onward. BuyAllWeapon shares this flag, so the notice appears once for both.
    /// </summary>
    public void BuyWeaponSet()
    {
        int onetime = EncryptedPlayerPrefs.GetInt("WEAPONSCLICK", 0);
        if (onetime == 0)
        {
            EncryptedPlayerPrefs.SetInt("WEAPONSCLICK", 1);
            //NOTIFY
            if (!GameCtrl.instance.isKor)
                GameCtrl.instance.ShowInformPopup("YOU CAN GET NOT ONLY ALL ITEM BUT ALSO EVERY NEW ITEM AFTER BUYING THIS");
            else
                GameCtrl.instance.ShowInformPopup("현재 모든 무기뿐만 아니라 추후 업데이트되는 모든 무기아이템도 얻게됩니다");
        }
        else
        {
            int weapons = EncryptedPlayerPrefs.GetInt("WEAPONS", 0);
            int weaponset = EncryptedPlayerPrefs.GetInt("WEAPONSET", 0);
            // Either flag blocks the purchase. WEAPONSET covers ITEM0 to ITEM61, which includes
            // every key that weapon_set unlocks.
            if (weapons == 0 && weaponset == 0)
            {
                BuyProductID(productId7);
            }
            else
            {
                if (!GameCtrl.instance.isKor)
                    GameCtrl.instance.ShowInfo("YOU ALREADY HAVE IT");
                else
                    GameCtrl.instance.ShowInfo("이미 구매한 항목 입니다");
            }
        }
    }

    public void BuyCoolTime()
    {
        BuyProductID(productId8);
    }

    public void BuyNoAD()
    {
        BuyProductID(productId11);
    }

    /// <summary>
    /// This uses its own WEAPONSETCLICK flag, so its notice is separate from the weapon notice.
    /// </summary>
    public void BuyAllItemSet()
    {
        int onetime = EncryptedPlayerPrefs.GetInt("WEAPONSETCLICK", 0);
        if (onetime == 0)
        {
            EncryptedPlayerPrefs.SetInt("WEAPONSETCLICK", 1);
            //NOTIFY
            if (!GameCtrl.instance.isKor)
                GameCtrl.instance.ShowInformPopup("YOU CAN GET NOT ONLY ALL ITEM BUT ALSO EVERY NEW ITEM AFTER BUYING THIS");
            else
                GameCtrl.instance.ShowInformPopup("현재 모든 아이템뿐만 아니라 추후 업데이트되는 모든 아이템도 얻게됩니다");
        }
        else
        {
            int weaponset = EncryptedPlayerPrefs.GetInt("WEAPONSET", 0);
            // Only WEAPONSET is checked here, so a player who already has WEAPONS can still buy
            // the full set.
            if (weaponset == 0)
            {
                BuyProductID(productId9);
            }
            else
            {
                if (!GameCtrl.instance.isKor)
                    GameCtrl.instance.ShowInfo("YOU ALREADY HAVE IT");
                else
                    GameCtrl.instance.ShowInfo("이미 구매한 항목 입니다");
            }
        }
    }

    public void BuyAllWeapon()
    {
        int onetime = EncryptedPlayerPrefs.GetInt("WEAPONSCLICK", 0);
        if (onetime == 0)
        {
            EncryptedPlayerPrefs.SetInt("WEAPONSCLICK", 1);
            //NOTIFY
            if (!GameCtrl.instance.isKor)
                GameCtrl.instance.ShowInformPopup("YOU CAN GET NOT ONLY ALL ITEM BUT ALSO EVERY NEW ITEM AFTER BUYING THIS");
            else
                GameCtrl.instance.ShowInformPopup("현재 모든 무기뿐만 아니라 추후 업데이트되는 모든 무기아이템도 얻게됩니다");
        }
        else
        {
            int weapons = EncryptedPlayerPrefs.GetInt("WEAPONS", 0);
            int weaponset = EncryptedPlayerPrefs.GetInt("WEAPONSET", 0);
            if (weapons == 0 && weaponset == 0)
            {
                for (int i = 0; i <= 35; i++)
                {
                    EncryptedPlayerPrefs.SetInt("ITEM" + i, 1);
                }
                EncryptedPlayerPrefs.SetInt("WEAPONS", 1);
                GameCtrl.instance.ShowInfo("Success");
            }
            else
            {
                if (!GameCtrl.instance.isKor)
                    GameCtrl.instance.ShowInfo("YOU ALREADY HAVE IT");
                else
                    GameCtrl.instance.ShowInfo("이미 구매한 항목 입니다");
            }
        }
    }



    public void BuyAlltest()
    {
        int weaponset = EncryptedPlayerPrefs.GetInt("WEAPONSET", 0);
        if (weaponset == 0)
        {
            for (int i = 0; i <= 61; i++)
            {
                EncryptedPlayerPrefs.SetInt("ITEM" + i, 1);
            }
            EncryptedPlayerPrefs.SetInt("WEAPONSET", 1);
            GameCtrl.instance.ShowInfo("Success");
        }
        else
        {
            if (!GameCtrl.instance.isKor)
                GameCtrl.instance.ShowInfo("YOU ALREADY HAVE IT");
            else
                GameCtrl.instance.ShowInfo("이미 구매한 항목 입니다");
        }
    }

    /// <summary>
    /// Store exceptions are caught and logged here, so a UI caller never sees them. Nothing is
    /// granted on any failure path.
    /// </summary>
    public void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        try
        {
            // This is a no-op if called before initialization has finished, so a button press that
            // comes too early is lost.
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = storeController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.

                    // This returns at once. The outcome arrives later in ProcessPurchase or
                    // OnPurchaseFailed.
                    storeController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchase()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = extensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    /// <summary>
    /// The store calls this once initialization succeeds. From then on IsInitialized returns true.
    /// </summary>
    public void OnInitialized(IStoreController sc, IExtensionProvider ep)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized : PASS");

        // Overall Purchasing system, configured with products for this application.
        storeController = sc;
        // Store specific subsystem, for accessing device-specific store features.
        extensionProvider = ep;

        // This restore runs on every successful initialization. Anything restored is delivered
        // through ProcessPurchase like any other purchase.
        ep.GetExtension<IAppleExtensions>().RestoreTransactions((result) => { if (result) {
      // This does not mean anything was restored,
      // merely that the restoration process succeeded.
    } else {
      // Restoration failed.
    }
    });
    }


    public void OnInitializeFailed(InitializationFailureReason reason)
    {
        // Purchasing set-up has not succeeded. Check InitializationFailureReason for reason. Consider attempting
        // initialization again later.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + reason);
    }

    public void SendIAPInfo()
    {
        Debug.Log("SEnd");
        StartCoroutine(SendIAPInfoIE("test", "test", "test"));
        
    }

    /// <summary>
    /// The form field names pid, productid, purchasedate and transactionid must match what the
    /// server reads.
    /// </summary>
    private IEnumerator SendIAPInfoIE(string productid, string purchasedate, string transactionid)
    {
        // StartCoroutine runs this body synchronously up to the first yield. The form therefore
        // captures pid at the moment ProcessPurchase starts the coroutine.
        WWWForm form = new WWWForm();
        form.AddField("pid", pid);
        form.AddField("productid", productid);
        form.AddField("purchasedate", purchasedate);
        form.AddField("transactionid", transactionid);

        WWW www = new WWW(urlSaveIAPInfo, form);
        // This waits until the request finishes or fails. Nothing is retried, and ProcessPurchase
        // has already returned by this point.
        yield return www;

        if (string.IsNullOrEmpty(www.error))        // THIS IS SUCCESS PART
        {
        }
    }


    /// <summary>
    /// This always returns Complete, so the store will not deliver this purchase again. The reward
    /// must therefore be written to EncryptedPlayerPrefs before this method returns, which every
    /// case does synchronously. A product ID that matches no case grants nothing and is still
    /// completed.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

        // This starts true and is cleared only in a case's catch block. Only one case runs per
        // call, so the value never carries over between products.
        bool success = true;
        // A consumable product has been purchased by this user.
        var validator = new UnityEngine.Purchasing.Security.CrossPlatformValidator(UnityEngine.Purchasing.Security.GooglePlayTangle.Data(), UnityEngine.Purchasing.Security.AppleTangle.Data(), Application.bundleIdentifier);

        // Google Play yields one receipt entry, while Apple receipts may list several products.
        // Each entry starts its own server post.
        UnityEngine.Purchasing.Security.IPurchaseReceipt[] result = validator.Validate(args.purchasedProduct.receipt);

        switch (args.purchasedProduct.definition.id)
        {
            case productId1:
                try
                {
                    // On Google Play, result has a single product ID.
                    // On Apple stores, receipts contain multiple products.
                    foreach (UnityEngine.Purchasing.Security.IPurchaseReceipt productReceipt in result)
                    {
                        Debug.Log(productReceipt.productID);
                        Debug.Log(productReceipt.purchaseDate);
                        Debug.Log(productReceipt.transactionID);

                        //Send IAP info to server
                        StartCoroutine(SendIAPInfoIE(productReceipt.productID, productReceipt.purchaseDate.ToString(), productReceipt.transactionID));
                    }
                }
                catch (UnityEngine.Purchasing.Security.IAPSecurityException)
                {
                    Debug.Log("Invalid receipt, not unlocking content");
                    success = false;
                }

                if (success)
                {
                    Debug.Log("Receipt is valid. Contents:");


                    // A missing COIN key reads as 30. A first purchase therefore stores 30 +
                    // 1000000 = 1000030. COIN is an int, so the balance has a ceiling of
                    // 2147483647.
                    star = EncryptedPlayerPrefs.GetInt("COIN", 30);
                    star += 1000000;
                    EncryptedPlayerPrefs.SetInt("COIN", star);
                    // The stored value is already updated at this point. SetCoinTxt only refreshes
                    // the display.
                    GameCtrl.instance.SetCoinTxt();
                    GameCtrl.instance.ShowInfo("Success");

                }
                break;
            case productId2:
                try
                {
                    // On Google Play, result has a single product ID.
                    // On Apple stores, receipts contain multiple products.
                    foreach (UnityEngine.Purchasing.Security.IPurchaseReceipt productReceipt in result)
                    {
                        Debug.Log(productReceipt.productID);
                        Debug.Log(productReceipt.purchaseDate);
                        Debug.Log(productReceipt.transactionID);

                        //Send IAP info to server
                        StartCoroutine(SendIAPInfoIE(productReceipt.productID, productReceipt.purchaseDate.ToString(), productReceipt.transactionID));
                    }
                }
                catch (UnityEngine.Purchasing.Security.IAPSecurityException)
                {
                    Debug.Log("Invalid receipt, not unlocking content");
                    success = false;
                }

                if (success)
                {
                    Debug.Log("Receipt is valid. Contents:");

                    star = EncryptedPlayerPrefs.GetInt("COIN", 30);
                    star += 5000000;
                    EncryptedPlayerPrefs.SetInt("COIN", star);
                    GameCtrl.instance.SetCoinTxt();
                    GameCtrl.instance.ShowInfo("Success");
                }
                break;
            case productId3:

                star = EncryptedPlayerPrefs.GetInt("COIN", 30);
                star += 20000;
                EncryptedPlayerPrefs.SetInt("COIN", star);
                GameCtrl.instance.SetCoinTxt();
                GameCtrl.instance.ShowInfo("Success");

                break;
            case productId4:
                try
                {
                    // On Google Play, result has a single product ID.
                    // On Apple stores, receipts contain multiple products.
                    foreach (UnityEngine.Purchasing.Security.IPurchaseReceipt productReceipt in result)
                    {
                        Debug.Log(productReceipt.productID);
                        Debug.Log(productReceipt.purchaseDate);
                        Debug.Log(productReceipt.transactionID);

                        //Send IAP info to server
                        StartCoroutine(SendIAPInfoIE(productReceipt.productID, productReceipt.purchaseDate.ToString(), productReceipt.transactionID));
                    }
                }
                catch (UnityEngine.Purchasing.Security.IAPSecurityException)
                {
                    Debug.Log("Invalid receipt, not unlocking content");
                    success = false;
                }

                if (success)
                {
                    Debug.Log("Receipt is valid. Contents:");

                    // A missing DIAMOND key reads as 10. A first purchase therefore stores 10 +
                    // 1000 = 1010.
                    diamond = EncryptedPlayerPrefs.GetInt("DIAMOND", 10);
                    diamond += 1000;
                    EncryptedPlayerPrefs.SetInt("DIAMOND", diamond);
                    GameCtrl.instance.SetDiamondTxt();
                    GameCtrl.instance.ShowInfo("Success");
                }
                break;
            case productId5:
                try
                {
                    // On Google Play, result has a single product ID.
                    // On Apple stores, receipts contain multiple products.
                    foreach (UnityEngine.Purchasing.Security.IPurchaseReceipt productReceipt in result)
                    {
                        Debug.Log(productReceipt.productID);
                        Debug.Log(productReceipt.purchaseDate);
                        Debug.Log(productReceipt.transactionID);

                        //Send IAP info to server
                        StartCoroutine(SendIAPInfoIE(productReceipt.productID, productReceipt.purchaseDate.ToString(), productReceipt.transactionID));
                    }
                }
                catch (UnityEngine.Purchasing.Security.IAPSecurityException)
                {
                    Debug.Log("Invalid receipt, not unlocking content");
                    success = false;
                }

                if (success)
                {
                    Debug.Log("Receipt is valid. Contents:");

                    // This uses the same default as the other DIAMOND reads. A first purchase
                    // stores 10 + 5000 = 5010.
                    diamond = EncryptedPlayerPrefs.GetInt("DIAMOND", 10);
                    diamond += 5000;
                    EncryptedPlayerPrefs.SetInt("DIAMOND", diamond);
                    GameCtrl.instance.SetDiamondTxt();
                    GameCtrl.instance.ShowInfo("Success");
                }
                break;
            case productId6:

                diamond = EncryptedPlayerPrefs.GetInt("DIAMOND", 10);
                diamond += 10000;
                EncryptedPlayerPrefs.SetInt("DIAMOND", diamond);
                GameCtrl.instance.SetDiamondTxt();
                GameCtrl.instance.ShowInfo("Success");

                break;
            case productId7:
                try
                {
                    // On Google Play, result has a single product ID.
                    // On Apple stores, receipts contain multiple products.
                    foreach (UnityEngine.Purchasing.Security.IPurchaseReceipt productReceipt in result)
                    {
                        Debug.Log(productReceipt.productID);
                        Debug.Log(productReceipt.purchaseDate);
                        Debug.Log(productReceipt.transactionID);

                        //Send IAP info to server
                        StartCoroutine(SendIAPInfoIE(productReceipt.productID, productReceipt.purchaseDate.ToString(), productReceipt.transactionID));
                    }
                }
                catch (UnityEngine.Purchasing.Security.IAPSecurityException)
                {
                    Debug.Log("Invalid receipt, not unlocking content");
                    success = false;
                }

                if (success)
                {
                    Debug.Log("Receipt is valid. Contents:");

                    // The bound is inclusive, so this sets 36 keys, ITEM0 to ITEM35. WEAPONS is
                    // then set, which is the flag BuyWeaponSet checks.
                    for (int i = 0; i <= 35; i++)
                    {
                        EncryptedPlayerPrefs.SetInt("ITEM" + i, 1);
                    }
                    EncryptedPlayerPrefs.SetInt("WEAPONS", 1);
                    GameCtrl.instance.ShowInfo("Success");
                }
                break;
            case productId8:
                try
                {
                    // On Google Play, result has a single product ID.
                    // On Apple stores, receipts contain multiple products.
                    foreach (UnityEngine.Purchasing.Security.IPurchaseReceipt productReceipt in result)
                    {
                        Debug.Log(productReceipt.productID);
                        Debug.Log(productReceipt.purchaseDate);
                        Debug.Log(productReceipt.transactionID);

                        //Send IAP info to server
                        StartCoroutine(SendIAPInfoIE(productReceipt.productID, productReceipt.purchaseDate.ToString(), productReceipt.transactionID));
                    }
                }
                catch (UnityEngine.Purchasing.Security.IAPSecurityException)
                {
                    Debug.Log("Invalid receipt, not unlocking content");
                    success = false;
                }

                if (success)
                {
                    Debug.Log("Receipt is valid. Contents:");
                    GameCtrl.instance.BuyCoolTime();
                    GameCtrl.instance.ShowInfo("Success");
                }
                break;
            case productId9:
                try
                {
                    // On Google Play, result has a single product ID.
                    // On Apple stores, receipts contain multiple products.
                    foreach (UnityEngine.Purchasing.Security.IPurchaseReceipt productReceipt in result)
                    {
                        Debug.Log(productReceipt.productID);
                        Debug.Log(productReceipt.purchaseDate);
                        Debug.Log(productReceipt.transactionID);

                        //Send IAP info to server
                        StartCoroutine(SendIAPInfoIE(productReceipt.productID, productReceipt.purchaseDate.ToString(), productReceipt.transactionID));
                    }
                }
                catch (UnityEngine.Purchasing.Security.IAPSecurityException)
                {
                    Debug.Log("Invalid receipt, not unlocking content");
                    success = false;
                }

                if (success)
                {
                    Debug.Log("Receipt is valid. Contents:");

                    // The bound is inclusive, so this sets 62 keys, ITEM0 to ITEM61, a superset of
                    // the weapon range. WEAPONSET then blocks both BuyWeaponSet and BuyAllItemSet.
                    for (int i = 0; i <= 61; i++)
                    {
                        EncryptedPlayerPrefs.SetInt("ITEM" + i, 1);
                    }
                    EncryptedPlayerPrefs.SetInt("WEAPONSET", 1);
                    GameCtrl.instance.ShowInfo("Success");
                }
                break;
            case productId10:
                try
                {
                    // On Google Play, result has a single product ID.
                    // On Apple stores, receipts contain multiple products.
                    foreach (UnityEngine.Purchasing.Security.IPurchaseReceipt productReceipt in result)
                    {
                        Debug.Log(productReceipt.productID);
                        Debug.Log(productReceipt.purchaseDate);
                        Debug.Log(productReceipt.transactionID);

                        //Send IAP info to server
                        StartCoroutine(SendIAPInfoIE(productReceipt.productID, productReceipt.purchaseDate.ToString(), productReceipt.transactionID));
                    }
                }
                catch (UnityEngine.Purchasing.Security.IAPSecurityException)
                {
                    Debug.Log("Invalid receipt, not unlocking content");
                    success = false;
                }

                if (success)
                {
                    Debug.Log("Receipt is valid. Contents:");

                    // This updates both currencies, each with its own read, add, write and text
                    // refresh. A first purchase stores 30 + 15000000 = 15000030 for COIN and 10 +
                    // 20000 = 20010 for DIAMOND.
                    star = EncryptedPlayerPrefs.GetInt("COIN", 30);
                    star += 15000000;
                    EncryptedPlayerPrefs.SetInt("COIN", star);
                    GameCtrl.instance.SetCoinTxt();

                    diamond = EncryptedPlayerPrefs.GetInt("DIAMOND", 10);
                    diamond += 20000;
                    EncryptedPlayerPrefs.SetInt("DIAMOND", diamond);
                    GameCtrl.instance.SetDiamondTxt();

                    GameCtrl.instance.ShowInfo("Success");
                }
                break;
            case productId11:
                try
                {
                    // On Google Play, result has a single product ID.
                    // On Apple stores, receipts contain multiple products.
                    foreach (UnityEngine.Purchasing.Security.IPurchaseReceipt productReceipt in result)
                    {
                        Debug.Log(productReceipt.productID);
                        Debug.Log(productReceipt.purchaseDate);
                        Debug.Log(productReceipt.transactionID);

                        //Send IAP info to server
                        StartCoroutine(SendIAPInfoIE(productReceipt.productID, productReceipt.purchaseDate.ToString(), productReceipt.transactionID));
                    }
                }
                catch (UnityEngine.Purchasing.Security.IAPSecurityException)
                {
                    Debug.Log("Invalid receipt, not unlocking content");
                    success = false;
                }

                if (success)
                {
                    Debug.Log("Receipt is valid. Contents:");

                    // Unlike the other cases, this shows no Success message and refreshes no text.
                    // Only the ADBUY flag changes.
                    EncryptedPlayerPrefs.SetInt("ADBUY", 1);
                }
                break;
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// Nothing is granted and nothing is posted to the server. The storeSpecificId is logged, not
    /// the generic product ID.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }
    
}
