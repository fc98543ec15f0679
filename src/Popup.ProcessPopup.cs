using UnityEngine;
using System;

public partial class Popup : MonoBehaviour
{
	/// <summary>
	/// Expects questprogressQueue, popupQueue and whichAchievement to hold at least ten slots each,
	/// because the shifts below write up to index nine. An empty banner slot is String.Empty and an
	/// empty popup slot is popupid.NONE. Each branch of the state machine ends in a break, so one
	/// call does one frame's worth of work and returns.
	/// </summary>
	public void processPopup ()
	{
		// Full life of one quest banner in timer units. The first and last 0.25 units are the
		// slide in and out. The timer falls at 1.5 units per real second, so a banner stays on
		// screen for about 1.67 seconds.
		float ShowQuestProgressBarTime = 2.5f;
		// Length of questprogressQueue as used by the shift loop. The slot at this length minus
		// one is blanked after every shift.
		const int ShowQuestProgressBarNum = 10;
		// Length of popupQueue and whichAchievement as used by the shift loop. Both arrays shift
		// together, so their lengths must match.
		const int ShowPopupNum = 10;
		// Scratch strings shared by the specials store builds further down. stpos holds first a
		// text key and later a product id, ptpos holds a product id, and priceString holds the
		// formatted store price.
		string stpos;
		string ptpos;
		string priceString;

		//Empty queue system
		if (doingQuestPopup == false && questprogressQueue [0] == String.Empty && comp.doingPopup == false && popupQueue [0] == Popup.popupid.NONE && backToMapModeFlag == true) {
			// Stops the time update and drops any pending restart. No popup will run DISMISS_POPUP
			// afterwards to restore it.
			Example.comp.updateTimeFlag = false;
			restartTimerFlag = false;
			backToMapModeFlag = false;
			Grid.comp.SetMapMode ();
			// Returns before the queue code runs, so nothing else happens in this frame.
			return;
		}
		
		//Process quest progress messages
		if (doingQuestPopup == false) {
			
			// Hidden on every idle frame. It is shown again only when a banner is taken from the
			// queue just below.
			questprogressContainer.hiddenRecursive = true;

			// Banners are taken only from slot 0 and the rest are shifted down, so an empty head
			// slot is treated as an empty queue.
			if (questprogressQueue [0] != String.Empty) {
				doingQuestPopup = true;
				// The countdown starts at the full life. The else branch below turns the time left
				// into the banner's Y position.
				doingQuestPopupTime = ShowQuestProgressBarTime;
				questprogressContainer.hiddenRecursive = false;
				questprogresstext1.text = questprogressQueue [0];
				//Shift these down
				for (int tt = 1; tt < ShowQuestProgressBarNum; tt++) {
					questprogressQueue [tt - 1] = questprogressQueue [tt];
				}
				questprogressQueue [ShowQuestProgressBarNum - 1] = String.Empty;
			}
			
		} else {
			// Turns time left into a slide offset. Above 2.25 (the first 0.25 units) the offset is
			// the time elapsed; for example 2.4 gives 0.1. In the middle the offset is held at
			// 0.25. In the last 0.25 units the time left is used as it is, so the banner slides
			// back.
			float questprogressy = doingQuestPopupTime; 
			if (questprogressy > (ShowQuestProgressBarTime - 0.25f)) {
				questprogressy = ShowQuestProgressBarTime - questprogressy;
			} else if (questprogressy > 0.25f) {
				questprogressy = 0.25f;
			}
			// Scales the offset to pixels: 0.25 units gives 200, so the banner moves from Y 560
			// down to 360 and later back up to 560.
			questprogressy *= 800f;
			questprogressy = 560f - questprogressy;
			questprogressContainer.localPositionY = questprogressy;
			// The 1.5 factor makes the 2.5-unit life pass in about 1.67 real seconds.
			doingQuestPopupTime -= Time.deltaTime * 1.5f;
			// The next frame takes the idle branch again, which hides the container and pulls the
			// next banner if there is one.
			if (doingQuestPopupTime <= 0f) {
				doingQuestPopup = false;
			}
		}

		// Only one popup is open at a time. While one is open, the state machine in the else
		// branch runs instead of the dequeue.
		if (comp.doingPopup == false) {
			//Only if we have one queued
			if (popupQueue [0] != Popup.popupid.NONE) {
				// The dequeue writes through comp, while the state machine below reads this
				// instance's popupStatus and popupDelayTimer. The two stay in step only while comp
				// refers to this component.
				comp.doingPopup = true;
				comp.popupStatus = Popup.popupstatus.PRESTART;
				// Default half-second pause before the screen is built. The checks below shorten
				// it for popups opened directly by the player.
				comp.popupDelayTimer = 0.5f;
				comp.popupID = popupQueue [0];
				// Each id tested below sets the delay to 0.005. The first PRESTART frame normally
				// uses that up, so these screens open almost at once. Every other id keeps the 0.5
				// second wait.
				if (comp.popupID == Popup.popupid.PROFILE_MENU) {
					comp.popupDelayTimer = 0.005f;
				}
				if (comp.popupID == Popup.popupid.PROFILE_STATS) {
					comp.popupDelayTimer = 0.005f;
				}
				if (comp.popupID == Popup.popupid.STORE_COINS) {
					comp.popupDelayTimer = 0.005f;
				}
				if (comp.popupID == Popup.popupid.STORE_TOKENS) {
					comp.popupDelayTimer = 0.005f;
				}
				if (comp.popupID == Popup.popupid.USE_REMOVE_LETTERS) {
					comp.popupDelayTimer = 0.005f;
				}
				if (comp.popupID == Popup.popupid.USE_SHOW_A_LETTER) {
					comp.popupDelayTimer = 0.005f;
				}
				if (comp.popupID == Popup.popupid.NOT_ENOUGH_COINS) {
					comp.popupDelayTimer = 0.005f;
				}
				if (comp.popupID == Popup.popupid.NOT_ENOUGH_TOKENS) {
					comp.popupDelayTimer = 0.005f;
				}
				if (comp.popupID == Popup.popupid.PROMOTE_THE_SALE) {
					comp.popupDelayTimer = 0.005f;
				}
				if (comp.popupID == Popup.popupid.PROMOTE_SPECIALOFFER1) {
					comp.popupDelayTimer = 0.005f;
				}
				if (comp.popupID == Popup.popupid.PROMOTE_SPECIALOFFER2) {
					comp.popupDelayTimer = 0.005f;
				}
				if (comp.popupID == Popup.popupid.PROMOTE_SPECIALOFFER3) {
					comp.popupDelayTimer = 0.005f;
				}
				if (comp.popupID == Popup.popupid.PROMOTE_SPECIALOFFER4) {
					comp.popupDelayTimer = 0.005f;
				}
				if (comp.popupID == Popup.popupid.SHOW_SECTION_REWARD) {
					comp.popupDelayTimer = 0.005f;
				}
				if (comp.popupID == Popup.popupid.SHOW_QUEST_REWARD) {
					comp.popupDelayTimer = 0.005f;
				}
				if (comp.popupID == Popup.popupid.SHOWING_CHARTBOOST) {
					comp.popupDelayTimer = 0.005f;
				}
				if (comp.popupID == Popup.popupid.PUZZLE_REPLAY_SECTION) {
					comp.popupDelayTimer = 0.005f;
				}
				if (comp.popupID == Popup.popupid.PUZZLE_REPLAY_SECTION_WON) {
					comp.popupDelayTimer = 0.005f;
				}
				// Pauses the time update while a popup is open. DISMISS_POPUP sets it back from
				// restartTimerFlag.
				Example.comp.updateTimeFlag = false;	

				// The achievement index travels beside the popup id in whichAchievement. It is
				// kept in currentAchievement for the achievement case in START.
				currentAchievement = whichAchievement [0];

				//Shift these down
				for (int u = 1; u < ShowPopupNum; u++) {
					popupQueue [u - 1] = popupQueue [u];
					whichAchievement [u - 1] = whichAchievement [u];
				}
				//we have a blank at the end
				popupQueue [ShowPopupNum - 1] = Popup.popupid.NONE;
				// Zero fills the freed achievement slot, matching NONE in popupQueue.
				whichAchievement [ShowPopupNum - 1] = 0;

			}
		} else {
			// One state per frame. The order is PRESTART, then START, then WAITING_FOR_INPUT. From
			// there the popup either moves to DISMISS_POPUP or goes through GOTO_MENU and back to
			// WAITING_FOR_INPUT.
			switch (popupStatus) {
			case Popup.popupstatus.PRESTART:
				// Every frame of the delay clears buttonPress, zeroes disabledButtonsArrayIndex
				// and calls DisableLotsOfButtons again, so a press made during the delay is not
				// kept.
				buttonPress = -1;
				disabledButtonsArrayIndex = 0;
				DisableLotsOfButtons ();
				// Counts down the delay set at dequeue, for example 0.5 seconds, or 0.005 for the
				// fast ids.
				popupDelayTimer -= Time.deltaTime;
				if (popupDelayTimer <= 0f) {
					// Clamped so the timer reads exactly zero, not a negative leftover, once START
					// begins.
					popupDelayTimer = 0f;
					comp.popupStatus = Popup.popupstatus.START;
				}
				break;

			case Popup.popupstatus.START:
				// popupTimer drives every time-based animation in WAITING_FOR_INPUT, so it
				// restarts at zero for each popup.
				popupTimer = 0f;

				popupContainer.hiddenRecursive = false;

				// The help button appears only when includehelpbutton is set. When it does, its
				// exclamation mark is hidden if Common.HS reports no unread notifications;
				// WAITING_FOR_INPUT checks this again about once a second.
				if (includehelpbutton==false) {
					popuphelpbutton.hiddenRecursive = true;
				} else {
					if (Common.HS.Instance.GetLocalUnreadNotificationCount () == 0) {
						popuphelpexclamation.hidden = true;
					}
				}

				// The default next state is WAITING_FOR_INPUT. Cases that build their screen
				// through the menu code change it to GOTO_MENU below.
				disabledButtonsArrayIndex = 0;
				buttonPress = -1;
				popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
				// From here to the popupID switch, every widget that any popup moves, scales,
				// recolours or shows is put back to a default. Every popup reuses the same
				// widgets, so a setting left by an earlier popup would otherwise carry over.
				popupButton [0].localPositionY = POP_UP_BUTTON_Y;
				popuptext1.hiddenRecursive = true;
				popuptext2.hiddenRecursive = true;
				popuptext3.hiddenRecursive = true;
				popuptext4.hiddenRecursive = true;
				popuptext5.hiddenRecursive = true;
				popuptext6.hiddenRecursive = true;
				popuptext7.hiddenRecursive = true;
				popuptext8.hiddenRecursive = true;
				popupTitle.hidden = true;
				questMenuItemContainer.hiddenRecursive = true;
				secretmessageMenuItemContainer.hiddenRecursive = true;
				statsMenuItemContainer.hiddenRecursive = true;
				achievementsMenuItemContainer.hiddenRecursive = true;
				trophyContainer.hiddenRecursive = true;
				volumeContainer.hiddenRecursive = true;
				// Empties the menu stack. An index of -1 means nothing is pushed, so the first
				// push with ++ lands in slot 0.
				popupMenuArray [0] = Popup.popupid.NONE;
				popupMenuArrayIndex = -1;
				backButton.hidden = true;
				specialbackground.hidden = true;
				// Default half scale for all eight text lines. Each case overrides only the lines
				// it uses.
				Vector2 v = new Vector2 (0.5f, 0.5f);
				popuptext1.scale = v;
				popuptext2.scale = v;
				popuptext3.scale = v;
				popuptext4.scale = v;
				popuptext5.scale = v;
				popuptext6.scale = v;
				popuptext7.scale = v;
				popuptext8.scale = v;
				popuptext1.colour = textCol;
				popuptext2.colour = textCol;
				popuptext3.colour = textCol;
				popuptext4.colour = textCol;
				popuptext5.colour = textCol;
				popuptext6.colour = textCol;
				popuptext7.colour = textCol;
				popuptext8.colour = textCol;
				// Default vertical layout for the eight lines, running from 260 at the top down to
				// -140.
				popuptext1.localPositionY = 260f;
				popuptext2.localPositionY = 220f;
				popuptext3.localPositionY = 80f;
				popuptext4.localPositionY = 40f;
				popuptext5.localPositionY = 0f;
				popuptext6.localPositionY = -60f;
				popuptext7.localPositionY = -100f;
				popuptext8.localPositionY = -140f;
				// Puts stats rows 4, 5 and 6 back at Y -110, -155 and -200 (45 apart), since the
				// stats page moves them.
				for (int i = 0; i < 3; i++) {
					statsDataLabel [4 + i].localPositionY = -110 - 45 * i;
					statsLabel [4 + i].localPositionY = -110 - 45 * i;
				}

				// Resets the text colour of stats rows 3 to 6.
				for (int i = 0; i < 4; i++) {
					statsLabel [3 + i].colour = textCol;
					statsDataLabel [3 + i].colour = textCol;
				}
				//Credits to the left, notices to the right
				popupButton [5].localPositionX = 175f;
				popupButton [6].localPositionX = -175f;

				// Cleared for each popup. The store builds ask for products again only while it is
				// false, and the PRE_STORE wait in WAITING_FOR_INPUT ends once it turns true.
				tryProductsAgain = false;

				// Builds the first screen from popupID. Cases that also push themselves onto
				// popupMenuArray become the top of the stack, which the GOTO_MENU rebuilds and the
				// polling cases rely on.
				switch (popupID) {

				// Hides the popup frame and runs a full-screen interstitial through a coroutine.
				// WAITING_FOR_INPUT dismisses the popup once the completion flag turns true.
				case Popup.popupid.SHOWING_CHARTBOOST:

					DisableLotsOfButtons ();
					TurnOffEverything ();
					popupContainer.hiddenRecursive = true;

					// Pushes SHOWING_CHARTBOOST so the stack top matches popupID.
					popupMenuArrayIndex++;
					popupMenuArray [popupMenuArrayIndex] = Popup.popupid.SHOWING_CHARTBOOST;

					popupID = popupMenuArray [popupMenuArrayIndex];

					// Cleared before the coroutine starts, so a true value left by an earlier
					// interstitial cannot end this one at once.
					Example.comp.showingCBMainInterstitialCompletedFlag = false;
					// Passes 1 to setsuppressbanners before the interstitial starts;
					// SHOWING_ADVERT does the same before a video.
					PlayerProgress.setsuppressbanners (1);
					StartCoroutine (ChartBoostAssistant.instance.ShowCBInterstitialAfterSmallDelay (Example.comp.onShowingCBMainInterstitialCompleted));

					break;
				// Congratulation screen with one continue button. It is not pushed, so it never
				// becomes the stack top.
				case Popup.popupid.EVERYTHING_FOUND:
					DisableLotsOfButtons ();
					TurnOffEverything ();

					popupTitle.hiddenRecursive = false;
					popupTitle.text = Dravevia.TextHandler.GetString ("congratulationsMess");

					popuptext2.hiddenRecursive = false;
					// Relative move from the START default of 220, giving 210.
					popuptext2.localPositionY -= 10f;
					popuptext2.text = Dravevia.TextHandler.GetString ("everythingfoundfoundMess");
					popuptext2.scale = new Vector2(0.6f,0.6f);

					popupButton [0].hiddenRecursive = false;
					popupButton [0].localPositionY = -330f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("continueMess");
					break;

				// Replay-won screen: plays a fanfare, records FE_REPLAY_PUZZLE_WON and shows a
				// single continue button.
				case Popup.popupid.PUZZLE_REPLAY_SECTION_WON:
					//soundfx
					Sfx.instance.Play ("fanfare1");
					DisableLotsOfButtons ();
					TurnOffEverything ();

					popupTitle.hiddenRecursive = false;
					popupTitle.text = Dravevia.TextHandler.GetString ("sectionsuperstarMess");

					popuptext2.hiddenRecursive = false;
					// Absolute position here, unlike the relative nudges used by the other replay
					// screens.
					popuptext2.localPositionY = 100;
					popuptext2.text = Dravevia.TextHandler.GetString ("sectionsuperstar2Mess");
					popuptext2.scale = new Vector2(0.6f,0.6f);
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_REPLAY_PUZZLE_WON);

					popupButton [0].hiddenRecursive = false;
					popupButton [0].localPositionY = -190f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("continueMess");
					break;

				// Offers two choices on the replay screen. Button 0 is labelled timechallengeMess
				// and button 1 lookatanswersMess.
				case Popup.popupid.PUZZLE_REPLAY_SECTION:
					DisableLotsOfButtons ();
					TurnOffEverything ();

					popupTitle.hiddenRecursive = false;
					popupTitle.text = Dravevia.TextHandler.GetString ("timechallengecapsMess");

					popuptext2.hiddenRecursive = false;
					string message = Dravevia.TextHandler.GetString ("ttcompletedMess");
					// Relative moves from the START defaults: popuptext2 goes from 220 to 190 and
					// popuptext3 from 80 to 100.
					popuptext2.localPositionY -= 30f;
					popuptext2.text = message;
					popuptext3.hiddenRecursive = false;
					popuptext3.localPositionY += 20f;
					// The message reads prefix, cost, unit, suffix. The singular key is used only
					// when the cost is exactly 1; for example a cost of 3 gives ttextra2a, then 3,
					// then lowertokensMess, then ttextra2b.
					int tokenCost = PlayerProgress.getcostpertimedchallenge();
					message = "" + Dravevia.TextHandler.GetString ("ttextra2aMess") + " ";
					if (tokenCost == 1) {
						message = message + tokenCost + " " + Dravevia.TextHandler.GetString ("lowertokenMess");
					} else {
						message = message + tokenCost + " " + Dravevia.TextHandler.GetString ("lowertokensMess");
					}
					message = message + " " + Dravevia.TextHandler.GetString ("ttextra2bMess");
					popuptext3.text = message;
					// Lines are drawn slightly tighter so the two longer texts fit above the
					// buttons.
					popuptext2.lineSpacingScale = 0.9f;
					popuptext3.lineSpacingScale = 0.9f;

					//add a TT button too here
					popupButton [0].hiddenRecursive = false;
					// The two buttons sit 130 apart, at -170 and -300.
					popupButton [0].localPositionY = -170f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("timechallengeMess");

					//then try to replay section now it is 0
					popupButton [1].hiddenRecursive = false;
					popupButton [1].localPositionY = -300f;
					popupLabel [1].text = Dravevia.TextHandler.GetString ("lookatanswersMess");
					break;
				// Builds the pause menu. GOTO_MENU rebuilds the same layout when the stack returns
				// to MAIN_GAME_PAUSE.
				case Popup.popupid.MAIN_GAME_PAUSE:
					DisableLotsOfButtons ();
					TurnOffEverything ();

					popupTitle.hidden = false;
					popupTitle.text = Dravevia.TextHandler.GetString ("pauseMess");

					//Cut out Settings and More
					for (int tt = 0; tt < 5; tt++) {		
						// Stacks buttons 0 to 4 at Y 240, 118, -4, -126 and -248, 122 apart.
						popupButton [tt].localPositionY = 240 - 122 * tt;
					}
					// Buttons 5, 6 and 7 share the bottom row, -248, with button 4.
					popupButton [5].localPositionY = -248f;
					popupButton [7].localPositionY =  popupButton [6].localPositionY= -248f;
					popupButton [0].hiddenRecursive = false;
					popupButton [1].hiddenRecursive = false;
					popupButton [2].hiddenRecursive = false;
					popupButton [3].hiddenRecursive = false;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("storeMess");
					popupLabel [1].text = Dravevia.TextHandler.GetString ("progressMess");
					popupLabel [2].text = Dravevia.TextHandler.GetString ("dailyrewardsMess");
					popupLabel [3].text = Dravevia.TextHandler.GetString ("settingsMess");

					popupLabel [5].text = Dravevia.TextHandler.GetString ("moreMess");
					popupLabel [6].text = Dravevia.TextHandler.GetString ("moregamesMess");

					popupButton [5].hiddenRecursive = false;
					// The more-games button appears only when the more-apps cache is ready.
					if (Example.comp.CBMoreAppsStatus == Example.CBStatus.CB_CACHE_READY) {
						popupButton [6].hiddenRecursive = false;
					}
					// After a failed cache, the status is set to NOTREADY before caching again.
					// Until the callback changes it, later opens neither request again nor show
					// the button.
					if (Example.comp.CBMoreAppsStatus == Example.CBStatus.CB_CACHE_FAIL) {
						Example.comp.CBMoreAppsStatus = Example.CBStatus.CB_CACHE_NOTREADY;
						CBManager.system.CacheMoreApps (Example.comp.OnCBCacheMoreAppsCompleted);
					}
					// The achievement button is shown only when AndroidUtils.isAmazonBuild is true
					// and SocialGamingManager reports that it is available.
					if (AndroidUtils.isAmazonBuild) {
						if (SocialGamingManager.system.IsAvailable ()) {
							iosAchievement.hiddenRecursive = false; 
						}
					}

					// Sale tag beside the store button. If a special offer also runs, the next
					// block writes its text second, so the special-offer label wins.
					if (Exchange.comp.AreCoinsOnSale () || Exchange.comp.AreTokensOnSale ()) {
						saleLabelPicture [0].hiddenRecursive = false;
						saleLabelPicture [0].localPositionX = -210f;
						saleLabelPicture [0].localPositionY = popupButton [0].localPositionY;
						saleLabelText [0].text = Dravevia.TextHandler.GetString ("saleMess");
					}
					if (Exchange.comp.AreCoinsOnSpecialOffer () || Exchange.comp.AreTokensOnSpecialOffer ()) {
						saleLabelPicture [0].hiddenRecursive = false;
						saleLabelPicture [0].localPositionX = -210f;
						saleLabelPicture [0].localPositionY = popupButton [0].localPositionY;
						saleLabelText [0].text = Dravevia.TextHandler.GetString ("specialofferMess");
						// The special-offer text sits at 30, unlike the sale text.
						saleLabelText [0].localPositionY = 30f;
					}			
						
					// Button 3 was shown above and is hidden again here. Settings moves to button
					// 8 and the main menu to button 9, both on the bottom row.
					popupButton [8].hiddenRecursive = false;
					popupButton [9].hiddenRecursive = false;
					popupButton [3].hiddenRecursive = true;
					popupLabel [8].text = Dravevia.TextHandler.GetString ("settingsMess");
					popupLabel [9].text = Dravevia.TextHandler.GetString ("mainmenuMess");

					// The four bottom-row labels use a smaller scale and are raised to Y 24 inside
					// their buttons.
					Vector2 smallLabelScale = new Vector2 (0.45f, 0.45f);
					popupLabel [5].scale = smallLabelScale;
					popupLabel [6].scale = smallLabelScale;
					popupLabel [8].scale = smallLabelScale;
					popupLabel [9].scale = smallLabelScale;
					popupLabel [5].localPositionY = 24f;
					popupLabel [6].localPositionY = 24f;
					popupLabel [8].localPositionY = 24f;
					popupLabel [9].localPositionY = 24f;

					// Each icon copies the Y of the button it decorates, so the icons follow the
					// layout above.
					PauseIconStore.hiddenRecursive = false;
					PauseIconStore.localPositionY = popupButton [0].localPositionY;
					PauseIconProgress.hiddenRecursive = false;
					PauseIconProgress.localPositionY = popupButton [1].localPositionY;
					PauseIconDailyRewards.hiddenRecursive = false;
					PauseIconDailyRewards.localPositionY = popupButton [2].localPositionY;

					// Pushes the pause menu. Later steps can rewrite this stack slot back to
					// MAIN_GAME_PAUSE, as the MORE_GAMES return does, to rebuild it.
					popupMenuArrayIndex++;
					popupMenuArray [popupMenuArrayIndex] = Popup.popupid.MAIN_GAME_PAUSE;

					break;

				// Coin-doubler advert: records the analytics event and shows one button labelled
				// takemetothestoreMess.
				case Popup.popupid.SPECIALS_ADVERT:
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_BUY_COIN_DOUBLER_AD_SHOWN);
					TurnOffEverything ();
					DisableLotsOfButtons ();
					popupButton [0].hiddenRecursive = false;
					popupButton [0].localPositionY = -90f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("takemetothestoreMess");
					popupTitle.text = Dravevia.TextHandler.GetString ("COINDOUBLERMess");
					popupTitle.hiddenRecursive = false;
					popupTitle.scale = new Vector2 (0.7f, 0.7f);
					popupTitle.localPositionY = 398f;
					popuptext1.text = Dravevia.TextHandler.GetString ("specialsadMess");
					popuptext1.hiddenRecursive = false;
					popuptext1.scale = new Vector2(0.6f,0.6f);
					popuptext1.localPositionY = 220;

					// Pushes SPECIALS_ADVERT so GOTO_MENU can rebuild it from the stack.
					popupMenuArrayIndex++;
					popupMenuArray [popupMenuArrayIndex] = Popup.popupid.SPECIALS_ADVERT;		
					break;

				// Trophy-found screen: shows the trophy's word and the found trophy at full size.
				case Popup.popupid.TROPHY_WORD_FOUND:
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_TROPHY_FOUND);
					//soundfx
					Sfx.instance.Play ("fanfare2");
					DisableLotsOfButtons ();
					TurnOffEverything ();
					// Continue sits at -250, below the trophy placed at Y 60 and its word at -50.
					popupButton [0].localPositionY = -250f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("continueMess");
					popupButton [0].hiddenRecursive = false;
					popupTitle.hidden = false;
					popupTitle.text = Dravevia.TextHandler.GetString ("trophywordfoundMess");
					popupTitle.scale = new Vector2 (0.7f, 0.7f);
					popupTitle.localPositionY = 398f;
					popuptext2.hiddenRecursive = false;
					// The word comes from the index of the most recently found trophy.
					popuptext2.text = TextDataCreator.comp.getTrophyWord (PlayerProgress.GetLastTrophyFound ());
					popuptext2.scale = new Vector2 (0.8f, 0.8f);
					popuptext2.localPositionY = -50f;

					//Pick which TrophySet we need first.
					//Round DOWN to nearest 3.
					whichTrophySet = PlayerProgress.GetLastTrophyFound () / 3;
					// Trophies come in sets of three. The set's button is moved to the centre so
					// the one trophy being shown sits mid-screen.
					trophySet [whichTrophySet].button.localPosition = new Vector2 (0f, 0f);
					// Position inside the set. For example, trophy 7 is set 2 (7 / 3) and slot 1
					// (7 % 3), the middle trophy.
					int slotInSet = PlayerProgress.GetLastTrophyFound () % 3;
					//unhide the found trophy and scale to full and center
					if (slotInSet == 0) {
						// Only the found trophy is shown, at full scale, at (0, 60).
						trophySet [whichTrophySet].trophy1.hidden = false;
						trophySet [whichTrophySet].trophy1.scale = new Vector2 (1f, 1f);
						trophySet [whichTrophySet].trophy1.localPosition = new Vector2 (0f, 60f);
					}
					if (slotInSet == 1) {		
						trophySet [whichTrophySet].trophy2.hidden = false;
						trophySet [whichTrophySet].trophy2.scale = new Vector2 (1f, 1f);
						trophySet [whichTrophySet].trophy2.localPosition = new Vector2 (0f, 60f);
					}
					if (slotInSet == 2) {
						trophySet [whichTrophySet].trophy3.hidden = false;
						trophySet [whichTrophySet].trophy3.scale = new Vector2 (1f, 1f);
						trophySet [whichTrophySet].trophy3.localPosition = new Vector2 (0f, 60f);
					}
					// setTrophyColours runs after the trophy is placed. The background handling
					// below then leaves only the found slot's background visible.
					setTrophyColours ();

					trophySet [whichTrophySet].Trophy1Background.hidden = true;
					trophySet [whichTrophySet].Trophy2Background.hidden = true;
					trophySet [whichTrophySet].Trophy3Background.hidden = true;
					if (slotInSet == 0) {
						trophySet [whichTrophySet].Trophy1Background.hidden = false;
					}
					if (slotInSet == 1) {
						trophySet [whichTrophySet].Trophy2Background.hidden = false;
					}
					if (slotInSet == 2) {
						trophySet [whichTrophySet].Trophy3Background.hidden = false;
					}				
					break;

				// Section-complete screen, with share buttons and a progress message.
				case Popup.popupid.THEMED_SECTION_BEATEN:
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_SECTION_COMPLETE);
					// Tapjoy milestones are reported only when GetTapjoyOn is true and the build
					// is not isAmazonBuild. The first and second completed sections each send
					// their own config-keyed action to TJManager.
					if (PlayerProgress.GetTapjoyOn ()) {
						int tj = PlayerProgress.GetNumberOfSectionsCompleted ();
						string tjnormaltoken = "";
						if ((tj == 1) & (!AndroidUtils.isAmazonBuild)) {
							tjnormaltoken = Dravevia.ConfigHandler.GetString ("GOOGLE_TJ_COMPLETE_A_THEMED_SECTION");
							TJManager.system.ActionComplete (tjnormaltoken);
						}
						if ((tj == 2) & (!AndroidUtils.isAmazonBuild)) {
							tjnormaltoken = Dravevia.ConfigHandler.GetString ("GOOGLE_TJ_COMPLETE_2_THEMED_SECTIONS");
							TJManager.system.ActionComplete (tjnormaltoken);
						}
					}
					// Marks the share as a section post; the quest flow sets 1.
					facebookposttype = 0;
					//soundfx
					Sfx.instance.Play ("fanfare2");
					// Same order as in the other cases: the sound plays, DisableLotsOfButtons
					// runs, then TurnOffEverything clears the widgets before they are set up
					// again.
					DisableLotsOfButtons ();
					TurnOffEverything ();

					// The share buttons stay visible. Only the reward text and picture are hidden
					// once the player has posted before. Before the first post, the text shows the
					// config reward as +N.
					faceBookButton.hiddenRecursive = false;
					if (PlayerProgress.GetNumFaceBookPosts () > 0) {
						faceBookButtonText.hidden = true;
						faceBookButtonPicture.hidden = true;
					} else {
						int rewardTokens = Dravevia.ConfigHandler.GetInt ("NumTokensForFaceBookPost");
						faceBookButtonText.text = "+" + rewardTokens;
					}
					twitterButton.hiddenRecursive = false;
					if (PlayerProgress.GetNumTwitterTweets () > 0) {
						twitterButtonText.hidden = true;
						twitterButtonPicture.hidden = true;
					} else {
						int rewardTokens = Dravevia.ConfigHandler.GetInt ("NumTokensForTweet");
						twitterButtonText.text = "+" + rewardTokens;
					}	

					// The close button is hidden, so continue is the only way out.
					xButton.hiddenRecursive = true;
					popupButton [0].localPositionY = -250f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("continueMess");
					popupButton [0].hiddenRecursive = false;
					popupTitle.text = Dravevia.TextHandler.GetString ("themedsectionbeatenMess");
					popupTitle.hiddenRecursive = false;
					popupTitle.scale = new Vector2 (0.7f, 0.7f);
					popupTitle.localPositionY = 398f;
					popuptext2.hiddenRecursive = false;
					// Read once and used for both the limit test and the counts in the message.
					int sectionsCompleted = PlayerProgress.GetNumberOfSectionsCompleted ();
					string outstring;
					// Message choice. When every section is done, lastbeatenMess is shown.
					// Otherwise the message reads beaten N sections, M to go; for example, with a
					// limit of 20 and 5 done it shows 5 and 15. The check for exactly one section
					// comes after, so youvebeatensingleMess overrides both.
					if (sectionsCompleted == PlayerProgress.MAXMINIPUZZLES) {
						outstring = Dravevia.TextHandler.GetString ("lastbeatenMess");
					} else {
						outstring = Dravevia.TextHandler.GetString ("youvebeatenMess") + " " + sectionsCompleted + " " + Dravevia.TextHandler.GetString ("sectionsMess") + " " + (PlayerProgress.MAXMINIPUZZLES - sectionsCompleted) + " " + Dravevia.TextHandler.GetString ("togoMess");
					}
					if (sectionsCompleted == 1) {
						outstring = Dravevia.TextHandler.GetString ("youvebeatensingleMess");
					}
					popuptext2.text = outstring;
					popuptext2.scale = new Vector2 (0.65f, 0.65f);
					popuptext2.localPositionY = 220;

					//DDbeatenMess 			- diamond beaten
					//DDcompletedMess		- Completed
					//DDcurrentstreakMess	- Current 
					//DDdaysMess			- days
					//DDdayMess				- day
					//DDstreakMess			- Longest streak
					//DDtomorrowMess		- Tomorrow: a new daily diamond puzzle will be available.

					if (FrontEnd.comp.DoingDailyDiamond == true) {
						// A daily diamond run replaces the title and text with streak statistics.
						// The counters come from the PlayerProgress fields.
						popupTitle.text = Dravevia.TextHandler.GetString ("DDbeatenMess");

						popuptext2.text = Dravevia.TextHandler.GetString ("DDcompletedMess") + " " + PlayerProgress.DDscompleted;
						popuptext2.scale = new Vector2(0.55f,0.55f);
						popuptext2.localPositionY = 240f;
						// The singular day key is used only for a streak of exactly 1; 0 and 2 or
						// more use the plural.
						string streakText = Dravevia.TextHandler.GetString ("DDcurrentstreakMess") + " " + PlayerProgress.DDcurrentstreak + " ";
						if (PlayerProgress.DDcurrentstreak == 1) {
							streakText += Dravevia.TextHandler.GetString ("DDdayMess");
						} else {	
							streakText += Dravevia.TextHandler.GetString ("DDdaysMess");
						}
						popuptext4.text = streakText;
						popuptext4.localPositionY = 188f;
						popuptext4.scale = new Vector2(0.475f,0.475f);
						popuptext4.hidden = false;
						streakText = Dravevia.TextHandler.GetString ("DDstreakMess") + " " + PlayerProgress.DDlongeststreak + " ";
						if (PlayerProgress.DDlongeststreak == 1) {
							streakText += Dravevia.TextHandler.GetString ("DDdayMess");
						} else {
							streakText += Dravevia.TextHandler.GetString ("DDdaysMess");
						}
						popuptext5.text = streakText;
						popuptext5.localPositionY = 140f;
						popuptext5.scale = new Vector2(0.475f,0.475f);
						popuptext5.hidden = false;

						// The line about tomorrow's puzzle sits low, at -120, under the share
						// prompt.
						popuptext6.text = Dravevia.TextHandler.GetString ("DDtomorrowMess");
						popuptext6.localPositionY = -120f;
						popuptext6.scale = new Vector2(0.5f , 0.5f);
						popuptext6.hidden = false;
					}


					// The share prompt sits at 10, with both share buttons on Y 0 beside it.
					popuptext3.hiddenRecursive = false;
					popuptext3.text = Dravevia.TextHandler.GetString ("tellyourfriendsMess");
					popuptext3.localPositionY = 10f;
					faceBookButton.localPositionY = 0;
					twitterButton.localPositionY = 0;
					popuptext3.scale = new Vector2(0.6f,0.6f);


					break;	

				case Popup.popupid.GIVE_DAILY_REWARDS:

					//soundfx here
					Sfx.instance.Play ("fanfare2");
					//set performdailycheckforfreetokenbuttons so that next time tokens button is pressed it performs check for free tokens buttons
					PlayerProgress.performdailycheckforfreetokenbuttons = true; 
					// The sound plays and the performdailycheckforfreetokenbuttons flag is set
					// before the usual button and widget reset.
					DisableLotsOfButtons ();
					TurnOffEverything ();
					// The two spacers separate the title area from the five day rows.
					spacerA.hiddenRecursive = false;
					spacerB.hiddenRecursive = false;
					popupTitle.text = Dravevia.TextHandler.GetString ("dailyrewardsMess");
					popupTitle.hidden = false;
					// Holds the prefix only; the day name is appended once the day number has been
					// clamped.
					popuptext1.text = Dravevia.TextHandler.GetString ("todayisMess");

					//Show off some rewards!
					for (int tt = 0; tt < 10; tt++) {
						// Spawns 20 coin effects at (0, 180): ten with type 0 and ten with type 1.
						// The reward screen uses type 0 for coins and type 1 for tokens.
						Tutorials.comp.GenerateACoin (0f, 180f, 0);
						Tutorials.comp.GenerateACoin (0f, 180f, 1);
					}

					// Clamped to 1..5 to choose between day1Mess and day5Mess. For example, 0
					// shows day 1 and 7 shows day 5.
					int todaynum = PlayerProgress.GetTodaysDayNum ();
					if (todaynum < 1) {
						todaynum = 1;
					}
					if (todaynum > 5) {
						todaynum = 5;
					}
					string dayKey = "day" + todaynum + "Mess";
					popuptext1.text = popuptext1.text + " " + Dravevia.TextHandler.GetString (dayKey);
					popuptext1.hiddenRecursive = false;
					popuptext1.scale = new Vector2(0.55f,0.55f);
					popuptext1.localPositionY = 270;


					// Each day's row reads playonday, the token count, token or tokens, and then,
					// only when coins are not zero, and plus the coin count. The coin doubler
					// doubles only the coins; for example, 2 tokens and 25 coins show as 2 tokens
					// and 50 coins.
					int days1tokens = Dravevia.ConfigHandler.GetInt ("day1tokenrewards");
					int days1coins = Dravevia.ConfigHandler.GetInt ("day1coinsrewards");
					if (PlayerProgress.GetCoinDoubler () == 1) {
						days1coins = days1coins * 2;
					}
					string mess = Dravevia.TextHandler.GetString ("playonday1Mess") + "" + days1tokens + " ";
					// Singular only for exactly one token.
					if (days1tokens == 1) {
						mess = mess + Dravevia.TextHandler.GetString ("tokenMess");
					} else {
						mess = mess + Dravevia.TextHandler.GetString ("tokensMess");
					}
					if (days1coins != 0) {
						mess = mess + Dravevia.TextHandler.GetString ("andMess") + days1coins + " " + Dravevia.TextHandler.GetString ("coinsMess");
					}

					achievements [0].trophyPic.hiddenRecursive = false;
					achievements [0].textTitle.text = Dravevia.TextHandler.GetString ("day1Mess");
					achievements [0].textTask.text = mess;
					// Texture 1 marks days up to and including today, texture 0 later days. For
					// example, today = 3 gives 1, 1, 1, 0, 0.
					achievements [0].trophyPic.textureIndex = 0;
					if (todaynum >= 1) {
						achievements [0].trophyPic.textureIndex = 1;
					}

					int days2tokens = Dravevia.ConfigHandler.GetInt ("day2tokenrewards");
					int days2coins = Dravevia.ConfigHandler.GetInt ("day2coinsrewards");
					if (PlayerProgress.GetCoinDoubler () == 1) {
						days2coins = days2coins * 2;
					}
					mess = Dravevia.TextHandler.GetString ("playonday2Mess") + "" + days2tokens + " ";
					if (days2tokens == 1) {
						mess = mess + Dravevia.TextHandler.GetString ("tokenMess");
					} else {
						mess = mess + Dravevia.TextHandler.GetString ("tokensMess");
					}
					if (days2coins != 0) {
						mess = mess + Dravevia.TextHandler.GetString ("andMess") + days2coins + " " + Dravevia.TextHandler.GetString ("coinsMess");
					}
					achievements [1].trophyPic.hiddenRecursive = false;
					achievements [1].textTitle.text = Dravevia.TextHandler.GetString ("day2Mess");
					achievements [1].textTask.text = mess;
					achievements [1].trophyPic.textureIndex = 0;
					if (todaynum >= 2) {
						achievements [1].trophyPic.textureIndex = 1;
					}

					int days3tokens = Dravevia.ConfigHandler.GetInt ("day3tokenrewards");
					int days3coins = Dravevia.ConfigHandler.GetInt ("day3coinsrewards");
					if (PlayerProgress.GetCoinDoubler () == 1) {
						days3coins = days3coins * 2;
					}
					mess = Dravevia.TextHandler.GetString ("playonday3Mess") + "" + days3tokens + " ";
					if (days3tokens == 1) {
						mess = mess + Dravevia.TextHandler.GetString ("tokenMess");
					} else {
						mess = mess + Dravevia.TextHandler.GetString ("tokensMess");
					}
					if (days3coins != 0) {
						mess = mess + Dravevia.TextHandler.GetString ("andMess") + days3coins + " " + Dravevia.TextHandler.GetString ("coinsMess");
					}
					achievements [2].trophyPic.hiddenRecursive = false;
					achievements [2].textTitle.text = Dravevia.TextHandler.GetString ("day3Mess");
					achievements [2].textTask.text = mess;
					achievements [2].trophyPic.textureIndex = 0;
					if (todaynum >= 3) {
						achievements [2].trophyPic.textureIndex = 1;
					}

					int days4tokens = Dravevia.ConfigHandler.GetInt ("day4tokenrewards");
					int days4coins = Dravevia.ConfigHandler.GetInt ("day4coinsrewards");
					if (PlayerProgress.GetCoinDoubler () == 1) {
						days4coins = days4coins * 2;
					}
					mess = Dravevia.TextHandler.GetString ("playonday4Mess") + "" + days4tokens + " ";
					if (days4tokens == 1) {
						mess = mess + Dravevia.TextHandler.GetString ("tokenMess");
					} else {
						mess = mess + Dravevia.TextHandler.GetString ("tokensMess");
					}
					if (days4coins != 0) {
						mess = mess + Dravevia.TextHandler.GetString ("andMess") + days4coins + " " + Dravevia.TextHandler.GetString ("coinsMess");
					}
					achievements [3].trophyPic.hiddenRecursive = false;
					achievements [3].textTitle.text = Dravevia.TextHandler.GetString ("day4Mess");
					achievements [3].textTask.text = mess;
					achievements [3].trophyPic.textureIndex = 0;
					if (todaynum >= 4) {
						achievements [3].trophyPic.textureIndex = 1;
					}

					int days5tokens = Dravevia.ConfigHandler.GetInt ("day5tokenrewards");
					int days5coins = Dravevia.ConfigHandler.GetInt ("day5coinsrewards");
					if (PlayerProgress.GetCoinDoubler () == 1) {
						days5coins = days5coins * 2;
					}
					mess = Dravevia.TextHandler.GetString ("playonday5Mess") + "" + days5tokens + " ";
					if (days5tokens == 1) {
						mess = mess + Dravevia.TextHandler.GetString ("tokenMess");
					} else {
						mess = mess + Dravevia.TextHandler.GetString ("tokensMess");
					}
					if (days5coins != 0) {
						mess = mess + Dravevia.TextHandler.GetString ("andMess") + days5coins + " " + Dravevia.TextHandler.GetString ("coinsMess");
					}
					achievements [4].trophyPic.hiddenRecursive = false;
					achievements [4].textTitle.text = Dravevia.TextHandler.GetString ("day5Mess");
					achievements [4].textTask.text = mess;
					achievements [4].trophyPic.textureIndex = 0;
					if (todaynum >= 5) {
						achievements [4].trophyPic.textureIndex = 1;
					}

					// Rows sit 100 apart, at Y 140, 40, -60, -160 and -260.
					for (int u = 0; u < 5; u++) {
						achievements [u].trophyPic.localPositionY = 140f - u * 100f;
					}

					// Set again here even though START already chose WAITING_FOR_INPUT above.
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;

					// Cancel the local alerts for today if the player has started the game today
					LocalNotifications.instance.CancelAll();

					// Prepare the local notifications that arise if they abandon the game today
					PlayerProgress.SetupStandardLocalNotifications();

					break;
				// Quest-beaten screen. WAITING_FOR_INPUT plays most of it as a timed animation.
				case Popup.popupid.QUEST_BEATEN:
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_QUEST_BEATEN);
					//soundfx
					Sfx.instance.Play ("fanfare1");
					DisableLotsOfButtons ();
					TurnOffEverything ();
					// The close button is hidden, so the player leaves through continue once the
					// animation shows it.
					xButton.hiddenRecursive = true;
					popupTitle.text = Dravevia.TextHandler.GetString ("questbeatenMess");
					popupTitle.hiddenRecursive = false;
		
					bool newgroup = false;
					// Right after a quest is beaten, all three slots reading unbeaten means the
					// finished group has given way to a new one. The new quests are then made
					// beatable before anything is shown.
					if ((Quests.comp.hasPlayerBeatenQuestInSlot (0) == false) & (Quests.comp.hasPlayerBeatenQuestInSlot (1) == false) & (Quests.comp.hasPlayerBeatenQuestInSlot (2) == false)) {
						newgroup = true;
						Quests.comp.ensureCurrentQuestsAreBeatable ();
					}

					// advancement 0 shows one level below the usual quests / 3 + 1. For example,
					// with 6 beaten it shows level 2 instead of 3. On a rollover,
					// WAITING_FOR_INPUT later fades in the +1 level under newlevelMess.
					int advancement = 1;
					if (newgroup == true) {
						advancement = 0;
					}
					statsLabel [7].hidden = false;
					// Builds a key from statuslevel, the level number and Mess; for example, level
					// 3 gives statuslevel3Mess.
					string levelKey = "statuslevel" + (PlayerProgress.GetNumberOfQuestsBeaten () / 3 + advancement) + "Mess";
					statsDataLabel [7].text = Dravevia.TextHandler.GetString (levelKey);
					statsDataLabel [7].hidden = false;
					statsPanel.hidden = false;
					spacerAbar.hidden = false;
					// The yes/no page buttons and the text below belong to the skip-quest
					// confirmation; popuptext2 is left hidden here.
					page1ButtonText.text = Dravevia.TextHandler.GetString ("yesMess");
					page2ButtonText.text = Dravevia.TextHandler.GetString ("noMess");
					// The skip price comes from getCostPerQuest and is placed between two text
					// keys.
					popuptext2.text = Dravevia.TextHandler.GetString ("skipthisquestforMess") + PlayerProgress.getCostPerQuest () + " " + Dravevia.TextHandler.GetString ("coinsMess") + ": " + Dravevia.TextHandler.GetString ("areyousureMess");
					popuptext2.scale = new Vector2 (0.4f, 0.4f);
					popuptext2.localPositionY = -234;
					popuptext2.width = 350f;

		
					break;
				// Not-enough-coins screen, with one button at -50.
				case Popup.popupid.NOT_ENOUGH_COINS:
					DisableLotsOfButtons ();
					TurnOffEverything ();

					popupButton [0].hiddenRecursive = false;
					popupButton [0].localPositionY = -50f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("getmoreMess");
					popupTitle.text = Dravevia.TextHandler.GetString ("notenoughcoinsMess");
					popupTitle.hiddenRecursive = false;
					popupTitle.scale = new Vector2 (0.7f, 0.7f);
					popupTitle.localPositionY = 398f;
					// Before the one-time gift has been given (flag 0), the text offers
					// getGiftCoins and the button reads okMess instead of getmoreMess.
					if (PlayerProgress.Getgivenfreecoinsflag () == 0) {
						popuptext1.hiddenRecursive = false;
						popuptext1.localPositionY = 220f;
						popuptext1.text = Dravevia.TextHandler.GetString ("coinsgiftMess");
						popuptext1.text = popuptext1.text + PlayerProgress.getGiftCoins ();
						popuptext1.text = popuptext1.text + Dravevia.TextHandler.GetString ("coinsgift2Mess");
						popupLabel [0].text = Dravevia.TextHandler.GetString ("okMess");
					}
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_GET_MORE_COINS_POPUP_SHOWN);
					break;

				// Same layout as the coin case, with no gift offer.
				case Popup.popupid.NOT_ENOUGH_TOKENS:
					DisableLotsOfButtons ();
					TurnOffEverything ();

					popupButton [0].hiddenRecursive = false;
					popupButton [0].localPositionY = -50f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("getmoreMess");
					popupTitle.text = Dravevia.TextHandler.GetString ("notenoughtokensMess");
					popupTitle.hiddenRecursive = false;
					popupTitle.scale = new Vector2 (0.7f, 0.7f);
					popupTitle.localPositionY = 398f;
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_GET_MORE_TOKENS_POPUP_SHOWN);
					break;

				// Sale promotion. WAITING_FOR_INPUT adds a countdown, or hides everything once the
				// sale ends.
				case Popup.popupid.PROMOTE_THE_SALE:
					DisableLotsOfButtons ();
					TurnOffEverything ();

					popupButton [0].hiddenRecursive = false;
					popupButton [0].localPositionY = -90f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("takemetothestoreMess");
					// The label is shrunk so the long store text fits inside the button.
					popupLabel [0].scale = new Vector2 (0.575f, 0.575f);
					popupTitle.text = Dravevia.TextHandler.GetString ("salenowonMess");
					popupTitle.hiddenRecursive = false;
					popupTitle.scale = new Vector2 (0.7f, 0.7f);
					popupTitle.localPositionY = 398f;
					popuptext1.hiddenRecursive = false;
					popuptext1.localPositionY = 200;
		
					// Percentage choice. A coin-only sale uses the coin bonus, a sale on both uses
					// the token bonus, and otherwise the token bonus is used. A value of exactly
					// 100 replaces the line with bogofMess; for example, 50 gives 50 followed by
					// stockupMess.
					int saleperc = 0;
					if (Exchange.comp.AreCoinsOnSale ()) {
						popuptext1.text = Dravevia.TextHandler.GetString ("coinsonlysaleMess");
						saleperc = Exchange.comp.GetCoinsBonusPercentage ();
						if (Exchange.comp.AreTokensOnSale ()) {
							popuptext1.text = Dravevia.TextHandler.GetString ("coinsandtokenssaleMess");
							saleperc = Exchange.comp.GetTokensBonusPercentage ();
						}
					} else {
						popuptext1.text = Dravevia.TextHandler.GetString ("tokensonlysaleMess");
						saleperc = Exchange.comp.GetTokensBonusPercentage ();
					}
		
					popuptext2.text = "" + saleperc + Dravevia.TextHandler.GetString ("stockupMess");
					popuptext2.hiddenRecursive = false;
					popuptext2.localPositionY = 70f;
					if (saleperc == 100) {
						popuptext2.text = Dravevia.TextHandler.GetString ("bogofMess");
					}
					// The sale tag is lined up with button 0.
					saleLabelPicture [0].hiddenRecursive = false;
					saleLabelPicture [0].localPositionY = popupButton [0].localPositionY;
					saleLabelText [0].text = Dravevia.TextHandler.GetString ("saleMess");

					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_SALE_POPUP_SHOWN);

					// Pushes PROMOTE_THE_SALE. GOTO_MENU can rebuild it, with a plain storeMess
					// label and no analytics event.
					popupMenuArrayIndex++;
					popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PROMOTE_THE_SALE;

					break;

				// The special-offer popups 1 to 4 differ only in their text keys, their
				// SpecialOffer Extra value and their analytics event.
				case Popup.popupid.PROMOTE_SPECIALOFFER1:
					DisableLotsOfButtons ();
					TurnOffEverything ();

					popupButton [0].hiddenRecursive = false;
					popupButton [0].localPositionY = -90f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("takemetothestoreMess");
					popupLabel [0].scale = new Vector2 (0.575f, 0.575f);
					popupTitle.text = Dravevia.TextHandler.GetString ("specialofferMess");
					popupTitle.hiddenRecursive = false;
					popupTitle.scale = new Vector2 (0.7f, 0.7f);
					popupTitle.localPositionY = 398f;
					popuptext1.hiddenRecursive = false;
					popuptext1.localPositionY = 220;

					popuptext1.text = Dravevia.TextHandler.GetString ("specialoffer1Mess");

					// The offer's extra amount is placed between two text keys.
					popuptext1.text = popuptext1.text + PlayerProgress.SpecialOffer1Extra;
					popuptext1.text = popuptext1.text + Dravevia.TextHandler.GetString ("specialoffer1bMess");

					popuptext2.text = Dravevia.TextHandler.GetString ("specialoffer1cMess");

					popuptext2.hiddenRecursive = false;
					// The second line sits low, at -180, leaving room for WAITING_FOR_INPUT's
					// countdown at -230.
					popuptext2.localPositionY = -180f;
					saleLabelPicture [0].hiddenRecursive = false;
					saleLabelPicture [0].localPositionY = popupButton [0].localPositionY;
					saleLabelText [0].text = Dravevia.TextHandler.GetString ("specialofferMess");
					saleLabelText [0].localPositionY = 30f;

					// Records that offer 1 was shown. GOTO_MENU rebuilds it without recording
					// again.
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_SPECIALOFFER1_POPUP_SHOWN);

					popupMenuArrayIndex++;
					popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PROMOTE_SPECIALOFFER1;

					break;
				// Same as offer 1, with the keys and extra value for offer 2.
				case Popup.popupid.PROMOTE_SPECIALOFFER2:
					DisableLotsOfButtons ();
					TurnOffEverything ();

					popupButton [0].hiddenRecursive = false;
					popupButton [0].localPositionY = -90f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("takemetothestoreMess");
					popupLabel [0].scale = new Vector2 (0.575f, 0.575f);
					popupTitle.text = Dravevia.TextHandler.GetString ("specialofferMess");
					popupTitle.hiddenRecursive = false;
					popupTitle.scale = new Vector2 (0.7f, 0.7f);
					popupTitle.localPositionY = 398f;
					popuptext1.hiddenRecursive = false;
					popuptext1.localPositionY = 220;

					popuptext1.text = Dravevia.TextHandler.GetString ("specialoffer2Mess");
					popuptext1.text = popuptext1.text + PlayerProgress.SpecialOffer2Extra;
					popuptext1.text = popuptext1.text + Dravevia.TextHandler.GetString ("specialoffer2bMess");

					popuptext2.text = Dravevia.TextHandler.GetString ("specialoffer2cMess");

					popuptext2.hiddenRecursive = false;
					popuptext2.localPositionY = -180f;
					saleLabelPicture [0].hiddenRecursive = false;
					saleLabelPicture [0].localPositionY = popupButton [0].localPositionY;
					saleLabelText [0].text = Dravevia.TextHandler.GetString ("specialofferMess");
					saleLabelText [0].localPositionY = 30f;

					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_SPECIALOFFER2_POPUP_SHOWN);

					popupMenuArrayIndex++;
					popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PROMOTE_SPECIALOFFER2;
					break;
				// Same as offer 1, with the keys and extra value for offer 3.
				case Popup.popupid.PROMOTE_SPECIALOFFER3:
					DisableLotsOfButtons ();
					TurnOffEverything ();

					popupButton [0].hiddenRecursive = false;
					popupButton [0].localPositionY = -90f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("takemetothestoreMess");
					popupLabel [0].scale = new Vector2 (0.575f, 0.575f);
					popupTitle.text = Dravevia.TextHandler.GetString ("specialofferMess");
					popupTitle.hiddenRecursive = false;
					popupTitle.scale = new Vector2 (0.7f, 0.7f);
					popupTitle.localPositionY = 398f;
					popuptext1.hiddenRecursive = false;
					popuptext1.localPositionY = 220;

					popuptext1.text = Dravevia.TextHandler.GetString ("specialoffer3Mess");
					popuptext1.text = popuptext1.text + PlayerProgress.SpecialOffer3Extra;
					popuptext1.text = popuptext1.text + Dravevia.TextHandler.GetString ("specialoffer3bMess");

					popuptext2.text = Dravevia.TextHandler.GetString ("specialoffer3cMess");

					popuptext2.hiddenRecursive = false;
					popuptext2.localPositionY = -180f;
					saleLabelPicture [0].hiddenRecursive = false;
					saleLabelPicture [0].localPositionY = popupButton [0].localPositionY;
					saleLabelText [0].text = Dravevia.TextHandler.GetString ("specialofferMess");
					saleLabelText [0].localPositionY = 30f;

					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_SPECIALOFFER3_POPUP_SHOWN);

					popupMenuArrayIndex++;
					popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PROMOTE_SPECIALOFFER3;

					break;
				// Same as offer 1, with the keys and extra value for offer 4.
				case Popup.popupid.PROMOTE_SPECIALOFFER4:
					DisableLotsOfButtons ();
					TurnOffEverything ();

					popupButton [0].hiddenRecursive = false;
					popupButton [0].localPositionY = -90f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("takemetothestoreMess");
					popupLabel [0].scale = new Vector2 (0.575f, 0.575f);
					popupTitle.text = Dravevia.TextHandler.GetString ("specialofferMess");
					popupTitle.hiddenRecursive = false;
					popupTitle.scale = new Vector2 (0.7f, 0.7f);
					popupTitle.localPositionY = 398f;
					popuptext1.hiddenRecursive = false;
					popuptext1.localPositionY = 220;

					popuptext1.text = Dravevia.TextHandler.GetString ("specialoffer4Mess");
					popuptext1.text = popuptext1.text + PlayerProgress.SpecialOffer4Extra;
					popuptext1.text = popuptext1.text + Dravevia.TextHandler.GetString ("specialoffer4bMess");

					popuptext2.text = Dravevia.TextHandler.GetString ("specialoffer4cMess");

					popuptext2.hiddenRecursive = false;
					popuptext2.localPositionY = -180f;
					saleLabelPicture [0].hiddenRecursive = false;
					saleLabelPicture [0].localPositionY = popupButton [0].localPositionY;
					saleLabelText [0].text = Dravevia.TextHandler.GetString ("specialofferMess");
					saleLabelText [0].localPositionY = 30f;

					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_SPECIALOFFER4_POPUP_SHOWN);

					popupMenuArrayIndex++;
					popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PROMOTE_SPECIALOFFER4;

					break;
				// Confirms a hint. OK is button 1 at -50, above cancel, button 0 at -190.
				case Popup.popupid.USE_SHOW_A_LETTER:
					DisableLotsOfButtons ();
					TurnOffEverything ();

					popupButton [0].hiddenRecursive = false;
					popupButton [1].hiddenRecursive = false;
					popupButton [0].localPositionY = -190f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("cancelMess");
					popupButton [1].localPositionY = -50f;
					popupLabel [1].text = Dravevia.TextHandler.GetString ("okMess");
					popupTitle.hiddenRecursive = false;
					popupTitle.text = Dravevia.TextHandler.GetString ("usehintMess");
					popuptext2.hiddenRecursive = false;
					// Cost line built from getcostperreveal, followed by the coins unit.
					popuptext2.text = Dravevia.TextHandler.GetString ("costMess") + " " + PlayerProgress.getcostperreveal () + " " + Dravevia.TextHandler.GetString ("coinsMess");
					popuptext2.localPositionY = 140f;
					popuptext2.scale = new Vector2 (0.8f, 0.8f);
					popuptext3.hiddenRecursive = false;
					popuptext3.text = Dravevia.TextHandler.GetString ("presshintMess");
					popuptext3.localPositionY = 250f;
					popuptext3.scale = new Vector2 (0.6f, 0.6f);
					break;
				// Confirms the remove-letters action, laid out like the hint popup with its own
				// cost from getcostperbin.
				case Popup.popupid.USE_REMOVE_LETTERS:
					DisableLotsOfButtons ();
					TurnOffEverything ();

					popupButton [0].hiddenRecursive = false;
					popupButton [1].hiddenRecursive = false;
					popupButton [0].localPositionY = -190f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("cancelMess");
					popupButton [1].localPositionY = -50f;
					popupLabel [1].text = Dravevia.TextHandler.GetString ("okMess");
					popupTitle.hiddenRecursive = false;
					popupTitle.text = Dravevia.TextHandler.GetString ("usegoldengridMess");
					popuptext2.hiddenRecursive = false;
					// Cost line built from getcostperbin, followed by the coins unit.
					popuptext2.text = Dravevia.TextHandler.GetString ("costMess") + " " + PlayerProgress.getcostperbin () + " " + Dravevia.TextHandler.GetString ("coinsMess");
					popuptext2.localPositionY = 140f;
					popuptext2.scale = new Vector2 (0.8f, 0.8f);
					popuptext3.hiddenRecursive = false;
					popuptext3.text = Dravevia.TextHandler.GetString ("pressGGMess");
					popuptext3.localPositionY = 220f;
					popuptext3.scale = new Vector2 (0.55f, 0.55f);
					break;
				// Specials store opened directly. Same build as GOTO_MENU's STORE_SPECIALS, except
				// the stack is reset to hold only this screen.
				case Popup.popupid.STORE_SPECIALS:
					DisableLotsOfButtons (); 
					TurnOffEverything ();
					// The store is the first menu, which a wait for products returns to.
					popupMenuArrayIndex = 0;
					popupMenuArray [popupMenuArrayIndex] = Popup.popupid.STORE_SPECIALS;
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_SPECIALS_MENU_CLICKED);
					// If products are not loaded and no retry is pending, a request starts when
					// none has run or the last one failed. If it is then in flight, a please-wait
					// entry is pushed and the break leaves the case with the store unbuilt.
					if (Example.comp.doWeHaveOurProducts () == false) {		
						if (!tryProductsAgain) {
							if ((Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_NONE) || (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_FAIL)) {
								Example.comp.doRequestProducts ();
							}
							if (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS) {
								//Need to wait for a product request to progress
								//We need to request products first
								popupMenuArrayIndex++;
								// PRE_STORE_SPECIALS sits above the store in the stack. When
								// WAITING_FOR_INPUT sees tryProductsAgain, it pops this entry and
								// rewrites the slot below, so the store is built again.
								popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PRE_STORE_SPECIALS;

								// GOTO_MENU runs next frame and shows the please-wait screen.
								popupStatus = Popup.popupstatus.GOTO_MENU;
								break;
							}
						}
					}

					backButton.hidden = true;
					popupTitle.hiddenRecursive = false;
					popupTitle.text = Dravevia.TextHandler.GetString ("specialsMess");

					float boxh = 190f;	
					int num = 0;
					int numoff = 0;
					int nummax = 2;

					//Change button text to what we have from the store, which has added price on to name 
					CoinDoublerButton.hiddenRecursive = false;
					// Both special buttons are shown first. They are locked below if products are
					// missing or the item is already owned.
					RemoveAdsButton.hiddenRecursive = false;

					// Two passes, with num equal to j. Pass 0 fills the coin doubler widgets and
					// pass 1 the remove-ads widgets.
					for (int j = numoff; j < nummax; j++) {
						if (Example.comp.doWeHaveOurProducts () == false) {
							//Lock the buttons if we don't have IAP products		
							if (num == 0) {
								// With no products loaded, each button is locked so it cannot
								// start a purchase.
								CoinDoublerButton.locked = true;
							} else {
								RemoveAdsButton.locked = true;
							}
						}
		
						// The pack name goes into the price text for now; the closed or buy text
						// below replaces it.
						stpos = Exchange.comp.GetItemNameForSpecialNumber (j, 0); //For pack string
						ptpos = Exchange.comp.GetItemIDForSpecialNumber (j);
						if (num == 0)
							coindoublerpricetext.text = Dravevia.TextHandler.GetString (stpos);
						else 
							removeadspricetext.text = Dravevia.TextHandler.GetString (stpos);			

						// The description line shows the pack's second name string when products
						// are loaded, or when that item is already owned even without products.
						// Otherwise it shows unabletoconnectMess.
						bool doit = Example.comp.doWeHaveOurProducts ();
						if ((ptpos == "wbcw.iap.special.coindoubler")&(PlayerProgress.GetCoinDoubler ()==1)) {
							doit = true;
						}
						if ((ptpos == "wbcw.iap.special.removeads")&(PlayerProgress.GetNoAdverts ()==1)) {
							doit = true;
						}

						if (doit) {
							stpos = Exchange.comp.GetItemNameForSpecialNumber (j, 1);
							if (num == 0)
								coindoublertext2.text = Dravevia.TextHandler.GetString (stpos);
							else 
								removeadstext2.text = Dravevia.TextHandler.GetString (stpos);

						} else {
							if (num == 0) {
								coindoublertext2.text = Dravevia.TextHandler.GetString ("unabletoconnectMess");
							} else {
								removeadstext2.text = Dravevia.TextHandler.GetString ("unabletoconnectMess");							
							}
						}
			
			
						// Searches Example.comp.allProducts linearly for the item's id, bounded by
						// Exchange.comp.HowManyItems. priceString stays empty when nothing
						// matches.
						priceString = "";
						stpos = Exchange.comp.GetItemIDForSpecialNumber(j);
						if (Example.comp.doWeHaveOurProducts () == true) {		
							for (int i = 0; i < Exchange.comp.HowManyItems (); i++) {			
								if (stpos == Example.comp.allProducts [i].id) {
									priceString = Example.comp.allProducts [i].formattedPrice;
									break;
								}
							}
						}
		

						//Make the buttons say an appropriate message if we don't have IAP products
						if (Example.comp.doWeHaveOurProducts () == false) {		
							// Without products the price text reads closedMess; otherwise it reads
							// buyMess followed by the store's formatted price.
							if (num == 0)
								coindoublerpricetext.text = Dravevia.TextHandler.GetString ("closedMess");
							else
								removeadspricetext.text = Dravevia.TextHandler.GetString ("closedMess");
						} else {
							if (num == 0)
								coindoublerpricetext.text = Dravevia.TextHandler.GetString ("buyMess") + priceString;
							else
								removeadspricetext.text = Dravevia.TextHandler.GetString ("buyMess") + priceString;
						}	



						//Lock the buttons of items already purchased
						if ((stpos == "wbcw.iap.special.coindoubler")&(PlayerProgress.GetCoinDoubler () == 1)) {
							// An owned item is locked and marked purchasedMess. Its price label
							// switches to texture 1 in green, placed 100 right of and 60 below the
							// button, and its text is hidden.
							CoinDoublerButton.locked = true;
							coindoublerpricetext.text = Dravevia.TextHandler.GetString ("purchasedMess");
							priceLabelPicture [num].localPositionX = CoinDoublerButton.localPositionX + 100f;
							priceLabelPicture [num].localPositionY = CoinDoublerButton.localPositionY - 60f;
							priceLabelPicture [num].textureIndex = 1;
							priceLabelPicture [num].hiddenRecursive = false;
							priceLabelPicture [num].colour = Color.green;
							priceLabelText [num].hidden = true;
						}
						// Same ownership marking for remove-ads, using price label index num.
						if ((stpos == "wbcw.iap.special.removeads")&(PlayerProgress.GetNoAdverts () == 1)) {
							RemoveAdsButton.locked = true;
							removeadspricetext.text = Dravevia.TextHandler.GetString ("purchasedMess");
							priceLabelPicture [num].localPositionX = RemoveAdsButton.localPositionX + 100f;
							priceLabelPicture [num].localPositionY = RemoveAdsButton.localPositionY - 60f;
							priceLabelPicture [num].textureIndex = 1;
							priceLabelPicture [num].hiddenRecursive = false;
							priceLabelPicture [num].colour = Color.green;
							priceLabelText [num].hidden = true;
						}
						num++;
					}
	

					popupButton [2].localPositionY = -50f;
					popupButton [2].hiddenRecursive = false;
					popupLabel [2].text = Dravevia.TextHandler.GetString ("restorepurchasesMess");
					if (Example.comp.doWeHaveOurProducts () == false) {		
						popupButton [2].locked = true;
					}
					popupButton [2].hiddenRecursive = true;
	
					break;

				// Section-unlock prompt. It is also pushed, and the same check runs again every
				// frame in WAITING_FOR_INPUT.
				case Popup.popupid.SECTION_LOCKED:
					DisableLotsOfButtons ();
					TurnOffEverything ();
		
		
					popupTitle.text = Dravevia.TextHandler.GetString ("opensectionMess");
					popupTitle.hiddenRecursive = false;
					popuptext2.hiddenRecursive = false;
					popuptext1.hiddenRecursive = false;
					popuptext1.text = Dravevia.TextHandler.GetString ("doyouwanttounlockMess");
					popuptext1.localPositionY = 250f;
					popuptext2.localPositionY = 170f;
					// The section asked about is the first entry of Grid.comp.validGrids.
					int gridNum = Grid.comp.validGrids [0];
	
					int cost = TextDataCreator.comp.getTokenCost (gridNum);
	
					popuptext2.text = Dravevia.TextHandler.GetString ("costMess") + " " + cost + " ";
					// The plural unit is used only above 1, so a cost of 0 or 1 reads tokenMess.
					if (cost > 1) {
						popuptext2.text = popuptext2.text + Dravevia.TextHandler.GetString ("tokensMess");
					} else {
						popuptext2.text = popuptext2.text + Dravevia.TextHandler.GetString ("tokenMess");
					}
					popuptext2.scale = new Vector2 (0.8f, 0.8f);
					// Short-of-tokens test. It is true when the player has fewer tokens than the
					// cost and is below the regeneration cap, or when tokens and cap are both
					// zero. For example, 2 tokens, cost 3, cap 5 leads to buy more. But 5 tokens,
					// cost 8, cap 5 takes the OK/cancel branch, because tokens are not below the
					// cap.
					if (((PlayerProgress.GetTokens () < cost) & (PlayerProgress.GetTokens () < PlayerProgress.getMaxRegenTokens ())) | ((PlayerProgress.GetTokens () == 0) & (PlayerProgress.getMaxRegenTokens () == 0))) {
						popupLabel [1].text = Dravevia.TextHandler.GetString ("buymoreMess");
						popupButton [1].hiddenRecursive = false;
						popupButton [1].localPositionY = -310f; 
						popuptext3.text = Dravevia.TextHandler.GetString ("youdonthaveenoughMess");
						popuptext3.hiddenRecursive = false;
						// Seconds since local midnight; for example 01:02:03 gives 3723.
						System.DateTime now = System.DateTime.Now;
						int seconds = now.Second;
						seconds += (now.Minute * 60);
						seconds += ((now.Hour * 60) * 60);
						// Time until the next token: getTokenTime minus the seconds since
						// midnight. For example, 4000 minus 3723 leaves 277 for makeatimestring.
						seconds = PlayerProgress.getTokenTime () - seconds;
						string timeText = PlayerProgress.makeatimestring (seconds);
						// The trailing comma leads into the line below, which ends in buy now.
						popuptext4.text = Dravevia.TextHandler.GetString ("newtokeninMess") + timeText + ",";
						popuptext4.hiddenRecursive = false;
						//Watching adverts for free tokens is turned off
						bool adTokensOn = false;
						if ((PlayerProgress.GetNumFreeTokensFromWatchingAd () > 0) & (adTokensOn)) {
							popuptext5.text = Dravevia.TextHandler.GetString ("orgainfreeMess");
							popuptext6.localPositionY = -165f;
							popuptext6.text = Dravevia.TextHandler.GetString ("orbuymorenowMess");
							popuptext5.hiddenRecursive = false;
							popuptext6.hiddenRecursive = false;
						} else {
							popuptext5.text = Dravevia.TextHandler.GetString ("orbuymorenowMess");
							popuptext5.hiddenRecursive = false;
						}
						if ((PlayerProgress.GetNumFreeTokensFromWatchingAd () > 0) & (adTokensOn)) {
							popupButton [2].hiddenRecursive = false;
							popupButton [2].localPositionY = -145f; 
							popupLabel [2].scale = new Vector2 (0.5f, 0.5f);
							popupLabel [2].text = Dravevia.TextHandler.GetString ("watchaddMess");
							popupLabel2 [2].text = Dravevia.TextHandler.GetString ("freetokensMess");
							popupLabel2 [2].scale = new Vector2 (0.37f, 0.37f);
						}

					} else {
						// Enough tokens: OK sits at -170 and cancel at -310.
						popupLabel [1].text = Dravevia.TextHandler.GetString ("okMess");
						popupButton [1].hiddenRecursive = false;
						popupButton [1].localPositionY = -170f; 
						popupButton [2].hiddenRecursive = false;
						popupLabel [2].text = Dravevia.TextHandler.GetString ("cancelMess");
						popupButton [2].localPositionY = -310f; 
					}
		
					// Pushes SECTION_LOCKED, so the per-frame rule in WAITING_FOR_INPUT and the
					// GOTO_MENU rebuild both apply.
					popupMenuArrayIndex++;
					popupMenuArray [popupMenuArrayIndex] = Popup.popupid.SECTION_LOCKED;

					break;
				// Every achievement popup id shares one screen. Which achievement is shown comes
				// from currentAchievement, taken from the queue.
				case Popup.popupid.ACHIEVEMENT_STARTWITHA:
				case Popup.popupid.ACHIEVEMENT_ENDWITHE:
				case Popup.popupid.ACHIEVEMENT_3LETTERS:
				case Popup.popupid.ACHIEVEMENT_11LETTERS:
				case Popup.popupid.ACHIEVEMENT_X_WORDS_FOUND:
				case Popup.popupid.ACHIEVEMENT_X_SECTIONS_FOUND:
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_ACHIEVEMENT_COMPLETED);
					//soundfx
					Sfx.instance.Play ("fanfare2");
					DisableLotsOfButtons ();
					TurnOffEverything ();
					// The special background is shown and spins in WAITING_FOR_INPUT.
					specialbackground.hidden = false;

					popupButton [0].hiddenRecursive = false;
					popupButton [0].localPositionY = -250f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("continueMess");
					popupButton [0].hiddenRecursive = false;
					popupTitle.text = Dravevia.TextHandler.GetString ("achievementMess");
					popupTitle.hiddenRecursive = false;
					popuptext2.hiddenRecursive = false;
					// currentAchievement indexes Achievements.comp.achievements. Its title key
					// fills popuptext2 and its task2 key fills popuptext3.
					string titlestring = Achievements.comp.achievements [currentAchievement].title;
					popuptext2.text = Dravevia.TextHandler.GetString (titlestring);
					popuptext2.scale = new Vector2 (0.6f, 0.6f);
					popuptext2.localPositionY = 140f;
		
					popuptext3.hiddenRecursive = false;
					titlestring = Achievements.comp.achievements [currentAchievement].task2;
					popuptext3.text = Dravevia.TextHandler.GetString (titlestring);
					popuptext3.scale = new Vector2 (0.5f, 0.5f);
		
					//Achievements to report
					string[] achievementstoreport = new string[10] {"wbcw_ach_upandrunning", "wbcw_ach_makingprogress", 
		"wbcw_ach_aforaction", "wbcw_ach_littlewords", "wbcw_ach_bigwords", 
		"wbcw_ach_sectionmaster", "wbcw_ach_wordmaster", "wbcw_ach_eattheend", "wbcw_ach_wordexpert", "wbcw_ach_sectionexpert"};
					int reportIndex = 0;
					// reportIndex ends as currentAchievement capped at 20. It indexes the 10-entry report
					// array.
					for (int i = 0; i < 20; i++) {
						if (i >= currentAchievement) {
							continue;
						}
						reportIndex++;
					}
					// Refreshes Achievements.achievementPerCent so the value reported just below
					// is current.
					Achievements.comp.getAchievementPerCent ();
					// Sends the chosen id and its percentage to SocialGamingManager.
					SocialGamingManager.system.ReportAchievement (achievementstoreport [reportIndex], Achievements.achievementPerCent [reportIndex]);
					break;			
				// Each of the direct entry points below resets the stack to hold only its own
				// screen, in slot 0, and hides the back button. It then hands off to GOTO_MENU,
				// which builds that screen.
				case Popup.popupid.STORE_COINS:
					DisableLotsOfButtons ();
					TurnOffEverything ();
					backButton.hidden = true;
					popupMenuArrayIndex = 0;
					popupMenuArray [popupMenuArrayIndex] = Popup.popupid.STORE_COINS;

					// GOTO_MENU runs next frame and draws the coin store from slot 0.
					popupStatus = Popup.popupstatus.GOTO_MENU;
					break;

				// Direct entry to the token store, handled like the coin store.
				case Popup.popupid.STORE_TOKENS:
					DisableLotsOfButtons ();
					TurnOffEverything ();

					backButton.hidden = true;
					popupMenuArrayIndex = 0;
					popupMenuArray [popupMenuArrayIndex] = Popup.popupid.STORE_TOKENS;

					popupStatus = Popup.popupstatus.GOTO_MENU;
					break;

				// Direct entry to the progress menu.
				case Popup.popupid.PROFILE_MENU:
					DisableLotsOfButtons ();
					TurnOffEverything ();

					backButton.hidden = true;
					popupMenuArrayIndex = 0;
					popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PROFILE_MENU;
					popupStatus = Popup.popupstatus.GOTO_MENU;
					break;
				// Direct entry to the stats page. GOTO_MENU's PROFILE_STATS hides back at index 0.
				case Popup.popupid.PROFILE_STATS:
					DisableLotsOfButtons ();
					TurnOffEverything ();

					backButton.hidden = true;
					popupMenuArrayIndex = 0;
					popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PROFILE_STATS;
					popupStatus = Popup.popupstatus.GOTO_MENU;
					break;

				// Any other id gets only the reset above and then waits for input.
				default:
					break;
				}
				break;

			// Runs every frame while a screen is up. It does the shared animations first, then
			// per-id polling or animation keyed off popupID.
			case Popup.popupstatus.WAITING_FOR_INPUT:

				//Spin the milestone background
				popupTimer += Time.deltaTime;
				// popupTimer has just advanced by deltaTime. The special background turns by 5 per
				// second.
				specialbackground.localRotation += Time.deltaTime * 5f;

				// Sale tags swing between -15 and +15 following sin(Time.time * 5).
				float timc = Mathf.Sin (Time.time * 5f);
				timc = timc * 15;
				//Special coins bonus item sparkling...
				for (int i = 0; i < 5; i++) {
					// Five sale labels are rotated whether they are visible or not.
					saleLabelPicture [i].localRotation = timc;
				}


				// Checks unread notifications about once a second. The < 0 test resets the
				// accumulator if it is ever negative.
				if (includehelpbutton) {
					helppolldelay += Time.deltaTime;
					if (helppolldelay > 1f || helppolldelay < 0f) {
						helppolldelay = 0f;
						if (Common.HS.Instance.GetLocalUnreadNotificationCount () == 0) {
							popuphelpexclamation.hidden = true;
						} else {
							popuphelpexclamation.hidden = false;
						}
					}
				}

				switch (popupID) {
				// Waits for the more-apps screen to finish. It then rewrites the entry below the
				// top to MAIN_GAME_PAUSE and rebuilds it through GOTO_MENU, showing the frame
				// again.
				case Popup.popupid.MORE_GAMES:
					//Chartboost catch
					if (Example.comp.showingCBMoreAppsCompletedFlag == true) {
						// On isAmazonBuild, AndroidQuit.morePressed is cleared when the more-apps
						// screen ends.
						if (AndroidUtils.isAmazonBuild) {
							AndroidQuit.morePressed = false;
						}
						popupMenuArrayIndex--;
						popupMenuArray [popupMenuArrayIndex] = Popup.popupid.MAIN_GAME_PAUSE;
						popupContainer.hiddenRecursive = false;
						popupStatus = Popup.popupstatus.GOTO_MENU;
					}
					break;
				// The interstitial popup ends as soon as the completion flag turns true; there is
				// nothing to rebuild.
				case Popup.popupid.SHOWING_CHARTBOOST:
					//Chartboost catch
					if (Example.comp.showingCBMainInterstitialCompletedFlag == true) {
						popupStatus = Popup.popupstatus.DISMISS_POPUP;
					}
					break;
				// Once the video finishes, pops back to the screen below and rebuilds it, hiding
				// the help mark, special background and back button it may have left.
				case Popup.popupid.SHOWING_ADVERT:
					//Advert catch
					if (Example.comp.showingFAAFullscreenCompletedFlag == true) {
						popupContainer.hiddenRecursive = false;
						popupMenuArrayIndex--;
						// popupID is set right away, and GOTO_MENU sets it again when the screen
						// is built.
						popupID = popupMenuArray [popupMenuArrayIndex];
						popupStatus = Popup.popupstatus.GOTO_MENU;
						popuphelpexclamation.hidden = true;
						specialbackground.hidden = true;
						backButton.hidden = true;
					}
					break;
				// Please-wait screens poll tryProductsAgain. Once it is set, they pop the wait
				// entry and write the real store id into the slot below. Because tryProductsAgain
				// is then true, that store build does not ask for products again.
				case Popup.popupid.PRE_STORE_COINS:
				case Popup.popupid.PRE_STORE_TOKENS:
				case Popup.popupid.PRE_STORE_SPECIALS:
					//We had to wait until some starting products info was obtained... 
					if (tryProductsAgain == true) {
						popupMenuArrayIndex--;
						//Terminate our predecessor though...
						if (popupID == Popup.popupid.PRE_STORE_COINS) {
							popupMenuArray [popupMenuArrayIndex] = Popup.popupid.STORE_COINS;
						}
						if (popupID == Popup.popupid.PRE_STORE_TOKENS) {
							popupMenuArray [popupMenuArrayIndex] = Popup.popupid.STORE_TOKENS;
						}
						if (popupID == Popup.popupid.PRE_STORE_SPECIALS) {
							popupMenuArray [popupMenuArrayIndex] = Popup.popupid.STORE_SPECIALS;
						}
						popupStatus = Popup.popupstatus.GOTO_MENU;
					}
					break;
				// Waits for the restore callback. Whatever the result, the top stack entry is
				// replaced rather than pushed, and GOTO_MENU shows the result screen.
				case Popup.popupid.PURCHASE_RESTORE_PROCESSING:

					if (Example.comp.requestRestoreOK == true) {
						if (Example.comp.requestRestoreResult == false) {
							popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PURCHASE_RESTORE_FAIL;
							popupStatus = Popup.popupstatus.GOTO_MENU;
						}
						if (Example.comp.requestRestoreResult == true) {
							popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PURCHASE_RESTORE_SUCCESS;
							popupStatus = Popup.popupstatus.GOTO_MENU;
							// Restarts the list that PURCHASE_RESTORE_SUCCESS draws, one row per
							// restored product id; at most two entries are filled here.
							numPurchasesRestored = 0;

							if (Example.comp.didWeRestore ("wbcw.iap.special.coindoubler") == true) {
								//Set the flag
								PlayerProgress.SetCoinDoubler ();
								// The product id string stored here is what
								// PURCHASE_RESTORE_SUCCESS later looks up with
								// getNameStringFromProductID.
								restoreNameStringID [numPurchasesRestored] = "wbcw.iap.special.coindoubler";
								numPurchasesRestored++;
							}
							if (Example.comp.didWeRestore ("wbcw.iap.special.removeads") == true) {
								//Set the flag
								PlayerProgress.SetNoAdverts ();
								restoreNameStringID [numPurchasesRestored] = "wbcw.iap.special.removeads";
								numPurchasesRestored++;
								// A restored remove-ads purchase also removes the banner at once
								// and refreshes the grid titles.
								Example.comp.RemoveBannerAd ();
								Titles.comp.updateGridTitles ();
							}
						}
					}
					break;
				// whichSpecialPack 0 is the coin doubler and 1 is remove-ads, matching
				// PURCHASE_SPECIALS_SUCCESS.
				case Popup.popupid.PURCHASE_SPECIALS_PROCESSING:


					// Once requestPurchaseOK is set, one of the three results replaces the top
					// entry and the state moves to GOTO_MENU. This case therefore runs only once
					// per purchase, and the item is granted exactly once.
					if (Example.comp.requestPurchaseOK == true) {
						if (Example.comp.requestPurchaseResult == IAP.PurchaseResult.Cancelled) {
							popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PURCHASE_CANCELLED;
							popupStatus = Popup.popupstatus.GOTO_MENU;
						}
						if (Example.comp.requestPurchaseResult == IAP.PurchaseResult.Failed) {
							popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PURCHASE_FAIL;
							popupStatus = Popup.popupstatus.GOTO_MENU;
						}
						if (Example.comp.requestPurchaseResult == IAP.PurchaseResult.Success) {
							popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PURCHASE_SPECIALS_SUCCESS;
							popupStatus = Popup.popupstatus.GOTO_MENU;
							if (whichSpecialPack == 0) {
								PlayerProgress.SetCoinDoubler ();
								// Saves preferences right after the flag is set, so the purchase
								// is written before anything else happens.
								PlayerProgress.ForcePrefsSave ();
							}
							if (whichSpecialPack == 1) {
								PlayerProgress.SetNoAdverts ();
								PlayerProgress.ForcePrefsSave ();
								// Remove-ads also takes the banner off screen and refreshes the
								// grid titles at once.
								Example.comp.RemoveBannerAd ();
								Titles.comp.updateGridTitles ();
							}
						}
					}
					break;

				// Token purchase; same result handling as the specials purchase.
				case Popup.popupid.PURCHASE_TOKENS_PROCESSING:


					if (Example.comp.requestPurchaseOK == true) {
						if (Example.comp.requestPurchaseResult == IAP.PurchaseResult.Cancelled) {
							popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PURCHASE_CANCELLED;
							popupStatus = Popup.popupstatus.GOTO_MENU;
						}
						if (Example.comp.requestPurchaseResult == IAP.PurchaseResult.Failed) {
							popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PURCHASE_FAIL;
							popupStatus = Popup.popupstatus.GOTO_MENU;
						}
						if (Example.comp.requestPurchaseResult == IAP.PurchaseResult.Success) {
							popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PURCHASE_TOKENS_SUCCESS;
							popupStatus = Popup.popupstatus.GOTO_MENU;

							// Adds the pack's tokens to the balance, adds its price tier to the
							// lifetime purchase value, logs the amount and forces a save. The
							// success screen then reads the same pack's figures for display.
							int numtokenstogive = Exchange.comp.GetTokensForItemNumber (whichTokenPack);
							PlayerProgress.SetTokens (PlayerProgress.GetTokens () + numtokenstogive);	
							PlayerProgress.AddtolifetimeIAPvalue (Exchange.comp.GetIntegerPriceTierForTokensPackNumber (whichTokenPack));
							PlayerProgress.LogTokensPurchase (numtokenstogive);
							PlayerProgress.ForcePrefsSave ();
						}
					}
					break;

				// Coin purchase; same result handling as the token purchase.
				case Popup.popupid.PURCHASE_COINS_PROCESSING:

					if (Example.comp.requestPurchaseOK == true) {
						if (Example.comp.requestPurchaseResult == IAP.PurchaseResult.Cancelled) {
							popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PURCHASE_CANCELLED;
							popupStatus = Popup.popupstatus.GOTO_MENU;
						}
						if (Example.comp.requestPurchaseResult == IAP.PurchaseResult.Failed) {
							popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PURCHASE_FAIL;
							popupStatus = Popup.popupstatus.GOTO_MENU;
						}
						if (Example.comp.requestPurchaseResult == IAP.PurchaseResult.Success) {
							popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PURCHASE_COINS_SUCCESS;
							popupStatus = Popup.popupstatus.GOTO_MENU;

							int numcoinstogive = Exchange.comp.GetCoinsForItemNumber (whichCoinPack);					
							PlayerProgress.SetCoins (PlayerProgress.GetCoins () + numcoinstogive);
							// Keeps the displayed coin count equal to the real one, and
							// UpDateVCText redraws it.
							PlayerProgress.SetCoinsShowing (PlayerProgress.GetCoins ());
						
							// The coin pack's price tier is added to both the overall and the
							// coins-only lifetime values.
							PlayerProgress.AddtolifetimeIAPvalue (Exchange.comp.GetIntegerPriceTierForCoinsPackNumber (whichCoinPack));
							PlayerProgress.AddtolifetimeCoinsIAPvalue (Exchange.comp.GetIntegerPriceTierForCoinsPackNumber (whichCoinPack));

							PlayerProgress.LogCoinsPurchase (numcoinstogive);
							PlayerProgress.ForcePrefsSave ();
							Info.comp.UpDateVCText ();
						}
					}
					break;


				// Sale promotion held open: redraws the countdown each frame while a sale runs.
				case Popup.popupid.PROMOTE_THE_SALE:
					//Add in the final sale time left here...
					if (Exchange.comp.AreCoinsOnSale () || Exchange.comp.AreTokensOnSale ()) {
						int timeshow1 = (1 + PlayerProgress.SaleEndDate) * 86400;

						System.DateTime t1;
						t1 = System.DateTime.Now;
						int timeshow2 = (10000 * t1.Year + 100 * t1.Month + t1.Day) * 86400 + t1.TimeOfDay.Hours * 60 * 60 + t1.TimeOfDay.Minutes * 60 + t1.TimeOfDay.Seconds;
						timeshow1 -= timeshow2;
						popuptext3.text = PlayerProgress.makeatimestring (timeshow1);
						popuptext3.hiddenRecursive = false;
						popuptext3.localPositionY = -230;
					} else {
						// If the sale ends while the popup is open, the offer text, button and
						// tags are hidden and saleendedMess is shown.
						popuptext3.text = Dravevia.TextHandler.GetString ("saleendedMess");
						popuptext3.hiddenRecursive = false;
						popuptext2.hiddenRecursive = true;
						popuptext1.hiddenRecursive = true;
						popupButton [0].hiddenRecursive = true;
						saleLabelPicture [0].hiddenRecursive = true;
						saleLabelPicture [1].hiddenRecursive = true;
					}
					break;

				// Offer promotions held open: redraw the countdown or show that the offer ended.
				case Popup.popupid.PROMOTE_SPECIALOFFER1:
				case Popup.popupid.PROMOTE_SPECIALOFFER2:
				case Popup.popupid.PROMOTE_SPECIALOFFER3:
				case Popup.popupid.PROMOTE_SPECIALOFFER4:

					if (Exchange.comp.AreCoinsOnSpecialOffer () || Exchange.comp.AreTokensOnSpecialOffer ()) {
						// Seconds left is SpecialOfferTimeStamp minus PlayerProgress.GetTimeStamp;
						// for example, 3600 is passed to makeatimestring.
						int timeshow1 = PlayerProgress.SpecialOfferTimeStamp - PlayerProgress.GetTimeStamp ();
						popuptext3.text = PlayerProgress.makeatimestring (timeshow1);
						popuptext3.hiddenRecursive = false;
						popuptext3.localPositionY = -230;
					} else {
						popuptext3.text = Dravevia.TextHandler.GetString ("specialofferendedMess");
						popuptext3.hiddenRecursive = false;
						popuptext2.hiddenRecursive = true;
						popuptext1.hiddenRecursive = true;
						popupButton [0].hiddenRecursive = true;
						saleLabelPicture [0].hiddenRecursive = true;
						saleLabelPicture [1].hiddenRecursive = true;
					}
					break;


				// Store menu countdown, redrawn each frame. A special offer takes priority over a
				// sale, and with neither, both lines are hidden.
				case Popup.popupid.STORE_MENU:
					if (Exchange.comp.AreCoinsOnSpecialOffer () || Exchange.comp.AreTokensOnSpecialOffer ()) {
						popuptext2.text = Dravevia.TextHandler.GetString ("specialoffertimeremainingMess");
						popuptext2.hiddenRecursive = false;
						popuptext2.localPositionY = -200;

			
						// Same offer countdown as the promotion screens, shown lower, at -250.
						int timeshow1 = PlayerProgress.SpecialOfferTimeStamp;
						timeshow1 -= PlayerProgress.GetTimeStamp ();
						popuptext3.text = PlayerProgress.makeatimestring (timeshow1);
						popuptext3.hiddenRecursive = false;
						popuptext3.localPositionY = -250;
					} else {
						if (Exchange.comp.AreCoinsOnSale () || Exchange.comp.AreTokensOnSale ()) {
							popuptext2.text = Dravevia.TextHandler.GetString ("saletimeremainingMess");
							popuptext2.hiddenRecursive = false;
							popuptext2.localPositionY = -200;

							int timeshow1 = (1 + PlayerProgress.SaleEndDate) * 86400;

							System.DateTime t1;
							t1 = System.DateTime.Now;
							int timeshow2 = (10000 * t1.Year + 100 * t1.Month + t1.Day) * 86400 + t1.TimeOfDay.Hours * 60 * 60 + t1.TimeOfDay.Minutes * 60 + t1.TimeOfDay.Seconds;
							timeshow1 -= timeshow2;
							popuptext3.text = PlayerProgress.makeatimestring (timeshow1);
							popuptext3.hiddenRecursive = false;
							popuptext3.localPositionY = -250;

						} else {
							popuptext2.hiddenRecursive = true;					
							popuptext3.hiddenRecursive = true;
						}
					}
					// The coin tag (0) and token tag (1) are each hidden once their currency has
					// neither a sale nor an offer.
					if ((!Exchange.comp.AreCoinsOnSale ()) && (!Exchange.comp.AreCoinsOnSpecialOffer ())) {
						saleLabelPicture [0].hiddenRecursive = true;
					}
					if ((!Exchange.comp.AreTokensOnSale ()) && (!Exchange.comp.AreTokensOnSpecialOffer ())) {
						saleLabelPicture [1].hiddenRecursive = true;
					}
					break;
				// Coin store, per frame: refreshes the free-coin advert label while any
				// rewarded-ad source has a positive priority.
				case Popup.popupid.STORE_COINS:
					// The five priorities are summed only to test for a total above zero.
					int numberOnScreen = PlayerProgress.GetVungleRewardedAdsPriority ();
					numberOnScreen += PlayerProgress.GetFlurryRewardedAdsPriority ();
					numberOnScreen += PlayerProgress.GetUnityRewardedAdsPriority ();
					numberOnScreen += PlayerProgress.GetTapjoyRewardedAdsPriority ();
					numberOnScreen += PlayerProgress.GetChartboostRewardedAdsPriority ();

					if (numberOnScreen > 0) {
						// Adverts still needed: the requirement minus the count watched. For
						// example, 5 needed and 2 watched leaves 3.
						int coinsCounterScrn = PlayerProgress.GetAdvertsNeededToGetACoin ();
						coinsCounterScrn -= PlayerProgress.GetAdvertsFreeCoinsWatchedCount ();
						string coinsStrScrn = Dravevia.TextHandler.GetString ("watchadd1FreeCoinsIOSMess");
						// Counts 5 to 2 each have their own key; any other count keeps the key for
						// 1.
						if (coinsCounterScrn == 5) {
							coinsStrScrn = Dravevia.TextHandler.GetString ("watchadd5FreeCoinsIOSMess");
						}
						if (coinsCounterScrn == 4) {
							coinsStrScrn = Dravevia.TextHandler.GetString ("watchadd4FreeCoinsIOSMess");
						}
						if (coinsCounterScrn == 3) {
							coinsStrScrn = Dravevia.TextHandler.GetString ("watchadd3FreeCoinsIOSMess");
						}
						if (coinsCounterScrn == 2) {
							coinsStrScrn = Dravevia.TextHandler.GetString ("watchadd2FreeCoinsIOSMess");
						}
						int coinsPerAd = PlayerProgress.GetNumFreeCoinsAwardedForWatchingAd ();
						// Every letter x in the text is replaced by the coins per advert.
						coinsStrScrn = coinsStrScrn.Replace ("x", "" + coinsPerAd);
						popupLabel [5].text = coinsStrScrn;
					}
					break;
		
				// Token store, per frame: same advert label logic, with the token counts and keys.
				case Popup.popupid.STORE_TOKENS:

					numberOnScreen = PlayerProgress.GetVungleRewardedAdsPriority ();
					numberOnScreen += PlayerProgress.GetFlurryRewardedAdsPriority ();
					numberOnScreen += PlayerProgress.GetUnityRewardedAdsPriority ();
					numberOnScreen += PlayerProgress.GetTapjoyRewardedAdsPriority ();
					numberOnScreen += PlayerProgress.GetChartboostRewardedAdsPriority ();

					if (numberOnScreen > 0) {
						int tokensCounter = PlayerProgress.GetAdvertsNeededToGetAToken ();
						tokensCounter -= PlayerProgress.GetAdvertsWatchedCount ();
						// Default for counts outside 1 to 5; the checks below swap in a specific
						// key.
						popupLabel [5].text = Dravevia.TextHandler.GetString ("watchaddFlurryIOSMess");
			
						//Word munge the text to update it here
						if (tokensCounter == 5) {
							popupLabel [5].text = Dravevia.TextHandler.GetString ("watchadd5FlurryIOSMess");
						}
						if (tokensCounter == 4) {
							popupLabel [5].text = Dravevia.TextHandler.GetString ("watchadd4FlurryIOSMess");
						}
						if (tokensCounter == 3) {
							popupLabel [5].text = Dravevia.TextHandler.GetString ("watchadd3FlurryIOSMess");
						}
						if (tokensCounter == 2) {
							popupLabel [5].text = Dravevia.TextHandler.GetString ("watchadd2FlurryIOSMess");
						}
						if (tokensCounter == 1) {
							popupLabel [5].text = Dravevia.TextHandler.GetString ("watchadd1FlurryIOSMess");
						}
					}

					// Offerwall retry. While the button is not yet on and the 5-second timer set
					// by the STORE_TOKENS build is still zero or above, this checks availability
					// once each time the timer passes a whole second. For example, 4.98 to 4.97
					// does nothing, but 4.01 to 3.99 checks.
					if (switchedontapjoybutton==false && switchedontapjoybuttontimer>=0) {
						int secondBefore = (int)switchedontapjoybuttontimer;
						switchedontapjoybuttontimer -= Time.deltaTime;
						int secondAfter = (int)switchedontapjoybuttontimer;
						// The integer parts differ only on the frame a whole second is crossed,
						// which limits checks to about one a second.
						if (secondBefore != secondAfter) {
							if (TJManager.system.IsPlacementAvailable ("offerwall")) {
								freetokensButton.hiddenRecursive = false;
								switchedontapjoybutton = true;
							} else {
								// An unavailable offerwall only hides the button. The next whole
								// second checks again until the timer runs out.
								freetokensButton.hidden = true;
							}
						}
					}

					break;

				// Reward chest animation for both section and quest rewards, timed by popupTimer.
				case Popup.popupid.SHOW_SECTION_REWARD:
				case Popup.popupid.SHOW_QUEST_REWARD:

					// popupTimer already advanced at the top of this state, so this second add
					// makes the thresholds below pass at about half their value in real seconds.
					popupTimer += Time.deltaTime;
					// During the first unit the shown coin count is kept in step with the real
					// balance.
					if (popupTimer < 1f) {
						PlayerProgress.SetCoinsShowing (PlayerProgress.GetCoins ());
						Info.comp.UpDateVCText ();
					}

					// Below 10, the reward is tokens (num * 10); at 10 or more it is num coins.
					// The section value was stored at GOTO_MENU, while the quest value is
					// recalculated from questGroup.
					int num;
					if (popupID == Popup.popupid.SHOW_SECTION_REWARD) {
					num = sectionReward;
					} else {
						num=TextDataCreator.comp.getQuestReward(questGroup);
					}
				
					//Rattle the chest for three seconds
					if (popupTimer <= 3) {
						// The chest stage (up to 3) keeps donetokens false and re-arms 20 fanfare
						// frames for the opening stage.
						donetokens = false;
						treasureSFXCount = 20;
						// The rattle starts after 0.5 units; before that the chest rests at its
						// normal spot.
						if (popupTimer > 0.5f) {
							// Sums two sines of different frequency so the shake looks irregular.
							timc = Mathf.Sin (Time.time * 75f) * 8f;
							TreasureChestPicture.localRotation = timc;


							float timc2 = Mathf.Sin (Time.time * 18f) * 4f;
							TreasureChestPicture.localRotation = timc + timc2;

							timc = Mathf.Sin (Time.time * 50f) * 10;
							timc2 = Mathf.Sin (Time.time * 13f) * 5f;
							// X wobbles by up to (10 + 5) * 1.4 = 21 either way.
							TreasureChestPicture.localPositionX = (timc + timc2) * 1.4f;

							timc = Mathf.Sin (Time.time * -43f) * 10;
							timc2 = Mathf.Sin (Time.time * 17f) * 5f;
							// Y wobbles around 52 * 1.4 - 70 = 2.8, the chest's resting height.
							TreasureChestPicture.localPositionY = (52 + timc + timc2) * 1.4f - 70f;

							// Throttles the rattle sounds to one every 0.05 seconds.
							rattlecount -= Time.deltaTime;
							if (rattlecount < 0) {
								// Picks the nut_pickup sound variant at random for each rattle.
								int r = TextDataCreator.GetIntRandomRange (1, 4);
								Sfx.instance.Play ("nut_pickup" + r);
								rattlecount = 0.05f;
							}
							// Caps the leftover wait at 0.1.
							if (rattlecount > 0.1f) {
								rattlecount = 0.1f;
							}

						} else {
							//Back to its normal spot
							TreasureChestPicture.localRotation = 0f;
							// Resting position is X 0 and Y 2.8.
							TreasureChestPicture.localPositionX = 0f;
							TreasureChestPicture.localPositionY = 52f * 1.4f - 70f;
						}
					}
					//Give a second to get ready to pick up token multiplied
					if (popupTimer > 3) {
						// After the rattle the chest is straightened, jumps once and opens.
						TreasureChestPicture.localRotation = 0f;
						TreasureChestPicture.localPositionX = 0f;
						float tims = 0f;

						// For popupTimer 3 to 4, tims falls from 2.5 to 0. From 4 on it stays 0,
						// so the chest settles back at Y 2.8.
						if (popupTimer < 4f) {
							tims = (4f - popupTimer);
							tims = tims * 2.5f;
						}
						// Y = (52 + sin(tims) * 120) * 1.4 - 70. At its highest, when tims is near
						// pi / 2 (popupTimer about 3.37), this is about 170.8.
						timc = Mathf.Sin (tims) * 120f;
						TreasureChestPicture.localPositionY = (52 + timc) * 1.4f - 70f;

						// Counts down from the 20 set before 3, playing fanfare3 on the odd
						// counts. That gives 10 plays over the next 20 frames.
						if (treasureSFXCount > 0) {
							treasureSFXCount--;
							if (treasureSFXCount % 2 == 1) {
								Sfx.instance.Play ("fanfare3");
							}
						}
						//Open chest here
						TreasureChestPicture.textureIndex = 1;
						// Coins: 20 coin effects each frame until popupTimer reaches 4. Tokens:
						// one burst of num * 10 effects, capped at 20; donetokens keeps it to one
						// burst.
						if (num >= 10) { 
							if (popupTimer < 4f) {
								for (int tt = 0; tt < 20; tt++) {
									Tutorials.comp.GenerateACoin (0f, 180f, 0);
								}
							}
						} else {
							if (donetokens == false) {
								donetokens = true;
								// For example, a reward of 1 gives 10 effects, and a reward of 3
								// gives 30 capped to 20.
								int tt = num * 10;
								if (tt > 20) {
									tt = 20;
								}
								for (int u = 0; u < tt; u++) {
									Tutorials.comp.GenerateACoin (0f, 180f, 1);
								}
							}
						}
					}
					//Speech Icon
					if (popupTimer > 4f) {
						// The reward bubble fades in over 0.5 units from popupTimer 4.
						Color colour = Color.grey;
						float alpha = popupTimer - 4f;
						alpha *= 2f;
						if (alpha > 1f) {
							alpha = 1f;
						}
						// Only the alpha channel changes; the bubble keeps the yellow or green set
						// at GOTO_MENU.
						colour = TreasureBoxBubble.colour;
						colour.a = alpha;
						TreasureBoxBubble.colour = colour;
						colour = TreasureBoxBubbleText1.colour;
						colour.a = alpha;
						TreasureBoxBubbleText1.colour = colour;
						TreasureBoxBubbleText2.colour = colour;

						TreasureBoxBubble.hiddenRecursive = false;

						//Rewarded advert button, moves sideways when up
						if (offerrewardedadbonus == true) {
							// The bonus-advert button bobs to the right between X 170 and 185,
							// with negative sine values clipped to 0.
							rewardwatchAdBarPicture.hiddenRecursive=false;
							float up=Mathf.Sin(Time.time* 8)*15;
							if (up<0) {up=0;}
							rewardwatchadvertButton.localPositionX=170+up;
						}

						// The reward is credited once per popup, since updatedRewards is cleared
						// when GOTO_MENU builds this screen. For example, num 3 gives 30 tokens
						// and num 25 gives 25 coins, matching the bubble text.
						if (updatedRewards == false) {
							if (num < 10) {
								PlayerProgress.GiveTokens (num * 10);
							} else {
								PlayerProgress.IncreaseCoins (num);
								PlayerProgress.SetCoinsShowing (PlayerProgress.GetCoins ());
								Info.comp.UpDateVCText ();
							}
							// Prevents a second credit on the frames that follow.
							updatedRewards = true;
						}
					}

					//tap to continue
					if (popupTimer > 5f) {
						// Continue fades in from popupTimer 5 over 0.5 units.
						popupButton [0].hiddenRecursive = false;
						Color colour = popupButton [0].upColour;
						float alpha = popupTimer - 5f;
						alpha = alpha * 2f;
						if (alpha > 1f) {
							alpha = 1f;
						}

						float labelAlpha = alpha;
						// The button alpha is scaled by Grid.popupbuttoncolup.a, while the label
						// goes to full opacity.
						alpha = alpha * Grid.popupbuttoncolup.a;
						colour.a = alpha;
						popupButton [0].upColour = colour;
						colour = popupLabel [0].colour;
						colour.a = labelAlpha;
						popupLabel [0].colour = colour;
					}

					break;
				// Section-unlock prompt, per frame: applies the short-of-tokens rule again so the
				// screen reacts to token changes.
				case Popup.popupid.SECTION_LOCKED:
					int gridNum = Grid.comp.validGrids [0];
					int tokenCost = TextDataCreator.comp.getTokenCost (gridNum);

					// Same test as the build. While it holds, the countdown is refreshed. Once it
					// fails, for example after a token regenerates, the shortfall lines are hidden
					// and the buttons are relabelled.
					if (((PlayerProgress.GetTokens () < tokenCost) & (PlayerProgress.GetTokens () < PlayerProgress.getMaxRegenTokens ())) | ((PlayerProgress.GetTokens () == 0) & (PlayerProgress.getMaxRegenTokens () == 0))) {
						//Updates the regeneration time on screen
						System.DateTime now = System.DateTime.Now;
						// Same midnight-based countdown as at the build, redrawn each frame.
						int seconds = now.Second;
						seconds += (now.Minute * 60);
						seconds += ((now.Hour * 60) * 60);
						seconds = PlayerProgress.getTokenTime () - seconds;
						string timeText = PlayerProgress.makeatimestring (seconds);
						popuptext4.text = Dravevia.TextHandler.GetString ("newtokeninMess") + timeText + ",";
					} else {
						// The buttons keep their positions from the build; only the text lines and
						// labels change.
						popuptext3.hiddenRecursive = true;
						popuptext6.hiddenRecursive = true;
						popuptext5.hiddenRecursive = true;
						popuptext4.hiddenRecursive = true;
						popupLabel [1].text = Dravevia.TextHandler.GetString ("okMess");
						popupLabel [2].text = Dravevia.TextHandler.GetString ("cancelMess");
					}
					break;
				// Shimmers the highlighted day's trophy picture. The other four stay fully opaque.
				case Popup.popupid.GIVE_DAILY_REWARDS:
				case Popup.popupid.DAILY_REWARDS:
					//just tweak the alpha of the selected day to shimmer
					num = (int)(popupTimer * 40);
					//sawtooth to 0..31
					num = num & 31;
					// popupTimer * 40 masked to 0..31 and folded to 0..15..0. For example, 0.5
					// gives 20, which folds to 11.
					if (num > 15) {
						num = 31 - num;
					}
					//num is currently 0..15 up and down
					float shimmerAlpha = num;
					// Alpha = step / 24 + 0.3, from 0.3 to 0.925; a step of 11 gives about 0.758.
					shimmerAlpha /= 24f;
					shimmerAlpha += 0.3f;

					// Read each frame and clamped to 1..5 for the highlight.
					int todaynum = PlayerProgress.GetTodaysDayNum ();
					// The plain daily-rewards page lists tomorrow, so it highlights day + 1.
					if (popupID == Popup.popupid.DAILY_REWARDS) {
						todaynum++;
					}
					if (todaynum < 1) {
						todaynum = 1;
					}
					if (todaynum > 5) {
						todaynum = 5;
					}
					// Only the alpha channel changes, so each picture keeps its texture and tint.
					for (int j = 0; j < 5; j++) {
						Color c;
						if (todaynum == j + 1) {
							c = achievements [j].trophyPic.colour;
							c.a = shimmerAlpha;
							achievements [j].trophyPic.colour = c;
						} else {
							c = achievements [j].trophyPic.colour;
							c.a = 1f;
							achievements [j].trophyPic.colour = c;
						}
					}
					break;
				// Nothing animates per frame on the section-complete screen.
				case Popup.popupid.THEMED_SECTION_BEATEN:
					break;

				// Quest-beaten timeline. It fills the quest rows and, when the group rolled over,
				// plays a longer fade to the new quests and the level-up.
				case Popup.popupid.QUEST_BEATEN:
					// Adds half of deltaTime on top of the add at the top of this state, so this
					// timeline runs at about 1.5 units per second.
					popupTimer += (Time.deltaTime / 2f);

					// The slot that shimmers is LastQuestBeaten % 3.
					num = PlayerProgress.LastQuestBeaten;
					gBeatenGroup = false;
					bool wholeGroupBeaten = false;
					// The same rollover test as the build. The group just finished is stored in
					// questGroup (the first incomplete group minus 1), which SHOW_QUEST_REWARD
					// reads.
					if ((Quests.comp.hasPlayerBeatenQuestInSlot (0) == false) & (Quests.comp.hasPlayerBeatenQuestInSlot (1) == false) & (Quests.comp.hasPlayerBeatenQuestInSlot (2) == false)) {
						//Set to true for the badge case at the end of the menu.
						wholeGroupBeaten = true;
						gBeatenGroup = true; 
						questGroup = Quests.comp.findFirstNonCompleteQuestGroup ();
						questGroup -= 1;
					}
					// The timeline lasts until exit + 1, so it ends at 2 for one quest and at 12
					// for a rollover.
					float exit = 1;
					if (wholeGroupBeaten == true) {
						exit = 11f;
					}			

					// Rows and text are rewritten every frame while the timeline runs.
					if (popupTimer < (exit + 1f)) {
						popuptext3.hiddenRecursive = false;
						popuptext3.text = Dravevia.TextHandler.GetString ("currentquestsMess");
						popuptext3.localPositionY = 208;
						popuptext3.scale = new Vector2 (0.4f, 0.4f);

						// Same sawtooth as the daily rewards: popupTimer * 40 folded to 0..15..0,
						// divided by 24, plus 0.3.
						float shimmer = popupTimer * 40;
						int shimmerStep = (int)shimmer;
						shimmerStep &= 31;
						if (shimmerStep > 15) {
							shimmerStep = 31 - shimmerStep;
						}//Sawtooth up/down
						shimmer = shimmerStep;
						shimmer /= 24f;
						shimmer += 0.3f;

						quest1background.hiddenRecursive = false;
						// In a rollover every slot is drawn as complete. The rollover flag is
						// passed as the third argument to findNameofValidQuestforSlotNum.
						quest1Label.text = Quests.comp.findNameofValidQuestforSlotNum (0, false, wholeGroupBeaten);
						if ((Quests.comp.hasPlayerBeatenQuestInSlot (0) == true) | (wholeGroupBeaten == true)) {
							quest1Label.colour = Color.white;
							quest1background.locked = true;
							quest1Label2.text = Dravevia.TextHandler.GetString ("completeMess");
							quest1Label2.colour = Color.white;
						} else {
							quest1Label.colour = Color.white;
							quest1background.locked = false;
							quest1Label2.text = GetSkipQuestString ();
							quest1Label2.colour = textblue;
						}
						// The beaten slot's background shimmers at a third of the shimmer value;
						// the others stay at 0.33.
						Color col1 = quest1background.upColour;
						if (num % 3 == 0) {
							col1.a = shimmer * 0.33f;
						} else {
							col1.a = 0.33f;
						}
						quest1background.lockedColour = col1; 

						quest2background.hiddenRecursive = false;
						quest2Label.text = Quests.comp.findNameofValidQuestforSlotNum (1, false, wholeGroupBeaten);
						if ((Quests.comp.hasPlayerBeatenQuestInSlot (1) == true) | (wholeGroupBeaten == true)) {
							quest2Label.colour = Color.white;
							quest2background.locked = true;
							quest2Label2.text = Dravevia.TextHandler.GetString ("completeMess");
							quest2Label2.colour = Color.white;
						} else {
							quest2Label.colour = Color.white;
							quest2background.locked = false;
							quest2Label2.text = GetSkipQuestString ();
							quest2Label2.colour = textblue;
						}
						col1 = quest2background.upColour;
						if (num % 3 == 1) {
							col1.a = shimmer * 0.33f;
						} else {
							col1.a = 0.33f;
						}
						quest2background.lockedColour = col1; 

						quest3background.hiddenRecursive = false;
						quest3Label.text = Quests.comp.findNameofValidQuestforSlotNum (2, false, wholeGroupBeaten);
						if ((Quests.comp.hasPlayerBeatenQuestInSlot (2) == true) | (wholeGroupBeaten == true)) {
							quest3Label.colour = Color.white;
							quest3background.locked = true;
							quest3Label2.text = Dravevia.TextHandler.GetString ("completeMess");
							quest3Label2.colour = Color.white;
						} else {
							quest3Label.colour = Color.white;
							quest3background.locked = false;
							quest3Label2.text = GetSkipQuestString ();
							quest3Label2.colour = textblue;
						}
						col1 = quest3background.upColour;
						if (num % 3 == 2) {
							col1.a = shimmer * 0.33f;
						} else {
							col1.a = 0.33f;
						}
						quest3background.lockedColour = col1;

						//Whole group beaten - fade out and show the new quests
						if (wholeGroupBeaten == true) {
							// ColumnRowFlag is armed before 4. The first frame after 5 then calls
							// checkIfTopBottomOrSideRow for each slot, and slot 3 clears it.
							if (popupTimer < 4f) {
								ColumnRowFlag = true;
							}
							if (popupTimer > 4f) {
								// From 4, the old rows and heading fade out over 0.25 units;
								// backgrounds end at a third of the label alpha.
								float zz = popupTimer - 4f;
								zz *= 4f;
								if (zz > 1f) {
									zz = 1f;
								}
								zz = 1f - zz;
								col1 = popuptext3.colour;
								col1.a = zz;
								popuptext3.colour = col1;
								col1 = quest1background.lockedColour;
								col1.a = zz / 3f;
								quest1background.lockedColour = col1;
								col1 = quest2background.lockedColour;
								col1.a = zz / 3f;
								quest2background.lockedColour = col1;
								col1 = quest3background.lockedColour;
								col1.a = zz / 3f;
								quest3background.lockedColour = col1;
								col1 = quest1Label.colour;
								col1.a = zz;
								quest1Label.colour = col1;
								col1 = quest2Label.colour;
								col1.a = zz;
								quest2Label.colour = col1;
								col1 = quest3Label.colour;
								col1.a = zz;
								quest3Label.colour = col1;
								col1 = quest1Label2.colour;
								col1.a = zz;
								quest1Label2.colour = col1;
								col1 = quest2Label2.colour;
								col1.a = zz;
								quest2Label2.colour = col1;
								col1 = quest3Label2.colour;
								col1.a = zz;
								quest3Label2.colour = col1;
							}

							if (popupTimer > 5f) {
								// From 5, newquestsMess fades in over 0.5 units and the new quests
								// are drawn.
								popuptext3.text = Dravevia.TextHandler.GetString ("newquestsMess");
								col1 = popuptext3.colour;
								float zz = popupTimer - 5f;
								zz = zz * 2f;
								if (zz > 1f) {
									zz = 1f;
								}
								col1.a = zz;
								popuptext3.colour = col1;

								quest1background.hiddenRecursive = false;
								quest1background.locked = false;
								// The third argument is false, so slot names are fetched without
								// the rollover flag.
								string quest1Name = Quests.comp.findNameofValidQuestforSlotNum (0, false, false);
								if (ColumnRowFlag) { 
									Quests.comp.checkIfTopBottomOrSideRow (0);
								}
								quest1Label.text = quest1Name;
								quest1Label.colour = Color.white;
								quest1background.locked = false;
								quest1Label2.text = GetSkipQuestString ();
								quest1Label2.colour = textblue;

								// Rows fade in one after another: slot 1 from 5.5, slot 2 from 6
								// and slot 3 from 6.5, each over 0.5 units.
								zz = popupTimer - 5.5f;
								if (zz < 0) {
									zz = 0;
								}
								zz *= 2f;
								if (zz > 1f) {
									zz = 1f;
								}
								col1 = quest1background.upColour;
								col1.a = zz;
								quest1background.upColour = col1;
								col1 = quest1Label.colour;
								col1.a = zz;
								quest1Label.colour = col1;
								col1 = quest1Label2.colour;
								col1.a = zz;
								quest1Label2.colour = col1;

								quest2background.hiddenRecursive = false;
								quest2background.locked = false;
								quest2Label.text = Quests.comp.findNameofValidQuestforSlotNum (1, false, false);
								if (ColumnRowFlag) {
									Quests.comp.checkIfTopBottomOrSideRow (1);
								}
								quest2Label.colour = Color.white;
								quest2background.locked = false;
								quest2Label2.text = GetSkipQuestString ();
								quest2Label2.colour = textblue;


								zz = popupTimer - 6f;
								if (zz < 0) {
									zz = 0;
								}
								zz *= 2f;
								if (zz > 1f) {
									zz = 1f;
								}
								col1 = quest2background.upColour;
								col1.a = zz;
								quest2background.upColour = col1;
								col1 = quest2Label.colour;
								col1.a = zz;
								quest2Label.colour = col1;
								col1 = quest2Label2.colour;
								col1.a = zz;
								quest2Label2.colour = col1;

								quest3background.hiddenRecursive = false;
								quest3background.locked = false;
								quest3Label.text = Quests.comp.findNameofValidQuestforSlotNum (2, false, false);
								if (ColumnRowFlag) {
									Quests.comp.checkIfTopBottomOrSideRow (2);
									ColumnRowFlag = false;
								}
								quest3Label.colour = Color.white;
								quest3background.locked = false;
								quest3Label2.text = GetSkipQuestString ();
								quest3Label2.colour = textblue;

								zz = popupTimer - 6.5f;
								if (zz < 0) {
									zz = 0;
								}
								zz *= 2f;
								if (zz > 1f) {
									zz = 1f;
								}
								col1 = quest3background.upColour;
								col1.a = zz;
								quest3background.upColour = col1;
								col1 = quest3Label.colour;
								col1.a = zz;
								quest3Label.colour = col1;
								col1 = quest3Label2.colour;
								col1.a = zz;
								quest3Label2.colour = col1;
							}
							if (popupTimer > 8f) {
								// From 8, the old level line fades out over 0.25 units.
								float zz = popupTimer - 8f;
								zz *= 4f;
								if (zz > 1f) {
									zz = 1f;
								}
								zz = 1f - zz;
								col1 = statsLabel [7].colour;
								col1.a = zz;
								statsLabel [7].colour = col1;
								col1 = statsDataLabel [7].colour;
								col1.a = zz;
								statsDataLabel [7].colour = col1;
							}
							if (popupTimer > 9f) {

								// From 9, the label switches to newlevelMess, and the level name
								// fades in half a unit after it.
								statsLabel [7].hiddenRecursive = false;
								statsLabel [7].text = Dravevia.TextHandler.GetString ("newlevelMess");
								col1 = statsLabel [7].colour;
								float zz = popupTimer - 9f;
								zz *= 2f;
								if (zz > 1f) {
									zz = 1f;
								}
								col1.a = zz;
								statsLabel [7].colour = col1;
								statsDataLabel [7].hiddenRecursive = false;
								// Adds 1, giving the level above the one the build showed with
								// advancement 0.
								int advancement = 1;
								string levelKey = "statuslevel" + (PlayerProgress.GetNumberOfQuestsBeaten () / 3 + advancement) + "Mess";
								statsDataLabel [7].text = Dravevia.TextHandler.GetString (levelKey);
								col1 = statsDataLabel [7].colour;
								zz = popupTimer - 9.5f;
								if (zz < 0) {
									zz = 0;
								}
								zz *= 2f;
								if (zz > 1f) {
									zz = 1f;
								}
								col1.a = zz;
								statsDataLabel [7].colour = col1;
							}
							if (popupTimer > 10f) {
								//continue button
								popupButton [0].scale = new Vector2 (0.6f, 1f);
								// From 10, both share buttons appear at -245, showing their quest
								// reward values from config.
								faceBookButton.hiddenRecursive = false;
								faceBookButton.localPositionY = -245;
								faceBookButtonText.hidden = false;
								faceBookButtonPicture.hidden = false; 
					
								int rewardTokens = Dravevia.ConfigHandler.GetInt ("NumTokensForQuestFacebookPost");
								faceBookButtonText.text = "+" + rewardTokens;
								// Marks the share as a quest post, in place of the section value
								// of 0 set elsewhere.
								facebookposttype = 1;
					
								twitterButton.hiddenRecursive = false;
								twitterButton.localPositionY = -245;
								twitterButtonText.hidden = false;
								twitterButtonPicture.hidden = false; 
					
								rewardTokens = Dravevia.ConfigHandler.GetInt ("NumTokensForQuestTweet");
								twitterButtonText.text = "+" + rewardTokens;				
							}
						}
					}

					//Tap to continue
					if (popupTimer > exit && popupTimer < (exit + 1f)) {
						// Continue fades in during the unit after exit. For a rollover, that is
						// from 11 to 12, at the end of the animation.
						popupButton [0].hiddenRecursive = false;
						popupButton [0].localPositionY = -264;
						popupLabel [0].text = Dravevia.TextHandler.GetString ("continueMess");
						Color colour = popupButton [0].upColour;
						float alpha = popupTimer - exit;
						alpha = alpha * 2f;
						if (alpha > 1f) {
							alpha = 1f;
						}
						float labelAlpha = alpha;
						alpha = alpha * Grid.popupbuttoncolup.a;
						colour.a = alpha;
						popupButton [0].upColour = colour;
						colour = popupLabel [0].colour;
						colour.a = labelAlpha;
						popupLabel [0].colour = colour;
					}
					//Area Buttons override until new appears
					if (popupTimer >= (exit + 1f)) {
						// After the timeline, the quest rows can be pressed unless page1Button is
						// showing. The second label shows only for rows that are visible.
						if (page1Button.hidden == true) {
							quest1background.disabled = false;
							quest2background.disabled = false;
							quest3background.disabled = false;
						}
						quest1Label2.hidden = false;
						quest2Label2.hidden = false;
						quest3Label2.hidden = false;
						if (quest1background.hidden) {
							quest1Label2.hidden = true;
						}
						if (quest2background.hidden) {
							quest2Label2.hidden = true;
						}
						if (quest3background.hidden) {
							quest3Label2.hidden = true;
						}

					} else {
						// During the timeline the rows are disabled, and only visible completed
						// (locked) rows show their second label.
						quest1background.disabled = true;
						quest2background.disabled = true;
						quest3background.disabled = true;
						quest1Label2.hidden = true;
						quest2Label2.hidden = true;
						quest3Label2.hidden = true;
						if ((quest1background.hidden == false) & (quest1background.locked == true)) {
							quest1Label2.hidden = false;
						}
						if ((quest2background.hidden == false) & (quest2background.locked == true)) {
							quest2Label2.hidden = false;
						}
						if ((quest3background.hidden == false) & (quest3background.locked == true)) {
							quest3Label2.hidden = false;
						}
					}
					break;

				case Popup.popupid.USE_REMOVE_LETTERS:

					break;

				case Popup.popupid.USE_SHOW_A_LETTER:

					break;

				case Popup.popupid.NOT_ENOUGH_COINS:

					break;

				case Popup.popupid.NOT_ENOUGH_TOKENS:

					break;

				default:

					break;

				}

				break;

			case Popup.popupstatus.DISMISS_POPUP:
				// Undoes PRESTART. The buttons are restored, and the popup and the front-end fade
				// background are hidden.
				restoreDisabledButtons ();
				popupContainer.hiddenRecursive = true;
				FrontEnd.comp.fadebackground.hidden = true;

				// Clearing doingPopup lets the next frame take the next queued id.
				doingPopup = false;
				// START here is only a resting value; the next dequeue sets PRESTART.
				popupStatus = Popup.popupstatus.START;
				// Restores the time update from restartTimerFlag, then clears the flag for the
				// next popup.
				Example.comp.updateTimeFlag = restartTimerFlag;
				restartTimerFlag = false;
				break;

			// Builds the screen at the top of the stack. Most cases end by copying that id into
			// popupID and returning to WAITING_FOR_INPUT, so the polling cases use the same id.
			// Store cases may instead push a PRE_STORE entry and stay in GOTO_MENU for one more
			// frame.
			case Popup.popupstatus.GOTO_MENU:
				switch (popupMenuArray [popupMenuArrayIndex]) {
				// Unlike the other advert messages, this one also shows popupContainer again.
				case Popup.popupid.FLURRY_ADS_ERROR:
					popupContainer.hiddenRecursive = false;
					TurnOffEverything ();
					xButton.hidden = false;
					backButton.hiddenRecursive = false;

					popuptext2.hiddenRecursive = false;
					popuptext2.text = Dravevia.TextHandler.GetString ("nothingtowatchMess");//"Unable to show an advert at this time";
					popuptext2.localPositionY = 220f;
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;
				case Popup.popupid.FLURRY_ADS_NOT_AVAILABLE:
					TurnOffEverything ();
					xButton.hidden = false;
					backButton.hiddenRecursive = false;

					popuptext2.hiddenRecursive = false;
					popuptext2.text = Dravevia.TextHandler.GetString ("nothingtowatchMess");//"Unable to show an advert at this time";
					popuptext2.localPositionY = 220f;
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;
				// Daily free-coin limit message. The total is
				// MaxWatchableAdvertsForFreeCoinsPerDay times the coins per advert; for example, 5
				// adverts at 10 coins shows 50.
				case Popup.popupid.USED_UP_FREECOIN_ADS:
					TurnOffEverything ();
					xButton.hidden = false;
					backButton.hiddenRecursive = false;

					popuptext2.hiddenRecursive = false;

					string freecoinsmess = Dravevia.TextHandler.GetString ("todaysallowance1Mess");
					freecoinsmess = freecoinsmess + " " + (Dravevia.ConfigHandler.GetInt ("MaxWatchableAdvertsForFreeCoinsPerDay") * PlayerProgress.GetNumFreeCoinsAwardedForWatchingAd ()) + " ";
					freecoinsmess = freecoinsmess + Dravevia.TextHandler.GetString ("todaysallowance2bMess");

					popuptext2.text = freecoinsmess;
					popuptext2.localPositionY = 220f;
					popuptext2.scale = new Vector2 (0.6f, 0.6f);
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;
											
				// Daily free-token limit message. It shows the number of adverts allowed, not a
				// token total.
				case Popup.popupid.USED_UP_FLURRY_ADS:
					TurnOffEverything ();
					xButton.hidden = false;
					backButton.hiddenRecursive = false;
				
					popuptext2.hiddenRecursive = false;
					string allowanceText = Dravevia.TextHandler.GetString ("todaysallowance1Mess");
					allowanceText = allowanceText + " " + Dravevia.ConfigHandler.GetInt ("MaxWatchableAdvertsForFreeTokenPerDay") + " ";
					allowanceText = allowanceText + Dravevia.TextHandler.GetString ("todaysallowance2Mess");
					popuptext2.text = allowanceText;
					popuptext2.localPositionY = 220f;
					popuptext2.scale = new Vector2 (0.6f, 0.6f);
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;
				
				// Shows a received free token as a locked, display-only button, with a texture 1
				// price label in place of a price.
				case Popup.popupid.FREE_TOKEN:
					popupContainer.hiddenRecursive = false;
					TurnOffEverything ();
					backButton.hidden = false;
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					popupTitle.text = Dravevia.TextHandler.GetString ("tokensMess");
				
					popupButton [0].localPositionY = 240f;
					popupButton [0].hiddenRecursive = false;
					popupLabel2 [0].hiddenRecursive = false;
					popupButton [0].locked = true;
					popupLabel [0].scale = new Vector2 (0.5f, 0.5f);
					popupLabel [0].text = Dravevia.TextHandler.GetString ("youreceiveMess");//"You receive:";
					popupLabel2 [0].text = Dravevia.TextHandler.GetString ("freetokenMess");
					popupLabel2 [0].scale = new Vector2 (0.37f, 0.37f);
					priceLabelPicture [0].textureIndex = 1;
					priceLabelPicture [0].localPositionY = 240f;
					priceLabelPicture [0].hiddenRecursive = false;
					priceLabelText [0].hidden = true;
					break;

				// Hides the popup and opens the more-apps screen. WAITING_FOR_INPUT's MORE_GAMES
				// case brings the pause menu back when it finishes.
				case Popup.popupid.MORE_GAMES:
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_MORE_GAMES_CLICKED);
					popupContainer.hiddenRecursive = true;
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					// Cleared before ShowMoreApps, so only this showing's completion can set it.
					Example.comp.showingCBMoreAppsCompletedFlag = false;
					CBManager.system.ShowMoreApps (Example.comp.onShowingCBMoreAppsCompleted);
					break;

				// Hides the popup and asks VideoAdCascade for a video. WAITING_FOR_INPUT's
				// SHOWING_ADVERT case waits for the completion flag, which is cleared here first.
				case Popup.popupid.SHOWING_ADVERT:
					popupContainer.hiddenRecursive = true;
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					// Sets Example.comp.advertTime to 2 before the video is requested.
					Example.comp.advertTime = 2f;
					Example.comp.showingFAAFullscreenCompletedFlag = false;
					PlayerProgress.setsuppressbanners (1);
					VideoAdCascade.instance.ShowAVideoAd ();
					break;

				case Popup.popupid.SPECIALS_ADVERT:
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_BUY_COIN_DOUBLER_AD_SHOWN);
					TurnOffEverything ();
					popupButton [0].hiddenRecursive = false;
					popupButton [0].localPositionY = -90f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("takemetothestoreMess");
					popupTitle.text = Dravevia.TextHandler.GetString ("COINDOUBLERMess");
					popupTitle.hiddenRecursive = false;
					popupTitle.scale = new Vector2 (0.7f, 0.7f);
					popupTitle.localPositionY = 398f;
					popuptext1.text = Dravevia.TextHandler.GetString ("specialsadMess");
					popuptext1.hiddenRecursive = false;
					popuptext1.scale = new Vector2 (0.6f, 0.6f);
					popuptext1.localPositionY = 220f;
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;
			
				// Please-wait screen for a store whose products are still loading. Only the close
				// button is offered, since back is hidden.
				case Popup.popupid.PRE_STORE_COINS:
				case Popup.popupid.PRE_STORE_TOKENS:
				case Popup.popupid.PRE_STORE_SPECIALS:
					TurnOffEverything ();
					xButton.hiddenRecursive = false;
					backButton.hiddenRecursive = true;
					popupTitle.hiddenRecursive = false;
					// The title names the store that is waiting: coins, tokens or specials.
					if (popupMenuArray [popupMenuArrayIndex] == Popup.popupid.PRE_STORE_COINS) {
						popupTitle.text = Dravevia.TextHandler.GetString ("coinsMess");
					}
					if (popupMenuArray [popupMenuArrayIndex] == Popup.popupid.PRE_STORE_TOKENS) {
						popupTitle.text = Dravevia.TextHandler.GetString ("tokensMess");
					}
					if (popupMenuArray [popupMenuArrayIndex] == Popup.popupid.PRE_STORE_SPECIALS) {
						popupTitle.text = Dravevia.TextHandler.GetString ("specialsMess");
					}

					popuptext1.hiddenRecursive = false;
					popuptext1.localPositionY = 200f;
					popuptext1.text = Dravevia.TextHandler.GetString ("pleasewaitMess");
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;
					
					
					
				// Restore result. It lists each restored product as a locked row at Y 90, -32 and
				// so on (122 apart), each with a texture 1 label. With none restored,
				// nopurchasestorestoreMess is shown.
				case Popup.popupid.PURCHASE_RESTORE_SUCCESS:
					TurnOffEverything ();
					backButton.hidden = false;
					popuptext1.hiddenRecursive = false;
					popuptext1.localPositionY = 200f;
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					if (numPurchasesRestored == 0) {
						popuptext1.text = Dravevia.TextHandler.GetString ("nopurchasestorestoreMess");
					} else {
						popuptext1.text = Dravevia.TextHandler.GetString ("yourestoredMess");//"Purchases Restored";

						for (int gg = 0; gg < numPurchasesRestored; gg++) {
							popupButton [gg].localPositionY = 90 - gg * 122;
							popupButton [gg].hiddenRecursive = false;
							popupLabel2 [gg].hiddenRecursive = false;
							popupButton [gg].locked = true;
							popupLabel [gg].scale = new Vector2 (0.5f, 0.5f);
							// Index 0 gives the product's name string and index 1 its description;
							// both are looked up from the stored product id.
							string g = Exchange.comp.getNameStringFromProductID (restoreNameStringID [gg], 0);
							popupLabel [gg].text = Dravevia.TextHandler.GetString (g);
							g = Exchange.comp.getNameStringFromProductID (restoreNameStringID [gg], 1);
							popupLabel2 [gg].text = Dravevia.TextHandler.GetString (g);
							popupLabel2 [gg].scale = new Vector2 (0.37f, 0.37f);
							priceLabelPicture [gg].hiddenRecursive = false;
							popupButton [gg].locked = true;
							priceLabelPicture [gg].textureIndex = 1;
							priceLabelPicture [gg].localPositionY = 90 - gg * 122;
							priceLabelText [gg].hidden = true;
						}
					}
					break;
				// Specials success. The lifetime value is added here rather than in the processing
				// step, and PurchaseID records which pack was bought.
				case Popup.popupid.PURCHASE_SPECIALS_SUCCESS:
					if (whichSpecialPack == 0) {
						Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_COINDOUBLER_PURCHASED);
						PurchaseID = "CoinDoubler";
						PlayerProgress.AddtolifetimeIAPvalue (Exchange.comp.GetIntegerPriceTierForSpecialsPackNumber (0));
					}
					if (whichSpecialPack == 1) {
						Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_REMOVEADS_PURCHASED);
						PurchaseID = "RemoveAds";
						PlayerProgress.AddtolifetimeIAPvalue (Exchange.comp.GetIntegerPriceTierForSpecialsPackNumber (1));
					}

					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_PURCHASE_MADE);
					TurnOffEverything ();
					// Back is hidden here, while the coin and token success screens show it.
					backButton.hidden = true;
					popuptext1.hiddenRecursive = false;
					popuptext1.text = Dravevia.TextHandler.GetString ("youpurchasedMess");//"You have purchased:";
					popuptext1.localPositionY = 200f;
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					popupButton [0].localPositionY = 90f;
					popupButton [0].hiddenRecursive = false;
					popupLabel2 [0].hiddenRecursive = false;
					popupButton [0].locked = true;
					popupLabel [0].scale = new Vector2 (0.5f, 0.5f);
					// Pack name and description come from whichSpecialPack, the same index the
					// processing step used.
					string u = Exchange.comp.GetItemNameForSpecialNumber (whichSpecialPack, 0);
					popupLabel [0].text = Dravevia.TextHandler.GetString (u);
					u = Exchange.comp.GetItemNameForSpecialNumber (whichSpecialPack, 1);
					popupLabel2 [0].text = Dravevia.TextHandler.GetString (u);
					popupLabel2 [0].scale = new Vector2 (0.37f, 0.37f);
					priceLabelPicture [0].textureIndex = 1;
					priceLabelPicture [0].localPositionY = 90f;
					priceLabelPicture [0].hiddenRecursive = false;
					priceLabelText [0].hidden = true;

					break;

				// Coin success. It records the per-pack event and ID for packs 0 to 4, then shows
				// the amount bought.
				case Popup.popupid.PURCHASE_COINS_SUCCESS:
					if (whichCoinPack == 0) {
						Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_COINS_PURCHASED_ITEM1);	
						PurchaseID = "CoinsPack1";
					}
					if (whichCoinPack == 1) {
						Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_COINS_PURCHASED_ITEM2);	
						PurchaseID = "CoinsPack2";
					}
					if (whichCoinPack == 2) {
						Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_COINS_PURCHASED_ITEM3);	
						PurchaseID = "CoinsPack3";
					}
					if (whichCoinPack == 3) {
						Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_COINS_PURCHASED_ITEM4);	
						PurchaseID = "CoinsPack4";
					}
					if (whichCoinPack == 4) {
						Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_COINS_PURCHASED_ITEM5);	
						PurchaseID = "CoinsPack5";
					}
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_PURCHASE_MADE);
		
			
					TurnOffEverything ();
					backButton.hidden = false;
					popuptext1.hiddenRecursive = false;
					popuptext1.text = Dravevia.TextHandler.GetString ("youpurchasedMess");//"You have purchased:";
					popuptext1.localPositionY = 200f;
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					popupButton [0].localPositionY = 90f;
					popupButton [0].hiddenRecursive = false;
					popupLabel2 [0].hiddenRecursive = false;
					popupButton [0].locked = true;
					popupLabel [0].scale = new Vector2 (0.5f, 0.5f);
					u = Exchange.comp.GetItemNameForCoinNumber (whichCoinPack, 0);
					popupLabel [0].text = Dravevia.TextHandler.GetString (u);
					// Shown amount is base plus extra free coins; for example, 100 and 20 show
					// 120.
					int vv1 = Exchange.comp.GetBaseAmountForCoinsPackNumber (whichCoinPack);
					int vv2 = Exchange.comp.GetExtraFreeForCoinsPackNumber (whichCoinPack);
					popupLabel2 [0].hiddenRecursive = false;
					popupLabel2 [0].text = "" + (vv1 + vv2) + " " + Dravevia.TextHandler.GetString ("coinsMess");
					popupLabel2 [0].scale = new Vector2 (0.37f, 0.37f);
					int priceIntForPack = Exchange.comp.GetIntegerPriceTierForCoinsPackNumber (whichCoinPack);
					// Packs at any price tier other than 1 also show the bonus during a sale or
					// offer. For example, 120 at 50 percent adds 60, showing 180; integer division
					// rounds down.
					if (priceIntForPack != 1) {
						if ((Exchange.comp.AreCoinsOnSale ()) | (Exchange.comp.AreCoinsOnSpecialOffer ())) {
							int vv3 = ((vv1 + vv2) * Exchange.comp.GetCoinsBonusPercentage ()) / 100;
							popupLabel2 [0].text = "" + (vv1 + vv2 + vv3) + " " + Dravevia.TextHandler.GetString ("coinsMess");
						}
					}
					priceLabelPicture [0].textureIndex = 1;
					priceLabelPicture [0].localPositionY = 90f;
					priceLabelPicture [0].hiddenRecursive = false;
					priceLabelText [0].hidden = true;
					break;
				// Token success, handled like coins for packs 0 to 3, with the token amounts and
				// bonus.
				case Popup.popupid.PURCHASE_TOKENS_SUCCESS:
					if (whichTokenPack == 0) {
						Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_TOKENS_PURCHASED_ITEM0);
						PurchaseID = "TokensPack0";
					}
					if (whichTokenPack == 1) {
						Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_TOKENS_PURCHASED_ITEM1);
						PurchaseID = "TokensPack1";
					}
					if (whichTokenPack == 2) {
						Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_TOKENS_PURCHASED_ITEM2);
						PurchaseID = "TokensPack2";
					}
					if (whichTokenPack == 3) {
						Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_TOKENS_PURCHASED_ITEM3);
						PurchaseID = "TokensPack3";
					}
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_PURCHASE_MADE);
					TurnOffEverything ();
					backButton.hidden = false;
					popuptext1.hiddenRecursive = false;
					popuptext1.text = Dravevia.TextHandler.GetString ("youpurchasedMess");//"You have purchased:";
					popuptext1.localPositionY = 200f;
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					popupButton [0].localPositionY = 90f;
					popupButton [0].hiddenRecursive = false;
					popupLabel2 [0].hiddenRecursive = false;
					popupButton [0].locked = true;
					popupLabel [0].scale = new Vector2 (0.5f, 0.5f);
					u = Exchange.comp.GetItemNameForTokenNumber (whichTokenPack, 0);
					popupLabel [0].text = Dravevia.TextHandler.GetString (u);
					int vv1b = Exchange.comp.GetBaseAmountForTokensPackNumber (whichTokenPack);
					int vv2b = Exchange.comp.GetExtraFreeForTokensPackNumber (whichTokenPack);
					popupLabel2 [0].hiddenRecursive = false;
					popupLabel2 [0].text = "" + (vv1b + vv2b) + " " + Dravevia.TextHandler.GetString ("tokensMess");
					popupLabel2 [0].scale = new Vector2 (0.37f, 0.37f);
					int priceIntForPackb = Exchange.comp.GetIntegerPriceTierForTokensPackNumber (whichTokenPack);
					if (priceIntForPackb != 1) {
						if ((Exchange.comp.AreTokensOnSale ()) | (Exchange.comp.AreTokensOnSpecialOffer ())) {
							int vv3b = ((vv1b + vv2b) * Exchange.comp.GetTokensBonusPercentage ()) / 100;
							popupLabel2 [0].text = "" + (vv1b + vv2b + vv3b) + " " + Dravevia.TextHandler.GetString ("tokensMess");
						}
					}
					priceLabelPicture [0].textureIndex = 1;
					priceLabelPicture [0].localPositionY = 90f;
					priceLabelPicture [0].hiddenRecursive = false;
					priceLabelText [0].hidden = true;

					break;

				// Not on isAmazonBuild: the message screen is shown. On isAmazonBuild,
				// processBackButtonPress runs straight away.
				case Popup.popupid.PURCHASE_CANCELLED:

					if (AndroidUtils.isAmazonBuild == false) {
						TurnOffEverything ();
						backButton.hidden = false;
						popuptext1.hiddenRecursive = false;
						popuptext1.text = Dravevia.TextHandler.GetString ("purchasecancelledMess");
						popuptext1.localPositionY = 200f;
						popupID = popupMenuArray [popupMenuArrayIndex];
						popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					} else {
						processBackButtonPress ();
					}
					break;

				// Same handling as a cancel, with purchasefailedMess.
				case Popup.popupid.PURCHASE_FAIL:

					if (AndroidUtils.isAmazonBuild == false) {
						TurnOffEverything ();
						backButton.hidden = false;
						popuptext1.hiddenRecursive = false;
						popuptext1.text = Dravevia.TextHandler.GetString ("purchasefailedMess");
						popuptext1.localPositionY = 200f;
						popupID = popupMenuArray [popupMenuArrayIndex];
						popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					} else {
						processBackButtonPress ();
					}
					break;

				// Same handling, with restorefailedMess.
				case Popup.popupid.PURCHASE_RESTORE_FAIL:

					if (AndroidUtils.isAmazonBuild == false) {
						TurnOffEverything ();
						backButton.hidden = false;
						popuptext1.hiddenRecursive = false;
						popuptext1.text = Dravevia.TextHandler.GetString ("restorefailedMess");
						popuptext1.localPositionY = 200f;
						popupID = popupMenuArray [popupMenuArrayIndex];
						popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					} else {
						processBackButtonPress ();
					}
					break;

				// Processing screens for purchases and restores. On isAmazonBuild the current
				// screen is left as it is, but the state still moves to waiting so the result is
				// polled.
				case Popup.popupid.PURCHASE_TOKENS_PROCESSING:
				case Popup.popupid.PURCHASE_COINS_PROCESSING:
				case Popup.popupid.PURCHASE_SPECIALS_PROCESSING:
				case Popup.popupid.PURCHASE_RESTORE_PROCESSING:

					if (AndroidUtils.isAmazonBuild == false) {
						TurnOffEverything ();
						backButton.hidden = true;
						xButton.hidden = true;
						popuptext1.hiddenRecursive = false;
						// Restores get their own text; all three purchase kinds share
						// purchasingitemMess.
						if (popupMenuArray [popupMenuArrayIndex] == Popup.popupid.PURCHASE_RESTORE_PROCESSING) {
							popuptext1.text = Dravevia.TextHandler.GetString ("purchasingrestoreMess");
						} else {
							popuptext1.text = Dravevia.TextHandler.GetString ("purchasingitemMess");
						}
						popuptext1.localPositionY = 200f;
					}
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;

				// Builds the reward chest screen. WAITING_FOR_INPUT animates it from popupTimer 0,
				// opens the chest and credits the reward.
				case Popup.popupid.SHOW_SECTION_REWARD:
				case Popup.popupid.SHOW_QUEST_REWARD:
					TurnOffEverything ();
					Grid.comp.suppressChartboostThisTime = false;//resume if a success comes from watching chartboost
					// The help button and close button are hidden. Continue is prepared at -270
					// but kept hidden until the animation fades it in.
					popuphelpbutton.hiddenRecursive = true;
					Grid.comp.suppressChartboostThisTime = false;//resume if a success comes from watching chartboost
					popupbackground.hidden = false;
					xButton.hiddenRecursive = true;
					popupButton [0].localPositionY = -270f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("continueMess");
					popupButton [0].hiddenRecursive = true;

					int num;
					if (popupMenuArray [popupMenuArrayIndex] == Popup.popupid.SHOW_SECTION_REWARD) {
						// sectionReward is stored so the per-frame code uses the same value; the
						// quest reward is recalculated from questGroup there.
						num = sectionReward = TextDataCreator.comp.getSectionReward (PlayerProgress.GetLastThemedPuzzleCompleted ());
						popupTitle.text = Dravevia.TextHandler.GetString ("sectionrewardMess");//"Section Reward!";	
						popuptext1.text = Dravevia.TextHandler.GetString ("sectionreward2Mess");
					} else {
						num = TextDataCreator.comp.getQuestReward (questGroup);
						popupTitle.text = Dravevia.TextHandler.GetString ("questrewardMess");
						popuptext1.text = Dravevia.TextHandler.GetString ("questreward2Mess");
					}
					popuptext1.scale = new Vector2 (0.375f, 0.375f);
					popupTitle.scale = new Vector2 (0.7f, 0.7f);
					popupTitle.localPositionY = 398f;

					// A bonus advert is offered in two cases. Tokens (num below 10): when the
					// reward-screen token setting is positive and a video is available. Coins (num
					// 10 or more): only during a daily diamond run, under 500 coins, with coins
					// per advert above zero and a video available.
					offerrewardedadbonus = false;
					//Two cases we offer a bonus - tokens at less than 10, free coins at 10 or more
					if (num < 10) {

						if ((PlayerProgress.GetVungleRewardScreenRewardTokens () > 0)) {
							if (VideoAdCascade.instance.IsAVideoAdAvailable () == true) {
								rewardwatchadvertButton.upColour = Color.green;
								rewardwatchadvertButton.downColour = Color.green;
								rewardwatchadvertText.colour = Color.green;
								//update the rewarded ad type and quantity so that watching gives tokens
								string bonusText = Dravevia.TextHandler.GetString ("watchadextraMess");
								// Main's rewarded-ad fields tell the advert callback what to give:
								// a token amount with rewardedadsisCoins false here.
								Main.rewardscreenrewardedadTokensToGive = PlayerProgress.GetVungleRewardScreenRewardTokens ();
								Main.rewardedadsisCoins = false;
								bonusText = bonusText + " " + Main.rewardscreenrewardedadTokensToGive;
								bonusText = bonusText + Dravevia.TextHandler.GetString ("extrafreetokensMess");
								rewardwatchadvertText.text = bonusText;
								offerrewardedadbonus = true;
							}
						}

					} else {
						if ((FrontEnd.comp.DoingDailyDiamond == true) && (PlayerProgress.GetCoins () < 500) && (PlayerProgress.GetNumFreeCoinsAwardedForWatchingAd () > 0)) {
							if (VideoAdCascade.instance.IsAVideoAdAvailable () == true) {
								rewardwatchadvertButton.upColour = Color.yellow;
								rewardwatchadvertButton.downColour = Color.yellow;
								rewardwatchadvertText.colour = Color.yellow;
								//update the rewarded ad type and quantity so that watching gives coins
								string bonusText = Dravevia.TextHandler.GetString ("watchadextraMess");
								// Coin version: the coins per advert, with rewardedadsisCoins
								// true.
								Main.rewardscreenrewardedadCoinsToGive = PlayerProgress.GetNumFreeCoinsAwardedForWatchingAd ();
								Main.rewardedadsisCoins = true;
								bonusText = bonusText + " " + Main.rewardscreenrewardedadCoinsToGive;
								bonusText = bonusText + Dravevia.TextHandler.GetString ("extrafreecoinsMess");
								rewardwatchadvertText.text = bonusText;
								offerrewardedadbonus = true;
							}
						}

					}
		
					popupTitle.hiddenRecursive = false;
					popuptext1.hiddenRecursive = false;
					popuptext1.localPositionY = 256f;

					//coins at 10 or more, tokens below
					if (num >= 10) {
						// At 10 or more the bubble shows num coins in yellow, with x2 added when
						// the coin doubler is owned. Below 10 it shows num * 10 tokens in green.
						TreasureBoxBubbleText1.text = "" + num;
						string coinsText = Dravevia.TextHandler.GetString ("coinsMess");
						if (PlayerProgress.GetCoinDoubler () == 1) {
							coinsText = coinsText + " x2";
						}
						TreasureBoxBubbleText2.text = coinsText;
						TreasureBoxBubbleText1.colour = TreasureBoxBubble.colour = TreasureBoxBubbleText2.colour = Color.yellow;
					} else {
						TreasureBoxBubbleText1.text = "" + (num * 10);
						TreasureBoxBubbleText2.text = Dravevia.TextHandler.GetString ("tokensMess");
						TreasureBoxBubbleText1.colour = TreasureBoxBubble.colour = TreasureBoxBubbleText2.colour = Color.green;
					}
	
					// Cleared so the reward is credited once when the bubble appears.
					updatedRewards = false;
					popupID = popupMenuArray [popupMenuArrayIndex];
					TreasureChestPicture.hiddenRecursive = false;
					// The bonus bar and bubble stay hidden and the closed chest texture (0) is
					// set, ready for the animation.
					rewardwatchAdBarPicture.hiddenRecursive = true;
					TreasureBoxBubble.hiddenRecursive = true;
					TreasureChestPicture.textureIndex = 0;
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					// Restarts the timeline, since this screen can be reached through GOTO_MENU
					// without a new START.
					popupTimer = 0f;
				//resize button if offerrewardedadbonus
					if (offerrewardedadbonus) {
						// With an advert offered, continue and its label are shrunk to make room.
						popupButton [0].scale = new Vector2 (0.6f, 0.6f);
						popupLabel [0].scale = new Vector2 (0.6f, 0.6f);
						popupLabel [0].localPositionY = 30f;
					}

					break;

				// Rebuilds the pause menu in the same layout as START's version. The more-games
				// cache check is left out, so button 6 is shown here without it.
				case Popup.popupid.MAIN_GAME_PAUSE:
					questMenuItemContainer.hiddenRecursive = true;
					backButton.hidden = true;
					TurnOffEverything ();
					popupButton [0].hiddenRecursive = false;
					popupButton [1].hiddenRecursive = false;
					popupButton [2].hiddenRecursive = false;
					popupButton [3].hiddenRecursive = false;
					// Buttons 0 to 4 at Y 240, 118, -4, -126 and -248.
					for (int j = 0; j < 5; j++) {		
						popupButton [j].localPositionY = 240 - 122 * j;
					}
					popupButton [5].localPositionY = -248f;
					popupButton [6].localPositionY = -248f;
					popupButton [5].hiddenRecursive = false;
					popupButton [6].hiddenRecursive = false;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("storeMess");
					popupLabel [1].text = Dravevia.TextHandler.GetString ("progressMess");
					popupLabel [2].text = Dravevia.TextHandler.GetString ("dailyrewardsMess");
					popupLabel [3].text = Dravevia.TextHandler.GetString ("settingsMess");

					popupLabel [5].text = Dravevia.TextHandler.GetString ("moreMess");
					popupLabel [6].text = Dravevia.TextHandler.GetString ("moregamesMess");

					popupTitle.text = Dravevia.TextHandler.GetString ("pauseMess");
					if (AndroidUtils.isAmazonBuild) {
						if (SocialGamingManager.system.IsAvailable ()) {
							iosAchievement.hiddenRecursive = false; 
						}
					}
					// As in the START build, the special-offer text overwrites the sale text when
					// both apply.
					if (Exchange.comp.AreCoinsOnSale () || Exchange.comp.AreTokensOnSale ()) {
						saleLabelPicture [0].hiddenRecursive = false;
						saleLabelPicture [0].localPositionX = -210f;
						saleLabelPicture [0].localPositionY = popupButton [0].localPositionY;
						saleLabelText [0].text = Dravevia.TextHandler.GetString ("saleMess");
					}
					if (Exchange.comp.AreCoinsOnSpecialOffer () || Exchange.comp.AreTokensOnSpecialOffer ()) {
						saleLabelPicture [0].hiddenRecursive = false;
						saleLabelPicture [0].localPositionX = -210f;
						saleLabelPicture [0].localPositionY = popupButton [0].localPositionY;
						saleLabelText [0].text = Dravevia.TextHandler.GetString ("specialofferMess");
						saleLabelText [0].localPositionY = 30f;
					}
					
					popupButton [8].hiddenRecursive = false;
					popupButton [9].hiddenRecursive = false;
					popupButton [3].hiddenRecursive = true;
					popupLabel [8].text = Dravevia.TextHandler.GetString ("settingsMess");
					popupLabel [9].text = Dravevia.TextHandler.GetString ("mainmenuMess");

					Vector2 smallLabelScale = new Vector2 (0.45f, 0.45f);
					popupLabel [5].scale = smallLabelScale;
					popupLabel [6].scale = smallLabelScale;
					popupLabel [8].scale = smallLabelScale;
					popupLabel [9].scale = smallLabelScale;

					popupLabel [5].localPositionY = 24f;
					popupLabel [6].localPositionY = 24f;
					popupLabel [8].localPositionY = 24f;
					popupLabel [9].localPositionY = 24f;

					PauseIconStore.hiddenRecursive = false;
					PauseIconStore.localPositionY = popupButton [0].localPositionY;
					PauseIconProgress.hiddenRecursive = false;
					PauseIconProgress.localPositionY = popupButton [1].localPositionY;
					PauseIconDailyRewards.hiddenRecursive = false;
					PauseIconDailyRewards.localPositionY = popupButton [2].localPositionY;

					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;
	
				// Store menu with coins, tokens and specials buttons and icons.
				// WAITING_FOR_INPUT's STORE_MENU case adds the countdown.
				case Popup.popupid.STORE_MENU:
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_STORE_MENU_CLICKED);
					backButton.hidden = false;
					TurnOffEverything ();
					popupButton [0].hiddenRecursive = false;
					popupButton [1].hiddenRecursive = false;
					popupButton [2].hiddenRecursive = false;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("coinsMess");
					popupLabel [1].text = Dravevia.TextHandler.GetString ("tokensMess");
					popupLabel [2].text = Dravevia.TextHandler.GetString ("specialsMess");
		
					popupTitle.text = Dravevia.TextHandler.GetString ("storeMess");
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;

					//Icons on the Store Menu
					PauseIconStoreCoins.hiddenRecursive = false;
					PauseIconStoreCoins.localPositionY = popupButton [0].localPositionY;
					PauseIconStoreTokens.hiddenRecursive = false;
					PauseIconStoreTokens.localPositionY = popupButton [1].localPositionY;
					PauseIconStoreSpecials.hiddenRecursive = false;
					PauseIconStoreSpecials.localPositionY = popupButton [2].localPositionY;

					// Tag 0 marks coins and tag 1 tokens. For each currency the special-offer text
					// is written after the sale text, so it wins.
					if (Exchange.comp.AreCoinsOnSale ()) {
						saleLabelPicture [0].hiddenRecursive = false;
						saleLabelPicture [0].localPositionX = -210f;
						saleLabelPicture [0].localPositionY = popupButton [0].localPositionY;
						saleLabelText [0].text = Dravevia.TextHandler.GetString ("saleMess");
					}
					if (Exchange.comp.AreCoinsOnSpecialOffer ()) {
						saleLabelPicture [0].hiddenRecursive = false;
						saleLabelPicture [0].localPositionX = -210f;
						saleLabelPicture [0].localPositionY = popupButton [0].localPositionY;
						saleLabelText [0].text = Dravevia.TextHandler.GetString ("specialofferMess");
						saleLabelText [0].localPositionY = 30f;
					}
					if (Exchange.comp.AreTokensOnSale ()) {
						saleLabelPicture [1].hiddenRecursive = false;
						saleLabelPicture [1].localPositionX = -210f;
						saleLabelPicture [1].localPositionY = popupButton [1].localPositionY;
						saleLabelText [1].text = Dravevia.TextHandler.GetString ("saleMess");
					}
					if (Exchange.comp.AreTokensOnSpecialOffer ()) {
						saleLabelPicture [1].hiddenRecursive = false;
						saleLabelPicture [1].localPositionX = -210f;
						saleLabelPicture [1].localPositionY = popupButton [1].localPositionY;
						saleLabelText [1].text = Dravevia.TextHandler.GetString ("specialofferMess");
						saleLabelText [1].localPositionY = 30f;
					}
					break;

				// Coin store. It first makes sure products have been requested, diverting to the
				// please-wait screen while a request is running.
				case Popup.popupid.STORE_COINS:
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_COINS_MENU_CLICKED);
					//first check we have been through the products request at least once - if not go and get them now, then we will return to this screen...
					if (Example.comp.doWeHaveOurProducts () == false) {		
						//The original products request failed for some reason, maybe a timeout
						if (!tryProductsAgain) {
							if ((Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_NONE) || (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_FAIL)) {
								Example.comp.doRequestProducts ();
							}
							if (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS) {
								//Need to wait for a product request to progress
								//We need to request products first
								popupMenuArrayIndex++;
								popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PRE_STORE_COINS;

								popupStatus = Popup.popupstatus.GOTO_MENU;
								break;
							}
						}
					}

					TurnOffEverything ();
					// Back is hidden when the store is the only screen on the stack.
					if (popupMenuArrayIndex == 0) {
						backButton.hidden = true;
					} else {
						backButton.hidden = false;
					}
					popupTitle.hiddenRecursive = false;
					popupTitle.text = Dravevia.TextHandler.GetString ("coinsMess");
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;

					//Expand to more item packs
					if ((Exchange.comp.HowManyCoinsItems () == 1) || (Exchange.comp.HowManyCoinsItems () == 3)) {	
						// With one or three packs, the first is centred at the top and two sit
						// below at X ±150. Other counts keep their current positions.
						storeboxButton [0].localPositionX = 0;
						storeboxButton [0].localPositionY = 180;
						storeboxButton [1].localPositionX = -150;
						storeboxButton [1].localPositionY = -70;
						storeboxButton [2].localPositionX = 150;
						storeboxButton [2].localPositionY = -70;
					}
					Vector2 vxyz = new Vector2 (0.5f, 0.5f);

					string tt5;

					// One box per coin pack; boxes and text widgets use the same index i.
					for (int i = 0; i < Exchange.comp.HowManyCoinsItems (); i++) {
						storeboxButton [i].hiddenRecursive = false;
						// The price tier decides the best-value tag (10) and whether a sale bonus
						// applies (any tier but 1).
						priceIntForPack = Exchange.comp.GetIntegerPriceTierForCoinsPackNumber (i);
						if (Example.comp.doWeHaveOurProducts () == false) {
							storeboxButton [i].locked = true;
						}
		
						tt5 = Exchange.comp.GetItemNameForCoinNumber (i, 0);
						storeboxtitleText [i].text = Dravevia.TextHandler.GetString (tt5);
			
						if (Example.comp.doWeHaveOurProducts () == true) {
							int tt2 = Exchange.comp.GetBaseAmountForCoinsPackNumber (i);
							int tt3 = Exchange.comp.GetExtraFreeForCoinsPackNumber (i);
							string st2 = "" + tt2 + " " + Dravevia.TextHandler.GetString ("coinsMess");
							string st3 = "" + (tt2 + tt3) + " " + Dravevia.TextHandler.GetString ("coinsMess");
			 
							storeboxline1Text [i].localPositionX = -66f;
							strikethrough2 [i].hidden = true;
			
							if (tt3 == 0) {
								st3 = "";
								storeboxline1Text [i].localPositionX = 0f;
								strikethrough [i].hidden = true;
							} else {
								strikethrough [i].hidden = false;
							}
		
							storeboxline1Text [i].text = st2;
							storeboxline2Text [i].text = st3;
		
						} else {
							// Without products the box shows unabletoconnectMess and its buy text
							// reads closedMess.
							storeboxline1Text [i].text = Dravevia.TextHandler.GetString ("unabletoconnectMess");
							storeboxline2Text [i].text = "";
							storeboxline1Text [i].localPositionX = 0f;
							strikethrough [i].hidden = true;
							strikethrough2 [i].hidden = true;
						}
						
			
						// The same linear price lookup as in the specials store, keyed by the coin
						// pack's product id.
						priceString = "";
						ptpos = Exchange.comp.GetItemIDForCoinsPackNumber(i);
						if (Example.comp.doWeHaveOurProducts () == true) {		
							for (int k = 0; k < Exchange.comp.HowManyItems (); k++) {			
								if (ptpos == Example.comp.allProducts [k].id) {
									priceString = Example.comp.allProducts [k].formattedPrice;
									break;
								}
							}
						}

						if (Example.comp.doWeHaveOurProducts () == false) {
							storebuybuttonText [i].text = Dravevia.TextHandler.GetString ("closedMess");
						} else {
							storebuybuttonText [i].text = priceString;
							// During a coin sale or offer, the buy text also states the amount,
							// with the bonus added unless the tier is 1; for example, 120 at 50
							// percent reads 180 coins and then the price.
							if (Exchange.comp.AreCoinsOnSale () || Exchange.comp.AreCoinsOnSpecialOffer ()) {
								int tt1s = Exchange.comp.GetBaseAmountForCoinsPackNumber (i) + Exchange.comp.GetExtraFreeForCoinsPackNumber (i);	
								if (priceIntForPack != 1) {
									tt1s += ((tt1s * Exchange.comp.GetCoinsBonusPercentage ()) / 100);	
									strikethrough2 [i].hidden = false;
								}
								string tt2s = "" + tt1s + " " + Dravevia.TextHandler.GetString ("coinsMess") + " " + priceString;
								storebuybuttonText [i].text = tt2s;
							}
						}
		
		
						storeboxline1Text [i].localPositionY = 78f;
						// Tier 10 gets a best-value tag 240 left of its box. Sale and offer tags
						// go 90 left, except that tier 10 keeps 240. Later conditions overwrite
						// earlier text.
						if (priceIntForPack == 10) {
							saleLabelPicture [i].hiddenRecursive = false;
							saleLabelPicture [i].localPositionX = storeboxButton [i].localPositionX - 240;
							saleLabelPicture [i].localPositionY = storeboxButton [i].localPositionY;
							saleLabelText [i].text = Dravevia.TextHandler.GetString ("bestvalueMess");
							saleLabelText [i].localPositionY = 38f;
						}
						if (Exchange.comp.AreCoinsOnSale () && (priceIntForPack != 1)) {
							saleLabelPicture [i].hiddenRecursive = false;
							saleLabelPicture [i].localPositionX = storeboxButton [i].localPositionX - 90;
							if (priceIntForPack == 10) {
								saleLabelPicture [i].localPositionX = storeboxButton [i].localPositionX - 240;
							}
							saleLabelPicture [i].localPositionY = storeboxButton [i].localPositionY;
							saleLabelText [i].text = Dravevia.TextHandler.GetString ("saleMess");
							saleLabelText [i].localPositionY = 20f;
						}
						if (Exchange.comp.AreCoinsOnSpecialOffer () && (priceIntForPack != 1)) {
							saleLabelPicture [i].hiddenRecursive = false;
							saleLabelPicture [i].localPositionX = storeboxButton [i].localPositionX - 90;
							if (priceIntForPack == 10) {
								saleLabelPicture [i].localPositionX = storeboxButton [i].localPositionX - 240;
							}
							saleLabelPicture [i].localPositionY = storeboxButton [i].localPositionY;
							saleLabelText [i].text = Dravevia.TextHandler.GetString ("specialofferMess");
							saleLabelText [i].localPositionY = 30f;
						}
					}

					//add advert button for free coins
					int numberOnScreen = PlayerProgress.GetVungleRewardedAdsPriority ();
					// The advert button for free coins is hidden during a coin special offer, even
					// when ad sources have priority.
					numberOnScreen += PlayerProgress.GetFlurryRewardedAdsPriority ();
					numberOnScreen += PlayerProgress.GetUnityRewardedAdsPriority ();
					numberOnScreen += PlayerProgress.GetTapjoyRewardedAdsPriority ();
					numberOnScreen += PlayerProgress.GetChartboostRewardedAdsPriority ();
					if (Exchange.comp.AreCoinsOnSpecialOffer ()) {
						numberOnScreen = 0;
					}		
									
					if (numberOnScreen > 0) {
						watchadvertButton.hiddenRecursive = false;
						watchadvertButton.localPositionX = 0;
						watchadvertText.text = Dravevia.TextHandler.GetString ("watchaddMess");
						// Same counter and key choice as the per-frame coin label, written here
						// into watchadvertText.
						int coinsCounter = PlayerProgress.GetAdvertsNeededToGetACoin ();
						coinsCounter -= PlayerProgress.GetAdvertsFreeCoinsWatchedCount ();
						string coinsStr = Dravevia.TextHandler.GetString ("watchadd1FreeCoinsIOSMess");
						if (coinsCounter == 5) {
							coinsStr = Dravevia.TextHandler.GetString ("watchadd5FreeCoinsIOSMess");
						}
						if (coinsCounter == 4) {
							coinsStr = Dravevia.TextHandler.GetString ("watchadd4FreeCoinsIOSMess");
						}
						if (coinsCounter == 3) {
							coinsStr = Dravevia.TextHandler.GetString ("watchadd3FreeCoinsIOSMess");
						}
						if (coinsCounter == 2) {
							coinsStr = Dravevia.TextHandler.GetString ("watchadd2FreeCoinsIOSMess");
						}
						int coinsPerAd = PlayerProgress.GetNumFreeCoinsAwardedForWatchingAd ();
						coinsStr = coinsStr.Replace ("x", "" + coinsPerAd);
						watchadvertText.text = coinsStr;
						watchadvertText.localPositionY = 28f;
					}


					break;

				// Token store. It uses store boxes 3 to 6 and the same product-request detour as
				// the coin store.
				case Popup.popupid.STORE_TOKENS:
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_TOKENS_MENU_CLICKED);
					//first check we have been through the products request at least once - if not go and get them now, then we will return to this screen...
					if (Example.comp.doWeHaveOurProducts () == false) {		
						//The original products request failed for some reason, maybe a timeout.
						if (!tryProductsAgain) {
							if ((Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_NONE) || (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_FAIL)) {
								Example.comp.doRequestProducts ();
							}
							if (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS) {
								//Need to wait for a product request to progress
								//We need to request products first
								popupMenuArrayIndex++;
								popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PRE_STORE_TOKENS;

								popupStatus = Popup.popupstatus.GOTO_MENU;
								break;
							}
						}
					}

					TurnOffEverything ();
					if (popupMenuArrayIndex == 0) {
						backButton.hidden = true;
					} else {
						backButton.hidden = false;
					}
					popupTitle.hiddenRecursive = false;
					popupTitle.text = Dravevia.TextHandler.GetString ("tokensMess");
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					vxyz = new Vector2 (0.5f, 0.5f);

					int numon = 0;
					//Original setup defaults
					comp.storeboxButton [3].localPositionX = -150f;
					// First restores the default 2x2 grid for boxes 3 to 6, since an earlier visit
					// with one or three packs may have moved them.
					comp.storeboxButton [3].localPositionY = 180f;
					comp.storeboxButton [4].localPositionX = 150f;
					comp.storeboxButton [4].localPositionY = 180f;
					comp.storeboxButton [5].localPositionX = -150f;
					comp.storeboxButton [5].localPositionY = -70f;
					comp.storeboxButton [6].localPositionX = 150f;
					comp.storeboxButton [6].localPositionY = -70f;
					// With one or three packs, box 3 is centred at the top and boxes 4 and 5 sit
					// below.
					if ((Exchange.comp.HowManyTokensItems () == 1) || (Exchange.comp.HowManyTokensItems () == 3)) {	
						comp.storeboxButton [3].localPositionX = 0f;
						comp.storeboxButton [3].localPositionY = 180f;
						comp.storeboxButton [4].localPositionX = -150f;
						comp.storeboxButton [4].localPositionY = -70f;
						comp.storeboxButton [5].localPositionX = 150f;
						comp.storeboxButton [5].localPositionY = -70f;
					}
					for (int i = 0; i < Exchange.comp.HowManyTokensItems (); i++) {
						// Boxes and text use i + 3, while the sale tags keep index i.
						storeboxButton [i + 3].hiddenRecursive = false;
						priceIntForPack = Exchange.comp.GetIntegerPriceTierForTokensPackNumber (i);
						if (Example.comp.doWeHaveOurProducts () == false) {
							storeboxButton [i + 3].locked = true;
						}
						string tt6 = Exchange.comp.GetItemNameForTokenNumber (i, 0);
						storeboxtitleText [i + 3].text = Dravevia.TextHandler.GetString (tt6);
			
						if (Example.comp.doWeHaveOurProducts () == true) {
							int tt2 = Exchange.comp.GetBaseAmountForTokensPackNumber (i);
							int tt3 = Exchange.comp.GetExtraFreeForTokensPackNumber (i);
							string st2 = "" + tt2 + " " + Dravevia.TextHandler.GetString ("tokensMess"); 
							string st3 = "" + (tt2 + tt3) + " " + Dravevia.TextHandler.GetString ("tokensMess");
			 
							storeboxline1Text [i + 3].localPositionX = -66f;
							strikethrough2 [i + 3].hidden = true;
			
							if (tt3 == 0) {
								st3 = "";
								storeboxline1Text [i + 3].localPositionX = 0f;
								strikethrough [i + 3].hidden = true;
							} else {
								strikethrough [i + 3].hidden = false;
							}
		
							storeboxline1Text [i + 3].text = st2;
							storeboxline2Text [i + 3].text = st3;
		
						} else {
							storeboxline1Text [i + 3].text = Dravevia.TextHandler.GetString ("unabletoconnectMess");
							storeboxline2Text [i + 3].text = "";
							storeboxline1Text [i + 3].localPositionX = 0f;
							strikethrough [i + 3].hidden = true;
							strikethrough2 [i + 3].hidden = true;
						}
		
						priceString = "";
						ptpos = Exchange.comp.GetItemIDForTokensPackNumber(i);
						if (Example.comp.doWeHaveOurProducts () == true) {		
							for (int k = 0; k < Exchange.comp.HowManyItems (); k++) {			
								if (ptpos == Example.comp.allProducts [k].id) {
									priceString = Example.comp.allProducts [k].formattedPrice;
									break;
								}
							}
						}
		
						if (Example.comp.doWeHaveOurProducts () == false) {
							storebuybuttonText [i + 3].text = Dravevia.TextHandler.GetString ("closedMess");
						} else {
							storebuybuttonText [i + 3].text = priceString;
							// Same sale and offer amount as the coin store, using the token bonus.
							if (Exchange.comp.AreTokensOnSale () || Exchange.comp.AreTokensOnSpecialOffer ()) {
								int tt4 = Exchange.comp.GetBaseAmountForTokensPackNumber (i) + Exchange.comp.GetExtraFreeForTokensPackNumber (i);
								if (priceIntForPack != 1) {
									tt4 += ((tt4 * Exchange.comp.GetTokensBonusPercentage ()) / 100);	
									strikethrough2 [i + 3].hidden = false;
								}
								tt5 = "" + tt4 + " " + Dravevia.TextHandler.GetString ("tokensMess") + " " + priceString;
								storebuybuttonText [i + 3].text = tt5;
							}
						}
						// numon counts the token boxes shown.
						numon++;

						storeboxline1Text [i + 3].localPositionY = 78f;
						if (priceIntForPack == 10) {
							// Tag X is box X minus 90 for best value, sale and offer alike, unlike
							// the coin store's 240 for tier 10.
							saleLabelPicture [i].hiddenRecursive = false;
							saleLabelPicture [i].localPositionX = storeboxButton [i + 3].localPositionX - 90;
							saleLabelPicture [i].localPositionY = storeboxButton [i + 3].localPositionY;
							saleLabelText [i].text = Dravevia.TextHandler.GetString ("bestvalueMess");
							saleLabelText [i].localPositionY = 38f;
						}
						if (Exchange.comp.AreTokensOnSale () && (priceIntForPack != 1)) {
							saleLabelPicture [i].hiddenRecursive = false;
							saleLabelPicture [i].localPositionX = storeboxButton [i + 3].localPositionX - 90;
							saleLabelPicture [i].localPositionY = storeboxButton [i + 3].localPositionY;
							saleLabelText [i].text = Dravevia.TextHandler.GetString ("saleMess");
							saleLabelText [i].localPositionY = 20f;
						}
						if (Exchange.comp.AreTokensOnSpecialOffer () && (priceIntForPack != 1)) {
							saleLabelPicture [i].hiddenRecursive = false;
							saleLabelPicture [i].localPositionX = storeboxButton [i + 3].localPositionX - 90;
							saleLabelPicture [i].localPositionY = storeboxButton [i + 3].localPositionY;
							saleLabelText [i].text = Dravevia.TextHandler.GetString ("specialofferMess");
							saleLabelText [i].localPositionY = 30f;
						}
					}

					//add advert button for free tokens
					numberOnScreen = PlayerProgress.GetVungleRewardedAdsPriority ();
					numberOnScreen += PlayerProgress.GetFlurryRewardedAdsPriority ();
					numberOnScreen += PlayerProgress.GetUnityRewardedAdsPriority ();
					numberOnScreen += PlayerProgress.GetTapjoyRewardedAdsPriority ();
					numberOnScreen += PlayerProgress.GetChartboostRewardedAdsPriority ();
					// Hidden during a token special offer.
					if (Exchange.comp.AreTokensOnSpecialOffer ()) {
						numberOnScreen = 0;
					}		
					
					if (numberOnScreen > 0) {
						watchadvertButton.hiddenRecursive = false;
						watchadvertButton.localPositionX = 150;
						// The advert button sits at X 150 beside the offerwall button, or centred
						// when GetTapjoyOn is false.
						if (PlayerProgress.GetTapjoyOn () == false) {
							watchadvertButton.localPositionX = 0;
						}
						watchadvertText.text = Dravevia.TextHandler.GetString ("watchaddMess");
						int tokensCounter = PlayerProgress.GetAdvertsNeededToGetAToken ();
						tokensCounter -= PlayerProgress.GetAdvertsWatchedCount ();
						watchadvertText.text = Dravevia.TextHandler.GetString ("watchaddFlurryIOSMess");
						//Word munge the text to update it here
						if (tokensCounter == 5) {
							watchadvertText.text = Dravevia.TextHandler.GetString ("watchadd5FlurryIOSMess");
						}
						if (tokensCounter == 4) {
							watchadvertText.text = Dravevia.TextHandler.GetString ("watchadd4FlurryIOSMess");
						}
						if (tokensCounter == 3) {
							watchadvertText.text = Dravevia.TextHandler.GetString ("watchadd3FlurryIOSMess");
						}
						if (tokensCounter == 2) {
							watchadvertText.text = Dravevia.TextHandler.GetString ("watchadd2FlurryIOSMess");
						}
						if (tokensCounter == 1) {
							watchadvertText.text = Dravevia.TextHandler.GetString ("watchadd1FlurryIOSMess");
						}
						watchadvertText.localPositionY = 28f;
					}

					//offer free tokens from tapjoy
					if (Exchange.comp.AreTokensOnSpecialOffer () == false) {
						// The offerwall button is offered only outside a token special offer and
						// when GetTapjoyOn is true. It is centred when no advert button is shown.
						if (PlayerProgress.GetTapjoyOn ()) {
							//turn on later after checking Tapjoy.connect success...
							freetokensText.text = Dravevia.TextHandler.GetString ("freetokensTJMess");
							freetokensButton.localPositionX = -150f;
							if (numberOnScreen == 0) {
								freetokensButton.localPositionX = 0f;
							}
							switchedontapjoybutton = false; //only want this once
							switchedontapjoybuttontimer = 5f; //TJ needs a little time after a connect success has been made to assume availability.

							// Shown at once if the placement is already available. Otherwise
							// WAITING_FOR_INPUT retries about once a second for five seconds.
							if (TJManager.system.IsPlacementAvailable ("offerwall")) {
								freetokensButton.hiddenRecursive = false;
								switchedontapjoybutton = true;
							}
						}
					}
					// Final placement of the advert buttons, run after both have been set up.
					PositionAdButtonsDependingOnSettings ();

					break;

				// Specials store built from the stack. The steps match START's STORE_SPECIALS,
				// except that back is shown when the stack has more than one screen.
				case Popup.popupid.STORE_SPECIALS:
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_SPECIALS_MENU_CLICKED);
					//first check we have been through the products request at least once - if not go and get them now, then we will return to this screen...

					if (Example.comp.doWeHaveOurProducts () == false) {		
						//The original products request failed for some reason, maybe a timeout.
						if (!tryProductsAgain) {
							if ((Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_NONE) || (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_FAIL)) {
								Example.comp.doRequestProducts ();
							}
							if (Example.comp.requestProductsStatus == Example.PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS) {
								//Need to wait for a product request to progress
								//We need to request products first
								popupMenuArrayIndex++;
								popupMenuArray [popupMenuArrayIndex] = Popup.popupid.PRE_STORE_SPECIALS;

								popupStatus = Popup.popupstatus.GOTO_MENU;
								break;
							}
						}
					}

					TurnOffEverything ();
					if (popupMenuArrayIndex == 0) {
						backButton.hidden = true;
					} else {
						backButton.hidden = false;
					}
					popupTitle.text = Dravevia.TextHandler.GetString ("specialsMess");
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					float boxc = 190f;	
					num = 0;
					int numoff = 0;
					int nummax = 2;
					// Both buttons are shown and then locked, relabelled or marked owned in the
					// loop.
					CoinDoublerButton.hiddenRecursive = false;
					RemoveAdsButton.hiddenRecursive = false;

					// Pass 0 fills the coin doubler widgets and pass 1 the remove-ads widgets, as
					// in the START version.
					for (int j = numoff; j < nummax; j++) {
						if (Example.comp.doWeHaveOurProducts () == false) {
							//Lock the buttons if we don't have IAP products		
							if (num == 0) {
								CoinDoublerButton.locked = true;
							} else {
								RemoveAdsButton.locked = true;
							}
						}
					
						stpos = Exchange.comp.GetItemNameForSpecialNumber (j, 0); //For pack string
						ptpos = Exchange.comp.GetItemIDForSpecialNumber (j);
						if (num == 0)
							coindoublerpricetext.text = Dravevia.TextHandler.GetString (stpos);
						else 
							removeadspricetext.text = Dravevia.TextHandler.GetString (stpos);			

						// The description is shown when products are loaded or the item is owned;
						// otherwise unabletoconnectMess is shown.
						bool doit = Example.comp.doWeHaveOurProducts ();
						if ((ptpos == "wbcw.iap.special.coindoubler")&(PlayerProgress.GetCoinDoubler ()==1)) {
							doit = true;
						}
						if ((ptpos == "wbcw.iap.special.removeads")&(PlayerProgress.GetNoAdverts ()==1)) {
							doit = true;
						}

						if (doit) {
							stpos = Exchange.comp.GetItemNameForSpecialNumber (j, 1);
							if (num == 0)
								coindoublertext2.text = Dravevia.TextHandler.GetString (stpos);
							else 
								removeadstext2.text = Dravevia.TextHandler.GetString (stpos);

						} else {
							if (num == 0) {
								coindoublertext2.text = Dravevia.TextHandler.GetString ("unabletoconnectMess");
							} else {
								removeadstext2.text = Dravevia.TextHandler.GetString ("unabletoconnectMess");							
							}
						}
			
			
						priceString = "";
						stpos = Exchange.comp.GetItemIDForSpecialNumber(j);
						if (Example.comp.doWeHaveOurProducts () == true) {		
							for (int i = 0; i < Exchange.comp.HowManyItems (); i++) {			
								if (stpos == Example.comp.allProducts [i].id) {
									priceString = Example.comp.allProducts [i].formattedPrice;
									break;
								}
							}
						}
		

						//Make the buttons say an appropriate message if we don't have IAP products
						if (Example.comp.doWeHaveOurProducts () == false) {		
							if (num == 0)
								coindoublerpricetext.text = Dravevia.TextHandler.GetString ("closedMess");
							else
								removeadspricetext.text = Dravevia.TextHandler.GetString ("closedMess");
						} else {
							if (num == 0)
								coindoublerpricetext.text = Dravevia.TextHandler.GetString ("buyMess") + priceString;
							else
								removeadspricetext.text = Dravevia.TextHandler.GetString ("buyMess") + priceString;
						}	



						//Lock the buttons of items already purchased
						if ((stpos == "wbcw.iap.special.coindoubler")&(PlayerProgress.GetCoinDoubler () == 1)) {
							// An owned item is locked with purchasedMess and a green texture 1
							// label, placed 100 right of and 60 below its button.
							CoinDoublerButton.locked = true;
							coindoublerpricetext.text = Dravevia.TextHandler.GetString ("purchasedMess");
							priceLabelPicture [num].localPositionX = CoinDoublerButton.localPositionX + 100f;
							priceLabelPicture [num].localPositionY = CoinDoublerButton.localPositionY - 60f;
							priceLabelPicture [num].textureIndex = 1;
							priceLabelPicture [num].hiddenRecursive = false;
							priceLabelPicture [num].colour = Color.green;
							priceLabelText [num].hidden = true;
						}
						if ((stpos == "wbcw.iap.special.removeads")&(PlayerProgress.GetNoAdverts () == 1)) {
							RemoveAdsButton.locked = true;
							removeadspricetext.text = Dravevia.TextHandler.GetString ("purchasedMess");
							priceLabelPicture [num].localPositionX = RemoveAdsButton.localPositionX + 100f;
							priceLabelPicture [num].localPositionY = RemoveAdsButton.localPositionY - 60f;
							priceLabelPicture [num].textureIndex = 1;
							priceLabelPicture [num].hiddenRecursive = false;
							priceLabelPicture [num].colour = Color.green;
							priceLabelText [num].hidden = true;
						}
						num++;
					}
		

					popupButton [2].localPositionY = -50f;
					popupButton [2].hiddenRecursive = false;
					popupLabel [2].text = Dravevia.TextHandler.GetString ("restorepurchasesMess");
					if (Example.comp.doWeHaveOurProducts () == false) {		
						popupButton [2].locked = true;
					}
					popupButton [2].hiddenRecursive = true;
		
					break;

				// Shared build for both shortage screens. The coin version may offer the one-time
				// gift.
				case Popup.popupid.NOT_ENOUGH_COINS:
				case Popup.popupid.NOT_ENOUGH_TOKENS:
					TurnOffEverything ();

					popupButton [0].hiddenRecursive = false;
					popupButton [0].localPositionY = -50f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("getmoreMess");
					popupTitle.hiddenRecursive = false;	
					popupTitle.scale = new Vector2 (0.7f, 0.7f);
					popupTitle.localPositionY = 398f;
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					// The gift text and okMess label appear only while Getgivenfreecoinsflag is 0.
					if (popupMenuArray [popupMenuArrayIndex] == Popup.popupid.NOT_ENOUGH_COINS) {
						if (PlayerProgress.Getgivenfreecoinsflag () == 0) { //if yet to happen....
							popuptext1.hiddenRecursive = false;
							popuptext1.localPositionY = 220f;
							popuptext1.text =  Dravevia.TextHandler.GetString ("coinsgiftMess");
							popuptext1.text = popuptext1.text + PlayerProgress.getGiftCoins();
							popuptext1.text = popuptext1.text + Dravevia.TextHandler.GetString ("coinsgift2Mess");
							popupLabel [0].text = Dravevia.TextHandler.GetString ("okMess");
						}
						popupTitle.text = Dravevia.TextHandler.GetString ("notenoughcoinsMess");
						Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_GET_MORE_COINS_POPUP_SHOWN);
					}
					if (popupMenuArray [popupMenuArrayIndex] == Popup.popupid.NOT_ENOUGH_TOKENS) {
						popupTitle.text = Dravevia.TextHandler.GetString ("notenoughtokensMess");
						Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_GET_MORE_TOKENS_POPUP_SHOWN);
					}
					break;

			
				// Sale promotion rebuilt from the stack. The button reads storeMess, and no
				// analytics event is sent.
				case Popup.popupid.PROMOTE_THE_SALE:
					TurnOffEverything ();

					popupButton [0].hiddenRecursive = false;
					popupButton [0].localPositionY = -90f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("storeMess");
					popupTitle.text = Dravevia.TextHandler.GetString ("salenowonMess");
					popupTitle.hiddenRecursive = false;	
					popupTitle.scale = new Vector2 (0.7f, 0.7f);
					popupTitle.localPositionY = 398f;
					popuptext1.hiddenRecursive = false;
					popuptext1.localPositionY = 200f;
		
					// Same percentage choice as the START version: token bonus when tokens are on
					// sale, coin bonus for a coin-only sale, and bogofMess at 100.
					int saleperc = 0;
					if (Exchange.comp.AreCoinsOnSale ()) {
						popuptext1.text = Dravevia.TextHandler.GetString ("coinsonlysaleMess");
						saleperc = Exchange.comp.GetCoinsBonusPercentage ();
						if (Exchange.comp.AreTokensOnSale ()) {
							popuptext1.text = Dravevia.TextHandler.GetString ("coinsandtokenssaleMess");
							saleperc = Exchange.comp.GetTokensBonusPercentage ();
						}
					} else {
						popuptext1.text = Dravevia.TextHandler.GetString ("tokensonlysaleMess");
						saleperc = Exchange.comp.GetTokensBonusPercentage ();
					}
		
					popuptext2.text = "" + saleperc + Dravevia.TextHandler.GetString ("stockupMess");
					popuptext2.hiddenRecursive = false;
					popuptext2.localPositionY = 70f;
					if (saleperc == 100) {
						popuptext2.text = Dravevia.TextHandler.GetString ("bogofMess");
					}
					saleLabelPicture [0].hiddenRecursive = false;
					saleLabelPicture [0].localPositionY = popupButton [0].localPositionY;
					saleLabelText [0].text = Dravevia.TextHandler.GetString ("saleMess");

					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;

					break;

				// Offer 1 rebuilt from the stack, without the analytics event or the tag text
				// height.
				case Popup.popupid.PROMOTE_SPECIALOFFER1:
					TurnOffEverything ();

					popupButton [0].hiddenRecursive = false;
					popupButton [0].localPositionY = -90f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("storeMess");
					popupTitle.text = Dravevia.TextHandler.GetString ("specialofferMess");
					popupTitle.hiddenRecursive = false;	
					popupTitle.scale = new Vector2 (0.7f, 0.7f);
					popupTitle.localPositionY = 398f;
					popuptext1.hiddenRecursive = false;
					popuptext1.localPositionY = 220;

					popuptext1.text = Dravevia.TextHandler.GetString ("specialoffer1Mess");

					popuptext1.text = popuptext1.text + PlayerProgress.SpecialOffer1Extra;
					popuptext1.text = popuptext1.text + Dravevia.TextHandler.GetString ("specialoffer1bMess");

					popuptext2.text = Dravevia.TextHandler.GetString ("specialoffer1cMess");

					popuptext2.hiddenRecursive = false;
					popuptext2.localPositionY = -180f;
					saleLabelPicture [0].hiddenRecursive = false;
					saleLabelPicture [0].localPositionY = popupButton [0].localPositionY;
					saleLabelText [0].text = Dravevia.TextHandler.GetString ("specialofferMess");
		
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;

					break;
				// Offer 2 rebuilt from the stack.
				case Popup.popupid.PROMOTE_SPECIALOFFER2:
					TurnOffEverything ();

					popupButton [0].hiddenRecursive = false;
					popupButton [0].localPositionY = -90f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("storeMess");
					popupTitle.text = Dravevia.TextHandler.GetString ("specialofferMess");
					popupTitle.hiddenRecursive = false;	
					popupTitle.scale = new Vector2 (0.7f, 0.7f);
					popupTitle.localPositionY = 398f;
					popuptext1.hiddenRecursive = false;
					popuptext1.localPositionY = 220;

					popuptext1.text = Dravevia.TextHandler.GetString ("specialoffer2Mess");
					popuptext1.text = popuptext1.text + PlayerProgress.SpecialOffer2Extra;
					popuptext1.text = popuptext1.text + Dravevia.TextHandler.GetString ("specialoffer2bMess");

					popuptext2.text = Dravevia.TextHandler.GetString ("specialoffer2cMess");

					popuptext2.hiddenRecursive = false;
					popuptext2.localPositionY = -180f;
					saleLabelPicture [0].hiddenRecursive = false;
					saleLabelPicture [0].localPositionY = popupButton [0].localPositionY;
					saleLabelText [0].text = Dravevia.TextHandler.GetString ("specialofferMess");
	
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;

				// Offer 3 rebuilt from the stack.
				case Popup.popupid.PROMOTE_SPECIALOFFER3:
					TurnOffEverything ();

					popupButton [0].hiddenRecursive = false;
					popupButton [0].localPositionY = -90f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("storeMess");
					popupTitle.text = Dravevia.TextHandler.GetString ("specialofferMess");
					popupTitle.hiddenRecursive = false;	
					popupTitle.scale = new Vector2 (0.7f, 0.7f);
					popupTitle.localPositionY = 398f;
					popuptext1.hiddenRecursive = false;
					popuptext1.localPositionY = 220;

					popuptext1.text = Dravevia.TextHandler.GetString ("specialoffer3Mess");
					popuptext1.text = popuptext1.text + PlayerProgress.SpecialOffer3Extra;
					popuptext1.text = popuptext1.text + Dravevia.TextHandler.GetString ("specialoffer3bMess");

					popuptext2.text = Dravevia.TextHandler.GetString ("specialoffer3cMess");

					popuptext2.hiddenRecursive = false;
					popuptext2.localPositionY = -180f;
					saleLabelPicture [0].hiddenRecursive = false;
					saleLabelPicture [0].localPositionY = popupButton [0].localPositionY;
					saleLabelText [0].text = Dravevia.TextHandler.GetString ("specialofferMess");

					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;

				// Offer 4 rebuilt from the stack.
				case Popup.popupid.PROMOTE_SPECIALOFFER4:
					TurnOffEverything ();

					popupButton [0].hiddenRecursive = false;
					popupButton [0].localPositionY = -90f;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("storeMess");
					popupTitle.text = Dravevia.TextHandler.GetString ("specialofferMess");
					popupTitle.hiddenRecursive = false;	
					popupTitle.scale = new Vector2 (0.7f, 0.7f);
					popupTitle.localPositionY = 398f;
					popuptext1.hiddenRecursive = false;
					popuptext1.localPositionY = 220;

					popuptext1.text = Dravevia.TextHandler.GetString ("specialoffer4Mess");
					popuptext1.text = popuptext1.text + PlayerProgress.SpecialOffer4Extra;
					popuptext1.text = popuptext1.text + Dravevia.TextHandler.GetString ("specialoffer4bMess");

					popuptext2.text = Dravevia.TextHandler.GetString ("specialoffer4cMess");

					popuptext2.hiddenRecursive = false;
					popuptext2.localPositionY = -180f;
					saleLabelPicture [0].hiddenRecursive = false;
					saleLabelPicture [0].localPositionY = popupButton [0].localPositionY;
					saleLabelText [0].text = Dravevia.TextHandler.GetString ("specialofferMess");

					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;

				// Quests page. Three slots are marked complete or offered for skipping, with the
				// player's level below.
				case Popup.popupid.QUESTS_MENU:
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_QUESTS_PAGE_SELECTED);
					backButton.hidden = false;
					TurnOffEverything ();
					popupTitle.text = Dravevia.TextHandler.GetString ("questsMess");
					popupID = popupMenuArray [popupMenuArrayIndex];

					popuptext1.text = Dravevia.TextHandler.GetString ("currentquestsMess");
					popuptext1.hiddenRecursive = false;
					popuptext1.scale = new Vector2 (0.4f, 0.4f);
					popuptext1.localPositionY = 208;
					// findNameofValidQuestforSlotNum is called with false for both flags, as the
					// page shows the current quests.
					quest1Label.text = Quests.comp.findNameofValidQuestforSlotNum (0, false, false);
					quest2Label.text = Quests.comp.findNameofValidQuestforSlotNum (1, false, false);
					quest3Label.text = Quests.comp.findNameofValidQuestforSlotNum (2, false, false);
					// A beaten slot is locked and marked completeMess in white. An open slot shows
					// the skip text in textblue.
					if (Quests.comp.hasPlayerBeatenQuestInSlot (0) == true) {
						quest1Label.colour = Color.white;
						quest1background.locked = true;
						quest1Label2.text = Dravevia.TextHandler.GetString ("completeMess");
						quest1Label2.colour = Color.white;
					} else {
						quest1Label.colour = Color.white;
						quest1background.locked = false;
						quest1Label2.text = GetSkipQuestString ();
						quest1Label2.colour = textblue;
					}
					if (Quests.comp.hasPlayerBeatenQuestInSlot (1) == true) {
						quest2Label.colour = Color.white;
						quest2background.locked = true;
						quest2Label2.text = Dravevia.TextHandler.GetString ("completeMess");
						quest2Label2.colour = Color.white;
					} else {
						quest2Label.colour = Color.white;
						quest2background.locked = false;
						quest2Label2.text = GetSkipQuestString ();
						quest2Label2.colour = textblue;
					}
					if (Quests.comp.hasPlayerBeatenQuestInSlot (2) == true) {
						quest3Label.colour = Color.white;
						quest3background.locked = true;
						quest3Label2.text = Dravevia.TextHandler.GetString ("completeMess");
						quest3Label2.colour = Color.white;
					} else {
						quest3Label.colour = Color.white;
						quest3background.locked = false;
						quest3Label2.text = GetSkipQuestString ();
						quest3Label2.colour = textblue;
					}
					questMenuItemContainer.hiddenRecursive = false;

					statsLabel [7].hidden = false;
					// Level = quests beaten / 3 + 1; for example, 7 beaten gives statuslevel3Mess.
					string levelKey = "statuslevel" + (PlayerProgress.GetNumberOfQuestsBeaten () / 3 + 1) + "Mess";
					statsDataLabel [7].text = Dravevia.TextHandler.GetString (levelKey);
					statsDataLabel [7].hidden = false;
					statsPanel.hidden = false;

					spacerAbar.hidden = false;


					// Yes/no page buttons and the skip confirmation text are prepared, and
					// popuptext2 is left hidden.
					page1ButtonText.text = Dravevia.TextHandler.GetString ("yesMess");
					page2ButtonText.text = Dravevia.TextHandler.GetString ("noMess");
					popuptext2.text = Dravevia.TextHandler.GetString ("skipthisquestforMess") + PlayerProgress.getCostPerQuest () + " " + Dravevia.TextHandler.GetString ("coinsMess") + ": " + Dravevia.TextHandler.GetString ("areyousureMess");
					popuptext2.scale = new Vector2 (0.4f, 0.4f);
					popuptext2.localPositionY = -234;
					popuptext2.width = 350f;

					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;

					break;
				// Daily rewards page. It names tomorrow's day and lists all five rewards; the
				// shimmer marks tomorrow.
				case Popup.popupid.DAILY_REWARDS:
					backButton.hidden = false;
					TurnOffEverything ();
					spacerA.hiddenRecursive = false;
					spacerB.hiddenRecursive = false;
					popupTitle.text = Dravevia.TextHandler.GetString ("dailyrewardsMess");
					popupID = popupMenuArray [popupMenuArrayIndex];
					// Tomorrow is today + 1. Anything above 5 wraps to day 1, so today 5 shows day
					// 1.
					int todaynumz = PlayerProgress.GetTodaysDayNum () + 1;
					if (todaynumz < 1) {
						todaynumz = 1;
					}
					if (todaynumz > 5) {
						todaynumz = 1;
					}
					string dayKey = "day" + todaynumz + "Mess";
					popuptext1.text = Dravevia.TextHandler.GetString ("tomorrowisMess");
					popuptext1.text = popuptext1.text + " " + Dravevia.TextHandler.GetString (dayKey);
					popuptext1.hiddenRecursive = false;
					popuptext1.scale = new Vector2(0.55f,0.55f);
					popuptext1.localPositionY = 270;

					todaynumz = PlayerProgress.GetTodaysDayNum ();
					if (todaynumz < 1) {
						todaynumz = 1;
					}
					if (todaynumz > 5) {
						todaynumz = 5;
					}

					// Same row text as GIVE_DAILY_REWARDS: tokens, singular only for 1, then
					// coins, doubled with the doubler and shown only when not zero.
					int day1tokens = Dravevia.ConfigHandler.GetInt ("day1tokenrewards");
					int day1coins = Dravevia.ConfigHandler.GetInt ("day1coinsrewards");
					if (PlayerProgress.GetCoinDoubler () == 1) {
						day1coins = day1coins * 2;
					}
					string mess = Dravevia.TextHandler.GetString ("playonday1Mess") + "" + day1tokens + " ";
					if (day1tokens == 1) {
						mess = mess + Dravevia.TextHandler.GetString ("tokenMess");
					} else {
						mess = mess + Dravevia.TextHandler.GetString ("tokensMess");
					}
					if (day1coins != 0) {
						mess = mess + Dravevia.TextHandler.GetString ("andMess") + day1coins + " " + Dravevia.TextHandler.GetString ("coinsMess");
					}
					achievements [0].textTitle.text = Dravevia.TextHandler.GetString ("day1Mess");
					achievements [0].textTask.text = mess;

					int day2tokens = Dravevia.ConfigHandler.GetInt ("day2tokenrewards");
					int day2coins = Dravevia.ConfigHandler.GetInt ("day2coinsrewards");
					if (PlayerProgress.GetCoinDoubler () == 1) {
						day2coins = day2coins * 2;
					}
					mess = Dravevia.TextHandler.GetString ("playonday2Mess") + "" + day2tokens + " ";
					if (day2tokens == 1) {
						mess = mess + Dravevia.TextHandler.GetString ("tokenMess");
					} else {
						mess = mess + Dravevia.TextHandler.GetString ("tokensMess");
					}
					if (day2coins != 0) {
						mess = mess + Dravevia.TextHandler.GetString ("andMess") + day2coins + " " + Dravevia.TextHandler.GetString ("coinsMess");
					}
					achievements [1].textTitle.text = Dravevia.TextHandler.GetString ("day2Mess");
					achievements [1].textTask.text = mess;

					int day3tokens = Dravevia.ConfigHandler.GetInt ("day3tokenrewards");
					int day3coins = Dravevia.ConfigHandler.GetInt ("day3coinsrewards");
					if (PlayerProgress.GetCoinDoubler () == 1) {
						day3coins = day3coins * 2;
					}
					mess = Dravevia.TextHandler.GetString ("playonday3Mess") + "" + day3tokens + " ";
					if (day3tokens == 1) {
						mess = mess + Dravevia.TextHandler.GetString ("tokenMess");
					} else {
						mess = mess + Dravevia.TextHandler.GetString ("tokensMess");
					}
					if (day3coins != 0) {
						mess = mess + Dravevia.TextHandler.GetString ("andMess") + day3coins + " " + Dravevia.TextHandler.GetString ("coinsMess");
					}
					achievements [2].textTitle.text = Dravevia.TextHandler.GetString ("day3Mess");
					achievements [2].textTask.text = mess;

					int day4tokens = Dravevia.ConfigHandler.GetInt ("day4tokenrewards");
					int day4coins = Dravevia.ConfigHandler.GetInt ("day4coinsrewards");
					if (PlayerProgress.GetCoinDoubler () == 1) {
						day4coins = day4coins * 2;
					}
					mess = Dravevia.TextHandler.GetString ("playonday4Mess") + "" + day4tokens + " ";
					if (day4tokens == 1) {
						mess = mess + Dravevia.TextHandler.GetString ("tokenMess");
					} else {
						mess = mess + Dravevia.TextHandler.GetString ("tokensMess");
					}
					if (day4coins != 0) {
						mess = mess + Dravevia.TextHandler.GetString ("andMess") + day4coins + " " + Dravevia.TextHandler.GetString ("coinsMess");
					}
					achievements [3].textTitle.text = Dravevia.TextHandler.GetString ("day4Mess");
					achievements [3].textTask.text = mess;

					int day5tokens = Dravevia.ConfigHandler.GetInt ("day5tokenrewards");
					int day5coins = Dravevia.ConfigHandler.GetInt ("day5coinsrewards");
					if (PlayerProgress.GetCoinDoubler () == 1) {
						day5coins = day5coins * 2;
					}
					mess = Dravevia.TextHandler.GetString ("playonday5Mess") + "" + day5tokens + " ";
					if (day5tokens == 1) {
						mess = mess + Dravevia.TextHandler.GetString ("tokenMess");
					} else {
						mess = mess + Dravevia.TextHandler.GetString ("tokensMess");
					}
					if (day5coins != 0) {
						mess = mess + Dravevia.TextHandler.GetString ("andMess") + day5coins + " " + Dravevia.TextHandler.GetString ("coinsMess");
					}
					achievements [4].textTitle.text = Dravevia.TextHandler.GetString ("day5Mess");
					achievements [4].textTask.text = mess;

					for (int n = 0; n < 5; n++) {
						// Rows at Y 140 down to -260, all with texture 0.
						achievements [n].trophyPic.localPositionY = 140f - n * 100f;
						achievements [n].trophyPic.hiddenRecursive = false;
						achievements [n].trophyPic.textureIndex = 0;
					}
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;

					break;
				// Progress menu with four buttons: quests, trophies, achievements and stats.
				case Popup.popupid.PROFILE_MENU:
					TurnOffEverything ();
					popupTitle.hiddenRecursive = false;

					// Buttons 0 to 3 at Y 240, 118, -4 and -126.
					for (int j = 0; j < 4; j++) {		
						popupButton [j].localPositionY = 240 - 122 * j;
						popupButton [j].hiddenRecursive = false;
					}
					popupLabel [0].text = Dravevia.TextHandler.GetString ("questsMess");
					popupLabel [1].text = Dravevia.TextHandler.GetString ("trophiesMess");
					popupLabel [2].text = Dravevia.TextHandler.GetString ("achievementsMess");
					popupLabel [3].text = Dravevia.TextHandler.GetString ("statsMess");

					popupTitle.text = Dravevia.TextHandler.GetString ("progressMess");
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_PROGRESS_PAGE_SHOWN);
					break;
				// Trophy overview showing all 15 sets of three trophies.
				case Popup.popupid.PROFILE_TROPHIES:
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_TROPHIES_PAGE_SELECTED);
					backButton.hidden = false;
					// Back is hidden when this page is at the bottom of the stack.
					if (popupMenuArrayIndex < 1) {
						backButton.hidden = true;
					}
		
					popupTitle.text = Dravevia.TextHandler.GetString ("trophiesMess");
		
					setTrophyStartPosAndScale ();
					trophyContainer.hiddenRecursive = false;
					setTrophySmall ();
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
		
					//Turn on trophy sets
					TurnOffEverything ();
					// Fifteen sets, each with a button, a title and three trophies, are shown
					// after TurnOffEverything.
					for (int i = 0; i < 15; i++) {
						trophySet [i].button.hidden = false;
						trophySet [i].trophysetTitle.hidden = false;
						trophySet [i].trophy1.hidden = false;
						trophySet [i].trophy2.hidden = false;
						trophySet [i].trophy3.hidden = false;
					}
					break;

				// Detail view of one trophy set, taken from whichTrophySet.
				case Popup.popupid.SHOW_TROPHY:
					backButton.hidden = false;
					//pass 0-14 into the array of TrophySet[0...14]

					TurnOffEverything ();
					// setSpecialBackgroundFlag is one-shot: it shows the spinning background once
					// and is cleared.
					if (setSpecialBackgroundFlag == true) {
						setSpecialBackgroundFlag = false;
						specialbackground.hidden = false;
					}
					// The collection name comes from the set's first trophy, index whichTrophySet
					// * 3.
					popupTitle.text = TextDataCreator.comp.GetTrophyCollectionName (whichTrophySet * 3);
					popupTitle.hiddenRecursive = false;

					trophySet [whichTrophySet].button.localPosition = new Vector2 (0f, 0f);

					// Layout: two trophies at (±170, 180) and the third at (0, -70), with the
					// words 99 below each.
					trophySet [whichTrophySet].trophy1.hidden = false;
					trophySet [whichTrophySet].trophy1.scale = new Vector2 (1f, 1f);
					trophySet [whichTrophySet].trophy1.localPosition = new Vector2 (-170f, 180f);
					trophySet [whichTrophySet].trophy2.hidden = false;
					trophySet [whichTrophySet].trophy2.scale = new Vector2 (1f, 1f);
					trophySet [whichTrophySet].trophy2.localPosition = new Vector2 (170f, 180f);
					trophySet [whichTrophySet].trophy3.hidden = false;
					trophySet [whichTrophySet].trophy3.scale = new Vector2 (1f, 1f);
					trophySet [whichTrophySet].trophy3.localPosition = new Vector2 (0f, -70f);

					setTrophyColours ();

					// For an unowned trophy the word shows ??? and the trophy is hidden; a circle
					// button is shown in its place.
					if (PlayerProgress.GetDoesPlayerOwnTrophy (whichTrophySet * 3) == 1) {
						popuptext1.text = TextDataCreator.comp.getTrophyWord (whichTrophySet * 3);
					} else {
						popuptext1.text = "???";
						circleButton [0].hiddenRecursive = false;
						trophySet [whichTrophySet].trophy1.hidden = true;
					}
					popuptext1.hiddenRecursive = false;
					popuptext1.scale = new Vector2 (0.5f, 0.5f);
					popuptext1.localPosition = new Vector2 (-170f, 81f);
					popuptext1.colour = Color.white;

					if (PlayerProgress.GetDoesPlayerOwnTrophy (whichTrophySet * 3 + 1) == 1) {
						popuptext2.text = TextDataCreator.comp.getTrophyWord (whichTrophySet * 3 + 1);
					} else {
						popuptext2.text = "???";
						circleButton [1].hiddenRecursive = false;
						trophySet [whichTrophySet].trophy2.hidden = true;
					}
					popuptext2.hiddenRecursive = false;
					popuptext2.scale = new Vector2 (0.5f, 0.5f);
					popuptext2.localPosition = new Vector2 (170f, 81f);
					popuptext2.colour = Color.white;

					if (PlayerProgress.GetDoesPlayerOwnTrophy (whichTrophySet * 3 + 2) == 1) {
						popuptext3.text = TextDataCreator.comp.getTrophyWord (whichTrophySet * 3 + 2);
					} else {
						popuptext3.text = "???";
						circleButton [2].hiddenRecursive = false;
						trophySet [whichTrophySet].trophy3.hidden = true;
					}
					popuptext3.hiddenRecursive = false;
					popuptext3.scale = new Vector2 (0.5f, 0.5f);
					popuptext3.localPosition = new Vector2 (0f, -169f);
					popuptext3.colour = Color.white;

		
		
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;

				// Achievements page with ten entries over two pages of five.
				case Popup.popupid.PROFILE_ACHIEVEMENTS:
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_ACHIEVEMENTS_PAGE_SELECTED);
					// Back visibility follows disableBackButton, which is then cleared, so it
					// affects one build only.
					backButton.hidden = disableBackButton;
					disableBackButton = false;
					TurnOffEverything ();
					page1Button.localPosition = new Vector2 (-150f, -240f);
					page2Button.localPosition = new Vector2 (150f, -240f);

					//page1 and page2 each show five achievements
					float trophyY = 240f;
					// num runs alongside i, so entry i shows achievement i and its percentage.
					num = 0;
					// Refreshes the percentages before they are put into the titles.
					Achievements.comp.getAchievementPerCent ();
				
					for (int i = 0; i < 10; i++) {
						string title = Achievements.comp.achievements [num].title;
						string task = Achievements.comp.achievements [num].task1;

						achievements [i].textTitle.text = Dravevia.TextHandler.GetString (title);

						int percent = Achievements.achievementPerCent [i];
						string percentText = " (" + percent + "%)";
						achievements [i].textTitle.text = achievements [i].textTitle.text + percentText;
						achievements [i].textTask.text = Dravevia.TextHandler.GetString (task);

						// Entries 0 to 4 and 5 to 9 both run from Y 240 to -144, 96 apart, because
						// Y resets after entry 4.
						achievements [i].trophyPic.localPositionY = trophyY;
						trophyY -= 96f;
						if (i == 4) {
							trophyY = 240f;
						}
						num++;
					}
					popupTitle.text = Dravevia.TextHandler.GetString ("achievementsMess");
					popupTitle.hiddenRecursive = false;
					popupID = popupMenuArray [popupMenuArrayIndex];
					achievementsMenuItemContainer.hiddenRecursive = false;
		
					//Set wons
					num = 0;
					Color wonColour = Color.white;
					// The won colour is RGB 254, 195, 67 divided by 255.
					wonColour.r = (float)254 / 255;
					wonColour.g = (float)195 / 255;
					wonColour.b = (float)67 / 255;
					for (int j = 0; j < 10; j++) {
						// A won achievement gets texture 1 and coloured task text; others get
						// texture 0.
						int whatswon = PlayerProgress.GetAchievementWon (num);
						if (whatswon == 1) {
							achievements [j].trophyPic.textureIndex = 1;
							achievements [j].textTask.colour = wonColour;
						} else {
							achievements [j].trophyPic.textureIndex = 0;
						}
						num++;
					}

					page1ButtonText.text = "1";
					page2ButtonText.text = "2";
		
					popuptext2.hiddenRecursive = false;
					popuptext2.scale = new Vector2 (0.4f, 0.4f);
					popuptext2.localPosition = new Vector2 (0f, -240f);

					// processpage1ButtonPressed runs before the state changes.
					processpage1ButtonPressed ();
		
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;
		
				// Stats page. The labels and values fill one column.
				case Popup.popupid.PROFILE_STATS:
					Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_STATS_PAGE_SELECTED);
					backButton.hidden = false;
					// Back is hidden when stats is the only screen on the stack.
					if (popupMenuArrayIndex == 0) {
						backButton.hidden = true;
					}
					TurnOffEverything ();
					popupTitle.text = Dravevia.TextHandler.GetString ("statsMess");

					statsLabel [7].text = Dravevia.TextHandler.GetString ("statuslevelMess");
					//left column
					popupID = popupMenuArray [popupMenuArrayIndex];	
					statsLabel [0].text = Dravevia.TextHandler.GetString ("wordsfoundMess");
					statsLabel [1].text = Dravevia.TextHandler.GetString ("sectionscompletedMess");
					statsLabel [2].text = Dravevia.TextHandler.GetString ("trophiescollectedMess");
					statsLabel [3].text = Dravevia.TextHandler.GetString ("questscompletedMess");
					statsLabel [4].text = Dravevia.TextHandler.GetString ("achievementsMess") + ":";
					statsLabel [5].text = Dravevia.TextHandler.GetString ("timespentingameMess");

					statsLabel [6].text = Dravevia.TextHandler.GetString ("DDcompletedMess");
					statsLabel [8].text = Dravevia.TextHandler.GetString ("DDstreakDDMess");

					int off = -120;
					// Rows 0 to 6 sit at Y 150 down to -120, 45 apart; row 8 sits below at -165.
					// Row 7, the level, keeps its position.
					for (int i = 0; i < 7; i++) {
						statsDataLabel [i].localPositionY = 270 + off - 45 * i;
						statsLabel [i].localPositionY = 270 + off - 45 * i;
					}
					statsLabel [8].localPositionY = 270 + off - 315;
					statsDataLabel [8].localPositionY = 270 + off - 315;	
					statsPanel.hidden = false;
					spacerAbar.hidden = false;
		
					statsDataLabel [0].text = "" + PlayerProgress.GetNumberOfWordsFound () + "/" + TextDataCreator.comp.getWholeNumberOfWords ();
					// The totals after each slash are fixed numbers in this code.
					statsDataLabel [1].text = "" + PlayerProgress.GetNumberOfSectionsCompleted () + "/361";
					statsDataLabel [2].text = "" + PlayerProgress.GetNumberOfTrophiesOwned () + "/45";
					statsDataLabel [3].text = "" + PlayerProgress.GetNumberOfQuestsBeaten () + "/57";
					statsDataLabel [4].text = "" + PlayerProgress.getNumberOfAchievements () + "/10";
					statsDataLabel [5].text = PlayerProgress.getTimeString ();

					// Level = quests beaten / 3 + 1, the same formula as the quests page.
					levelKey = "statuslevel" + (PlayerProgress.GetNumberOfQuestsBeaten () / 3 + 1) + "Mess";
					statsDataLabel [7].text = Dravevia.TextHandler.GetString (levelKey);

					statsDataLabel [6].text = "" + (PlayerProgress.DDscompleted);
					// The singular day key is used only for a longest streak of exactly 1.
					int longestStreak = PlayerProgress.DDlongeststreak;
					if (longestStreak == 1) {
						statsDataLabel [8].text = "" + longestStreak + " " + Dravevia.TextHandler.GetString ("DDdayMess");
					} else {
						statsDataLabel [8].text = "" + longestStreak + " " + Dravevia.TextHandler.GetString ("DDdaysMess");
					}

					statsMenuItemContainer.hiddenRecursive = false;
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;

				// More menu with two buttons, credits and notices; START placed them left and
				// right.
				case Popup.popupid.SETTINGS_MENU:
					backButton.hidden = false;
					TurnOffEverything ();
					popupButton [0].hiddenRecursive = false;
					popupButton [1].hiddenRecursive = false;
					popupLabel [0].text = Dravevia.TextHandler.GetString ("creditsMess");
					popupLabel [1].text = Dravevia.TextHandler.GetString ("noticesMess");
					popupTitle.text = Dravevia.TextHandler.GetString ("moreMess");
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;

				// Asks whether to return to the main menu: yes is button 1 and no is button 2.
				case Popup.popupid.MAIN_MENU_RETURN:
					backButton.hidden = false;
					TurnOffEverything ();
					popuptext2.hiddenRecursive = false;
					popuptext2.text = Dravevia.TextHandler.GetString ("returnmainMess");
					popuptext2.localPositionY = 220f;
					popupButton [1].hiddenRecursive = false;
					popupButton [2].hiddenRecursive = false;
					popupLabel [1].text = Dravevia.TextHandler.GetString ("yesMess");
					popupLabel [2].text = Dravevia.TextHandler.GetString ("noMess");

					popupTitle.text = Dravevia.TextHandler.GetString ("mainmenuMess");
					popupID = popupMenuArray [popupMenuArrayIndex];
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;

				// Settings page with volume sliders, a hints choice and a visual style row.
				case Popup.popupid.SETTINGS_AUDIO:
					TurnOffEverything ();
					popupTitle.text = Dravevia.TextHandler.GetString ("settingsMess");
					popupID = popupMenuArray [popupMenuArrayIndex];
					volumeContainer.hiddenRecursive = false;
					float musicVolume = Example.comp.musicVolume;
					float sfxVolume = Example.comp.sfxVolume;
					// Each slider bar's X scale equals its volume and its slider starts at the
					// same value.
					volume [0].slideBar.scale = new Vector2 (musicVolume, 1.01f);
		
					volume [0].slider.currentValue = musicVolume;
					volume [1].slideBar.scale = new Vector2 (sfxVolume, 1.01f);
					volume [1].slider.currentValue = sfxVolume;

					//hints on/off
					popuptext1.text = Dravevia.TextHandler.GetString ("hintsMess");
					popuptext1.localPositionY = 0f;
					popuptext1.scale = new Vector2(0.4f,0.4f);
					popuptext1.hiddenRecursive = false;

					page1ButtonText.text = Dravevia.TextHandler.GetString ("onMess");
					page2ButtonText.text = Dravevia.TextHandler.GetString ("offMess");
					page3ButtonText.text = Dravevia.TextHandler.GetString ("onMess");
					page4ButtonText.text = Dravevia.TextHandler.GetString ("offMess");
					// Buttons 1 and 3 read on at X -150, and 2 and 4 read off at X 150.
					page1Button.localPosition = new Vector2 (-150f, -100f);
					page2Button.localPosition = new Vector2 (150f, -100f);
					page3Button.localPosition = new Vector2 (-150f, -100f);
					page4Button.localPosition = new Vector2 (150f, -100f);

					pageTick.hiddenRecursive = false;
					// Hints on: the tick sits at -230, with buttons 2 and 3 shown. Hints off: the
					// tick sits at 230, with buttons 1 and 4 shown. Either way one on and one off
					// button are visible.
					if (PlayerProgress.Gethintson () == true) {
						pageTick.localPositionX = -230f;
						page1Button.hiddenRecursive = true;
						page2Button.hiddenRecursive = false;
						page3Button.hiddenRecursive = false;
						page4Button.hiddenRecursive = true;
					} else {
						pageTick.localPositionX = 230f;
						page1Button.hiddenRecursive = false;
						page2Button.hiddenRecursive = true;
						page3Button.hiddenRecursive = true;
						page4Button.hiddenRecursive = false;
					}

					popuptext2.text = Dravevia.TextHandler.GetString ("visualstyleMess");
					popuptext2.localPositionY = -158f;
					popuptext2.scale = new Vector2(0.4f,0.4f);
					popuptext2.hiddenRecursive = false;
					style1Button.hiddenRecursive = false;
					style2Button.hiddenRecursive = false;
					style3Button.hiddenRecursive = false;
					style4Button.hiddenRecursive = false;
					style5Button.hiddenRecursive = false;
					styleTick.hiddenRecursive = false;
					// The style tick sits at -230 + 115 × style: -230, -115, 0, 115 or 230 for
					// styles 0 to 4.
					if (PlayerProgress.Getvisualstyle () == 0) {
						styleTick.localPositionX = -230f;
					}
					if (PlayerProgress.Getvisualstyle () == 1) {
						styleTick.localPositionX = -115f;
					}
					if (PlayerProgress.Getvisualstyle () == 2) {
						styleTick.localPositionX = 0f;
					}
					if (PlayerProgress.Getvisualstyle () == 3) {
						styleTick.localPositionX = 115f;
					}
					if (PlayerProgress.Getvisualstyle () == 4) {
						styleTick.localPositionX = 230f;
					}

					spacerAbar.hidden = false;
					spacerAbar2.hidden = false;
					spacerAbar3.hidden = false;
					spacerAbar4.hidden = false;
					spacerAbar.localPositionY = 264f;

					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;

				// Credits page built from two text keys.
				case Popup.popupid.SETTINGS_CREDITS:
					TurnOffEverything ();
					popupTitle.text = Dravevia.TextHandler.GetString ("creditsMess");
					popupID = popupMenuArray [popupMenuArrayIndex];
					popuptext1.text = Dravevia.TextHandler.GetString ("actualcredits1Mess");
					popuptext1.hiddenRecursive = false;
					popuptext1.scale = new Vector2 (0.65f, 0.65f);
					popuptext1.localPosition = new Vector2 (0f, 220f);
					popuptext2.text = Dravevia.TextHandler.GetString ("actualcredits2Mess");
					popuptext2.hiddenRecursive = false;
					popuptext2.scale = new Vector2 (0.5f, 0.5f);
					popuptext2.localPosition = new Vector2 (0f, 60f);
		
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;

				// Notices page, showing the notices text and the version.
				case Popup.popupid.SETTINGS_NOTICES:
					TurnOffEverything ();
					popupTitle.text = Dravevia.TextHandler.GetString ("noticesMess");
					popupID = popupMenuArray [popupMenuArrayIndex];

					popuptext1.text = Dravevia.TextHandler.GetString ("actualnotices1Mess");
					popuptext1.hiddenRecursive = false;
					popuptext1.scale = new Vector2 (0.6f, 0.6f);
					popuptext1.localPosition = new Vector2 (0f, 220f);

					PelraTec.hiddenRecursive = false;
					string vers = Data.instance.GetVersion ();
					// Falls back to a fixed text when Data.instance.GetVersion returns null.
					if (vers == null) {
						vers = "Version number: unknown";
					}
					popuptext2.text = vers;
					popuptext2.hiddenRecursive = false;
					popuptext2.scale = new Vector2 (0.5f, 0.5f);
					popuptext2.localPosition = new Vector2 (0f, -220f);
		
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;

				// Find-trophy offer: the cost from getcostpertrophy and an OK button.
				case Popup.popupid.BUY_TROPHY:
					TurnOffEverything ();
					popupTitle.text = Dravevia.TextHandler.GetString ("findtrophyMess");
					popupID = popupMenuArray [popupMenuArrayIndex];

					popuptext1.text = Dravevia.TextHandler.GetString ("costMess") + " " + PlayerProgress.getcostpertrophy () + " " + Dravevia.TextHandler.GetString ("coinsMess");
					popuptext1.hiddenRecursive = false;
					popuptext1.scale = new Vector2 (0.65f, 0.65f);
					popuptext1.localPosition = new Vector2 (0f, 220f);
					popupButton [1].hiddenRecursive = false;
					popupLabel [1].text = Dravevia.TextHandler.GetString ("okMess");
					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					break;

				// Section-unlock prompt rebuilt from the stack. It uses the same token test and
				// layout as the START version and also resets popuptext1's colour.
				case Popup.popupid.SECTION_LOCKED:
					TurnOffEverything ();
					backButton.hidden = true;
		
					popupTitle.text = Dravevia.TextHandler.GetString ("opensectionMess");
					popupTitle.hiddenRecursive = false;
					popuptext2.hiddenRecursive = false;
					popuptext1.hiddenRecursive = false;
					popuptext1.text = Dravevia.TextHandler.GetString ("doyouwanttounlockMess");
					popuptext1.localPositionY = 250f;
					popuptext1.colour = textCol;
					popuptext2.localPositionY = 170f;
					int gridNum = Grid.comp.validGrids [0];

					int cost = TextDataCreator.comp.getTokenCost (gridNum);
	
					popuptext2.text = Dravevia.TextHandler.GetString ("costMess") + " " + cost + " ";
					if (cost > 1) {
						popuptext2.text = popuptext2.text + Dravevia.TextHandler.GetString ("tokensMess");
					} else {
						popuptext2.text = popuptext2.text + Dravevia.TextHandler.GetString ("tokenMess");
					}
					popuptext2.scale = new Vector2 (0.8f, 0.8f);
					// Same rule as at START and in the per-frame check, so all three give the same
					// branch for the same balance.
					if (((PlayerProgress.GetTokens () < cost) & (PlayerProgress.GetTokens () < PlayerProgress.getMaxRegenTokens ())) | ((PlayerProgress.GetTokens () == 0) & (PlayerProgress.getMaxRegenTokens () == 0))) {
						popuptext3.text = Dravevia.TextHandler.GetString ("youdonthaveenoughMess");
						popuptext3.hiddenRecursive = false;
						popupLabel [1].text = Dravevia.TextHandler.GetString ("buymoreMess");
						popupButton [1].hiddenRecursive = false;
						popupButton [1].localPositionY = -310f; 
				
						System.DateTime now = System.DateTime.Now;
						int seconds = now.Second;
						seconds += (now.Minute * 60);
						seconds += ((now.Hour * 60) * 60);
						seconds = PlayerProgress.getTokenTime () - seconds;
						string timeText = PlayerProgress.makeatimestring (seconds);
						popuptext4.text = Dravevia.TextHandler.GetString ("newtokeninMess") + timeText + ",";
						popuptext4.hiddenRecursive = false;
						//Watching adverts for free tokens is turned off
						bool adTokensOn = false;
						if ((PlayerProgress.GetNumFreeTokensFromWatchingAd () > 0) & (adTokensOn)) {
							popuptext5.text = Dravevia.TextHandler.GetString ("orgainfreeMess");
							popuptext6.localPositionY = -165f;
							popuptext6.text = Dravevia.TextHandler.GetString ("orbuymorenowMess");
							popuptext5.hiddenRecursive = false;
							popuptext6.hiddenRecursive = false;
						} else {
							popuptext5.text = Dravevia.TextHandler.GetString ("orbuymorenowMess");
							popuptext5.hiddenRecursive = false;
						}
						if ((PlayerProgress.GetNumFreeTokensFromWatchingAd () > 0) & (adTokensOn)) {
							popupButton [2].hiddenRecursive = false;
							popupButton [2].localPositionY = -145f; 
							popupLabel [2].scale = new Vector2 (0.5f, 0.5f);
							popupLabel [2].text = Dravevia.TextHandler.GetString ("watchaddMess");
							popupLabel2 [2].text = Dravevia.TextHandler.GetString ("freetokensMess");
							popupLabel2 [2].scale = new Vector2 (0.37f, 0.37f);
						}
					} else {
						popupLabel [1].text = Dravevia.TextHandler.GetString ("okMess");
						popupButton [1].hiddenRecursive = false;
						popupButton [1].localPositionY = -170f; 
						popupButton [2].hiddenRecursive = false;
						popupLabel [2].text = Dravevia.TextHandler.GetString ("cancelMess");
						popupButton [2].localPositionY = -310f; 
					}

					popupStatus = Popup.popupstatus.WAITING_FOR_INPUT;
					popupID = popupMenuArray [popupMenuArrayIndex];
					break;
				default:
					break;
				}
				break;
			}
		}
	}
}
