using System;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Buys the diamond packs and the welcome pack. On iOS the StoreKit path of InAppPurchase_IOS is
/// used; elsewhere Unity IAP. The store is set up once for the whole game and shared by every
/// InAppPurchaseManager (the shop and the pop-up shops each carry one). What a paid purchase gives
/// is decided by the store's product, as on iOS: the pack's diamonds (and setting 137 "diamonds
/// bought"), or for the welcome pack 500 diamonds, setting 900 and the light sword (350 more
/// diamonds when the sword is already owned). The game is saved right after. A failed purchase
/// shows a notice.
/// </summary>
public class InAppPurchaseManager : MonoBehaviour
{
	/// <summary>
	/// Product index 1 to 8 as the shop passes it; index 0 is unused.
	/// </summary>
	private static readonly string[] PRODUCT_IDS = {
		string.Empty,
		"magiccrystal_80",
		"magiccrystal_200",
		"magiccrystal_550",
		"magiccrystal_1300",
		"magiccrystal_3000",
		"magiccrystal_7000",
		"magiccrystal_18000",
		"welcomepack_1"
	};
	private const string WELCOME_PACK = "welcomepack_1";
	private const string CRYSTAL_PREFIX = "magiccrystal_";
	private const int WELCOME_PACK_DIAMONDS = 500;
	private const int WELCOME_PACK_SWORD_OWNED_DIAMONDS = 350;
	private const int LIGHT_SWORD_ID = 1011;

	private static IStoreController storeController;
	private static IExtensionProvider storeExtensions;
	private static bool isInitializing = false;
	private static bool isPurchasing = false;
	private static InAppPurchaseManager instance;

	/// <summary>
	/// The first manager to wake; when the scene has none, a bare one is made.
	/// </summary>
	public static InAppPurchaseManager GetInstance()
	{
		if (instance == null) {
			instance = new GameObject ("InAppPurchaseManager").AddComponent<InAppPurchaseManager> ();
		}
		return instance;
	}

	void Awake()
	{
		if (instance == null) {
			instance = this;
		}
		if (UseStoreKit () == null) {
			InitializePurchasing ();
		}
	}

	void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	/// <summary>
	/// Starts buying product productIndex (1 to 7 the diamond packs, 8 the welcome pack). The
	/// diamonds and price are what the shop shows; the amount given comes from the product bought.
	/// A request while another purchase is running is ignored.
	/// </summary>
	public void InAppPurchaseRequest(int productIndex, ObscuredDouble diamonds, ObscuredDouble price, Vector3 buttonPosition)
	{
		Debug.Log ("InAppPurchaseRequest " + productIndex + ": " + (double)diamonds + " diamonds for " + (double)price);
		InAppPurchase_IOS storeKit = UseStoreKit ();
		if (storeKit != null) {
			storeKit.InAppPurchaseRequest (productIndex, buttonPosition);
			return;
		}
		if (productIndex < 1 || productIndex >= PRODUCT_IDS.Length || isPurchasing) {
			return;
		}
		if (storeController == null) {
			InitializePurchasing ();
		}
		Product product = storeController == null ? null : storeController.products.WithID (PRODUCT_IDS [productIndex]);
		if (product == null || !product.availableToPurchase) {
			OnPurchaseFailed (PRODUCT_IDS [productIndex], PurchaseFailureReason.ProductUnavailable);
			return;
		}
		isPurchasing = true;
		storeController.InitiatePurchase (product.definition.id);
	}

	/// <summary>
	/// Restores earlier purchases; the store delivers each one again as a purchase.
	/// </summary>
	public void RecoverLastItem()
	{
		InAppPurchase_IOS storeKit = UseStoreKit ();
		if (storeKit != null) {
			storeKit.RecoverLastItem ();
			return;
		}
		if (storeExtensions == null) {
			InitializePurchasing ();
		}
		if (storeExtensions == null) {
			OnPurchaseFailed (string.Empty, PurchaseFailureReason.PurchasingUnavailable);
			return;
		}
		storeExtensions.GetExtension<IAppleExtensions> ().RestoreTransactions (delegate(bool result) {
			Debug.Log ("RestoreTransactions: " + result);
		});
	}

	private static InAppPurchase_IOS UseStoreKit()
	{
		if (Application.platform != RuntimePlatform.IPhonePlayer) {
			return null;
		}
		return FindObjectOfType<InAppPurchase_IOS> ();
	}

	private static void InitializePurchasing()
	{
		if (storeController != null || isInitializing) {
			return;
		}
		isInitializing = true;
		ConfigurationBuilder builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
		for (int i = 1; i < PRODUCT_IDS.Length; i++) {
			builder.AddProduct (PRODUCT_IDS [i], PRODUCT_IDS [i] == WELCOME_PACK ? ProductType.NonConsumable : ProductType.Consumable);
		}
		UnityPurchasing.Initialize (new StoreListener (), builder);
	}

	/// <summary>
	/// Gives what the product holds. A welcome pack that was already given (setting 900) and comes
	/// back on a restore only makes sure the light sword is owned.
	/// </summary>
	private static void FinishPurchase(string productId)
	{
		isPurchasing = false;
		GameProfile profile = StaticDataManager.getInstance ().GetGameProfile ();
		if (productId.StartsWith (CRYSTAL_PREFIX)) {
			int amount = int.Parse (productId.Substring (CRYSTAL_PREFIX.Length));
			StaticDataManager.addUserSettingMapValue (GameKey.UserSettingMapItem.GameAchiOrStatis_DiamondPurchased, amount);
			StaticDataManager.getInstance ().AddDiamondValue (amount);
		} else if (productId == WELCOME_PACK) {
			bool alreadyGiven = StaticDataManager.getUserSettingMapItem (GameKey.UserSettingMapItem.InAppPurchase_WelcomePack).getItemValue () >= 1;
			if (!alreadyGiven) {
				StaticDataManager.addUserSettingMapValue (GameKey.UserSettingMapItem.InAppPurchase_WelcomePack, 1);
				StaticDataManager.getInstance ().AddDiamondValue (WELCOME_PACK_DIAMONDS);
			}
			try {
				GameWeapon lightSword = profile.getMainHeroMap () [1].getWeaponMap () [LIGHT_SWORD_ID];
				if (lightSword.getGameWeaponLevel () <= 0) {
					lightSword.setGameWeaponLevel (1);
				} else if (!alreadyGiven) {
					StaticDataManager.getInstance ().AddDiamondValue (WELCOME_PACK_SWORD_OWNED_DIAMONDS);
				}
			} catch (Exception ex) {
				Debug.LogError (ex.ToString ());
			}
			if (WelcomePack.GetInstance () != null) {
				WelcomePack.GetInstance ().ExitPage ();
			}
		} else {
			Debug.LogError ("InAppPurchaseManager: unknown product " + productId);
			return;
		}
		SaveDataManager.SaveGame_Now ();
	}

	private static void OnPurchaseFailed(string productId, PurchaseFailureReason reason)
	{
		isPurchasing = false;
		Debug.Log ("Transaction Failed: " + productId + " " + reason);
		PopUpBoardScript.CallNoticeBox (GameText.getInstance ().Notice_notice, "Transaction Failed: " + reason, delegate {});
	}

	/// <summary>
	/// Receives the store's answers for every manager.
	/// </summary>
	private class StoreListener : IStoreListener
	{
		public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			isInitializing = false;
			storeController = controller;
			storeExtensions = extensions;
		}

		public void OnInitializeFailed(InitializationFailureReason error)
		{
			isInitializing = false;
			Debug.LogError ("In-app purchasing failed to initialize: " + error);
		}

		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
		{
			FinishPurchase (e.purchasedProduct.definition.id);
			return PurchaseProcessingResult.Complete;
		}

		public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
		{
			InAppPurchaseManager.OnPurchaseFailed (product == null ? string.Empty : product.definition.id, reason);
		}
	}
}
