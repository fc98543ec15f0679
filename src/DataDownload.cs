using UnityEngine;
using System.Collections;

/// <summary>
/// Fetches each data table (address + name + ".txt") and the data version (address +
/// "version.txt") from the live or the test address, and hands them to Data.
/// </summary>
public class DataDownload : MonoBehaviour
{
	static DataDownload _instance;
	public static DataDownload instance { get { return _instance; } }

	// Set in the Boot scene.
	public string liveAddress;
	public string testAddress;

	public static string[] tableNames = {"WBCW_Text", "WBCW_Puzzle", "WBCW_DailyDiamonds", "config", "config_B",
		"WBCW_Quests", "WBCW_Achievements", "WBCW_Exchange", "WBCW_Exchange_B"};

	int fetchesLeft;

	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		_instance = null;
	}

	public void BeginDownload(bool isLive)
	{
		string address = isLive ? liveAddress : testAddress;
		fetchesLeft = tableNames.Length + 1;
		foreach (string name in tableNames)
		{
			StartCoroutine(Fetch(address + name + ".txt", name));
		}
		StartCoroutine(Fetch(address + "version.txt", null));
	}

	IEnumerator Fetch(string url, string name)
	{
		WWW www = new WWW(url);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
			Debug.Log("DataDownload: " + url + " failed: " + www.error);
		else if (name == null)
			Data.instance.version = www.text.Trim();
		else
			Data.instance.SetText(name, www.text);
		fetchesLeft--;
	}

	public IEnumerator WaitUntilCompleted()
	{
		while (fetchesLeft > 0)
		{
			yield return null;
		}
	}
}
