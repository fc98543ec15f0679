/*
 * Rotates interstitial adverts between three providers. A coroutine started in Start checks each
 * provider every 30 seconds, marking it available when an advert is ready and asking it to load
 * one when it is not. ShowAnInterstitialAd shows the next available provider after the one last
 * chosen and clears its flag. That provider's completion callback then runs the action set through
 * SetInterstitialOnCompleteAction and checks availability again.
 */
using UnityEngine;
using System.Collections;
using System;

public class InterstitialCascade : MonoBehaviour 
{
	public static InterstitialCascade instance { get; private set; }

	enum InterstitialAdProviderState
	{
		Start,
		Facebook,
		Chartboost,
		Amazon,
		End
	};

	System.Action interstitialAdPlayed;

	/// <summary>
	/// Set true only by CheckInterstitialAdProviderStatus, and cleared only when that provider's
	/// advert is shown.
	/// </summary>
	bool FBAdAvailable = false;
	bool CBAdAvailable = false;
	bool AMAAdAvailable = false;
	string FBPlacementID;

	/// <summary>
	/// The provider chosen last; SetNextAdToPlay starts searching from the one after it.
	/// </summary>
	InterstitialAdProviderState nextAdToPlay;

	// Use this for initialization
	void Awake() 
	{
		instance = this;
		FBPlacementID = "YOUR_FB_PLACEMENT_ID";
	}
	// Use this for initialization
	void Start() 
	{
		UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;
		// The integer range excludes End, so this picks Start, Facebook, Chartboost or Amazon, never
		// End.
		nextAdToPlay = (InterstitialAdProviderState)UnityEngine.Random.Range (0, (int)InterstitialAdProviderState.End);

		StartCoroutine( MonitorInterstitialAdAvailabilty() );
	}

	IEnumerator MonitorInterstitialAdAvailabilty()
	{
		// every 30 seconds check whether an Ad has been loaded, and try to load one if not
		while(true)
		{
			yield return new WaitForSeconds(30);

			CheckInterstitialAdProviderStatus ();
		}
	}

	void CheckInterstitialAdProviderStatus()
	{
		// A provider is checked only when its manager exists and its PlayerProgress setting is
		// non-zero; otherwise its flag keeps its value.
		if (CBManager.system != null) 
		{
			if (PlayerProgress.GetChartboostInterstitialOn () != 0) 
			{
				if (CBManager.system.IsInterstitialCached ("MainMenu")) 
				{
					CBAdAvailable = true;
				} 
				else 
				{
					CBManager.system.CacheInterstitial ("MainMenu");
				}
			}
		}

		if (AMAManager.system != null) 
		{
			if (PlayerProgress.GetAmazonInterstitialOn () != 0) 
			{
				if (AMAManager.system.IsInterstitialLoaded ()) 
				{
					AMAAdAvailable = true;
				} 
				else 
				{
					AMAManager.system.LoadInterstitial ();
				}
			}
		}

		// The Audience Network wrapper has no load step: its interstitial is shown on request.
		if (Common.FBAN.Instance != null) 
		{
			if (PlayerProgress.GetFacebookInterstitialOn () != 0) 
			{
				FBAdAvailable = true;
			}
		}
	}
	
	/// <summary>
	/// Steps forward through the providers, wrapping from End back to Facebook, so Start is never
	/// chosen. From Amazon it tries Facebook, then Chartboost, then Amazon. Because at least one
	/// flag is true once past the first check, a match is found within the four steps.
	/// </summary>
	bool SetNextAdToPlay()
	{
		if (IsAnInterstitialAdAvailable () == false)
			return false;

		for (int i = 0; i < (int)InterstitialAdProviderState.End; i++) 
		{
			nextAdToPlay = nextAdToPlay + 1;
			if (nextAdToPlay == InterstitialAdProviderState.End) 
			{
				nextAdToPlay = InterstitialAdProviderState.Facebook;
			}
			
			if (IsAdAvailable (nextAdToPlay) == true) 
			{
				return true;
			}
		}

		return false;
	}

	bool IsAdAvailable(InterstitialAdProviderState adProvider)
	{
		switch (adProvider) 
		{
		case InterstitialAdProviderState.Facebook:
			return FBAdAvailable;
		case InterstitialAdProviderState.Chartboost:
			return CBAdAvailable;
		case InterstitialAdProviderState.Amazon:
			return AMAAdAvailable;
		default:
			return false;
		}
	}
		
	public void SetInterstitialOnCompleteAction(System.Action action ){
		interstitialAdPlayed = action;
	}

	public bool IsAnInterstitialAdAvailable()
	{	
		if (CBAdAvailable == false && AMAAdAvailable == false && FBAdAvailable == false)
			return false;
		else
			return true;
	}

	public bool ShowAnInterstitialAd()
	{
		if (SetNextAdToPlay() == true)
		{

			switch (nextAdToPlay) 
			{
			case InterstitialAdProviderState.Amazon:
				AMAManager.system.ShowInterstitial(AMACompleteAction);
				// Clearing the flag means this provider is not picked again until a later check
				// finds a new advert ready.
				AMAAdAvailable = false;
				break;
			case InterstitialAdProviderState.Chartboost:
				CBManager.system.ShowInterstitial("MainMenu",CBCompleteAction);
				CBAdAvailable = false;
				break;
			case InterstitialAdProviderState.Facebook:
				Common.FBAN.Instance.ShowInterstitial(FBPlacementID,FBCompleteAction);
				FBAdAvailable = false;
				break;
			}	
			return true;
		}
		else
		{
			return false;
		}
	}
		
	/// <summary>
	/// Each completion callback runs the shared on-complete action if one is set, then checks every
	/// provider so a new advert is loaded or marked ready straight away.
	/// </summary>
	void AMACompleteAction()
	{
		if (interstitialAdPlayed != null) 
		{
			interstitialAdPlayed();
		} 

		CheckInterstitialAdProviderStatus ();
	}	

	void CBCompleteAction()
	{
		if (interstitialAdPlayed != null) 
		{
			interstitialAdPlayed();
		}

		CheckInterstitialAdProviderStatus ();
	}	

	void FBCompleteAction()
	{
		if (interstitialAdPlayed != null) 
		{
			interstitialAdPlayed();
		}

		CheckInterstitialAdProviderStatus ();
	}	
}
