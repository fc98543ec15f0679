// Stand-in for the Tapjoy SDK wrapper (TJManager, TJSystem): placements and a currency balance held here.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Tapjoy
{
	public static class Placeholder { }
}

public static class TJSystem
{
	public static event Action<string> onPlacementClosed;
	public static event Action<bool, string, int> onCurrencyBalanceReceived;

	public static int balance { get; internal set; }

	// Test-only: the Tapjoy server credits the player with earned currency.
	public static void AddEarnedCurrencyForTest(int amount)
	{
		balance += amount;
	}

	internal static void Closed(string placement)
	{
		if (onPlacementClosed != null)
			onPlacementClosed(placement);
	}

	internal static void Balance(string currencyName)
	{
		if (onCurrencyBalanceReceived != null)
			onCurrencyBalanceReceived(true, currencyName, balance);
	}

	internal static void Clear()
	{
		onPlacementClosed = null;
		onCurrencyBalanceReceived = null;
	}
}

public class TJManager : MonoBehaviour
{
	public static TJManager system { get; private set; }

	string currencyName = "Tokens";
	public bool isDummy { get; }
	public bool isInitialised { get; private set; }
	public bool isRequestingPlacement { get; private set; }
	HashSet<string> available = new HashSet<string>();

	void Awake()
	{
		system = this;
		TJSystem.Clear();
	}

	IEnumerator Later(Action action)
	{
		yield return null;
		action();
	}

	/// <summary>
	/// Init contacts no server here, unlike Tapjoy's SDK, which connects first.
	/// </summary>
	public void Init()
	{
		StartCoroutine(Later(() => isInitialised = true));
	}

	public bool RequestCurrencyBalance()
	{
		if (!isInitialised)
			return false;
		StartCoroutine(Later(() => TJSystem.Balance(currencyName)));
		return true;
	}

	/// <summary>
	/// Spending only lowers the balance kept here, and does nothing when the balance is too low;
	/// Tapjoy's own SDK spends managed currency through its server.
	/// </summary>
	public void SpendCurrency(int amount)
	{
		if (amount <= TJSystem.balance)
			TJSystem.balance -= amount;
	}

	public bool IsPlacementAvailable(string placement)
	{
		return available.Contains(placement);
	}

	public void RequestPlacement(string placement, Action<bool, string> onComplete = null)
	{
		isRequestingPlacement = true;
		StartCoroutine(Later(() =>
		{
			if (isInitialised)
				available.Add(placement);
			if (onComplete != null)
				onComplete(isInitialised, placement);
			isRequestingPlacement = false;
		}));
	}

	public void ShowPlacement(string placement, Action<string> onComplete = null)
	{
		if (!available.Remove(placement))
			return;
		Player.Log.WriteLine("Tapjoy: " + placement + " shown");
		StartCoroutine(Later(() =>
		{
			TJSystem.Closed(placement);
			if (onComplete != null)
				onComplete(placement);
		}));
	}

	public void ActionComplete(string actionId)
	{
		Player.Log.WriteLine("Tapjoy action complete: " + actionId);
	}
}
