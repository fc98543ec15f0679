// The start: loads "Boot", runs frames at a fixed step and takes commands from standard input.
using System;
using System.Globalization;
using System.IO;
using Prime31;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// The save folder is the first command-line argument, or "save" under the working folder,
		// and Scenes.Register creates it if it is not there.
		string save = args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "save");
		Console.WriteLine("Save data: " + save);
		Scenes.Register(save);
		Application.LoadLevel("Boot");
		Player.RunSeconds(5f);
		Show();
		string line;
		// The loop ends at the end of input or when Command returns false on quit. Every other
		// line, an empty one included, prints the screen again.
		while ((line = Console.ReadLine()) != null && Command(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)))
			Show();
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same on any machine. A malformed or missing
	/// number throws here, and nothing in Program catches it.
	/// </summary>
	static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// One command; false on quit.
	static bool Command(string[] w)
	{
		if (w.Length == 0)
			return true;
		switch (w[0])
		{
		case "quit":
			Scenes.Quit();
			return false;
		case "show":
			return true;
		case "wait":
			Player.RunSeconds(F(w[1]));
			return true;
		case "back":
			Player.PressKey(KeyCode.Escape);
			break;
		case "touch":
			NuiScreen.Touch(F(w[1]), F(w[2]));
			break;
		case "drag":
			NuiScreen.Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4]));
			break;
		case "tap":
			int n = 0;
			// The last word counts as an index only when at least two words follow "tap". "tap
			// Play 2" gives name "Play" and n 2. "tap Level 3 Go" gives name "Level 3 Go" and n 0.
			// "tap 5" gives name "5" and n 0.
			bool numbered = w.Length > 2 && int.TryParse(w[w.Length - 1], out n);
			string name = string.Join(" ", w, 1, w.Length - (numbered ? 2 : 1));
			// A dialog button with this name is tried first. The screen is tapped only when no
			// dialog takes the name.
			if (!EtceteraAndroid.AnswerDialog(name) && !NuiScreen.Tap(name, n))
				Console.WriteLine("Nothing to tap: " + name);
			break;
		default:
			Console.WriteLine("Commands: tap NAME [N], touch X Y, drag X1 Y1 X2 Y2, back, wait SECONDS, show, quit");
			return true;
		}
		// Only back, touch, drag and tap reach this point. Half a second runs so the game reacts
		// before Show prints the screen. The other commands return earlier without running any
		// frames.
		Player.RunSeconds(0.5f);
		return true;
	}

	static void Show()
	{
		Console.WriteLine("-- on screen --");
		foreach (string l in NuiScreen.Lines())
			Console.WriteLine(l);
		if (EtceteraAndroid.dialogButtons != null)
			Console.WriteLine("dialog \"" + EtceteraAndroid.dialogTitle + "\": " + string.Join(" | ", EtceteraAndroid.dialogButtons));
	}
}
