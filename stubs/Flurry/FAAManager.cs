// Stand-in for the studio's Flurry analytics-and-ads wrapper (FAA, FAAManager, FAARewards): events kept and printed, ads fetched and shown.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FAA
{
	public enum AdType { BannerTop, Fullscreen }

	public class EventParameters : Dictionary<string, string> { }
}

public static class FAARewards
{
	public static Action onRewardGiven;
	public static int numRewards;
}

public class FAAManager : MonoBehaviour
{
	public static FAAManager system { get; private set; }

	public List<KeyValuePair<string, FAA.EventParameters>> events = new List<KeyValuePair<string, FAA.EventParameters>>();
	string bannerShown;
	HashSet<string> fetched = new HashSet<string>();

	void Awake()
	{
		system = this;
	}

	IEnumerator Later(Action action)
	{
		yield return null;
		action();
	}

	public void SetUserInfo(string userId)
	{
	}

	/// <summary>
	/// Unlike Flurry, whose fetch goes to its ad servers and can fail, this stub reports success
	/// for every ad space one frame later.
	/// </summary>
	public void FetchAd(string adSpace, FAA.AdType adType, Action<bool, string> onComplete)
	{
		StartCoroutine(Later(() =>
		{
			fetched.Add(adSpace);
			onComplete(true, adSpace);
		}));
	}

	public void ShowBannerAd(string adSpace, FAA.AdType adType)
	{
		if (fetched.Contains(adSpace))
		{
			bannerShown = adSpace;
			Player.Log.WriteLine("Flurry " + adType + " ad shown: " + adSpace);
		}
	}

	public void RemoveAd(string adSpace)
	{
		fetched.Remove(adSpace);
		if (bannerShown == adSpace)
		{
			bannerShown = null;
			Player.Log.WriteLine("Flurry ad removed: " + adSpace);
		}
	}

	public void LogEvent(string eventName, FAA.EventParameters parameters, bool timed)
	{
		events.Add(new KeyValuePair<string, FAA.EventParameters>(eventName, parameters));
		Player.Log.WriteLine("Flurry event " + eventName + " " + string.Join(" ", parameters));
	}
}
