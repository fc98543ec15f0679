// Stand-in for the studio's billing wrapper (IAP, IAPManager, GoogleV2IAP): answers unpaid unless a test says otherwise.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IAP
{
	public enum PurchaseResult { Success, Failed, Cancelled }

	public class Product
	{
		public string id, price, formattedPrice, currencyCode;
		public bool isConsumable;
		public long? purchaseState;
	}

	public class Transaction
	{
		public string productId, receipt;
		public int quantity;
	}

	public class ProductList : List<Product> { }

	public class TransactionList : List<Transaction> { }
}

public static class GoogleV2IAP
{
	internal static Action<bool, IAP.TransactionList> restoreHandler;
	internal static Func<bool> readyToRestore;

	public static void SetRestoreTransactionsCompletionHandler(Action<bool, IAP.TransactionList> handler)
	{
		restoreHandler = handler;
	}

	public static void SetReadyToRestoreAction(Func<bool> ready)
	{
		readyToRestore = ready;
	}
}

public class IAPManager : MonoBehaviour
{
	public static IAPManager system { get; private set; }

	// Test-only: the store takes payment, so a purchase succeeds.
	public static bool answerPaidForTest;

	// Test-only: the products the store holds as owned by the player; none otherwise.
	public static List<string> ownedForTest = new List<string>();

	HashSet<string> listed = new HashSet<string>();
	int orders;
	bool restoredAtStart;

	void Awake()
	{
		system = this;
	}

	// Google billing restores what is owned once the game says it is ready.
	void Update()
	{
		if (!restoredAtStart && GoogleV2IAP.restoreHandler != null && GoogleV2IAP.readyToRestore != null && GoogleV2IAP.readyToRestore())
		{
			restoredAtStart = true;
			GoogleV2IAP.restoreHandler(true, Owned());
		}
	}

	static IAP.TransactionList Owned()
	{
		IAP.TransactionList owned = new IAP.TransactionList();
		foreach (string id in ownedForTest)
		{
			IAP.Transaction t = new IAP.Transaction();
			t.productId = id;
			t.quantity = 1;
			owned.Add(t);
		}
		Player.Log.WriteLine("Billing: restore returned " + (owned.Count == 0 ? "nothing" : string.Join(", ", ownedForTest)));
		return owned;
	}

	IEnumerator Later(Action action)
	{
		yield return null;
		action();
	}

	public bool Request(string[] productIds, Action<bool, string, IAP.ProductList> onComplete)
	{
		if (productIds == null)
			return false;
		StartCoroutine(Later(() =>
		{
			IAP.ProductList list = new IAP.ProductList();
			foreach (string id in productIds)
			{
				IAP.Product p = new IAP.Product();
				p.id = id;
				p.price = p.formattedPrice = "$0.99";
				p.currencyCode = "USD";
				list.Add(p);
				listed.Add(id);
			}
			onComplete(true, null, list);
		}));
		return true;
	}

	// Unpaid: a listed product is cancelled at the payment step, anything else fails.
	public bool Purchase(IAP.Product product, Action<IAP.PurchaseResult, string, IAP.Transaction> onComplete)
	{
		bool known = product != null && listed.Contains(product.id);
		StartCoroutine(Later(() =>
		{
			if (known && answerPaidForTest)
			{
				IAP.Transaction t = new IAP.Transaction();
				t.productId = product.id;
				t.quantity = 1;
				t.receipt = product.id + "." + (++orders);
				onComplete(IAP.PurchaseResult.Success, null, t);
			}
			else if (known)
				onComplete(IAP.PurchaseResult.Cancelled, "payment not taken", null);
			else
				onComplete(IAP.PurchaseResult.Failed, "unknown product", null);
		}));
		return true;
	}

	public bool Restore(Action<bool, string, IAP.TransactionList> onComplete)
	{
		StartCoroutine(Later(() => onComplete(true, null, Owned())));
		return true;
	}
}
