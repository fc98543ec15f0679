// Stand-in for the studio's Facebook Audience Network wrapper (Common.FBAN): banners by placement id and an interstitial, closed on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
	public class FBAN : MonoBehaviour
	{
		public enum BannerHeight { BH50 }
		public enum BannerPosition { Top }

		public static FBAN Instance { get; private set; }

		public bool isLoadingBanner { get; private set; }
		public bool isShowingBanner { get; private set; }
		string shownId;
		HashSet<string> loaded = new HashSet<string>();

		void Awake()
		{
			Instance = this;
		}

		IEnumerator Later(Action action)
		{
			yield return null;
			action();
		}

		public bool IsBannerLoaded(string placementId)
		{
			return loaded.Contains(placementId);
		}

		public void LoadBanner(string placementId, BannerHeight height, BannerPosition position, Action<bool> onLoaded)
		{
			isLoadingBanner = true;
			StartCoroutine(Later(() =>
			{
				isLoadingBanner = false;
				loaded.Add(placementId);
				onLoaded(true);
			}));
		}

		public void ShowBanner(string placementId)
		{
			if (!loaded.Contains(placementId))
				return;
			shownId = placementId;
			isShowingBanner = true;
			Player.Log.WriteLine("Audience Network banner shown: " + placementId);
		}

		public void RemoveBanner(string placementId)
		{
			loaded.Remove(placementId);
			if (isShowingBanner && shownId == placementId)
			{
				isShowingBanner = false;
				Player.Log.WriteLine("Audience Network banner removed: " + placementId);
			}
		}

		public void ShowInterstitial(string placementId, Action onComplete)
		{
			Player.Log.WriteLine("Audience Network interstitial shown: " + placementId);
			StartCoroutine(Later(onComplete));
		}
	}
}
