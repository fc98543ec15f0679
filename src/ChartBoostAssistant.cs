/*
 * Exposes the last awakened instance and forwards interstitial requests to InterstitialCascade. It
 * does this either after a 0.8-second delay, with the completion action set first, or at once
 * after suppressing banners.
 */
using System.Collections;
using System;
using UnityEngine;

public class ChartBoostAssistant : MonoBehaviour 
{
	public static ChartBoostAssistant instance {
		get;
		private set;
	}
	
	private void Awake()
	{
		instance = this;
	}

	void Start() 
	{		
	}

	public IEnumerator ShowCBInterstitialAfterSmallDelay(Action onCompletionAction)
	{
		yield return new WaitForSeconds (0.8f);

		InterstitialCascade.instance.SetInterstitialOnCompleteAction (onCompletionAction);
		InterstitialCascade.instance.ShowAnInterstitialAd ();

		yield return null;
	}

	public void NewShowInterstitial ()
	{
		PlayerProgress.setsuppressbanners(1);
		InterstitialCascade.instance.ShowAnInterstitialAd ();
	}
}
