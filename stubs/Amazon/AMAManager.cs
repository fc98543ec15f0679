// Stand-in for the Amazon Mobile Ads wrapper (AMAManager, AMA): a top banner and an interstitial, loaded and closed on a later frame.
using System;
using System.Collections;
using UnityEngine;

public static class AMA
{
	public enum BannerPosition { Top }
}

public class AMAManager : MonoBehaviour
{
	public static AMAManager system { get; private set; }

	public bool isShowingBanner { get; private set; }
	public bool isLoadingBanner { get; private set; }
	bool interstitialLoaded;

	void Awake()
	{
		system = this;
	}

	IEnumerator Later(Action action)
	{
		yield return null;
		action();
	}

	public void LoadAndShowBanner(AMA.BannerPosition position, Action<bool> onLoaded)
	{
		isLoadingBanner = true;
		StartCoroutine(Later(() =>
		{
			isLoadingBanner = false;
			isShowingBanner = true;
			Player.Log.WriteLine("Amazon banner shown at " + position);
			onLoaded(true);
		}));
	}

	public void RemoveBanner()
	{
		if (isShowingBanner)
			Player.Log.WriteLine("Amazon banner removed");
		isShowingBanner = false;
	}

	public bool IsInterstitialLoaded()
	{
		return interstitialLoaded;
	}

	public void LoadInterstitial()
	{
		StartCoroutine(Later(() => interstitialLoaded = true));
	}

	public void ShowInterstitial(Action onComplete)
	{
		Player.Log.WriteLine("Amazon interstitial " + (interstitialLoaded ? "shown" : "not loaded"));
		interstitialLoaded = false;
		StartCoroutine(Later(onComplete));
	}
}
