// Stand-in for the studio's Helpshift wrapper (Common.HS): the FAQ opens (printed); there are no unread messages.
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
	public class HS : MonoBehaviour
	{
		public static HS Instance { get; private set; }

		void Awake()
		{
			Instance = this;
		}

		public int GetLocalUnreadNotificationCount()
		{
			return 0;
		}

		public void ShowFAQs(Dictionary<string, object> config)
		{
			List<string> items = new List<string>();
			foreach (KeyValuePair<string, object> kv in config)
				items.Add(kv.Key + "=" + (kv.Value is string[] ? string.Join(",", (string[])kv.Value) : kv.Value));
			Player.Log.WriteLine("Helpshift FAQ opened " + string.Join(" ", items));
		}
	}
}
