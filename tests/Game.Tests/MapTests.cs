/*
 * xUnit tests that drive the game through the Run helpers and the stub player loop to check the
 * map after the first section: the title box each section shows, what opening or replaying a
 * section costs in tokens or coins, and the popups when the player is short. Each test begins with
 * FinishFirstSection, which starts a fresh save, solves the first section and dismisses popups
 * until the grid is in map view (viewMode 1). Box checks the title box against the rendered screen
 * text. The game state is shared and static, so the order of taps and waits matters.
 */
using UnityEngine;
using Xunit;

public class MapTests
{
	/// <summary>
	/// First is the section the main menu opens on a fresh save (checked as validGrids[0]); Right
	/// is the section numbered one after it.
	/// </summary>
	const int First = 8 * 19 + 9, Right = First + 1;

	// Fresh save: the main menu leads into (9,8), free; solving it ends on the map.
	static void FinishFirstSection(int coins = 0)
	{
		Run.Start();
		// Extra coins are added before any section is bought; SectionCostRules passes 6000 so the
		// prize puzzle's coin price is affordable.
		PlayerProgress.SetCoins(PlayerProgress.GetCoins() + coins);
		Run.Tap("mainmenubutton");
		Assert.Equal(First, Grid.comp.validGrids[0]);
		Assert.Equal(0f, Grid.comp.viewModeAim);
		// A fresh save still holds the configured starting tokens here, so entering the first
		// section took none.
		Assert.Equal(Dravevia.ConfigHandler.GetInt("InitialTokens"), PlayerProgress.GetTokens());
		Run.SolveSection();
		// Up to five popups are dismissed until the map shows; if more remain, the viewMode assert
		// below fails.
		for (int k = 0; k < 5 && Grid.comp.viewMode != 1f; k++)
			Run.Dismiss();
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
		// A solved section opens the replay box, priced at the timed-challenge cost rather than
		// the section's own token cost.
		Run.Section(First);
		Assert.Equal(1f, Grid.comp.mapzoomModeAim);
		Box("Replay puzzle", "Cost: " + PlayerProgress.getcostpertimedchallenge() + " tokens");
		Assert.Contains("newgametext \"View answers\"", Run.Screen());
		Run.Tap("titleboxxButton");
		// Six seconds let the zoom-out run to the end, so mapzoomMode is back at 0 before the next
		// section is tapped.
		Player.RunSeconds(6f);
		Assert.Equal(0f, Grid.comp.mapzoomMode);
		Run.Section(Right);
		Box("New puzzle", "Cost: " + TextDataCreator.comp.getTokenCost(Right) + " tokens");
		Run.Tap("titleboxtickButton");
		// SolveSection(1) leaves Right begun but not solved (status 1); the box later reports one
		// word found.
		Run.SolveSection(1);
		Assert.Equal(1, PlayerProgress.GetStatusOfThisPuzzle(Right));
		Run.Dismiss();
		Run.Tap("togglebutton");
		Run.Dismiss();
		Player.RunSeconds(6f);
		Run.Section(Right);
		Box("Continue puzzle", "Words found: 1 / " + PlayerProgress.CalculateNumWordsInPuzzleFromPnum(Right));
		Run.Tap("titleboxxButton");
		float x = Grid.comp.mapzoomModeXoffset;
		// Drag must report the gesture as handled, and half a second later the map's x offset must
		// have moved more than 200 to the left.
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
		Run.Section(Right);
		Run.Tap("titleboxtickButton");
		Assert.Equal(tokens - TextDataCreator.comp.getTokenCost(Right), PlayerProgress.GetTokens());
		Assert.False(PlayerProgress.IsThisPuzzleLocked(Right));
		Assert.Equal(0f, Grid.comp.viewModeAim);
		// The main timer runs once the section is open, so three seconds later it must have grown.
		int time = PlayerProgress.getMainTime();
		Player.RunSeconds(3f);
		Assert.True(PlayerProgress.getMainTime() > time);

		PlayerProgress.SetCoins(6000);
		Run.Dismiss();
		Run.Tap("togglebutton");
		Player.RunSeconds(6f);
		int prize = Grid.comp.prizepuzzle, cost = TextDataCreator.comp.getTokenCost(prize);
		Assert.True(PlayerProgress.IsThisPuzzleLocked(prize));
		Run.Section(prize);
		Run.Tap("titleboxbuyforcoinsButton");
		// Coins are charged at 60 a token: a cost of 3 takes 180, leaving 5820.
		Assert.Equal(6000 - cost * 60, PlayerProgress.GetCoins());
		Assert.False(PlayerProgress.IsThisPuzzleLocked(prize));
		Assert.Equal(0f, Grid.comp.viewModeAim);

		Run.Dismiss();
		Run.Tap("togglebutton");
		Player.RunSeconds(6f);
		// One token short of section 0's cost gives the not-enough popup, and the section and
		// token count stay unchanged.
		PlayerProgress.SetTokens(TextDataCreator.comp.getTokenCost(0) - 1);
		Run.Section(0);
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
		// The replay must reset this grid cell's solved status to 0, and the progress text
		// restarts at 0/14.
		int tokens = PlayerProgress.GetTokens(), cell = 88 * 209 + 99 + 10;
		Run.Section(First);
		Run.Tap("titleboxtickButton");
		Assert.Equal(tokens - PlayerProgress.getcostpertimedchallenge(), PlayerProgress.GetTokens());
		// TTStatus is 2 while the replay runs and 3 once it is won.
		Assert.Equal(2, Example.comp.TTStatus);
		Assert.Equal(0f, Grid.comp.viewModeAim);
		Assert.Equal(0, (int)PlayerProgress.GetSolvedGridStatus(cell));
		Assert.Contains("progressText \"0/14\"", Run.Screen());
		Run.SolveSection();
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
		// The checks below need the prize section still locked with a reward under 10.
		Assert.True(PlayerProgress.IsThisPuzzleLocked(prize) && TextDataCreator.comp.getSectionReward(prize) < 10);
		Run.Section(prize);
		string screen = Run.Screen();
		Assert.Contains("tokensCost \"" + cost + " tokens\"", screen);
		Assert.Contains("coinsCost \"" + cost * 60 + " coins\"", screen);
		// The prize box offers token and coin buttons in place of the tick.
		Assert.DoesNotContain("titleboxtickButton", screen);
		// One coin short of the price.
		PlayerProgress.SetCoins(cost * 60 - 1);
		Run.Tap("titleboxbuyforcoinsButton");
		Assert.Contains("popupTitle \"Not enough coins\"", Run.Screen());
		Assert.True(PlayerProgress.IsThisPuzzleLocked(prize));
		Assert.Equal(cost * 60 - 1, PlayerProgress.GetCoins());
		Run.Dismiss();

		// Any non-prize section next to First must still show the tick.
		Run.Section(prize == Right ? Right + 1 : Right);
		Assert.Contains("titleboxtickButton", Run.Screen());
		Run.Tap("titleboxxButton");
		Player.RunSeconds(6f);

		PlayerProgress.SetTokens(PlayerProgress.getcostpertimedchallenge() - 1);
		Run.Section(First);
		Run.Tap("titleboxtickButton");
		Assert.Contains("popupTitle \"Not enough tokens\"", Run.Screen());
		// With too few tokens, no replay begins, so TTStatus stays 0.
		Assert.Equal(0, Example.comp.TTStatus);
		Assert.Equal(PlayerProgress.getcostpertimedchallenge() - 1, PlayerProgress.GetTokens());
		Run.NoErrors();
	}
}
