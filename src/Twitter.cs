/*
 * Posts a tweet with one of three downloaded images through the Android Twitter plugin and grants
 * the in-game reward for it. Start initialises the plugin and launches three downloads whose bytes
 * are kept in fields and, on success, also written under the persistent data path. PostTweet picks
 * the image by tweet type, then posts at once if logged in, or opens the login dialog and leaves a
 * coroutine polling until a login exists. doTweetSuccessStuff grants the reward once per tweet on
 * either path.
 */
using UnityEngine;
using System;
using Prime31;
using System.IO;
using System.Collections;

public class Twitter : MonoBehaviour
{
	[Serializable]
	public class Config
	{
		public string key;
		public string secret;
	}
	
	public Config twitterConfig;
	private byte[] iconImg;
	WWW iconImgWWW;
	private byte[] puzzleImg;
	WWW puzzleImgWWW;
	private byte[] tweetImage;
	private byte[] dailydiamondImg;
	WWW dailydiamondImgWWW;
	
	// The tweet waiting for a log-in; a newer tweet replaces it.
	IEnumerator tweetWaiting;
	
	/// <summary>
	/// Set in Awake, so comp is null until this component has woken; a later instance replaces the
	/// earlier one.
	/// </summary>
	static Twitter m_component = null;
	public static Twitter comp { get { return m_component; } }
	
	void OnEnable()
	{
		TwitterManager.loginSucceededEvent += new System.Action<string>( loginDidSucceedEvent );
		TwitterManager.loginFailedEvent += new System.Action<string>( loginDidFailEvent ) ;
		TwitterManager.requestDidFinishEvent += requestSucceededEvent;
		TwitterManager.requestDidFailEvent += requestFailedEvent;
	}
	
	
	void OnDisable()
	{
		TwitterManager.loginSucceededEvent -= new System.Action<string>( loginDidSucceedEvent );
		TwitterManager.loginFailedEvent -= new System.Action<string>( loginDidFailEvent ) ;
		TwitterManager.twitterInitializedEvent -= twitterInitializedEvent;
		TwitterManager.requestDidFinishEvent -= requestSucceededEvent;
		TwitterManager.requestDidFailEvent -= requestFailedEvent;
	}
	
	void Awake()
	{
		m_component = this;
	}
	
	void Start () 
	{
		// Initialises the plugin with the configured key and secret before the three image
		// downloads begin.
		TwitterAndroid.init( twitterConfig.key, twitterConfig.secret, "twitterplugin" );

		StartCoroutine(getIconBytes("https://assets.example/images/WBC_Quest.png"));
		StartCoroutine(getPuzzleImageBytes("https://assets.example/images/WBC_Section.png"));
		StartCoroutine(getDailyDiamondImageBytes("https://assets.example/images/WBC_DailyDiamond.png"));
	}

	public IEnumerator getIconBytes(string path) 
	{
		iconImgWWW = new WWW(path);
		yield return iconImgWWW;
		// The bytes are kept even when the request failed, and only the disk copy depends on
		// success; until the download finishes the field is null, so a tweet of this type passes
		// null as its image.
		iconImg = iconImgWWW.bytes;
		Debug.Log("AW OUT getIconBytes" + iconImgWWW.error + "  " + Application.persistentDataPath);
		if(string.IsNullOrEmpty(iconImgWWW.error))
		{
			File.WriteAllBytes(Application.persistentDataPath + "/iconImage.png", iconImg);
		}
	}

	public IEnumerator getPuzzleImageBytes(string path) 
	{
		puzzleImgWWW = new WWW(path);
		yield return puzzleImgWWW;
		puzzleImg = puzzleImgWWW.bytes;
		if(string.IsNullOrEmpty(puzzleImgWWW.error))
		{
			File.WriteAllBytes(Application.persistentDataPath + "/puzzleImage.png", puzzleImg);
		}
	}

	public IEnumerator getDailyDiamondImageBytes(string path) 
	{
		dailydiamondImgWWW = new WWW(path);
		yield return dailydiamondImgWWW;
		dailydiamondImg = dailydiamondImgWWW.bytes;
		if(string.IsNullOrEmpty(dailydiamondImgWWW.error))
		{
			File.WriteAllBytes(Application.persistentDataPath + "/dailydiamondImage.png", dailydiamondImg);
		}
	}
	
	/// <summary>
	/// Each call either posts immediately or replaces any tweet still waiting for login, so at most
	/// one tweet is pending.
	/// </summary>
	public void PostTweet( string tweet, int tweetType )
	{
		// The reward is granted as the tweet is posted: now when logged in, else after the log-in.
		if (TwitterAndroid.isLoggedIn())
			doTweetSuccessStuff();

		String ImageResourcePath;

		// tweetType 0 picks the puzzle image, 1 the icon image, and any other value the
		// daily-diamond image.
		if(tweetType == 0)
		{
			tweetImage = puzzleImg;
			ImageResourcePath = Application.persistentDataPath + "/puzzleImage.png";
		}
		else if(tweetType == 1)
		{
			tweetImage = iconImg;
			ImageResourcePath = Application.persistentDataPath + "/iconImage.png";
		}
		else
		{
			tweetImage = dailydiamondImg;
			ImageResourcePath = Application.persistentDataPath + "/dailydiamondImage.png";
		}



		if (TwitterAndroid.isLoggedIn())
		{
			TwitterAndroid.postStatusUpdate(tweet, tweetImage);
			return;
		}
		else
		{
			TwitterAndroid.showLoginDialog(false);
			// Stopping the previous waiting coroutine drops its tweet and its reward; only the
			// newest tweet is posted after login.
			if (tweetWaiting != null)
				StopCoroutine( tweetWaiting );
			tweetWaiting = tweetWhenLoggedIn( tweet, tweetImage );
			StartCoroutine( tweetWaiting );
		}	
	}
	
	/// <summary>
	/// Polls once per frame, with no time limit, until a login succeeds; only the latest tweet waits.
	/// </summary>
	IEnumerator tweetWhenLoggedIn( string tweet, byte[] tweetImg )
	{
		// wait until we are logged in and then send the tweet
		while( !TwitterAndroid.isLoggedIn() )
			yield return null;
		
		TwitterAndroid.postStatusUpdate( tweet, tweetImg );
		// Clearing tweetWaiting lets a later PostTweet start a fresh wait without trying to stop
		// this finished coroutine.
		tweetWaiting = null;
		doTweetSuccessStuff();
		yield return null;
	}
	
	void loginDidSucceedEvent(string username)
	{
	}

	void loginDidSucceedEvent()
	{
	}

	void loginDidFailEvent(string error)
	{
	}

	void twitterInitializedEvent()
	{
	}
	
	void requestSucceededEvent(object response)
	{
	}

	void requestSucceededEvent()
	{
	}
	
	/// <summary>
	/// The reward depends on Popup.comp.facebookposttype: 0 uses the repeating tweet counter, 1
	/// pays NumTokensForQuestTweet every time, and any other value pays nothing, though the
	/// analytics event is sent in all cases.
	/// </summary>
	void doTweetSuccessStuff()
	{
		if(Popup.comp.facebookposttype == 0)
		{
			// With NumTweetsForFreeToken at 3 the counter runs 0 (rewarded) to 1, then 2, 3, and 4
			// resets to 0, so tweets 1, 5, 9 pay: one reward every threshold plus one tweets.
			if(PlayerProgress.GetNumTwitterTweets() == 0)
			{
				int numTokensForTwitterTweet = Dravevia.ConfigHandler.GetInt("NumTokensForTweet");
				PlayerProgress.GiveTokens(numTokensForTwitterTweet);
				
				// One coin animation per token granted, so a token count of zero shows none.
				for(int i = 0; i < numTokensForTwitterTweet; i++)
					Tutorials.comp.GenerateACoin(0f, 0f, 1);
				
				PlayerProgress.SetNumTwitterTweets(PlayerProgress.GetNumTwitterTweets() + 1);
			}
			else
			{
				PlayerProgress.SetNumTwitterTweets(PlayerProgress.GetNumTwitterTweets() + 1);
				int numTweets = PlayerProgress.GetNumTwitterTweets();
				int numTweetsForFreeToken = Dravevia.ConfigHandler.GetInt("NumTweetsForFreeToken");
				if(numTweets > numTweetsForFreeToken)
				{
					PlayerProgress.SetNumTwitterTweets(0);
				}
			}
		}
		
		
		
		
		if(Popup.comp.facebookposttype == 1)
		{
			int numTokensForQuestTweet = Dravevia.ConfigHandler.GetInt("NumTokensForQuestTweet");
			PlayerProgress.GiveTokens(numTokensForQuestTweet);
			
			for(int i = 0; i < numTokensForQuestTweet; i++)
				Tutorials.comp.GenerateACoin(0f, 0f, 1);
		}
	
		//Flurry
		Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TWEETED_TO_TWITTER);
	}

	
	// Handle request result
	public void requestFailedEvent(string error)
	{
	}

}
