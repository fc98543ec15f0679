/*
 * Starts the advertising, social and analytics services, and pays out rewards after video adverts.
 * Start runs one coroutine per service; each waits until that service's static system object
 * exists, then initialises it. OnVideoAdPlayed, registered with VideoAdCascade, chooses its payout
 * from static flags set before the advert: a reward-screen advert of coins or tokens, a free-coins
 * advert, or by default a free-tokens advert.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Dravevia;
using VGL = VGLPluginNameSpace.VGLPlugin;

public class Main : MonoBehaviour 
{
	// ugly code to get around the fact that we are making a video watched call at the same time as a chartboost call
	public static bool rewardscreenrewardedad = false;
	/// <summary>
	/// Used only while rewardscreenrewardedad is true; rewardedadsisCoins picks which of these two
	/// amounts is paid.
	/// </summary>
	public static int rewardscreenrewardedadTokensToGive = 0;
	public static int rewardscreenrewardedadCoinsToGive = 0;
	public static bool rewardedadsisCoins = false;
	/// <summary>
	/// Selects the free-coins branch of OnVideoAdPlayed when no reward-screen reward is pending;
	/// false selects the free-tokens branch.
	/// </summary>
	public static bool videoAdisCoins = false; 

	void Start()
	{
        StartCoroutine(SocialGamingInit());
		StartCoroutine(TapJoyInit ());
		StartCoroutine(VungleInit ());
		StartCoroutine (UAdsInit ());

		VideoAdCascade.instance.SetVideoOnCompleteAction (OnVideoAdPlayed);

		Facebook.Unity.FB.Init (null, null, null);

		// Both Init arguments are true only when the bundle id contains the string tested below.
		bool useProduction = false;

		string id = AndroidUtils.bundleid;

		useProduction = id.Contains("com.valterix");

		Common.AF.Instance.Init (useProduction, useProduction);
	}

    IEnumerator SocialGamingInit()
    {
        while (SocialGamingManager.system == null)
        {
            yield return null;
        }

        SocialGamingManager.system.Init();
    }

    IEnumerator TapJoyInit()
	{
		while (TJManager.system == null)
		{
			yield return null;
		}
		
		TJManager.system.Init ();
		
		// Waits until the service reports itself initialised, plus one more frame, before asking
		// for the currency balance.
		while (!TJManager.system.isInitialised)
		{
			yield return null;
		}
		
		yield return null;
		TJManager.system.RequestCurrencyBalance ();
	}

	IEnumerator VungleInit()
	{
		while (VGLManager.system == null)
		{
			yield return null;
		}

		int vgender = PlayerProgress.GetVungleGender ();
		int vage = PlayerProgress.GetVungleAge ();

		string userId = SystemInfo.deviceUniqueIdentifier;
		// vgender 0 maps to Unknown, 1 to Male, and any other value stays Female. An age of 0 is
		// passed on as null.
		VGL.Gender gender = VGL.Gender.Female;
		if (vgender == 0)
			gender = VGL.Gender.Unknown;
		if (vgender == 1)
			gender = VGL.Gender.Male;
		
		if (vage != 0)
			VGLManager.system.Init (userId, gender, vage);
		else
			VGLManager.system.Init (userId, gender, null);
	}

	void OnVideoAdPlayed()
	{
		Example.comp.showingFAAFullscreenCompletedFlag = true;
		// The reward-screen flag is cleared after paying, so each advert pays that reward once.
		// The coin branch always spawns 20 coin effects whatever the amount, while the token
		// branch spawns one per token given.
		if(rewardscreenrewardedad)
		{
			if(rewardedadsisCoins)
			{
				PlayerProgress.SetCoins (PlayerProgress.GetCoins () + rewardscreenrewardedadCoinsToGive);
				rewardscreenrewardedad = false;
				Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_NEW_REWARDSCREENREWARDED_AD_WATCHED);

				for(int i = 0; i < 20; i++)
				{
					Tutorials.comp.GenerateACoin (0f, 180f,0);
				}
			}
			else
			{
				PlayerProgress.GiveTokens (rewardscreenrewardedadTokensToGive);
				rewardscreenrewardedad = false;
				Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_NEW_REWARDSCREENREWARDED_AD_WATCHED);
				for (int i = 0; i < rewardscreenrewardedadTokensToGive; i++)
				{
					Tutorials.comp.GenerateACoin (0f, 180f,1);
				}
			}
		}
		else if (videoAdisCoins) 
		{
			int watchedCount = PlayerProgress.GetAdvertsFreeCoinsWatchedCount ();

			// Free-coin watches are counted up to GetAdvertsNeededToGetACoin. With 3 needed, the
			// first two watches just store 1 and 2; the third pays the coins, lowers the remaining
			// allowance by one and stores 0.
			watchedCount = watchedCount + 1;
			if (watchedCount == PlayerProgress.GetAdvertsNeededToGetACoin()) {
				// give them the coin
				int NumFreeCoinsFromWatchingAd = PlayerProgress.GetNumFreeCoinsAwardedForWatchingAd();
				PlayerProgress.IncreaseCoins2 (NumFreeCoinsFromWatchingAd);
				// Sets the shown count to the new total at once, so AnimateVCText does not count
				// up to it.
				PlayerProgress.SetCoinsShowing (PlayerProgress.GetCoins ());
				Info.comp.UpDateVCText ();

				// increase the count used for cap - if at cap, new calc starts when you press the button again
				int coinAdsLeft = PlayerProgress.GetNumFreeCoinsFromWatchingAd ();
				PlayerProgress.SetNumFreeCoinsLeftForWatchingAdverts (coinAdsLeft - 1);

				watchedCount = 0;
				for (int i = 0; i < 20; i++) {
					Tutorials.comp.GenerateACoin (0f, -320f, 0);
				}

			}
			Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_NEW_REWARDED_AD_WATCHED);
			PlayerProgress.SetAdvertsFreeCoinsWatchedCount (watchedCount);

		} 
		else 
		{
			// Works like the coin branch, but pays one token when the count reaches
			// GetAdvertsNeededToGetAToken.
			int watchedCount = PlayerProgress.GetAdvertsWatchedCount ();
			watchedCount = watchedCount + 1;
			if (watchedCount == PlayerProgress.GetAdvertsNeededToGetAToken())
			{
				// give them the token
				PlayerProgress.GiveTokens (1);

				// increase the count used for cap - if at cap, new calc starts when you press the button again
				int tokenAdsLeft = PlayerProgress.GetNumFreeTokensFromWatchingAd ();
				PlayerProgress.SetNumFreeTokensLeftForWatchingAdverts (tokenAdsLeft - 1);

				watchedCount = 0;
				Tutorials.comp.GenerateACoin (0f, -320f,1);
			}
			Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_NEW_REWARDED_AD_WATCHED);
			PlayerProgress.SetAdvertsWatchedCount (watchedCount);
		}
	}

	IEnumerator UAdsInit()
	{
		while (Common.UAdsManager.system == null)
		{
			yield return null;
		}
		
		Common.UAdsManager.system.Init ();
		
		while (Common.UAdsManager.system.isInitialised == false)
		{
			yield return null;
		}
	}

	void OnAmazonAdPlayed()
	{
		Debug.Log ("Interstitial action give reward");
		Example.comp.advertTime = 1.0f;
		Example.comp.showingFAAFullscreenCompletedFlag = true;
	}

}
