/*
 * Handles the popup's layout resets, trophy-grid drawing and menu button presses.
 * TurnOffEverything hides and repositions every popup element to a fixed baseline, and the three
 * trophy helpers redraw the 15×3 trophy grid from PlayerProgress. Page, back and X handlers act
 * according to popupID. Navigation works as a stack in the static popupMenuArray: a handler pushes
 * an id by incrementing popupMenuArrayIndex, or pops by decrementing it, and then sets popupStatus
 * to GOTO_MENU or DISMISS_POPUP. The purchase methods start a store request and push either a
 * failure popup or a processing popup; the result arrives later through
 * Example.comp.OnPurchaseCompleted.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

public partial class Popup : MonoBehaviour
{
    /// <summary>
    /// Draws owned trophies in 15 sets of 3, where set i slot j is trophy i*3+j (set 4 slot 2 is
    /// trophy 14). Owned trophies get texture 1. Only the set equal to whichTrophySet shows
    /// backgrounds, each moved onto its trophy's position.
    /// </summary>
    private void setTrophyColours()
    {
		// Each pass first resets trophy1's texture and hides all three backgrounds, so sets that
		// are no longer selected lose their highlight.
		for (int i = 0; i < 15; i++) {
			this.trophySet [i].trophy1.textureIndex = 0;
			this.trophySet [i].Trophy1Background.hidden = true;
			this.trophySet [i].Trophy2Background.hidden = true;
			this.trophySet [i].Trophy3Background.hidden = true;
			for (int j = 0; j < 3; j++) {
				if (PlayerProgress.GetDoesPlayerOwnTrophy (i * 3 + j) == 1) {
					if (j == 0) {
						this.trophySet [i].trophy1.textureIndex = 1;
						if (this.whichTrophySet == i) {
							this.trophySet [i].Trophy1Background.hidden = false;
							this.trophySet [i].Trophy1Background.localPosition = this.trophySet [i].trophy1.localPosition;
						}
					}
					if (j == 1) {
						this.trophySet [i].trophy2.textureIndex = 1;
						if (this.whichTrophySet == i) {
							this.trophySet [i].Trophy2Background.hidden = false;
							this.trophySet [i].Trophy2Background.localPosition = this.trophySet [i].trophy2.localPosition;
						}
					}
					if (j == 2) {
						this.trophySet [i].trophy3.textureIndex = 1;
						if (this.whichTrophySet == i) {
							this.trophySet [i].Trophy3Background.hidden = false;
							this.trophySet [i].Trophy3Background.localPosition = this.trophySet [i].trophy3.localPosition;
						}
					}
				}
			}
		}
    }

    /// <summary>
    /// Same ownership scan as setTrophyColours, but marks owned trophies with texture 2 and leaves
    /// the backgrounds alone.
    /// </summary>
    private void setTrophySmall()
    {
		for (int i = 0; i < 15; i++) {
			this.trophySet [i].trophy1.textureIndex = 0;
			for (int j = 0; j < 3; j++) {
				if (PlayerProgress.GetDoesPlayerOwnTrophy (i * 3 + j) == 1) {
					if (j == 0)
					{
						this.trophySet [i].trophy1.textureIndex = 2;
					}
					if (j == 1)
					{
						this.trophySet [i].trophy2.textureIndex = 2;
					}
					if (j == 2)
					{
						this.trophySet [i].trophy3.textureIndex = 2;
					}
				}
			}
		}
    }

    /// <summary>
    /// Lays out the 15 set buttons in a grid of 3 columns at x = -200, 0 and 200. Rows run from y =
    /// 240 down in steps of 120, giving rows at 240, 120, 0, -120 and -240.
    /// </summary>
    private void setTrophyStartPosAndScale()
    {
		float x = -200f;
		float y = 240f;
		for (int i = 0; i < 15; i++) {
			// On every third set after the first, a new row starts: i = 3 resets x to -200 and
			// drops y to 120.
			if (i % 3 == 0 && i > 0) {
				x = -200f;
				y -= 120f;
			}
			this.trophySet [i].button.localPosition = new Vector2 (x, y);
			// The trophy positions are local to their set button, so the three trophies sit 60
			// apart in every set.
			this.trophySet [i].trophy1.localPosition = new Vector2 (-60f, -12f);
			this.trophySet [i].trophy2.localPosition = new Vector2 (0f, -12f);
			this.trophySet [i].trophy3.localPosition = new Vector2 (60f, -12f);
			x += 200f;
		}
    }

    /// <summary>
    /// Returns every popup element to a hidden, default-positioned and default-coloured state, so
    /// whichever popup is built next starts from the same baseline.
    /// </summary>
    public void TurnOffEverything()
    {
		// This colour is applied to the task text of all 10 achievement rows further down.
		Color taskColour = Color.black;
		taskColour.r = 0.30980393f;
		taskColour.g = 0.34901962f;
		taskColour.b = 0.43529412f;
		this.page3Button.hiddenRecursive = true;
		this.page4Button.hiddenRecursive = true;
		// Only spacerAbar is moved rather than hidden; the other three spacers are hidden
		// outright.
		this.spacerAbar.localPositionY = 190f;
		this.spacerAbar2.hiddenRecursive = true;
		this.spacerAbar3.hiddenRecursive = true;
		this.spacerAbar4.hiddenRecursive = true;
		this.PauseIconStore.hiddenRecursive = true;
		this.PauseIconProgress.hiddenRecursive = true;
		this.PauseIconDailyRewards.hiddenRecursive = true;
		this.PauseIconStoreCoins.hiddenRecursive = true;
		this.PauseIconStoreTokens.hiddenRecursive = true;
		this.PauseIconStoreSpecials.hiddenRecursive = true;
		this.CoinDoublerButton.hiddenRecursive = true;
		this.RemoveAdsButton.hiddenRecursive = true;
		this.spacerA.hiddenRecursive = true;
		this.spacerB.hiddenRecursive = true;
		for (int i = 0; i < 7; i++) {
			this.storeboxButton [i].hiddenRecursive = true;
		}
		this.freetokensButton.hiddenRecursive = true;
		this.watchadvertButton.hiddenRecursive = true;
		this.statsLabel [7].localPositionY = 308f;
		this.statsDataLabel [7].localPositionY = 270f;
		this.faceBookButton.localPositionY = 40f;
		this.twitterButton.localPositionY = 40f;
		this.popupButton [0].scale = new Vector2 (1f, 1f);
		this.xButton.hiddenRecursive = false;
		this.TreasureChestPicture.hiddenRecursive = true;
		this.PelraTec.hiddenRecursive = true;
		this.popupTitle.scale = new Vector2 (0.85f, 0.85f);
		this.popupTitle.localPositionY = 406f;
		// Buttons 5 and 6 share button 3's row but sit 175 to either side of centre.
		this.popupButton [0].localPositionY = POP_UP_BUTTON_Y;
		this.popupButton [1].localPositionY = 50f;
		this.popupButton [2].localPositionY = -90f;
		this.popupButton [3].localPositionY = -230f;
		this.popupButton [5].localPositionY = -230f;
		this.popupButton [6].localPositionY = -230f;
		this.popupButton [5].localPositionX = 175f;
		this.popupButton [6].localPositionX = -175f;
		// Hides and unlocks 10 popup buttons; this runs after the position resets above, and
		// popupButton[0] stays hidden until a caller shows it.
		for (int i = 0; i < 10; i++) {
			this.popupButton [i].hiddenRecursive = true;
			this.popupButton [i].locked = false;
		}
		this.iosAchievement.hiddenRecursive = true;
		this.popuptext1.width = 595f;
		this.popuptext1.hiddenRecursive = true;
		this.popuptext2.hiddenRecursive = true;
		this.popuptext3.hiddenRecursive = true;
		this.popuptext4.hiddenRecursive = true;
		this.popuptext5.hiddenRecursive = true;
		this.popuptext6.hiddenRecursive = true;
		this.popuptext7.hiddenRecursive = true;
		this.popuptext8.hiddenRecursive = true;
		// Popuptext1 is only recentred and moved to y = 260; unlike texts 2 to 6, its anchor and
		// alignment are not reset here.
		this.popuptext1.localPositionX = 0f;
		this.popuptext1.localPositionY = 260f;
		this.popuptext2.localPositionX = 0f;
		this.popuptext3.localPositionX = 0f;
		this.popuptext2.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		this.popuptext2.alignment = Nui.Alignment.Centered;
		this.popuptext2.width = 595f;
		this.popuptext2.localPositionX = 0f;
		this.popuptext3.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		this.popuptext3.alignment = Nui.Alignment.Centered;
		this.popuptext3.width = 595f;
		this.popuptext3.localPositionX = 0f;
		this.popuptext4.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		this.popuptext4.alignment = Nui.Alignment.Centered;
		this.popuptext4.width = 595f;
		this.popuptext4.localPositionX = 0f;
		this.popuptext5.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		this.popuptext5.alignment = Nui.Alignment.Centered;
		this.popuptext5.width = 595f;
		this.popuptext5.localPositionX = 0f;
		this.popuptext6.horizontalAnchor = Nui.HorizontalAnchor.Centre;
		this.popuptext6.alignment = Nui.Alignment.Centered;
		this.popuptext6.width = 595f;
		this.popuptext6.localPositionX = 0f;
		// Five price tags are stacked 122 apart from y = 200: 200, 78, -44, -166 and -288.
		for (int i = 0; i < 5; i++) {
			this.priceLabelPicture [i].hiddenRecursive = true;
			this.priceLabelPicture [i].textureIndex = 0;
			this.priceLabelText [i].localPositionY = 40f;
			this.priceLabelPicture [i].localPositionX = 240f;
			this.priceLabelPicture [i].localPositionY = (float)(200 - 122 * i);
			this.priceLabelPicture [i].colour = Color.white;
			this.saleLabelPicture [i].hiddenRecursive = true;
		}
		this.circleButton [0].hiddenRecursive = true;
		this.circleButton [1].hiddenRecursive = true;
		this.circleButton [2].hiddenRecursive = true;
		this.questMenuItemContainer.hiddenRecursive = true;
		this.secretmessageMenuItemContainer.hiddenRecursive = true;
		this.statsMenuItemContainer.hiddenRecursive = true;
		this.achievementsMenuItemContainer.hiddenRecursive = true;
		this.trophyContainer.hiddenRecursive = true;
		for (int i = 0; i < 15; i++) {
			this.trophySet [i].trophysetTitle.hidden = true;
		}
		this.volumeContainer.hiddenRecursive = true;
		Vector2 labelScale;
		labelScale.x = 0.75f;
		labelScale.y = 0.75f;
		// All 7 labels get scale 0.75 first, and label 6 is then overridden to 0.45, so the
		// override must stay after this loop.
		for (int i = 0; i < 7; i++) {
			this.popupLabel2 [i].text = string.Empty;
			this.popupLabel [i].scale = labelScale;
		}
		labelScale.x = 0.45f;
		labelScale.y = 0.45f;
		this.popupLabel [6].scale = labelScale;

		// Only labels 0 to 4 have their vertical positions and second-line width reset; labels 5
		// and 6 keep whatever earlier layouts set.
		for (int i = 0; i < 5; i++) {
			this.popupLabel [i].localPositionY = 40f;
			this.popupLabel2 [i].localPositionY = 0f;
			this.popupLabel2 [i].width = 500f;
		}
		// Locked quest backgrounds are drawn in white at about one-third opacity.
		Color lockedColour = Color.white;
		lockedColour.a = 0.333f;
		this.quest1background.lockedColour = lockedColour;
		this.quest2background.lockedColour = lockedColour;
		this.quest3background.lockedColour = lockedColour;
		// Each quest label keeps its RGB and only has its alpha restored to fully opaque.
		Color questLabelColour = this.quest1Label.colour;
		questLabelColour.a = 1f;
		this.quest1Label.colour = questLabelColour;
		questLabelColour = this.quest2Label.colour;
		questLabelColour.a = 1f;
		this.quest2Label.colour = questLabelColour;
		questLabelColour = this.quest3Label.colour;
		questLabelColour.a = 1f;
		this.quest3Label.colour = questLabelColour;
		questLabelColour = this.quest1Label2.colour;
		questLabelColour.a = 1f;
		this.quest1Label2.colour = questLabelColour;
		questLabelColour = this.quest2Label2.colour;
		questLabelColour.a = 1f;
		this.quest2Label2.colour = questLabelColour;
		questLabelColour = this.quest3Label2.colour;
		questLabelColour.a = 1f;
		this.quest3Label2.colour = questLabelColour;
		this.quest1background.disabled = false;
		this.quest2background.disabled = false;
		this.quest3background.disabled = false;
		// Button 0's up-colour keeps its RGB but takes its alpha from Grid.popupbuttoncolup.
		Color upColour = this.popupButton [0].upColour;
		upColour.a = Grid.popupbuttoncolup.a;
		this.popupButton [0].upColour = upColour;
		Color labelColour = this.popupLabel [0].colour;
		labelColour.a = 1f;
		this.popupLabel [0].colour = labelColour;
		this.faceBookButton.hiddenRecursive = true;
		this.twitterButton.hiddenRecursive = true;
		// Trophy pictures are reset for the first 5 achievements only, while task text colour is
		// reset for all 10.
		for (int i = 0; i < 5; i++) {
			this.achievements [i].trophyPic.colour = Color.white;
		}
		for (int i = 0; i < 10; i++) {
			this.achievements [i].textTask.colour = taskColour;
		}
		this.specialbackground.hidden = true;
		this.popupButton [6].scale = new Vector2 (1f, 1f);
        // The page buttons are moved back to their usual bottom positions, 220 either side of
        // centre.
        this.page1Button.localPosition = new Vector2(-220f, -260f);
        this.page2Button.localPosition = new Vector2(220f, -260f);
    }

    /// <summary>
    /// Re-enables each group of controls recorded in disabledButtonsArray, up to
    /// disabledButtonsArrayIndex entries. A group that was recorded twice is simply re-enabled
    /// twice, and values that match no case are ignored.
    /// </summary>
    public void restoreDisabledButtons()
    {
		for (int i = 0; i < this.disabledButtonsArrayIndex; i++) {
			switch (this.disabledButtonsArray [i]) {
			// Top bar, pause, currency, progress and letter-help buttons plus the answer tiles are
			// re-enabled together as one group.
			case TOP_BUTTONS_DISABLED:
				Info.comp.topTouchButtonsContainer.disabledRecursive = false;
				Info.comp.pauseButton.disabledRecursive = false;
				Info.comp.salepauseButton.disabledRecursive = false;
				Grid.comp.Coinsbackground.disabledRecursive = false;
				Grid.comp.Tokensbackground.disabledRecursive = false;
				Grid.comp.freetokensbutton.disabledRecursive = false;
				Grid.comp.progressbackground.disabledRecursive = false;
				Info.comp.BinLettersButton.disabledRecursive = false;
				Info.comp.RevealALetterButton.disabledRecursive = false;
				Titles.comp.DisableEnableAnswerTiles (false);
				break;
			case NAV_BUTTONS_DISABLED:
				Grid.comp.navButtonsContainer.disabledRecursive = false;
				break;
			case GRID_DISABLED:
				Grid.comp.gridContainer.disabledRecursive = false;
				Grid.comp.gridtouch.disabledRecursive = false;
				break;
			}
		}
    }


    /// <summary>
    /// The left-hand page button means different things depending on the open popup. In audio
    /// settings it turns hints on, in achievements it shows page 1, and in the quest menus it tries
    /// to buy a quest skip.
    /// </summary>
    public void processpage1ButtonPressed()
    {
		// Turning hints on swaps which option buttons are visible and moves the tick to the left
		// option at x = -230.
		if (this.popupID == Popup.popupid.SETTINGS_AUDIO) {
			PlayerProgress.Sethintson (1);
			this.page1Button.hiddenRecursive = true;
			this.page2Button.hiddenRecursive = false;
			this.page3Button.hiddenRecursive = false;
			this.page4Button.hiddenRecursive = true;
			this.pageTick.localPositionX = -230f;
		}
		if (this.popupID == Popup.popupid.PROFILE_ACHIEVEMENTS) {
			// Page 1 shows achievements 0 to 4 and hides 5 to 9; the style buttons and page tick
			// from the settings layout are hidden as well.
			this.popuptext2.text = Dravevia.TextHandler.GetString ("pageMess") + " 1/2";
			this.popuptext2.localPosition = new Vector2 (-100f, -220f);
            this.page1Button.hiddenRecursive = true;
            this.page2Button.hiddenRecursive = false;
			this.styleTick.hiddenRecursive = true;
			this.style5Button.hiddenRecursive = true;
			this.style4Button.hiddenRecursive = true;
			this.style3Button.hiddenRecursive = true;
			this.style2Button.hiddenRecursive = true;
			this.style1Button.hiddenRecursive = true;
			this.pageTick.hiddenRecursive = true;
			for (int i = 0; i < 5; i++) {
				this.achievements [i].trophyPic.hiddenRecursive = false;
			}
			for (int i = 5; i < 10; i++) {
				this.achievements [i].trophyPic.hiddenRecursive = true;
			}
		}
		// Both quest popups restore the three quest panels and hide the paging controls before the
		// skip is attempted.
		if (this.popupID == Popup.popupid.QUESTS_MENU || this.popupID == Popup.popupid.QUEST_BEATEN) {
			this.quest1background.hiddenRecursive = false;
			this.quest2background.hiddenRecursive = false;
			this.quest3background.hiddenRecursive = false;
			this.quest1background.disabled = false;
			this.quest2background.disabled = false;
			this.quest3background.disabled = false;
            this.page1Button.hiddenRecursive = true;
            this.page2Button.hiddenRecursive = true;
			this.popuptext2.hiddenRecursive = true;
			// With too few coins, NOT_ENOUGH_COINS is pushed onto the menu stack and no quest is
			// changed.
			if (PlayerProgress.GetCoins () < PlayerProgress.getCostPerQuest ()) {
				this.popupMenuArrayIndex++;
				Popup.popupMenuArray [this.popupMenuArrayIndex] = Popup.popupid.NOT_ENOUGH_COINS;
				this.popupStatus = Popup.popupstatus.GOTO_MENU;
			} else {
				// A group of 19 or a beaten-state of 65535 skips the purchase entirely, so no
				// coins are spent in those cases.
				int group = Quests.comp.findFirstNonCompleteQuestGroup ();
				if (group != 19) {
					// The quest to skip is slot questtoskip within that group, flattened the same
					// way as trophies (group * 3 + slot).
					int hasPlayerBeatenQuests = PlayerProgress.GetHasPlayerBeatenQuests (group * 3 + Popup.questtoskip);
					if (hasPlayerBeatenQuests != 65535) {
						// The quest is marked beaten, the popup closes with the timer restarting,
						// and only then is the cost deducted and the coin and progress texts
						// refreshed.
						Quests.comp.SetQuestBeaten (group * 3 + Popup.questtoskip);
						this.restartTimerFlag = true;
						this.popupStatus = Popup.popupstatus.DISMISS_POPUP;
						PlayerProgress.SpendCoins (PlayerProgress.getCostPerQuest ());
						Info.comp.UpDateProgressText ();
						Info.comp.UpDateVCText ();
						// Records an analytics event for the bought quest.
						Example.comp.setUpFlurryAnalyticsEvent (Example.flurryEvent.FE_QUEST_BOUGHT);
					}
				}
			}
		}
    }

    /// <summary>
    /// Mirror of processpage1ButtonPressed: in audio settings it turns hints off and moves the tick
    /// to x = 230, and in achievements it shows page 2. In the quest menus it only restores the
    /// panels and buys nothing.
    /// </summary>
    public void processpage2ButtonPressed()
    {
		if (this.popupID == Popup.popupid.SETTINGS_AUDIO) {
			PlayerProgress.Sethintson (0);
			this.page1Button.hiddenRecursive = false;
			this.page2Button.hiddenRecursive = true;
			this.page3Button.hiddenRecursive = true;
			this.page4Button.hiddenRecursive = false;
			this.pageTick.localPositionX = 230f;
		}
		if (this.popupID == Popup.popupid.PROFILE_ACHIEVEMENTS) {
			// Page 2 shows achievements 5 to 9 and moves the page text to the right.
			this.popuptext2.text = Dravevia.TextHandler.GetString ("pageMess") + " 2/2";
			this.popuptext2.localPosition = new Vector2 (100f, -220f);
            this.page1Button.hiddenRecursive = false;
            this.page2Button.hiddenRecursive = true;
            for (int i = 0; i < 5; i++)
            {
				this.achievements [i].trophyPic.hiddenRecursive = true;
			}
			for (int i = 5; i < 10; i++) {
				this.achievements [i].trophyPic.hiddenRecursive = false;
			}
		}
		if (this.popupID == Popup.popupid.QUESTS_MENU || this.popupID == Popup.popupid.QUEST_BEATEN) {
			this.quest1background.hiddenRecursive = false;
			this.quest2background.hiddenRecursive = false;
			this.quest3background.hiddenRecursive = false;
			this.quest1background.disabled = false;
			this.quest2background.disabled = false;
			this.quest3background.disabled = false;
            this.page1Button.hiddenRecursive = true;
            this.page2Button.hiddenRecursive = true;
			this.popuptext2.hiddenRecursive = true;
			// Only the QUEST_BEATEN popup shows button 0 again after paging.
			if (this.popupID == Popup.popupid.QUEST_BEATEN) {
				this.popupButton [0].hiddenRecursive = false;
			}
		}
    }
	
	/// <summary>
	/// Style buttons 1 to 5 store visual styles 0 to 4 respectively.
	/// </summary>
	public void processstyle1ButtonPressed() {
		PlayerProgress.Setvisualstyle (0);
	}
	
	public void processstyle2ButtonPressed() {
		PlayerProgress.Setvisualstyle (1);
	}
	
	public void processstyle3ButtonPressed() {
		PlayerProgress.Setvisualstyle (2);
	}
	
	public void processstyle4ButtonPressed() {
		PlayerProgress.Setvisualstyle (3);
	}
	
	public void processstyle5ButtonPressed() {
		PlayerProgress.Setvisualstyle (4);
	}

	/// <summary>
	/// Pops one entry off the menu stack. At index 0 the call does nothing, not even the sound, so
	/// the root popup is never popped.
	/// </summary>
	public void processBackButtonPress()
	{
		if (this.popupMenuArrayIndex < 1) {
			return;
		} 
		Sfx.instance.Play("backbutton");
		if (this.popupID == Popup.popupid.SETTINGS_AUDIO) {
			// Leaving audio settings saves the current music and effects volume.
			PlayerProgress.SetMusicAndSfxVolume ();
		}
		this.popupMenuArrayIndex--;
		// Once back at the root entry, the back button is hidden because there is nothing left to
		// return to.
		if (this.popupMenuArrayIndex < 1) {
			this.backButton.hiddenRecursive = true;
		}
		this.popupID = Popup.popupMenuArray[this.popupMenuArrayIndex];
		this.popupStatus = Popup.popupstatus.GOTO_MENU;
	}

    /// <summary>
    /// Starts a store purchase for a token pack. The pack number is mapped to an item id, then to
    /// an index in Example.comp.allProducts. The chosen product is stored on Example.comp before
    /// the request, and the outcome later arrives through OnPurchaseCompleted.
    /// </summary>
    public void purchasingTokens(int pack)
    {
		this.whichTokenPack = pack;
		string pack2 = Exchange.comp.GetItemIDForTokensPackNumber (this.whichTokenPack);  // get string for appropriate token(s) pack
		int productNumInList = Exchange.comp.getProductNumInList (pack2);    // find which item number from the list we're talking about
		IAP.Product product = Example.comp.allProducts [productNumInList];
		Example.comp.iapproduct = product;
		Example.comp.requestPurchaseOK = IAPManager.system.Purchase (product, new Action<IAP.PurchaseResult, string, IAP.Transaction>(Example.comp.OnPurchaseCompleted));
		// When the request cannot start, PURCHASE_FAIL is pushed. Otherwise a processing popup is
		// pushed and requestPurchaseOK is cleared again.
		if (!Example.comp.requestPurchaseOK) {
			this.popupMenuArrayIndex++;
			Popup.popupMenuArray [this.popupMenuArrayIndex] = Popup.popupid.PURCHASE_FAIL;
			this.popupStatus = Popup.popupstatus.GOTO_MENU;
		} else {
			this.popupMenuArrayIndex++;
			Popup.popupMenuArray [this.popupMenuArrayIndex] = Popup.popupid.PURCHASE_TOKENS_PROCESSING;
			popupStatus = Popup.popupstatus.GOTO_MENU;
			Example.comp.requestPurchaseOK = false;
		}
    }

    /// <summary>
    /// Same flow as purchasingTokens, but for coin packs, and it pushes PURCHASE_COINS_PROCESSING
    /// on success.
    /// </summary>
    public void purchasingCoins(int pack)
    {
		this.whichCoinPack = pack;
		string pack2 = Exchange.comp.GetItemIDForCoinsPackNumber (this.whichCoinPack);  // get string for appropriate coin(s) pack
		int productNumInList = Exchange.comp.getProductNumInList (pack2);    // find which item number from the list we're talking about
		IAP.Product product = Example.comp.allProducts [productNumInList];
		Example.comp.iapproduct = product;
		Example.comp.requestPurchaseOK = IAPManager.system.Purchase (product, new Action<IAP.PurchaseResult, string, IAP.Transaction>(Example.comp.OnPurchaseCompleted));
		if (!Example.comp.requestPurchaseOK) {
			this.popupMenuArrayIndex++;
			Popup.popupMenuArray [this.popupMenuArrayIndex] = Popup.popupid.PURCHASE_FAIL;
			this.popupStatus = Popup.popupstatus.GOTO_MENU;
		} else {
			this.popupMenuArrayIndex++;
			Popup.popupMenuArray [this.popupMenuArrayIndex] = Popup.popupid.PURCHASE_COINS_PROCESSING;
			popupStatus = Popup.popupstatus.GOTO_MENU;
			Example.comp.requestPurchaseOK = false;
		}
    }

    /// <summary>
    /// Same flow as purchasingTokens, but for special packs, and it pushes
    /// PURCHASE_SPECIALS_PROCESSING on success.
    /// </summary>
    public void purchasingSpecials(int pack)
    {
		this.whichSpecialPack = pack;
		string pack2 = Exchange.comp.GetItemIDForSpecialNumber (this.whichSpecialPack);  // get string for appropriate special/s pack
		int productNumInList = Exchange.comp.getProductNumInList (pack2);    // find which item number from the list we're talking about
		IAP.Product product = Example.comp.allProducts [productNumInList];
		Example.comp.iapproduct = product;
		Example.comp.requestPurchaseOK = IAPManager.system.Purchase (product, new Action<IAP.PurchaseResult, string, IAP.Transaction>(Example.comp.OnPurchaseCompleted));
		if (!Example.comp.requestPurchaseOK) {
			this.popupMenuArrayIndex++;
			Popup.popupMenuArray [this.popupMenuArrayIndex] = Popup.popupid.PURCHASE_FAIL;
			this.popupStatus = Popup.popupstatus.GOTO_MENU;
		} else {
			this.popupMenuArrayIndex++;
			Popup.popupMenuArray [this.popupMenuArrayIndex] = Popup.popupid.PURCHASE_SPECIALS_PROCESSING;
			popupStatus = Popup.popupstatus.GOTO_MENU;
			Example.comp.requestPurchaseOK = false;
		} 
    }

    /// <summary>
    /// Closes the current popup in a way that depends on its id; ids not listed below only play the
    /// sound and set buttonPress.
    /// </summary>
    public void processXButtonPress()
    {
		Sfx.instance.Play ("xbutton");
		this.buttonPress = 255;
		switch (this.popupID) {
		case Popup.popupid.MAIN_GAME_PAUSE:
		case Popup.popupid.STORE_MENU:
		case Popup.popupid.STORE_COINS:
		case Popup.popupid.STORE_TOKENS:
		case Popup.popupid.STORE_SPECIALS:
		case Popup.popupid.SPECIALS_ADVERT:
		case Popup.popupid.QUESTS_MENU:
		case Popup.popupid.PROFILE_MENU:
		case Popup.popupid.PROFILE_TROPHIES:
		case Popup.popupid.PROFILE_ACHIEVEMENTS:
		case Popup.popupid.PROFILE_STATS:
		case Popup.popupid.SETTINGS_MENU:
		case Popup.popupid.SETTINGS_AUDIO:
		case Popup.popupid.SETTINGS_CREDITS:
		case Popup.popupid.SETTINGS_NOTICES:
		case Popup.popupid.SECTION_LOCKED:
		case Popup.popupid.ACHIEVEMENT_STARTWITHA:
		case Popup.popupid.ACHIEVEMENT_ENDWITHE:
		case Popup.popupid.ACHIEVEMENT_3LETTERS:
		case Popup.popupid.ACHIEVEMENT_11LETTERS:
		case Popup.popupid.ACHIEVEMENT_X_WORDS_FOUND:
		case Popup.popupid.ACHIEVEMENT_X_SECTIONS_FOUND:
		case Popup.popupid.SHOW_TROPHY:
		case Popup.popupid.PUZZLE_REPLAY_SECTION:
		case Popup.popupid.BUY_TROPHY:
		case Popup.popupid.GIVE_DAILY_REWARDS:
		case Popup.popupid.DAILY_REWARDS:
		case Popup.popupid.PURCHASE_FAIL:
		case Popup.popupid.PURCHASE_CANCELLED:
		case Popup.popupid.PURCHASE_TOKENS_SUCCESS:
		case Popup.popupid.PURCHASE_COINS_SUCCESS:
		case Popup.popupid.PURCHASE_SPECIALS_SUCCESS:
		case Popup.popupid.PURCHASE_RESTORE_SUCCESS:
		case Popup.popupid.PURCHASE_RESTORE_FAIL:
		case Popup.popupid.PRE_STORE_COINS:
		case Popup.popupid.PRE_STORE_TOKENS:
		case Popup.popupid.PRE_STORE_SPECIALS:
		case Popup.popupid.FREE_TOKEN:
		case Popup.popupid.SHOWING_CHARTBOOST:
		case Popup.popupid.PROMOTE_THE_SALE:
		case Popup.popupid.PROMOTE_SPECIALOFFER1:
		case Popup.popupid.PROMOTE_SPECIALOFFER2:
		case Popup.popupid.PROMOTE_SPECIALOFFER3:
		case Popup.popupid.PROMOTE_SPECIALOFFER4:
		case Popup.popupid.EVERYTHING_FOUND:
		case Popup.popupid.USED_UP_FLURRY_ADS:
		case Popup.popupid.FLURRY_ADS_NOT_AVAILABLE:
		case Popup.popupid.FLURRY_ADS_ERROR:
		case Popup.popupid.USED_UP_FREECOIN_ADS:
		case Popup.popupid.MAIN_MENU_RETURN:
			// These popups close completely, and the timer restarts unless Grid.comp.viewModeAim
			// is exactly 1.
			if (Grid.comp.viewModeAim == 1f) {
				this.restartTimerFlag = false;
			} else {
				this.restartTimerFlag = true;
			}
			// Closing audio settings with X saves the volume, just as the back button does.
			if (this.popupID == Popup.popupid.SETTINGS_AUDIO) {
				PlayerProgress.SetMusicAndSfxVolume ();
			}
			this.popupStatus = Popup.popupstatus.DISMISS_POPUP;
			break;
		case Popup.popupid.SHOWING_ADVERT:
			// The advert entry is popped off the stack and the popup container is shown again
			// instead of dismissing.
			this.popupMenuArrayIndex--;
			this.popupContainer.hiddenRecursive = false;
			this.popupStatus = Popup.popupstatus.GOTO_MENU;
			break;
		case Popup.popupid.TROPHY_WORD_FOUND:
		case Popup.popupid.QUEST_BEATEN:
        case Popup.popupid.USE_REMOVE_LETTERS:
        case Popup.popupid.USE_SHOW_A_LETTER:
        case Popup.popupid.NOT_ENOUGH_COINS:
        case Popup.popupid.NOT_ENOUGH_TOKENS:
			// These popups always restart the timer on close, whatever the view mode.
			this.restartTimerFlag = true;
			this.popupStatus = Popup.popupstatus.DISMISS_POPUP;
			break;
		}
    }
}
