/*
 * Builds the whole popup widget tree once and routes its touches and sliders into shared popup
 * state. CreatePopup creates every text, picture, button, slider and container, stores each one in
 * a field or array on Popup.comp, and attaches the static handlers declared at the top of the
 * class. Most button handlers do not draw anything themselves: they look at Popup.comp.popupID,
 * write the next popupid into Popup.popupMenuArray after incrementing popupMenuArrayIndex, and set
 * popupStatus to GOTO_MENU or DISMISS_POPUP. Awake must run before any touch arrives, because the
 * handlers for popup buttons 2 to 9 reach this component through comp. Facebook and Twitter posts,
 * ad and in-app purchase requests, and the volume settings also start from here.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene component used through the static comp property. Instance methods are reached from static
/// delegates, so only the instance stored by Awake receives button presses.
/// </summary>
public class Popup2 : MonoBehaviour
{
    /// <summary>
    /// Touch handlers are static fields initialised when the class is first used. They read
    /// Popup.comp or comp only at touch time, so those instances must exist by the first press, not
    /// by the time the fields are created.
    /// </summary>
    private static NuiButton.TouchEventHandler onTouchXButton = delegate (NuiButton sender, CustomTouch touch)
    {
        Popup.comp.processXButtonPress();
    };
    private static NuiButton.TouchEventHandler onTouchBackButton = delegate (NuiButton sender, CustomTouch touch)
    {
        Popup.comp.processBackButtonPress();
    };

    /// <summary>
    /// Subscribed to FacebookWBCW.postSuccessfulAction in CreatePopup. Neither result nor message
    /// is read, so every invocation takes the reward path. The reward kind is chosen from
    /// Popup.comp.facebookposttype as it stands when the callback runs, not from the type that
    /// onTouchFaceBook passed to Post.
    /// </summary>
    private static System.Action<bool, string> onPostSuccessfulAction = delegate(bool result, string message)
    {
    	// Type 0 posts pay out on a cycle kept in PlayerProgress. A stored count of 0 pays and
    	// sets the count to 1; any other count is incremented and reset to 0 once it passes the
    	// configured value. With NumFaceBookPostsForFreeToken = 3 the counts go 0 (pay) →1, →2,
    	// →3, →4 then 0, so posts 1, 5, 9 and so on pay, every value + 2 posts.
    	if (Popup.comp.facebookposttype == 0)
	{
	if (PlayerProgress.GetNumFaceBookPosts() == 0)
	{
		// The token count comes from configuration. For a value of 3, GiveTokens(3) is called once
		// and GenerateACoin runs three times, one animated coin per token granted.
		int numtokens = Dravevia.ConfigHandler.GetInt("NumTokensForFacebookPost");
		PlayerProgress.GiveTokens(numtokens);
		for (int ii = 0; ii < numtokens; ii++)
		{
			Tutorials.comp.GenerateACoin(0f, 0f, 1);
		}
		// Moves the count from 0 to 1 so that the next type 0 post takes the else branch and does
		// not pay again straight away.
		PlayerProgress.SetNumNumFacebookPosts(PlayerProgress.GetNumFaceBookPosts()+1); 
	}
	else
	{
		// The increment comes before the comparison. The check is a strict greater-than, so the
		// count must exceed the configured value, not only reach it, before it resets to 0 and the
		// next post pays again.
		PlayerProgress.SetNumNumFacebookPosts(PlayerProgress.GetNumFaceBookPosts()+1);
		int currentvalue = PlayerProgress.GetNumFaceBookPosts();
		int requiredvalue = Dravevia.ConfigHandler.GetInt("NumFaceBookPostsForFreeToken");
		if (currentvalue > requiredvalue)
		{
			PlayerProgress.SetNumNumFacebookPosts(0);	
		}
	}
	}
	// Type 1 posts have no counter: each callback with this type grants
	// NumTokensForQuestFacebookPost tokens, with one coin animation per token.
	if (Popup.comp.facebookposttype == 1)
	{
		int	numtokens = Dravevia.ConfigHandler.GetInt("NumTokensForQuestFacebookPost");
		PlayerProgress.GiveTokens(numtokens);
		for (int ii = 0; ii < numtokens; ii++)
		{
			Tutorials.comp.GenerateACoin(0f, 0f, 1);
		}
	}
	// The analytics event is sent on every callback, whatever the type, including types that grant
	// nothing above.
	Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_POSTED_TO_FACEBOOK);
    };

    /// <summary>
    /// Page buttons 1 and 3 both call processpage1ButtonPressed, and 2 and 4 both call
    /// processpage2ButtonPressed. They differ only in the widgets they are attached to and in where
    /// they are parented in CreatePopup.
    /// </summary>
    private static NuiButton.TouchEventHandler onTouchPage1Button = delegate (NuiButton sender, CustomTouch touch)
    {
        Popup.comp.processpage1ButtonPressed();
    };
    private static NuiButton.TouchEventHandler onTouchPage2Button = delegate (NuiButton sender, CustomTouch touch)
    {
        Popup.comp.processpage2ButtonPressed();
    };
    /// <summary>
    /// Attached to page3Button, which lives in popupContainer rather than the achievements
    /// container, yet it runs the same page 1 processing.
    /// </summary>
    private static NuiButton.TouchEventHandler onTouchPage3Button = delegate (NuiButton sender, CustomTouch touch)
    {
        Popup.comp.processpage1ButtonPressed();
    };
    private static NuiButton.TouchEventHandler onTouchPage4Button = delegate (NuiButton sender, CustomTouch touch)
    {
        Popup.comp.processpage2ButtonPressed();
    };
    /// <summary>
    /// Each of the five style buttons forwards to its own numbered method on Popup.comp. The style
    /// tick created in CreatePopup starts at the x position of style button 1.
    /// </summary>
    private static NuiButton.TouchEventHandler onTouchStyle1Button = delegate (NuiButton sender, CustomTouch touch)
    {
        Popup.comp.processstyle1ButtonPressed();
    };
    private static NuiButton.TouchEventHandler onTouchStyle2Button = delegate (NuiButton sender, CustomTouch touch)
    {
        Popup.comp.processstyle2ButtonPressed();
    };
    private static NuiButton.TouchEventHandler onTouchStyle3Button = delegate (NuiButton sender, CustomTouch touch)
    {
        Popup.comp.processstyle3ButtonPressed();
    };
    private static NuiButton.TouchEventHandler onTouchStyle4Button = delegate (NuiButton sender, CustomTouch touch)
    {
        Popup.comp.processstyle4ButtonPressed();
    };
    private static NuiButton.TouchEventHandler onTouchStyle5Button = delegate (NuiButton sender, CustomTouch touch)
    {
        Popup.comp.processstyle5ButtonPressed();
    };

    /// <summary>
    /// Hides the Facebook button as soon as it is tapped, before the message is built, then sends
    /// the text and type to FacebookWBCW. The reward is not granted here; it waits for the
    /// postSuccessfulAction subscription.
    /// </summary>
    private static NuiButton.TouchEventHandler onTouchFaceBook = delegate (NuiButton sender, CustomTouch touch)
    {
	Popup.comp.faceBookButton.hiddenRecursive = true;
	string post = string.Empty;

	// Daily diamond mode overrides the stored post type with 2. The override is local:
	// Popup.comp.facebookposttype itself is not changed.
	int type = Popup.comp.facebookposttype;
	if (FrontEnd.comp.DoingDailyDiamond)
	{
		type = 2;
	}

	if (type == 0)
	{

	// Type 0 text joins localised pieces with live counts. For example, with 120 words found out
	// of 800, the result is the themedsection and ivefound strings, then "120 ", the ofthe string,
	// "800 ", the wordsavailable string and the downloadfree string.
	post = Dravevia.TextHandler.GetString("themedsectionMess")+ Dravevia.TextHandler.GetString("ivefoundMess") +" ";
	post = post + PlayerProgress.GetNumberOfWordsFound() + " "+Dravevia.TextHandler.GetString("oftheMess") +
		    TextDataCreator.comp.getWholeNumberOfWords() + " "+Dravevia.TextHandler.GetString("wordsavailableMess")
		    + " "+Dravevia.TextHandler.GetString("downloadfreeMess");
	}

	if (type == 1)
	{
		post =  Dravevia.TextHandler.GetString("fbbeatenquestMess");
		// Builds the status text key with integer division, so every three beaten quests move up
		// one level. For example, 7 beaten gives 7/3 = 2, plus 1 = 3, so the key is
		// "statuslevel3Mess"; 0 to 2 beaten all give level 1.
		string statusKey =  "statuslevel"+((PlayerProgress.GetNumberOfQuestsBeaten()/3)+1)+"Mess";
		post += Dravevia.TextHandler.GetString(statusKey);
		post += ". ";
		post += Dravevia.TextHandler.GetString("downloadfreeMess");
	}

	if (type == 2)
	{
		// Type 2 uses one shared daily diamond string, the same key used for Twitter, followed by
		// the download text.
		post =  Dravevia.TextHandler.GetString("facebookTwitterDDBeatenMess");
		post += " "+Dravevia.TextHandler.GetString("downloadfreeMess");
	}


Debug.Log("AW OUT post="+post);
	// If the type is not 0, 1 or 2, post is still string.Empty when it reaches Post.
	FacebookWBCW.comp.Post(post, type);
    };


    /// <summary>
    /// Mirrors onTouchFaceBook for Twitter, with the same type override from DoingDailyDiamond.
    /// This class registers no success callback for tweets, so no tokens are granted from here for
    /// a tweet.
    /// </summary>
    private static NuiButton.TouchEventHandler onTouchTwitter = delegate (NuiButton sender, CustomTouch touch)
    {
	Popup.comp.twitterButton.hiddenRecursive = true;
	string post = string.Empty;

	int type = Popup.comp.facebookposttype;
	if (FrontEnd.comp.DoingDailyDiamond)
	{
		type = 2;
	}

	if (type == 0)
	{
		// Unlike the Facebook text, the type 0 tweet begins with a separate Twitter variant of the
		// themed string and omits the ivefound and downloadfree strings.
		post =  Dravevia.TextHandler.GetString("themedsectionTwitterMess")+" ";
		post += PlayerProgress.GetNumberOfWordsFound() + " "+Dravevia.TextHandler.GetString("oftheMess") +
		    	TextDataCreator.comp.getWholeNumberOfWords() + " "+Dravevia.TextHandler.GetString("wordsavailableMess");
	// "\n\r\n\r" puts two line breaks between the body and the localised link text that ends every
	// tweet type.
	post = post + "\n\r\n\r"+Dravevia.TextHandler.GetString("twitterURLMess");
	}

	if (type == 1)
	{
		post =  Dravevia.TextHandler.GetString("twitterbeatenquestMess");
		// Uses a separate "twitterstatuslevel" key family with the same arithmetic as Facebook.
		// For example, 4 beaten quests give 4/3 + 1 = 2, so the key is "twitterstatuslevel2Mess".
		// The status name is wrapped in single quotes.
		string statusKey =  "twitterstatuslevel"+((PlayerProgress.GetNumberOfQuestsBeaten()/3)+1)+"Mess";
		post += " '"+Dravevia.TextHandler.GetString(statusKey);
		post = post + "'\n\r\n\r"+Dravevia.TextHandler.GetString("twitterURLMess");
	}
	if (type == 2)
	{
		post =  Dravevia.TextHandler.GetString("facebookTwitterDDBeatenMess");
		post = post + "'\n\r\n\r"+Dravevia.TextHandler.GetString("twitterURLMess");
	}

	// The effective type, including the daily diamond override, is passed with the text.
	Twitter.comp.PostTweet(post, type);
    };

    // =========================================================

    private static NuiButton.TouchEventHandler onTouchPopupButton0 = delegate (NuiButton sender, CustomTouch touch)
    {
        // Buttons 0 and 1 forward to processing methods on Popup.comp. Buttons 2 to 9 forward to
        // the methods defined further down in this class, so their behaviour is decided here.
        Popup.comp.processPopupButtonPress0();
    };
    private static NuiButton.TouchEventHandler onTouchPopupButton1 = delegate (NuiButton sender, CustomTouch touch)
    {
        Popup.comp.processPopupButtonPress1();
    };
    private static NuiButton.TouchEventHandler onTouchPopupButton2 = delegate (NuiButton sender, CustomTouch touch)
    {
        // Through this handler a press reaches processPopupButtonPress2 below. That method
        // branches on the current popupID, so the same button serves several menus.
        comp.processPopupButtonPress2();
    };
    private static NuiButton.TouchEventHandler onTouchPopupButton3 = delegate (NuiButton sender, CustomTouch touch)
    {
        comp.processPopupButtonPress3();
    };
    private static NuiButton.TouchEventHandler onTouchPopupButton4 = delegate (NuiButton sender, CustomTouch touch)
    {
        comp.processPopupButtonPress4();
    };
    private static NuiButton.TouchEventHandler onTouchPopupButton5 = delegate (NuiButton sender, CustomTouch touch)
    {
        comp.processPopupButtonPress5();
    };
    private static NuiButton.TouchEventHandler onTouchPopupButton6 = delegate (NuiButton sender, CustomTouch touch)
    {
        comp.processPopupButtonPress6();
    };
    private static NuiButton.TouchEventHandler onTouchPopupButton7 = delegate (NuiButton sender, CustomTouch touch)
    {
        comp.processPopupButtonPress7();
    };
    private static NuiButton.TouchEventHandler onTouchPopupButton8 = delegate (NuiButton sender, CustomTouch touch)
    {
        comp.processPopupButtonPress8();
    };
    private static NuiButton.TouchEventHandler onTouchPopupButton9 = delegate (NuiButton sender, CustomTouch touch)
    {
        comp.processPopupButtonPress9();
    };


    /// <summary>
    /// Quest rows pass 0, 1 or 2 on to selectQuestToSkip through the three processQuest methods.
    /// </summary>
    private static NuiButton.TouchEventHandler onQuest1Button = delegate (NuiButton sender, CustomTouch touch)
    {
        comp.processQuest1ButtonPress();
    };
    private static NuiButton.TouchEventHandler onQuest2Button = delegate (NuiButton sender, CustomTouch touch)
    {
        comp.processQuest2ButtonPress();
    };
    private static NuiButton.TouchEventHandler onQuest3Button = delegate (NuiButton sender, CustomTouch touch)
    {
        comp.processQuest3ButtonPress();
    };

    /// <summary>
    /// The slider value drives both the fill bar and the music volume. The bar's x scale equals the
    /// value, so 0.5 shows half of the bar, while y stays at 1.01. SetVolume is called after the
    /// value is stored, so the music reads the new level.
    /// </summary>
    private static NuiSlider.EventHandler sliderBackgroundMove = delegate ( NuiSlider sender)
    {
        float svalue = sender.currentValue;
        Popup.comp.volume[0].slideBar.scale = new Vector2(svalue, 1.01f);
        Example.comp.musicVolume = svalue;
        Music.instance.SetVolume();
    };
    private static NuiSlider.EventHandler sliderSFXMove = delegate (NuiSlider sender)
    {
        // Sound effects volume is only stored on Example.comp; nothing is called to apply it at
        // once.
        float svalue = sender.currentValue;
        Popup.comp.volume[1].slideBar.scale = new Vector2(svalue, 1.01f);
        Example.comp.sfxVolume = svalue;
    };

    public Popup2()
    {
    }
    /// <summary>
    /// Backing field for comp, null until Awake runs. Handlers that use comp before then would hit
    /// a null reference.
    /// </summary>
    private static Popup2 m_component = null;
    public static Popup2 comp
    {
        get
        {
            return m_component;
        }
    }


    /// <summary>
    /// Stores this instance as the singleton. If more than one Popup2 wakes, the last one to wake
    /// wins.
    /// </summary>
    void Awake()
    {
        m_component = this;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }

    /// <summary>
    /// Creates and wires every popup widget, writing it into Popup.comp. The arrays it indexes must
    /// already exist with enough length: popupButton and popupLabel at least 10, popupLabel2,
    /// statsLabel and statsDataLabel at least 9, achievements 10, trophySet 15, priceLabel and
    /// saleLabel arrays 5, circleButton 3 and volume 2. Each call adds another subscription to
    /// FacebookWBCW.postSuccessfulAction, so calling it twice would grant Facebook rewards twice.
    /// </summary>
    public void CreatePopup(NuiRoot root)
    {
	// Runs before the Grid colour fields are read below, including popuptextcol, popuptextcol2 and
	// questpopupcol.
	Grid.SetupColourSwatches();

        // Scrolling Popup

        Popup.comp.textCol = Grid.popuptextcol;
        Color colortext = Popup.comp.textCol;
        Color colortext2 = Grid.popuptextcol2;

        // Colours are built from byte values divided by 255. For example, 0x4f = 79 gives 79/255 ≈
        // 0.31. Alpha keeps the value of the preset colour each one starts from.
        Color col0 = new Color();
        col0 = Color.black;
        col0.r = 0x4f / 255f;
        col0.g = 0x59 / 255f;
        col0.b = 0x6f / 255f;

        Color colorGrey = Color.grey;
        colorGrey.r = 0xe0 / 255f;
        colorGrey.g = 0xe0 / 255f;
        colorGrey.b = 0xe0 / 255f;

        Color colorBlue = Color.blue;
        colorBlue.r = 0x2e / 255f;
        colorBlue.g = 0x7c / 255f;
        colorBlue.b = 0xad / 255f;

        // A 75 % opaque white used as the pressed tint, so a held button looks slightly faded.
        Color colorWhite = Color.white;
        colorWhite.a = 0.75f;

        // Vertical step between the five stacked popup buttons. popupbuttonspace * 2 / 5 = 40 is
        // also reused as the label offset on many buttons.
        const float popupbuttonspace = 100f;

        const float popupButtonWordMaxWidth = 500f;

        // Create Popup Window

        Popup.comp.popupContainer = NuiContainer.Create("popupContainer", new Vector2(0.0f, -20f));
        // Every menu widget hangs off this container directly or indirectly, so the
        // hiddenRecursive at the end of CreatePopup hides them all in one step.
        Popup.comp.popupContainer.parent = root;

        //QuestProgress Popup

        Popup.comp.questprogressContainer = NuiContainer.Create("questprogressContainer", new Vector2(0.0f, 440f));
        // Parented to root, not to popupContainer, so hiding the popup leaves this quest progress
        // banner under its own control.
        Popup.comp.questprogressContainer.parent = root;

        float fontscale2 = 0.375f;
        int pictureindex2 = 5;
        pictureindex2 = 9;

        // The first line holds the fixed heading string. The second line starts empty and is
        // filled in at runtime.
        Popup.comp.questprogresstext0 = NuiFlowingText.Create("questprogresstext0", Example.comp.popupFontRenderer, new Vector2(0.0f, 40.0f), popupButtonWordMaxWidth, Dravevia.TextHandler.GetString("questprogressMess"), fontscale2, colortext, pictureindex2);
        Popup.comp.questprogresstext0.parent = Popup.comp.questprogressContainer;

        Popup.comp.questprogresstext1 = NuiFlowingText.Create("questprogresstext1", Example.comp.popupFontRenderer, new Vector2(0.0f, 0.0f), popupButtonWordMaxWidth, string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.questprogresstext1.parent = Popup.comp.questprogressContainer;

        Popup.comp.questprogressbackground = NuiPicture.Create("questprogressbackground", Example.comp.popupBlendRenderer, new Vector2(0f, 0f), "Button_A.png", 9);
        Popup.comp.questprogressbackground.colour = Grid.questpopupcol;
        Popup.comp.questprogressbackground.parent = Popup.comp.questprogressContainer;

        // A large highlight, scaled 5.5 times and turned 45 degrees, placed behind the popup
        // contents.
        Popup.comp.specialbackground = NuiPicture.Create("popupspecialbackground", Example.comp.popupBlendRenderer, new Vector2(0f, 0f), "MessageBoxHighlight_An.png", 9);
        Popup.comp.specialbackground.scale = new Vector2(5.5f, 5.5f);
        Popup.comp.specialbackground.parent = Popup.comp.popupContainer;
        Popup.comp.specialbackground.localRotation = 45;

        pictureindex2 = 5;
        fontscale2 = 0.5f;

        // Eight empty text slots sit at y 260, 80, 40, 0, -60, -100, -140 and -180, each 615 wide,
        // which is 500 plus 115. Menus fill in whichever slots they need.
        Popup.comp.popuptext1 = NuiFlowingText.Create("popuptext1", Example.comp.popupFontRenderer, new Vector2(0.0f, 260f), popupButtonWordMaxWidth + 115, string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.popuptext1.parent = Popup.comp.popupContainer;

        Popup.comp.popuptext2 = NuiFlowingText.Create("popuptext2", Example.comp.popupFontRenderer, new Vector2(0.0f, 80f), popupButtonWordMaxWidth + 115, string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.popuptext2.parent = Popup.comp.popupContainer;

        Popup.comp.popuptext3 = NuiFlowingText.Create("popuptext3", Example.comp.popupFontRenderer, new Vector2(0.0f, 40f), popupButtonWordMaxWidth + 115, string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.popuptext3.parent = Popup.comp.popupContainer;

        Popup.comp.popuptext4 = NuiFlowingText.Create("popuptext4", Example.comp.popupFontRenderer, new Vector2(0.0f, 0f), popupButtonWordMaxWidth + 115, string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.popuptext4.parent = Popup.comp.popupContainer;

        Popup.comp.popuptext5 = NuiFlowingText.Create("popuptext5", Example.comp.popupFontRenderer, new Vector2(0.0f, -60f), popupButtonWordMaxWidth + 115, string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.popuptext5.parent = Popup.comp.popupContainer;

        Popup.comp.popuptext6 = NuiFlowingText.Create("popuptext6", Example.comp.popupFontRenderer, new Vector2(0.0f, -100f), popupButtonWordMaxWidth + 115, string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.popuptext6.parent = Popup.comp.popupContainer;

        Popup.comp.popuptext7 = NuiFlowingText.Create("popuptext7", Example.comp.popupFontRenderer, new Vector2(0.0f, -140f), popupButtonWordMaxWidth + 115, string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.popuptext7.parent = Popup.comp.popupContainer;

        Popup.comp.popuptext8 = NuiFlowingText.Create("popuptext8", Example.comp.popupFontRenderer, new Vector2(0.0f, -180f), popupButtonWordMaxWidth + 115, string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.popuptext8.parent = Popup.comp.popupContainer;

        // A line spacing of 0.8 tightens wrapped lines in all eight text slots alike.
        Popup.comp.popuptext1.lineSpacingScale = 0.8f;
        Popup.comp.popuptext2.lineSpacingScale = 0.8f;
        Popup.comp.popuptext3.lineSpacingScale = 0.8f;
        Popup.comp.popuptext4.lineSpacingScale = 0.8f;
        Popup.comp.popuptext5.lineSpacingScale = 0.8f;
        Popup.comp.popuptext6.lineSpacingScale = 0.8f;
        Popup.comp.popuptext7.lineSpacingScale = 0.8f;
        Popup.comp.popuptext8.lineSpacingScale = 0.8f;

        // The help button and its children are parented to this picture, so they move and hide
        // with the background rather than with the container directly.
        Popup.comp.popupbackground = NuiPicture.Create("popupfadebackground", Example.comp.popupBlendRenderer, new Vector2(0f, 0f), "PopupBox.png", 5);
        Popup.comp.popupbackground.parent = Popup.comp.popupContainer;

        Popup.comp.popuphelpbutton = NuiButton.Create("popuphelpbutton", Example.comp.popupBlendRenderer, new Vector2(0f, -364f), "Button_Help.png", "Button_Help.png", 4);
        Popup.comp.popuphelpbutton.downColour = colorGrey;
        Popup.comp.popuphelpbutton.parent = Popup.comp.popupbackground;

        // Collects player figures into a dictionary and opens the FAQ view with them. The totaliap
        // value read here is also what decides the tag added below.
        Popup.comp.popuphelpbutton.onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
                Dictionary<string, object> userData = new Dictionary<string, object>();

                int totaliap = PlayerProgress.GetlifetimeIAPvalue();
                userData.Add("Lifetime IAP", totaliap);

                int numtokens = PlayerProgress.GetTokens();
                userData.Add("Tokens balance", numtokens);

                int numcoins = PlayerProgress.GetCoins();
                userData.Add("Coins balance", numcoins);

                int numpuzzles = PlayerProgress.GetNumberOfSectionsCompleted();
                userData.Add("Puzzles complete", numpuzzles);

                string gametimestring = PlayerProgress.getTimeString();
                userData.Add("Time in game", gametimestring);

                //setup FAQ tags
                {
                    // The ranges do not overlap, so at most one "hs-tags" entry is added and
                    // Dictionary.Add never sees a duplicate key. For example, totaliap 0 gives
                    // non-payer, 1 to 3 gives tier0, 4 to 9 tier1, 10 to 19 tier2, and 20 or more
                    // big-spender. A negative value adds no tag.
                    if (totaliap == 0)
                    {
                        userData.Add("hs-tags", new string[] { "non-payer" });
                    }
                    if ((totaliap > 0) && (totaliap <= 3))
                    {
                        userData.Add("hs-tags", new string[] { "paid", "tier0" });
                    }
                    if ((totaliap > 3) && (totaliap <= 9))
                    {
                        userData.Add("hs-tags", new string[] { "paid", "tier1" });
                    }
                    if ((totaliap > 9) && (totaliap <= 19))
                    {
                        userData.Add("hs-tags", new string[] { "paid", "tier2" });
                    }
                    if (totaliap > 19)
                    {
                        userData.Add("hs-tags", new string[] { "paid", "big-spender" });
                    }
                }

            // Banners are suppressed before the FAQ screen opens, as is also done before the offer
            // wall and the reward screen video ad.
            PlayerProgress.setsuppressbanners(1);
            Common.HS.Instance.ShowFAQs(userData);
        };

        Popup.comp.popuphelpbuttontext = NuiText.Create("popuphelpbuttontext", Example.comp.popupFontRenderer, new Vector2(0.0f, 28.0f), Dravevia.TextHandler.GetString("HelpMess"), 0.55f, colorBlue, 4);
        Popup.comp.popuphelpbuttontext.parent = Popup.comp.popuphelpbutton;

        Popup.comp.popuphelpexclamation = NuiPicture.Create("popuphelpexclamation", Example.comp.popupBlendRenderer, new Vector2(128.0f, 0.0f), "Button_Exclamation.png", 4);
        Popup.comp.popuphelpexclamation.scale = new Vector2(0.65f, 0.65f);
        Popup.comp.popuphelpexclamation.parent = Popup.comp.popuphelpbutton;



        //Facebook Popup Button

        Popup.comp.faceBookButton = NuiButton.Create("facebookbutton", Example.comp.popupBlendRenderer, new Vector2(230f, 40f), "Button_Facebook_An.png", "Button_Facebook_Ap.png", 4);
        Popup.comp.faceBookButton.parent = Popup.comp.popupContainer;
        Popup.comp.faceBookButtonText = NuiText.Create("facebookbuttonText", Example.comp.popupFontRenderer, new Vector2(16f, -40f), string.Empty, 0.375f, Color.white, 4);
        Popup.comp.faceBookButtonText.parent = Popup.comp.faceBookButton;
        Popup.comp.faceBookButtonPicture = NuiPicture.Create("facebookbuttonPicture", Example.comp.popupBlendRenderer, new Vector2(-24f, -60f), "Hud_Tokens_Button_A.png", 5);
        Popup.comp.faceBookButtonPicture.scale = new Vector2(0.45f, 0.45f);
        Popup.comp.faceBookButtonPicture.parent = Popup.comp.faceBookButton;

        // The touch handler sends the post. The second line subscribes the static reward callback,
        // which is shared by every post made afterwards.
        Popup.comp.faceBookButton.onTouchEnded += onTouchFaceBook;
        FacebookWBCW.postSuccessfulAction += onPostSuccessfulAction;

        //Twitter Popup Button

        Popup.comp.twitterButton = NuiButton.Create("twitterButton", Example.comp.popupBlendRenderer, new Vector2(-230f, 40f), "Button_Twitter_An.png", "Button_Twitter_Ap.png", 4);
        Popup.comp.twitterButton.parent = Popup.comp.popupContainer;
        Popup.comp.twitterButtonText = NuiText.Create("twitterButtonText", Example.comp.popupFontRenderer, new Vector2(16f, -40f), string.Empty, 0.375f, Color.white, 4);
        Popup.comp.twitterButtonText.parent = Popup.comp.twitterButton;
        Popup.comp.twitterButtonPicture = NuiPicture.Create("twitterButtonPicture", Example.comp.popupBlendRenderer, new Vector2(-24f, -60f), "Hud_Tokens_Button_A.png", 5);
        Popup.comp.twitterButtonPicture.scale = new Vector2(0.45f, 0.45f);
        Popup.comp.twitterButtonPicture.parent = Popup.comp.twitterButton;

        Popup.comp.twitterButton.onTouchEnded += onTouchTwitter;

        //header

        Popup.comp.popupTitle = NuiText.Create("popupTitle", Example.comp.popupFontRenderer, new Vector2(0.0f, 380f), Dravevia.TextHandler.GetString("pauseMess"), 0.85f, col0, 5);
        Popup.comp.popupTitle.parent = Popup.comp.popupContainer;

        //Buttons

        Popup.comp.xButton = NuiButton.Create("popupxbutton", Example.comp.popupBlendRenderer, new Vector2(280f, 390f), "Button_X.png", "Button_X.png", 4);
        Popup.comp.xButton.parent = Popup.comp.popupContainer;
        Popup.comp.xButton.downColour = colorGrey;
        Popup.comp.xButton.onTouchEnded += onTouchXButton;

        Popup.comp.backButton = NuiButton.Create("popupbackbutton", Example.comp.popupBlendRenderer, new Vector2(-280f, 390f), "Button_Back.png", "Button_Back.png", 4);
        Popup.comp.backButton.parent = Popup.comp.popupContainer;
        Popup.comp.backButton.downColour = colorGrey;

        // The back button's handler is processBackButtonPress on Popup.comp. Several handlers
        // below unhide this button before pushing a submenu.
        Popup.comp.backButton.onTouchEnded += onTouchBackButton;

        // popup buttons

	float buttonvalue = 190f;
        // Five stacked buttons at y = 190 - ii * 100, which gives 190, 90, -10, -110 and -210,
        // each with a locked colour so it can be greyed out.
        for (int ii = 0; ii < 5; ii++)
        {
        Popup.comp.popupButton[ii] = NuiButton.Create("popupbutton", Example.comp.popupBlendRenderer, new Vector2(0.0f, buttonvalue-(ii*popupbuttonspace)), "Button_A.png", "Button_A.png", "Button_A.png", 4);
        Popup.comp.popupButton[ii].upColour = Color.white;
        Popup.comp.popupButton[ii].downColour = colorWhite;
        Popup.comp.popupButton[ii].lockedColour = colorGrey;
        Popup.comp.popupButton[ii].parent = Popup.comp.popupContainer;
        }

        Popup.comp.popupButton[0].onTouchEnded += onTouchPopupButton0;
        Popup.comp.popupButton[1].onTouchEnded += onTouchPopupButton1;
        Popup.comp.popupButton[2].onTouchEnded += onTouchPopupButton2;
        Popup.comp.popupButton[3].onTouchEnded += onTouchPopupButton3;
        Popup.comp.popupButton[4].onTouchEnded += onTouchPopupButton4;

        // Buttons 5 and 6 form a side-by-side pair at x +175 and -175, at y 190 - 300 = -110.
        Popup.comp.popupButton[5] = NuiButton.Create("popupbutton", Example.comp.popupBlendRenderer, new Vector2(175f, buttonvalue - 300f), "Button_C.png", "Button_C.png", 4);
        Popup.comp.popupButton[5].upColour = Color.white;
        Popup.comp.popupButton[5].downColour = colorWhite;
        Popup.comp.popupButton[5].parent = Popup.comp.popupContainer;

        Popup.comp.popupButton[5].onTouchEnded += onTouchPopupButton5;

        Popup.comp.popupButton[6] = NuiButton.Create("popupbutton", Example.comp.popupBlendRenderer, new Vector2(-175f, buttonvalue - 300f), "Button_C.png", "Button_C.png", 4);
        Popup.comp.popupButton[6].upColour = Color.white;
        Popup.comp.popupButton[6].downColour = colorWhite;
        Popup.comp.popupButton[6].parent = Popup.comp.popupContainer;

        Popup.comp.popupButton[6].onTouchEnded += onTouchPopupButton6;

        // Button 7 sits at (-30, -247), squeezed to 70 % width.
        Popup.comp.popupButton[7] = NuiButton.Create("popupbutton", Example.comp.popupBlendRenderer, new Vector2(-30f, buttonvalue - 437f), "Button_C.png", "Button_C.png", 4);
        Popup.comp.popupButton[7].upColour = Color.white;
        Popup.comp.popupButton[7].downColour = colorWhite;
        Popup.comp.popupButton[7].parent = Popup.comp.popupContainer;
        Popup.comp.popupButton[7].scale = new Vector2(0.7f, 1f);

        Popup.comp.popupButton[7].onTouchEnded += onTouchPopupButton7;

        // Buttons 8 and 9 form a second pair at x -175 and +175, at y 190 - 316 = -126.
        Popup.comp.popupButton[8] = NuiButton.Create("popupbutton", Example.comp.popupBlendRenderer, new Vector2(-175f, buttonvalue - 316f), "Button_C.png", "Button_C.png", 4);
        Popup.comp.popupButton[8].upColour = Color.white;
        Popup.comp.popupButton[8].downColour = colorWhite;
        Popup.comp.popupButton[8].parent = Popup.comp.popupContainer;

        Popup.comp.popupButton[8].onTouchEnded += onTouchPopupButton8;

        Popup.comp.popupButton[9] = NuiButton.Create("popupbutton", Example.comp.popupBlendRenderer, new Vector2(175f, buttonvalue - 316f), "Button_C.png", "Button_C.png", 4);
        Popup.comp.popupButton[9].upColour = Color.white;
        Popup.comp.popupButton[9].downColour = colorWhite;
        Popup.comp.popupButton[9].parent = Popup.comp.popupContainer;

        Popup.comp.popupButton[9].onTouchEnded += onTouchPopupButton9;

        // Scrolling Popup Buttons

        const float popupButtonLabelScale = 0.75f;

        fontscale2 = popupButtonLabelScale;
        // Main labels for buttons 0 to 4 sit 40 above each button's centre, using the 0.75 label
        // scale.
        for (int ii = 0; ii < 5; ii++)
        {
            Popup.comp.popupLabel[ii] = NuiFlowingText.Create("popuplabel", Example.comp.popupFontRenderer, new Vector2(0.0f, popupbuttonspace * 2 / 5), popupButtonWordMaxWidth, string.Empty, fontscale2, colorBlue, 3);
            Popup.comp.popupLabel[ii].parent = Popup.comp.popupButton[ii];
        }

        fontscale2 = 0.4f;
        // Second, smaller labels exist only for buttons 0 to 8; button 9 has none, so any code
        // setting popupLabel2[9] would need it created first.
        for (int ii = 0; ii < 9; ii++)
        {
            Popup.comp.popupLabel2[ii] = NuiFlowingText.Create("popuplabel2", Example.comp.popupFontRenderer, new Vector2(0.0f, 0f), popupButtonWordMaxWidth, string.Empty, fontscale2, colortext2, 3);
            Popup.comp.popupLabel2[ii].parent = Popup.comp.popupButton[ii];
        }

        // Labels 5 to 9 get fixed texts and narrower wrap widths: 240, 240, 150, 200 and 200.
        Popup.comp.popupLabel[5] = NuiFlowingText.Create("popuplabel", Example.comp.popupFontRenderer, new Vector2(0.0f, popupbuttonspace * 2 / 5), 240f, Dravevia.TextHandler.GetString("moreMess"), popupButtonLabelScale, colorBlue, 3);
        Popup.comp.popupLabel[5].parent = Popup.comp.popupButton[5];

        fontscale2 = 0.45f;

        Popup.comp.popupLabel[6] = NuiFlowingText.Create("popuplabel", Example.comp.popupFontRenderer, new Vector2(0.0f, popupbuttonspace *2/5), 240f, Dravevia.TextHandler.GetString("mainmenuMess"), fontscale2, colorBlue, 3);
        Popup.comp.popupLabel[6].parent = Popup.comp.popupButton[6];
        Popup.comp.popupLabel[6].lineSpacingScale = 0.85f;

        Popup.comp.popupLabel[7] = NuiFlowingText.Create("popuplabel", Example.comp.popupFontRenderer, new Vector2(0.0f, popupbuttonspace * 2 / 5), 150f, Dravevia.TextHandler.GetString("mainmenuMess"), fontscale2, colorBlue, 3);
        Popup.comp.popupLabel[7].parent = Popup.comp.popupButton[7];
        Popup.comp.popupLabel[7].lineSpacingScale = 0.85f;
	// Label 7 is created with the main menu text and then switched at once to the free tokens
	// text.
	Popup.comp.popupLabel[7].text = Dravevia.TextHandler.GetString("freetokensFlurryMess");

        Popup.comp.popupLabel[8] = NuiFlowingText.Create("popuplabel", Example.comp.popupFontRenderer, new Vector2(0.0f, popupbuttonspace * 2 / 5), 200f, Dravevia.TextHandler.GetString("settingsMess"), popupButtonLabelScale, colorBlue, 3);
        Popup.comp.popupLabel[8].parent = Popup.comp.popupButton[8];

        Popup.comp.popupLabel[9] = NuiFlowingText.Create("popuplabel", Example.comp.popupFontRenderer, new Vector2(0.0f, 30), 200f, Dravevia.TextHandler.GetString("mainmenuMess"), 0.6f, colorBlue, 3);
        Popup.comp.popupLabel[9].parent = Popup.comp.popupButton[9];

        // Pause Icons for Buttons

        Popup.comp.PauseIconStore = NuiPicture.Create("PauseIconStore", Example.comp.popupBlendRenderer, new Vector2(225f, 150f), "Icon_Store.png", 3);
        Popup.comp.PauseIconStore.parent = Popup.comp.popupContainer;

        Popup.comp.PauseIconProgress = NuiPicture.Create("PauseIconProgress", Example.comp.popupBlendRenderer, new Vector2(225f, 150f), "Icon_Progress.png", 3);
        Popup.comp.PauseIconProgress.parent = Popup.comp.popupContainer;

        Popup.comp.PauseIconDailyRewards = NuiPicture.Create("PauseIconSettings", Example.comp.popupBlendRenderer, new Vector2(225f, 150f), "Icon_DailyRewards.png", 3);
        Popup.comp.PauseIconDailyRewards.parent = Popup.comp.popupContainer;

        Popup.comp.PauseIconStoreCoins = NuiPicture.Create("PauseIconStoreCoins", Example.comp.popupBlendRenderer, new Vector2(225f, 150f), "Icon_StoreCoins.png", 3);
        Popup.comp.PauseIconStoreCoins.parent = Popup.comp.popupContainer;

        Popup.comp.PauseIconStoreTokens = NuiPicture.Create("PauseIconStoreTokens", Example.comp.popupBlendRenderer, new Vector2(225f, 150f), "Icon_StoreTokens.png", 3);
        Popup.comp.PauseIconStoreTokens.parent = Popup.comp.popupContainer;

        Popup.comp.PauseIconStoreSpecials = NuiPicture.Create("PauseIconStoreSpecials", Example.comp.popupBlendRenderer, new Vector2(225f, 150f), "Icon_SpecialItems.png", 3);
        Popup.comp.PauseIconStoreSpecials.parent = Popup.comp.popupContainer;

        // Other Things

        Popup.comp.iosAchievement = NuiButton.Create("iosachievement", Example.comp.popupBlendRenderer, new Vector2(0.0f, -248f), "Button_GameCircle_An.png", "Button_GameCircle_Ap.png", 4);
        Popup.comp.iosAchievement.downColour = colorWhite;
        Popup.comp.iosAchievement.parent = Popup.comp.popupContainer;
        // Opens the platform achievements view through SocialGamingManager.
        Popup.comp.iosAchievement.onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
            SocialGamingManager.system.ShowAchievements();
        };

        //TreasureChestPicture

        string[] chestTextures = new string[2];
        chestTextures[0] = "TreasureChest_Ac.png";
        chestTextures[1] = "TreasureChest_Ao.png";
        Popup.comp.TreasureChestPicture = NuiMultiPicture.Create("TreasureChestPicture", Example.comp.popupBlendRenderer, new Vector2(0f, 0f), chestTextures, 5);
        Popup.comp.TreasureChestPicture.parent = Popup.comp.popupContainer;

        Popup.comp.TreasureBoxBubble = NuiPicture.Create("TreasureBoxBubble", Example.comp.popupBlendRenderer, new Vector2(-160f, 70f), "SectionRewardBubble.png", 5);
        Popup.comp.TreasureBoxBubble.parent = Popup.comp.TreasureChestPicture;

        Popup.comp.TreasureBoxBubbleText1 = NuiText.Create("TreasureBoxBubbleText1", Example.comp.popupFontRenderer, new Vector2(0f, 70f), "75", 0.95f, Color.yellow, 5);
        Popup.comp.TreasureBoxBubbleText1.parent = Popup.comp.TreasureBoxBubble;

        Popup.comp.TreasureBoxBubbleText2 = NuiText.Create("TreasureBoxBubbleText2", Example.comp.popupFontRenderer, new Vector2(0f, -6f), "Coins", 0.45f, Color.yellow, 5);
        Popup.comp.TreasureBoxBubbleText2.parent = Popup.comp.TreasureBoxBubble;

        Popup.comp.rewardwatchAdBarPicture = NuiPicture.Create("rewardwatchAdBarPicture", Example.comp.popupBlendRenderer, new Vector2(0f, -150f), "SectionWatchAdBar.png", 5);
        Popup.comp.rewardwatchAdBarPicture.parent = Popup.comp.TreasureChestPicture;

        Popup.comp.rewardwatchadvertButton = NuiButton.Create("rewardwatchadvertButton", Example.comp.popupBlendRenderer, new Vector2(170f, 0f), "SectionWatchAdButton_n.png", "SectionWatchAdButton_p.png", 5);
        Popup.comp.rewardwatchadvertButton.parent = Popup.comp.rewardwatchAdBarPicture;

        // The watch ad button on the chest bar goes to WatchARewardScreenRewardedAd, not to the
        // numbered popup button handlers.
        Popup.comp.rewardwatchadvertButton.onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
            WatchARewardScreenRewardedAd();
        };

        Popup.comp.rewardwatchadvertText = NuiFlowingText.Create("rewardwatchadvertText", Example.comp.popupFontRenderer, new Vector2(-86f, 44f), 360f, string.Empty, 0.425f, Color.yellow, 5);
        Popup.comp.rewardwatchadvertText.lineSpacingScale = 0.8f;
        Popup.comp.rewardwatchadvertText.parent = Popup.comp.rewardwatchAdBarPicture;

        // These assignments replace the yellow given at creation, so the bubble, its texts and the
        // ad button all end up green.
        Popup.comp.TreasureBoxBubble.colour = Color.green;
        Popup.comp.rewardwatchadvertButton.upColour = Color.green;
        Popup.comp.rewardwatchadvertButton.downColour = Color.green;
        Popup.comp.rewardwatchadvertText.colour = Color.green;
        Popup.comp.TreasureBoxBubbleText1.colour= Color.green;
        Popup.comp.TreasureBoxBubbleText2.colour= Color.green;

        //Creative Kit

        const float creativekitx = 0f;
        const float creativekity = -80f;
        Popup.comp.PelraTec = NuiPicture.Create("PelraTec", Example.comp.popupBlendRenderer, new Vector2(creativekitx, creativekity), "Logo_MadeInPelraTec_An.png", 5);
        Popup.comp.PelraTec.parent = Popup.comp.popupContainer;

        //Flurry Buttons

        const float flurrybuttonx = 140f;
        const float flurrybuttony = 150f;

        Popup.comp.CoinDoublerButton = NuiButton.Create("CoinDoublerButton", Example.comp.popupBlendRenderer, new Vector2(-flurrybuttonx, flurrybuttony), "CoinDoubler.png", "CoinDoubler.png", "CoinDoubler.png", 5);
        Popup.comp.CoinDoublerButton.parent = Popup.comp.popupContainer;
        // whitey is a 90 % grey with full alpha, used as the pressed tint on these two buttons.
        Color whitey = Color.white;
        whitey.r = whitey.g = whitey.b = 0.9f;
        Popup.comp.CoinDoublerButton.downColour = whitey;
        Popup.comp.CoinDoublerButton.lockedColour = colorGrey;

        Popup.comp.coindoublertext1 = NuiFlowingText.Create("coindoublertext1", Example.comp.popupFontRenderer, new Vector2(0.0f, 114), 250f, Dravevia.TextHandler.GetString("COINDOUBLERmess"), 0.45f, colorBlue, 3);
        Popup.comp.coindoublertext1.parent = Popup.comp.CoinDoublerButton;
        Popup.comp.coindoublertext2 = NuiFlowingText.Create("coindoublertext2", Example.comp.popupFontRenderer, new Vector2(0.0f, 80), 250f, Dravevia.TextHandler.GetString("COINDOUBLER2mess"), 0.35f, colorBlue, 3);
        Popup.comp.coindoublertext2.parent = Popup.comp.CoinDoublerButton;
        Popup.comp.coindoublertext2.lineSpacingScale = 0.7f;
        Popup.comp.coindoublerpricetext = NuiFlowingText.Create("coindoublerpricetext", Example.comp.popupFontRenderer, new Vector2(0.0f, -60f), 280f, "TODO", 0.45f, Color.white, 4);
        Popup.comp.coindoublerpricetext.parent = Popup.comp.CoinDoublerButton;

        // The coin doubler shares handler 0 and remove adverts shares handler 1 with
        // popupButton[0] and [1], so a press does whatever those Popup.comp methods do for the
        // current popupID.
        Popup.comp.CoinDoublerButton.onTouchEnded+= onTouchPopupButton0;

        Popup.comp.RemoveAdsButton = NuiButton.Create("RemoveAdsButton", Example.comp.popupBlendRenderer, new Vector2(flurrybuttonx, flurrybuttony), "RemoveAdverts.png", "RemoveAdverts.png", "RemoveAdverts.png", 5);
        Popup.comp.RemoveAdsButton.parent = Popup.comp.popupContainer;
        Popup.comp.RemoveAdsButton.downColour = whitey;
        Popup.comp.RemoveAdsButton.lockedColour = colorGrey;

        Popup.comp.removeadstext1 = NuiFlowingText.Create("removeadstext1", Example.comp.popupFontRenderer, new Vector2(0.0f, 114), 250f, Dravevia.TextHandler.GetString("REMOVEADSMess"), 0.45f, colorBlue, 3);
        Popup.comp.removeadstext1.parent = Popup.comp.RemoveAdsButton;
        Popup.comp.removeadstext2 = NuiFlowingText.Create("removeadstext2", Example.comp.popupFontRenderer, new Vector2(0.0f, 80), 250f, Dravevia.TextHandler.GetString("REMOVEADS2Mess"), 0.35f, colorBlue, 3);
        Popup.comp.removeadstext2.parent = Popup.comp.RemoveAdsButton;
        Popup.comp.removeadstext2.lineSpacingScale = 0.7f;
        Popup.comp.removeadspricetext = NuiFlowingText.Create("removeadspricetext", Example.comp.popupFontRenderer, new Vector2(0.0f, -60f), 280f, "TODO", 0.45f, Color.white, 4);
        Popup.comp.removeadspricetext.parent = Popup.comp.RemoveAdsButton;

        Popup.comp.RemoveAdsButton.onTouchEnded+= onTouchPopupButton1;

        //storebox
        Popup.comp.storeboxButton = new NuiButton[7];
        Popup.comp.storebuybuttonText = new NuiFlowingText[7];
        Popup.comp.storeboxtitleText = new NuiFlowingText[7];
        Popup.comp.storeboxline1Text = new NuiFlowingText[7];
        Popup.comp.storeboxline2Text = new NuiFlowingText[7];
        Popup.comp.strikethrough = new NuiPicture[7];
        Popup.comp.strikethrough2 = new NuiPicture[7];

        {
            // With fo = 0 every box is created at (-140, -240). Any other layout has to be set
            // later by the code that shows them.
            const float fac_x = -140f, fac_y = -240f;
            int sbi=0;
	    float fo = 0.0f;
            Popup.comp.storeboxButton[sbi] = NuiButton.Create("storeboxButton"+sbi, Example.comp.popupBlendRenderer, new Vector2(fo+fac_x, fo+fac_y), "CoinsMegaPack.png", "CoinsMegaPack.png", "CoinsMegaPack.png", 5);
		Popup.comp.storeboxButton[sbi].parent = Popup.comp.popupContainer;
		Popup.comp.storeboxButton[sbi].downColour = whitey;
		sbi++;

            Popup.comp.storeboxButton[sbi] = NuiButton.Create("storeboxButton"+sbi, Example.comp.popupBlendRenderer, new Vector2(fo+fac_x, fo+fac_y), "CoinsSuperPack.png", "CoinsSuperPack.png", "CoinsSuperPack.png", 5);
		Popup.comp.storeboxButton[sbi].parent = Popup.comp.popupContainer;
		Popup.comp.storeboxButton[sbi].downColour = whitey;
		sbi++;

            Popup.comp.storeboxButton[sbi] = NuiButton.Create("storeboxButton"+sbi, Example.comp.popupBlendRenderer, new Vector2(fo+fac_x, fo+fac_y), "CoinsStarterPack.png", "CoinsStarterPack.png", "CoinsStarterPack.png", 5);
		Popup.comp.storeboxButton[sbi].parent = Popup.comp.popupContainer;
		Popup.comp.storeboxButton[sbi].downColour = whitey;
		sbi++;

            Popup.comp.storeboxButton[sbi] = NuiButton.Create("storeboxButton"+sbi, Example.comp.popupBlendRenderer, new Vector2(fo+fac_x, fo+fac_y), "TokensMegaPack.png", "TokensMegaPack.png", "TokensMegaPack.png", 5);
		Popup.comp.storeboxButton[sbi].parent = Popup.comp.popupContainer;
		Popup.comp.storeboxButton[sbi].downColour = whitey;
		sbi++;

            Popup.comp.storeboxButton[sbi] = NuiButton.Create("storeboxButton"+sbi, Example.comp.popupBlendRenderer, new Vector2(fo+fac_x, fo+fac_y), "TokensSuperPack.png", "TokensSuperPack.png", "TokensSuperPack.png", 5);
		Popup.comp.storeboxButton[sbi].parent = Popup.comp.popupContainer;
		Popup.comp.storeboxButton[sbi].downColour = whitey;
		sbi++;

            Popup.comp.storeboxButton[sbi] = NuiButton.Create("storeboxButton"+sbi, Example.comp.popupBlendRenderer, new Vector2(fo+fac_x, fo+fac_y), "TokensBoosterPack.png", "TokensBoosterPack.png", "TokensBoosterPack.png", 5);
		Popup.comp.storeboxButton[sbi].parent = Popup.comp.popupContainer;
		Popup.comp.storeboxButton[sbi].downColour = whitey;
		sbi++;

            Popup.comp.storeboxButton[sbi] = NuiButton.Create("storeboxButton"+sbi, Example.comp.popupBlendRenderer, new Vector2(fo+fac_x, fo+fac_y), "TokensStarterPack.png", "TokensStarterPack.png", "TokensStarterPack.png", 5);
		Popup.comp.storeboxButton[sbi].parent = Popup.comp.popupContainer;
		Popup.comp.storeboxButton[sbi].downColour = whitey;
		sbi++;
        
            // This loop replaces the whitey pressed colour set above with colorWhite. It then adds
            // a title, two red strikethrough bars tilted 6 degrees and two price lines to each
            // box.
            for(int ii = 0; ii < Popup.comp.storeboxButton.Length; ii++) {
                    Popup.comp.storeboxButton[ii].downColour = colorWhite;
                    Popup.comp.storeboxButton[ii].lockedColour = colorGrey;
		Popup.comp.storeboxtitleText[ii] = NuiFlowingText.Create("storeboxtitleText" + ii, Example.comp.popupFontRenderer, new Vector2(0.0f, 112f), 280f, string.Empty, 0.4f, colorBlue, 3);
	        Popup.comp.storeboxtitleText[ii].parent = Popup.comp.storeboxButton[ii];
		Popup.comp.storeboxtitleText[ii].lineSpacingScale = 0.8f;

                Popup.comp.strikethrough[ii] = NuiPicture.Create("strikethrough" + ii, Example.comp.popupBlendRenderer, new Vector2(-66f , 62.0f), "strikethrough.png", 2);
                Popup.comp.strikethrough[ii].colour = Color.red;
                Popup.comp.strikethrough[ii].scale = new Vector2(3.5f, 1.0f);
                Popup.comp.strikethrough[ii].localRotation = 6f;
                Popup.comp.strikethrough[ii].parent = Popup.comp.storeboxButton[ii];
                Popup.comp.strikethrough2[ii] = NuiPicture.Create("strikethrough2"+ii, Example.comp.popupBlendRenderer, new Vector2(66f, 62.0f), "strikethrough.png", 2);
                Popup.comp.strikethrough2[ii].colour = Color.red;
                Popup.comp.strikethrough2[ii].scale = new Vector2(3.5f, 1.0f);
                Popup.comp.strikethrough2[ii].localRotation = 6f;
                Popup.comp.strikethrough2[ii].parent = Popup.comp.storeboxButton[ii];
                Popup.comp.storeboxline1Text[ii] = NuiFlowingText.Create("storeboxline1Text" + ii, Example.comp.popupFontRenderer, new Vector2(-66f, 80f), 300f, "hello1", 0.325f, colorBlue, 3);
            	Popup.comp.storeboxline1Text[ii].parent = Popup.comp.storeboxButton[ii];
                Popup.comp.storeboxline2Text[ii] = NuiFlowingText.Create("storeboxline2Text" + ii, Example.comp.popupFontRenderer, new Vector2(66f, 80f), 300f, "hello2", 0.325f, colorBlue, 3);
	        Popup.comp.storeboxline2Text[ii].parent = Popup.comp.storeboxButton[ii];

        }

        // Coin boxes 0 to 2 and token boxes 3 to 6 restart numbering at handler 0. The handlers
        // tell them apart by popupID: STORE_COINS calls purchasingCoins and STORE_TOKENS calls
        // purchasingTokens. Box 6 reaches processPopupButtonPress3, which calls
        // purchasingTokens(3).
        Popup.comp.storeboxButton[0].onTouchEnded+= onTouchPopupButton0;
        Popup.comp.storeboxButton[1].onTouchEnded+= onTouchPopupButton1;
        Popup.comp.storeboxButton[2].onTouchEnded+= onTouchPopupButton2;
        Popup.comp.storeboxButton[3].onTouchEnded+= onTouchPopupButton0;
        Popup.comp.storeboxButton[4].onTouchEnded+= onTouchPopupButton1;
        Popup.comp.storeboxButton[5].onTouchEnded+= onTouchPopupButton2;
        Popup.comp.storeboxButton[6].onTouchEnded+= onTouchPopupButton3;
        }

        //bestvalue
        fontscale2 = 0.4f;
        string[] labelTextures = new string[2];
        labelTextures[0] = "BestValue.png";
        labelTextures[1] = "ItemOwned_An.png";
        // Five price and sale tags share a two-frame texture list, placed at x +240 and -240 with
        // y = 200 - ii * 122, which gives 200, 78, -44, -166 and -288.
        for(int ii = 0; ii < 5; ii++) {
	        Popup.comp.priceLabelPicture[ii] = NuiMultiPicture.Create("priceLabelPicture"+ii, Example.comp.popupBlendRenderer, new Vector2(240f, 200f - ii*122), labelTextures, 3);
	        Popup.comp.priceLabelPicture[ii].parent = Popup.comp.popupContainer;
	        Popup.comp.priceLabelText[ii] = NuiFlowingText.Create("priceLabelText"+ii, Example.comp.popupFontRenderer, new Vector2(0.0f, popupbuttonspace * 2 / 5), 50, string.Empty, fontscale2, Color.white, 3);
	        Popup.comp.priceLabelText[ii].parent = Popup.comp.priceLabelPicture[ii];
	        Popup.comp.priceLabelText[ii].lineSpacingScale = 0.9f;

	        Popup.comp.saleLabelPicture[ii] = NuiMultiPicture.Create("saleLabelPicture"+ii, Example.comp.popupBlendRenderer, new Vector2(-240f, 200f - ii*122), labelTextures, 3);
	        Popup.comp.saleLabelPicture[ii].parent = Popup.comp.popupContainer;
	        Popup.comp.saleLabelText[ii] = NuiFlowingText.Create("saleLabelText"+ii, Example.comp.popupFontRenderer, new Vector2(0.0f, 20f), 50, string.Empty, fontscale2, Color.white, 3);
	        Popup.comp.saleLabelText[ii].parent = Popup.comp.saleLabelPicture[ii];
	        Popup.comp.saleLabelText[ii].lineSpacingScale = 0.9f;

        }

        for(int ii = 0; ii < 7; ii++) {
            // Each store box gets a white buy caption 64 below its centre.
            Popup.comp.storebuybuttonText[ii] = NuiFlowingText.Create("storebuybuttonText" + ii, Example.comp.popupFontRenderer, new Vector2(0.0f, -64.0f), 300f, "$0.79", 0.375f, Color.white, 3);
	        Popup.comp.storebuybuttonText[ii].parent = Popup.comp.storeboxButton[ii];
        }

        //freetokensButton

        const float tokenx = -150f;
        const float tokeny = -260f;

        // The free tokens button uses handler 6 and the watch advert button uses handler 5. In
        // STORE_TOKENS these open the offer wall and a rewarded video.
        Popup.comp.freetokensButton = NuiButton.Create("freetokensButton", Example.comp.popupBlendRenderer, new Vector2(tokenx, tokeny), "Button_B.png", "Button_B.png", "Button_B.png", 5);
        Popup.comp.freetokensButton.downColour = colorWhite;
        Popup.comp.freetokensButton.lockedColour = colorGrey;
        Popup.comp.freetokensButton.parent = Popup.comp.popupContainer;

        Popup.comp.freetokensButton.onTouchEnded += onTouchPopupButton6;

        Popup.comp.freetokensText = NuiText.Create("freetokensText", Example.comp.popupFontRenderer, new Vector2(0f, 28f), string.Empty, 0.5f, colorBlue, 5);
        Popup.comp.freetokensText.parent = Popup.comp.freetokensButton;

        Popup.comp.watchadvertButton = NuiButton.Create("watchadvertButton", Example.comp.popupBlendRenderer, new Vector2(150f, tokeny), "Button_B.png", "Button_B.png", "Button_B.png", 5);
        Popup.comp.watchadvertButton.parent = Popup.comp.popupContainer;
        Popup.comp.watchadvertButton.downColour = colorWhite;

        Popup.comp.watchadvertButton.onTouchEnded += onTouchPopupButton5;

        Popup.comp.watchadvertText = NuiFlowingText.Create("watchadvertText", Example.comp.popupFontRenderer, new Vector2(-42f, 42f), 180, string.Empty, 0.34f, colorBlue, 5);
        Popup.comp.watchadvertText.lineSpacingScale = 0.8f;
        Popup.comp.watchadvertText.parent = Popup.comp.watchadvertButton;
        Popup.comp.watchadvertPicture = NuiPicture.Create("watchadvertPicture", Example.comp.popupBlendRenderer, new Vector2(84f, 0f), "Icon_WatchAd.png", 5);
        Popup.comp.watchadvertPicture.parent = Popup.comp.watchadvertButton;

        //circle buttons
        fontscale2 = 0.45f;
        // Three trophy slots pass their slot number 0 to 2 to CircleAction, which combines it with
        // the current trophy set.
        Popup.comp.circleButton[0] = NuiButton.Create("circleButton0", Example.comp.popupTrophyRenderer, new Vector2(-170f, 180f), "TrophyLocked.png", "TrophyLocked.png", "TrophyLocked.png", 5);
        Popup.comp.circleButton[0].parent = Popup.comp.popupContainer;
        Popup.comp.circleButton[0].onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
            CircleAction(0);
        };

        Popup.comp.circleButton[1] = NuiButton.Create("circleButton1", Example.comp.popupTrophyRenderer, new Vector2(170f, 180f), "TrophyLocked.png", "TrophyLocked.png", "TrophyLocked.png", 5);
        Popup.comp.circleButton[1].parent = Popup.comp.popupContainer;
        Popup.comp.circleButton[1].onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
            CircleAction(1);
        };

        Popup.comp.circleButton[2] = NuiButton.Create("circleButton2", Example.comp.popupTrophyRenderer, new Vector2(0.0f, -70f), "TrophyLocked.png", "TrophyLocked.png", "TrophyLocked.png", 5);
        Popup.comp.circleButton[2].parent = Popup.comp.popupContainer;
        Popup.comp.circleButton[2].onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
            CircleAction(2);
        };

        // Quest Popup Menu

        Popup.comp.questMenuItemContainer = NuiContainer.Create("questmenuitemContainer", new Vector2(0.0f, 0.0f));
        Popup.comp.questMenuItemContainer.parent = Popup.comp.popupContainer;
        string[] texture = new string[3];

        texture[0] = "Button_E.png";
        texture[1] = "Button_E.png";
        texture[2] = "Button_A.png";
        // Three-frame button texture; the third frame differs from the first two. Each row's
        // upTouchOffset of -10 is set the same way.
        Popup.comp.quest1background = NuiButton.Create("quest1background", Example.comp.popupBlendRenderer, new Vector2(0f, 94f), texture, pictureindex2);
        Popup.comp.quest1background.parent = Popup.comp.questMenuItemContainer;
	Popup.comp.quest1background.upTouchOffset = new Nui.TouchOffset(-10.0f);

        Popup.comp.quest2background = NuiButton.Create("quest2background", Example.comp.popupBlendRenderer, new Vector2(0f, -26f), texture, pictureindex2);
        Popup.comp.quest2background.parent = Popup.comp.questMenuItemContainer;
	Popup.comp.quest2background.upTouchOffset = new Nui.TouchOffset(-10.0f);

        Popup.comp.quest3background = NuiButton.Create("quest3background", Example.comp.popupBlendRenderer, new Vector2(0f, -146f), texture, pictureindex2);
        Popup.comp.quest3background.parent = Popup.comp.questMenuItemContainer;
	Popup.comp.quest3background.upTouchOffset = new Nui.TouchOffset(-10.0f);

        const float questwidth = 600f;
        const float questwidth2 = 580f;

        // Quest rows stacked at y 94, -26 and -146, 120 apart. Each has a heading at y 40 and body
        // text below it.
        Popup.comp.quest1background.onTouchEnded += onQuest1Button;
        Popup.comp.quest2background.onTouchEnded += onQuest2Button;
        Popup.comp.quest3background.onTouchEnded += onQuest3Button;

        pictureindex2 = 5;
        fontscale2 = 0.35f;
        Popup.comp.quest1Label = NuiFlowingText.Create("quest1Label", Example.comp.popupFontRenderer, new Vector2(0.0f, 40f), questwidth, string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.quest1Label.parent = Popup.comp.quest1background;
        Popup.comp.quest2Label = NuiFlowingText.Create("quest2Label", Example.comp.popupFontRenderer, new Vector2(0.0f, 40f), questwidth, string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.quest2Label.parent = Popup.comp.quest2background;
        Popup.comp.quest3Label = NuiFlowingText.Create("quest3Label", Example.comp.popupFontRenderer, new Vector2(0.0f, 40f), questwidth, string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.quest3Label.parent = Popup.comp.quest3background;

        fontscale2 = 0.425f;
        Popup.comp.quest1Label2 = NuiFlowingText.Create("quest1Label2", Example.comp.popupFontRenderer, new Vector2(0.0f, 0f), questwidth2, string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.quest1Label2.parent = Popup.comp.quest1background;
        Popup.comp.quest2Label2 = NuiFlowingText.Create("quest2Label2", Example.comp.popupFontRenderer, new Vector2(0.0f, 0f), questwidth2, string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.quest2Label2.parent = Popup.comp.quest2background;
        Popup.comp.quest3Label2 = NuiFlowingText.Create("quest3Label2", Example.comp.popupFontRenderer, new Vector2(0.0f, 0f), questwidth2, string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.quest3Label2.parent = Popup.comp.quest3background;

        // The quest menu starts hidden and is revealed only by the code that shows quest choices.
        Popup.comp.questMenuItemContainer.hiddenRecursive = true;

        // SecretMessage Menu

        Popup.comp.secretmessageMenuItemContainer = NuiContainer.Create("questmenuitemContainer", new Vector2(0.0f, 0.0f));
        Popup.comp.secretmessageMenuItemContainer.parent = Popup.comp.popupContainer;

        pictureindex2 = 5;
        fontscale2 = 0.37f;

        // Single flush-left block, 610 wide, at y 100 * 2 + 35 = 235.
        Popup.comp.secretmessageLabel = NuiFlowingText.Create("profilelabel", Example.comp.popupFontRenderer, new Vector2(0.0f, popupbuttonspace * 2 + 35.0f), 610f, string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.secretmessageLabel.alignment = Nui.Alignment.FlushLeft;
        Popup.comp.secretmessageLabel.parent = Popup.comp.secretmessageMenuItemContainer;
        Popup.comp.secretmessageLabel.lineSpacingScale=0.925f;


        // Stats Popup Menu

        fontscale2 = 0.45f;
        Popup.comp.statsMenuItemContainer = NuiContainer.Create("statsmenuitemContainer", new Vector2(0.0f, 0.0f));
        Popup.comp.statsMenuItemContainer.parent = Popup.comp.popupContainer;

        // Shifts every stats row down by 120 from its base y.
        const int extratschevvy = -120;

        // Row y values step by 45: 70, 25, -20, -65, -110, -155 and -200, then -245 for index 8.
        // Index 7 is kept for the heading created below.
        Popup.comp.statsLabel[0] = NuiText.Create("stats0", Example.comp.popupFontRenderer, new Vector2(-270f, 190f + extratschevvy), string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.statsLabel[1] = NuiText.Create("stats1", Example.comp.popupFontRenderer, new Vector2(-270f, 145f + extratschevvy), string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.statsLabel[2] = NuiText.Create("stats2", Example.comp.popupFontRenderer, new Vector2(-270f, 100f + extratschevvy), string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.statsLabel[3] = NuiText.Create("stats3", Example.comp.popupFontRenderer, new Vector2(-270f, 55f + extratschevvy), string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.statsLabel[4] = NuiText.Create("stats4", Example.comp.popupFontRenderer, new Vector2(-270f, 10f + extratschevvy), string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.statsLabel[5] = NuiText.Create("stats5", Example.comp.popupFontRenderer, new Vector2(-270f, -35f + extratschevvy), string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.statsLabel[6] = NuiText.Create("stats6", Example.comp.popupFontRenderer, new Vector2(-270f, -80f + extratschevvy), string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.statsLabel[8] = NuiText.Create("stats8", Example.comp.popupFontRenderer, new Vector2(-270f, -125f + extratschevvy), string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.statsLabel[8].horizontalAnchor = Nui.HorizontalAnchor.Left;
        Popup.comp.statsLabel[8].parent = Popup.comp.statsMenuItemContainer;
        // Value labels mirror the name labels on the right at x 270, using y = 190 - 120 - 45 *
        // ii. Names anchor left and values anchor right, so the two columns grow toward each
        // other.
        for (int ii = 0; ii < 7; ii++)
        {
            Popup.comp.statsDataLabel[ii] = NuiText.Create("data" + ii, Example.comp.popupFontRenderer, new Vector2(270f, 190f + extratschevvy - 45 * ii), string.Empty, fontscale2, colortext, pictureindex2);
            Popup.comp.statsLabel[ii].horizontalAnchor = Nui.HorizontalAnchor.Left;
            Popup.comp.statsLabel[ii].parent = Popup.comp.statsMenuItemContainer;

            Popup.comp.statsDataLabel[ii].horizontalAnchor = Nui.HorizontalAnchor.Right;
            Popup.comp.statsDataLabel[ii].parent = Popup.comp.statsMenuItemContainer;
        }
        Popup.comp.statsDataLabel[8] = NuiText.Create("data8", Example.comp.popupFontRenderer, new Vector2(270f, -125f + extratschevvy), string.Empty, fontscale2, colortext, pictureindex2);
        Popup.comp.statsDataLabel[8].horizontalAnchor = Nui.HorizontalAnchor.Right;
        Popup.comp.statsDataLabel[8].parent = Popup.comp.statsMenuItemContainer;

        fontscale2 = 0.4f;
        
        // Index 7 of both stats arrays is used as a centred header: the status title at y 290 and
        // the level value in gold at y 176.
        Popup.comp.statsLabel[7] = NuiText.Create("stats7", Example.comp.popupFontRenderer, new Vector2(0.0f, 290f), Dravevia.TextHandler.GetString("statuslevelMess"), fontscale2, Color.white, pictureindex2);
        Popup.comp.statsLabel[7].parent = Popup.comp.statsMenuItemContainer;

        fontscale2 = 0.65f;

        Color gold = Color.yellow;
        gold.r=254f/255f;
        gold.g=195f/255f;
        gold.b=67f/255f;
        Popup.comp.statsDataLabel[7] = NuiText.Create("data7", Example.comp.popupFontRenderer, new Vector2(0.0f, 176f), string.Empty, fontscale2, gold, pictureindex2);
        Popup.comp.statsDataLabel[7].parent = Popup.comp.statsMenuItemContainer;
        Popup.comp.statsPanel = NuiPicture.Create("statsPanel", Example.comp.popupBlendRenderer, new Vector2(0f, 290f), "Spacer_A.png", 5);
        Popup.comp.statsPanel.parent = Popup.comp.statsMenuItemContainer;

        Popup.comp.spacerAbar = NuiPicture.Create("spacerAbar", Example.comp.popupBlendRenderer, new Vector2(0f, 190f), "Spacer_A.png", 5);
        Popup.comp.spacerAbar.parent = Popup.comp.statsMenuItemContainer;
        
        // Spacers 2 to 4 are parented to popupContainer, not to the stats container, so they stay
        // visible when only the stats container is hidden.
        Popup.comp.spacerAbar2 = NuiPicture.Create("spacerAbar2", Example.comp.popupBlendRenderer, new Vector2(0f, 124f), "Spacer_A.png", 5);
        Popup.comp.spacerAbar2.parent = Popup.comp.popupContainer;

        Popup.comp.spacerAbar3 = NuiPicture.Create("spacerAbar3", Example.comp.popupBlendRenderer, new Vector2(0f, -20f), "Spacer_A.png", 5);
        Popup.comp.spacerAbar3.parent = Popup.comp.popupContainer;

        Popup.comp.spacerAbar4 = NuiPicture.Create("spacerAbar4", Example.comp.popupBlendRenderer, new Vector2(0f, -176f), "Spacer_A.png", 5);
        Popup.comp.spacerAbar4.parent = Popup.comp.popupContainer;

        // Achievements Menu

        Popup.comp.achievementsMenuItemContainer = NuiContainer.Create("achievementsmenuitemContainer", new Vector2(0.0f, 0.0f));
        Popup.comp.achievementsMenuItemContainer.parent = Popup.comp.popupContainer;

        float posy0=265f;

        string[] trophyTexture2 = new string[2];

        trophyTexture2[0] = "AchievementReward_Locked.png";
        trophyTexture2[1] = "AchievementReward_Unlocked.png";
        // Ten trophy rows at x 0. posy0 steps down by 94 and resets after index 4, so entries 0 to
        // 4 and 5 to 9 share the same five y values: 265, 171, 77, -17 and -111.
        for (int ii = 0; ii < 10; ii++)
        {
            Popup.comp.achievements[ii].trophyPic = NuiMultiPicture.Create("achievementspic", Example.comp.popupBlendRenderer, new Vector2(0f, posy0), trophyTexture2, pictureindex2);
            fontscale2 = 0.35f;
            Popup.comp.achievements[ii].textTitle = NuiText.Create("achievementtitle", Example.comp.popupFontRenderer, new Vector2(0.0f, 38.0f), string.Empty, fontscale2, Color.white, pictureindex2);
            fontscale2 = 0.40f;
            Popup.comp.achievements[ii].textTask = NuiText.Create("achievementtask", Example.comp.popupFontRenderer, new Vector2(0.0f, 2.0f), string.Empty, fontscale2, col0, pictureindex2);
            Popup.comp.achievements[ii].textTitle.horizontalAnchor = Nui.HorizontalAnchor.Centre;
            Popup.comp.achievements[ii].textTask.horizontalAnchor = Nui.HorizontalAnchor.Centre;

            Popup.comp.achievements[ii].trophyPic.parent = Popup.comp.achievementsMenuItemContainer;
            Popup.comp.achievements[ii].textTitle.parent = Popup.comp.achievements[ii].trophyPic;
            Popup.comp.achievements[ii].textTask.parent = Popup.comp.achievements[ii].trophyPic;
            posy0 -= 94f;
            if (ii == 4)
            {
                posy0 = 265f;
            }
        }

        Popup.comp.spacerA = NuiPicture.Create("spacerA", Example.comp.popupBlendRenderer, new Vector2(0f, 280.0f), "Spacer_B.png", pictureindex2);
        Popup.comp.spacerA.parent = Popup.comp.popupContainer;
        Popup.comp.spacerB = NuiPicture.Create("spacerB", Example.comp.popupBlendRenderer, new Vector2(0f, 200.0f), "Spacer_B.png", pictureindex2);
        Popup.comp.spacerB.parent = Popup.comp.popupContainer;

        // Page buttons 1 and 2 live in the achievements container with the normal texture first.
        // Buttons 3 and 4 use the same spots in popupContainer with the texture order swapped.
        Popup.comp.page1Button = NuiButton.Create("page1button", Example.comp.popupBlendRenderer, new Vector2(-170f,  -260f), "Button_B.png", "Button_B_Locked.png", "Button_B_Locked.png", pictureindex2);
        Popup.comp.page1Button.parent = Popup.comp.achievementsMenuItemContainer;
        Popup.comp.page1Button.onTouchEnded += onTouchPage1Button;
        Popup.comp.page1ButtonText = NuiText.Create("page1buttontext", Example.comp.popupFontRenderer, new Vector2(0.0f, 36.0f), "1", 0.7f, colorBlue, pictureindex2);
        Popup.comp.page1ButtonText.parent = Popup.comp.page1Button;

        Popup.comp.page2Button = NuiButton.Create("page2button", Example.comp.popupBlendRenderer, new Vector2(170f,  -260f), "Button_B.png", "Button_B_Locked.png", "Button_B_Locked.png", pictureindex2);
        Popup.comp.page2Button.parent = Popup.comp.achievementsMenuItemContainer;
        Popup.comp.page2Button.onTouchEnded += onTouchPage2Button;
        Popup.comp.page2ButtonText = NuiText.Create("page2buttontext", Example.comp.popupFontRenderer, new Vector2(0.0f, 36.0f), "2", 0.7f, colorBlue, pictureindex2);
        Popup.comp.page2ButtonText.parent = Popup.comp.page2Button;

        Popup.comp.page3Button = NuiButton.Create("page3button", Example.comp.popupBlendRenderer, new Vector2(-170f,  -260f), "Button_B_Locked.png", "Button_B.png", "Button_B_Locked.png", pictureindex2);
        Popup.comp.page3Button.parent = Popup.comp.popupContainer;
        Popup.comp.page3Button.onTouchEnded += onTouchPage3Button;
        Popup.comp.page3ButtonText = NuiText.Create("page3buttontext", Example.comp.popupFontRenderer, new Vector2(0.0f, 36.0f), "1", 0.7f, Color.white, pictureindex2);
        Popup.comp.page3ButtonText.parent = Popup.comp.page3Button;

        Popup.comp.page4Button = NuiButton.Create("page4button", Example.comp.popupBlendRenderer, new Vector2(170f, -260f), "Button_B_Locked.png", "Button_B.png", "Button_B_Locked.png", pictureindex2);
        Popup.comp.page4Button.parent = Popup.comp.popupContainer;
        Popup.comp.page4Button.onTouchEnded += onTouchPage4Button;
        Popup.comp.page4ButtonText = NuiText.Create("page4buttontext", Example.comp.popupFontRenderer, new Vector2(0.0f, 36.0f), "2", 0.7f, Color.white, pictureindex2);
        Popup.comp.page4ButtonText.parent = Popup.comp.page4Button;

        Popup.comp.pageTick = NuiPicture.Create("pageTick", Example.comp.popupBlendRenderer, new Vector2(-250f, -100f), "Tick_A.png", pictureindex2);
        Popup.comp.pageTick.parent = Popup.comp.achievementsMenuItemContainer;

        // Five style buttons spaced 115 apart, from x -230 to 230, at y -260. The style tick
        // starts on the first of them.
        Popup.comp.style1Button = NuiButton.Create("style1button", Example.comp.popupBlendRenderer, new Vector2(-230f,  -260f), "Button_Background_A.png", "Button_Background_A.png", "Button_Background_A.png", pictureindex2);
        Popup.comp.style1Button.downColour = colorWhite;
        Popup.comp.style1Button.parent = Popup.comp.achievementsMenuItemContainer;
        Popup.comp.style2Button = NuiButton.Create("style2button", Example.comp.popupBlendRenderer, new Vector2(-115f,  -260f), "Button_Background_B.png", "Button_Background_B.png", "Button_Background_B.png", pictureindex2);
        Popup.comp.style2Button.downColour = colorWhite;
        Popup.comp.style2Button.parent = Popup.comp.achievementsMenuItemContainer;
        Popup.comp.style3Button = NuiButton.Create("style3button", Example.comp.popupBlendRenderer, new Vector2(0f,  -260f), "Button_Background_C.png", "Button_Background_C.png", "Button_Background_C.png", pictureindex2);
        Popup.comp.style3Button.downColour = colorWhite;
        Popup.comp.style3Button.parent = Popup.comp.achievementsMenuItemContainer;
        Popup.comp.style4Button = NuiButton.Create("style4button", Example.comp.popupBlendRenderer, new Vector2(115f,  -260f), "Button_Background_D.png", "Button_Background_D.png", "Button_Background_D.png", pictureindex2);
        Popup.comp.style4Button.downColour = colorWhite;
        Popup.comp.style4Button.parent = Popup.comp.achievementsMenuItemContainer;
        Popup.comp.style5Button = NuiButton.Create("style5button", Example.comp.popupBlendRenderer, new Vector2(230f,  -260f), "Button_Background_E.png", "Button_Background_E.png", "Button_Background_E.png", pictureindex2);
        Popup.comp.style5Button.downColour = colorWhite;
        Popup.comp.style5Button.parent = Popup.comp.achievementsMenuItemContainer;

        Popup.comp.style1Button.onTouchEnded += onTouchStyle1Button;
	Popup.comp.style2Button.onTouchEnded += onTouchStyle2Button;
	Popup.comp.style3Button.onTouchEnded += onTouchStyle3Button;
	Popup.comp.style4Button.onTouchEnded += onTouchStyle4Button;
	Popup.comp.style5Button.onTouchEnded += onTouchStyle5Button;

        Popup.comp.styleTick = NuiPicture.Create("styletick", Example.comp.popupBlendRenderer, new Vector2(-230f,  -260f), "Tick_A.png", pictureindex2);
        Popup.comp.styleTick.parent = Popup.comp.achievementsMenuItemContainer;

        // Trophy Sets Overview

                string[] strophyTexture = {
            "Trophy_01n.png", "Trophy_02n.png", "Trophy_03n.png", "Trophy_04n.png", "Trophy_05n.png",
            "Trophy_06n.png", "Trophy_07n.png", "Trophy_08n.png", "Trophy_09n.png", "Trophy_10n.png",
            "Trophy_11n.png", "Trophy_12n.png", "Trophy_13n.png", "Trophy_14n.png", "Trophy_15n.png",
            "Trophy_16n.png", "Trophy_17n.png", "Trophy_18n.png", "Trophy_19n.png", "Trophy_20n.png",
            "Trophy_21n.png", "Trophy_22n.png", "Trophy_23n.png", "Trophy_24n.png", "Trophy_25n.png",
            "Trophy_26n.png", "Trophy_27n.png", "Trophy_28n.png", "Trophy_29n.png", "Trophy_30n.png",
            "Trophy_31n.png", "Trophy_32n.png", "Trophy_33n.png", "Trophy_34n.png", "Trophy_35n.png",
            "Trophy_36n.png", "Trophy_37n.png", "Trophy_38n.png", "Trophy_39n.png", "Trophy_40n.png",
            "Trophy_41n.png", "Trophy_42n.png", "Trophy_43n.png", "Trophy_44n.png", "Trophy_45n.png",
            "Trophy_01ns.png", "Trophy_02ns.png", "Trophy_03ns.png", "Trophy_04ns.png", "Trophy_05ns.png",
            "Trophy_06ns.png", "Trophy_07ns.png", "Trophy_08ns.png", "Trophy_09ns.png", "Trophy_10ns.png",
            "Trophy_11ns.png", "Trophy_12ns.png", "Trophy_13ns.png", "Trophy_14ns.png", "Trophy_15ns.png",
            "Trophy_16ns.png", "Trophy_17ns.png", "Trophy_18ns.png", "Trophy_19ns.png", "Trophy_20ns.png",
            "Trophy_21ns.png", "Trophy_22ns.png", "Trophy_23ns.png", "Trophy_24ns.png", "Trophy_25ns.png",
            "Trophy_26ns.png", "Trophy_27ns.png", "Trophy_28ns.png", "Trophy_29ns.png", "Trophy_30ns.png",
            "Trophy_31ns.png", "Trophy_32ns.png", "Trophy_33ns.png", "Trophy_34ns.png", "Trophy_35ns.png",
            "Trophy_36ns.png", "Trophy_37ns.png", "Trophy_38ns.png", "Trophy_39ns.png", "Trophy_40ns.png",
            "Trophy_41ns.png", "Trophy_42ns.png", "Trophy_43ns.png", "Trophy_44ns.png", "Trophy_45ns.png"
        };

        Popup.comp.trophyContainer = NuiContainer.Create("trophyContainer", new Vector2(0.0f, 0.0f));
        Popup.comp.trophyContainer.parent = Popup.comp.popupContainer;

        // Fifteen trophy set buttons laid out three per row. Columns are at x -200, 0 and 200, and
        // rows at y 250, 130, 10, -110 and -230.
        float trophyposx = -200f;
        float trophyposy = 250.0f;

        string[] trophyTexture = new string[3];

        trophyTexture[0] = "TrophyCollectionLocked.png";
        trophyTexture[1] = "Trophy_01n.png";
        trophyTexture[2] = "Trophy_01ns.png";

        for (int ii = 0; ii < 15; ii++)
        {
            // Before every third set after the first, x goes back to -200 and y drops by 120.
            if ((ii % 3 == 0) && (ii > 0))
            {
                trophyposx = -200f;
                trophyposy -= 120f;
            }

            Popup.comp.trophySet[ii].button = NuiButton.Create("trophybutton", Example.comp.popupTrophyRenderer, new Vector2(trophyposx, trophyposy), "Button_TrophyCollection.png", "Button_TrophyCollection.png", 5);
            Popup.comp.trophySet[ii].button.downColour = colorWhite;
            Popup.comp.trophySet[ii].button.parent = Popup.comp.trophyContainer;

            // Each set is named from its first trophy index, ii * 3. The title is parented to
            // popupContainer at the button's coordinates plus 36 in y, not to the button.
            string whichtrophyset = TextDataCreator.comp.GetTrophyCollectionName(ii * 3);
            Popup.comp.trophySet[ii].trophysetTitle = NuiText.Create("trophysettitle", Example.comp.popupFontRenderer, new Vector2(trophyposx, trophyposy + 36.0f), whichtrophyset, 0.33f, colorBlue, pictureindex2);
            Popup.comp.trophySet[ii].trophysetTitle.parent = Popup.comp.popupContainer;

            Popup.comp.trophySet[ii].Trophy1Background = NuiPicture.Create("trophy1background", Example.comp.popupTrophyRenderer, new Vector2(0f, 0.0f), "TrophyUnlocked.png", 5);
            Popup.comp.trophySet[ii].Trophy1Background.parent = Popup.comp.trophySet[ii].button;

            Popup.comp.trophySet[ii].Trophy2Background = NuiPicture.Create("trophy2background", Example.comp.popupTrophyRenderer, new Vector2(0f, 0.0f), "TrophyUnlocked.png", 5);
            Popup.comp.trophySet[ii].Trophy2Background.parent = Popup.comp.trophySet[ii].button;
            Popup.comp.trophySet[ii].Trophy3Background = NuiPicture.Create("trophy3background", Example.comp.popupTrophyRenderer, new Vector2(0f, 0.0f), "TrophyUnlocked.png", 5);
            Popup.comp.trophySet[ii].Trophy3Background.parent = Popup.comp.trophySet[ii].button;
  
            // Frame 1 of each trophy is its plain texture and frame 2 the variant 45 entries
            // later. For set 4 these are indices 12, 13 and 14 and their variants 57, 58 and 59,
            // which are Trophy_13n to 15n and Trophy_13ns to 15ns. Frame 0 is always the locked
            // texture.
            trophyTexture[1] = strophyTexture[ii*3];
            trophyTexture[2] = strophyTexture[ii*3+45];
            Popup.comp.trophySet[ii].trophy1 = NuiMultiPicture.Create("trophypicture", Example.comp.popupTrophyRenderer, new Vector2((-60f), -14.0f), trophyTexture, 5);
            Popup.comp.trophySet[ii].trophy1.parent = Popup.comp.trophySet[ii].button;

            trophyTexture[1] = strophyTexture[ii*3+1];
            trophyTexture[2] = strophyTexture[ii*3+1+45];
            Popup.comp.trophySet[ii].trophy2 = NuiMultiPicture.Create("trophypicture", Example.comp.popupTrophyRenderer, new Vector2(0f, 0.0f), trophyTexture,5);
            Popup.comp.trophySet[ii].trophy2.parent = Popup.comp.trophySet[ii].button;

            trophyTexture[1] = strophyTexture[ii*3+2];
            trophyTexture[2] = strophyTexture[ii*3+2+45];
            Popup.comp.trophySet[ii].trophy3 = NuiMultiPicture.Create("trophypicture", Example.comp.popupTrophyRenderer, new Vector2(60f, 0.0f), trophyTexture, 5);
            Popup.comp.trophySet[ii].trophy3.parent = Popup.comp.trophySet[ii].button;

            trophyposx += 200.0f;
        }

        // Each set button passes its own index to gotoThisTrophySet, which pushes SHOW_TROPHY.
        Popup.comp.trophySet[0].button.onTouchEnded +=  delegate(NuiButton sender, CustomTouch touch)
        {
            gotoThisTrophySet(0);

        };
        Popup.comp.trophySet[1].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
            gotoThisTrophySet(1);
        };
        Popup.comp.trophySet[2].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
            gotoThisTrophySet(2);
        };
        Popup.comp.trophySet[3].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
            gotoThisTrophySet(3);
        };
        Popup.comp.trophySet[4].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
            gotoThisTrophySet(4);
        };
        Popup.comp.trophySet[5].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
            gotoThisTrophySet(5);
        };
        Popup.comp.trophySet[6].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
            gotoThisTrophySet(6);
        };
        Popup.comp.trophySet[7].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
            gotoThisTrophySet(7);
        };
        Popup.comp.trophySet[8].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
            gotoThisTrophySet(8);
        };
        Popup.comp.trophySet[9].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
            gotoThisTrophySet(9);
        };
        Popup.comp.trophySet[10].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
            gotoThisTrophySet(10);
        };
        Popup.comp.trophySet[11].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
            gotoThisTrophySet(11);
        };
        Popup.comp.trophySet[12].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
            gotoThisTrophySet(12);
        };
        Popup.comp.trophySet[13].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
            gotoThisTrophySet(13);
        };
        Popup.comp.trophySet[14].button.onTouchEnded += delegate(NuiButton sender, CustomTouch touch)
        {
            gotoThisTrophySet(14);
        };

        // Audio Volume

        float audiox = -270f;
        float audioy = 200f;
        const float audioBarLabelScale = 0.4f;

        // Two volume rows: music with its title at y 284, and effects with its title at y 144.
        Popup.comp.volumeContainer = NuiContainer.Create("volumeContainer", new Vector2(0.0f, 0.0f));
        Popup.comp.volumeContainer.parent = Popup.comp.popupContainer;

        Popup.comp.volume[0].title = NuiText.Create("title", Example.comp.popupFontRenderer, new Vector2(0f, 284f), Dravevia.TextHandler.GetString("musicvolumeMess"), audioBarLabelScale, colortext, 5);
        Popup.comp.volume[1].title = NuiText.Create("title", Example.comp.popupFontRenderer, new Vector2(0f, 144f), Dravevia.TextHandler.GetString("sfxvolumeMess"), audioBarLabelScale, colortext, 5);

        for (int ii = 0; ii < 2; ii++)
        {
            Popup.comp.volume[ii].title.parent = Popup.comp.volumeContainer;
            // Back bars start at x -270 with left anchoring; the effects row is 140 lower, at y
            // 60.
            Popup.comp.volume[ii].backBar = NuiPicture.Create("sliderback", Example.comp.popupBlendRenderer, new Vector2(audiox, audioy - ii * 140f), "Slider_Volume.png", 5);
            Popup.comp.volume[ii].backBar.horizontalAnchor = Nui.HorizontalAnchor.Left;
            Popup.comp.volume[ii].backBar.parent = Popup.comp.volumeContainer;

            Popup.comp.volume[ii].slideBar = NuiPicture.Create("sliderbar", Example.comp.popupBlendRenderer, new Vector2(40f, 0f), "Slider_Bar.png", 4);
            Popup.comp.volume[ii].slideBar.horizontalAnchor = Nui.HorizontalAnchor.Left;
            Popup.comp.volume[ii].slideBar.parent = Popup.comp.volume[ii].backBar;

            // A 468-long horizontal slider centred 270 along its bar. Its touch area is widened by
            // an offset of 30.
            Popup.comp.volume[ii].slider = NuiSlider.Create("slider", Example.comp.popupBlendRenderer, new Vector2(270f, 0f), Nui.Orientation.Horizontal, 468f, "Slider_Button.png", "Slider_Button.png", 4);
            Popup.comp.volume[ii].slider.downColour = colorGrey;
            Popup.comp.volume[ii].slider.parent = Popup.comp.volume[ii].backBar;
            Popup.comp.volume[ii].slider.touchOffset = new Nui.TouchOffset(30.0f);
        }
        // Index 0 is bound to music and index 1 to effects; swapping them would cross the two
        // settings.
        Popup.comp.volume[0].slider.onValueChanged += sliderBackgroundMove;
        Popup.comp.volume[1].slider.onValueChanged += sliderSFXMove;

        // The popup ends hidden with status START, so nothing shows until popup code changes the
        // status.
        Popup.comp.popupContainer.hiddenRecursive = true;
 
        Popup.comp.popupStatus = Popup.popupstatus.START;
    }

    /// <summary>
    /// Stores the chosen set for CircleAction and pushes SHOW_TROPHY. The index is incremented
    /// before the write, so popupMenuArrayIndex always points at the newest entry.
    /// </summary>
    public void gotoThisTrophySet(int trophySet)
    {
        Sfx.instance.Play("select");

        Popup.comp.whichTrophySet = trophySet;
        Popup.comp.popupMenuArrayIndex++;
        Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.SHOW_TROPHY;
        Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
    }

    public string getNextToCompletemess(Popup.popupid ID)
    {
        // Returns string.Empty for every ID; the argument is not read.
        return string.Empty;
    }

    /// <summary>
    /// Queue of ten quest progress strings in Popup.questprogressQueue, where an empty string marks
    /// a free slot. The first free slot from index 0 upward receives the current progress text.
    /// </summary>
    public void QueueAQuestProgress()
    {
        bool queued = false;
        int ii = 0;
        while (queued == false)
        {
            if (Popup.questprogressQueue[ii] == string.Empty)
            {
                Popup.questprogressQueue[ii] = Quests.comp.GetQuestProgressInfoString();
                queued = true;
            }
            ii++;
            if ((ii == 10) && (queued == false))
            {
                // When all ten slots are full, entries 2 to 9 move down into 1 to 8, slot 0 is
                // left as it is, and the new text goes into slot 9.
                for (int jj = 1; jj < 9; jj++)
                {
                    Popup.questprogressQueue[jj] = Popup.questprogressQueue[(jj+1)];
                }
                Popup.questprogressQueue[9] = Quests.comp.GetQuestProgressInfoString();
                queued = true;
            }
        }
    }

    /// <summary>
    /// Plays the select sound for any popup, but pushes BUY_TROPHY only from the three
    /// trophy-related popups.
    /// </summary>
    public void CircleAction(int slot)
    {
        Sfx.instance.Play("select");

        switch (Popup.comp.popupID)
        {
            case Popup.popupid.TROPHY_WORD_FOUND:
            case Popup.popupid.PROFILE_TROPHIES:
            case Popup.popupid.SHOW_TROPHY:

                {
                    // The trophy index is set * 3 + slot. For example, set 4, slot 2 gives 14.
                    Popup.trophytobuy = Popup.comp.whichTrophySet * 3 + slot;
                    Popup.comp.popupMenuArrayIndex++;
                    Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.BUY_TROPHY;
                    Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
                    break;
                }
        }

    }

    /// <summary>
    /// Each quest row hides the other two and disables itself before recording its 0-based index.
    /// The same pattern repeats for rows 2 and 3.
    /// </summary>
    public void processQuest1ButtonPress()
    {
        Popup.comp.quest2background.hiddenRecursive = true;
        Popup.comp.quest3background.hiddenRecursive = true;
        Popup.comp.quest1background.disabled = true;
        selectQuestToSkip(0);
    }
    public void processQuest2ButtonPress()
    {
        Popup.comp.quest1background.hiddenRecursive = true;
        Popup.comp.quest3background.hiddenRecursive = true;
        Popup.comp.quest2background.disabled = true;
        selectQuestToSkip(1);
    }
    public void processQuest3ButtonPress()
    {
        Popup.comp.quest1background.hiddenRecursive = true;
        Popup.comp.quest2background.hiddenRecursive = true;
        Popup.comp.quest3background.disabled = true;
        selectQuestToSkip(2);
    }

    /// <summary>
    /// After a quest is chosen, the two page buttons and the second text slot are shown. Popup
    /// button 0 and both social buttons are hidden.
    /// </summary>
    private void selectQuestToSkip(int quest)
    {
        Popup.questtoskip = quest;

        Popup.comp.page1Button.hiddenRecursive = false;
        Popup.comp.page2Button.hiddenRecursive = false;
        Popup.comp.popuptext2.hiddenRecursive = false;
        Popup.comp.popupButton[0].hiddenRecursive = true;
        
	Popup.comp.faceBookButton.hiddenRecursive = true;
	Popup.comp.twitterButton.hiddenRecursive = true;
    }

    /// <summary>
    /// Button 9 acts only in the pause menu, where it pushes the main menu return prompt.
    /// </summary>
    public void processPopupButtonPress9()
    {
        Sfx.instance.Play("select");

        Popup.comp.buttonPress = 9;
        switch (Popup.comp.popupID)
        {
            case Popup.popupid.MAIN_GAME_PAUSE:
                {
                Popup.comp.popupMenuArrayIndex++;
                Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.MAIN_MENU_RETURN;
                Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
                break;
                }
        }

    }
    /// <summary>
    /// In the pause menu, button 8 shows back and opens the audio settings, the same screen button
    /// 3 opens there.
    /// </summary>
    public void processPopupButtonPress8()
    {
        Sfx.instance.Play("select");

        Popup.comp.buttonPress = 8;
        switch (Popup.comp.popupID)
        {
            case Popup.popupid.MAIN_GAME_PAUSE:
                {
                    Popup.comp.backButton.hidden = false;
                    Popup.comp.popupMenuArrayIndex++;
                    Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.SETTINGS_AUDIO;
                    Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
                    break;
                }
        }
    }
    /// <summary>
    /// Button 7 does not branch on popupID. It opens the advert screen only when VideoAdCascade
    /// reports an ad, with adprovider 0, and it sends the analytics event either way.
    /// </summary>
    public void processPopupButtonPress7()
    {
        Sfx.instance.Play("select");

        Popup.comp.buttonPress = 7;
	int videorewardavailable = 0;
        if (VideoAdCascade.instance.IsAVideoAdAvailable())
        {
		videorewardavailable = 1;
        }

	if (videorewardavailable == 1)
	{
	Popup.comp.adprovider = 0;
	Popup.comp.popupMenuArrayIndex++;
	Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.SHOWING_ADVERT;
	Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
	}

	// AdClickedStatus is 1 when an ad was available and 0 when not. The store paths below also use
	// 3 for the case where free ad rewards are used up.
	Popup.AdClickedStatus = videorewardavailable;
	Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_CLICKED);
    }
    /// <summary>
    /// In the pause menu button 6 opens more games and, on Amazon builds, sets
    /// AndroidQuit.morePressed. In the token store it opens the offer wall.
    /// </summary>
    public void processPopupButtonPress6()
    {
        Sfx.instance.Play("select");

        Popup.comp.buttonPress = 6;

        switch (Popup.comp.popupID)
        {
            case Popup.popupid.MAIN_GAME_PAUSE:

                {
                    Popup.comp.popupMenuArrayIndex++;
                    Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.MORE_GAMES;
                    Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
                    if (AndroidUtils.isAmazonBuild)
            		AndroidQuit.morePressed = true;
                    break;
                }
            case Popup.popupid.STORE_TOKENS:
                    // Only when the offer wall placement is available are banners suppressed, the
                    // wall shown, the free tokens button hidden and the switch-back flag with its
                    // 5-second timer set. Otherwise the press does nothing.
                    if (TJManager.system.IsPlacementAvailable("offerwall"))
                    {
                        PlayerProgress.setsuppressbanners(1);
                        TJManager.system.ShowPlacement("offerwall", null);
                Popup.comp.freetokensButton.hiddenRecursive = true;
				Popup.switchedontapjoybutton = false;
				Popup.switchedontapjoybuttontimer = 5f;
                    }


                break;                

	}

    }
    /// <summary>
    /// In the pause menu button 5 opens settings. In the coin and token stores it starts a rewarded
    /// video for free coins or tokens.
    /// </summary>
    public void processPopupButtonPress5()
    {
        Sfx.instance.Play("select");

        Popup.comp.buttonPress = 5;

        switch (Popup.comp.popupID)
        {
            case Popup.popupid.MAIN_GAME_PAUSE:
                {
                    Popup.comp.popupMenuArrayIndex++;
                    Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.SETTINGS_MENU;
                    Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
                    break;
                }
            case Popup.popupid.STORE_COINS:

                {

			// A free coin allowance of 0 shows the used-up notice and logs AdClickedStatus 3
			// without checking for an ad.
			if (PlayerProgress.GetNumFreeCoinsFromWatchingAd() == 0)
			{
		                Popup.comp.popupMenuArrayIndex++;
		                Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.USED_UP_FREECOIN_ADS;
		                Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;

Popup.AdClickedStatus = 3;
Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_CLICKED);
			}
			else
			{

	                int videorewardavailable = 0;

		       if (VideoAdCascade.instance.IsAVideoAdAvailable())
		       {
					videorewardavailable = 1;
		       }
		        
				// With allowance left, a missing ad pushes FLURRY_ADS_NOT_AVAILABLE. An available
				// ad pushes SHOWING_ADVERT and sets Main.videoAdisCoins to true.
				if(videorewardavailable == 0)
				{
                                    Popup.comp.popupMenuArrayIndex+=1;
                                    Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.FLURRY_ADS_NOT_AVAILABLE;
                                    Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
				}

				if (videorewardavailable == 1)
				{
					Popup.comp.popupMenuArrayIndex++;
					Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.SHOWING_ADVERT;
					Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
					Main.videoAdisCoins = true;
				}

				Popup.AdClickedStatus = videorewardavailable;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_CLICKED);
			}


                    break;
                }
            // Same flow as the coin store but checks the free token allowance, and pushes
            // USED_UP_FLURRY_ADS when it is spent.
            case Popup.popupid.STORE_TOKENS:

                {
			if (PlayerProgress.GetNumFreeTokensFromWatchingAd() == 0)
			{
		                Popup.comp.popupMenuArrayIndex++;
		                Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.USED_UP_FLURRY_ADS;
		                Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;

				Popup.AdClickedStatus = 3;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_CLICKED);

			}
			else
			{

	                int videorewardavailable = 0;

		       if (VideoAdCascade.instance.IsAVideoAdAvailable())
		       {
					videorewardavailable = 1;
		       }
		        

				if(videorewardavailable == 0)
				{
                                    Popup.comp.popupMenuArrayIndex+=1;
                                    Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.FLURRY_ADS_NOT_AVAILABLE;
                                    Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
				}

				if (videorewardavailable == 1)
				{
					Popup.comp.popupMenuArrayIndex++;
					Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.SHOWING_ADVERT;

					Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
		                // false marks this video as a token reward, where the coin branch sets
		                // true.
		                Main.videoAdisCoins = false;

				}

				Popup.AdClickedStatus = videorewardavailable;
				Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_CLICKED);

			}


                    break;
                }
        }
    }
    /// <summary>
    /// Button 4 acts only in the coin store and buys coin pack 4. Store boxes never route to this
    /// handler.
    /// </summary>
    public void processPopupButtonPress4()
    {
        Sfx.instance.Play("select");

        Popup.comp.buttonPress = 4;
        switch (Popup.comp.popupID)
        {
            case Popup.popupid.STORE_COINS:
                {
                    Popup.comp.purchasingCoins(4);
                    break;
                }

        }
    }
    /// <summary>
    /// Button 3 opens audio settings from pause and stats from the profile, and buys pack 3 in
    /// either store.
    /// </summary>
    public void processPopupButtonPress3()
    {
        Sfx.instance.Play("select");

        Popup.comp.buttonPress = 3;

        switch (Popup.comp.popupID)
        {
            case Popup.popupid.MAIN_GAME_PAUSE:
                {
                    Popup.comp.backButton.hidden = false;
                    Popup.comp.popupMenuArrayIndex++;
                    Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.SETTINGS_AUDIO;
                    Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
                    break;
                }
            case Popup.popupid.STORE_COINS:
                {
                    Popup.comp.purchasingCoins(3);
                    break;
                }
            case Popup.popupid.PROFILE_MENU:
                {
                    Popup.comp.popupMenuArrayIndex++;
                    Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.PROFILE_STATS;
                    Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
                    break;
                }
            case Popup.popupid.STORE_TOKENS:
                {
                    Popup.comp.purchasingTokens(3);
                    break;
                }
        }

    }
    /// <summary>
    /// Button 2 covers seven popups: dismissing the main menu return prompt, opening daily rewards,
    /// specials or achievements, buying pack 2, restoring purchases, and handling a locked section.
    /// </summary>
    public void processPopupButtonPress2()
    {
        Sfx.instance.Play("select");

        Popup.comp.buttonPress = 2;

        switch (Popup.comp.popupID)
        {
            case Popup.popupid.MAIN_MENU_RETURN:
                {
                    // Dismisses with restartTimerFlag set, in the same way as the SECTION_LOCKED
                    // path does when viewModeAim is not 1.
                    Popup.comp.restartTimerFlag = true;
                    Popup.comp.popupStatus = Popup.popupstatus.DISMISS_POPUP;
                    break;
                }
            case Popup.popupid.MAIN_GAME_PAUSE:
                {
                    Popup.comp.backButton.hidden = false;
                    Popup.comp.popupMenuArrayIndex++;
                    Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.DAILY_REWARDS;
                    Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
                    break;
                }
            case Popup.popupid.STORE_MENU:
                {
                    Popup.comp.popupMenuArrayIndex++;
                    Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.STORE_SPECIALS;
                    Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
                    break;
                }
            case Popup.popupid.PROFILE_MENU:
                {
                    Popup.comp.popupMenuArrayIndex++;
                    Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.PROFILE_ACHIEVEMENTS;
                    Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
                    break;
                }
            case Popup.popupid.STORE_COINS:
                {
                    Popup.comp.purchasingCoins(2);
                    break;
                }
            case Popup.popupid.STORE_TOKENS:
                {
                    Popup.comp.purchasingTokens(2);
                    break;
                }
            // The bool returned by Restore decides the screen: false pushes the failure notice,
            // and true pushes the processing screen and then clears requestRestoreOK again.
            case Popup.popupid.STORE_SPECIALS:
                {
                    Example.comp.requestRestoreOK = IAPManager.system.Restore(new System.Action<bool, string, IAP.TransactionList>(Example.comp.OnRestoreCompleted));
                    if (Example.comp.requestRestoreOK == false)
                    {
                        Popup.comp.popupMenuArrayIndex++;
	                Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.PURCHASE_RESTORE_FAIL;
        	        Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;

                    }
                    else
	                {
		                    Popup.comp.popupMenuArrayIndex++;
		                    Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.PURCHASE_RESTORE_PROCESSING;
		                    Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
		                    Example.comp.requestRestoreOK = false;

			}
                    break;
                }
            case Popup.popupid.SECTION_LOCKED:
                {
                    // Cost is taken for the first entry of validGrids, so that array must hold at
                    // least one element here.
                    int validGridIndex = Grid.comp.validGrids[0];
                    int tokencost = TextDataCreator.comp.getTokenCost(validGridIndex);
                    // Shows an advert if tokens are below both the cost and the regen cap, or if
                    // tokens and cap are both 0. For example, with tokens 2, cost 5 and cap 10 the
                    // advert shows; with tokens 2, cost 5 and cap 2 the popup dismisses instead.
                    if (((PlayerProgress.GetTokens() < tokencost) && (PlayerProgress.GetTokens() < PlayerProgress.getMaxRegenTokens())) || ((PlayerProgress.GetTokens() == 0) && (PlayerProgress.getMaxRegenTokens() == 0)))
                    {
                        Popup.comp.popupMenuArrayIndex++;
                        Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = Popup.popupid.SHOWING_ADVERT;
                        Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
                    }
                    else
                    {

                        // An exact float comparison: restartTimerFlag is false only when
                        // viewModeAim equals 1.0f, and any other value restarts the timer on
                        // dismiss.
                        if (Grid.comp.viewModeAim ==1.0f)
                        {
                            Popup.comp.restartTimerFlag = false;
                        }
                        else
                        {
                            Popup.comp.restartTimerFlag = true;
                        }
                        Popup.comp.popupStatus = Popup.popupstatus.DISMISS_POPUP;
                    }
                    break;
                }
        }
    }

    public void OpenURL(string url)
    {
    }

    /// <summary>
    /// Suppresses banners, starts a video ad, marks it as a reward screen ad and then runs Popup
    /// button 0 processing. suppressChartboostThisTime is set last.
    /// </summary>
    private void WatchARewardScreenRewardedAd()
    {
	PlayerProgress.setsuppressbanners(1);

{
	 VideoAdCascade.instance.ShowAVideoAd();
              Main.rewardscreenrewardedad=true;
                // Reuses button 0 handling on Popup.comp while the ad flag is set, so what it does
                // depends on the current popupID there.
                Popup.comp.processPopupButtonPress0();

                Grid.comp.suppressChartboostThisTime = true;

}
    }

}
