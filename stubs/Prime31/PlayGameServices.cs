// Stand-in for the Prime31 Play Game Services plugin: sign-in and the achievements screen complete at once.
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		static bool signedIn;

		public static void authenticate()
		{
			signedIn = true;
			Player.Log.WriteLine("Play Games: signed in");
		}

		public static void showAchievements()
		{
			if (!signedIn)
				authenticate();
			Player.Log.WriteLine("Play Games: achievements shown");
		}
	}
}
