// Stand-in for the studio's AppsFlyer wrapper (Common.AF): events kept with their values and printed.
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
	public class AF : MonoBehaviour
	{
		public static AF Instance { get; private set; }

		public List<KeyValuePair<string, Dictionary<string, string>>> events = new List<KeyValuePair<string, Dictionary<string, string>>>();

		void Awake()
		{
			Instance = this;
		}

		public void Init(bool isProduction, bool isDebug)
		{
			Player.Log.WriteLine("AppsFlyer: init, production " + isProduction);
		}

		public void TrackRichEvent(string eventName, Dictionary<string, string> eventValues)
		{
			events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, eventValues));
			Player.Log.WriteLine("AppsFlyer event " + eventName + " " + string.Join(" ", eventValues));
		}
	}
}
