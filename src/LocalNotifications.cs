using UnityEngine;

public class LocalNotifications : MonoBehaviour {

    private static int notificationID;
    // The pending reminder's id is kept in the prefs as well, so it can still be cancelled after a restart.
    const string notificationID_PrefsKey = "LocalNotificationID";

	// Use this for initialization
	void Start () {
    }

    void Awake()
    {
        m_Instance = this;
        notificationID = PlayerPrefs.GetInt(notificationID_PrefsKey, 0);
    }

    public void RegisterForNotifications()
    {

    }

    /// <summary>
    /// Create a new local notification and register it to the Notification Servicse
    /// </summary>
    /// <param name="secondsFromNow">Duration in seconds</param>
    /// <param name="alertText">Notification's text</param>
    public void CreateNew(int secondsFromNow, string alertText)
    {
        // Only one reminder is pending at a time, and each new one replaces the last.
        CancelAll();
        notificationID = Prime31.EtceteraAndroid.scheduleNotification((secondsFromNow), "WBPC", alertText, alertText, "extradata", -1);
        PlayerPrefs.SetInt(notificationID_PrefsKey, notificationID);
    }

    /// <summary>
    /// Cancel all notifications created by us
    /// </summary>
    public void CancelAll()
    {
        // An id of 0 means nothing is scheduled, so the cancel call is skipped.
        if (notificationID != 0)
        {
            Prime31.EtceteraAndroid.cancelNotification(notificationID);
            notificationID = 0;
            PlayerPrefs.SetInt(notificationID_PrefsKey, notificationID);
        }
    }

    // ugly hackety hack hack
    static LocalNotifications m_Instance = null;
    public static LocalNotifications instance
    {
        get { return m_Instance; }
    }
}
