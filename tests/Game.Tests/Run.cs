using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the host does: the scene builders, "Boot", then frames.
public static class Run
{
	public static StringWriter log;

	public static string NewSave()
	{
		string save = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(save);
		return save;
	}

	public static string Start(string save = null)
	{
		Player.Reset();
		log = new StringWriter();
		Player.Log = log;
		save = save ?? NewSave();
		Scenes.Register(save);
		Application.LoadLevel("Boot");
		Player.RunSeconds(5f);
		return save;
	}

	public static string Screen()
	{
		return string.Join("\n", NuiScreen.Lines());
	}

	public static void Tap(string name, int n = 0)
	{
		Assert.True(NuiScreen.Tap(name, n), "nothing on screen to tap: " + name + "\n" + Screen());
		Player.RunSeconds(0.5f);
	}

	public static void NoErrors()
	{
		Assert.DoesNotContain("Exception", log.ToString());
	}
}
