using System;
using System.IO;
using System.Reflection;
using Facebook.Unity;
using Prime31;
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
		// Statics outlive Player.Reset: back to what a new process starts with, so earlier runs' handlers do not act again.
		Example.gameStatus = Example.newGameStatus = Example.START_MENU;
		Example.DoneTapjoyPlacementOnBootup = Main.rewardscreenrewardedad = IAPManager.answerPaidForTest = TwitterAndroid.cancelLoginForTest = false;
		typeof(LocalNotifications).GetField("notificationID", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
		FAARewards.onRewardGiven = null;
		PlayerProgress.SetPromoOrSocial(0);
		typeof(RateThisApp).GetField("onRateNowOk", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, (Action)delegate { });
		EtceteraAndroidManager.alertButtonClickedEvent = null;
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent = null;
		FacebookWBCW.postSuccessfulAction = delegate { };
		EtceteraAndroid.dialogButtons = null;
		EtceteraAndroid.schedule.Clear();
		FB.appEvents.Clear();
		TwitterAndroid.posts.Clear();
		log = new StringWriter();
		Player.Log = log;
		Player.SetScreen(640, 960);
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

	// Touches cell (col, row) of the 11x11 puzzle view, inverting Grid's gridtouch mapping.
	public static void Cell(int col, int row)
	{
		Camera cam = Example.comp.referenceCamera;
		float step = Grid.comp.m_xStep * 13f / 11f;
		Assert.True(NuiScreen.Touch((col - 5f) * step / (cam.orthographicSize * cam.aspect), (40f + (5f - row) * step - Grid.comp.GridBoxOffset) / cam.orthographicSize));
		Player.RunSeconds(0.5f);
	}

	// Touches the map icon of section n at the current zoom, inverting gridtouch's pick.
	public static void Section(int n)
	{
		Camera cam = Example.comp.referenceCamera;
		float m = Grid.comp.m_xStep * 13f / 19f * (1f + Grid.comp.mapzoomMode) * 0.5f, half = 17.35f * (1f + 1.5f * Grid.comp.mapzoomMode);
		Vector3 p = FrontEnd.comp.puzzleMapIconSprites[n].transform.localPosition;
		Assert.True(NuiScreen.Touch((p.x + half - m) / (cam.orthographicSize * cam.aspect), (p.y + 2.5f * m - half + cam.orthographicSize * 0.02f - Grid.comp.GridBoxOffset) / cam.orthographicSize));
		Player.RunSeconds(0.5f);
	}

	// Taps the first shown answer tile holding letter; again if a lesson took the tap.
	public static void Place(char letter)
	{
		int i = Array.FindIndex(Titles.comp.answertile, t => !t.answerbutton.hidden && t.label.text == char.ToUpper(letter).ToString());
		Assert.True(i >= 0, "no tile " + letter + "\n" + Screen());
		for (int k = 0; k < 3 && !Titles.comp.answertile[i].answerbutton.hidden; k++)
		{
			while (NuiScreen.Tap("tutorialOK"))
				Player.RunSeconds(0.5f);
			Tap("answertile" + i);
		}
	}

	// Closes lessons and popups in turn as a player would: OK, X, else the popup's button; waits out a popup showing none.
	public static void Dismiss()
	{
		Player.RunSeconds(1f);
		for (int k = 0; k < 30 && (NuiScreen.Tap("tutorialOK") || NuiScreen.Tap("popupxbutton") || NuiScreen.Tap("popupbutton") || Popup.comp.doingPopup); k++)
			Player.RunSeconds(1f);
	}

	// Solves the open puzzle through the word path: touch an unsolved cell, place the tiles of its word's unsolved letters.
	public static void SolveSection(int words = 121)
	{
		int top = (int)Grid.comp.gridY * 209 + (int)Grid.comp.gridX;
		for (int c = 0; c < 121 && words > 0; c++)
		{
			int p = top + c / 11 * 209 + c % 11;
			if (PlayerProgress.GetSolvedGridStatus(p) != 0 || TextDataCreator.comp.getLetter(p) == '*')
				continue;
			words--;
			Dismiss();
			Cell(c % 11, c / 11);
			int step = Grid.comp.horizontalhighlight ? 1 : 11;
			for (int i = Grid.comp.starthighlightedLetter; i <= Grid.comp.endhighlightedLetter; i += step)
				if (PlayerProgress.GetSolvedGridStatus(p = top + i / 11 * 209 + i % 11) == 0)
					Place(TextDataCreator.comp.getLetter(p));
		}
		Player.RunSeconds(1f);
	}

	// Marks every cell of section (gx, gy) solved as Titles does for right words; count: then updates its status.
	public static void SolveCells(int gx, int gy, bool count = true)
	{
		for (int i = 0; i < 121; i++)
			PlayerProgress.SetSolvedGridStatus(gy * 2299 + gx * 11 + i / 11 * 209 + i % 11, (char)1);
		if (count)
			PlayerProgress.UpdateStatusOfThisPuzzle(gx, gy);
	}

	// Moves a settings slider to value by touching its track there.
	public static void Slide(NuiSlider slider, float value)
	{
		Vector2 p = TouchBox.ToScreen(slider.position + new Vector2((value - 0.5f) * slider.length, 0f));
		Assert.True(NuiScreen.Touch(p.x, p.y));
		Player.RunSeconds(0.5f);
	}
}
