using UnityEngine;
using Xunit;

public class MapTests
{
	const int First = 8 * 19 + 9, Right = First + 1;

	static Camera Cam { get { return Example.comp.referenceCamera; } }

	// Touches cell (col, row) of the puzzle view, inverting gridtouch's mapping.
	static void Cell(int col, int row)
	{
		float step = Grid.comp.m_xStep * 13f / 11f;
		NuiScreen.Touch((col - 5f) * step / (Cam.orthographicSize * Cam.aspect), (40f + (5f - row) * step - Grid.comp.GridBoxOffset) / Cam.orthographicSize);
		Player.RunSeconds(0.5f);
	}

	// Touches the map icon of section n at the current zoom, inverting gridtouch's pick.
	static void Section(int n)
	{
		float m = Grid.comp.m_xStep * 13f / 19f * (1f + Grid.comp.mapzoomMode) * 0.5f, half = 17.35f * (1f + 1.5f * Grid.comp.mapzoomMode);
		Vector3 p = FrontEnd.comp.puzzleMapIconSprites[n].transform.localPosition;
		NuiScreen.Touch((p.x + half - m) / (Cam.orthographicSize * Cam.aspect), (p.y + 2.5f * m - half + Cam.orthographicSize * 0.02f - Grid.comp.GridBoxOffset) / Cam.orthographicSize);
		Player.RunSeconds(0.5f);
	}

	// Closes lessons and popups as a player would: OK, X, else the popup's button.
	static void Dismiss()
	{
		Player.RunSeconds(1f);
		for (int k = 0; k < 12 && (NuiScreen.Tap("tutorialOK") || NuiScreen.Tap("popupxbutton") || NuiScreen.Tap("popupbutton")); k++)
			Player.RunSeconds(1f);
	}

	// Solves the open section through the word path: touch an unsolved cell, tap the tiles of its word's unsolved letters.
	static void SolveSection(int words = 121)
	{
		int top = (int)Grid.comp.gridY * 209 + (int)Grid.comp.gridX;
		for (int c = 0; c < 121 && words > 0; c++)
		{
			if (PlayerProgress.GetSolvedGridStatus(top + c / 11 * 209 + c % 11) != 0)
				continue;
			words--;
			Dismiss();
			Cell(c % 11, c / 11);
			int step = Grid.comp.horizontalhighlight ? 1 : 11;
			for (int i = Grid.comp.starthighlightedLetter; i <= Grid.comp.endhighlightedLetter; i += step)
			{
				int place = top + i / 11 * 209 + i % 11;
				if (PlayerProgress.GetSolvedGridStatus(place) != 0)
					continue;
				string letter = char.ToUpper(TextDataCreator.comp.getLetter(place)).ToString();
				int t = System.Array.FindIndex(Titles.comp.answertile, a => !a.answerbutton.hidden && a.label.text == letter);
				Assert.True(t >= 0, "no tile " + letter + "\n" + Run.Screen());
				// A lesson showing up during the tap takes it; tap again once it is closed.
				for (int k = 0; k < 3 && !Titles.comp.answertile[t].answerbutton.hidden; k++)
				{
					while (NuiScreen.Tap("tutorialOK"))
						Player.RunSeconds(0.5f);
					Run.Tap("answertile" + t);
				}
			}
		}
		Player.RunSeconds(1f);
	}

	// Fresh save: the main menu leads into (9,8), free; solving it ends on the map.
	static void FinishFirstSection(int coins = 0)
	{
		Run.Start();
		PlayerProgress.SetCoins(PlayerProgress.GetCoins() + coins);
		Run.Tap("mainmenubutton");
		Assert.Equal(First, Grid.comp.validGrids[0]);
		Assert.Equal(0f, Grid.comp.viewModeAim);
		Assert.Equal(Dravevia.ConfigHandler.GetInt("InitialTokens"), PlayerProgress.GetTokens());
		SolveSection();
		for (int k = 0; k < 5 && Grid.comp.viewMode != 1f; k++)
			Dismiss();
		Assert.Equal(2, PlayerProgress.GetStatusOfThisPuzzle(First));
		Assert.Equal(1f, Grid.comp.viewMode);
	}

	static void Box(string title, string cost)
	{
		string screen = Run.Screen();
		Assert.Contains("titleboxTitle \"" + title + "\"", screen);
		Assert.Contains("titleboxCost \"" + cost + "\"", screen);
	}

	// Job 5: the map after the first section; a tap zooms in and opens the title box in the section's state; a drag pans.
	[Fact]
	public void MapShowsEachSectionsStateAndPans()
	{
		FinishFirstSection();
		Assert.Contains("gridtouch", Run.Screen());
		Section(First);
		Assert.Equal(1f, Grid.comp.mapzoomModeAim);
		Box("Replay puzzle", "Cost: " + PlayerProgress.getcostpertimedchallenge() + " tokens");
		Assert.Contains("newgametext \"View answers\"", Run.Screen());
		Run.Tap("titleboxxButton");
		Player.RunSeconds(6f);
		Assert.Equal(0f, Grid.comp.mapzoomMode);
		Section(Right);
		Box("New puzzle", "Cost: " + TextDataCreator.comp.getTokenCost(Right) + " tokens");
		Run.Tap("titleboxtickButton");
		SolveSection(1);
		Assert.Equal(1, PlayerProgress.GetStatusOfThisPuzzle(Right));
		Dismiss();
		Run.Tap("togglebutton");
		Dismiss();
		Player.RunSeconds(6f);
		Section(Right);
		Box("Continue puzzle", "Words found: 1 / " + PlayerProgress.CalculateNumWordsInPuzzleFromPnum(Right));
		Run.Tap("titleboxxButton");
		float x = Grid.comp.mapzoomModeXoffset;
		Assert.True(NuiScreen.Drag(0.5f, -0.3f, -0.3f, -0.3f));
		Player.RunSeconds(0.5f);
		Assert.True(Grid.comp.mapzoomModeXoffset < x - 200f);
		Run.NoErrors();
	}

	// Job 6: a locked section paid with tokens, the prize puzzle with coins, and too few tokens.
	[Fact]
	public void OpeningASectionPaysItsCost()
	{
		FinishFirstSection();
		int tokens = PlayerProgress.GetTokens();
		Section(Right);
		Run.Tap("titleboxtickButton");
		Assert.Equal(tokens - TextDataCreator.comp.getTokenCost(Right), PlayerProgress.GetTokens());
		Assert.False(PlayerProgress.IsThisPuzzleLocked(Right));
		Assert.Equal(0f, Grid.comp.viewModeAim);
		int time = PlayerProgress.getMainTime();
		Player.RunSeconds(3f);
		Assert.True(PlayerProgress.getMainTime() > time);

		PlayerProgress.SetCoins(6000);
		Dismiss();
		Run.Tap("togglebutton");
		Player.RunSeconds(6f);
		int prize = Grid.comp.prizepuzzle, cost = TextDataCreator.comp.getTokenCost(prize);
		Assert.True(PlayerProgress.IsThisPuzzleLocked(prize));
		Section(prize);
		Run.Tap("titleboxbuyforcoinsButton");
		Assert.Equal(6000 - cost * 60, PlayerProgress.GetCoins());
		Assert.False(PlayerProgress.IsThisPuzzleLocked(prize));
		Assert.Equal(0f, Grid.comp.viewModeAim);

		Dismiss();
		Run.Tap("togglebutton");
		Player.RunSeconds(6f);
		PlayerProgress.SetTokens(TextDataCreator.comp.getTokenCost(0) - 1);
		Section(0);
		Run.Tap("titleboxtickButton");
		Assert.Contains("popupTitle \"Not enough tokens\"", Run.Screen());
		Assert.True(PlayerProgress.IsThisPuzzleLocked(0));
		Assert.Equal(TextDataCreator.comp.getTokenCost(0) - 1, PlayerProgress.GetTokens());
		Run.NoErrors();
	}

	// Job 10: the replay costs tokens, clears the section, and solving it again ends with the replay-won popup.
	[Fact]
	public void ReplayClearsTheSectionAndIsWonAgain()
	{
		FinishFirstSection();
		int tokens = PlayerProgress.GetTokens(), cell = 88 * 209 + 99 + 10;
		Section(First);
		Run.Tap("titleboxtickButton");
		Assert.Equal(tokens - PlayerProgress.getcostpertimedchallenge(), PlayerProgress.GetTokens());
		Assert.Equal(2, Example.comp.TTStatus);
		Assert.Equal(0f, Grid.comp.viewModeAim);
		Assert.Equal(0, (int)PlayerProgress.GetSolvedGridStatus(cell));
		Assert.Contains("progressText \"0/14\"", Run.Screen());
		SolveSection();
		Assert.Equal(3, Example.comp.TTStatus);
		Assert.Contains("popupTitle \"Section superstar!\"", Run.Screen());
		Run.Tap("popupbutton");
		Assert.Equal(1f, Grid.comp.viewModeAim);
		Assert.Equal(2, PlayerProgress.GetStatusOfThisPuzzle(First));
		Run.NoErrors();
	}

	// Cost rules: the prize puzzle offers tokens or 60 coins a token, too few coins or replay tokens give the not-enough popups, and other boxes keep their tick.
	[Fact]
	public void SectionCostRules()
	{
		FinishFirstSection(6000);
		int prize = Grid.comp.prizepuzzle, cost = TextDataCreator.comp.getTokenCost(prize);
		Assert.True(PlayerProgress.IsThisPuzzleLocked(prize) && TextDataCreator.comp.getSectionReward(prize) < 10);
		Section(prize);
		string screen = Run.Screen();
		Assert.Contains("tokensCost \"" + cost + " tokens\"", screen);
		Assert.Contains("coinsCost \"" + cost * 60 + " coins\"", screen);
		Assert.DoesNotContain("titleboxtickButton", screen);
		PlayerProgress.SetCoins(cost * 60 - 1);
		Run.Tap("titleboxbuyforcoinsButton");
		Assert.Contains("popupTitle \"Not enough coins\"", Run.Screen());
		Assert.True(PlayerProgress.IsThisPuzzleLocked(prize));
		Assert.Equal(cost * 60 - 1, PlayerProgress.GetCoins());
		Dismiss();

		Section(prize == Right ? Right + 1 : Right);
		Assert.Contains("titleboxtickButton", Run.Screen());
		Run.Tap("titleboxxButton");
		Player.RunSeconds(6f);

		PlayerProgress.SetTokens(PlayerProgress.getcostpertimedchallenge() - 1);
		Section(First);
		Run.Tap("titleboxtickButton");
		Assert.Contains("popupTitle \"Not enough tokens\"", Run.Screen());
		Assert.Equal(0, Example.comp.TTStatus);
		Assert.Equal(PlayerProgress.getcostpertimedchallenge() - 1, PlayerProgress.GetTokens());
		Run.NoErrors();
	}
}
