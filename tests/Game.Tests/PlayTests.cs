using System.Linq;
using UnityEngine;
using Xunit;

// Playing the first section (9,8), number 161: its words are in data/WBCW_Puzzle.txt.
public class PlayTests
{
	const int Door = 89 * 209 + 106; // map cell of DOOR's first letter: row 1, column 7 of the section

	// Selects the word through (col, row) and places the letters of its unsolved cells.
	static void Solve(int col, int row, string word)
	{
		Run.Cell(col, row);
		int start = Grid.comp.starthighlightedLetter;
		for (int i = 0; i < word.Length; i++)
		{
			int c = start + (Grid.comp.horizontalhighlight ? i : i * 11);
			if (PlayerProgress.GetSolvedGridStatus(88 * 209 + 99 + c / 11 * 209 + c % 11) == 0)
				Run.Place(word[i]);
		}
	}

	static string Given()
	{
		return new string(Grid.comp.answergiven).TrimEnd('*');
	}

	static string Tiles()
	{
		return string.Concat(Titles.comp.answertile.Where(t => !t.answerbutton.hidden).Select(t => t.label.text).OrderBy(s => s));
	}

	// Job 7: touch a cell, place the tiles, take one back; the right word is solved, paid, counted, a trophy
	// word is recognised, and the solved cells come back after a restart.
	[Fact]
	public void SolvingAWordPaysCountsAndIsKept()
	{
		string save = Run.Start();
		PlayerProgress.OpenMiniPuzzle(162); // word quests count once the next section is open
		Run.Tap("mainmenubutton");
		int coins = PlayerProgress.GetCoins();
		Run.Cell(7, 1);
		Assert.Contains("label \"You open it to go in\"", Run.Screen());
		Assert.Equal(Grid.entercol, Grid.comp.tile[18].textback.color);
		Assert.Equal(Grid.entercol, Grid.comp.tile[21].textback.color);
		Assert.NotEqual(Grid.entercol, Grid.comp.tile[30].textback.color);
		Assert.Equal(12, Tiles().Length);
		Assert.True("DOOR".All(c => Tiles().Count(t => t == c) >= "DOOR".Count(d => d == c)));
		Run.Place('D');
		Run.Place('O');
		Assert.Equal("DO", Given());
		Run.Cell(8, 1);
		Assert.Equal("D", Given());
		Run.Place('O');
		Run.Place('O');
		Assert.Equal(0, (int)PlayerProgress.GetSolvedGridStatus(Door));
		Run.Place('R');
		for (int i = 0; i < 4; i++)
			Assert.Equal(1, (int)PlayerProgress.GetSolvedGridStatus(Door + i));
		Assert.Equal(coins + PlayerProgress.getRewardForFindingWord(), PlayerProgress.GetCoins());
		Assert.Equal(1, PlayerProgress.GetNumberOfWordsFound());
		Assert.Contains("progressText \"1/", Run.Screen());
		Assert.Equal(1, PlayerProgress.GetHasPlayerBeatenQuests(0)); // find 5 words
		Assert.Equal(1, PlayerProgress.GetHasPlayerBeatenQuests(1)); // find 3 across words
		Achievements.comp.getAchievementPerCent();
		Assert.Equal(10, Achievements.achievementPerCent[0]); // find 10 words

		coins = PlayerProgress.GetCoins();
		Solve(5, 3, "GOAT");
		Assert.Equal(1, PlayerProgress.GetDoesPlayerOwnTrophy(2));
		Assert.Equal(coins + PlayerProgress.getRewardForFindingWord() + PlayerProgress.getRewardForTrophyWord(), PlayerProgress.GetCoins());
		Player.RunSeconds(1f);
		Assert.Contains("popupTitle \"Trophy word found!\"", Run.Screen());
		Assert.Contains("popuptext2 \"GOAT\"", Run.Screen());
		Run.NoErrors();

		Player.RunFrames(2);
		Scenes.Quit();
		Run.Start(save);
		Assert.Equal(1, (int)PlayerProgress.GetSolvedGridStatus(Door + 3));
		Assert.Equal(1, (int)PlayerProgress.GetSolvedGridStatus(91 * 209 + 104));
		Assert.Equal(2, PlayerProgress.GetNumberOfWordsFound());
		Assert.Equal(1, PlayerProgress.GetDoesPlayerOwnTrophy(2));
	}

	// Job 8: the bin and reveal hints, each explained the first time, then paid in coins.
	[Fact]
	public void HintsRemoveWrongTilesAndRevealALetterForCoins()
	{
		Run.Start();
		Run.Tap("mainmenubutton");
		Run.Cell(7, 1);
		int coins = PlayerProgress.GetCoins();
		Run.Tap("BinLettersButton");
		Assert.Contains("popupTitle \"Remove letters\"", Run.Screen());
		Run.Tap("popupbutton", 1);
		Assert.Equal("DOOR", Tiles());
		Assert.Equal(coins - PlayerProgress.getcostperbin(), PlayerProgress.GetCoins());

		Run.Tap("RevealALetterButton");
		Assert.Contains("popupTitle \"Reveal a letter\"", Run.Screen());
		Run.Tap("popupbutton", 1);
		Assert.Equal("D", Given());
		Assert.Equal(1, (int)PlayerProgress.GetSolvedGridStatus(Door));
		Assert.Equal("OOR", Tiles());
		coins -= PlayerProgress.getcostperbin() + PlayerProgress.getcostperreveal();
		Assert.Equal(coins, PlayerProgress.GetCoins());
		Player.RunSeconds(1f);
		Assert.Contains("popupTitle \"Quest complete!\"", Run.Screen()); // quest 2: reveal a letter
		Run.Tap("popupbutton");

		Run.Tap("RevealALetterButton");
		Assert.Equal("DO", Given());
		Assert.Equal(coins - PlayerProgress.getcostperreveal(), PlayerProgress.GetCoins());
		Run.NoErrors();
	}

	// Hints with too few coins: nothing is spent or placed; the not-enough popup gifts coins the first time,
	// later it leads to the coin store.
	[Fact]
	public void HintWithTooFewCoinsShowsTheNotEnoughPopup()
	{
		Run.Start();
		Run.Tap("mainmenubutton");
		Run.Cell(7, 1);
		int coins = PlayerProgress.getcostperbin() - 1;
		PlayerProgress.SetCoins(coins);
		Run.Tap("BinLettersButton");
		Run.Tap("popupbutton", 1);
		Assert.Contains("popupTitle \"Not enough coins\"", Run.Screen());
		Assert.Equal(coins, PlayerProgress.GetCoins());
		Assert.Equal(12, Tiles().Length);
		Run.Tap("popupbutton");
		Assert.Equal(coins + PlayerProgress.getGiftCoins(), PlayerProgress.GetCoins());

		PlayerProgress.SetCoins(0);
		Run.Tap("RevealALetterButton");
		Run.Tap("popupbutton", 1);
		Assert.Contains("popupTitle \"Not enough coins\"", Run.Screen());
		Assert.Equal("", Given());
		Run.Tap("popupbutton");
		Assert.Equal(0, PlayerProgress.GetCoins());
		Assert.Equal(Popup.popupid.STORE_COINS, Popup.comp.popupID);
		Run.NoErrors();
	}

	// Words found counts whole words only: the last letters of a word, across or down, revealed, do not make it found.
	[Fact]
	public void RevealedLastLettersAreNotAFoundWord()
	{
		Run.Start();
		Run.Tap("mainmenubutton");
		Run.Cell(7, 1);
		foreach (char c in Tiles().Where(c => !"DOR".Contains(c)).Take(2))
			Run.Place(c);
		Run.Tap("RevealALetterButton");
		Run.Tap("popupbutton", 1);
		Run.Dismiss();
		Run.Tap("RevealALetterButton");
		Assert.Equal(1, (int)PlayerProgress.GetSolvedGridStatus(Door + 3));
		Solve(5, 3, "GOAT");
		Assert.Equal(1, PlayerProgress.GetNumberOfWordsFound());
		Assert.Contains("progressText \"1/", Run.Screen());
		// Down the same way: URN with R (from DOOR) and N revealed, U not.
		Run.Dismiss();
		Run.Cell(10, 0);
		Run.Place(Tiles().First(c => !"URN".Contains(c)));
		Run.Tap("RevealALetterButton");
		Assert.Equal(0, (int)PlayerProgress.GetSolvedGridStatus(Door + 3 - 209));
		Assert.Equal(1, (int)PlayerProgress.GetSolvedGridStatus(Door + 3 + 209));
		Run.Dismiss();
		Solve(1, 8, "TRAIN");
		Assert.Equal(2, PlayerProgress.GetNumberOfWordsFound());
		Run.NoErrors();
	}

	// Word check: a wrong word stays unsolved and pays nothing; with the coin doubler a right word pays double.
	[Fact]
	public void WrongWordIsRefusedAndTheDoublerDoublesTheReward()
	{
		Run.Start();
		Run.Tap("mainmenubutton");
		int coins = PlayerProgress.GetCoins();
		Run.Cell(7, 1);
		foreach (char c in "ROOD")
			Run.Place(c);
		Assert.Equal("ROOD", Given());
		Assert.Equal(0, (int)PlayerProgress.GetSolvedGridStatus(Door + 1));
		Assert.Equal(coins, PlayerProgress.GetCoins());
		Assert.Equal(0, PlayerProgress.GetNumberOfWordsFound());

		Run.Cell(5, 3);
		PlayerProgress.SetCoinDoubler();
		Solve(7, 1, "DOOR");
		Assert.Equal(1, (int)PlayerProgress.GetSolvedGridStatus(Door + 1));
		Assert.Equal(coins + 2 * PlayerProgress.getRewardForFindingWord(), PlayerProgress.GetCoins());
		Run.NoErrors();
	}

	// Job 9: the last word of the first section: section-complete popup, the chest pays the section reward,
	// the map shows the section completed and offers a replay.
	[Fact]
	public void FinishingASectionPaysItsRewardAndTheMapShowsItCompleted()
	{
		Run.Start();
		Run.Tap("mainmenubutton");
		string[] words = { "7 1 DOOR", "5 3 GOAT", "2 4 WAVE", "5 5 MENU", "2 6 ODE", "6 7 LEMON", "0 8 TRAIN",
			"2 10 WHALE", "0 5 TENT", "3 3 SANDWICH", "6 6 EEL", "8 2 OAT" };
		foreach (string w in words)
		{
			string[] p = w.Split(' ');
			Solve(int.Parse(p[0]), int.Parse(p[1]), p[2]);
			Run.Dismiss();
		}
		Assert.Equal(1, PlayerProgress.GetStatusOfThisPuzzle(161));
		Solve(10, 0, "URN");
		Assert.Equal(2, PlayerProgress.GetStatusOfThisPuzzle(161));
		Assert.Equal(14, PlayerProgress.GetNumberOfWordsFound());
		Player.RunSeconds(1f);
		Assert.True(Run.Screen().Contains("popupTitle \"Section complete!\""), Run.Screen());
		int coins = PlayerProgress.GetCoins();
		int reward = TextDataCreator.comp.getSectionReward(161);
		Run.Tap("popupbutton");
		Player.RunSeconds(6f);
		Assert.Contains("TreasureBoxBubbleText1 \"" + reward + "\"", Run.Screen());
		Assert.Equal(coins + reward, PlayerProgress.GetCoins());
		Run.Tap("popupbutton");
		Player.RunSeconds(1f);
		Assert.Contains("You have completed your first section!", Run.Screen());
		Run.Tap("popupxbutton");
		Player.RunSeconds(3f);
		Assert.Equal(1f, Grid.comp.viewMode);
		Assert.Equal(2, PlayerProgress.MiniPuzzleStatus[161]);
		Assert.Equal(FrontEnd.comp.puzzleMapIconSpritesminUV[4], FrontEnd.comp.puzzleMapIconSprites[161].minUV);
		Run.Section(161);
		Assert.Equal(161, Grid.comp.validGrids[0]);
		Assert.Contains("titleboxTitle \"Replay puzzle\"", Run.Screen());
		Run.NoErrors();
	}
}
