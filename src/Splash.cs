/*
 * Shows one of three splash layouts chosen by screen aspect ratio. The object persists across
 * scene loads until the static Destroy removes it.
 */
using UnityEngine;
using System.Collections;
using Dravevia;

public class Splash : MonoBehaviour {

	static Splash _instance;
	public static Splash instance { 
		get { return _instance; }
	}

	public GameObject _2_3;
	public GameObject _3_4;
	public GameObject _9_16;

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	void OnDestroy()
	{
		_instance = null;
	}
		
	IEnumerator Start()
	{
		_2_3.SetActive(false);
		_3_4.SetActive(false);
		_9_16.SetActive(false);

		float w = Screen.width;
		float h = Screen.height;
		// Example: 768/1024 = 0.75 selects _3_4, 640/960 ≈ 0.667 selects _2_3, and 1080/1920 =
		// 0.5625 selects _9_16.
		float aspect = w / h;
				
		if(aspect > 0.7f)
		{
			_3_4.SetActive(true);
		}
		else if(aspect > 0.6f)
		{
			_2_3.SetActive(true);
		}
		else 
		{
			_9_16.SetActive(true);
		}

		yield return null;
	}

	public static void Destroy()
	{
		if(instance != null)
		{
			// Deactivating first hides the splash at once, since Object.Destroy takes effect at
			// the end of the frame.
			instance.gameObject.SetActive(false);
			UnityEngine.Object.Destroy(instance.gameObject);
		}
	}
}
