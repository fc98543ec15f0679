// Stand-in for the Prime31 Twitter Android plugin: log-in and status updates complete and raise their events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class TwitterAndroid
	{
		public static List<string> posts = new List<string>();
		static bool loggedIn;
		// Test-only: the player cancels each log-in dialog, and is logged out.
		public static bool cancelLoginForTest;

		/// <summary>
		/// The keys and callback scheme are ignored here, while the Prime31 plugin needs them for
		/// Twitter's OAuth; the initialised event is raised at once.
		/// </summary>
		public static void init(string consumerKey, string consumerSecret, string callbackUrlScheme)
		{
			if (TwitterManager.twitterInitializedEvent != null)
				TwitterManager.twitterInitializedEvent();
		}

		public static bool isLoggedIn()
		{
			return loggedIn && !cancelLoginForTest;
		}

		public static void showLoginDialog(bool useExternalBrowserForAuthentication)
		{
			if (cancelLoginForTest)
			{
				loggedIn = false;
				Player.Log.WriteLine("Twitter: log-in cancelled");
				if (TwitterManager.loginFailedEvent != null)
					TwitterManager.loginFailedEvent("cancelled");
				return;
			}
			loggedIn = true;
			Player.Log.WriteLine("Twitter: logged in");
			if (TwitterManager.loginSucceededEvent != null)
				TwitterManager.loginSucceededEvent("user");
		}

		public static void postStatusUpdate(string status, byte[] image)
		{
			if (!loggedIn)
			{
				if (TwitterManager.requestDidFailEvent != null)
					TwitterManager.requestDidFailEvent("not logged in");
				return;
			}
			posts.Add(status);
			Player.Log.WriteLine("Tweet: " + status + " (image " + (image == null ? 0 : image.Length) + " bytes)");
			if (TwitterManager.requestDidFinishEvent != null)
				TwitterManager.requestDidFinishEvent(status);
		}
	}

	public static class TwitterManager
	{
		public static Action twitterInitializedEvent;
		public static Action<string> loginSucceededEvent, loginFailedEvent, requestDidFailEvent;
		public static Action<object> requestDidFinishEvent;
	}
}
