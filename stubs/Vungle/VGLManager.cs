// Stand-in for the Vungle SDK wrapper (VGLManager, VGLSystem, VGLPlugin): one rewarded ad once initialised, played on a later frame.
using System;
using System.Collections;
using UnityEngine;

namespace VGLPluginNameSpace
{
	public class VGLPlugin
	{
		public enum AdType { Incentivised }
		public enum Gender { Unknown, Male, Female }
	}
}

public static class VGLSystem
{
	public static event Action<int> onAdPlayed;

	internal static void Played(int percentWatched)
	{
		if (onAdPlayed != null)
			onAdPlayed(percentWatched);
	}

	internal static void Clear()
	{
		onAdPlayed = null;
	}
}

public class VGLManager : MonoBehaviour
{
	public static VGLManager system { get; private set; }

	bool adReady;

	void Awake()
	{
		system = this;
		VGLSystem.Clear();
	}

	IEnumerator Later(Action action)
	{
		yield return null;
		action();
	}

	public void Init(string userId, VGLPluginNameSpace.VGLPlugin.Gender gender, int? age)
	{
		Player.Log.WriteLine("Vungle: init " + userId + " " + gender + " " + age);
		StartCoroutine(Later(() => adReady = true));
	}

	public bool IsAdAvailable()
	{
		return adReady;
	}

	// The ad is watched through (100%) when one was ready, else nothing plays (0%); the next is cached after.
	public void ShowAd(VGLPluginNameSpace.VGLPlugin.AdType adType)
	{
		int percent = adReady ? 100 : 0;
		adReady = false;
		Player.Log.WriteLine("Vungle: " + adType + " ad " + (percent == 100 ? "shown" : "not ready"));
		StartCoroutine(Later(() =>
		{
			adReady = true;
			VGLSystem.Played(percent);
		}));
	}
}
