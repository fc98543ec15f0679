// Stand-in for the Chartboost SDK wrapper: more-apps, interstitials and rewarded videos cached by location, shown and closed on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CBManager : MonoBehaviour
{
	public static CBManager system { get; private set; }

	HashSet<string> cached = new HashSet<string>();

	void Awake()
	{
		system = this;
	}

	IEnumerator Later(Action action)
	{
		yield return null;
		action();
	}

	void Cache(string key)
	{
		StartCoroutine(Later(() => cached.Add(key)));
	}

	// Shows the ad cached under key; true when there was one. Ads go once shown; the more-apps page stays.
	bool Show(string key)
	{
		bool shown = key == "more apps" ? cached.Contains(key) : cached.Remove(key);
		Player.Log.WriteLine("Chartboost: " + key + (shown ? " shown" : " not cached"));
		return shown;
	}

	public void CacheMoreApps(Action<bool> onComplete)
	{
		StartCoroutine(Later(() =>
		{
			cached.Add("more apps");
			onComplete(true);
		}));
	}

	public void ShowMoreApps(Action onComplete)
	{
		Show("more apps");
		StartCoroutine(Later(onComplete));
	}

	public bool IsInterstitialCached(string location)
	{
		return cached.Contains("interstitial " + location);
	}

	public void CacheInterstitial(string location)
	{
		Cache("interstitial " + location);
	}

	public void ShowInterstitial(string location, Action onComplete)
	{
		Show("interstitial " + location);
		StartCoroutine(Later(onComplete));
	}

	public bool IsRewardedVideoCached(string location)
	{
		return cached.Contains("video " + location);
	}

	public void CacheRewardedVideo(string location)
	{
		Cache("video " + location);
	}

	// The callback gets 1 when the video was watched, 0 when none was cached.
	public void ShowRewardedVideo(string location, Action<int> onComplete)
	{
		int result = Show("video " + location) ? 1 : 0;
		StartCoroutine(Later(() => onComplete(result)));
	}
}
