using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the game's data tables, as DataDownload fetched them, for the whole run.
/// </summary>
public class Data : MonoBehaviour
{
	static Data _instance;
	public static Data instance { get { return _instance; } }

	Dictionary<string, string> tables = new Dictionary<string, string>();
	public string version;

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy()
	{
		_instance = null;
	}

	public void SetText(string name, string text)
	{
		tables[name] = text;
	}

	// A table that never arrived reads as empty.
	public string GetText(string name)
	{
		string text;
		return tables.TryGetValue(name, out text) ? text : string.Empty;
	}

	public string GetVersion()
	{
		return version;
	}
}
