// Stand-in for Stan's iOS Native StoreKit side (global namespace): IOSInAppPurchaseManager and its
// results. The store loads the product ids it was given, but a purchase is answered UNPAID: the
// transaction fails as cancelled. Only a test's own call to AnswerPaidForTests(true) makes it
// answer paid (Purchased, and a receipt that verifies). Answers come on the next frame.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public enum InAppPurchaseState { Purchased, Restored, Deferred, Failed }

public class IOSProductTemplate
{
	public string Id;
}

public class IOSStoreKitResult : ISN_Result
{
	public string ProductIdentifier;
	public InAppPurchaseState State;
	public string Receipt = string.Empty;
	public string TransactionIdentifier = string.Empty;

	public IOSStoreKitResult(string productIdentifier, InAppPurchaseState state, ISN_Error error) : base(error)
	{
		ProductIdentifier = productIdentifier;
		State = state;
	}
}

public class IOSStoreKitVerificationResponse
{
	/// <summary>0 when the receipt is valid, as Apple's verification server answers.</summary>
	public int status;
	public string receipt;
	public string productIdentifier;
	public string originalJSON;
}

public class IOSInAppPurchaseManager : ISN_Singleton<IOSInAppPurchaseManager>
{
	public static Action<ISN_Result> OnStoreKitInitComplete = delegate { };
	public static Action<IOSStoreKitResult> OnTransactionComplete = delegate { };
	public static Action<IOSStoreKitVerificationResponse> OnVerificationComplete = delegate { };
	public static Action<bool> OnPurchasesStateSettingsLoaded = delegate { };

	private static bool answerPaid;

	static IOSInAppPurchaseManager()
	{
		// every engine reset goes back to unpaid
		Engine.OnReset += () => answerPaid = false;
	}

	/// <summary>For tests only: makes purchases answer paid (true) or unpaid (false, the default).</summary>
	public static void AnswerPaidForTests(bool paid)
	{
		answerPaid = paid;
	}

	public List<IOSProductTemplate> products = new List<IOSProductTemplate>();
	public bool IsStoreLoaded;
	public bool IsWaitingLoadResult;
	public bool IsInAppPurchasesEnabled = true;

	private readonly List<string> productIds = new List<string>();
	private readonly List<IOSStoreKitResult> purchased = new List<IOSStoreKitResult>();
	private IOSStoreKitResult lastPurchase;

	public void addProductId(string productId)
	{
		if (!productIds.Contains(productId))
			productIds.Add(productId);
	}

	public void loadStore()
	{
		if (IsStoreLoaded || IsWaitingLoadResult)
			return;
		IsWaitingLoadResult = true;
		Engine.RunOnMainThread(() =>
		{
			products = new List<IOSProductTemplate>();
			foreach (string id in productIds)
				products.Add(new IOSProductTemplate { Id = id });
			IsWaitingLoadResult = false;
			IsStoreLoaded = true;
			OnStoreKitInitComplete(new ISN_Result(true));
		});
	}

	public void RequestInAppSettingState()
	{
		Engine.RunOnMainThread(() => OnPurchasesStateSettingsLoaded(IsInAppPurchasesEnabled));
	}

	public void buyProduct(string productId)
	{
		bool paid = answerPaid;
		Engine.RunOnMainThread(() =>
		{
			IOSStoreKitResult result;
			if (paid)
			{
				result = new IOSStoreKitResult(productId, InAppPurchaseState.Purchased, null);
				result.TransactionIdentifier = Guid.NewGuid().ToString("N");
				result.Receipt = Convert.ToBase64String(Encoding.UTF8.GetBytes(productId + ":" + result.TransactionIdentifier));
				lastPurchase = result;
				purchased.Add(result);
			}
			else
			{
				// SKErrorPaymentCancelled
				result = new IOSStoreKitResult(productId, InAppPurchaseState.Failed, new ISN_Error(2, "Payment cancelled"));
			}
			OnTransactionComplete(result);
		});
	}

	/// <summary>Gives back the purchases made (none when unpaid) as Restored.</summary>
	public void RestorePurchases()
	{
		List<IOSStoreKitResult> list = new List<IOSStoreKitResult>(purchased);
		Engine.RunOnMainThread(() =>
		{
			foreach (IOSStoreKitResult p in list)
			{
				IOSStoreKitResult r = new IOSStoreKitResult(p.ProductIdentifier, InAppPurchaseState.Restored, null);
				r.TransactionIdentifier = p.TransactionIdentifier;
				r.Receipt = p.Receipt;
				lastPurchase = r;
				OnTransactionComplete(r);
			}
		});
	}

	/// <summary>
	/// Checks the last purchase's receipt (no server is asked): status 0 for a receipt of this
	/// store, 21002 (no valid receipt) when there was no paid purchase.
	/// </summary>
	public void VerifyLastPurchase(string verificationURL)
	{
		IOSStoreKitResult last = lastPurchase;
		Engine.RunOnMainThread(() =>
		{
			IOSStoreKitVerificationResponse resp = new IOSStoreKitVerificationResponse();
			if (last == null)
			{
				resp.status = 21002;
				resp.receipt = string.Empty;
				resp.productIdentifier = string.Empty;
				resp.originalJSON = "{\"status\":21002}";
			}
			else
			{
				resp.status = 0;
				resp.receipt = last.Receipt;
				resp.productIdentifier = last.ProductIdentifier;
				resp.originalJSON = "{\"receipt\":{\"product_id\":\"" + last.ProductIdentifier + "\",\"transaction_id\":\"" + last.TransactionIdentifier + "\"},\"status\":0}";
			}
			OnVerificationComplete(resp);
		});
	}
}
