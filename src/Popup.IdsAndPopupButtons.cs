/*
 * Decides what the first and second buttons of the shared popup do, based on the current popupID.
 * A press can close the popup, spend coins or tokens, or open another popup. Opening a popup means
 * raising popupMenuArrayIndex, writing the new id into popupMenuArray and setting popupStatus to
 * GOTO_MENU. Closing means setting DISMISS_POPUP, or a few cases tear the popup down on the spot.
 * Both handlers store which button was hit in buttonPress and finish by playing a click sound.
 * Helper methods queue popups, disable gameplay buttons while a popup is up, check for a completed
 * trophy set and pay out advert rewards.
 */
using UnityEngine;
using P31;
using Dravevia;

public partial class Popup : MonoBehaviour
{
	/// <summary>
	/// NONE marks an empty slot in popupQueue, which is how QueueAPopup finds free space.
	/// </summary>
	public enum popupid {NONE,MAIN_GAME_PAUSE, TROPHY_WORD_FOUND, QUEST_BEATEN, THEMED_SECTION_BEATEN, USE_REMOVE_LETTERS, USE_SHOW_A_LETTER, NOT_ENOUGH_COINS, NOT_ENOUGH_TOKENS,
						 STORE_MENU, STORE_COINS, STORE_TOKENS, STORE_SPECIALS, SPECIALS_ADVERT,QUESTS_MENU,PROFILE_MENU, PROFILE_TROPHIES, PROFILE_ACHIEVEMENTS, PROFILE_STATS,
						 SETTINGS_MENU, SETTINGS_AUDIO, SETTINGS_CREDITS, SETTINGS_NOTICES, SECTION_LOCKED, 
						 ACHIEVEMENT_STARTWITHA, ACHIEVEMENT_ENDWITHE, ACHIEVEMENT_3LETTERS, ACHIEVEMENT_11LETTERS, ACHIEVEMENT_X_WORDS_FOUND, ACHIEVEMENT_X_SECTIONS_FOUND,
						 SHOW_TROPHY, SHOW_SECTION_REWARD, SHOW_QUEST_REWARD,
						 PUZZLE_REPLAY_SECTION, PUZZLE_REPLAY_SECTION_WON, BUY_TROPHY, GIVE_DAILY_REWARDS, DAILY_REWARDS,
						 PURCHASE_FAIL, PURCHASE_CANCELLED, PURCHASE_TOKENS_SUCCESS, PURCHASE_COINS_SUCCESS, PURCHASE_SPECIALS_SUCCESS, PURCHASE_RESTORE_SUCCESS,
						 PURCHASE_TOKENS_PROCESSING, PURCHASE_COINS_PROCESSING, PURCHASE_SPECIALS_PROCESSING, PURCHASE_RESTORE_FAIL, PURCHASE_RESTORE_PROCESSING,
						 PRE_STORE_COINS, PRE_STORE_TOKENS, PRE_STORE_SPECIALS,
						 SHOWING_ADVERT, FREE_TOKEN, SHOWING_CHARTBOOST, MORE_GAMES,
						 PROMOTE_THE_SALE, PROMOTE_SPECIALOFFER1, PROMOTE_SPECIALOFFER2, PROMOTE_SPECIALOFFER3, PROMOTE_SPECIALOFFER4,
						 EVERYTHING_FOUND, USED_UP_FLURRY_ADS,FLURRY_ADS_NOT_AVAILABLE,FLURRY_ADS_ERROR, 
						 USED_UP_FREECOIN_ADS,
						 MAIN_MENU_RETURN};
	/// <summary>
	/// The button handlers set DISMISS_POPUP to close the popup and GOTO_MENU to show the id at
	/// popupMenuArray[popupMenuArrayIndex]. Cases that close the popup directly set START.
	/// </summary>
	public enum popupstatus {PRESTART, START,WAITING_FOR_INPUT,DISMISS_POPUP,GOTO_MENU,DONE};
	public struct achievement {public NuiMultiPicture trophyPic; public NuiText textTitle; public NuiText textTask;}
	public struct volumeControls {public NuiSlider slider; public NuiPicture backBar; public NuiPicture slideBar; public NuiText title;}
	/// <summary>
	/// Each set shows three trophies, which matches the groups of three that
	/// seeIfSetSpecialBackgroundFlag builds by dividing a trophy number by 3.
	/// </summary>
	public struct TrophySet {public NuiButton button; public NuiText trophysetTitle;
							 public NuiMultiPicture trophy1;public NuiMultiPicture trophy2;public NuiMultiPicture trophy3;
							 public NuiPicture Trophy1Background; public NuiPicture Trophy2Background;public NuiPicture Trophy3Background;}

	/// <summary>
	/// Handles the first button. Most cases push a new id onto popupMenuArray, so the array works
	/// as a stack of open popups. The second handler's BUY_TROPHY case is the one that pops it.
	/// </summary>
	public void processPopupButtonPress0()
	{
		// A value of 1 plays "select" at the end, 2 plays "xbutton" for presses that close the
		// popup, and any other value plays nothing.
		int playsound = 1;
		buttonPress=0;
		switch(popupID)
		{
		case popupid.USE_REMOVE_LETTERS:
		case popupid.USE_SHOW_A_LETTER:
			// The direct-close cases below show restartTimerFlag being copied into
			// Example.comp.updateTimeFlag when the popup goes away.
			restartTimerFlag = true;
  			popupStatus = popupstatus.DISMISS_POPUP;	
			playsound = 2;
			break;

		case popupid.PROMOTE_THE_SALE:
		 	// The index is raised before the write, so the new id sits above the popup now
		 	// showing.
		 	popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex]=popupid.STORE_MENU;
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SALE_POPUP_CLICKED);
    		popupStatus = popupstatus.GOTO_MENU;
			break;
			
		case popupid.PROMOTE_SPECIALOFFER1:
		 	popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex]=popupid.STORE_MENU;
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SPECIALOFFER1_POPUP_CLICKED);
    		popupStatus = popupstatus.GOTO_MENU;
			break;
			
		case popupid.PROMOTE_SPECIALOFFER2:
		 	popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex]=popupid.STORE_MENU;
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SPECIALOFFER2_POPUP_CLICKED);
    		popupStatus = popupstatus.GOTO_MENU;
			break;
			
		case popupid.PROMOTE_SPECIALOFFER3:
		 	popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex]=popupid.STORE_MENU;
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SPECIALOFFER3_POPUP_CLICKED);
    		popupStatus = popupstatus.GOTO_MENU;
			break;

		case popupid.PROMOTE_SPECIALOFFER4:
		 	popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex]=popupid.STORE_MENU;
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SPECIALOFFER4_POPUP_CLICKED);
    		popupStatus = popupstatus.GOTO_MENU;
			break;

		case popupid.PUZZLE_REPLAY_SECTION:
			// The replay starts only if the tokens cover the cost. With 5 tokens and a cost of 3
			// it starts and leaves 2. With 2 tokens NOT_ENOUGH_TOKENS is pushed instead and
			// nothing is spent. Tokens are taken only after the grid words, valid grids, letters
			// and titles have been set up.
			if(PlayerProgress.GetTokens()>=PlayerProgress.getcostpertimedchallenge())
			{		
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_REPLAY_PUZZLE_START);
				restartTimerFlag=false;
		  		popupStatus = popupstatus.DISMISS_POPUP;
				Example.comp.TTStatus=1;	
				Grid.comp.setWordsForTT();
				Grid.comp.updateValidGrids();
				Grid.comp.getGridLetters();
				Titles.comp.updateGridTitles();
				PlayerProgress.SetTokens(PlayerProgress.GetTokens()-PlayerProgress.getcostpertimedchallenge());
			}
			else
			{
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex]=popupid.NOT_ENOUGH_TOKENS;
		  		popupStatus = popupstatus.GOTO_MENU;	
			}
			break;

		case popupid.PUZZLE_REPLAY_SECTION_WON:
			// The START set further down replaces this DISMISS_POPUP. So the popup is closed right
			// here: buttons restored, container and fade background hidden, and doingPopup
			// cleared.
			restartTimerFlag=false;
	  		popupStatus = popupstatus.DISMISS_POPUP;
			restoreDisabledButtons();
			popupContainer.hiddenRecursive=true;
			FrontEnd.comp.fadebackground.hidden=true;
			doingPopup=false;
			popupStatus = popupstatus.START;
			
			// The timer flag handed over is false here, and it is cleared again after the copy.
			Example.comp.updateTimeFlag=restartTimerFlag; restartTimerFlag=false;
			Grid.comp.SetMapMode();
			break;

		case popupid.EVERYTHING_FOUND:
			restartTimerFlag=false;
	  		popupStatus = popupstatus.DISMISS_POPUP;
			break;
		
		case popupid.MAIN_GAME_PAUSE:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex]=popupid.STORE_MENU;
				popupStatus = popupstatus.GOTO_MENU;
			break;
		
		case popupid.STORE_MENU:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex]=popupid.STORE_COINS;
				popupStatus = popupstatus.GOTO_MENU;
			break;	
			
		case popupid.STORE_SPECIALS:
				purchasingSpecials(0);
				break;

		case popupid.PROFILE_MENU:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex]=popupid.QUESTS_MENU;
				popupStatus = popupstatus.GOTO_MENU;
			break;

		case popupid.SETTINGS_MENU:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex]=popupid.SETTINGS_CREDITS;
				popupStatus = popupstatus.GOTO_MENU;
			break;	
			
		case popupid.TROPHY_WORD_FOUND:
				// The set index is the trophy number divided by 3, so trophy 7 gives set 2.
				// PROFILE_TROPHIES is pushed first and SHOW_TROPHY on top, so the trophy list lies
				// under the trophy view.
				whichTrophySet=PlayerProgress.GetLastTrophyFound()/3;
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex]=popupid.PROFILE_TROPHIES;

				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex]=popupid.SHOW_TROPHY;
				seeIfSetSpecialBackgroundFlag();
				popupStatus = popupstatus.GOTO_MENU;
			break;
			
		case popupid.THEMED_SECTION_BEATEN:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex]=popupid.SHOW_SECTION_REWARD;
				popupStatus = popupstatus.GOTO_MENU;
			break;

		
		case popupid.QUEST_BEATEN:
				restartTimerFlag=true;
	    		popupStatus = popupstatus.DISMISS_POPUP;
				// When gBeatenGroup is set, the reward screen opens instead of a plain dismiss,
				// and the timer is not restarted because another popup follows.
				if(gBeatenGroup)
				{
					restartTimerFlag=false;
					popupMenuArrayIndex++;
					popupMenuArray[popupMenuArrayIndex]=popupid.SHOW_QUEST_REWARD;
					popupStatus = popupstatus.GOTO_MENU;
				}
			break;
			
		case popupid.ACHIEVEMENT_STARTWITHA:
		case popupid.ACHIEVEMENT_ENDWITHE:
		case popupid.ACHIEVEMENT_3LETTERS:
		case popupid.ACHIEVEMENT_11LETTERS:
		case popupid.ACHIEVEMENT_X_WORDS_FOUND:
		case popupid.ACHIEVEMENT_X_SECTIONS_FOUND:
			// The back button is turned off before the achievements page is pushed.
			disableBackButton=true;
			popupMenuArrayIndex++;
			popupMenuArray[popupMenuArrayIndex]=popupid.PROFILE_ACHIEVEMENTS;
			popupStatus = popupstatus.GOTO_MENU;
			break;


		case popupid.STORE_COINS:
				purchasingCoins(0);
				break;
				
		case popupid.STORE_TOKENS:
				purchasingTokens(0);
				break;
				
		case popupid.NOT_ENOUGH_COINS:
				// The coin gift is given once. While the flag is 0, the flag is set,
				// getGiftCoins() is added and the popup closes. After that, the same button opens
				// the coin store.
				if(PlayerProgress.Getgivenfreecoinsflag()==0)
				{
					PlayerProgress.Setgivenfreecoinsflag();
					PlayerProgress.SetCoins (PlayerProgress.GetCoins () + PlayerProgress.getGiftCoins ());
					restartTimerFlag=true;
		    		popupStatus = popupstatus.DISMISS_POPUP;
					playsound = 2;
				}
				else
				{
					Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_GET_MORE_COINS_OK_CLICKED);
					popupMenuArrayIndex++;
					popupMenuArray[popupMenuArrayIndex]=popupid.STORE_COINS;
		    		popupStatus = popupstatus.GOTO_MENU;
				}
				break;
				
		case popupid.NOT_ENOUGH_TOKENS:
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_GET_MORE_TOKENS_OK_CLICKED);
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex]=popupid.STORE_TOKENS;
	    		popupStatus = popupstatus.GOTO_MENU;
				break;
				
		case popupid.SHOW_SECTION_REWARD:
				// In the daily diamond mode this goes straight back to the start menu. The steps
				// match the MAIN_MENU_RETURN case of the second button. Otherwise the popup is
				// dismissed and backToMapModeFlag is set.
				if(FrontEnd.comp.DoingDailyDiamond)
				{
					PlayerProgress.setsuppressbanners(0);
					FrontEnd.comp.fadeDir=1; 
					FrontEnd.comp.fadeVal=0f;
					PlayerProgress.AdvancePromoOrSocial();
					Example.newGameStatus=Example.START_MENU;
					comp.restoreDisabledButtons();
					comp.popupContainer.hiddenRecursive=true;
					FrontEnd.comp.fadebackground.hidden=true;
					comp.doingPopup=false;
					comp.popupStatus = popupstatus.START;
					Example.comp.updateTimeFlag=comp.restartTimerFlag; comp.restartTimerFlag=false;
				}
				else
				{
					restartTimerFlag=true;
		    		popupStatus = popupstatus.DISMISS_POPUP;	
					playsound = 2;	
					backToMapModeFlag=true;
				}
			break;
			
		case popupid.SHOW_QUEST_REWARD:
				restartTimerFlag=true;
	    		popupStatus = popupstatus.DISMISS_POPUP;	
				playsound = 2;
			break;
			
		case popupid.SPECIALS_ADVERT:
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_BUY_COIN_DOUBLER_AD_CLICKED);
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex]=popupid.STORE_SPECIALS;
	    		popupStatus = popupstatus.GOTO_MENU;
			break;
		}
		// Chosen from the playsound value left by the case that ran. A popupID with no case here
		// still plays "select".
		if(playsound==1)	Sfx.instance.Play("select");
		if(playsound==2)	Sfx.instance.Play("xbutton");
	}
	/// <summary>
	/// Handles the second button. For the hint popups this is the button that spends coins, while
	/// the first button only closes them.
	/// </summary>
	public void processPopupButtonPress1()
	{
		int playsound=1;
		buttonPress=1;
		switch(popupID)
		{
		case popupid.USE_REMOVE_LETTERS:
			// The letters are binned only when coins reach getcostperbin(). Otherwise
			// NOT_ENOUGH_COINS is pushed above this popup.
			if(PlayerProgress.GetCoins()>=PlayerProgress.getcostperbin())
			{
				PlayerProgress.setShowGoldenGridPopup();
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_USED_REMOVE_LETTERS);
				Titles.comp.BinUnwantedLetters();
				restartTimerFlag=true;
	    		popupStatus = popupstatus.DISMISS_POPUP;	
			}
			else
			{
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex]=popupid.NOT_ENOUGH_COINS;
	    		popupStatus = popupstatus.GOTO_MENU;		
			}
			break;
			
		case popupid.USE_SHOW_A_LETTER:
			// Same check as remove letters, but the limit is getcostperreveal().
			if(PlayerProgress.GetCoins()>=PlayerProgress.getcostperreveal())
			{
				PlayerProgress.setShowHintPopup();
				Titles.comp.RevealALetter();
				restartTimerFlag=true;
	    		popupStatus = popupstatus.DISMISS_POPUP;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_USED_SHOW_A_LETTER);
			}
			else
			{
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex]=popupid.NOT_ENOUGH_COINS;
	    		popupStatus = popupstatus.GOTO_MENU;		
			}
			break;
			
		case popupid.MAIN_MENU_RETURN:
			// Closes the popup directly through the static comp instance, not through
			// DISMISS_POPUP. It sets a fade, asks for the start menu through
			// Example.newGameStatus, and hands the timer flag to Example before clearing it.
			PlayerProgress.setsuppressbanners(0);
			FrontEnd.comp.fadeDir=1; 
			FrontEnd.comp.fadeVal=0f;
			PlayerProgress.AdvancePromoOrSocial();
			Example.newGameStatus=Example.START_MENU;
			comp.restoreDisabledButtons();
			comp.popupContainer.hiddenRecursive=true;
			FrontEnd.comp.fadebackground.hidden=true;
			comp.doingPopup=false;
			comp.popupStatus = popupstatus.START;
			Example.comp.updateTimeFlag=comp.restartTimerFlag; comp.restartTimerFlag=false;
			break;
			
		case popupid.PUZZLE_REPLAY_SECTION:
			// Turns down the replay: the puzzle mode comes back with its nav buttons visible, and
			// the popup is dismissed with the close sound.
			restartTimerFlag=true;
    		popupStatus = popupstatus.DISMISS_POPUP;
			Grid.comp.SetPuzzleMode();
			
			Grid.comp.navButtonsContainer.hiddenRecursive=false;

			playsound = 2;
			break;
		
		case popupid.MAIN_GAME_PAUSE:
				backButton.hidden=false;
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex]=popupid.PROFILE_MENU;
				popupStatus = popupstatus.GOTO_MENU;
			break;
		
		case popupid.STORE_MENU:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex]=popupid.STORE_TOKENS;
				popupStatus = popupstatus.GOTO_MENU;
			break;	
			
		case popupid.PROFILE_MENU:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex]=popupid.PROFILE_TROPHIES;
				popupStatus = popupstatus.GOTO_MENU;
			break;
			
		case popupid.SETTINGS_MENU:
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex]=popupid.SETTINGS_NOTICES;
				popupStatus = popupstatus.GOTO_MENU;
			break;			
			
		case popupid.SECTION_LOCKED:
			// The price comes from the first entry of Grid.comp.validGrids. If the tokens are
			// enough, the price is taken, the section opens, the letters and titles are refreshed
			// and the grid enters puzzle mode.
			int vgridnum = Grid.comp.validGrids[0];
			int pricetocomplete = TextDataCreator.comp.getTokenCost(vgridnum);
			if(pricetocomplete<=PlayerProgress.GetTokens())
			{
				PlayerProgress.SetTokens(PlayerProgress.GetTokens()-pricetocomplete);
				PlayerProgress.OpenMiniPuzzle(vgridnum);
				// The BUY_SECTION lesson is marked done once a section has been bought.
				Tutorials.lessonStatus[(int)Tutorials.tutorialid.BUY_SECTION]=1;
				Grid.comp.getGridLetters();
				Titles.comp.updateGridTitles();
				restartTimerFlag=true;
	    		popupStatus = popupstatus.DISMISS_POPUP;	
				Grid.comp.SetPuzzleMode();
			}
			else
			{
				popupMenuArrayIndex++;
				// The index is raised once for either branch. With a price of 10, 4 tokens and a
				// regen maximum of 5, 4 is below 5, so STORE_TOKENS opens. At 5 or more tokens,
				// NOT_ENOUGH_TOKENS opens.
				if(PlayerProgress.GetTokens()>=PlayerProgress.getMaxRegenTokens())
				popupMenuArray[popupMenuArrayIndex]=popupid.NOT_ENOUGH_TOKENS;
				else
				{
					Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_GET_MORE_TOKENS_OK_CLICKED);
					popupMenuArray[popupMenuArrayIndex]=popupid.STORE_TOKENS;
				}
	    		popupStatus = popupstatus.GOTO_MENU;
				
			}
			break;
			
		case popupid.STORE_COINS:
				purchasingCoins(1);
				break;
				
		case popupid.STORE_TOKENS:
				purchasingTokens(1);
				break;
				
		case popupid.STORE_SPECIALS:
				purchasingSpecials(1);
				break;

		case popupid.NOT_ENOUGH_COINS:
				restartTimerFlag=true;
	    		popupStatus = popupstatus.DISMISS_POPUP;	
				playsound = 2;
				break;
				
		case popupid.NOT_ENOUGH_TOKENS:
				restartTimerFlag=true;
	    		popupStatus = popupstatus.DISMISS_POPUP;	
				playsound = 2;
				break;
			
		case popupid.BUY_TROPHY:
			// Buying pops one level. The index is lowered, popupID becomes the entry now on top,
			// and GOTO_MENU shows it again. Once the index drops below 1 the back button is
			// hidden.
			if(PlayerProgress.GetCoins()<PlayerProgress.getcostpertrophy())
			{
				popupMenuArrayIndex++;
				popupMenuArray[popupMenuArrayIndex]=popupid.NOT_ENOUGH_COINS;
	    		popupStatus = popupstatus.GOTO_MENU;		
			}
			else
			{
				PlayerProgress.SetPlayerOwnsTrophy(trophytobuy);	// buy and claim.
				popupMenuArrayIndex--;
				if(popupMenuArrayIndex<1)
				backButton.hiddenRecursive=true;
				popupID=popupMenuArray[popupMenuArrayIndex];
				popupStatus = popupstatus.GOTO_MENU;
				// Coins are spent after ownership is set. seeIfSetSpecialBackgroundFlag runs last
				// so the trophy just bought counts toward its set.
				PlayerProgress.SpendCoins(PlayerProgress.getcostpertrophy());
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_BOUGHT_TROPHY);
				Quests.comp.EventHappened(Quests.questType.FINDATROPHY);
				seeIfSetSpecialBackgroundFlag();
			}
			break;
		}
		if(playsound==1)	Sfx.instance.Play("select");
		if(playsound==2)	Sfx.instance.Play("xbutton");
	}
	/// <summary>
	/// Starts the record at 0 and adds one marker per group, so a call leaves four entries: top
	/// buttons, nav buttons, grid, and name mode.
	/// </summary>
	public void DisableLotsOfButtons()
	{
		disabledButtonsArrayIndex=0;
		Info.comp.topTouchButtonsContainer.disabledRecursive=true;
		Info.comp.pauseButton.disabledRecursive=true;
		Info.comp.salepauseButton.disabledRecursive=true;	    
		Grid.comp.Coinsbackground.disabledRecursive=true;
		Grid.comp.Tokensbackground.disabledRecursive=true;
		Grid.comp.freetokensbutton.disabledRecursive=true;
		Grid.comp.progressbackground.disabledRecursive=true;
		Info.comp.BinLettersButton.disabledRecursive=true;
		Info.comp.RevealALetterButton.disabledRecursive=true;
		Titles.comp.DisableEnableAnswerTiles(true);
		disabledButtonsArray[disabledButtonsArrayIndex]=TOP_BUTTONS_DISABLED; 
		disabledButtonsArrayIndex++;

	    Grid.comp.navButtonsContainer.disabledRecursive=true;

		disabledButtonsArray[disabledButtonsArrayIndex]=NAV_BUTTONS_DISABLED; 
		disabledButtonsArrayIndex++;
		
		Grid.comp.gridContainer.disabledRecursive=true;
		Grid.comp.gridtouch.disabledRecursive=true;

		disabledButtonsArray[disabledButtonsArrayIndex]=GRID_DISABLED; 
		disabledButtonsArrayIndex++;
		
		
		// No widget is disabled for this marker in this method. Only the marker is recorded.
		disabledButtonsArray[disabledButtonsArrayIndex]=NAMEMODE_DISABLED; 
		disabledButtonsArrayIndex++;
		
	}
	
	/// <summary>
	/// Searches popupQueue from slot 0 for the first NONE. It stores the type there, and the
	/// current Achievements.comp.whichAchievement at the same index in whichAchievement, so the two
	/// stay paired. The loop ends only when a NONE slot is found. includehelpbutton is a single
	/// field, so it keeps the last caller's value.
	/// </summary>
	public void QueueAPopup(popupid type, bool includehelp = false)
	{
		includehelpbutton=includehelp;
		bool finished=false;
		int index=0;
		while(!finished)
		{
			if(popupQueue[index]==popupid.NONE)
			{
				popupQueue[index]=type;
				whichAchievement[index]=Achievements.comp.whichAchievement;
				finished=true;
			}
			index++;
		}
	}
	public void seeIfSetSpecialBackgroundFlag()
	{
		// For last trophy 7 the set is 2, so trophies 6, 7 and 8 are checked. Only a value of
		// exactly 1 counts as owned.
		int whichset= PlayerProgress.GetLastTrophyFound()/3;
		int trophiesowned=0;
		for(int i=0; i<3;i++)
		{
			if(PlayerProgress.GetDoesPlayerOwnTrophy(whichset*3+i)==1)
				trophiesowned++;
		}
		// The flag is set only when all three are owned. Nothing in this method ever clears it.
		if(trophiesowned==3)
		{
			setSpecialBackgroundFlag=true;
		}
	}
	
	string GetSkipQuestString ()
	{
		string skipText = TextHandler.GetString ("skipMess");
		// The message is "skipMess", then the quest cost, a space, and "coinsMess".
		skipText = skipText + PlayerProgress.getCostPerQuest () + " " + TextHandler.GetString ("coinsMess");
		return skipText;
	}
	
	void GivePlayerReward ()
	{
		// Counts adverts toward a token. If 3 are needed and 2 were counted, this call makes 3:
		// one token is given, the free tokens left are set to GetNumFreeTokensFromWatchingAd()
		// minus 1, and the count resets to 0. The comparison uses equality, so the payout happens
		// only when the count lands exactly on the number needed.
		int adCount = PlayerProgress.GetAdvertsWatchedCount ();
		adCount++;	
		if (adCount == PlayerProgress.GetAdvertsNeededToGetAToken ()) {
			PlayerProgress.GiveTokens(1);
			PlayerProgress.SetNumFreeTokensLeftForWatchingAdverts (PlayerProgress.GetNumFreeTokensFromWatchingAd () - 1);
			adCount = 0;
		}
		// The analytics event fires on every call, whether or not a token was given.
		Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_WATCHED);
		PlayerProgress.SetAdvertsWatchedCount (adCount);

	}
	
	void GivePlayerFlurryReward ()
	{
		// Pays FAARewards.numRewards tokens at once, with no advert count.
		PlayerProgress.GiveTokens(FAARewards.numRewards);
		Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_WATCHED);

	}
	
	/// <summary>
	/// Puts the store's watch-advert and free-tokens buttons side by side when both are on, or
	/// centres the one that is on.
	/// </summary>
	void PositionAdButtonsDependingOnSettings ()
	{
		// Counts as on only when the setting is on and tokens are not on special offer. The
		// free-tokens button goes to the centre whenever the watch-advert button is hidden.
		bool tapjoyOn = PlayerProgress.GetTapjoyOn () && !Exchange.comp.AreTokensOnSpecialOffer ();
		watchadvertButton.localPositionX = tapjoyOn ? 150f : 0f;
		freetokensButton.localPositionX = watchadvertButton.hidden ? 0f : -150f;
	}

	public int GetAdClickedStatus()
	{
		return AdClickedStatus;
	}
}
