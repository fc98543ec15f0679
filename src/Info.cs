/*
 * Builds and drives the in-game HUD. CreateInfo creates the pause and sale-pause buttons, the two
 * hint buttons with their coin-cost labels, and the coin, reward, token and progress texts. Update
 * then recolours, rotates and shows or hides them every frame. The touch handlers are static
 * delegates: they open or queue popups through Popup.comp, or start a hint through Titles.comp
 * once coins cover the cost. The UpDate methods and AnimateVCText copy values from PlayerProgress
 * into the texts, and DealWithHint uses the shared hintState timer to decide when to check for the
 * coin doubler advert.
 */
using UnityEngine;
using P31RestKit;

public class Info : MonoBehaviour
{
    /// <summary>
    /// Coin counter. UpDateVCText and AnimateVCText write the shown coin count here, and Update
    /// pulses it while coins are below 100.
    /// </summary>
    public NuiText vcText;
    /// <summary>
    /// Last coin reward label, such as "+40". AnimateVCText clears it once the reward show time
    /// drops below zero.
    /// </summary>
    public NuiText vcText2;
    /// <summary>
    /// Token count. UpDateTokenText adds a countdown in brackets while tokens are below the
    /// regeneration maximum.
    /// </summary>
    public NuiText tokensText;
    /// <summary>
    /// Words found over total words, written by UpDateProgressText.
    /// </summary>
    public NuiText progressText;

    /// <summary>
    /// Created at the origin and locked at creation. MoveHeadingsBar moves it with the other top
    /// bar items.
    /// </summary>
    public NuiContainer topTouchButtonsContainer;

    public NuiButton pauseButton;
    public NuiPicture pauseIcon;

    /// <summary>
    /// Placed over pauseButton with the same images, and its handler does the same steps. It
    /// differs by carrying the rotating sale label.
    /// </summary>
    public NuiButton salepauseButton;
    public NuiFlowingText salepauseButtonText;


    public NuiButton BinLettersButton;
    public NuiPicture BinIcon;
    public NuiPicture BinCoin;
    public NuiText BinCoinText;

    public NuiButton RevealALetterButton;
    public NuiPicture RevealIcon;
    public NuiPicture RevealCoin;
    public NuiText RevealCoinText;

    /// <summary>
    /// Set by Awake, so comp is null until this component has woken, and a later Info would replace
    /// it.
    /// </summary>
    private static Info m_component;

    /// <summary>
    /// Read by Update every frame. While true, the pause button's up colour follows the pulse;
    /// otherwise it is reset to white.
    /// </summary>
    static public bool flashPause = false;
    /// <summary>
    /// Same as flashPause, but for the map view toggle button on Grid.comp.
    /// </summary>
    static public bool flashMapViewButton = false;

    /// <summary>
    /// Decides, together with the checks in Update, whether the free-tokens button may show.
    /// CreateInfo clears it, and it is recomputed only while
    /// PlayerProgress.performdailycheckforfreetokenbuttons is true, so between checks the last
    /// result stands.
    /// </summary>
    static public bool allowshowfreetokensbutton = false;

    /// <summary>
    /// Timer advanced by DealWithHint at 4 units per second. The hint handlers set it to 0.001 to
    /// restart the count, and reaching 2.0 triggers the coin doubler advert check.
    /// </summary>
    static public float hintState = 0f;

    static public Info comp
    {
        get { return m_component; }
    }

    void Awake()
    {
        m_component = this;
    }

	// Use this for initialization
	void Start ()
	{
		
	}

    /// <summary>
    /// Static, so CreateInfo attaches this same delegate whichever instance runs. It opens the main
    /// pause popup by setting Popup.comp's fields directly: doingPopup, START status, the
    /// MAIN_GAME_PAUSE id and the help button. It also clears Example.comp.updateTimeFlag and
    /// passes 0 to setsuppressbanners.
    /// </summary>
    static NuiButton.TouchEventHandler onPauseTouched = delegate (NuiButton pauseButton, CustomTouch ct) {
        Sfx.instance.Play ("select");
        Titles.comp.dismissPuzzleSelectBox ();
        PlayerProgress.Settouchedpausebutton ();        // closes the pro-active help popup
        Tutorials.comp.SetALessonsTimer (Tutorials.tutorialid.PAUSE_BUTTON, -120f);
        Popup.comp.doingPopup = true;
        Popup.comp.popupStatus = Popup.popupstatus.START;
        Popup.comp.popupID = Popup.popupid.MAIN_GAME_PAUSE;
        Popup.comp.includehelpbutton = true;
        Example.comp.updateTimeFlag = false;
        PlayerProgress.setsuppressbanners (0);
    };

    /// <summary>
    /// Carries out the same steps as onPauseTouched, so both buttons open the same pause popup.
    /// </summary>
    static NuiButton.TouchEventHandler onSalePauseTouched = delegate (NuiButton salepauseButton, CustomTouch ct) {
        Sfx.instance.Play ("select");
        Titles.comp.dismissPuzzleSelectBox();
        PlayerProgress.Settouchedpausebutton ();        // closes the pro-active help popup
        Tutorials.comp.SetALessonsTimer (Tutorials.tutorialid.PAUSE_BUTTON, -120f);
        Popup.comp.doingPopup = true;
        Popup.comp.popupStatus = Popup.popupstatus.START;
        Popup.comp.popupID = Popup.popupid.MAIN_GAME_PAUSE;
        Popup.comp.includehelpbutton = true;
        Example.comp.updateTimeFlag = false;
        PlayerProgress.setsuppressbanners (0);
    };

    /// <summary>
    /// When getShowGoldenGridPopup returns 0, the touch only queues the USE_REMOVE_LETTERS popup.
    /// Otherwise the letters are binned if coins reach getcostperbin: with a cost of 30, 30 coins
    /// is enough, while 29 queues NOT_ENOUGH_COINS. This handler changes no coins itself.
    /// </summary>
    static NuiButton.TouchEventHandler onBinLettersTouched = delegate (NuiButton BinLetterButton, CustomTouch ct) {
        Sfx.instance.Play("Notification");
        PlayerProgress.Settouchedhintorgoldengrid();
        if (PlayerProgress.getShowGoldenGridPopup() == 0)
        {
            Popup.comp.QueueAPopup(Popup.popupid.USE_REMOVE_LETTERS, false);
        }
        else
        {
            if (PlayerProgress.GetCoins() >= PlayerProgress.getcostperbin())
            {
                {
                    // Restarts the hintState count. DealWithHint therefore reaches its doubler
                    // check about 2.0 / 4 = 0.5 seconds later, as long as no popup is open.
                    hintState = 0.001f;
                    Titles.comp.BinUnwantedLetters();
                }
            }
            else
            {
                Popup.comp.QueueAPopup(Popup.popupid.NOT_ENOUGH_COINS, false);
            }
        }
    };

    /// <summary>
    /// Mirrors onBinLettersTouched, but uses getShowHintPopup, the USE_SHOW_A_LETTER popup and
    /// getcostperreveal.
    /// </summary>
    static NuiButton.TouchEventHandler onRevealLetterTouched = delegate (NuiButton RevealALetterButton, CustomTouch ct) {
        Sfx.instance.Play("Notification");
        PlayerProgress.Settouchedhintorgoldengrid();
        if (PlayerProgress.getShowHintPopup() == 0)
        {
            Popup.comp.QueueAPopup(Popup.popupid.USE_SHOW_A_LETTER, false);
        }
        else
        {
            if (PlayerProgress.GetCoins() >= PlayerProgress.getcostperreveal())
            {
                {
                    hintState = 0.001f;
                    Titles.comp.RevealALetter();
                }
            }
            else
            {
                Popup.comp.QueueAPopup(Popup.popupid.NOT_ENOUGH_COINS, false);
            }
        }
    };

    // Update is called once per frame
    void Update ()
    {
		
		// c is the shared pulse colour: it starts as white with alpha 1, and its red, green and
		// blue are then set to the brightness worked out below.
		Color c = Color.white;
		// Multiplying by 32 gives 32 steps per second.
		int step = (int)(Time.time * 32.0f);
		// This is zero when bits 32 and 64 of step+16 are both clear, which is 32 of every 128
		// steps. The counters therefore flash for one second out of every four.
		int flashphase = (step +16) & 96;
		// Masking to 0..31 and folding values above 15 gives a triangle wave 0..15..0 that repeats
		// every second. For example, step 20 becomes 31 - 20 = 11.
		step = step  & 31;
		if (step > 15)
		{
			step = 31-step;
		}
		// The brightness runs from 0.33 to 0.955. For example, step = 15 gives 15/24 + 0.33 = 0.955.
		float brightness = step / 24.0f;
		brightness = brightness + 0.33f;
		c.r = brightness;
		c.g = brightness;
		c.b = brightness;
		
		if (Info.flashPause)
		{
			pauseButton.upColour = c;
		}
		else
		{
			pauseButton.upColour = Color.white;
		}
		
		if (Info.flashMapViewButton)
		{
			Grid.comp.toggleButton.upColour = c;
		}
		else
		{
			Grid.comp.toggleButton.upColour = Color.white;
		}

        // now for the sale button stuff
        float sinrot = Mathf.Sin(Time.time*5.0f);
        sinrot = sinrot * 15.0f;
        salepauseButtonText.localRotation = sinrot;

        // The token counter pulses only when it is empty, and only inside the flash window.
        if (PlayerProgress.GetTokens() < 1 && flashphase == 0)
			tokensText.colour = c;
		else
			tokensText.colour = Grid.hudtextcol;
		
		// The coin counter pulses only below 100 coins, and only inside the flash window.
		if (PlayerProgress.GetCoins() < 100 && flashphase == 0)
			vcText.colour = c;
		else
			vcText.colour = Grid.hudtextcol;
		
		// The reward label and the sale label always use the HUD text colour.
		vcText2.colour = Grid.hudtextcol;
		salepauseButtonText.colour = Grid.hudtextcol;
		
		// The HUD bar, both counter backgrounds and the three counters are unhidden every frame,
		// so hiding them elsewhere lasts only until the next Update.
		Grid.comp.Tokensbackground.hiddenRecursive = false;
		Grid.comp.Coinsbackground.hiddenRecursive = false;
		Grid.comp.HudBar.hiddenRecursive = false;
		vcText.hiddenRecursive = false;
		vcText2.hiddenRecursive = false;
		tokensText.hiddenRecursive = false;

        // The button is allowed only when the AllowFreeTokensButton config value is exactly 1 and
        // an offerwall placement is available. Any other result leaves it disallowed until the
        // next check.
        if (PlayerProgress.performdailycheckforfreetokenbuttons)
        {
            allowshowfreetokensbutton = false;
            int showit = Dravevia.ConfigHandler.GetInt("AllowFreeTokensButton");
            if (showit == 1)
            {
                if (TJManager.system.IsPlacementAvailable("offerwall") == true)
                {
                    allowshowfreetokensbutton = true;
                }
            }
        }

        // The free-tokens button is hidden when it is not allowed, on the start menu, when
        // viewMode is not exactly 1.0, or above 20 tokens. At 20 tokens it can still show; at 21
        // it is hidden.
        bool hideit = false;
        if (allowshowfreetokensbutton == false) 
            hideit = true;
        else if (Example.newGameStatus == Example.START_MENU) 
            hideit = true;
        else if (Grid.comp.viewMode != 1.0f) 
            hideit = true;
        if (PlayerProgress.GetTokens() > 20) 
            hideit = true;

        Grid.comp.freetokensbutton.hiddenRecursive = hideit;

    }


    /// <summary>
    /// Creates every HUD control and wires up the touch handlers. Update sets colours and
    /// visibility on these controls each frame, so they must exist before it runs. Positions are
    /// fixed numbers in the root's space, and MoveHeadingsBar later moves the top bar items.
    /// </summary>
    public void CreateInfo(NuiControlRenderer fontRenderer, NuiRoot root)
    {
        // positions of the things
        float spacing;
		float scale;

        float sx;
        float sy;

        Color lesscol = Color.grey;
        lesscol.r = 0.8784314f;
        lesscol.g = 0.8784314f;
        lesscol.b = 0.8784314f;
        Color highcol = Color.white;
        highcol.a = 0.75f;

        // Runs before the controls below, which take their colours from Grid.hudtextcol and
        // Grid.iconscol.
        Grid.SetupColourSwatches();

        // Keeps the free-tokens button hidden until a check in Update allows it.
        allowshowfreetokensbutton = false;


        topTouchButtonsContainer = NuiContainer.Create("topTouchButtonsContainer", new Vector2(0f, 0f));
        topTouchButtonsContainer.parent = root;

        spacing = 10.0f;
        sx = 252f;
        sy = 365f;

        pauseButton = NuiButton.Create("pauseButton", Example.comp.mainBlendRenderer,
            new Vector2 (sx, sy),
            "Hud_Options.png", "Hud_Options.png", 
            "Button_HUD_B.png",
            spacing);
        pauseButton.downColour = lesscol;


        pauseButton.lockedColour = Color.gray;
        pauseButton.parent = root;
        pauseButton.upTouchOffset = new Nui.TouchOffset(10.0f);
        pauseButton.onTouchEnded += onPauseTouched;
        
        // The container and the pause button both start locked, with grey set as the pause
        // button's locked colour.
        topTouchButtonsContainer.lockedRecursive = true;
        pauseButton.lockedRecursive = true;

        // Same position, images and spacing as pauseButton, so the two overlap.
        salepauseButton = NuiButton.Create("salepauseButton", Example.comp.mainBlendRenderer,
            new Vector2(sx, sy),
            "Hud_Options.png", "Hud_Options.png", 
            "Button_HUD_B.png",
            spacing);
        salepauseButton.downColour = lesscol;

        salepauseButton.lockedColour = Color.gray;
        salepauseButton.parent = root;
        salepauseButton.upTouchOffset = new Nui.TouchOffset(10.0f);
        salepauseButton.onTouchEnded += onSalePauseTouched;
        salepauseButton.lockedRecursive = true;

        // Label colour given as byte values divided by 255, fully opaque.
        Color c;
        c.r = 110 / 255.0f;
        c.g = 67 / 255.0f;
        c.b = 24 / 255.0f;
        c.a = 1.0f;
        float sc = 0.3f;
        // The label is a child of salepauseButton, so its offset (-28, -16) is measured from the
        // button. Update sets its rotation and colour every frame, and its text comes from the
        // string table entry saleMess.
        salepauseButtonText = NuiFlowingText.Create("saleLabelText0", Example.comp.popupFontRenderer, new Vector2(-28f, -16f), 40f, "", sc,
            c,
            spacing);
        salepauseButtonText.parent = salepauseButton;
        salepauseButtonText.lineSpacingScale = 0.9f;
        salepauseButtonText.text = Dravevia.TextHandler.GetString("saleMess");
        
       


        // asc scales each hint button and multiplies its children's offsets, so changing it
        // resizes a button together with its icon, coin and label. At 0.5, for example, the coin
        // would sit at (-15, -18).
        float asc = 1.0f;
        spacing = 10.0f;
        sx = -278.0f;
        sy = -446.0f;
        BinLettersButton = NuiButton.Create("BinLettersButton", Example.comp.mainBlendRenderer,
            new Vector2(sx, sy),
            "Button_RemoveLetter.png", "Button_RemoveLetter.png",
            "Button_RemoveLetter.png",
            spacing);
        BinLettersButton.upColour = Color.white;
        BinLettersButton.downColour = highcol;
        BinLettersButton.parent = root;
        BinLettersButton.upTouchOffset = new Nui.TouchOffset(-16f);
        BinLettersButton.scale = new Vector2(asc, asc);
        BinLettersButton.onTouchEnded += onBinLettersTouched;

            BinIcon = NuiPicture.Create("BinIcon", Example.comp.mainBlendRenderer, new Vector2(0f, 16f * asc), "Icon_RemoveLetter.png", 1.0f);
            BinIcon.colour = Grid.iconscol;
            BinIcon.parent = BinLettersButton;
            BinIcon.scale = new Vector2(asc, asc);

            BinCoin = NuiPicture.Create("BinCoin", Example.comp.mainBlendRenderer, new Vector2(-30.0f * asc, -36.0f * asc), "Hud_Coins_Button_A.png", 1.0f);
            BinCoin.scale = new Vector2(0.6f*asc, 0.6f*asc);
            BinCoin.parent = BinLettersButton;
            // The cost label is built once here from getcostperbin; nothing in this class updates
            // it afterwards.
            string s = "" + PlayerProgress.getcostperbin();
            BinCoinText = NuiText.Create("BinCoinText", fontRenderer, new Vector2 ((-6.0f * asc), (-18.0f * asc)), 
                s, 0.45f * asc, Grid.hudtextcol, spacing);
            BinCoinText.horizontalAnchor = Nui.HorizontalAnchor.Left;
            BinCoinText.parent = BinLettersButton;


        // The reveal button mirrors the bin button across the centre, at x = 278 on the same y of
        // -446, with its children at the same offsets.
        sx = 278.0f;
        RevealALetterButton = NuiButton.Create("RevealALetterButton", Example.comp.mainBlendRenderer,
            new Vector2(sx, sy),
            "Button_AddLetters.png", "Button_AddLetters.png",
            "Button_AddLetters.png",
            spacing);
        RevealALetterButton.upColour = Color.white;
        RevealALetterButton.downColour = highcol;
        RevealALetterButton.scale = new Vector2(asc, asc);
        RevealALetterButton.parent = root;
        RevealALetterButton.upTouchOffset = new Nui.TouchOffset(-16f);
        RevealALetterButton.onTouchEnded += onRevealLetterTouched;

            RevealIcon = NuiPicture.Create("RevealIcon", Example.comp.mainBlendRenderer, new Vector2(0f, 16f * asc), "Icon_AddLetters.png", 1.0f);
            RevealIcon.colour = Grid.iconscol;
            RevealIcon.scale = new Vector2(asc, asc);
            RevealIcon.parent = RevealALetterButton;

            RevealCoin = NuiPicture.Create("RevealCoin", Example.comp.mainBlendRenderer, new Vector2(-30.0f * asc, -36.0f * asc), "Hud_Coins_Button_A.png", 1.0f);
            RevealCoin.scale = new Vector2(0.6f*asc, 0.6f*asc);
            RevealCoin.parent = RevealALetterButton;
            // Like the bin label, the reveal cost is read only once.
            s = "" + PlayerProgress.getcostperreveal();
            RevealCoinText = NuiText.Create("RevealCoinText", fontRenderer, new Vector2((-6.0f * asc), (-18.0f * asc)),
                s, 0.45f * asc, Grid.hudtextcol, spacing);
            RevealCoinText.horizontalAnchor = Nui.HorizontalAnchor.Left;
            RevealCoinText.parent = RevealALetterButton;



        // The starting strings of the four texts are overwritten when UpDateVCText,
        // UpDateTokenText and UpDateProgressText run.
        scale = 0.39f;
        sx = -252f;
        sy = 449f;
        vcText = NuiText.Create("vcText", fontRenderer,
           new Vector2(sx, sy),
           "4321",
            scale, Color.white, spacing);
        vcText.parent = root;
		
		// The reward label is smaller and left-anchored, so longer text such as "+20x2" grows to
		// the right of x = -224.
		scale = 0.30f;
        sx = -224f;
        sy = 466f;
        vcText2 = NuiText.Create("vcText2", fontRenderer,
           new Vector2(sx, sy),
           "+123",
            scale, Color.white, spacing);
        vcText2.horizontalAnchor = Nui.HorizontalAnchor.Left;
        vcText2.parent = root;
		
		scale = 0.39f;
        sx = -84.0f;
        sy = 415f;
        tokensText = NuiText.Create("tokensText", fontRenderer,
           new Vector2(sx, sy),
           "0",
            scale, Color.white, spacing);
        tokensText.parent = root;
		
		
		scale = 0.39f;
        sx = 84f;
        sy = 514f;
		
        progressText = NuiText.Create("progressText", fontRenderer,
           new Vector2(sx, sy),
           "1234/5000",
            scale, Grid.hudtextcol, spacing);
        progressText.parent = root;


    }

    /// <summary>
    /// Does nothing while the coin doubler is active (value 1). Otherwise the threshold grows with
    /// each advert shown: with 100 before the first, 50 before the next and 2 already shown, it is
    /// 100 + 50*2*2 = 300. The advert shows only once total coins spent exceed 300, and showing it
    /// raises the count to 3, moving the next threshold to 400.
    /// </summary>
    public void SeeIfShowCoinDoublerAdvert ()
    {
        if (PlayerProgress.GetCoinDoubler() != 1)
        {
            int timesshown = PlayerProgress.GetNumTimesShownDoublerAdvert();
            int coinsbeforefirst;
            int coinsbeforenext;
            coinsbeforefirst = Dravevia.ConfigHandler.GetInt ("CoinsToUseBeforeFirstDoublerAdvert");
            coinsbeforenext = Dravevia.ConfigHandler.GetInt ("CoinsToUseBeforeNextDoublerAdvert");
            // push the next advert further out for every advert already shown
            if (timesshown > 0)
            {
				coinsbeforefirst = coinsbeforefirst + (coinsbeforenext*timesshown*2);
			}

            int coinsspent = PlayerProgress.GetTotalCoinsSpent();

            if (coinsspent > coinsbeforefirst)
            {
                // Opens the popup by setting Popup.comp's fields directly, as the pause handler
                // does, rather than queueing it.
                Popup.comp.doingPopup = true;
                Popup.comp.popupStatus = Popup.popupstatus.START;
                Popup.comp.popupID = Popup.popupid.SPECIALS_ADVERT;
                Example.comp.updateTimeFlag = false;
                PlayerProgress.SetNumTimesShownDoublerAdvert(timesshown + 1);
            }
        }
    }


    /// <summary>
    /// Advances hintState only while no popup is open, so the timer stops under a popup. On
    /// reaching 2.0 it restarts at 0 and runs SeeIfShowCoinDoublerAdvert. Called each frame, this
    /// checks about every half second.
    /// </summary>
    public void DealWithHint()
    {
        if (!Popup.comp.doingPopup)
        {
            hintState = hintState + (Time.deltaTime * 4f);

            if (hintState >= 2.0f)
            {
                hintState = 0.0f;
                SeeIfShowCoinDoublerAdvert();
            }
            else if (hintState >= 1.0f)
            {
                return;
            }
        }
    }

    public void UpDateVCText()
    {
        // Shows the shown coin count, which AnimateVCText moves towards the real count, so the
        // text matches the count-up.
        vcText.text = "" + PlayerProgress.getCoinsShowing();
        // With the coin doubler on, the stored reward is shown halved with "x2": 40 gives "+20x2",
        // and integer division makes 41 give "+20x2" as well.
        if (PlayerProgress.GetCoinDoubler() == 1)
        {
            vcText2.text = "+" + (PlayerProgress.getlastCoinsReward() / 2) + "x2";
        }
        else
        {
            vcText2.text = "+" + PlayerProgress.getlastCoinsReward();
        }
        tokensText.text = "" + PlayerProgress.GetTokens();
    }

    public void UpDateTokenText()
    {
        // At or above the regeneration maximum only the count is shown. Below it, the count is
        // followed by the time left in brackets.
        int numtokenmax = PlayerProgress.getMaxRegenTokens();

        if (PlayerProgress.GetTokens() >= numtokenmax)
        {
            tokensText.text = "" + PlayerProgress.GetTokens();
        }
        else
        {
            tokensText.text = "" + PlayerProgress.GetTokens() + " (";
            // Counts seconds since local midnight: at 10:00:30 this is 36030. If getTokenTime
            // returns 36120, makeasmalltimestring receives 90.
            int seconds = 0;
            System.DateTime thisDay = System.DateTime.Now;
            seconds = thisDay.Second;
            seconds += thisDay.Minute * 60;
            seconds += thisDay.Hour * 60 * 60;
            seconds = PlayerProgress.getTokenTime() - seconds;
            tokensText.text = tokensText.text + PlayerProgress.makeasmalltimestring(seconds);
            tokensText.text = tokensText.text + ")";
        }
    }

    /// <summary>
    /// Meant to be called repeatedly. Each call raises the shown coin count by 1 towards the real
    /// count, and a gap of 100 or more jumps straight to it. With 10 shown and 150 real, the step
    /// to 11 leaves a gap of 139, so it jumps to 150; with 100 shown it becomes 101. Both this and
    /// the reward-label countdown pause while a popup, quest popup or tutorial is on.
    /// </summary>
    public void AnimateVCText()
    {
        float lastCoinRewardTime = PlayerProgress.getlastCoinsRewardshowtime();
        if (Popup.comp.doingPopup == false && Popup.comp.doingQuestPopup == false && Tutorials.comp.doingTutorial == false)
        {
            int tempcoinshown = PlayerProgress.getCoinsShowing();
            int tempcoin = PlayerProgress.GetCoins();
			if (tempcoinshown < tempcoin)
				tempcoinshown ++;
			if (tempcoin - tempcoinshown >= 100)		// catches up if too far behind.
				tempcoinshown = tempcoin;
			
            PlayerProgress.SetCoinsShowing(tempcoinshown);
            vcText.text = "" + tempcoinshown;
            lastCoinRewardTime = lastCoinRewardTime - Time.deltaTime;
        }
        // When the reward show time runs out, the reward label is cleared and the time held at 0.
        // The time is stored back on every call.
        if (lastCoinRewardTime < 0.0f)
        {
            lastCoinRewardTime = 0.0f;
            vcText2.text = "";
        }
        PlayerProgress.setlastCoinsRewardshowtime(lastCoinRewardTime);
    }


    public void UpDateProgressText()
    {
        // With TTStatus 2, only the first entry of Grid.comp.validGrids is counted; any other
        // status counts across all words.
        if (Example.comp.TTStatus == 2)
        {
            progressText.text = "" + PlayerProgress.CalculateNumWordsFoundFromPnum(Grid.comp.validGrids[0]) + "/" +
                TextDataCreator.comp.getNumWords(Grid.comp.validGrids[0]);
        }
        else
        {
            progressText.text = "" + PlayerProgress.GetNumberOfWordsFound () + "/" + TextDataCreator.comp.getWholeNumberOfWords ();
        }

    }

    // ugly hack to move that top bar stuff down if needed
    public void MoveHeadingsBar(float aimy)
    {
        // Each item sits at aimy - 100, plus its own offset, plus Grid.comp.HUDBoxOffset. With
        // aimy 100 and no box offset, the pause buttons and reward label go to y = 486 and the
        // counters and progress text to 468.
        float itemheightoffset = aimy;
        itemheightoffset = itemheightoffset - 100.0f;
        comp.topTouchButtonsContainer.localPositionY = itemheightoffset + Grid.comp.HUDBoxOffset;
        comp.pauseButton.localPositionY = itemheightoffset + 486.0f + Grid.comp.HUDBoxOffset;
        comp.salepauseButton.localPositionY = itemheightoffset + 486.0f  + Grid.comp.HUDBoxOffset;
        Grid.comp.HudBar.localPositionY = itemheightoffset + 480f + Grid.comp.HUDBoxOffset;
        comp.tokensText.localPositionY = itemheightoffset + 468f + Grid.comp.HUDBoxOffset;
        comp.vcText.localPositionY = itemheightoffset + 468f + Grid.comp.HUDBoxOffset;
        comp.vcText2.localPositionY = itemheightoffset + 486f + Grid.comp.HUDBoxOffset;
        comp.progressText.localPositionY = itemheightoffset + 468f + Grid.comp.HUDBoxOffset;
    }
}
