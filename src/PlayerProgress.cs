/*
 * Keeps the player's progress in static fields and moves it to and from Unity PlayerPrefs. It
 * covers currency balances, counters, flags, unlocked and completed sections, and a solved flag
 * for every cell of a 209 by 209 letter grid split into 19 by 19 sections of 11 by 11 cells.
 * LoadProgress first calls InitialisePlayerProgress to reset everything from the config handler,
 * then lays saved values over it. Setters change a field and OR a save flag into NeedtoSave, and
 * nothing reaches PlayerPrefs until SaveProgress writes the flagged groups. Cell reads and writes
 * are routed by mode: FrontEnd.comp.DoingDailyDiamond sends them to one 121-cell array, and a
 * nonzero Example.comp.TTStatus sends reads through Example.tempSolvedStatus.
 */
using UnityEngine;
using System;

/// <summary>
/// State lives only in static fields, so every caller shares one copy of progress and one
/// pending-save mask.
/// </summary>
public class PlayerProgress {

	/// <summary>
	/// The first section is numbered firstpuzzleY * 19 + firstpuzzleX, which is 8 * 19 + 9 = 161.
	/// GetInitialPuzzleLocked leaves only that section open on a fresh start.
	/// </summary>
	public static int firstpuzzleX = 9;
	public static int firstpuzzleY = 8;
	
	// for widths and heights kind of numbers.
	public const int MAXACHIEVEMENTS = 20;
	public const int MAXQUESTS = 100;
	public const int MAXTROPHIES = 50;
	public const int MAXWORD = 5100;
	/// <summary>
	/// One entry per section, 19 * 19 = 361. A section index is row * 19 + column, from 0 to 360.
	/// </summary>
	public const int MAXMINIPUZZLES = 361;
	public const int MAXTIMES = 362;
	/// <summary>
	/// One entry per cell of the full grid: 209 by 209 = 43681 cells, where 209 = 11 * 19, indexed
	/// row * 209 + column.
	/// </summary>
	public const int MAXLETTERSINGRID = 11*19*11*19;

	/// <summary>
	/// Save flags are single bits. Setters OR them into NeedtoSave and SaveProgress tests each one
	/// to decide which group of keys to write.
	/// </summary>
	public const int NOSAVENEEDED = 0;
	public const int SAVESETTINGS = 1;
	public const int SAVE_ACHIEVEMENTS = 2;
	public const int SAVE_QUESTS = 4;
	public const int SAVE_TROPHIES = 8;
	public const int SAVE_LOCKED = 16;
	public const int SAVE_MAINTIME = 32;
	public const int SAVE_JUSTONEPUZZLE = 64;
	/// <summary>
	/// 65535 sets all 16 low bits, so it contains every flag above. SaveProgress rewrites all 361
	/// section grids only when NeedtoSave equals this value exactly. Quest entries are also
	/// compared against it.
	/// </summary>
	public const int SAVEEVERYTHING = 256*256-1;
	/// <summary>
	/// Completed-section count at which the rate prompt becomes due. LoadProgress can raise it to
	/// two more than the current count.
	/// </summary>
	public static int howmanysectionsbeforeratethisapp = 3;

	public static string LastWordFound;
	public static bool LastWordFoundIsHoriz;
	public static int LastTrophyFound;
	public static int LastThemedPuzzleCompleted;
	/// <summary>
	/// Pending save flags collected between calls to SaveProgress, which writes the matching groups
	/// and then resets this to NOSAVENEEDED.
	/// </summary>
	static int NeedtoSave;

	static int EverythingOpen;
	static int givenfreecoinsflag;
	static int visualstyle;
	/// <summary>
	/// Either 0 or 1. ChooseAorB picks it from the parity of the current second, and it stays fixed
	/// once saved.
	/// </summary>
	static int AorB;
	static int PromoOrSocial;
	
	static int Coins;
	static int TotalCoinsSpent;
	static int NumTimesShownDoublerAdvert;
	static int TotalCoinsWon;
	static int Tokens;
	static int RewardedTokens;
	/// <summary>
	/// Each entry holds 1 once that achievement is won and 0 otherwise. Each index is saved under
	/// its own key.
	/// </summary>
	static int []AchievementsWon = new int [MAXACHIEVEMENTS];
	static int NumberOfWordsFound;
	public static int TotalCoinsPurchased;
	public static int DateOfLastCoinsPurchase;
	public static int TotalTokensPurchased;
	public static int DateOfLastTokensPurchase;
	static int CoinDoubler;
	static int NoAdverts;
	static int AskedAboutNotifications;
	//achievements
	static int HowMany3LetterWords;
	static int HowMany11LetterWords;
	static int HowManyWordsStartA;
	static int HowManyWordsEndE;
	/// <summary>
	/// Refreshed from GetTimeStamp every time the settings group is saved.
	/// </summary>
	static int timestamp;
	
	/// <summary>
	/// Kept between 0 and 5 by SetTodaysDayNum.
	/// </summary>
	static int TodaysDayNum;
	static int LastPlayDate;
	/// <summary>
	/// Holds whatever status SetHasBeatenQuest last stored. A quest counts as beaten only when its
	/// entry is 65535.
	/// </summary>
	static int []HasPlayerBeatenQuests = new int[MAXQUESTS];
	static int []DoesPlayerOwnTrophies = new int[MAXTROPHIES];

	/// <summary>
	/// Volumes are kept in thousandths: 500 here means 0.5 on Example.comp.
	/// </summary>
	static int MusicVol;
	static int SFXVol;

	static int NoMoreRateThisApp = 0;
	static int NoMoreRateThisAppv1point2 = 0;

	// for special offers
	// to simplify implementation, assume there can only be coins OR tokens on offer
	// not both at same time.
	public static int CoinsOnSpecialOffer;
	public static int TokensOnSpecialOffer;
	public static int CoinsExtraPercentage;
	public static int TokensExtraPercentage;
	public static int SpecialOffer1LastDateOffered;
	public static int SpecialOffer2LastDateOffered;
	public static int SpecialOffer3LastDateOffered;
	public static int SpecialOffer4LastDateOffered;
	public static int SpecialOfferTimeStamp;




	public static int LastDailyDiamondPlayDate;
	public static int DailyDiamondPuzzleNumber;
	/// <summary>
	/// Uses the same 0, 1, 2 meaning as MiniPuzzleStatus, for the daily diamond section. It has no
	/// save key, and UpdateStatusOfThisPuzzle derives it while in daily diamond mode.
	/// </summary>
	public static int DailyDiamondPuzzleStatus;
	public static int DDcurrentstreak;
	public static int DDlongeststreak;
	public static int DDscompleted;
	/// <summary>
	/// Solved flags for the single 11 by 11 daily diamond section in row-major order, so cell (x,
	/// y) is at x + y * 11. It is saved packed under the DD grid keys.
	/// </summary>
	public static int [] DDSolvedStatus = new int[121];

	static int ShowHintPopup;
	static int ShowGoldenGridPopup;
	/// <summary>
	/// Per-section count of fully solved words. IncreaseNumberOfWordsFound refreshes one section,
	/// and recalculatenumwordsfoundperpuzzle refreshes them all.
	/// </summary>
	public static int []numwordsfoundperpuzzle = new int[MAXMINIPUZZLES];
	/// <summary>
	/// A nonzero value marks a solved cell. InitialisePlayerProgress sets '*' cells to 1, so block
	/// cells count as solved from the start.
	/// </summary>
	static char []SolvedGridStatus = new char[MAXLETTERSINGRID];
	/// <summary>
	/// Raised by one for each IncMainTime call; getTimeString formats it as seconds.
	/// </summary>
	static int PuzzleTime;
	/// <summary>
	/// Target moment, in seconds since local midnight, when DecTokenTime grants the next
	/// regenerating token. It can exceed 86400 when the wait crosses midnight.
	/// </summary>
	static int TokenTime;
	static int costperreveal;
	static int costperbin;
	static int costpertrophy;
	static int costpertimedchallenge;
	static int CostPerQuest;
	static int GiftCoins;
	static int RewardForTrophyWord;
	static int RewardForFindingWord;
	static int MaxRegenTokens;
	static int LastTokenReward;

	static int NumFreeTokensLeftForWatchingAds;
	static int AdvertsWatchedCount;
	static int AdvertsNeededToGetAToken;
	
	static int NumFacebookPosts;
	static int NumTwitterTweets;
	
	
	static int VideoAdvertStartPoint;
	
	static int AdvertsNeededToGetACoin;
	static int NumFreeCoinsLeftForWatchingAds;
	static int AdvertsFreeCoinsWatchedCount;
	static int LastTapjoyAmount;
	static int DateFirstPlayed;
	
	static int touchedhintorgoldengrid;
	static int touchedpausebutton;
	static int touchedprogressbutton;
	static int touchedtimebutton;
	static int hintson;
	static int likedonfacebook;
	static int followedontwitter;
	static int lifetimeIAPvalue;
	static int lifetimeCoinsIAPvalue;
	static int suppressbanners;
	
	static int tapjoyhasbeenpressed;
	
	static int TapjoyOn;
	static int VungleRewardedAdsPriority;
	static int FlurryRewardedAdsPriority;
	static int ChartBoostOnBootup;
	static int VungleGender;
	static int VungleAge;
	static int VungleRewardScreenRewardTokens;
	static int NumFreeCoinsAwardedForWatchingAd;
	static int ChartboostRewardedAdsPriority;
	static int TapjoyRewardedAdsPriority;
	static int UnityRewardedAdsPriority;
	
	static int ChartboostInterstitialOn;
	static int AmazonInterstitialOn;
	static int FacebookInterstitialOn;
	static int RewardScreenRewardTokens;
	
	/// <summary>
	/// Waits in seconds. Entry n is used while the player holds n - 1 tokens, as DecTokenTime and
	/// CalcNewTokenTime pick them.
	/// </summary>
	static int TimeToNewToken1;
	static int TimeToNewToken2;
	static int TimeToNewToken3;
	static int TimeToNewToken4;
	static int TimeToNewToken5;
	static int TimeToNewToken6;
	static int TimeToNewToken7;
	static int TimeToNewToken8;
	static int TimeToNewToken9;
	static int TimeToNewToken10;
	
	static int lastCoinsReward;
	/// <summary>
	/// Set to 5 on every coin award by IncreaseCoins and IncreaseCoins2. It is changed otherwise
	/// only through setlastCoinsRewardshowtime.
	/// </summary>
	static float lastCoinsRewardshowtime;
	/// <summary>
	/// Balance as shown. IncreaseCoins sets it to the balance before an award, and SetCoins lowers
	/// it to the new balance only when coins go down.
	/// </summary>
	static int coinsshowing;
	
	public static int promoWBPC;
	public static int promoWBSD;
	public static int promoWBWS;
	public static int promoWBJS;
	public static int promoWBMJ;
	public static int promoOCCW;
	public static int promoWBST;
	
	public static int lastPurchasedIAPTier;
	
	/// <summary>
	/// Per section: 1 is locked, 0 is open. Any other value counts as unlocked in
	/// HowManyPuzzlesUnlocked but not in OnlyLockedSectionsAvailable.
	/// </summary>
	static int []MiniPuzzlesLocked = new int [MAXMINIPUZZLES];
	/// <summary>
	/// Per section: 0 untouched, 1 started, 2 complete, as worked out by UpdateStatusOfThisPuzzle.
	/// It has no save key and is rebuilt on load.
	/// </summary>
	public static int []MiniPuzzleStatus = new int [MAXMINIPUZZLES];
	
	public static bool performdailycheckforfreetokenbuttons;
	
	public static int ratethisapptimer;
	public static int salepromotiontimer;
	public static int salepromotionthreshold;
	
	/// <summary>
	/// Written only by SetupSaleIfRequired, from the configured sale settings and today's date.
	/// </summary>
	public static bool CoinsOnSale;
	public static bool TokensOnSale;
	
// for special offers
	public static int SpecialOffer1Available;
	public static int SpecialOffer1LowCoinsThreshold;
	public static int SpecialOffer1TimeOnOffer;
	public static int SpecialOffer1DaysBetween;
	public static int SpecialOffer1CompletedPuzzles;
	public static int SpecialOffer1Extra;
	
	public static int SpecialOffer2Available;
	public static int SpecialOffer2LowCoinsThreshold;
	public static int SpecialOffer2TimeSinceLastPurchase;
	public static int SpecialOffer2TimeOnOffer;
	public static int SpecialOffer2DaysBetween;
	public static int SpecialOffer2CompletedPuzzles;
	public static int SpecialOffer2Extra;
	
	public static int SpecialOffer3Available;
	public static int SpecialOffer3LowTokensThreshold;
	public static int SpecialOffer3TimeOnOffer;
	public static int SpecialOffer3DaysBetween;
	public static int SpecialOffer3CompletedPuzzles;
	public static int SpecialOffer3Extra;

	public static int SpecialOffer4Available;
	public static int SpecialOffer4LowCoinsThreshold;
	public static int SpecialOffer4TimeSinceLastPurchase;
	public static int SpecialOffer4TimeOnOffer;
	public static int SpecialOffer4DaysBetween;
	public static int SpecialOffer4CompletedPuzzles;
	public static int SpecialOffer4Extra;
	/// <summary>
	/// End date of the configured sale as a YYYYMMDD integer. SetupStandardLocalNotifications uses
	/// it for the sale-ending reminder.
	/// </summary>
	public static int SaleEndDate;
	public static int ABTestNumber;
	public static int LastQuestBeaten;
	public static int LastAchievementWon;
	public static int LastSectionUnlocked;
	
	
// Sorted File Keys
	static string EverythingOpen_PrefKey = "EverythingOpen";
	static string givenfreecoinsflag_PrefsKey = "givenfreecoinsflag";
	static string visualstyle_PrefsKey = "visualstyle";
	static string AorB_PrefsKey = "AorB";
	static string PromoOrSocial_PrefsKey = "PromoOrSocial";
	// Coins and token stuff.
	static string Coins_PrefsKey = "Coins";
	static string TotalCoinsSpent_PrefsKey = "TotalCoinsSpent";
	static string NumTimesShownDoublerAdvert_PrefsKey = "NumTimesShownDoublerAdvert";
	static string TotalCoinsWon_PrefsKey = "TotalCoinsWon";
	static string Tokens_PrefsKey = "Tokens";
	static string RewardedTokens_PrefsKey = "RewardedTokens";
	static string TotalCoinsPurchased_PrefsKey = "TotalCoinsPurchased";
	static string DateOfLastCoinsPurchase_PrefsKey = "DateOfLastCoinsPurchase";
	static string TotalTokensPurchased_PrefsKey = "TotalTokensPurchased";
	static string DateOfLastTokensPurchase_PrefsKey = "DateOfLastTokensPurchase";

//Flags
	static string NumberOfWordsFound_PrefsKey = "NumberOfWordsFound";
	static string CoinDoubler_PrefsKey = "CoinDoubler";
	static string NoAdverts_PrefsKey = "NoAdverts";
	static string AskedAboutNotifications_PrefsKey = "AskedAboutNotifications";
	//stats
	static string HowMany3LetterWords_PrefsKey = "HowMany3LetterWords";
	static string HowMany11LetterWords_PrefsKey = "HowMany11LetterWords";
	static string HowManyWordsStartA_PrefsKey = "HowManyWordsStartA";
	static string HowManyWordsEndE_PrefsKey = "HowManyWordsEndE";
	
	static string timestamp_PrefsKey = "timestamp";
	

// date/time stuff to do with timing requests for new tokens etc.
	static string TodaysDayNum_PrefsKey = "TodaysDayNum";
	static string LastPlayDate_PrefsKey = "LastPlayDate";
	
	static string LastDailyDiamondPlayDate_PrefsKey = "LastDailyDiamondPlayDate";
	static string DailyDiamondPuzzleNumber_PrefsKey = "DailyDiamondPuzzleNumber";
	static string DDcurrentstreak_PrefsKey = "DDcurrentstreak";
	static string DDlongeststreak_PrefsKey = "DDlongeststreak";
	static string DDscompleted_PrefsKey = "DDscompleted";
	
	static string MusicVol_PrefsKey = "MusicVol";
	static string SFXVol_PrefsKey = "SFXVol";
	
	static string NoMoreRateThisApp_PrefsKey = "NoMoreRateThisApp";
	static string NoMoreRateThisAppv1point2_PrefsKey = "NoMoreRateThisAppv1point2";

// Special Offers
	static string CoinsOnSpecialOffer_PrefsKey = "CoinsOnSpecialOffer";
	static string TokensOnSpecialOffer_PrefsKey = "TokensOnSpecialOffer";
	static string CoinsExtraPercentage_PrefsKey = "CoinsExtraPercentage";
	static string TokensExtraPercentage_PrefsKey = "TokensExtraPercentage";
	static string SpecialOffer1LastDateOffered_PrefsKey = "SpecialOffer1LastDateOffered";
	static string SpecialOffer2LastDateOffered_PrefsKey = "SpecialOffer2LastDateOffered";
	static string SpecialOffer3LastDateOffered_PrefsKey = "SpecialOffer3LastDateOffered";
	static string SpecialOffer4LastDateOffered_PrefsKey = "SpecialOffer4LastDateOffered";
	static string SpecialOfferTimeStamp_PrefsKey = "SpecialOfferTimeStamp";
	

// tokens given from adverts.
	static string NumFreeTokensLeftForWatchingAds_PrefsKey = "NumFreeTokensLeftForWatchingAds";
	static string AdvertsWatchedCount_PrefsKey = "AdvertsWatchedCount";

	static string VideoAdvertStartPoint_PrefsKey = "VideoAdvertStartPoint";

// coins given from adverts.
	static string AdvertsFreeCoinsWatchedCount_PrefsKey = "AdvertsFreeCoinsWatchedCount";
	static string NumFreeCoinsLeftForWatchingAds_PrefsKey = "NumFreeCoinsLeftForWatchingAds";


// stuff related to getting coins for positive facebook action/
	static string NumFacebookPosts_PrefsKey = "NumFacebookPosts";
	static string NumTwitterTweets_PrefsKey = "NumTwitterTweets";
	static string LastTapjoyAmount_PrefsKey = "LastTapjoyAmount";
	static string DateFirstPlayed_PrefsKey = "DateFirstPlayed";

//Lines for showing popups
	
	static string gridbitwise_PrefKey = "gridbitwise";
	
	static string touchedhintorgoldengrid_PrefsKey = "touchedhintorgoldengrid";
	static string touchedpausebutton_PrefsKey = "touchedpausebutton";
	static string touchedprogressbutton_PrefsKey = "touchedprogressbutton";
	static string touchedtimebutton_PrefsKey = "touchedtimebutton";
	static string hintson_PrefsKey = "hintson";
	static string likedonfacebook_PrefsKey = "likedonfacebook";
	static string followedontwitter_PrefsKey = "followedontwitter";

	static string lifetimeIAPvalue_PrefsKey = "lifetimeIAPvalue";
	static string lifetimeCoinsIAPvalue_PrefsKey = "lifetimeCoinsIAPvalue";

	

	static string AchievementsWon_PrefsKey = "AchievementsWon";
	static string HasPlayerBeatenQuests_PrefsKey = "HasPlayerBeatenQuests";
	static string DoesPlayerOwnTrophies_PrefsKey = "DoesPlayerOwnTrophies";
	
	static string PuzzleTimes_PrefsKey = "PuzzleTimes";
	static string TokenTime_PrefsKey = "TokenTime";
	

	static string MiniPuzzlesLocked_PrefsKey = "MiniPuzzlesLocked";
	/// <summary>
	/// Scratch buffer for the 121 cell bits of one section, spread as 32 + 32 + 32 + 25 across the
	/// four ints.
	/// </summary>
	static int [] gridbitwise = new int[4];

	/// <summary>
	/// When set, SaveProgress finishes with PlayerPrefs.Save; otherwise writing to disk is left to
	/// Unity.
	/// </summary>
	static bool forceprefssave;
	
	/// <summary>
	/// Section index, 0 to 360, that PrepareGridBitWise and DecodeGridBitWise work on.
	/// SaveAnIndividualPuzzle and the full save and load loops set it.
	/// </summary>
	public static int whichgridtosave;

// Initialisation routines.
	public static void InitialisePlayerProgress()
	{
		// Resets every field to fresh-game values and reads tuning and ad values from the config
		// handler. LoadProgress calls this first, so values with no save key always come from
		// config: costs, rewards, token waits, ad priorities and offer rules. Saved values then
		// overwrite the rest.
		FrontEnd.comp.DoingDailyDiamond = false;

		
		performdailycheckforfreetokenbuttons = true;
		ratethisapptimer = Dravevia.ConfigHandler.GetInt("timeTillFirstRateThisAppPopUp");
		salepromotiontimer = 0;
		salepromotionthreshold = Dravevia.ConfigHandler.GetInt("SectionsCompleteBeforePromotingSale");

		EverythingOpen = 0;
		NoMoreRateThisApp = 0;
		NoMoreRateThisAppv1point2 = 0;
		howmanysectionsbeforeratethisapp = 3;
		CoinDoubler = 0;
		NoAdverts = 0;
		AskedAboutNotifications = 0;
		HowMany3LetterWords = 0;
		HowMany11LetterWords = 0;
		HowManyWordsStartA = 0;
		HowManyWordsEndE = 0;
		
		LastDailyDiamondPlayDate = 0;
		DailyDiamondPuzzleNumber = -1;
		LastPlayDate = 0;
		TodaysDayNum = 0;
		
		DDcurrentstreak = 0;
		DDlongeststreak = 0;
		DDscompleted = 0;
		
		// Both volumes default to 500, which the next two lines turn into 0.5.
		MusicVol = 500;
		SFXVol = 500;
		
		Example.comp.musicVolume = (float)(MusicVol) / 1000.0f; 
		Example.comp.sfxVolume = (float)(SFXVol) /  1000.0f;
		
		for(int i = 0; i < MAXACHIEVEMENTS; ++i)
		{
			AchievementsWon[i] = 0;
		}
		for(int i = 0; i < MAXQUESTS; ++i)
		{
			HasPlayerBeatenQuests[i] = 0;
		}
		for(int i = 0; i < MAXTROPHIES; ++i)
		{
			DoesPlayerOwnTrophies[i] = 0;
		}
		// -1 means no trophy found yet. LastThemedPuzzleCompleted below uses -1 the same way.
		LastTrophyFound = -1;
		NumberOfWordsFound = 0;

		for(int i = 0; i < 121; ++i)
		{
			DDSolvedStatus[i] = 0;
		}

		
		// Walks every cell of the full grid. Cells whose letter is '*' start solved so that status
		// and word counts treat blocks as filled; every other cell starts unsolved.
		for(int i = 0; i < MAXLETTERSINGRID; ++i)
		{
			char w = TextDataCreator.comp.getLetter(i);
			if(w == '*')
				SolvedGridStatus[i] = (char)1;
			else
				SolvedGridStatus[i] = (char)0;
		}
		
		DailyDiamondPuzzleStatus = 0;
		for(int i = 0; i < MAXMINIPUZZLES; ++i)
		{
			MiniPuzzleStatus[i] = 0;
  		}
		LastThemedPuzzleCompleted = -1;


		PuzzleTime = 0;
		
		
		// Every section starts locked except the one at firstpuzzleY * 19 + firstpuzzleX.
		for(int i = 0; i < MAXMINIPUZZLES; ++i)
		{
			MiniPuzzlesLocked[i] = GetInitialPuzzleLocked(i);
		}
		
		
		
		givenfreecoinsflag = 0;
		visualstyle = 0;
		
		tapjoyhasbeenpressed = 0;
		
		ShowHintPopup = 0;
		ShowGoldenGridPopup = 0;
		
		TotalCoinsWon = 0;
		TotalCoinsSpent = 0;
		NumTimesShownDoublerAdvert = 0;
		RewardedTokens = 0;
		TotalCoinsPurchased = 0;
		DateOfLastCoinsPurchase = -1;
		TotalTokensPurchased = 0;
		DateOfLastTokensPurchase = -1;
		
		
		promoWBPC = Dravevia.ConfigHandler.GetInt("promoWBPC");
		promoWBSD = Dravevia.ConfigHandler.GetInt("promoWBSD");
		promoWBWS = Dravevia.ConfigHandler.GetInt("promoWBWS");
		promoWBJS = Dravevia.ConfigHandler.GetInt("promoWBJS");
		promoWBMJ = Dravevia.ConfigHandler.GetInt("promoWBMJ");
		promoOCCW = Dravevia.ConfigHandler.GetInt("promoOCCW");
		promoWBST = Dravevia.ConfigHandler.GetInt("promoWBST");
		
		suppressbanners = 0;
		
		TokenTime = Dravevia.ConfigHandler.GetInt("TimeToNewToken1");
		
		// Starting balances come from config. LoadProgress replaces them when a save exists.
		Coins = Dravevia.ConfigHandler.GetInt("InitialCoins");
		Tokens = Dravevia.ConfigHandler.GetInt("InitialTokens");
		RewardedTokens = Dravevia.ConfigHandler.GetInt("RewardedTokens");


		costperreveal = Dravevia.ConfigHandler.GetInt("CostPerReveal");
		costperbin = Dravevia.ConfigHandler.GetInt("CostPerBin");
		costpertrophy= Dravevia.ConfigHandler.GetInt("CostPerTrophy");
		costpertimedchallenge= Dravevia.ConfigHandler.GetInt("CostPerTimedChallenge");
		CostPerQuest= Dravevia.ConfigHandler.GetInt("CostPerQuest");
		GiftCoins= Dravevia.ConfigHandler.GetInt("GiftCoins");
		RewardForTrophyWord= Dravevia.ConfigHandler.GetInt("RewardForTrophyWord");
		RewardForFindingWord= Dravevia.ConfigHandler.GetInt("RewardForFindingWord");
		MaxRegenTokens= Dravevia.ConfigHandler.GetInt("MaxRegenTokens");
		
		VungleRewardedAdsPriority = Dravevia.ConfigHandler.GetInt("VungleRewardedAdsPriority");
		FlurryRewardedAdsPriority = Dravevia.ConfigHandler.GetInt("FlurryRewardedAdsPriority");
		ChartBoostOnBootup = Dravevia.ConfigHandler.GetInt("ChartBoostOnBootup");
		VungleGender = Dravevia.ConfigHandler.GetInt("VungleGender");
		VungleAge = Dravevia.ConfigHandler.GetInt("VungleAge");
		VungleRewardScreenRewardTokens = Dravevia.ConfigHandler.GetInt("VungleRewardScreenRewardTokens");
		NumFreeCoinsAwardedForWatchingAd = Dravevia.ConfigHandler.GetInt("NumFreeCoinsAwardedForWatchingAd");
		ChartboostRewardedAdsPriority = Dravevia.ConfigHandler.GetInt("ChartboostRewardedAdsPriority");
		TapjoyRewardedAdsPriority = Dravevia.ConfigHandler.GetInt("TapjoyRewardedAdsPriority");
		UnityRewardedAdsPriority = Dravevia.ConfigHandler.GetInt("UnityRewardedAdsPriority");

		TapjoyOn = Dravevia.ConfigHandler.GetInt("TapjoyOn");
		
		ChartboostInterstitialOn = Dravevia.ConfigHandler.GetInt("ChartboostInterstitialOn");
		AmazonInterstitialOn = Dravevia.ConfigHandler.GetInt("AmazonInterstitialOn");
		FacebookInterstitialOn = Dravevia.ConfigHandler.GetInt("FacebookInterstitialOn");
		
		RewardScreenRewardTokens = Dravevia.ConfigHandler.GetInt("RewardScreenRewardTokens");
		
		TimeToNewToken1 = Dravevia.ConfigHandler.GetInt("TimeToNewToken1");
		TimeToNewToken2 = Dravevia.ConfigHandler.GetInt("TimeToNewToken2");
		TimeToNewToken3 = Dravevia.ConfigHandler.GetInt("TimeToNewToken3");
		TimeToNewToken4 = Dravevia.ConfigHandler.GetInt("TimeToNewToken4");
		TimeToNewToken5 = Dravevia.ConfigHandler.GetInt("TimeToNewToken5");
		TimeToNewToken6 = Dravevia.ConfigHandler.GetInt("TimeToNewToken6");
		TimeToNewToken7 = Dravevia.ConfigHandler.GetInt("TimeToNewToken7");
		TimeToNewToken8 = Dravevia.ConfigHandler.GetInt("TimeToNewToken8");
		TimeToNewToken9 = Dravevia.ConfigHandler.GetInt("TimeToNewToken9");
		TimeToNewToken10 = Dravevia.ConfigHandler.GetInt("TimeToNewToken10");

		CoinsOnSale = false;
		TokensOnSale = false;
		
		CoinsOnSpecialOffer = 0;
		TokensOnSpecialOffer = 0;
		CoinsExtraPercentage = 0;
		TokensExtraPercentage = 0;
		SpecialOffer1LastDateOffered = -1;
		SpecialOffer2LastDateOffered = -1;
		SpecialOffer3LastDateOffered = -1;
		SpecialOffer4LastDateOffered = -1;
		
		ABTestNumber = Dravevia.ConfigHandler.GetInt("ABTestNumber");
		

		SpecialOffer1Available = Dravevia.ConfigHandler.GetInt("SpecialOffer1Available");
		SpecialOffer1LowCoinsThreshold = Dravevia.ConfigHandler.GetInt("SpecialOffer1LowCoinsThreshold");
		SpecialOffer1TimeOnOffer = Dravevia.ConfigHandler.GetInt("SpecialOffer1TimeOnOffer");
		SpecialOffer1DaysBetween = Dravevia.ConfigHandler.GetInt("SpecialOffer1DaysBetween");
		SpecialOffer1CompletedPuzzles = Dravevia.ConfigHandler.GetInt("SpecialOffer1CompletedPuzzles");
		SpecialOffer1Extra = Dravevia.ConfigHandler.GetInt("SpecialOffer1Extra");

		SpecialOffer2Available = Dravevia.ConfigHandler.GetInt("SpecialOffer2Available");
		SpecialOffer2LowCoinsThreshold = Dravevia.ConfigHandler.GetInt("SpecialOffer2LowCoinsThreshold");
		SpecialOffer2TimeSinceLastPurchase = Dravevia.ConfigHandler.GetInt("SpecialOffer2TimeSinceLastPurchase");
		SpecialOffer2TimeOnOffer = Dravevia.ConfigHandler.GetInt("SpecialOffer2TimeOnOffer");
		SpecialOffer2DaysBetween = Dravevia.ConfigHandler.GetInt("SpecialOffer2DaysBetween");
		SpecialOffer2CompletedPuzzles = Dravevia.ConfigHandler.GetInt("SpecialOffer2CompletedPuzzles");
		SpecialOffer2Extra = Dravevia.ConfigHandler.GetInt("SpecialOffer2Extra");

		SpecialOffer3Available = Dravevia.ConfigHandler.GetInt("SpecialOffer3Available");
		SpecialOffer3LowTokensThreshold = Dravevia.ConfigHandler.GetInt("SpecialOffer3LowTokensThreshold");
		SpecialOffer3TimeOnOffer = Dravevia.ConfigHandler.GetInt("SpecialOffer3TimeOnOffer");
		SpecialOffer3DaysBetween = Dravevia.ConfigHandler.GetInt("SpecialOffer3DaysBetween");
		SpecialOffer3CompletedPuzzles = Dravevia.ConfigHandler.GetInt("SpecialOffer3CompletedPuzzles");
		SpecialOffer3Extra = Dravevia.ConfigHandler.GetInt("SpecialOffer3Extra");
		
		SpecialOffer4Available = Dravevia.ConfigHandler.GetInt("SpecialOffer4Available");
		SpecialOffer4LowCoinsThreshold = Dravevia.ConfigHandler.GetInt("SpecialOffer4LowCoinsThreshold");
		SpecialOffer4TimeSinceLastPurchase = Dravevia.ConfigHandler.GetInt("SpecialOffer4TimeSinceLastPurchase");
		SpecialOffer4TimeOnOffer = Dravevia.ConfigHandler.GetInt("SpecialOffer4TimeOnOffer");
		SpecialOffer4DaysBetween = Dravevia.ConfigHandler.GetInt("SpecialOffer4DaysBetween");
		SpecialOffer4CompletedPuzzles = Dravevia.ConfigHandler.GetInt("SpecialOffer4CompletedPuzzles");
		SpecialOffer4Extra = Dravevia.ConfigHandler.GetInt("SpecialOffer4Extra");
		
			
		// The daily allowances of ad-rewarded tokens and coins start at their configured maximums.
		NumFreeTokensLeftForWatchingAds = Dravevia.ConfigHandler.GetInt("MaxWatchableAdvertsForFreeTokenPerDay");
		NumFreeCoinsLeftForWatchingAds = Dravevia.ConfigHandler.GetInt("MaxWatchableAdvertsForFreeCoinsPerDay");
		
		AdvertsNeededToGetAToken = Dravevia.ConfigHandler.GetInt("AdvertsNeededToGetATokenAndroid");
		AdvertsNeededToGetACoin = Dravevia.ConfigHandler.GetInt("AdvertsNeededToGetACoinAndroid");


		AdvertsWatchedCount = 0;
		VideoAdvertStartPoint = 0;

		AdvertsFreeCoinsWatchedCount = 0;
	
		NumFacebookPosts = 0;
		NumTwitterTweets = 0;
		LastTapjoyAmount = 0;
		
		// Year * 365 + DayOfYear gives a day number that grows by one per day within a year.
		// LoadProgress replaces it with the saved value when a save exists.
		System.DateTime time = System.DateTime.Now;
		DateFirstPlayed = time.Year * 365 + time.DayOfYear;
		
		touchedhintorgoldengrid = 0;
		touchedpausebutton = 0;
		touchedprogressbutton = 0;
		touchedtimebutton = 0;
		hintson = 1;
		likedonfacebook = 0;
		followedontwitter = 0;
		lifetimeIAPvalue = 0;
		lifetimeCoinsIAPvalue = 0;
		lastPurchasedIAPTier = 0;
	}
	
	/// <summary>
	/// Makes the next SaveProgress write every group, including all 361 section grids.
	/// </summary>
	public static void SetToSaveEverything()
	{
		NeedtoSave = SAVEEVERYTHING;
	}
	
	/// <summary>
	/// Also ORs in SAVESETTINGS so the next SaveProgress does not return early, and that call
	/// performs the flush.
	/// </summary>
	public static void ForcePrefsSave()
	{
		forceprefssave = true;
		NeedtoSave |= SAVESETTINGS;
	}

	public static void SaveProgress()
	{
		// Returns at once when nothing is flagged, so a pending forceprefssave waits until some
		// save is requested.
		if(NeedtoSave == NOSAVENEEDED) return;

		string head = "";
		//save setting first.

		if((NeedtoSave & SAVESETTINGS) != 0)
		{
			// The settings group covers every scalar counter, flag, date and offer field, written
			// on each settings save.
			PlayerPrefs.SetInt(head + EverythingOpen_PrefKey, EverythingOpen);
			PlayerPrefs.SetInt(head + givenfreecoinsflag_PrefsKey, givenfreecoinsflag);
			PlayerPrefs.SetInt(head + visualstyle_PrefsKey, visualstyle);
			PlayerPrefs.SetInt(head + AorB_PrefsKey, AorB);
			PlayerPrefs.SetInt(head + PromoOrSocial_PrefsKey, PromoOrSocial);
			
			PlayerPrefs.SetInt(head + Coins_PrefsKey, Coins);
			PlayerPrefs.SetInt(head + TotalCoinsSpent_PrefsKey, TotalCoinsSpent);
			PlayerPrefs.SetInt(head + NumTimesShownDoublerAdvert_PrefsKey, NumTimesShownDoublerAdvert);
			PlayerPrefs.SetInt(head + TotalCoinsWon_PrefsKey, TotalCoinsWon);
			PlayerPrefs.SetInt(head + Tokens_PrefsKey, Tokens);
			PlayerPrefs.SetInt(head + RewardedTokens_PrefsKey, RewardedTokens);
			
			PlayerPrefs.SetInt (head + NumberOfWordsFound_PrefsKey, NumberOfWordsFound);
			PlayerPrefs.SetInt (head + TotalCoinsPurchased_PrefsKey, TotalCoinsPurchased);
			PlayerPrefs.SetInt (head + DateOfLastCoinsPurchase_PrefsKey, DateOfLastCoinsPurchase);
			
			PlayerPrefs.SetInt (head + TotalTokensPurchased_PrefsKey, TotalTokensPurchased);
			PlayerPrefs.SetInt (head + DateOfLastTokensPurchase_PrefsKey, DateOfLastTokensPurchase);
		
			PlayerPrefs.SetInt (head + CoinDoubler_PrefsKey, CoinDoubler);
			PlayerPrefs.SetInt (head + NoAdverts_PrefsKey, NoAdverts);
			PlayerPrefs.SetInt (head + AskedAboutNotifications_PrefsKey, AskedAboutNotifications);
		    //stats
			PlayerPrefs.SetInt (head + HowMany3LetterWords_PrefsKey, HowMany3LetterWords);
			PlayerPrefs.SetInt (head + HowMany11LetterWords_PrefsKey, HowMany11LetterWords);
			PlayerPrefs.SetInt (head + HowManyWordsStartA_PrefsKey, HowManyWordsStartA);
			PlayerPrefs.SetInt (head + HowManyWordsEndE_PrefsKey, HowManyWordsEndE);
			
			
		
		    PlayerPrefs.SetInt (head + TodaysDayNum_PrefsKey, TodaysDayNum);
			PlayerPrefs.SetInt (head + LastPlayDate_PrefsKey, LastPlayDate);
			PlayerPrefs.SetInt (head + LastDailyDiamondPlayDate_PrefsKey, LastDailyDiamondPlayDate);
			PlayerPrefs.SetInt (head + DailyDiamondPuzzleNumber_PrefsKey, DailyDiamondPuzzleNumber);

			PlayerPrefs.SetInt (head + DDcurrentstreak_PrefsKey, DDcurrentstreak);
			PlayerPrefs.SetInt (head + DDlongeststreak_PrefsKey, DDlongeststreak);
			PlayerPrefs.SetInt (head + DDscompleted_PrefsKey, DDscompleted);

			// Volumes are read back from Example.comp before writing, so slider changes are
			// caught: 0.75 becomes 750.
			MusicVol = (int)(Example.comp.musicVolume * 1000.0f);
			SFXVol = (int)(Example.comp.sfxVolume * 1000.0f);
			
			PlayerPrefs.SetInt (head + MusicVol_PrefsKey, MusicVol);
			PlayerPrefs.SetInt (head + SFXVol_PrefsKey, SFXVol);
			
			timestamp = GetTimeStamp();
			PlayerPrefs.SetInt (head + timestamp_PrefsKey ,timestamp);
			
			PlayerPrefs.SetInt (head + NoMoreRateThisApp_PrefsKey, NoMoreRateThisApp);
			PlayerPrefs.SetInt (head + NoMoreRateThisAppv1point2_PrefsKey, NoMoreRateThisAppv1point2);

			PlayerPrefs.SetInt (head + CoinsOnSpecialOffer_PrefsKey, CoinsOnSpecialOffer);
			PlayerPrefs.SetInt (head + TokensOnSpecialOffer_PrefsKey, TokensOnSpecialOffer);
			PlayerPrefs.SetInt (head + CoinsExtraPercentage_PrefsKey, CoinsExtraPercentage);
			PlayerPrefs.SetInt (head + TokensExtraPercentage_PrefsKey, TokensExtraPercentage);
			PlayerPrefs.SetInt (head + SpecialOffer1LastDateOffered_PrefsKey, SpecialOffer1LastDateOffered);
			PlayerPrefs.SetInt (head + SpecialOffer2LastDateOffered_PrefsKey, SpecialOffer2LastDateOffered);
			PlayerPrefs.SetInt (head + SpecialOffer3LastDateOffered_PrefsKey, SpecialOffer3LastDateOffered);
			PlayerPrefs.SetInt (head + SpecialOffer4LastDateOffered_PrefsKey, SpecialOffer4LastDateOffered);
			PlayerPrefs.SetInt (head + SpecialOfferTimeStamp_PrefsKey, SpecialOfferTimeStamp);
			
			
			PlayerPrefs.SetInt (head + NumFreeTokensLeftForWatchingAds_PrefsKey, NumFreeTokensLeftForWatchingAds);
			PlayerPrefs.SetInt (head + AdvertsWatchedCount_PrefsKey, AdvertsWatchedCount);
			PlayerPrefs.SetInt (head + VideoAdvertStartPoint_PrefsKey, VideoAdvertStartPoint);
			
			
			PlayerPrefs.SetInt (head + AdvertsFreeCoinsWatchedCount_PrefsKey, AdvertsFreeCoinsWatchedCount);
			PlayerPrefs.SetInt (head + NumFreeCoinsLeftForWatchingAds_PrefsKey, NumFreeCoinsLeftForWatchingAds);
			
			PlayerPrefs.SetInt (head + NumFacebookPosts_PrefsKey, NumFacebookPosts);
			PlayerPrefs.SetInt (head + NumTwitterTweets_PrefsKey, NumTwitterTweets);
			PlayerPrefs.SetInt (head + LastTapjoyAmount_PrefsKey, LastTapjoyAmount);
			PlayerPrefs.SetInt (head + DateFirstPlayed_PrefsKey, DateFirstPlayed);
			
			PlayerPrefs.SetInt (head + touchedhintorgoldengrid_PrefsKey, touchedhintorgoldengrid);
			PlayerPrefs.SetInt (head + touchedpausebutton_PrefsKey, touchedpausebutton);
			PlayerPrefs.SetInt (head + touchedprogressbutton_PrefsKey, touchedprogressbutton);
			PlayerPrefs.SetInt (head + touchedtimebutton_PrefsKey, touchedtimebutton);
			PlayerPrefs.SetInt (head + hintson_PrefsKey, hintson);
			PlayerPrefs.SetInt (head + likedonfacebook_PrefsKey, likedonfacebook);
			PlayerPrefs.SetInt (head + followedontwitter_PrefsKey, followedontwitter);
			PlayerPrefs.SetInt (head + lifetimeIAPvalue_PrefsKey, lifetimeIAPvalue);
			PlayerPrefs.SetInt (head + lifetimeCoinsIAPvalue_PrefsKey, lifetimeCoinsIAPvalue);
    		}
	    
		// The achievement, quest and trophy arrays are written only when their own flag is set,
		// one key per index.
		if((NeedtoSave & SAVE_ACHIEVEMENTS) != 0)
		{
			for(int i = 0; i < MAXACHIEVEMENTS; ++i)
			{
				string s = AchievementsWon_PrefsKey + i;
				PlayerPrefs.SetInt(head + s, AchievementsWon[i]);
			}
		}
		if((NeedtoSave & SAVE_QUESTS) != 0)
		{
			for(int i = 0; i < MAXQUESTS; ++i)
			{
				string s = HasPlayerBeatenQuests_PrefsKey + i;
				PlayerPrefs.SetInt(head + s, HasPlayerBeatenQuests[i]);
			}
		}
		if((NeedtoSave & SAVE_TROPHIES) != 0)
		{
			for(int i = 0; i < MAXTROPHIES; ++i)
			{
				string s = DoesPlayerOwnTrophies_PrefsKey + i;
				PlayerPrefs.SetInt(head + s, DoesPlayerOwnTrophies[i]);
			}
		}
		// PuzzleTime and TokenTime are saved together under SAVE_MAINTIME.
		if((NeedtoSave & SAVE_MAINTIME) != 0)
		{
			string s = head + PuzzleTimes_PrefsKey;
			PlayerPrefs.SetInt (s, PuzzleTime);
			PlayerPrefs.SetInt (head + TokenTime_PrefsKey, TokenTime);
		}

		if((NeedtoSave & SAVE_LOCKED) != 0)
		{
			string s = head + MiniPuzzlesLocked_PrefsKey;
			for(int i = 0; i < MAXMINIPUZZLES; ++i)
			{
				string s2 = s + i;
				PlayerPrefs.SetInt(s2, MiniPuzzlesLocked[i]);
			}
		}
		// This is an equality test, not a bit test, so only a full save rewrites all 361 grids.
		// Each pass sets whichgridtosave so PrepareGridBitWise packs that section.
		if(NeedtoSave == SAVEEVERYTHING)
		{
			for(int j = 0; j < MAXMINIPUZZLES; ++j)
			{
				whichgridtosave = j;
				
				PrepareGridBitWise();
				string s = head + gridbitwise_PrefKey + "A" + whichgridtosave;
				
				PlayerPrefs.SetInt (s, gridbitwise[0]);
				s = head + gridbitwise_PrefKey + "B" + whichgridtosave;
				PlayerPrefs.SetInt (s, gridbitwise[1]);
				s = head + gridbitwise_PrefKey + "C" + whichgridtosave;
				PlayerPrefs.SetInt (s, gridbitwise[2]);
				s = head + gridbitwise_PrefKey + "D" + whichgridtosave;
				PlayerPrefs.SetInt (s, gridbitwise[3]);
				
			}
		}
		// SAVEEVERYTHING contains this bit, so the single-section branch also runs after a full
		// save. In daily diamond mode the section goes to the DD keys; otherwise whichgridtosave
		// must lie in 0..360 or nothing is written.
		if((NeedtoSave & SAVE_JUSTONEPUZZLE) != 0)
		{

			if(FrontEnd.comp.DoingDailyDiamond)
			{
				PrepareGridBitWise();
				string s = head + gridbitwise_PrefKey + "ADD";
				PlayerPrefs.SetInt (s, gridbitwise[0]);
				s = head + gridbitwise_PrefKey + "BDD";
				PlayerPrefs.SetInt (s, gridbitwise[1]);
				s = head + gridbitwise_PrefKey + "CDD";
				PlayerPrefs.SetInt (s, gridbitwise[2]);
				s = head + gridbitwise_PrefKey + "DDD";
				PlayerPrefs.SetInt (s, gridbitwise[3]);
				

			}
			else if(whichgridtosave >= 0 && whichgridtosave < MAXMINIPUZZLES)
			{
				
				PrepareGridBitWise();
				string s = head + gridbitwise_PrefKey + "A" + whichgridtosave;
				PlayerPrefs.SetInt (s, gridbitwise[0]);
				s = head + gridbitwise_PrefKey + "B" + whichgridtosave;
				PlayerPrefs.SetInt (s, gridbitwise[1]);
				s = head + gridbitwise_PrefKey + "C" + whichgridtosave;
				PlayerPrefs.SetInt (s, gridbitwise[2]);
				s = head + gridbitwise_PrefKey + "D" + whichgridtosave;
				PlayerPrefs.SetInt (s, gridbitwise[3]);
			}
			
		}
    	// The disk flush happens only when forced, and the flag is cleared either way.
    	if(forceprefssave)PlayerPrefs.Save();
		forceprefssave = false;
	    // Every flag is cleared, so each requested group is written once per call.
	    NeedtoSave = NOSAVENEEDED;
	}
	
	public static void ChooseAorB()
	{
		System.DateTime time = System.DateTime.Now;
		// Uses the seconds part of the current time. An even second gives 0 and an odd one gives
		// 1, e.g. 27 seconds gives 1.
		int seconds = time.TimeOfDay.Seconds;
		if((seconds & 1) == 0)
		{
			AorB = 0;
		}
		else
		{
			AorB = 1;
		}
	}
	
	/// <summary>
	/// Draws a fresh value first, then lets a saved AorB replace it, so the choice stays stable
	/// once it has been stored.
	/// </summary>
	public static void DecideAorBConsideringSaveState()
	{
		ChooseAorB();
		if(PlayerPrefs.HasKey(AorB_PrefsKey))
		{
			AorB = PlayerPrefs.GetInt(AorB_PrefsKey, 0);
		}
	}
	
	public static void LoadProgress()
	{
	    // Starts from fresh defaults, so anything missing from PlayerPrefs keeps its initial value
	    // unless a GetInt below supplies its own default.
	    InitialisePlayerProgress();
		string head = "";
		// The AorB key serves as the marker of an earlier save. GetInt calls without a default
		// return 0 for a missing key.
		if(PlayerPrefs.HasKey(AorB_PrefsKey))
		{
			EverythingOpen = PlayerPrefs.GetInt(head + EverythingOpen_PrefKey);
			// A missing givenfreecoinsflag reads as 1, while a fresh game starts it at 0.
			givenfreecoinsflag = PlayerPrefs.GetInt(head + givenfreecoinsflag_PrefsKey, 1);
			visualstyle = PlayerPrefs.GetInt(head + visualstyle_PrefsKey, 0);
			AorB = PlayerPrefs.GetInt(head + AorB_PrefsKey, 0);
			PromoOrSocial = PlayerPrefs.GetInt(head + PromoOrSocial_PrefsKey, 0);
	
			Coins = PlayerPrefs.GetInt(head + Coins_PrefsKey);
			TotalCoinsSpent = PlayerPrefs.GetInt(head + TotalCoinsSpent_PrefsKey);
			NumTimesShownDoublerAdvert = PlayerPrefs.GetInt(head + NumTimesShownDoublerAdvert_PrefsKey);
			TotalCoinsWon = PlayerPrefs.GetInt (head + TotalCoinsWon_PrefsKey);
			Tokens = PlayerPrefs.GetInt(head + Tokens_PrefsKey);
			RewardedTokens = PlayerPrefs.GetInt(head + RewardedTokens_PrefsKey);
			
			NumberOfWordsFound = PlayerPrefs.GetInt(head + NumberOfWordsFound_PrefsKey, 0);
			TotalCoinsPurchased = PlayerPrefs.GetInt(head + TotalCoinsPurchased_PrefsKey);
			DateOfLastCoinsPurchase = PlayerPrefs.GetInt(head + DateOfLastCoinsPurchase_PrefsKey);
			// These defaults reuse the values InitialisePlayerProgress just set, 0 and -1, so an
			// absent key keeps them.
			TotalTokensPurchased = PlayerPrefs.GetInt(head + TotalTokensPurchased_PrefsKey, TotalTokensPurchased);
			DateOfLastTokensPurchase = PlayerPrefs.GetInt(head + DateOfLastTokensPurchase_PrefsKey, DateOfLastTokensPurchase);
			CoinDoubler = PlayerPrefs.GetInt(head + CoinDoubler_PrefsKey);
			NoAdverts = PlayerPrefs.GetInt(head + NoAdverts_PrefsKey);
			AskedAboutNotifications = PlayerPrefs.GetInt(head + AskedAboutNotifications_PrefsKey);
			//stats
			HowMany3LetterWords = PlayerPrefs.GetInt(head + HowMany3LetterWords_PrefsKey, 0);
			HowMany11LetterWords = PlayerPrefs.GetInt(head + HowMany11LetterWords_PrefsKey, 0);
			HowManyWordsStartA = PlayerPrefs.GetInt(head + HowManyWordsStartA_PrefsKey, 0);
			HowManyWordsEndE = PlayerPrefs.GetInt(head + HowManyWordsEndE_PrefsKey, 0);
			
			
		
			TodaysDayNum = PlayerPrefs.GetInt (head + TodaysDayNum_PrefsKey);
			LastPlayDate = PlayerPrefs.GetInt (head + LastPlayDate_PrefsKey);
			LastDailyDiamondPlayDate = PlayerPrefs.GetInt (head + LastDailyDiamondPlayDate_PrefsKey, 0);
			// A save lacking this key gives 0, whereas a fresh game uses -1.
			DailyDiamondPuzzleNumber = PlayerPrefs.GetInt (head + DailyDiamondPuzzleNumber_PrefsKey, 0);
			DDcurrentstreak = PlayerPrefs.GetInt (head + DDcurrentstreak_PrefsKey, 0);
			DDlongeststreak = PlayerPrefs.GetInt (head + DDlongeststreak_PrefsKey, 0);
			DDscompleted = PlayerPrefs.GetInt (head + DDscompleted_PrefsKey, 0);
			
			MusicVol = PlayerPrefs.GetInt(head + MusicVol_PrefsKey, 500);
			SFXVol = PlayerPrefs.GetInt(head + SFXVol_PrefsKey, 500);
			
			Example.comp.musicVolume = (float)(MusicVol) / 1000.0f; 
			Example.comp.sfxVolume = (float)(SFXVol) /  1000.0f;
			
			NoMoreRateThisApp = PlayerPrefs.GetInt(head + NoMoreRateThisApp_PrefsKey, 0);
			NoMoreRateThisAppv1point2 = PlayerPrefs.GetInt(head + NoMoreRateThisAppv1point2_PrefsKey, 0);
			
			
			CoinsOnSpecialOffer = PlayerPrefs.GetInt(head + CoinsOnSpecialOffer_PrefsKey, 0);
			TokensOnSpecialOffer = PlayerPrefs.GetInt(head + TokensOnSpecialOffer_PrefsKey, 0);
			CoinsExtraPercentage = PlayerPrefs.GetInt(head + CoinsExtraPercentage_PrefsKey, 0);
			TokensExtraPercentage = PlayerPrefs.GetInt(head + TokensExtraPercentage_PrefsKey, 0);
			SpecialOffer1LastDateOffered = PlayerPrefs.GetInt(head + SpecialOffer1LastDateOffered_PrefsKey, -1);
			SpecialOffer2LastDateOffered = PlayerPrefs.GetInt(head + SpecialOffer2LastDateOffered_PrefsKey, -1);
			SpecialOffer3LastDateOffered = PlayerPrefs.GetInt(head + SpecialOffer3LastDateOffered_PrefsKey, -1);
			SpecialOffer4LastDateOffered = PlayerPrefs.GetInt(head + SpecialOffer4LastDateOffered_PrefsKey, -1);
			SpecialOfferTimeStamp = PlayerPrefs.GetInt(head + SpecialOfferTimeStamp_PrefsKey, 0);

			// These ad allowances read 0 when their key is missing, not the configured maximum.
			NumFreeTokensLeftForWatchingAds = PlayerPrefs.GetInt(head + NumFreeTokensLeftForWatchingAds_PrefsKey);
	    	AdvertsWatchedCount = PlayerPrefs.GetInt(head + AdvertsWatchedCount_PrefsKey);
			VideoAdvertStartPoint = PlayerPrefs.GetInt(head + VideoAdvertStartPoint_PrefsKey);
			
			AdvertsFreeCoinsWatchedCount = PlayerPrefs.GetInt(head + AdvertsFreeCoinsWatchedCount_PrefsKey);
			NumFreeCoinsLeftForWatchingAds = PlayerPrefs.GetInt(head + NumFreeCoinsLeftForWatchingAds_PrefsKey);
			
			NumFacebookPosts = PlayerPrefs.GetInt(head + NumFacebookPosts_PrefsKey, 0);
			NumTwitterTweets = PlayerPrefs.GetInt(head + NumTwitterTweets_PrefsKey, 0);
			LastTapjoyAmount = PlayerPrefs.GetInt(head + LastTapjoyAmount_PrefsKey, 0);
			DateFirstPlayed = PlayerPrefs.GetInt(head + DateFirstPlayed_PrefsKey, 0);
	
			touchedhintorgoldengrid = PlayerPrefs.GetInt(head + touchedhintorgoldengrid_PrefsKey, 0);
			touchedpausebutton = PlayerPrefs.GetInt(head + touchedpausebutton_PrefsKey, 0);
			touchedprogressbutton = PlayerPrefs.GetInt(head + touchedprogressbutton_PrefsKey, 0);
			touchedtimebutton = PlayerPrefs.GetInt(head + touchedtimebutton_PrefsKey, 0);
			hintson = PlayerPrefs.GetInt(head + hintson_PrefsKey, 1);
			likedonfacebook = PlayerPrefs.GetInt(head + likedonfacebook_PrefsKey, 0);
			followedontwitter = PlayerPrefs.GetInt(head + followedontwitter_PrefsKey, 0);
			lifetimeIAPvalue = PlayerPrefs.GetInt(head + lifetimeIAPvalue_PrefsKey, 0);
			lifetimeCoinsIAPvalue = PlayerPrefs.GetInt(head + lifetimeCoinsIAPvalue_PrefsKey, 0);
			
			for(int i = 0; i < MAXACHIEVEMENTS; ++i)
			{
				string s = AchievementsWon_PrefsKey + i;
				AchievementsWon[i] = PlayerPrefs.GetInt(head + s);
			}
			for(int i = 0; i < MAXQUESTS; ++i)
			{
				string s = HasPlayerBeatenQuests_PrefsKey + i;
				HasPlayerBeatenQuests[i] = PlayerPrefs.GetInt(head + s);
			}
			for(int i = 0; i < MAXTROPHIES; ++i)
			{
				string s = DoesPlayerOwnTrophies_PrefsKey + i;
				DoesPlayerOwnTrophies[i] = PlayerPrefs.GetInt(head + s);
			}
			string s1 = PuzzleTimes_PrefsKey;
			PuzzleTime = PlayerPrefs.GetInt (head + s1);
			TokenTime = PlayerPrefs.GetInt (head + TokenTime_PrefsKey);


			for(int i = 0; i < MAXMINIPUZZLES; ++i)
			{
				string s2 = MiniPuzzlesLocked_PrefsKey + i;
				MiniPuzzlesLocked[i] = PlayerPrefs.GetInt(head + s2);
			}

			// DecodeGridBitWise writes to the main grid only while DoingDailyDiamond is false. The
			// flag is forced off for the 361 sections, turned on for the DD keys, and then put
			// back.
			bool wasDoingDailyDiamond = FrontEnd.comp.DoingDailyDiamond;
			FrontEnd.comp.DoingDailyDiamond = false;

			for(int j = 0; j < MAXMINIPUZZLES; ++j)
			{
				whichgridtosave = j;
				string s = head + gridbitwise_PrefKey + "A" + whichgridtosave;
				gridbitwise[0] = PlayerPrefs.GetInt(s);
				s = head + gridbitwise_PrefKey + "B" + whichgridtosave;
				gridbitwise[1] = PlayerPrefs.GetInt(s);
				s = head + gridbitwise_PrefKey + "C" + whichgridtosave;
				gridbitwise[2] = PlayerPrefs.GetInt(s);
				s = head + gridbitwise_PrefKey + "D" + whichgridtosave;
				gridbitwise[3] = PlayerPrefs.GetInt(s);
				// Each section's four ints pass through gridbitwise into DecodeGridBitWise, which
				// uses whichgridtosave = j to find the section.
				DecodeGridBitWise();
			}
			
			FrontEnd.comp.DoingDailyDiamond = true;
			string s3 = head + gridbitwise_PrefKey + "ADD";
			gridbitwise[0] = PlayerPrefs.GetInt (s3);
			s3 = head + gridbitwise_PrefKey + "BDD";
			gridbitwise[1] = PlayerPrefs.GetInt (s3);
			s3 = head + gridbitwise_PrefKey + "CDD";
			gridbitwise[2] = PlayerPrefs.GetInt (s3);
			s3 = head + gridbitwise_PrefKey + "DDD";
			gridbitwise[3] = PlayerPrefs.GetInt (s3);
			DecodeGridBitWise();

			// InitialisePlayerProgress cleared the flag at the start of this method, so it is
			// false again here. The next call therefore fills MiniPuzzleStatus rather than the
			// daily diamond status.
			FrontEnd.comp.DoingDailyDiamond = wasDoingDailyDiamond;

			// Section statuses have no save keys; they are rebuilt here from the loaded cell
			// flags.
			SetupMiniPuzzleStatus();
	
			// A player who declined the rate prompt under the older flag only sees it again after
			// two more completed sections: 7 completed gives 9.
			if(NoMoreRateThisApp == 1 && NoMoreRateThisAppv1point2 == 0)
			{
				howmanysectionsbeforeratethisapp = GetNumberOfSectionsCompleted() + 2;
			}
		}
		else
		{
			// With no save present, the fresh defaults are written at once, which creates the
			// marker key for the next launch.
			NeedtoSave = SAVEEVERYTHING;
			SaveProgress();
		}
		// Sale flags are worked out after loading, because an active special offer from the save
		// suppresses the sale.
		SetupSaleIfRequired();
		
		// On the build flagged by AndroidUtils, the loaded and configured ad settings are
		// overridden. One on-switch is cleared and all rewarded-ad priorities become 0 except one
		// set to 1.
		if(AndroidUtils.isAmazonBuild)
		{
			TapjoyOn = 0;
			UnityRewardedAdsPriority = 0;
			VungleRewardedAdsPriority = 0;
			FlurryRewardedAdsPriority = 0;
			TapjoyRewardedAdsPriority = 0;
			ChartboostRewardedAdsPriority = 1;
		}
	}
	
	
	public static int GetTodaysDayNum()
	{
		return TodaysDayNum;
	}
	
	public static int GetLastPlayDate()
	{
		return LastPlayDate;
	}
	
	public static int GetEverythingOpen()
	{
		return EverythingOpen;
	}
	
	/// <summary>
	/// ORing keeps the flags already pending; this never clears any.
	/// </summary>
	public static void SetNeedToSave(int flag)
	{
		NeedtoSave |= flag;
	}
	
	
	public static int Getgivenfreecoinsflag()
	{
		return givenfreecoinsflag;
	}
	
	public static int Getvisualstyle()
	{
		return visualstyle;
	}
	
	public static int GetAorB()
	{
		return AorB;
	}
	
	public static int GetPromoOrSocial()
	{
		return PromoOrSocial;
	}
	
	

	
	public static int GetCoins()
	{
		return Coins;
	}
	
	public static int GetTotalCoinsSpent()
	{
		return TotalCoinsSpent;
	}
	
	public static int GetNumTimesShownDoublerAdvert()
	{
		return NumTimesShownDoublerAdvert;
	}
	
	public static int GetTotalCoinsWon()
	{
		return TotalCoinsWon;
	}
	
	public static int getCoinsShowing()
	{
		return coinsshowing;
	}
	
	public static int GetTokens()
	{
		return Tokens;
	}
	
	public static int GetRewardedTokens()
	{
		return RewardedTokens;
	}
	
	public static int GetCoinDoubler()
	{
		return CoinDoubler;
	}
	
	public static int GetAskedAboutNotifications()
	{
		return AskedAboutNotifications;
	}
	
	/// <summary>
	/// whichachievement must be 0 to 19; the index is not checked. The quest and trophy getters
	/// below work the same way with their own sizes.
	/// </summary>
	public static int GetAchievementWon(int whichachievement)
	{
		return AchievementsWon[whichachievement];
	}
	
	public static int GetHasPlayerBeatenQuests(int questnum)
	{
		return HasPlayerBeatenQuests[questnum];
	}
	
	public static int GetDoesPlayerOwnTrophy(int trophynum)
	{
		return DoesPlayerOwnTrophies[trophynum];
	}
	
	public static int getMainTime()
	{
		return PuzzleTime;
	}
	
	public static int getTokenTime()
	{
		return TokenTime;
	}
	
	
	public static int getShowGoldenGridPopup()
	{
		return ShowGoldenGridPopup;
	}
	
	public static int getShowHintPopup()
	{
		return ShowHintPopup;
	}
	
	
	
	public static int getcostperreveal()
	{
		return costperreveal;
	}
	
	public static int getcostperbin()
	{
		return costperbin;
	}
	
	public static int getcostpertrophy()
	{
		return costpertrophy;
	}
	
	public static int getcostpertimedchallenge()
	{
		return costpertimedchallenge;
	}
	
	public static int getCostPerQuest()
	{
		return CostPerQuest;
	}
	
	public static int getGiftCoins()
	{
		return GiftCoins;
	}
	
	public static int getRewardForTrophyWord()
	{
		return RewardForTrophyWord;
	}
	public static int getRewardForFindingWord()
	{
		return RewardForFindingWord;
	}
	public static int getMaxRegenTokens()
	{
		return MaxRegenTokens;
	}
	public static int getLastTokenReward()
	{
		return LastTokenReward;
	}
	
	public static int GetNumFreeTokensFromWatchingAd()
	{
		return NumFreeTokensLeftForWatchingAds;
	}
	
	public static int GetAdvertsWatchedCount()
	{
		return AdvertsWatchedCount;
	}

	public static int GetAdvertsFreeCoinsWatchedCount()
	{
		return AdvertsFreeCoinsWatchedCount;
	}
	
	public static int GetNumFreeCoinsFromWatchingAd()
	{
		return NumFreeCoinsLeftForWatchingAds;
	}
	
	public static int GetVideoAdvertStartPoint()
	{
		return VideoAdvertStartPoint;
	}
	
	public static int GetAdvertsNeededToGetAToken()
	{
		return AdvertsNeededToGetAToken;
	}
	
	public static int GetAdvertsNeededToGetACoin()
	{
		return AdvertsNeededToGetACoin;
	}
	
	public static int GetNumFaceBookPosts()
	{
		return NumFacebookPosts;
	}
	
	public static int GetNumTwitterTweets()
	{
		return NumTwitterTweets;
	}
	
	public static int GetLastTapjoyAmount()
	{
		return LastTapjoyAmount;
	}
	
	public static int GetDateFirstPlayed()
	{
		return DateFirstPlayed;
	}
	
	/// <summary>
	/// These flags are stored as ints and read as true only when they equal exactly 1.
	/// </summary>
	public static bool Gettouchedhintorgoldengrid()
	{
		return (touchedhintorgoldengrid == 1);
	}
	
	public static bool Gettouchedpausebutton()
	{
		return (touchedpausebutton == 1);
	}
	
	public static bool Gettouchedprogressbutton()
	{
		return (touchedprogressbutton == 1);
	}
	
	public static bool Gettouchedtimebutton()
	{
		return (touchedtimebutton == 1);
	}
	
	public static bool Gethintson()
	{
		return (hintson == 1);
	}
	
	public static bool Getlikedonfacebook()
	{
		return (likedonfacebook == 1);
	}
	
	public static bool Getfollowedontwitter()
	{
		return (followedontwitter == 1);
	}
	
	public static int GetlifetimeIAPvalue()
	{
		return lifetimeIAPvalue;
	}
	
	public static int GetlifetimeCoinsIAPvalue()
	{
		return lifetimeCoinsIAPvalue;
	}
	
	public static bool GetTapjoyOn()
	{
		return (TapjoyOn == 1);
	}
	
	public static int GetVungleRewardedAdsPriority()
	{
		return VungleRewardedAdsPriority;
	}
	
	public static int GetFlurryRewardedAdsPriority()
	{
		return FlurryRewardedAdsPriority;
	}
	
	public static int GetChartBoostOnBootup()
	{
		return ChartBoostOnBootup;
	}
	
	public static int GetVungleGender()
	{
		return VungleGender;
	}
	
	public static int GetVungleAge()
	{
		return VungleAge;
	}
	
	public static int GetNoAdverts()
	{
		return NoAdverts;
	}
	
	public static int GetVungleRewardScreenRewardTokens()
	{
		return VungleRewardScreenRewardTokens;
	}
	
	public static int GetNumFreeCoinsAwardedForWatchingAd()
	{
		return NumFreeCoinsAwardedForWatchingAd;
	}
	
	
	public static int GetChartboostRewardedAdsPriority()
	{
		return ChartboostRewardedAdsPriority;
	}
	
	public static int GetTapjoyRewardedAdsPriority()
	{
		return TapjoyRewardedAdsPriority;
	}
	
	public static int GetUnityRewardedAdsPriority()
	{
		return UnityRewardedAdsPriority;
	}
	
	public static int GetChartboostInterstitialOn()
	{
		return ChartboostInterstitialOn;
	}
	
	public static int GetAmazonInterstitialOn()
	{
		return AmazonInterstitialOn;
	}
	
	public static int GetFacebookInterstitialOn()
	{
		return FacebookInterstitialOn;
	}
	
	public static void setsuppressbanners(int val)
	{
		suppressbanners = val;
	}
	
	public static int GetSuppressBanners()
	{
		return suppressbanners;
	}
	
	/// <summary>
	/// Removes the banner ad at once and records the press. The flag has no save key, so
	/// InitialisePlayerProgress resets it on each load.
	/// </summary>
	public static void setTapJoyPressed()
	{
		Example.comp.RemoveBannerAd();
		tapjoyhasbeenpressed = 1;
	}
	
	public static int GetTapJoyPressed()
	{
		return tapjoyhasbeenpressed;
	}
	
	/// <summary>
	/// Only entries equal to 65535 count. Any other nonzero status is not a beaten quest here.
	/// </summary>
	public static int GetNumberOfQuestsBeaten()
	{
		int numbeaten = 0;
		for(int i = 0; i < MAXQUESTS; ++i)
		{
			if(HasPlayerBeatenQuests[i] == SAVEEVERYTHING)
			{
				numbeaten++;
			}
		}
		return numbeaten;
	}
	
	public static int GetNumberOfTrophiesOwned()
	{
		int numowned = 0;
		for(int i = 0; i < MAXTROPHIES; ++i)
		{
			if(DoesPlayerOwnTrophies[i] != 0)
			{
				numowned++;
			}
		}
		return numowned;
	}
	
	public static int GetNumberOfWordsFound()
	{
		return NumberOfWordsFound;
	}
	
	/// <summary>
	/// Counts sections with status 2. Statuses come from UpdateStatusOfThisPuzzle, so the count
	/// reflects the most recent recount.
	/// </summary>
	public static int GetNumberOfSectionsCompleted()
	{
		int numcomp = 0;
		for(int i = 0; i < MAXMINIPUZZLES; ++i)
		{
			if(MiniPuzzleStatus[i] == 2)
				numcomp++;
		}
		return numcomp;
	}
	
	/// <summary>
	/// Started means status 1 or 2.
	/// </summary>
	public static int GetNumberOfSectionsStarted()
	{
		int numstarted = 0;
		for(int i = 0; i < MAXMINIPUZZLES; ++i)
		{
			if(MiniPuzzleStatus[i] != 0)
				numstarted++;
		}
		return numstarted;
	}
	
	
	public static string getTimeString()
	{
		return(makeatimestring(getMainTime()));
	}
	
	public static string makeatimestring(int totalTime)
	{
		int days = 0;
		
		// Example: 90061 seconds gives 25 hours, 1 minute and 1 second. 24 hours or more split
		// into days, here 1 day and 1 hour, so the clock part is 01:00:01 after the day text.
		int hours = totalTime / 3600;
		int mins = (totalTime % 3600) / 60;
		int secs = (totalTime % 3600) % 60;
		if(hours >= 24)
		{
			days = hours / 24;
			hours = hours % 24;
		}
		string hourstring;
		string minsstring;
		string secsstring;
		
		// Each part is padded to two digits; days are not padded.
		if(hours < 10) hourstring = "0" + hours.ToString();
		else hourstring = hours.ToString();
		
		if(mins < 10) minsstring = "0" + mins.ToString();
		else minsstring = mins.ToString();
		
		if(secs < 10) secsstring = "0" + secs.ToString();
		else secsstring = secs.ToString();
		
		string str = "";
		
		// Day text comes from the text handler, singular for exactly 1 day and plural above that.
		// Below 24 hours no day text is added.
		if(days == 1)	str += days + " " + Dravevia.TextHandler.GetString("dayMess");
		if(days > 1)	str += days + " " + Dravevia.TextHandler.GetString("daysMess");
		
		str += hourstring + ":" + minsstring + ":" + secsstring;
		return (str);
	}
	
	public static string makeasmalltimestring(int totalTime)
	{
		// Whole hours are dropped: 3725 seconds leaves 125, shown as 02:05.
		int mins = (totalTime % 3600) / 60;
		int secs = (totalTime % 3600) % 60;
		string minsstring;
		string secsstring;
		
		if(mins < 10) minsstring = "0" + mins.ToString();
		else minsstring = mins.ToString();
		
		if(secs < 10) secsstring = "0" + secs.ToString();
		else secsstring = secs.ToString();

		return (minsstring + ":" + secsstring);
	}
		
	/// <summary>
	/// Toggles 0 to 1 and back to 0. Any value above 1 also wraps to 0.
	/// </summary>
	public static void AdvancePromoOrSocial()
	{
		int val = GetPromoOrSocial();
		val++;
		if(val > 1)
		{
			val = 0;
		}
		SetPromoOrSocial (val);
	}
	
	public static void SetPromoOrSocial(int val)
	{
		PromoOrSocial = val;
		NeedtoSave |= SAVESETTINGS;
	}
	
	
	
	public static void setShowHintPopup()
	{
		ShowHintPopup = 1;
	}
	
	public static void setShowGoldenGridPopup()
	{
		ShowGoldenGridPopup = 1;
	}
	
	
	
	public static void Settouchedhintorgoldengrid()
	{
		touchedhintorgoldengrid = 1;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void Settouchedpausebutton()
	{
		touchedpausebutton = 1;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void Settouchedprogressbutton()
	{
		touchedprogressbutton = 1;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void Settouchedtimebutton()
	{
		touchedtimebutton = 1;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void Setgivenfreecoinsflag()
	{
		givenfreecoinsflag = 1;
		NeedtoSave |= SAVESETTINGS;
	}
	
	
	/// <summary>
	/// Styles 0 to 4 move the tick in steps of 115, from -230 to 230. Other values are stored and
	/// saved but leave the tick where it was. Grid colours are rebuilt after every call.
	/// </summary>
	public static void Setvisualstyle(int style)
	{
		visualstyle = style;
		if(style == 0)
		{
			Popup.comp.styleTick.localPositionX = -230.0f;
		}
		if(style == 1)
		{
			Popup.comp.styleTick.localPositionX = -115.0f;
		}
		if(style == 2)
		{
			Popup.comp.styleTick.localPositionX = 0.0f;
		}
		if(style == 3)
		{
			Popup.comp.styleTick.localPositionX = 115.0f;
		}
		if(style == 4)
		{
			Popup.comp.styleTick.localPositionX = 230.0f;
		}
		NeedtoSave |= SAVESETTINGS;
		
		Grid.SetupColourSwatches();
		Grid.comp.AdjustVisualStyle();
	}
	
	public static void Sethintson(int onoff)
	{
		hintson = onoff;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void Setlikedonfacebook(int onoff)
	{
		likedonfacebook = onoff;
		NeedtoSave |= SAVESETTINGS;
	}

	public static void Setfollowedontwitter(int onoff)
	{
		followedontwitter = onoff;
		NeedtoSave |= SAVESETTINGS;
	}
	
	/// <summary>
	/// lastPurchasedIAPTier takes the amount just added, not the running total. The coins version
	/// below does the same.
	/// </summary>
	public static void AddtolifetimeIAPvalue(int num)
	{
		lifetimeIAPvalue += num;
		NeedtoSave |= SAVESETTINGS;
		lastPurchasedIAPTier = num;
		
	}
	
	public static void AddtolifetimeCoinsIAPvalue(int num)
	{
		lifetimeCoinsIAPvalue += num;
		NeedtoSave |= SAVESETTINGS;
		lastPurchasedIAPTier = num;
		
	}

	
	public static void SetSpecialOffer1LastDateOffered()
	{
		System.DateTime time = System.DateTime.Now;
		// The date is packed as YYYYMMDD: month 3, day 7 of year Y gives Y * 10000 + 307. The
		// other offer, purchase and sale dates use this same form.
		int t = 10000 * time.Year + 100 * time.Month + time.Day;
		SpecialOffer1LastDateOffered = t;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void SetSpecialOffer2LastDateOffered()
	{
		System.DateTime time = System.DateTime.Now;
		int t = 10000 * time.Year + 100 * time.Month + time.Day;
		SpecialOffer2LastDateOffered = t;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void SetSpecialOffer3LastDateOffered()
	{
		System.DateTime time = System.DateTime.Now;
		int t = 10000 * time.Year + 100 * time.Month + time.Day;
		SpecialOffer3LastDateOffered = t;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void SetSpecialOffer4LastDateOffered()
	{
		System.DateTime time = System.DateTime.Now;
		int t = 10000 * time.Year + 100 * time.Month + time.Day;
		SpecialOffer4LastDateOffered = t;
		NeedtoSave |= SAVESETTINGS;
	}
	
	/// <summary>
	/// The expiry is num seconds after now on the GetTimeStamp scale, e.g. a timestamp of 176400
	/// plus 3600 gives 180000.
	/// </summary>
	public static void SetSpecialOfferTimeStamp(int num)
	{
		SpecialOfferTimeStamp = GetTimeStamp() + num;
		NeedtoSave |= SAVESETTINGS;
	}
	
	/// <summary>
	/// Turns off both offers; the extra percentages keep their values.
	/// </summary>
	public static void SwitchOffSpecialOffer()
	{
		CoinsOnSpecialOffer = 0;
		TokensOnSpecialOffer = 0;
		NeedtoSave |= SAVESETTINGS;
	}

	/// <summary>
	/// Adds to TotalCoinsSpent first. SetCoins then lowers the balance, which also drops the shown
	/// balance.
	/// </summary>
	public static void SpendCoins(int num)
	{
		TotalCoinsSpent += num;
		SetCoins(Coins - num);
	}
	
	/// <summary>
	/// Only a decrease updates the shown balance here. For an increase, the shown value stays
	/// wherever IncreaseCoins left it. Every call refreshes the on-screen coin text.
	/// </summary>
	public static void SetCoins(int num)
	{
		if(num < Coins)
		{
			SetCoinsShowing(num);
		}
		Coins = num;
		NeedtoSave |= SAVESETTINGS;
		Info.comp.UpDateVCText();
	}

	public static void SetCoinsShowing(int num)
	{
		coinsshowing = num;
	}
	
	public static void SetNumTimesShownDoublerAdvert(int num)
	{
		NumTimesShownDoublerAdvert = num;
		NeedtoSave |= SAVESETTINGS;
	}
	
	/// <summary>
	/// Records the award for getLastTokenReward and adds it to RewardedTokens before the balance
	/// changes.
	/// </summary>
	public static void GiveTokens(int num)
	{
		LastTokenReward = num;
		RewardedTokens += num;
		SetTokens(Tokens + num);
	} 
	
	public static void SetTokens(int num)
	{
		Tokens = num;
		// Below the regeneration cap the countdown restarts from now and TokenTime is flagged for
		// saving. At or above the cap the timer is left alone.
		if(num < MaxRegenTokens)
		{
			CalcNewTokenTime();
			SetMainTimeSave();
		}
		NeedtoSave |= SAVESETTINGS;
		Info.comp.UpDateTokenText();
		// Reaching zero tokens cancels every pending local notification, then schedules a token
		// reminder and the standard set.
		if(Tokens == 0)
		{
			LocalNotifications.instance.CancelAll();
			int hours = 1;
			System.DateTime time = System.DateTime.Now;
			int hour = time.Hour;
			// Between 20:00 and 06:59 the reminder moves to the 9 o'clock hour. At 22 o'clock
			// total is 32 - 22 = 10, so hours is 11. At 3 o'clock the hour becomes 27, total 5,
			// hours 6. Minutes are ignored. At other times it fires after 1 hour.
			if(hour >= 20 || hour < 7)
			{
				if(hour < 7) hour += 24;
				int total = 32 - hour;
				
				hours += total;
			}
			LocalNotifications.instance.CreateNew(hours * 60 * 60, Dravevia.TextHandler.GetString("localnotificationnagtokensMess"));

			SetupStandardLocalNotifications();
		}
	} 
	
	public static void SetNumFreeTokensLeftForWatchingAdverts(int num)
	{
		NumFreeTokensLeftForWatchingAds = num;
		NeedtoSave |= SAVESETTINGS;
	} 
	
	public static void SetAdvertsWatchedCount(int num)
	{
		AdvertsWatchedCount = num;
		NeedtoSave |= SAVESETTINGS;
	} 
	
	
	public static void SetAdvertsFreeCoinsWatchedCount(int num)
	{
		AdvertsFreeCoinsWatchedCount = num;
		NeedtoSave |= SAVESETTINGS;
	} 
	
	public static void SetNumFreeCoinsLeftForWatchingAdverts(int num)
	{
		NumFreeCoinsLeftForWatchingAds = num;
		NeedtoSave |= SAVESETTINGS;
	} 
	
	public static void SetVideoAdvertStartPoint(int num)
	{
		VideoAdvertStartPoint = num;
		NeedtoSave |= SAVESETTINGS;
	} 
	
	public static void SetNumNumFacebookPosts(int num)
	{
		NumFacebookPosts = num;
		NeedtoSave |= SAVESETTINGS;
	} 
	
	public static void SetNumTwitterTweets(int num)
	{
		NumTwitterTweets = num;
		NeedtoSave |= SAVESETTINGS;
	} 
	
	public static void SetLastTapjoyAmount(int num)
	{
		LastTapjoyAmount = num;
		NeedtoSave |= SAVESETTINGS;
	} 
	
	public static void SetAskedAboutNotifications()
	{
		AskedAboutNotifications = 1;
		NeedtoSave |= SAVESETTINGS;
	}  
		
	public static void SetCoinDoubler()
	{
		CoinDoubler = 1;
		NeedtoSave |= SAVESETTINGS;
	}  
	
	public static void SetNoAdverts()
	{
		NoAdverts = 1;
		NeedtoSave |= SAVESETTINGS;
	}  
	
	public static void SetLastDailyDiamondPlayDate(int num)
	{
		NeedtoSave |= SAVESETTINGS;
		LastDailyDiamondPlayDate = num;
	}
	
	public static void zeroDailyDiamondProgress()
	{
		// Clears the daily diamond cells and flags a single-puzzle save. That save writes the DD
		// keys only if DoingDailyDiamond is set when SaveProgress runs.
		for(int i = 0; i < 121; ++i)
		{
			DDSolvedStatus[i] = 0;
		}
		NeedtoSave |= SAVE_JUSTONEPUZZLE;
	}
	
	public static void SetLastPlayDate(int num)
	{
		NeedtoSave |= SAVESETTINGS ;
		LastPlayDate = num;
	}
	
	public static void SetTodaysDayNum(int num)
	{
		NeedtoSave |= SAVESETTINGS;
		// Clamped into 0..5: 7 becomes 5 and -1 becomes 0.
		if(num > 5) num = 5;
		if(num < 0) num = 0;
		TodaysDayNum = num;
	}
	
	public static void SetMusicAndSfxVolume()
	{
		// Only flags the save; SaveProgress reads the volumes from Example.comp itself.
		NeedtoSave |= SAVESETTINGS;
	}

	public static void SetAchievementWon(int whichachievement)
	{
		// Marks the achievement only on the first win, so the save flag and LastAchievementWon
		// change only for a new one.
		if(AchievementsWon[whichachievement] == 0)
		{
			NeedtoSave |= SAVE_ACHIEVEMENTS;
			AchievementsWon[whichachievement] = 1;
			LastAchievementWon = whichachievement;
		}
	}
	
	public static void SetHasBeatenQuest(int qnum, int status)
	{
		// Any status can overwrite the entry until it holds 65535; after that, further calls are
		// ignored.
		if(HasPlayerBeatenQuests[qnum] != SAVEEVERYTHING)
		{
			NeedtoSave |= SAVE_QUESTS;
			HasPlayerBeatenQuests[qnum] = status;
			LastQuestBeaten = qnum;
		}
	}
	
	public static void SetPlayerOwnsTrophy(int tnum)
	{
		// Only the first award of a trophy sets the flag, flags the save and updates
		// LastTrophyFound.
		if(DoesPlayerOwnTrophies[tnum] == 0)
		{
			NeedtoSave |= SAVE_TROPHIES;
			DoesPlayerOwnTrophies[tnum] = 1;
			LastTrophyFound = tnum;
		}
	}
	
	public static bool allStandardWordsFound()
	{
		// True when the stored word total equals the grand total from TextDataCreator. The stored
		// total is refreshed only outside daily diamond mode.
		if(NumberOfWordsFound == TextDataCreator.comp.getWholeNumberOfWords())
		{
			return(true);
		}
		return(false);
	}
	
	public static bool seeIfWholePuzzleFinished()
	{
		if(!allStandardWordsFound())
		{
			return(false);
		}

		return(true);
	}

	protected virtual void Start () 
	{
	}
	
	protected virtual void OnDestroy()
	{
	}
	
//timestamp used for special offers
	public static int GetTimeStamp()
	{
		// Seconds counted from the start of the year using DayOfYear, which begins at 1: day 2 at
		// 01:00:00 gives 2 * 86400 + 3600 = 176400.
		System.DateTime time = System.DateTime.Now;
		int t = time.DayOfYear * 24 * 60 * 60 + time.TimeOfDay.Hours * 60 * 60 + time.TimeOfDay.Minutes * 60 + time.TimeOfDay.Seconds;
		return(t);
	}
	
	public static bool GetNoMoreRateThisApp()
	{
		// Only the newer flag is checked. The older flag matters just for the prompt delay that
		// LoadProgress sets.
		if(NoMoreRateThisAppv1point2 == 1)
		{
			return(true);
		}
		return(false);
	}
	
	public static void SetNoMoreRateThisApp()
	{
		NoMoreRateThisApp = 1;	
		NoMoreRateThisAppv1point2 = 1;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void IncreaseNumberOfWordsFound()
	{
		
		// Outside daily diamond mode, the current section's count is refreshed. The total is then
		// rebuilt by rescanning all 361 sections rather than by adding up the cached array.
		if(!FrontEnd.comp.DoingDailyDiamond)
		{
			numwordsfoundperpuzzle[Grid.comp.validGrids[0]] = CalculateNumWordsFoundFromPnum(Grid.comp.validGrids[0]);
		
			NumberOfWordsFound = sumofnumwordsfoundperpuzzle();
			NeedtoSave |= SAVESETTINGS;
		}
		
		// The reward is the configured per-word amount. Each unit spawns one coin effect at the
		// touch point, and IncreaseCoins then adds the reward, doubled if the doubler is owned.
		int reward = getRewardForFindingWord();
		
		Sfx.instance.Play ("whoosh");
		
		for(int i = 0; i < reward; ++i)
		{
			Tutorials.comp.GenerateACoin(Grid.comp.currenttouchpos.x, Grid.comp.currenttouchpos.y,0);
		}
		
		IncreaseCoins(reward);

		Info.comp.UpDateProgressText();
	
		// Dividing grid coordinates by 11 gives the section column and row.
		UpdateStatusOfThisPuzzle((int)Grid.comp.gridX/11, (int)Grid.comp.gridY/11);
		// The whole-puzzle popup is queued only outside daily diamond mode, once every standard
		// word is found.
		if(!FrontEnd.comp.DoingDailyDiamond && seeIfWholePuzzleFinished())
		{
			Popup.comp.QueueAPopup(Popup.popupid.EVERYTHING_FOUND, false);
		}
	}
	
	public static void LogCoinsPurchase(int num)
	{
		System.DateTime time = System.DateTime.Now;
		// Packs today as YYYYMMDD before adding to the purchase total. LogTokensPurchase below
		// does the same for tokens.
		int t = 10000 * time.Year + 100 * time.Month + time.Day;
		
		TotalCoinsPurchased += num;
		DateOfLastCoinsPurchase = t;
		NeedtoSave |= SAVESETTINGS;
	}

	public static void LogTokensPurchase(int num)
	{
		System.DateTime time = System.DateTime.Now;
		int t = 10000 * time.Year + 100 * time.Month + time.Day;
		
		TotalTokensPurchased += num;
		DateOfLastTokensPurchase = t;
		NeedtoSave |= SAVESETTINGS;
	}
	
	public static void IncreaseCoins(int amountToAdd)
	{
		int coinsBefore = GetCoins();
		// The shown balance is held at the old value while Coins moves to the new one.
		coinsshowing = coinsBefore;
		if(CoinDoubler == 1)
		{
			// With the doubler owned, 5 becomes 10. The doubled amount is what TotalCoinsWon and
			// lastCoinsReward record.
			amountToAdd = amountToAdd * 2;
		}
		lastCoinsReward = amountToAdd;
		lastCoinsRewardshowtime = 5.0f;
		
		TotalCoinsWon += amountToAdd;
		SetCoins(coinsBefore + amountToAdd);
		
		// Only this version reports the quest event; IncreaseCoins2 otherwise does the same work.
		Quests.comp.EventHappened(Quests.questType.EARNXCOINS);
	}
	
	public static void IncreaseCoins2(int amountToAdd)
	{
		int coinsBefore = GetCoins();
		coinsshowing = coinsBefore;
		if(CoinDoubler == 1)
		{
			amountToAdd = amountToAdd * 2;
		}
		lastCoinsReward = amountToAdd;
		lastCoinsRewardshowtime = 5.0f;
		
		TotalCoinsWon += amountToAdd;
		SetCoins(coinsBefore + amountToAdd);
	}

	public static int getlastCoinsReward()
	{
		return lastCoinsReward;
	}
	
	public static float getlastCoinsRewardshowtime()
	{
		return lastCoinsRewardshowtime;
	}

	public static void setlastCoinsRewardshowtime(float time)
	{
		lastCoinsRewardshowtime = time;
	}
	
	
	public static int GetStatusOfThisPuzzle(int pnum)
	{
		// In daily diamond mode the argument is ignored. -1 and -2 read as status 0, and any other
		// value must be a valid section index.
		if(FrontEnd.comp.DoingDailyDiamond)
		{
			return DailyDiamondPuzzleStatus;
		}
		
		if(pnum == -1)
		{
			return 0;
		}
		if(pnum == -2)
		{
			return 0;
		}
		return MiniPuzzleStatus[pnum];
	}

	public static void UpdateStatusOfThisPuzzle(int gx, int gy)
	{
		// Coordinates outside 0..18 are ignored.
		if(gx < 0) return;
		if(gx > 18) return;
		if(gy < 0) return;
		if(gy > 18) return;
		// Nothing is recounted while TTStatus is nonzero.
		if(Example.comp.TTStatus != 0) return;
		
		int pnum = gy * 19 + gx;
		int numsolved = 0;
		int numinitialsolved = 0;
		for(int sy = 0; sy < 11; ++sy)
		{
			for(int sx =0; sx < 11; ++sx)
			{
				// Cell (sx, sy) of section (gx, gy). For section 161 (gx 9, gy 8), cell 0,0 is 8 *
				// 2299 + 9 * 11 = 18491, and each sy step adds 209.
				int toplace = gy * 11 * 11 * 19 + gx * 11 + sy * 11 * 19 + sx;
				if(GetSolvedGridStatus(toplace) != 0)
				{
					numsolved++;
				}
				
				if(TextDataCreator.comp.getLetter(toplace) == '*')
				{
					numinitialsolved++;
				}
			}
		}
		
		// A section is complete when all 121 cells are solved, and started once more cells are
		// solved than its '*' cells. With 30 '*' cells, 30 solved gives 0, 31 gives 1 and 121
		// gives 2.
		if(FrontEnd.comp.DoingDailyDiamond)
		{
			if(numsolved == 121)
			{
				DailyDiamondPuzzleStatus = 2;
			}
			else if(numsolved > numinitialsolved)
			{
				DailyDiamondPuzzleStatus = 1;
			}
			else
			{
				DailyDiamondPuzzleStatus = 0;
			}
			
		}
		else
		{
			if(numsolved == 121)
			{
				MiniPuzzleStatus[pnum] = 2;
				// This is set whenever a full section is seen, including during the rebuild on
				// load.
				LastThemedPuzzleCompleted = pnum;
			}
			else if(numsolved > numinitialsolved)
			{
				MiniPuzzleStatus[pnum] = 1;
			}
			else
			{
				MiniPuzzleStatus[pnum] = 0;
			}
		}
	}
	
	static void SetupMiniPuzzleStatus()
	{
		// Covers all 361 sections. Which status field is filled depends on DoingDailyDiamond at
		// the time of the call.
		for(int pnum_y = 0; pnum_y < 19; ++pnum_y)
		{
			for(int pnum_x = 0; pnum_x < 19; ++pnum_x)
			{
				UpdateStatusOfThisPuzzle(pnum_x, pnum_y);
			}
		}
	}
		

	
	public static void IncMainTime()
	{
		PuzzleTime++;
	}
	
	public static void DecTokenTime()
	{
		bool done = false;
		bool tokensGiven = false;
		
		int HowLongTillI = 0;
		int HowLongForNext = 0;
		
		// Loops so that one call can grant several tokens when more than one wait has passed. Each
		// grant moves TokenTime on by the wait for the next count.
		while(!done)
		{
			done = true;
			// Waits depend on the current count: n tokens use TimeToNewToken(n+1) for this token
			// and the following entry for the next. Nine or more use 1800 seconds for both.
			switch(Tokens)
			{
			case 0:
				HowLongTillI = TimeToNewToken1;
				HowLongForNext = TimeToNewToken2;
				break;
			case 1:
				HowLongTillI = TimeToNewToken2;
				HowLongForNext = TimeToNewToken3;
				break;
			case 2:
				HowLongTillI = TimeToNewToken3;
				HowLongForNext = TimeToNewToken4;
				break;
			case 3:
				HowLongTillI = TimeToNewToken4;
				HowLongForNext = TimeToNewToken5;
				break;
			case 4:
				HowLongTillI = TimeToNewToken5;
				HowLongForNext = TimeToNewToken6;
				break;
			case 5:
				HowLongTillI = TimeToNewToken6;
				HowLongForNext = TimeToNewToken7;
				break;
			case 6:
				HowLongTillI = TimeToNewToken7;
				HowLongForNext = TimeToNewToken8;
				break;
			case 7:
				HowLongTillI = TimeToNewToken8;
				HowLongForNext = TimeToNewToken9;
				break;
			case 8:
				HowLongTillI = TimeToNewToken9;
				HowLongForNext = TimeToNewToken10;
				break;
			default:
				HowLongTillI = 1800;
				HowLongForNext = 1800;
				break;
			} 
			if(Tokens < MaxRegenTokens)
			{
// this is to give you a token when you log on.
				System.DateTime t = System.DateTime.Now;
				// timenow is seconds since local midnight, the same scale as TokenTime.
				int timenow = t.Second;
				timenow += t.Minute * 60;
				timenow += t.Hour * 60 * 60;
				// A token is due when the target has passed, or when it lies more than one full
				// wait ahead. Example: TokenTime 36000, wait 1800. At 36500 a token is added and
				// TokenTime grows by the next wait. At 30000 the gap of 6000 exceeds 1800, so a
				// token is added as well.
				if((timenow >= TokenTime)||((TokenTime - timenow) > HowLongTillI))
				{
					Tokens++;
					TokenTime += HowLongForNext;
					tokensGiven = true;
					done = false;
				}
			}
		}
		// Only a grant flags the save and refreshes the token text.
		if(tokensGiven)
		{
			SetMainTimeSave();
			NeedtoSave |= SAVESETTINGS;
			Info.comp.UpDateTokenText();
	    }
	}
	
	

	public static void CalcNewTokenTime()
	{
		int HowLongTillI = TimeToNewToken1;
		
		
		
		// Only counts 1 to 4 choose a later wait; 0 and 5 or more keep TimeToNewToken1.
		if(Tokens == 1)
		{
			HowLongTillI = TimeToNewToken2;
		}
		if(Tokens == 2)
		{
			HowLongTillI = TimeToNewToken3;
		}
		if(Tokens == 3)
		{
			HowLongTillI = TimeToNewToken4;
		}
		if(Tokens == 4)
		{
			HowLongTillI = TimeToNewToken5;
		}
		
		// The target is seconds since midnight plus the wait: 23:50:00 with 1800 gives 87600, past
		// 86400.
		System.DateTime time = System.DateTime.Now;
		int timenow = time.Second;
		timenow += time.Minute * 60;
		timenow += time.Hour * 60 * 60;
		timenow += HowLongTillI;
		TokenTime = timenow;	
	}
	
	public static void SetMainTimeSave()
	{
		NeedtoSave |= SAVE_MAINTIME;
	}
	
	public static string GetLastWordFoundString()
	{
		return LastWordFound;
	}
	
	public static bool GetLastWordFoundIsHoriz()
	{
		return LastWordFoundIsHoriz;
	}
	
	public static int GetLastTrophyFound()
	{
		return LastTrophyFound;
	}
	public static int GetLastThemedPuzzleCompleted()
	{
		return LastThemedPuzzleCompleted;
	}
	    
	public static bool IsThisPuzzleLocked(int pnum)
	{
		// Indices of 361 and above read as locked without touching the array.
		if(pnum >= MAXMINIPUZZLES)
		{
			return true;
		}
		if(MiniPuzzlesLocked[pnum]==1)
		{
			return true;
		}
		return false;
	}

	public static int HowManyPuzzlesUnlocked()
	{
		int unlocked = 0;
		for(int i = 0; i < MAXMINIPUZZLES; ++i)
		{
			// Any value other than 1 counts as unlocked.
			if(MiniPuzzlesLocked[i] != 1)
			{
				unlocked++;
			}
		}
		return unlocked;
	}
	
	public static void OpenMiniPuzzle(int pnum)
	{
		// Opens the section, refreshes the map icons, flags the locked-array save, records
		// LastSectionUnlocked and raises the section-unlocked event.
		MiniPuzzlesLocked[pnum] = 0;
		Grid.comp.SetMapModeIconTextures();
		NeedtoSave |= SAVE_LOCKED ;
		LastSectionUnlocked = pnum;
		Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PUZZLE_SECTION_UNLOCKED);
	}
	
	public static int GetInitialPuzzleLocked(int pnum)
	{
		if(pnum == (firstpuzzleY * 19 + firstpuzzleX))
		{
			return(0);
		}
		return(1);
	}
	
	public static int getNumberOfAchievements()
	{
		int num = 0;
		int pos = 0;
		// Only slots 0 to 9 of the 20 are counted, each when it equals 1.
		for(int i = 0; i < 10; ++i)
		{
			if(AchievementsWon[pos] == 1) 
			{
				num++;
			}
			pos++;
		}
		return(num);
	}
	
	
	public static bool HasPlayerBeatenFirstPuzzle()
	{
		// True only when the starting section has status 2.
		if(GetStatusOfThisPuzzle((firstpuzzleY * 19 + firstpuzzleX)) == 2)
		{
			return(true);
		}
		return(false);
	}
	
	public static bool AreFirstNewPuzzlesOpen()
	{
		// Tests section 162, the one to the right of the starting section in the same row.
		if(IsThisPuzzleLocked((firstpuzzleY * 19 + firstpuzzleX + 1)))
		{
			return(false);
		}
		return(true);
	}

	private static void SetupSaleIfRequired()
	{
		
		CoinsOnSale = false;
		TokensOnSale = false;
	
		// An active special offer wins. Both sale flags stay false, and the offer's extra
		// percentages are not overwritten.
		if(CoinsOnSpecialOffer == 1)
		{
			return;
		}
		
		if(TokensOnSpecialOffer == 1)
		{
			return;
		}
		
		// A sale needs SaleOn set to 1 and a positive extra amount. Coins and tokens are decided
		// separately.
		if(Dravevia.ConfigHandler.GetInt("SaleOn") == 1 && Dravevia.ConfigHandler.GetInt("CoinsExtra")>0)
		{
			CoinsOnSale = true;
		}
		if(Dravevia.ConfigHandler.GetInt("SaleOn") == 1 && Dravevia.ConfigHandler.GetInt("TokensExtra")>0)
		{
			TokensOnSale = true;
		}

		System.DateTime time = System.DateTime.Now;
		int t = 10000 * time.Year + 100 * time.Month + time.Day;
		int startdate = Dravevia.ConfigHandler.GetInt("SaleStartDate");
		int enddate = Dravevia.ConfigHandler.GetInt("SaleEndDate");
		SaleEndDate = enddate;

		// Dates compare as YYYYMMDD integers, inclusive at both ends, so a sale from Y*10000+301
		// to Y*10000+307 still runs on day 7.
		if(t < startdate || t > enddate)
		{
			CoinsOnSale = TokensOnSale = false;	
		}

		// The extra percentages are taken from config even when no sale is active.
		CoinsExtraPercentage = Dravevia.ConfigHandler.GetInt("CoinsExtra");
		TokensExtraPercentage = Dravevia.ConfigHandler.GetInt("TokensExtra");
		
	}
	
	public static bool OnlyLockedSectionsAvailable()
	{
		int numunlocked = 0;
		int initiallyopenpuzzles = Dravevia.ConfigHandler.GetInt("InitialOpenedPuzzles");
		// The limit starts at 3, adds 2 when at least 4 sections start open, and adds 4 more at 8
		// or above: 5 gives 5, 8 gives 9.
		int limit = 3;
		if(initiallyopenpuzzles >=  4) limit += 2;
		if(initiallyopenpuzzles >=  8) limit += 4;
		

		for(int i = 0; i < MAXMINIPUZZLES; ++i)
		{
	
			// Any open section that is not complete means there is still something to play, so the
			// result is false at once.
			if(MiniPuzzlesLocked[i] != 1 && MiniPuzzleStatus[i] != 2)
			{
				return(false);
		    }
			if(MiniPuzzlesLocked[i] == 0)
			{
				numunlocked++;
			}
			// Also false once more than limit open sections are counted. The result is true only
			// when every open section is complete and there are at most limit of them.
			if(numunlocked > limit)
			{
				return(false);
			}
		}
		return(true);
	}
	
	public static void SetupStandardLocalNotifications()
	{
		// Schedules reminders 1, 2 and 7 days ahead. A reminder is added one hour before a running
		// sale or special offer ends, but only if that moment is still ahead.
		LocalNotifications.instance.CreateNew(24 * 60 * 60, Dravevia.TextHandler.GetString("localnotificationnagMess"));   
		
		LocalNotifications.instance.CreateNew(2 * 24* 60 * 60, Dravevia.TextHandler.GetString("localnotificationnaglongtimeMess"));   
		LocalNotifications.instance.CreateNew(7 * 24* 60 * 60, Dravevia.TextHandler.GetString("localnotificationnaglongtimeMess"));   
		
		
		if(Exchange.comp.AreCoinsOnSale() || Exchange.comp.AreTokensOnSale() )
		{
			int nexttime = (SaleEndDate + 1) * 24 * 60 * 60;
			System.DateTime time = System.DateTime.Now;
			int now =  (10000 * time.Year + 100 * time.Month + time.Day) * 24 * 60 * 60 + time.TimeOfDay.Hours * 60 * 60 + time.TimeOfDay.Minutes * 60 + time.TimeOfDay.Seconds;
			nexttime =  nexttime - now;

			nexttime -= 1 * 60 * 60;
	
			if(nexttime > 0)
			{
				LocalNotifications.instance.CreateNew(nexttime, Dravevia.TextHandler.GetString("localnotificationrunoutMess"));
			}
		}
		if(Exchange.comp.AreCoinsOnSpecialOffer() || Exchange.comp.AreTokensOnSpecialOffer() )
		{
			// The offer end is stored on the GetTimeStamp scale, so the difference is the seconds
			// left. One hour is subtracted, and a result of zero or less schedules nothing.
			int timetorun = SpecialOfferTimeStamp - GetTimeStamp();

			timetorun -= 1 * 60 * 60;
	
			if(timetorun > 0)
			{
				LocalNotifications.instance.CreateNew(timetorun, Dravevia.TextHandler.GetString("localnotificationrunoutMess"));
			}
		}
	}
	
	
	public static void SetSolvedGridStatus(int place, char value)
	{
		// Maps a full-grid index to a position inside its 11 by 11 section. Example: place = 2 *
		// 2299 + 3 * 209 + 5 * 11 + 7 gives row = 3, column = 62, then 62 mod 11 = 7, so index 7 + 33 =
		// 40. Daily diamond writes go only to DDSolvedStatus.
		if(FrontEnd.comp.DoingDailyDiamond)
		{
			int sectionrow = place / 2299;
			int offsetinsectionrow = place - sectionrow * 2299;
			int row = offsetinsectionrow / 209;
			int column = offsetinsectionrow - row * 11 * 19;
			column = column - (column/11)*11;
			
			DDSolvedStatus[column + row * 11] = value;
			return;
		}
		// In TTStatus mode the value goes both to Example.tempSolvedStatus at the in-section index
		// and, below, to the main grid.
		if(Example.comp.TTStatus != 0)
		{
			int sectionrow = place / 2299;
			int offsetinsectionrow = place - sectionrow * 2299;
			int row = offsetinsectionrow / 209;
			int column = offsetinsectionrow - row * 11 * 19;
			column = column - (column/11)*11;
			Example.tempSolvedStatus[column + row * 11] = value;
		}
		SolvedGridStatus[place] = value;
	}
	
	public static char  GetSolvedGridStatus(int place)
	{
		// In either special mode, '*' cells always read as solved. Other cells read from the
		// 121-entry array at the same in-section index that SetSolvedGridStatus uses.
		if(FrontEnd.comp.DoingDailyDiamond)
		{
			char letter = TextDataCreator.comp.getLetter(place);
			if(letter == '*')
			{
				return ((char)1);
			}
			int sectionrow = place / 2299;
			int offsetinsectionrow = place - sectionrow * 2299;
			int row = offsetinsectionrow / 209;
			int column = offsetinsectionrow - row * 11 * 19;
			column = column - (column/11)*11;
			return ((char)DDSolvedStatus[column + row * 11]);	
		}
		
		if(Example.comp.TTStatus != 0)
		{
			char letter = TextDataCreator.comp.getLetter(place);
			if(letter == '*')
			{
				return ((char)1);
			}
			int sectionrow = place / 2299;
			int offsetinsectionrow = place - sectionrow * 2299;
			int row = offsetinsectionrow / 209;
			int column = offsetinsectionrow - row * 11 * 19;
			column = column - (column/11)*11;
			return ((char)Example.tempSolvedStatus[column + row * 11]);
		}
		return (SolvedGridStatus[place]);
	}

	public static void SaveAnIndividualPuzzle(int gx, int gy)
	{
		// Grid coordinates become a section index: gx 100, gy 95 gives 95 / 11 = 8 and 100 / 11 =
		// 9, so 8 * 19 + 9 = 161.
		whichgridtosave = gy/11 * 19 + gx/11;
		NeedtoSave |= SAVE_JUSTONEPUZZLE;
		
		
		if(FrontEnd.comp.DoingDailyDiamond)
		{
			// Status is read before and after the recount so that only the step into completion
			// triggers the rewards. In this mode GetStatusOfThisPuzzle returns the daily diamond
			// status whatever whichpuzzle holds.
			int whichpuzzle = Grid.comp.validGrids[0];
			
			int OldStatus = GetStatusOfThisPuzzle(whichpuzzle);
			
			UpdateStatusOfThisPuzzle((int)Grid.comp.gridX/11, (int)Grid.comp.gridY/11);
			
			int NewStatus = GetStatusOfThisPuzzle(whichpuzzle);
			
			// A newly completed daily diamond adds to the completed count and the current streak,
			// and raises the longest streak when it is beaten.
			if(NewStatus == 2 && OldStatus != 2)
			{
				DDscompleted++;
				DDcurrentstreak++;
				if(DDcurrentstreak > DDlongeststreak)
				{
					DDlongeststreak = DDcurrentstreak;
				}
				NeedtoSave |= SAVESETTINGS;
				Popup.comp.QueueAPopup(Popup.popupid.THEMED_SECTION_BEATEN, false);
			}

		}
		else if(Example.comp.TTStatus == 0)
		{
			// Outside both modes the same before-and-after check drives the popup, achievements
			// and quest event. With TTStatus nonzero, only the save flag is set.
			int whichpuzzle = Grid.comp.validGrids[0];
			
			int OldStatus = GetStatusOfThisPuzzle(whichpuzzle);
			
			UpdateStatusOfThisPuzzle((int)Grid.comp.gridX/11, (int)Grid.comp.gridY/11);
			
			int NewStatus = GetStatusOfThisPuzzle(whichpuzzle);
			
			if(NewStatus == 2 && OldStatus != 2)
			{
				Popup.comp.QueueAPopup(Popup.popupid.THEMED_SECTION_BEATEN, false);
				Achievements.comp.seeIfAchievement("");
				Quests.comp.EventHappened(Quests.questType.COMPLETETHEMEDSECTION);
			}
		}
	}
	
	public static void PrepareGridBitWise()
	{

		gridbitwise[0] = 0;  
		gridbitwise[1] = 0;
		gridbitwise[2] = 0;
		gridbitwise[3] = 0;

		// Cells are packed row by row: cell n = cy * 11 + cx goes to int n / 32, bit n % 32. Cell
		// (10, 2) is n = 32, so int 1 bit 0; the last cell, 120, is int 3 bit 24.
		int bit = 1;
		int numincurrentbinarray = 0;
		int whichbinaryarray = 0;
		
		if(FrontEnd.comp.DoingDailyDiamond)
		{
			for(int cy=0;cy<11;++cy)
			{
				for(int cx=0;cx<11;++cx)
				{
					int t = DDSolvedStatus[cx + cy * 11];
					if(t != 0)
					{
						gridbitwise[whichbinaryarray] = gridbitwise[whichbinaryarray] | bit;
					}
					numincurrentbinarray++;
					if(numincurrentbinarray == 32)
					{
						bit = 1;
						whichbinaryarray++;
						numincurrentbinarray = 0;
					}
					else
					{
						// Doubling 1 << 30 wraps to int.MinValue in unchecked arithmetic, so the
						// 32nd cell of each int uses the sign bit and stored ints can be negative.
						bit = bit * 2;
					}
				}
			}
			return;
		}
		
		
		// An out-of-range section leaves all four ints at zero.
		if(whichgridtosave < 0 || whichgridtosave > 360) return;
		
		int bigy = whichgridtosave / 19;
		int bigx = whichgridtosave - bigy * 19;
		
		// pos is the section's top-left cell in the full grid; each row inside the section steps
		// by 209.
		int pos = bigy * 11 * 11 * 19 + bigx * 11;
		
		for(int cy=0;cy<11;++cy)
		{
			for(int cx=0;cx<11;++cx)
			{
				int t = SolvedGridStatus[pos + cx + cy * 11 * 19];
				if(t != 0)
				{
					gridbitwise[whichbinaryarray] = gridbitwise[whichbinaryarray] | bit;
				}
				numincurrentbinarray++;
				if(numincurrentbinarray == 32)
				{
					bit = 1;
					whichbinaryarray++;
					numincurrentbinarray = 0;
				}
				else
				{
					bit = bit * 2;
				}
			}
		}
	}
	
	public static void DecodeGridBitWise()
	{
		
		// The exact reverse of PrepareGridBitWise, in the same cell order, writing 0 or 1 per
		// cell. In daily diamond mode it fills DDSolvedStatus instead of the main grid.
		int bit = 1;
		int numincurrentbinarray = 0;
		int whichbinaryarray = 0;
		
		if(FrontEnd.comp.DoingDailyDiamond)
		{
			for(int cy=0;cy<11;++cy)
			{
				for(int cx=0;cx<11;++cx)
				{
					int cellbit = gridbitwise[whichbinaryarray] & bit;
					if(cellbit == 0)
					{
						DDSolvedStatus[cx + cy * 11] = 0;
					}
					else
					{
						DDSolvedStatus[cx + cy * 11] = 1;
					}
					numincurrentbinarray++;
					if(numincurrentbinarray == 32)
					{
						bit = 1;
						whichbinaryarray++;
						numincurrentbinarray = 0;
					}
					else
					{
						bit = bit * 2;
					}
				}
			}
			return;
		}
		
		
		// Out-of-range sections leave the grid unchanged.
		if(whichgridtosave < 0 || whichgridtosave > 360) return;
		
		int bigy = whichgridtosave / 19;
		int bigx = whichgridtosave - bigy * 19;
		
		int pos = bigy * 11 * 11 * 19 + bigx * 11;
		for(int cy=0;cy<11;++cy)
		{
			for(int cx=0;cx<11;++cx)
			{
				int cellbit = gridbitwise[whichbinaryarray] & bit;
				if(cellbit == 0)
				{
					SolvedGridStatus[pos + cx + cy * 11 * 19] = (char)0;
				}
				else
				{
					SolvedGridStatus[pos + cx + cy * 11 * 19] = (char)1;
				}
				numincurrentbinarray++;
				if(numincurrentbinarray == 32)
				{
					bit = 1;
					whichbinaryarray++;
					numincurrentbinarray = 0;
				}
				else
				{
					bit = bit * 2;
				}
			}
		}
	}

	public static void SetStatsForAFoundWord(string wordstring, bool ishoriz)
	{
		LastWordFound = wordstring;
		LastWordFoundIsHoriz = ishoriz;
		// Once the first word is found, tutorial lesson slot 2 is marked done.
		if(PlayerProgress.GetNumberOfWordsFound() == 1 && Tutorials.lessonUserData[2] == 0)
		{
			Tutorials.lessonUserData[2] = 1;
		}
		
		// -1 means the word is not a trophy word.
		int trophynum = TextDataCreator.comp.IsWordATrophyWord(wordstring);
		if(trophynum != -1)
		{
			// Coins are added once through IncreaseCoins, which may double them. The coin effects
			// use the undoubled reward capped at 20, so a reward of 50 shows 20 coins.
			IncreaseCoins(getRewardForTrophyWord());

			int currentcoinreward =  getRewardForTrophyWord();
			SetPlayerOwnsTrophy(trophynum);
			
			Popup.comp.QueueAPopup(Popup.popupid.TROPHY_WORD_FOUND, false);
			
			Quests.comp.EventHappened(Quests.questType.FINDATROPHY);
			
			if(currentcoinreward > 20) currentcoinreward = 20;
			
			for(int i = 0; i < currentcoinreward; ++i)
			{
				Tutorials.comp.GenerateACoin(Grid.comp.currenttouchpos.x, Grid.comp.currenttouchpos.y, 0);
			}
			

		}
		
		// These stats count every found word, in daily diamond mode too. The tests for a leading A
		// and a trailing E are case-sensitive.
		if(wordstring.Length == 3)
		{
			HowMany3LetterWords++;
			NeedtoSave |= SAVESETTINGS;
		}
		
		if(wordstring.Length == 11)
		{
			HowMany11LetterWords++;
			NeedtoSave |= SAVESETTINGS;
		}
		
		if(wordstring.StartsWith("A"))
		{
			HowManyWordsStartA++;
			NeedtoSave |= SAVESETTINGS;
		}
		
		if(wordstring.EndsWith("E"))
		{
			HowManyWordsEndE++;
			NeedtoSave |= SAVESETTINGS;
		}
		
		Quests.comp.DealWithQuestsAfterWordFound();
		
		
	}
	
	public static int GetNumberOfWordsFoundStartingWithA()
	{
		return HowManyWordsStartA;
	}
	
	public static int GetNumberOf3LetterWordsFound()
	{
		return HowMany3LetterWords;
	}
	
	public static int GetNumberOf11LetterWordsFound()
	{
		return HowMany11LetterWords;
	}
	
	public static int GetNumberOfWordsFoundEndE()
	{
		return HowManyWordsEndE;
	}
	
	public static int sumofnumwordsfoundperpuzzle()
	{

		// TTStatus is forced to 0 during the scan so GetSolvedGridStatus reads the main grid, then
		// it is restored.
		int savedTTStatus = Example.comp.TTStatus;
		Example.comp.TTStatus = 0;
		int total = 0;
		for(int i = 0; i < MAXMINIPUZZLES; ++i)
		{
			total += CalculateNumWordsFoundFromPnum(i);
		}
		Example.comp.TTStatus = savedTTStatus;
		return(total);
	}
	
	public static void recalculatenumwordsfoundperpuzzle()
	{
		// Unlike sumofnumwordsfoundperpuzzle, this leaves TTStatus and DoingDailyDiamond alone, so
		// the counts follow whichever mode is active.
		for(int i = 0; i < MAXMINIPUZZLES; ++i)
		{
			numwordsfoundperpuzzle[i] = CalculateNumWordsFoundFromPnum(i);
		}
	}
	
	public static int CalculateNumWordsFoundFromPnum(int pnum)
	{
		int bigy = pnum / 19;
		int bigx = pnum - bigy * 19;
		int storeposinlettergrid = bigy * 11 * 11 * 19 + bigx * 11;
		
		char c;  
		char solvedstatus;
		int numdownwords = 0;
		int lengthofstring;
		
		int numacrosswords = 0;
		// The loop index serves as the row for the across scan and as the column for the down
		// scan, so 11 passes cover every row and column.
		for(int tempposy = 0; tempposy < 11; ++tempposy)
		{
			//first calculate horizontal
			int tempposx = 0;
			lengthofstring = 0;
			while(tempposx < 11)
			{
				int place = storeposinlettergrid + tempposx + tempposy * 11 * 19;
				c = TextDataCreator.comp.getLetter(place);
				solvedstatus = GetSolvedGridStatus(place);
				// A run grows only through solved letter cells.
				if(solvedstatus == 1 && c != '*')
				{
					lengthofstring++;
					tempposx++;
				}
				else
				{
					// A run counts as a word when a '*' ends it at length 2 or more; single
					// letters are not words.
					if(c == '*' && lengthofstring > 1)
					{
						numacrosswords++;
					}
					tempposx++;
					// A '*' restarts the run at 0. An unsolved letter sets it to -11, so that word
					// can never pass 1. Example: CAT*DOG with O unsolved: CAT ends at '*' with
					// length 3 and counts, while D, O, G give 1, -11, -10, so DOG does not.
					lengthofstring = (c == '*') ? 0 : -11;
				}
			}
			// A run that reaches the section edge counts under the same rule.
			if(lengthofstring > 1)
			{
				numacrosswords++;
			}
			
			tempposx = 0;
			lengthofstring = 0;
			while(tempposx < 11)
			{
				// place steps 209 per cell to walk down column tempposy.
				int place = storeposinlettergrid + tempposy + tempposx * 11 * 19;
				c = TextDataCreator.comp.getLetter(place);
				solvedstatus = GetSolvedGridStatus(place);
				if(solvedstatus == 1 && c != '*')
				{
					lengthofstring++;
					tempposx++;
				}
				else
				{
					if(c == '*' && lengthofstring > 1)
					{
						numdownwords++;
					}
					tempposx++;
					lengthofstring = (c == '*') ? 0 : -11;
				}
			}
			if(lengthofstring > 1)
			{
				numdownwords++;
			}
		}
		return(numacrosswords + numdownwords);
	}
	
	public static int CalculateNumWordsInPuzzleFromPnum(int pnum)
	{
		int bigy = pnum / 19;
		int bigx = pnum - bigy * 19;
		int storeposinlettergrid = bigy * 11 * 11 * 19 + bigx * 11;
		
		char c;  
		int numdownwords = 0;
		int lengthofstring;
		
		int numacrosswords = 0;
		for(int tempposy = 0; tempposy < 11; ++tempposy)
		{
			//first calculate horizontal
			int tempposx = 0;
			lengthofstring = 0;
			while(tempposx < 11)
			{
				int place = storeposinlettergrid + tempposx + tempposy * 11 * 19;
				c = TextDataCreator.comp.getLetter(place);
				// The same scan without solved status counts every letter run of 2 or more, giving
				// the section's total number of words.
				if(c != '*')
				{
					lengthofstring++;
					tempposx++;
				}
				else
				{
					if(c == '*' && lengthofstring > 1)
					{
						numacrosswords++;
					}
					tempposx++;
					lengthofstring = 0;
				}
			}
			if(lengthofstring > 1)
			{
				numacrosswords++;
			}
			
			tempposx = 0;
			lengthofstring = 0;
			while(tempposx < 11)
			{
				int place = storeposinlettergrid + tempposy + tempposx * 11 * 19;
				c = TextDataCreator.comp.getLetter(place);
				if(c != '*')
				{
					lengthofstring++;
					tempposx++;
				}
				else
				{
					if(c == '*' && lengthofstring > 1)
					{
						numdownwords++;
					}
					tempposx++;
					lengthofstring = 0;
				}
			}
			if(lengthofstring > 1)
			{
				numdownwords++;
			}
		}
		return(numacrosswords + numdownwords);
	}
}
