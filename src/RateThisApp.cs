/*
 * Raises two static events, onRateNowOk and onRateNowCancel, from Prime31 EtceteraAndroid alert
 * and review callbacks or from native messages. Start waits for the config, subscribes the
 * handlers, and loads the review URL and the localized prompt text. RateNow uses that text, so it
 * depends on Start having finished.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Diagnostics;

public class RateThisApp : MonoBehaviour {
	
	/// <summary>
	/// Preset with an empty delegate so raising them with no subscribers does not throw.
	/// </summary>
	public static event Action onRateNowOk = delegate {};
	public static event Action onRateNowCancel = delegate {};
	
	string m_Url;
	string m_Title;
	string m_Message;
	int m_LaunchCount;
	int m_HoursBetweenPrompts;

	// The handlers Start adds to static events, removed again in OnDestroy.
	Action<string> onAlertButtonClicked;
	Action onReviewWillOpenMarket;

	static RateThisApp m_Instance;
	public static RateThisApp instance { get { return m_Instance; } }
	
	void Awake()
	{
		m_Instance = this;
	}
	
	void OnDestroy()
	{
		NativeMessageHandler.onMessage -= HandleNativeMessage;
		Prime31.EtceteraAndroidManager.alertButtonClickedEvent -= onAlertButtonClicked;
		Prime31.EtceteraAndroidManager.askForReviewWillOpenMarketEvent -= onReviewWillOpenMarket;
	}
	
	IEnumerator Start()
	{
		// Config and text must be ready before the strings below are read.
		yield return StartCoroutine(Dravevia.ConfigHandler.WaitUntilReady());

		NativeMessageHandler.onMessage += HandleNativeMessage;

		// iTunesID (Free)

		m_Url = Dravevia.ConfigHandler.GetString("iTunesReviewURL.Free");
		m_Title = Dravevia.TextHandler.GetString("ratethisappMess");
		m_Message = Dravevia.TextHandler.GetString("ratethisappdescMess");
		
		// Each handler is stored in a field in the same expression, so OnDestroy can remove the
		// exact delegate it added. Labels other than "Cancel" and "OK!" raise nothing.
		Prime31.EtceteraAndroidManager.alertButtonClickedEvent += onAlertButtonClicked = ( buttonLabel ) =>
		{
			if( buttonLabel == "Cancel" )
				onRateNowCancel();			// user cancelled Rate Now

			if (buttonLabel == "OK!") //OK!
				onRateNowOk();
            	
		};



		// Opening the store for a review is reported as OK.
		Prime31.EtceteraAndroidManager.askForReviewWillOpenMarketEvent += onReviewWillOpenMarket =
		()=>{
				onRateNowOk();
			};
	}
	
	public void RateNow()
	{
		if (AndroidUtils.isAmazonBuild) {
			// Both branches differ only in the final flag, which is set for Amazon builds.
			Prime31.EtceteraAndroid.askForReviewNow (m_Title, m_Message, true);
		} else {
			Prime31.EtceteraAndroid.askForReviewNow (m_Title, m_Message, false);
	
		}

	}
	
	/// <summary>
	/// Conditional: calls to this method are compiled only when AUTO_RATE is defined, and it acts
	/// only on Amazon builds.
	/// </summary>
	[Conditional("AUTO_RATE")]
	void AutoRate()
	{
		if (AndroidUtils.isAmazonBuild) {
			m_LaunchCount = Dravevia.ConfigHandler.GetInt ("iOSRateThisApp", 0);
	
			m_HoursBetweenPrompts = Dravevia.ConfigHandler.GetInt ("iOSRateThisApp", 1);
	
	Prime31.EtceteraAndroid.askForReview(m_LaunchCount, 0, m_HoursBetweenPrompts, m_Title, m_Message, true);
		}
	}																				


	void HandleNativeMessage(string message)
	{
		if(message == "IOS_RATENOW_CANCEL")
			onRateNowCancel();			// user cancelled Rate Now
		else if(message == "IOS_RATENOW_OK")
			onRateNowOk();				// user tapped Rate Now
	}
	
}
