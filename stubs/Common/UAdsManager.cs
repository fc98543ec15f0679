// Stand-in for the studio's Unity Ads wrapper (Common.UAdsManager): an ad once initialised, played on a later frame.
using System;
using System.Collections;
using UnityEngine;

namespace Common
{
	public class UAdsManager : MonoBehaviour
	{
		public static UAdsManager system { get; private set; }

		public bool isInitialised { get; private set; }
		bool adReady;

		void Awake()
		{
			system = this;
		}

		IEnumerator Later(Action action)
		{
			yield return null;
			action();
		}

		public void Init()
		{
			StartCoroutine(Later(() => isInitialised = adReady = true));
		}

		public bool IsAdAvailable(string placementId)
		{
			return adReady;
		}

		// The callback gets (shown, finished); the next ad is ready once this one ends.
		public void ShowAd(string placementId, Action<bool, bool> onComplete)
		{
			bool shown = adReady;
			adReady = false;
			Player.Log.WriteLine("Unity Ads " + (placementId == "" ? "default" : placementId) + (shown ? " ad shown" : " ad not ready"));
			StartCoroutine(Later(() =>
			{
				adReady = isInitialised;
				onComplete(shown, shown);
			}));
		}
	}
}
