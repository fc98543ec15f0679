// Stand-in for the Unity engine's services: Application, PlayerPrefs, WWW, Resources, Debug, SystemInfo, script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "GamePlayerData");

		public static void LoadLevel(string name)
		{
			Player.Load(name);
		}

		public static void OpenURL(string url)
		{
			Player.Log.WriteLine("OpenURL: " + url);
		}
	}

	// Kept in memory; Save writes them to PlayerPrefs.txt in persistentDataPath, one "key=value" a line
	// with the key URI-escaped.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> prefs = new Dictionary<string, int>();

		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static PlayerPrefs()
		{
			Load();
		}

		internal static void Load()
		{
			prefs.Clear();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					int i = line.IndexOf('=');
					if (i > 0)
						prefs[Uri.UnescapeDataString(line.Substring(0, i))] = int.Parse(line.Substring(i + 1));
				}
		}

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}

		public static void Save()
		{
			StringBuilder s = new StringBuilder();
			foreach (KeyValuePair<string, int> p in prefs)
				s.Append(Uri.EscapeDataString(p.Key)).Append('=').Append(p.Value).Append('\n');
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, s.ToString());
		}
	}

	// file:// addresses read the file; there is no network. Done when the next frame runs.
	public class WWW
	{
		int frame = Player.frameCount;

		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return Player.frameCount > frame; } }
		public string text { get { return new StreamReader(new MemoryStream(bytes), Encoding.UTF8).ReadToEnd(); } }

		public WWW(string url)
		{
			bytes = new byte[0];
			string path = url.StartsWith("file://") ? Uri.UnescapeDataString(url.Substring(7)) : null;
			if (path == null)
				error = "no network";
			else if (!File.Exists(path))
				error = "Couldn't open file " + path;
			else
				bytes = File.ReadAllBytes(path);
		}
	}

	// No asset is built into the player here.
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			return null;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Player.Log.WriteLine(message);
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	// AddComponent adds the required component first when the object lacks it.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type type;

		public RequireComponent(Type requiredComponent)
		{
			type = requiredComponent;
		}
	}

	public sealed class SerializeField : Attribute
	{
	}

	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}
}

namespace UnityEngine.UI
{
	// The namespace is imported by two scripts and nothing in it is used.
	static class Placeholder
	{
	}
}
