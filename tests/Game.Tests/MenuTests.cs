using UnityEngine;
using Xunit;

// Jobs 13-17: quests, profile, store, settings, pause and Back.
public class MenuTests
{
	// Runs frames until the screen shows text (at most seconds).
	static string WaitFor(string text, float seconds = 20f)
	{
		for (float t = 0f; t < seconds && !Run.Screen().Contains(text); t += 0.5f)
			Player.RunSeconds(0.5f);
		Assert.Contains(text, Run.Screen());
		return Run.Screen();
	}

	// From the main menu into the puzzle, where the HUD is on screen.
	static void Play()
	{
		Run.Tap("mainmenubutton");
		Player.RunSeconds(1f);
	}

	static void Back()
	{
		Player.PressKey(KeyCode.Escape);
		Player.RunSeconds(0.5f);
	}

	static void Skip(int slot)
	{
		Run.Tap("progressbox");
		Run.Tap("popupbutton", 0);
		Run.Tap("quest" + (slot + 1) + "background");
		Assert.Contains("popuptext2 \"Skip this quest for 100 coins: are you sure?\"", Run.Screen());
		Run.Tap("page1button");
	}

	// Job 13: quest progress while playing, a quest beaten, the quests menu, skips paid in coins, the set's reward.
	[Fact]
	public void QuestsProgressWhilePlayingAndSkipsPayCoins()
	{
		Run.Start();
		PlayerProgress.OpenMiniPuzzle(162);
		PlayerProgress.SetCoins(1000);
		PlayerProgress.SetNumTimesShownDoublerAdvert(9);
		Play();
		Run.Cell(7, 1);
		string seen = "";
		for (int i = 0; i < 20 && !seen.Contains("questprogresstext1"); i++)
		{
			if (!NuiScreen.Tap("RevealALetterButton") && !NuiScreen.Tap("popupbutton", 1))
				NuiScreen.Tap("popupbutton");
			Player.RunSeconds(0.5f);
			seen += Run.Screen();
		}
		Assert.Contains("popupTitle \"Quest complete!\"", seen);
		Assert.Contains("quest3Label \"Reveal a letter\"\nquest3Label2 \"Complete!\"", seen);
		Assert.Contains("questprogresstext1 \"Find 5 words (1/5)\"", seen);
		Assert.Equal(1, PlayerProgress.GetHasPlayerBeatenQuests(0));
		Player.RunSeconds(1f);
		int coins = PlayerProgress.GetCoins();
		Skip(0);
		WaitFor("popuplabel \"Continue\"");
		Run.Tap("popupbutton");
		Skip(1);
		Assert.Equal(coins - 200, PlayerProgress.GetCoins());
		string screen = WaitFor("popuptext3 \"New quests are ready!\"");
		Assert.Contains("quest1Label \"Find 3 down words (0/3)\"", screen);
		WaitFor("data7 \"Novice\"");
		WaitFor("popuplabel \"Continue\"");
		Run.Tap("popupbutton");
		screen = WaitFor("popuplabel \"Continue\"");
		Assert.Contains("popupTitle \"Quest reward!\"", screen);
		Assert.Contains("TreasureBoxBubbleText1 \"" + TextDataCreator.comp.getQuestReward(0) + "\"\nTreasureBoxBubbleText2 \"coins\"", screen);
		Assert.Equal(coins - 200 + TextDataCreator.comp.getQuestReward(0), PlayerProgress.GetCoins());
		Assert.Equal(3, PlayerProgress.GetNumberOfQuestsBeaten());
		Run.Tap("popupbutton");
		Run.NoErrors();
	}

	// Too few coins for a skip or a trophy: the shortage popup, a gift the first time, the coins store after; nothing bought.
	[Fact]
	public void TooFewCoinsForASkipOrATrophyBuysNothing()
	{
		Run.Start();
		PlayerProgress.SetCoins(50);
		Play();
		Skip(0);
		Assert.Contains("popupTitle \"Not enough coins\"", Run.Screen());
		Run.Tap("popupbutton");
		Assert.Equal(50 + PlayerProgress.getGiftCoins(), PlayerProgress.GetCoins());
		Assert.Equal(0, PlayerProgress.GetNumberOfQuestsBeaten());
		PlayerProgress.SetCoins(PlayerProgress.getcostpertrophy() - 1);
		Run.Tap("progressbox");
		Run.Tap("popupbutton", 1);
		Run.Tap("trophybutton", 3);
		Run.Tap("circleButton0");
		Run.Tap("popupbutton");
		Assert.Contains("popupTitle \"Not enough coins\"", Run.Screen());
		Run.Tap("popupbutton");
		Assert.Contains("storeboxtitleText0 \"Mega Coin Pack\"", WaitFor("storeboxButton0"));
		Assert.Equal(PlayerProgress.getcostpertrophy() - 1, PlayerProgress.GetCoins());
		Assert.Equal(0, PlayerProgress.GetNumberOfTrophiesOwned());
		Run.NoErrors();
	}

	// Job 14: the progress button opens the profile; a trophy bought; achievements and stats show the player's figures.
	[Fact]
	public void ProfileShowsTrophiesAchievementsAndStats()
	{
		Run.Start();
		PlayerProgress.SetCoins(700);
		Play();
		Run.Tap("progressbox");
		Assert.Contains("popupTitle \"Progress\"", Run.Screen());
		Run.Tap("popupbutton", 1);
		Assert.Contains("trophysettitle \"Weather\"", Run.Screen());
		Run.Tap("trophybutton", 3);
		Assert.Contains("popupTitle \"Weather\"", Run.Screen());
		Assert.Contains("popuptext1 \"???\"", Run.Screen());
		Run.Tap("circleButton0");
		Assert.Contains("popuptext1 \"Cost: 500 coins\"", Run.Screen());
		Run.Tap("popupbutton");
		Assert.Equal(1, PlayerProgress.GetDoesPlayerOwnTrophy(9));
		Assert.Equal(200, PlayerProgress.GetCoins());
		Assert.DoesNotContain("popuptext1 \"???\"", Run.Screen());
		Back();
		Back();
		Assert.Contains("popupTitle \"Progress\"", Run.Screen());
		Run.Tap("popupbutton", 2);
		Assert.Contains("popupTitle \"Achievements\"", Run.Screen());
		Assert.Contains("achievementtitle \"Up and Running (0%)\"", Run.Screen());
		Back();
		Run.Tap("popupbutton", 3);
		string screen = Run.Screen();
		Assert.Contains("data2 \"1/45\"", screen);
		Assert.Contains("data0 \"0/" + TextDataCreator.comp.getWholeNumberOfWords() + "\"", screen);
		Run.NoErrors();
	}

	// Job 15: the counters open the store; the packs are listed; a purchase ends unpaid and gives nothing.
	[Fact]
	public void StoreListsPacksAndPurchasesEndUnpaid()
	{
		Run.Start();
		Assert.Equal(0, PlayerProgress.GetCoinDoubler());
		Assert.Equal(0, PlayerProgress.GetNoAdverts());
		int coins = PlayerProgress.GetCoins(), tokens = PlayerProgress.GetTokens();
		Play();
		Run.Tap("Coinsbackground");
		Assert.Contains("storeboxtitleText2 \"Starter Coin Pack\"", WaitFor("storeboxButton0"));
		Run.Tap("storeboxButton0");
		Assert.Contains("popuptext1 \"The purchase was cancelled.\"", WaitFor("popuptext1"));
		Run.Tap("popupxbutton");
		Run.Tap("Tokensbackground");
		Assert.Contains("storeboxtitleText6 \"Starter Token Pack\"", WaitFor("storeboxButton3"));
		Run.Tap("storeboxButton3");
		Assert.Contains("popuptext1 \"The purchase was cancelled.\"", WaitFor("popuptext1"));
		Run.Tap("popupxbutton");
		Run.Tap("pauseButton");
		Run.Tap("popupbutton", 0);
		Run.Tap("popupbutton", 2);
		Assert.Contains("removeadstext1 \"Remove Ads\"", WaitFor("CoinDoublerButton"));
		Run.Tap("CoinDoublerButton");
		Assert.Contains("popuptext1 \"The purchase was cancelled.\"", WaitFor("popuptext1"));
		Assert.Equal(coins, PlayerProgress.GetCoins());
		Assert.Equal(tokens, PlayerProgress.GetTokens());
		Assert.Equal(0, PlayerProgress.GetCoinDoubler());
		Run.NoErrors();
	}

	// The specials store queued while the products are still on their way opens once they arrive.
	[Fact]
	public void SpecialsStoreQueuedWhileProductsComeOpensWhenTheyArrive()
	{
		Run.Start();
		Play();
		Example.comp.requestProductsStatus = Example.PRODUCTSStatus.PRODUCTS_FAIL;
		Popup.comp.QueueAPopup(Popup.popupid.STORE_SPECIALS);
		Assert.Contains("removeadstext1 \"Remove Ads\"", WaitFor("CoinDoublerButton"));
		Assert.Equal(0, Popup.comp.popupMenuArrayIndex);
		Run.NoErrors();
	}

	// A paid purchase (test-only billing answer) credits the pack's coins, and the coin doubler.
	[Fact]
	public void PaidPurchaseCreditsThePack()
	{
		Run.Start();
		int coins = PlayerProgress.GetCoins();
		IAPManager.answerPaidForTest = true;
		Play();
		Run.Tap("Coinsbackground");
		WaitFor("storeboxButton1");
		Run.Tap("storeboxButton1");
		Assert.Contains("popuptext1 \"You have purchased:\"", WaitFor("popuptext1"));
		Assert.Equal(coins + Exchange.comp.GetCoinsForItemNumber(1), PlayerProgress.GetCoins());
		Run.Tap("popupxbutton");
		Run.Tap("pauseButton");
		Run.Tap("popupbutton", 0);
		Run.Tap("popupbutton", 2);
		WaitFor("CoinDoublerButton");
		Run.Tap("CoinDoublerButton");
		Assert.Contains("popuplabel \"Coin Doubler\"", WaitFor("popuptext1"));
		Assert.Equal(1, PlayerProgress.GetCoinDoubler());
		Run.NoErrors();
	}

	// A new install gets back at launch the remove-ads and coin doubler the store holds as the player's.
	[Fact]
	public void LaunchRestoreGivesBackWhatTheStoreHolds()
	{
		IAPManager.ownedForTest.AddRange(new[] { "wbcw.iap.special.removeads", "wbcw.iap.special.coindoubler" });
		try
		{
			Run.Start();
			Assert.Contains("Billing: restore returned wbcw.iap.special.removeads, wbcw.iap.special.coindoubler", Run.log.ToString());
			Assert.Equal(1, PlayerProgress.GetNoAdverts());
			Assert.Equal(1, PlayerProgress.GetCoinDoubler());
			Run.NoErrors();
		}
		finally
		{
			IAPManager.ownedForTest.Clear();
		}
	}

	// The sale popup comes in the map once enough sections are done, then not again for a while; special offer 1
	// comes to a player low on coins who never bought, adds its bonus to the packs, ends when its time is up.
	[Fact]
	public void SaleAndSpecialOfferPopupsFollowTheirRules()
	{
		Run.Start();
		PlayerProgress.MiniPuzzleStatus[161] = 2;
		PlayerProgress.CoinsOnSale = true;
		PlayerProgress.SaleEndDate = int.Parse(System.DateTime.Now.ToString("yyyyMMdd"));
		Run.Tap("mainmenubutton");
		Player.RunSeconds(2f);
		Assert.Equal(1, Grid.comp.viewMode);
		Assert.False(Popup.comp.doingPopup);
		PlayerProgress.MiniPuzzleStatus[0] = PlayerProgress.MiniPuzzleStatus[1] = 2;
		string screen = WaitFor("popupTitle \"Sale now on!\"");
		Assert.Contains("popuptext2 \"" + Exchange.comp.GetCoinsBonusPercentage() + "% extra", screen);
		Assert.Matches("popuptext3 \"[01][0-9]:[0-5][0-9]:[0-5][0-9]\"", screen);
		Run.Tap("popupxbutton");
		Player.RunSeconds(5f);
		Assert.False(Popup.comp.doingPopup);
		Assert.True(PlayerProgress.salepromotiontimer > Time.time + 590f);

		PlayerProgress.CoinsOnSale = false;
		PlayerProgress.MiniPuzzleStatus[2] = PlayerProgress.MiniPuzzleStatus[3] = 2;
		PlayerProgress.SetCoins(40);
		Assert.Contains("popuptext1 \"Just for you: 50% more coins", WaitFor("popupTitle \"Special offer\""));
		Assert.Equal(1, PlayerProgress.CoinsOnSpecialOffer);
		int offered = Exchange.comp.GetCoinsForItemNumber(1);
		Run.Tap("popupbutton");
		Assert.Contains("saleLabelText0 \"Special offer\"", Run.Screen());
		Assert.DoesNotContain("saleLabelText1", Run.Screen());
		Run.Tap("popupbutton", 0);
		Assert.Contains("storebuybuttonText1 \"" + offered + " coins", WaitFor("storeboxButton1"));
		Run.Tap("popupxbutton");
		PlayerProgress.SpecialOfferTimeStamp = PlayerProgress.GetTimeStamp() - 1;
		Player.RunSeconds(5f);
		Assert.Equal(0, PlayerProgress.CoinsOnSpecialOffer);
		Assert.False(Popup.comp.doingPopup);
		Assert.Equal(offered, Exchange.comp.GetCoinsForItemNumber(1) * 3 / 2);
		Run.NoErrors();
	}

	// Job 16: volumes and visual style change the game and are saved; credits and notices show.
	[Fact]
	public void SettingsChangeVolumesAndStyleAndAreSaved()
	{
		string save = Run.Start();
		Play();
		Run.Tap("pauseButton");
		Run.Tap("popupbutton", 5);
		Assert.Contains("popupTitle \"Settings\"", Run.Screen());
		Run.Slide(Popup.comp.volume[0].slider, 0.2f);
		Run.Slide(Popup.comp.volume[1].slider, 0.8f);
		Assert.Equal(0.2f, Example.comp.musicVolume, 2);
		Assert.Equal(0.8f, Example.comp.sfxVolume, 2);
		Assert.Equal(0.2f, Music.instance.GetComponent<AudioSource>().volume, 2);
		Run.Tap("style3button");
		Assert.Equal(2, PlayerProgress.Getvisualstyle());
		Assert.Contains("background [2]", Run.Screen());
		Back();
		Assert.Contains("popupTitle \"Paused\"", Run.Screen());
		Assert.Equal(0.8f, Sfx.instance.GetComponent<AudioSource>().lastOneShotVolume, 2);
		Run.Tap("popupbutton", 3);
		Run.Tap("popupbutton", 0);
		Assert.Contains("popupTitle \"Credits\"", Run.Screen());
		Back();
		Run.Tap("popupbutton", 1);
		Assert.Contains("popuptext2 \"" + Data.instance.GetVersion() + "\"", Run.Screen());
		Player.RunFrames(2);
		Scenes.Quit();
		Run.Start(save);
		Assert.Equal(0.2f, Example.comp.musicVolume, 2);
		Assert.Equal(0.8f, Example.comp.sfxVolume, 2);
		Assert.Equal(2, PlayerProgress.Getvisualstyle());
		Run.NoErrors();
	}

	// Job 17: the pause button and its menu; Back pauses, goes back a menu, closes, and leaves for the main menu.
	[Fact]
	public void PauseMenuAndBackKey()
	{
		Run.Start();
		Play();
		Back();
		Assert.Contains("popupTitle \"Paused\"", Run.Screen());
		Back();
		Assert.False(Popup.comp.doingPopup);
		Run.Tap("pauseButton");
		string[] titles = { "Store", "Progress", "Daily rewards", "More", null, "Settings" };
		for (int i = 0; i < titles.Length; i++)
		{
			Run.Tap("popupbutton", i);
			if (titles[i] == null)
				Assert.Contains("Chartboost: more apps shown", Run.log.ToString());
			else
			{
				Assert.Contains("popupTitle \"" + titles[i] + "\"", Run.Screen());
				Back();
			}
			WaitFor("popupTitle \"Paused\"");
		}
		Run.Tap("popupbutton", 6);
		Assert.Contains("popuptext2 \"Go back to the main menu?\"", Run.Screen());
		Run.Tap("popupbutton", 1);
		Assert.False(Popup.comp.doingPopup);
		Run.Tap("pauseButton");
		Run.Tap("popupbutton", 6);
		Run.Tap("popupbutton", 0);
		Player.RunSeconds(1f);
		Assert.Equal(Example.START_MENU, Example.gameStatus);
		Assert.Contains("mainmenubutton", Run.Screen());
		Run.NoErrors();
	}

	// Back during a lesson dismisses it and pauses; Back on the map returns to the main menu.
	[Fact]
	public void BackClosesALessonAndLeavesTheMap()
	{
		Run.Start();
		Run.Tap("mainmenubutton");
		Player.RunSeconds(46f);
		Assert.True(Tutorials.comp.doingTutorial);
		Back();
		Assert.False(Tutorials.comp.doingTutorial);
		Assert.DoesNotContain("tutorialText", Run.Screen());
		Assert.Contains("popupTitle \"Paused\"", Run.Screen());
		Back();
		PlayerProgress.MiniPuzzleStatus[161] = 2;
		Run.Tap("pauseButton");
		Run.Tap("popupbutton", 6);
		Run.Tap("popupbutton", 0);
		Player.RunSeconds(1f);
		Run.Tap("mainmenubutton");
		Player.RunSeconds(1f);
		Assert.Equal(1, Grid.comp.viewMode);
		Back();
		Player.RunSeconds(1f);
		Assert.Equal(Example.START_MENU, Example.gameStatus);
		Assert.Contains("mainmenubutton", Run.Screen());
		Run.NoErrors();
	}
}
