// Stand-in for the Prime31 Etcetera Android plugin: toasts, local notifications and the review prompt as an open dialog.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		public class Notification
		{
			public int id;
			public long delay;
			public string title, text;
		}

		public static List<Notification> schedule = new List<Notification>();
		static int lastId, launches;

		// The open dialog (buttons null when none is open); the host answers it by label.
		public static string dialogTitle, dialogMessage;
		public static List<string> dialogButtons;
		static bool dialogAmazon;

		public static void showToast(string text, bool useShortDuration)
		{
			Player.Log.WriteLine("Toast: " + text);
		}

		public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode)
		{
			Notification n = new Notification();
			n.id = ++lastId;
			n.delay = secondsFromNow;
			n.title = title;
			n.text = subtitle;
			schedule.Add(n);
			Player.Log.WriteLine("Notification " + n.id + " in " + secondsFromNow + "s: " + title + ": " + subtitle);
			return n.id;
		}

		public static void cancelNotification(int notificationId)
		{
			schedule.RemoveAll(n => n.id == notificationId);
			Player.Log.WriteLine("Notification " + notificationId + " cancelled");
		}

		public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
		{
			dialogTitle = title;
			dialogMessage = message;
			dialogButtons = new List<string> { "OK!", "Cancel" };
			dialogAmazon = isAmazonAppStore;
			Player.Log.WriteLine("Dialog: " + title + " [" + string.Join("] [", dialogButtons) + "]");
		}

		// Prompts once the game has been launched launchesUntilPrompt times (a call a launch).
		public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
		{
			if (++launches >= launchesUntilPrompt)
			{
				launches = 0;
				askForReviewNow(title, message, isAmazonAppStore);
			}
		}

		// The answer is reported once, as the button's label; the first button opens the store.
		public static bool AnswerDialog(string label)
		{
			if (dialogButtons == null || !dialogButtons.Contains(label))
				return false;
			bool market = label == dialogButtons[0];
			dialogButtons = null;
			dialogTitle = dialogMessage = null;
			if (market)
				Player.Log.WriteLine("Opens the store: " + (dialogAmazon ? "Amazon Appstore" : "Google Play"));
			if (EtceteraAndroidManager.alertButtonClickedEvent != null)
				EtceteraAndroidManager.alertButtonClickedEvent(label);
			return true;
		}
	}

	public static class EtceteraAndroidManager
	{
		public static Action<string> alertButtonClickedEvent;
		public static Action askForReviewWillOpenMarketEvent;
	}
}
