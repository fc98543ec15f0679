using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DailyTests
{
	// The day key the game keeps dates in.
	static int Today(int daysBack = 0)
	{
		DateTime d = DateTime.Now;
		return (d - DateTime.MinValue).Days - daysBack;
	}

	// The first section beaten, as a save that has played it holds; the main menu then offers the Daily Diamond.
	static void BeatFirstSection()
	{
		Run.SolveCells(PlayerProgress.firstpuzzleX, PlayerProgress.firstpuzzleY);
		FrontEnd.comp.setupStartMenu();
	}

	// Job 11: today's Daily Diamond opens from the main menu, is solved through the grid and the
	// tiles, shows the streak, pays its reward and the menu then counts down to the next one.
	[Fact]
	public void DailyDiamondIsSolvedForAStreakAndAReward()
	{
		Run.Start();
		BeatFirstSection();
		Assert.Contains("dailydiamondLabel \"A new puzzle every day!\"", Run.Screen());
		int tokens = PlayerProgress.GetTokens();
		Run.Tap("dailydiamondButton");
		Assert.True(FrontEnd.comp.DoingDailyDiamond);
		Assert.Contains("gridbackground [1]", Run.Screen());
		Assert.Contains("togglelabel \"Main menu\"", Run.Screen());
		Run.SolveSection();
		string screen = Run.Screen();
		Assert.Contains("popupTitle \"Daily Diamond solved!\"", screen);
		Assert.Contains("\"Current streak: 1 day\"", screen);
		Assert.Equal(1, PlayerProgress.DDscompleted);
		Assert.Equal(1, PlayerProgress.DDcurrentstreak);
		Run.Tap("popupbutton");
		Player.RunSeconds(6f);
		Assert.Contains("TreasureBoxBubbleText1 \"10\"", Run.Screen());
		Assert.Equal(tokens + 10, PlayerProgress.GetTokens());
		Run.Tap("popupbutton");
		Player.RunSeconds(1f);
		Assert.Matches("dailydiamondLabel \"Next puzzle in \\d+h \\d+m \\d+s\"", Run.Screen());
		// The next day, with the game left open, the menu offers the new puzzle again.
		PlayerProgress.LastDailyDiamondPlayDate = Today(1);
		FrontEnd.comp.setupStartMenu();
		Player.RunSeconds(0.5f);
		Assert.Contains("dailydiamondLabel \"A new puzzle every day!\"\ndailydiamondexclamation", Run.Screen());
		Run.NoErrors();
	}

	// Seconds since midnight, the game's token clock.
	static int Now()
	{
		return (int)DateTime.Now.TimeOfDay.TotalSeconds;
	}

	// Restarts from the save after writing keys into it, as a save from an earlier time holds them.
	static void Restart(string save, params object[] keys)
	{
		Scenes.Quit();
		for (int i = 0; i < keys.Length; i += 2)
			PlayerPrefs.SetInt((string)keys[i], (int)keys[i + 1]);
		PlayerPrefs.Save();
		Run.Start(save);
	}

	// Job 12: below the cap the HUD shows the tokens and the time to the next one; when that time
	// has passed a token comes back; on the next day's first visit to the puzzle the day 3 reward
	// popup pays day 3.
	[Fact]
	public void TokensComeBackAndTheNextDayPaysItsReward()
	{
		string save = Run.Start();
		PlayerProgress.SetTokens(3);
		Player.RunSeconds(1f);
		Assert.Matches("^3 \\((20:00|19:5\\d)\\)$", Info.comp.tokensText.text);
		Restart(save, "TokenTime", Now() - 1, "LastPlayDate", Today(1), "TodaysDayNum", 2);
		Assert.Equal(4, PlayerProgress.GetTokens());
		Assert.Matches("^4 \\(\\d\\d:\\d\\d\\)$", Info.comp.tokensText.text);
		int coins = PlayerProgress.GetCoins();
		Run.Tap("mainmenubutton");
		Player.RunSeconds(2f);
		string screen = Run.Screen();
		Assert.Contains("popupTitle \"Daily rewards\"", screen);
		Assert.Contains("popuptext1 \"Today is Day 3\"", screen);
		Assert.Contains("achievementtask \"Reward: 3 tokens and 60 coins\"", screen);
		Assert.Equal(7, PlayerProgress.GetTokens());
		Assert.Equal(coins + 60, PlayerProgress.GetCoins());
		Assert.Equal(Today(), PlayerProgress.GetLastPlayDate());
		Run.Tap("popupxbutton");
		Assert.DoesNotContain("Daily rewards", Run.Screen());
		Run.NoErrors();
	}

	// The day number follows the days played: the next day moves it on (after day 5 back to day 1),
	// a gap of more days starts again at day 1, the first day after install gives nothing, and
	// the same day gives nothing again. Each reward pays that day's tokens and coins.
	[Fact]
	public void DailyRewardFollowsTheDaysPlayed()
	{
		Run.Start();
		Run.Tap("mainmenubutton");
		// last play date, day number then, day number now, tokens and coins paid
		int[][] cases = { new[] { Today(1), 4, 5, 5, 100 }, new[] { Today(1), 5, 1, 2, 20 }, new[] { Today(3), 3, 1, 2, 20 },
			new[] { 0, 0, 0, 0, 0 }, new[] { Today(), 2, 2, 0, 0 } };
		foreach (int[] c in cases)
		{
			PlayerProgress.SetLastPlayDate(c[0]);
			PlayerProgress.SetTodaysDayNum(c[1]);
			int tokens = PlayerProgress.GetTokens(), coins = PlayerProgress.GetCoins();
			Player.Frame();
			Assert.Equal(c[2], PlayerProgress.GetTodaysDayNum());
			Assert.Equal(tokens + c[3], PlayerProgress.GetTokens());
			Assert.Equal(coins + c[4], PlayerProgress.GetCoins());
			Assert.Equal(Today(), PlayerProgress.GetLastPlayDate());
		}
	}

	// However long the player was away, time gives tokens only up to the cap; at or above it none.
	[Fact]
	public void TokensComeBackOnlyUpToTheCap()
	{
		string save = Run.Start();
		Restart(save, "Tokens", 1, "TokenTime", Now() - 20000);
		Assert.Equal(5, PlayerProgress.getMaxRegenTokens());
		Assert.Equal(5, PlayerProgress.GetTokens());
		Assert.Equal("5", Info.comp.tokensText.text);
		Restart(save, "Tokens", 9, "TokenTime", Now() - 20000);
		Assert.Equal(9, PlayerProgress.GetTokens());
	}

	// The menu moves the Daily Diamond on by one puzzle on a new day (back to the first after the
	// last), keeps the streak after one day, drops it after more, and changes nothing the same day.
	[Fact]
	public void DailyDiamondMovesOnOncePerNewDay()
	{
		Run.Start();
		// last DD date, puzzle then, streak then, puzzle now, streak now
		int[][] cases = { new[] { Today(1), 2, 3, 3, 3 }, new[] { Today(2), 3, 3, 4, 0 }, new[] { Today(1), 6, 2, 0, 2 },
			new[] { Today(), 4, 2, 4, 2 } };
		Assert.Equal(7, TextDataCreator.comp.NumberOfDailyDiamondPuzzles);
		foreach (int[] c in cases)
		{
			PlayerProgress.LastDailyDiamondPlayDate = c[0];
			PlayerProgress.DailyDiamondPuzzleNumber = c[1];
			PlayerProgress.DDcurrentstreak = c[2];
			FrontEnd.comp.setupStartMenu();
			Assert.Equal(c[3], PlayerProgress.DailyDiamondPuzzleNumber);
			Assert.Equal(c[4], PlayerProgress.DDcurrentstreak);
			Assert.Equal(Today(), PlayerProgress.LastDailyDiamondPlayDate);
		}
	}

	// Yesterday's solved Daily Diamond does not fill in today's puzzle, even when the game is
	// closed before today's is played.
	[Fact]
	public void ANewDaysDailyDiamondStartsEmptyAfterARestart()
	{
		string save = Run.Start();
		BeatFirstSection();
		Run.Tap("dailydiamondButton");
		Run.SolveSection();
		Restart(save, "LastDailyDiamondPlayDate", Today(1));
		Assert.Equal(1, PlayerProgress.DailyDiamondPuzzleNumber);
		Restart(save);
		Assert.DoesNotContain(1, PlayerProgress.DDSolvedStatus);
	}

	// With more than 20 tokens the Daily Diamond pays coins instead, the amount its chest shows.
	[Fact]
	public void DailyDiamondPaysTheCoinsItShows()
	{
		Run.Start();
		BeatFirstSection();
		PlayerProgress.SetTokens(25);
		Run.Tap("dailydiamondButton");
		Run.SolveSection();
		Run.Tap("popupbutton");
		int coins = PlayerProgress.GetCoins();
		Player.RunSeconds(6f);
		int shown = int.Parse(Regex.Match(Run.Screen(), "TreasureBoxBubbleText1 \"(\\d+)\"").Groups[1].Value);
		Assert.InRange(shown, 100, 240);
		Assert.Equal(coins + shown, PlayerProgress.GetCoins());
		Assert.Equal(25, PlayerProgress.GetTokens());
	}
}
