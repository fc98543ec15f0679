/*
 * Shares a link post through the Facebook SDK and forwards app events to it. Post builds the share
 * from localised strings plus an image chosen by type, FB.ShareLink reports back to HandleResult,
 * and a successful result is passed on through the static postSuccessfulAction delegate. LogEvent
 * copies string parameters into the object dictionary the SDK call takes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Facebook.Unity;
using Dravevia;

public class FacebookWBCW : MonoBehaviour
{
	/// <summary>
	/// Starts as a no-op so HandleResult can invoke it before anything subscribes; assign it to
	/// learn of successful posts.
	/// </summary>
	public static Action<bool, string> postSuccessfulAction = delegate( bool result, string message ) { return;};

	static FacebookWBCW m_component = null;
	
	public static FacebookWBCW comp
	{
		get { return m_component; }
	}
	
	// Use this for initialization
	void Start ()
	{
		// Set in Start rather than Awake, so comp stays null until this object's first frame.
		m_component = this;
	}

	// ====== Post ======
	public void Post(String messagetopost, int type)
	{
		string imageURL = string.Empty;

		bool okToPost = true;

		string shareTitle = TextHandler.GetString("facebookimagetextMess");
		
		// Only types 0, 1 and 2 set an image address; any other type leaves it empty when the Uri
		// is built below.
		if ( type == 0 ) {
			imageURL = "https://share-images.example/images/WBC_Section.png"; 
		}
		if ( type == 1 ) {
			imageURL = "https://share-images.example/images/WBC_Quest.png";
		}
		if ( type == 2 ) {
			imageURL = "https://share-images.example/images/WBC_DailyDiamond.png";
		}

		Dictionary<string, object> data = new Dictionary<string, object> 
		{ 
			{ "contentURL", TextHandler.GetString("facebooklinkURLMess") }, 
			{ "title", shareTitle },
			{ "imageURL", imageURL }, 
			{ "description", messagetopost}
		};
		
		if (okToPost) 
		{
			FB.ShareLink(new Uri(TextHandler.GetString("facebooklinkURLMess")), shareTitle, messagetopost, new Uri(imageURL), HandleResult);
		}
	}

	protected void HandleResult(Facebook.Unity.IResult result)
	{
		if (result == null)
		{
			return;
		}
		
		// Only a result with no error, not cancelled and with a non-empty raw result reports
		// success; errors, cancels and null results raise no callback.
		if (!String.IsNullOrEmpty(result.Error))
		{
		}
		else if (result.Cancelled)
		{
		}
		else if (!String.IsNullOrEmpty(result.RawResult))
		{
			postSuccessfulAction(true, string.Empty);
		}
		else
		{
		}
	}

	public void LogEvent(string eventName, FAA.EventParameters eventParams)
	{
		Dictionary<string, object> eventDictionaryParams = new Dictionary<string, object>();
		
		foreach (KeyValuePair<string, string> entry in eventParams)
		{
				eventDictionaryParams.Add(entry.Key, entry.Value);
		}
		
		if (String.Compare(eventName, "FE_PURCHASE_MADE") == 0)
		{
			// The event value is lastPurchasedIAPTier cast to float.
			FB.LogAppEvent(eventName, (float) PlayerProgress.lastPurchasedIAPTier, eventDictionaryParams);
		}
		else
		{
			FB.LogAppEvent(eventName, (float) PlayerProgress.lastPurchasedIAPTier, eventDictionaryParams);
		}
	}
}
