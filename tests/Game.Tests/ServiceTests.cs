using System.Linq;
using System.Reflection;
using Dravevia;
using Facebook.Unity;
using Prime31;
using UnityEngine;
using Xunit;

// Jobs 19-27: ads, social, rating, notifications, Tapjoy, analytics, help, sound.
public class ServiceTests
{
	// Beats the open section the way the last right word does: the section-beaten popup follows.
	static void BeatOpenSection()
	{
		int gx = (int)Grid.comp.gridX, gy = (int)Grid.comp.gridY;
		Run.SolveCells(gx / 11, gy / 11, false);
		PlayerProgress.SaveAnIndividualPuzzle(gx, gy);
		Player.RunSeconds(3f);
	}

	// Taps the popup button labelled label.
	static void TapLabelled(string label)
	{
		int n = -1;
		foreach (string line in NuiScreen.Lines())
		{
			if (line == "popupbutton")
				n++;
			if (line == "popuplabel \"" + label + "\"")
				break;
		}
		Run.Tap("popupbutton", n);
	}

	// From the map: opens the section in the middle with its title box, then back to the map with the toggle.
	static void PuzzleAndBack()
	{
		NuiScreen.Tap("tutorialOK");
		NuiScreen.Touch(0f, 0f);
		Player.RunSeconds(3f);
		Run.Tap("titleboxtickButton");
		Player.RunSeconds(3f);
		Run.Tap("togglebutton");
		Player.RunSeconds(3f);
	}

	// Beats the first section with a second one started: the game is back on the map, the toggle shown in puzzles.
	static void TwoSectionsPlayed()
	{
		Run.Tap("mainmenubutton");
		Run.SolveCells(0, 0);
		BeatOpenSection();
		Run.Dismiss();
		PlayerProgress.OpenMiniPuzzle(PlayerProgress.firstpuzzleY * 19 + PlayerProgress.firstpuzzleX + 1);
	}

	static int Count(string text)
	{
		return Run.log.ToString().Split(text).Length - 1;
	}

	static void WatchAds(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Run.Tap("watchadvertButton");
			Player.RunSeconds(1f);
		}
	}

	// Job 19: each pair of videos from the tokens store pays a token, until the day's allowance is used; a new day
	// brings it back.
	[Fact]
	public void StoreVideosPayAFreeTokenUntilTheDailyAllowanceRunsOut()
	{
		string save = Run.Start();
		Run.Tap("mainmenubutton");
		Player.RunSeconds(6f);
		Run.Tap("Tokensbackground");
		int tokens = PlayerProgress.GetTokens(), allowance = PlayerProgress.GetNumFreeTokensFromWatchingAd();
		Assert.Equal(2, PlayerProgress.GetAdvertsNeededToGetAToken());
		Assert.Contains("watchadvertText \"Watch 2 more videos for a free token\"", Run.Screen());
		WatchAds(1);
		Assert.Equal(tokens, PlayerProgress.GetTokens());
		Assert.Contains("Watch 1 more video for a free token", Run.Screen());
		WatchAds(2 * allowance - 1);
		Assert.Equal(tokens + allowance, PlayerProgress.GetTokens());
		Assert.Equal(0, PlayerProgress.GetNumFreeTokensFromWatchingAd());
		string log = Run.log.ToString();
		Assert.Contains("Vungle: Incentivised ad shown", log);
		Assert.Contains("Chartboost: video Rewarded Video shown", log);
		Assert.Contains("Unity Ads default ad shown", log);
		Assert.Contains("Tapjoy: Rewarded Video shown", log);
		WatchAds(1);
		Assert.Contains("used up today's " + allowance + " free token videos", Run.Screen());
		Assert.Equal(tokens + allowance, PlayerProgress.GetTokens());
		Run.NoErrors();
		for (int day = 0; day < 2; day++)
		{
			PlayerProgress.SetLastPlayDate(PlayerProgress.GetLastPlayDate() - day);
			Player.RunFrames(2);
			Scenes.Quit();
			Run.Start(save);
			Assert.Equal(day * allowance, PlayerProgress.GetNumFreeTokensFromWatchingAd());
		}
	}

	// Job 19 rules: a coins video pays the configured coins each time (doubled with the doubler) and has its own allowance.
	[Fact]
	public void CoinVideosPayTheConfiguredCoinsDoubledWithTheDoubler()
	{
		Run.Start();
		Run.Tap("mainmenubutton");
		Player.RunSeconds(6f);
		Run.Tap("Coinsbackground");
		int coins = PlayerProgress.GetCoins(), pay = PlayerProgress.GetNumFreeCoinsAwardedForWatchingAd();
		int allowance = PlayerProgress.GetNumFreeCoinsFromWatchingAd();
		WatchAds(1);
		Assert.Equal(coins + pay, PlayerProgress.GetCoins());
		PlayerProgress.SetCoinDoubler();
		WatchAds(allowance - 1);
		Assert.Equal(coins + pay + 2 * pay * (allowance - 1), PlayerProgress.GetCoins());
		WatchAds(1);
		Assert.Contains("used up today's", Run.Screen());
		Assert.Equal(coins + pay + 2 * pay * (allowance - 1), PlayerProgress.GetCoins());
		Run.NoErrors();
	}

	// Job 19 rule: the video offered on a reward screen pays its extra tokens when watched, outside the store counters.
	[Fact]
	public void RewardScreenVideoPaysItsExtraTokens()
	{
		Run.Start();
		TwoSectionsPlayed();
		Player.PressKey(KeyCode.Escape);
		Player.RunSeconds(11f);
		Run.Tap("dailydiamondButton");
		BeatOpenSection();
		Run.Tap("popupbutton");
		Player.RunSeconds(3f);
		Assert.Contains("rewardwatchadvertText \"Watch a video for 2 extra tokens\"", Run.Screen());
		int tokens = PlayerProgress.GetTokens(), watched = PlayerProgress.GetAdvertsWatchedCount();
		Run.Tap("rewardwatchadvertButton");
		Player.RunSeconds(3f);
		Assert.Equal(tokens + PlayerProgress.GetVungleRewardScreenRewardTokens(), PlayerProgress.GetTokens());
		Assert.Equal(watched, PlayerProgress.GetAdvertsWatchedCount());
		Assert.False(Main.rewardscreenrewardedad);
		Run.NoErrors();
	}

	// Job 20: back on the map after a puzzle an interstitial shows once two sections are started; banners
	// come after the first section; with remove-ads neither.
	[Fact]
	public void InterstitialsAndBannersShowUntilAdsAreRemoved()
	{
		Run.Start();
		TwoSectionsPlayed();
		Player.RunSeconds(61f);
		Assert.True(InterstitialCascade.instance.IsAnInterstitialAdAvailable());
		PuzzleAndBack();
		Assert.Equal(1, Count("Chartboost: interstitial MainMenu shown"));
		int banners = Count("Audience Network banner shown");
		Assert.True(banners > 0);
		PlayerProgress.SetNoAdverts();
		Player.RunSeconds(61f);
		Assert.False(Common.FBAN.Instance.isShowingBanner);
		Assert.True(InterstitialCascade.instance.IsAnInterstitialAdAvailable());
		PuzzleAndBack();
		Player.RunSeconds(31f);
		Assert.Equal(1, Count("Chartboost: interstitial MainMenu shown"));
		Assert.Equal(banners, Count("Audience Network banner shown"));
		Run.NoErrors();
	}

	// Job 20 rule: with Facebook interstitials on (Chartboost's off), the Audience Network interstitial is shown.
	[Fact]
	public void FacebookInterstitialShowsWhenItIsOn()
	{
		Run.Start();
		typeof(PlayerProgress).GetField("FacebookInterstitialOn", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 1);
		typeof(PlayerProgress).GetField("ChartboostInterstitialOn", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
		Player.RunSeconds(31f);
		Assert.True(InterstitialCascade.instance.ShowAnInterstitialAd());
		Assert.Contains("Audience Network interstitial shown", Run.log.ToString());
		Run.NoErrors();
	}

	// Job 19 rule: a Flurry rewarded ad pays its tokens once, also after the game's scene has loaded again.
	[Fact]
	public void FlurryRewardPaysOnceAfterTheSceneLoadsAgain()
	{
		Run.Start();
		Application.LoadLevel("Main");
		Player.RunSeconds(5f);
		FAARewards.numRewards = 2;
		int tokens = PlayerProgress.GetTokens();
		FAARewards.onRewardGiven();
		Assert.Equal(tokens + 2, PlayerProgress.GetTokens());
		Run.NoErrors();
	}

	// Job 21: Facebook post and tweet from the section-beaten popup; like and follow on the main menu.
	[Fact]
	public void SocialPostsAndMainMenuButtonsPayTokens()
	{
		string save = Run.Start();
		Run.Tap("mainmenubutton");
		BeatOpenSection();
		int tokens = PlayerProgress.GetTokens();
		Run.Tap("facebookbutton");
		Assert.Contains("Facebook share: The Big Crossword: ", Run.log.ToString());
		Assert.Equal(tokens + 1, PlayerProgress.GetTokens());
		Run.Tap("twitterButton");
		Assert.Single(TwitterAndroid.posts);
		Assert.Equal(tokens + 2, PlayerProgress.GetTokens());
		Run.Dismiss();
		Player.PressKey(KeyCode.Escape);
		Player.RunSeconds(3f);
		// Each launch swaps the main menu's other games for the like and follow buttons.
		Assert.DoesNotContain("fblogo", Run.Screen());
		Player.RunFrames(2);
		Scenes.Quit();
		Run.Start(save);
		Assert.DoesNotContain("PromoWBPC", Run.Screen());
		Run.Tap("fblogo");
		Assert.Contains("https://example.com/facebook", Run.log.ToString());
		Assert.Equal(tokens + 7, PlayerProgress.GetTokens());
		Run.Tap("twitterlogo");
		Assert.Contains("https://example.com/twitter", Run.log.ToString());
		Assert.Equal(tokens + 12, PlayerProgress.GetTokens());
		Assert.DoesNotContain("fblogo", Run.Screen());
		Run.NoErrors();
	}

	// Job 21 rules: a section post or tweet pays only when its counter is at 0, the counter restarting after
	// NumFaceBookPostsForFreeToken / NumTweetsForFreeToken more; a quest post or tweet pays every time.
	[Fact]
	public void SectionPostsPayTheFirstAndEveryFourthQuestPostsAlways()
	{
		Run.Start();
		int tokens = PlayerProgress.GetTokens();
		Popup.comp.facebookposttype = 0;
		for (int i = 0; i < 5; i++)
		{
			FacebookWBCW.comp.Post("post", 0);
			Twitter.comp.PostTweet("tweet", 0);
			Player.RunFrames(2);
			Assert.Equal(tokens + (i < 4 ? 2 : 4), PlayerProgress.GetTokens());
		}
		Popup.comp.facebookposttype = 1;
		FacebookWBCW.comp.Post("quest", 1);
		Twitter.comp.PostTweet("quest", 1);
		FacebookWBCW.comp.Post("quest", 1);
		Player.RunFrames(2);
		Assert.Equal(tokens + 7, PlayerProgress.GetTokens());
		// Logged out, the log-in cancelled: nothing is posted or paid until the player logs in.
		int posts = TwitterAndroid.posts.Count;
		TwitterAndroid.cancelLoginForTest = true;
		Twitter.comp.PostTweet("quest", 1);
		Player.RunFrames(2);
		Assert.Equal(tokens + 7, PlayerProgress.GetTokens());
		Assert.Equal(posts, TwitterAndroid.posts.Count);
		TwitterAndroid.cancelLoginForTest = false;
		TwitterAndroid.showLoginDialog(false);
		Player.RunFrames(2);
		Assert.Equal(posts + 1, TwitterAndroid.posts.Count);
		Assert.Equal(tokens + 7 + ConfigHandler.GetInt("NumTokensForQuestTweet"), PlayerProgress.GetTokens());
		Run.NoErrors();
	}

	// Job 22: the prompt comes after three sections and the first wait; Cancel puts it off, OK pays 20 tokens once and ends it.
	[Fact]
	public void RateThisAppOkPaysTwentyTokensOnceAndStopsAsking()
	{
		Run.Start();
		Run.SolveCells(1, 0);
		TwoSectionsPlayed();
		Assert.Null(EtceteraAndroid.dialogButtons);
		Player.RunSeconds(600f);
		PuzzleAndBack();
		Assert.Equal(new[] { "OK!", "Cancel" }, EtceteraAndroid.dialogButtons);
		Assert.Equal(TextHandler.GetString("ratethisappMess"), EtceteraAndroid.dialogTitle);
		Assert.True(EtceteraAndroid.AnswerDialog("Cancel"));
		PuzzleAndBack();
		Assert.Null(EtceteraAndroid.dialogButtons);
		Player.RunSeconds(1800f);
		PuzzleAndBack();
		int tokens = PlayerProgress.GetTokens();
		Assert.True(EtceteraAndroid.AnswerDialog("OK!"));
		Player.RunSeconds(1f);
		Assert.Equal(tokens + 20, PlayerProgress.GetTokens());
		Assert.True(PlayerProgress.GetNoMoreRateThisApp());
		Player.RunSeconds(1800f);
		PuzzleAndBack();
		Assert.Null(EtceteraAndroid.dialogButtons);
		Assert.Equal(tokens + 20, PlayerProgress.GetTokens());
		Assert.Equal(1, Count("Opens the store: Google Play"));
		Run.NoErrors();
	}

	// Job 23: when tokens run out the reminders are scheduled; each new one replaces the one before.
	[Fact]
	public void RemindersAreScheduledWhenTokensRunOut()
	{
		string save = Run.Start();
		PlayerProgress.SetTokens(0);
		string log = Run.log.ToString();
		Assert.Contains(": WBPC: " + TextHandler.GetString("localnotificationnagtokensMess"), log);
		Assert.Contains("in 86400s: WBPC: " + TextHandler.GetString("localnotificationnagMess"), log);
		Assert.Contains("in 172800s: WBPC: " + TextHandler.GetString("localnotificationnaglongtimeMess"), log);
		EtceteraAndroid.Notification n = Assert.Single(EtceteraAndroid.schedule);
		Assert.Equal(7 * 24 * 3600, n.delay);
		Assert.Equal(TextHandler.GetString("localnotificationnaglongtimeMess"), n.text);
		// After a restart the reminder the device still holds is replaced too.
		Player.RunFrames(2);
		Scenes.Quit();
		Run.Start(save);
		EtceteraAndroid.schedule.Add(n);
		PlayerProgress.SetTokens(0);
		Assert.NotEqual(n.id, Assert.Single(EtceteraAndroid.schedule).id);
		LocalNotifications.instance.CancelAll();
		Assert.Empty(EtceteraAndroid.schedule);
		Run.NoErrors();
	}

	// Job 24: currency earned on Tapjoy is added to tokens once and spent there: from the map's free-tokens button
	// through the store's offerwall, and from the placement shown on the main menu.
	[Fact]
	public void TapjoyCurrencyIsAddedOnceAndSpent()
	{
		Run.Start();
		TwoSectionsPlayed();
		TJSystem.AddEarnedCurrencyForTest(7);
		int tokens = PlayerProgress.GetTokens();
		Run.Tap("freetokensbutton");
		Run.Tap("freetokensButton");
		Player.RunSeconds(40f);
		Assert.Contains("Tapjoy: offerwall shown", Run.log.ToString());
		Assert.Equal(tokens + 7, PlayerProgress.GetTokens());
		Assert.Equal(0, TJSystem.balance);
		TJSystem.AddEarnedCurrencyForTest(3);
		Run.Tap("popupxbutton");
		Player.PressKey(KeyCode.Escape);
		Player.RunSeconds(40f);
		Assert.Contains("Tapjoy: MainMenuAfterBootup shown", Run.log.ToString());
		Assert.Equal(tokens + 10, PlayerProgress.GetTokens());
		Assert.Equal(0, TJSystem.balance);
		Run.NoErrors();
	}

	// Job 25: a purchase reaches Flurry, AppsFlyer and Facebook app events with its parameters.
	[Fact]
	public void AnalyticsEventsCarryTheirParameters()
	{
		Run.Start();
		Run.Tap("mainmenubutton");
		Run.Tap("Tokensbackground");
		FAA.EventParameters hud = FAAManager.system.events.Last(e => e.Key == "FE_TOKEN_HUD_ICON_CLICKED").Value;
		Assert.Equal(PlayerProgress.GetTokens().ToString(), hud["Tokens owned"]);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, hud["playerID"]);
		IAPManager.answerPaidForTest = true;
		Run.Tap("storeboxButton6");
		Player.RunSeconds(3f);
		FAA.EventParameters p = FAAManager.system.events.Single(e => e.Key == "FE_PURCHASE_MADE").Value;
		Assert.Equal("1", p["Lifetime IAP Value"]);
		var fb = FB.appEvents.Single(e => e.Key == "FE_PURCHASE_MADE").Value;
		Assert.Equal(p.Count, fb.Count);
		var af = Common.AF.Instance.events.Single(e => e.Key == "af_purchase").Value;
		Assert.Equal("0.99", af["af_revenue"]);
		Assert.Equal("USD", af["af_currency"]);
		Run.NoErrors();
	}

	// Job 26: the popup help button opens the FAQ; "More games" in the pause menu shows Chartboost's more apps.
	[Fact]
	public void HelpOpensTheFaqAndMoreGamesShowsMoreApps()
	{
		Run.Start();
		Run.Tap("mainmenubutton");
		Run.Tap("pauseButton");
		Run.Tap("popuphelpbutton");
		Assert.Contains("Helpshift FAQ opened ", Run.log.ToString());
		Assert.Contains("hs-tags=non-payer", Run.log.ToString());
		TapLabelled("More games");
		Player.RunSeconds(1f);
		Assert.Contains("Chartboost: more apps shown", Run.log.ToString());
		Run.NoErrors();
	}

	// Job 27: music plays at the music volume, effects at the sound volume, as the settings sliders set them.
	[Fact]
	public void SoundsAndMusicPlayAtTheVolumesSet()
	{
		Run.Start();
		AudioSource music = Music.instance.GetComponent<AudioSource>(), sfx = Sfx.instance.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Equal(Example.comp.musicVolume, music.volume);
		Run.Tap("mainmenubutton");
		Run.Tap("pauseButton");
		Assert.Equal("select", sfx.lastOneShot.name);
		Assert.Equal(Example.comp.sfxVolume, sfx.lastOneShotVolume);
		TapLabelled("Settings");
		NuiSlider[] sliders = NuiScreen.Nodes().OfType<NuiSlider>().ToArray();
		Run.Slide(sliders[0], 0.25f);
		Run.Slide(sliders[1], 0.75f);
		Assert.Equal(0.25f, music.volume, 3);
		Run.Tap("popupxbutton");
		Assert.Equal("xbutton", sfx.lastOneShot.name);
		Assert.Equal(0.75f, sfx.lastOneShotVolume, 3);
		Music.instance.Pause();
		Player.RunSeconds(1f);
		Assert.False(music.isPlaying);
		Music.instance.Resume();
		Assert.True(music.isPlaying);
		Run.NoErrors();
	}
}
