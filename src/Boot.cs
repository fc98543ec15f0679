using System.Collections;
using UnityEngine;
using Prime31;

/// <summary>
/// Startup scene: downloads game data, then loads "Main".
/// </summary>
public class Boot : MonoBehaviour
{
    // Singleton
    private static Boot _instance;
    public static Boot instance
    {
        get
        {
            return _instance;
        }
    }

    public bool devSkipDownload;

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    // Use this for initialization
    IEnumerator Start()
    {
        EtceteraAndroid.showToast("Welcome", false);

		if (devSkipDownload) {

		} else {

			bool isLive = false;
			string bundleId = AndroidUtils.bundleid;
			// Builds whose bundle id contains "com.valterix" request live data; others request
			// non-live data.
			isLive = bundleId.Contains ("com.valterix");
			
			DataDownload.instance.BeginDownload (isLive);
			
			// "Main" must not load until the download has finished, since later scripts read the
			// downloaded data.
			yield return StartCoroutine (DataDownload.instance.WaitUntilCompleted ());
			
			// Brief pause so the user can see the splash screed
			yield return null;
		}

        Application.LoadLevel("Main");
    }
}
