// Stand-in for the Facebook SDK for Unity: Init, ShareLink with a successful result, app events kept and printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}

	public static class FB
	{
		class Result : IResult
		{
			public string Error { get; set; }
			public bool Cancelled { get; }
			public string RawResult { get; set; }
		}

		public static List<KeyValuePair<string, Dictionary<string, object>>> appEvents = new List<KeyValuePair<string, Dictionary<string, object>>>();
		static int posts;
		static bool initialised;

		public static void Init(Action onInitComplete = null, Action<bool> onHideUnity = null, string authResponse = null)
		{
			initialised = true;
			if (onInitComplete != null)
				onInitComplete();
		}

		/// <summary>
		/// This stub answers at once with a post id and shows no dialog, and Cancelled is always
		/// false. In the Facebook SDK, the result follows what the user does in the share dialog.
		/// </summary>
		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, Action<IResult> callback = null)
		{
			Player.Log.WriteLine("Facebook share: " + contentTitle + ": " + contentDescription + " " + contentURL + " " + photoURL);
			Result r = new Result();
			if (!initialised)
				r.Error = "FB.Init has not been called";
			else
				r.RawResult = "{\"postId\":\"" + (++posts) + "\",\"url\":\"" + contentURL + "\"}";
			if (callback != null)
				callback(r);
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			appEvents.Add(new KeyValuePair<string, Dictionary<string, object>>(logEvent, parameters));
			Player.Log.WriteLine("Facebook event " + logEvent + " " + valueToSum + " " + (parameters == null ? "" : string.Join(" ", parameters)));
		}
	}
}
