/*
 * Drives iOS in-app purchases of seven crystal packs and a welcome pack through the
 * IOSInAppPurchaseManager singleton. On iPhone, Start calls init, which registers the eight
 * product ids, hooks the init, transaction and verification events, and loads the store. Init
 * completion then asks for the device's purchase setting. InAppPurchaseRequest maps a button
 * number from 1 to 8 to a product and starts the purchase; isPurchasing stays set until
 * FinishPurchase_DiamondToUser clears it. A purchased or restored transaction triggers receipt
 * verification, and OnVerificationComplete filters repeats before crystals are emitted and
 * statistics recorded.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;
using DataObject;
using UnityEngine;
using LitJson;

public class InAppPurchase_IOS : MonoBehaviour {

    /// <summary>
    /// Product ids registered with the store and later compared with the verified product
    /// identifier. The number after "magiccrystal_" is ten times the crystals emitted; for example,
    /// magiccrystal_550 emits 55.
    /// </summary>
    private const  string magiccrystal_80    = "magiccrystal_80";
    private const  string magiccrystal_200   = "magiccrystal_200";
    private const  string magiccrystal_550   = "magiccrystal_550";
    private const  string magiccrystal_1300  = "magiccrystal_1300";
    private const  string magiccrystal_3000  = "magiccrystal_3000";
    private const  string magiccrystal_7000  = "magiccrystal_7000";
    private const  string magiccrystal_18000 = "magiccrystal_18000";
    private const  string welcomepack_1      = "welcomepack_1";

    /// <summary>
    /// Set when a request maps to a product. It is cleared only by the default case in
    /// InAppPurchaseRequest and at the end of FinishPurchase_DiamondToUser.
    /// </summary>
    private   bool isPurchasing = false;
    /// <summary>
    /// Button position of the latest request, used as the start point for emitted crystals. Every
    /// request overwrites it, including one that is dropped because a purchase is already running.
    /// </summary>
    private Vector3 startPost;
    static   string purchaseProductID = string.Empty;
    /// <summary>
    /// Receipts handled in this run, kept in memory only, so the list starts empty after a restart.
    /// The persisted last-receipt key covers the most recent receipt across runs.
    /// </summary>
    static   List<string>   listOfPurchase = new List<string>();

    /// <summary>
    /// Becomes true only after the store has loaded and purchases are enabled on the device.
    /// </summary>
    static bool IsInitialized = false;

    void Start() {
        if(Application.platform == RuntimePlatform.IPhonePlayer) {
            init();
        }
    }

    /// <summary>
    /// Инициализация InAppPurchase
    /// </summary>
    public void init() {
        //check if init is alreader - ignore all subsequent calls
        if (ISN_Singleton<IOSInAppPurchaseManager>.Instance.IsStoreLoaded == false && ISN_Singleton<IOSInAppPurchaseManager>.Instance.IsWaitingLoadResult == false) {

            //We should always call StoreKitBinding.instance.addProductId before StoreKitBinding.instance.loadStore, if we want to get info about this products
            //The best way to do so is to add all product Ids in just one request
            ISN_Singleton<IOSInAppPurchaseManager>.instance.addProductId(magiccrystal_80);

            ISN_Singleton<IOSInAppPurchaseManager>.instance.addProductId(magiccrystal_200);

            ISN_Singleton<IOSInAppPurchaseManager>.instance.addProductId(magiccrystal_550);

            ISN_Singleton<IOSInAppPurchaseManager>.instance.addProductId(magiccrystal_1300);

            ISN_Singleton<IOSInAppPurchaseManager>.instance.addProductId(magiccrystal_3000);

            ISN_Singleton<IOSInAppPurchaseManager>.instance.addProductId(magiccrystal_7000);

            ISN_Singleton<IOSInAppPurchaseManager>.instance.addProductId(magiccrystal_18000);

            ISN_Singleton<IOSInAppPurchaseManager>.instance.addProductId(welcomepack_1);

            //Action which will be fired once SaveKit will complete initialization
            IOSInAppPurchaseManager.OnStoreKitInitComplete += OnStoreKitInitComplete;

            //Action which will be dispatched when transaction comes to StoreKit, you should always listehn this action in any situation.
            IOSInAppPurchaseManager.OnTransactionComplete   += OnTransactionComplete;

            //Action which will be fired once server responds from verification server
            IOSInAppPurchaseManager.OnVerificationComplete  += OnVerificationComplete;

            //Init IOSPurchaseMenager and load all availible products inforamtion
            ISN_Singleton<IOSInAppPurchaseManager>.instance.loadStore();
        }
    }

    private static void OnStoreKitInitComplete(ISN_Result result) {
        // Unsubscribes itself first, so it runs once per subscription. On success it subscribes to
        // the settings event before making the request, so the reply has a handler when it
        // arrives.
        IOSInAppPurchaseManager.OnStoreKitInitComplete -= OnStoreKitInitComplete;

        if (result.IsSucceeded) {
            Debug.Log("StoreKit Init Succeeded" + "Available products count: " + ISN_Singleton<IOSInAppPurchaseManager>.instance.products.Count);
            IOSInAppPurchaseManager.OnPurchasesStateSettingsLoaded += OnPurchasesStateSettingsLoaded;
            ISN_Singleton<IOSInAppPurchaseManager>.Instance.RequestInAppSettingState();
        } else {
            Debug.Log("StoreKit Init Failed" + "Error code: " + result.Error.Code + "\n" + "Error description:" + result.Error.Description);
        }
    }

    /// <summary>
    /// 当用户介面状态发生变动时
    /// </summary>
    /// <param name="IsInAppPurchasesEnabled">If set to <c>true</c> is in app purchases enabled.</param>
    private static void OnPurchasesStateSettingsLoaded(bool IsInAppPurchasesEnabled) {
        // Also unsubscribes itself; the enabled state is read from the manager's property, not
        // from the parameter.
        IOSInAppPurchaseManager.OnPurchasesStateSettingsLoaded -= OnPurchasesStateSettingsLoaded;
        if (!ISN_Singleton<IOSInAppPurchaseManager>.Instance.IsInAppPurchasesEnabled) {
            IOSNativePopUpManager.showMessage("Payments Settings State", "Payments is Disabled");
        }
        else {
            IsInitialized = true;
        }
    }

    /// <summary>
    /// 內購入口
    /// </summary>
    public void InAppPurchaseRequest(int productId, Vector3 buttonPost) {
        startPost = buttonPost;

        Debug.Log ("InAppPurchaseRequest  :   " + productId);
        // A request made while a purchase is open is dropped. An id outside 1 to 8 reaches the
        // default case, which clears the flag again so the next tap can proceed.
        if (isPurchasing) {
            return;
        }
        isPurchasing = true;
        switch (productId) {
            case 1:
                buyItem(magiccrystal_80);
                break;
            case 2:
                buyItem(magiccrystal_200);
                break;
            case 3:
                buyItem(magiccrystal_550);
                break;
            case 4:
                buyItem(magiccrystal_1300);
                break;
            case 5:
                buyItem(magiccrystal_3000);
                break;
            case 6:
                buyItem(magiccrystal_7000);
                break;
            case 7:
                buyItem(magiccrystal_18000);
                break;
            case 8:
                buyItem(welcomepack_1);
                break;
            default:
                isPurchasing = false;
            break;
        }
    }

    /// <summary>
    /// Buy product with specified ID
    /// </summary>
    /// <param name="productId">Product identifier.</param>
    public static void buyItem(string productId) {
            ISN_Singleton<IOSInAppPurchaseManager>.instance.buyProduct(productId);
    }

    private static void OnTransactionComplete(IOSStoreKitResult response) {
        // Crystals are not granted here. For Purchased or Restored, the switch asks for
        // verification against the production endpoint and then the sandbox endpoint; Deferred and
        // Failed only log. Granting happens in OnVerificationComplete.
        Debug.Log("OnTransactionComplete: " + response.ProductIdentifier);
        Debug.Log("OnTransactionComplete: state: " + response.State);
        Debug.Log("OnTransactionComplete: Receipt: " + response.Receipt);
        Debug.Log("OnTransactionComplete: TransactionIdentifier: " + response.TransactionIdentifier);

        switch (response.State) {
            case InAppPurchaseState.Purchased:
                ISN_Singleton<IOSInAppPurchaseManager>.Instance.VerifyLastPurchase("https://buy.itunes.apple.com/verifyReceipt");
                ISN_Singleton<IOSInAppPurchaseManager>.Instance.VerifyLastPurchase("https://sandbox.itunes.apple.com/verifyReceipt");
                break;

            case InAppPurchaseState.Restored:
                ISN_Singleton<IOSInAppPurchaseManager>.Instance.VerifyLastPurchase("https://buy.itunes.apple.com/verifyReceipt");
                ISN_Singleton<IOSInAppPurchaseManager>.Instance.VerifyLastPurchase("https://sandbox.itunes.apple.com/verifyReceipt");
                Debug.Log("Transaction Restored ");
                break;

            case InAppPurchaseState.Deferred:
                Debug.Log("Transaction Deferred ");
                break;

            case InAppPurchaseState.Failed:
                Debug.Log("Transaction failed with error, code: " + response.Error.Code);
                Debug.Log("Transaction failed with error, description: " + response.Error.Description);
                break;
        }

        // Logs the outcome in one line; a failed transaction is therefore logged a second time.
        if (response.State == InAppPurchaseState.Failed) {
            Debug.Log("Transaction Failed" + "Error code: " + response.Error.Code + "\n" + "Error description:" + response.Error.Description);
		}
		else {
			Debug.Log("Store Kit Response" + "product " + response.ProductIdentifier + " state: " + response.State.ToString());
		}
	}

    // 恢復交易
    public void RecoverLastItem() {
        // Restored transactions arrive in OnTransactionComplete in the Restored state and take the
        // same verification path as new purchases.
        ISN_Singleton<IOSInAppPurchaseManager>.Instance.RestorePurchases();
    }

    // 驗證此項購買
    private void OnVerificationComplete(IOSStoreKitVerificationResponse resp) {
        // Only a status of 0 goes on. A non-empty receipt already in listOfPurchase returns early;
        // otherwise the receipt is recorded. If both verify calls for one purchase reply with
        // status 0, the second reply is dropped here.
        if (resp.status == 0) {
            if (resp.receipt != null && resp.receipt != string.Empty && listOfPurchase.Contains(resp.receipt)) {
                return;
            }

            listOfPurchase.Add(resp.receipt);

            // apple json data
            string originalJson = resp.originalJSON;
            // Strips the receipt wrapper and every closing brace, then splits on commas. For
            // example, {"receipt":{"a":1},"status":0} becomes the pieces "a":1 and "status":0.
            originalJson = originalJson.Replace("{\"receipt\":{", string.Empty).Replace("}", string.Empty);
            string[] splitString = originalJson.Split(new char[]{','});

            bool execute = true;

            // 獲得專屬id
            string useId = PlayerPrefs.GetString("USER_UNIQUE_ID").Replace("-", string.Empty);

            // 防止同一筆交易流程重跑, 重複給圖片資源
            string receipt = resp.receipt;
            // Persisted across runs but holds only the last receipt granted. A repeat of that
            // receipt is refused even after a restart, while older receipts are caught only by
            // listOfPurchase within the same run.
            string key     = "IOS_LastPurchase_Receipt?encrypt=true&password="+useId;
            if (ES2.Exists(key)) {
                string lastReceipt = ES2.Load<string>(key);
                if (receipt.Equals(lastReceipt)) {
                    execute = false;
                }
            }

            // 檢查是否為購買成功
            foreach (string tmp in splitString) {
                // Any piece that mentions status without containing exactly "status":0 cancels the
                // grant. A value such as 1, or a space after the colon, counts as failure.
                if(tmp.Contains("status") && !tmp.Contains("\"status\":0")) {
                    execute = false;
                    Debug.Log("status : " + execute);
                }
            }

            if (execute == true) {
                // Saves the receipt before granting, so the same receipt arriving later is stopped
                // by the check above.
                ES2.Save<string>(receipt , key);
                FinishPurchase_DiamondToUser(resp);
            }
        }
    }

    private void FinishPurchase_DiamondToUser(IOSStoreKitVerificationResponse resp) {
        Debug.Log("originalJSON : " + resp.originalJSON);
        DiamondEmitterManager2D diamondEmitter = GameObject.Find("DiamondEmitter2D").GetComponent<DiamondEmitterManager2D>();

        // Counts the purchase using the number taken from the product id, so magiccrystal_1300
        // adds 1300 while 130 crystals are emitted. The welcome pack id does not match here and
        // adds nothing to this statistic.
        if (resp.productIdentifier.Contains("magiccrystal_")) {
            StaticDataManager.addUserSettingMapValue(GameKey.UserSettingMapItem.GameAchiOrStatis_DiamondPurchased,int.Parse(resp.productIdentifier.Replace("magiccrystal_", string.Empty)));
        }

        switch (resp.productIdentifier) {
            // 8魔石
            case magiccrystal_80:
                diamondEmitter.EmitNoRandom(8 , startPost , 10 , false);
            break;

            // 20魔石
            case magiccrystal_200:
                diamondEmitter.EmitNoRandom(20 , startPost , 10 , false);
            break;

            // 55魔石
            case magiccrystal_550:
                diamondEmitter.EmitNoRandom(55 , startPost, 10 , false);
            break;

            // 130魔石
            case magiccrystal_1300:
                diamondEmitter.EmitNoRandom(130 , startPost , 10 , false);
            break;

            // 300魔石
            case magiccrystal_3000:
                diamondEmitter.EmitNoRandom(300 , startPost , 10 , false);
            break;

            // 700魔石
            case magiccrystal_7000:
                diamondEmitter.EmitNoRandom(700 , startPost , 10 , false);
            break;

            // 1800魔石
            case magiccrystal_18000:
                diamondEmitter.EmitNoRandom(1800 , startPost , 10 , false);
            break;

            // 新手專案
            case welcomepack_1:
                diamondEmitter.EmitNoRandom(50 , startPost , 10 , false);
                // The welcome pack emits 50 crystals and adds 1 to its purchase count. It sets
                // weapon 1011 of main hero 1 to level 1 if its level is 0 or below; otherwise it
                // emits 350 more crystals instead. A failed lookup is caught and logged, and the
                // welcome page still closes.
                GameProfile    gameProfile     = StaticDataManager.getInstance().GetGameProfile();
                StaticDataManager.addUserSettingMapValue(GameKey.UserSettingMapItem.InAppPurchase_WelcomePack, 1);

                try {
                    GameWeapon     lightSword      = gameProfile.getMainHeroMap()[1].getWeaponMap()[1011];
                    if (lightSword.getGameWeaponLevel() <= 0) {
                        lightSword.setGameWeaponLevel(1);
                    } else {
                        diamondEmitter.EmitNoRandom(350 , startPost , 1 , false);
                    }
                } catch(Exception ex) {
                    Debug.LogError(ex.ToString());
                }

                if(WelcomePack.GetInstance() != null) {
                    WelcomePack.GetInstance().ExitPage();
                }

                break;

            default:
                // An unknown product id emits nothing; the flag is cleared here and again after
                // the switch.
                isPurchasing = false;
                break;
        }

        isPurchasing = false;
    }
}
