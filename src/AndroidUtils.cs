/*
 * Static flags and build constants shared across the app; getLowSpecKindle always returns false
 * whatever the device.
 */
using UnityEngine;

public static class AndroidUtils
{
	public static bool isAmazonBuild;
	public static bool fromLBorAchievements;
	public static bool fbInitForLowSpecKindle;
	public static string licenseKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	
	public static string bundleid = "com.valterix.wbcw";
	
	// The phone has been restarted
	public static bool fromBoot = true;

	public static  bool getLowSpecKindle()
	{
		return false;
	}
}
