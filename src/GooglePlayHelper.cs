/*
 * Static sign-in state, and a popup call that clears AndroidUtils.fromBoot.
 */
using UnityEngine;


public static class GooglePlayHelper{
	public static bool fromPopupSignIn= false;
	public static bool signInError	= false;
	public static string signInErrorStr = string.Empty;

	public static void ShowGooglePlayPopup(){

		AndroidUtils.fromBoot = false;
	}

}
