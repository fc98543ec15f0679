/*
 * Runs the front end of a puzzle game. It builds the main menu buttons, a 19 by 19 grid of puzzle
 * map icons and a full-screen fade overlay, animates the start menu each frame, and switches
 * screens when a fade completes. A menu button sets DoingDailyDiamond, points Grid at a puzzle,
 * sets Example.newGameStatus and starts a fade by writing fadeDir and fadeVal. processFade then
 * finishes that fade, runs the setup method matching the new status and records the status in
 * Example.menuArray. Awake must run before anything reads comp, and CreatePuzzleMap must run
 * before any call that shows or hides the map icons.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class FrontEnd : MonoBehaviour
{
    /// <summary>
    /// Created empty in CreatePuzzleMap; the map icon sprites are parented elsewhere, so hiding
    /// this container does not hide them.
    /// </summary>
    public NuiContainer puzzleBackgroundContainer;
    /// <summary>
    /// One cloned sprite per map cell, stored at row * 19 + column by CreatePuzzleMap.
    /// </summary>
    public SuSprite[] puzzleMapIconSprites;
    /// <summary>
    /// UV bounds and frame size for icon states 0 to 10, read once from the atlas in
    /// CreatePuzzleMap; every new map sprite starts with entry 0.
    /// </summary>
    public Vector2[] puzzleMapIconSpritesminUV;
    public Vector2[] puzzleMapIconSpritesmaxUV;
    public Vector2[] puzzleMapIconSpritesSize;
    private NuiPicture mainmenubackground;
    public NuiButton mainMenuButton;
    public NuiText mainMenuLabel;
    public NuiText mainMenuLabel2;
    private NuiContainer mainmenuContainer;
    public NuiButton dailydiamondButton;
    public NuiText dailydiamondLabel;
    public NuiText dailydiamondLabel2;
    /// <summary>
    /// Hidden by setStartMenuItemsHidden when the daily puzzle has status 2; Update writes the
    /// countdown only while it is hidden.
    /// </summary>
    public NuiPicture dailydiamondexclamation;
    public NuiButton backButton;
    private NuiText backLabel;
    /// <summary>
    /// When true, the next completed fade skips pushing onto Example.menuArray, and processFade
    /// clears it again.
    /// </summary>
    private bool backButtonPressed;
    public NuiPicture fadebackground;
    /// <summary>
    /// fadeDir is the fade target and fadeVal the current level: a target of 1 asks for a fade in,
    /// a target of 2 marks a menu fade, and processFade resets both to 0 when a fade completes.
    /// </summary>
    public float fadeDir;
    public float fadeVal;
    /// <summary>
    /// True while the daily puzzle is being played; setupGame, setupMapSelection and processFade
    /// branch on it.
    /// </summary>
    public bool DoingDailyDiamond;
	/// <summary>
	/// Set in Awake, so comp refers to the most recently woken FrontEnd.
	/// </summary>
	private static FrontEnd m_component;
	public static FrontEnd comp{get{return m_component;}}

    /// <summary>
    /// Per-frame movement amounts for the three logo groups, built up in Update from Time.deltaTime
    /// and zeroed by Start and setupStartMenu.
    /// </summary>
    private float logospeed;
    private float logospeed2;
    private float logospeed3;
    /// <summary>
    /// Grey level of the start menu background, rising from 0 to 1 in Update.
    /// </summary>
    private float backcolour;
    /// <summary>
    /// Ensures the bootup interstitial is queued at most once for the life of this component.
    /// </summary>
    private bool shownbootupCB;

    /// <summary>
    /// Text shown before the next-day countdown; setStartMenuItemsHidden fills it once the daily
    /// puzzle is beaten.
    /// </summary>
    static string countdownPrefix=string.Empty;

    void Awake()
    {
        m_component = this;
    }

    void Start()
    {
        // Clears the animation state so the first start menu frame begins from a black background
        // and still logos.
        logospeed = 0.0f;
        logospeed2 = 0.0f;
        logospeed3 = 0.0f;
        backcolour = 0.0f;
        shownbootupCB = false;
    }

    void Update()
    {
        // All of this per-frame work applies only while the start menu is the target screen.
        if (Example.newGameStatus == Example.START_MENU)
        {
            if (dailydiamondexclamation.hidden == true)
            {
                // Time left until local midnight, with the fields each counted down from their
                // maximum. Example: at 14:25:10 the label reads 9h 34m 49s.
                int h = System.DateTime.Now.TimeOfDay.Hours;
                int m = System.DateTime.Now.TimeOfDay.Minutes;
                int s = System.DateTime.Now.TimeOfDay.Seconds;
                string countdown = string.Empty + (23 - h) + "h " + (59 - m) + "m " + (59 - s) + "s";

                dailydiamondLabel2.text = countdownPrefix + countdown;
            }
            // Re-locked every frame so the top buttons stay inactive while the start menu shows.
            Info.comp.topTouchButtonsContainer.lockedRecursive = true;
            // The logo moves down while the social and promo items move up, at 20, 12 and 8 units
            // per second of frame time.
            logospeed -= Time.deltaTime * 20.0f;
            logospeed2 += Time.deltaTime * 12.0f;
            logospeed3 += Time.deltaTime * 8.0f;

            // Reaches full white after one second; until it is clamped, the colour swatches and
            // grid style are refreshed every frame so they follow the changing background.
            backcolour += Time.deltaTime * 1.0f;
            if (backcolour > 1.0f)
            {
                backcolour = 1.0f;
            }
            else
            {
                Grid.SetupColourSwatches();
                Grid.comp.AdjustVisualStyle();
            }

            Color bgr;
            bgr.r = bgr.g = bgr.b = backcolour;
            bgr.a = 1.0f;
            // Equal red, green and blue keep the background grey on its way from black to white.
            Grid.comp.background.colour = bgr;


            float t = Grid.comp.logo.localPositionY;
            t += logospeed;
            if (t < 190.0f)
            { // bounce
                t = 190.0f;
                logospeed *= -0.3f;
            }
            t = 190.0f;
            // With t fixed at 190 the logo sits at Y 170, the main menu button at 110 - 190 - 40 =
            // -120 and the daily diamond button at -10 - 190 - 40 = -240.
            Grid.comp.logo.localPositionY = t - 20.0f;

            mainMenuButton.localPositionY = 110.0f - t - 40.0f;
            dailydiamondButton.localPositionY = -10.0f - t - 40.0f;

            Grid.comp.logoValterix.localPositionX = 0.0f;
            t = Grid.comp.logoValterix.localPositionY;
            t += logospeed2;
            if (t > -330.0f)
            { // bounce
                t = -330.0f;
                logospeed2 *= -0.2f;
            }
            t = -380.0f;
            Grid.comp.logoValterix.localPositionY = t;

            // The two social logos sit 300 units apart, centred on the screen.
            Grid.comp.logoFacebook.localPositionX = -150.0f;
            Grid.comp.logoTwitter.localPositionX = 150.0f;

            t = Grid.comp.logoFacebook.localPositionY;
            t += logospeed3;
            if (t > -290.0f)
            { // bounce
                t = -290.0f;
                logospeed3 *= -0.2f;
            }

            // A value of 1 shows the promo row and moves the social logos off screen; any other
            // value does the opposite. Players with no completed section see neither.
            int promoOrSocial = PlayerProgress.GetPromoOrSocial();
            if (PlayerProgress.GetNumberOfSectionsCompleted() < 1)
            {
                promoOrSocial = 0; // don't show
            }


            // Off-screen items are parked at -1900, below the visible area.
            t = -370.0f;
            float promoY = -1900.0f;
            if (promoOrSocial == 1)
            {
                t = -1900.0f;
                promoY = -390.0f;
            }


            Grid.comp.logoFacebook.localPositionY = t;
            Grid.comp.logoTwitter.localPositionY = t;

            // The promo heading sits 100 units above the promo icons.
            Grid.comp.likethistrythese.localPositionY = promoY + 90.0f;
            Grid.comp.PromoWBPC.localPositionY = promoY - 10.0f;
            Grid.comp.PromoWBWS.localPositionY = promoY - 10.0f;
            Grid.comp.PromoWBSD.localPositionY = promoY - 10.0f;
            Grid.comp.PromoWBJS.localPositionY = promoY - 10.0f;
            Grid.comp.PromoWBMJ.localPositionY = promoY - 10.0f;
            Grid.comp.PromoOCCW.localPositionY = promoY - 10.0f;
            Grid.comp.PromoWBST.localPositionY = promoY - 10.0f;
            // All seven promo icons are drawn at three quarters size, which is why the spacing
            // below is scaled by 0.75 / 0.8.
            Grid.comp.PromoWBPC.scale = new Vector2(0.75f, 0.75f);
            Grid.comp.PromoWBSD.scale = new Vector2(0.75f, 0.75f);
            Grid.comp.PromoWBWS.scale = new Vector2(0.75f, 0.75f);
            Grid.comp.PromoWBJS.scale = new Vector2(0.75f, 0.75f);
            Grid.comp.PromoWBMJ.scale = new Vector2(0.75f, 0.75f);
            Grid.comp.PromoOCCW.scale = new Vector2(0.75f, 0.75f);
            Grid.comp.PromoWBST.scale = new Vector2(0.75f, 0.75f);

            // Defaults of -300 and 120 apply when 0, 1, 6 or 7 promos are enabled; counts of 2 to
            // 5 use a 130 spacing with a start chosen to centre the row.
            int promoCount = 0;
            int promoX = -300;
            int promoSpacing = 120;
            // count how many promos to show
            if (PlayerProgress.promoWBPC == 1)
            {
                promoCount++;
            }
            if (PlayerProgress.promoWBSD == 1)
            {
                promoCount++;
            }
            if (PlayerProgress.promoWBWS == 1)
            {
                promoCount++;
            }
            if (PlayerProgress.promoWBJS == 1)
            {
                promoCount++;
            }
            if (PlayerProgress.promoWBMJ == 1)
            {
                promoCount++;
            }
            if (PlayerProgress.promoOCCW == 1)
            {
                promoCount++;
            }
            if (PlayerProgress.promoWBST == 1)
            {
                promoCount++;
            }
            if (promoCount == 5)
            {
                promoX = -260;
                promoSpacing = 130;
            }
            if (promoCount == 4)
            {
                promoX = -195;
                promoSpacing = 130;
            }
            if (promoCount == 3)
            {
                promoX = -130;
                promoSpacing = 130;
            }
            if (promoCount == 2)
            {
                promoX = -65;
                promoSpacing = 130;
            }

            // The int cast truncates toward zero. Example: 3 promos give -130 * 0.9375 = -121.875,
            // so -121, and a spacing of 121, which places them at -121, 0 and 121.
            promoX = (int)(promoX * (0.75f / 0.8f));
            promoSpacing = (int)(promoSpacing * (0.75f / 0.8f));

            // Enabled promos are placed left to right in the fixed order WBPC, WBSD, WBWS, WBJS,
            // WBMJ, OCCW, WBST, each one spacing to the right of the last.
            if (PlayerProgress.promoWBPC == 1)
            {
                Grid.comp.PromoWBPC.localPositionX = promoX;
                promoX += promoSpacing;
            }
            else
            {
                // Disabled promos are moved to Y -2000 rather than hidden, so a later
                // hiddenRecursive = false does not bring them into view.
                Grid.comp.PromoWBPC.localPositionY = -2000.0f;
            }
            if (PlayerProgress.promoWBSD == 1)
            {
                Grid.comp.PromoWBSD.localPositionX = promoX;
                promoX += promoSpacing;
            }
            else
            {
                Grid.comp.PromoWBSD.localPositionY = -2000.0f;
            }
            if (PlayerProgress.promoWBWS == 1)
            {
                Grid.comp.PromoWBWS.localPositionX = promoX;
                promoX += promoSpacing;
            }
            else
            {
                Grid.comp.PromoWBWS.localPositionY = -2000.0f;
            }
            if (PlayerProgress.promoWBJS == 1)
            {
                Grid.comp.PromoWBJS.localPositionX = promoX;
                promoX += promoSpacing;
            }
            else
            {
                Grid.comp.PromoWBJS.localPositionY = -2000.0f;

            }
            if (PlayerProgress.promoWBMJ == 1)
            {
                Grid.comp.PromoWBMJ.localPositionX = promoX;
                promoX += promoSpacing;
            }
            else
            {
                Grid.comp.PromoWBMJ.localPositionY = -2000.0f;

            }
            if (PlayerProgress.promoOCCW == 1)
            {
                Grid.comp.PromoOCCW.localPositionX = promoX;
                promoX += promoSpacing;
            }
            else
            {
                Grid.comp.PromoOCCW.localPositionY = -2000.0f;
            }
            if (PlayerProgress.promoWBST == 1)
            {
                Grid.comp.PromoWBST.localPositionX = promoX;
                promoX += promoSpacing;
            }
            else
            {
                Grid.comp.PromoWBST.localPositionY = -2000.0f;
            }
            // Sign-in, achievements and the Valterix logo stay hidden on the start menu even
            // though the logo was positioned above.
            Grid.comp.googleSignIn.hidden = true;
            Grid.comp.googleAchievements.hidden = true;
            Grid.comp.logoValterix.hidden = true;

            Info.comp.BinLettersButton.hiddenRecursive = true;
            Info.comp.RevealALetterButton.hiddenRecursive = true;

            // Each social logo disappears once the player has used it.
            if (PlayerProgress.Getlikedonfacebook())
            {
                Grid.comp.logoFacebook.hiddenRecursive = true;
            }
            if (PlayerProgress.Getfollowedontwitter())
            {
                Grid.comp.logoTwitter.hiddenRecursive = true;
            }

            // Before the first puzzle is beaten, all social and promo items stay hidden whatever
            // was decided above.
            if (!PlayerProgress.HasPlayerBeatenFirstPuzzle())
            {
                Grid.comp.logoFacebook.hiddenRecursive = true;
                Grid.comp.logoTwitter.hiddenRecursive = true;
                Grid.comp.likethistrythese.hiddenRecursive = true;
                Grid.comp.PromoWBPC.hiddenRecursive = true;
                Grid.comp.PromoWBWS.hiddenRecursive = true;
                Grid.comp.PromoWBJS.hiddenRecursive = true;
                Grid.comp.PromoWBSD.hiddenRecursive = true;
                Grid.comp.PromoWBMJ.hiddenRecursive = true;
                Grid.comp.PromoOCCW.hiddenRecursive = true;
                Grid.comp.PromoWBST.hiddenRecursive = true;
            }
        }
    }

    public void CreatePuzzleMap(NuiRoot root)
    {


        // Map icons are children of the panel holding MainAtlasSpriteToClone, not of this
        // container.
        comp.puzzleBackgroundContainer = NuiContainer.Create("puzzleBackgroundContainer", new Vector2(0.0f, 0.0f));
        comp.puzzleBackgroundContainer.parent = root;

        // The grid loop writes 361 slots and SetpuzzleMapContainerHiddenRecursive touches every
        // slot up to MAXMINIPUZZLES, so the two counts must agree.
        puzzleMapIconSprites = new SuSprite[PlayerProgress.MAXMINIPUZZLES];
        puzzleMapIconSpritesminUV = new Vector2[11];
        puzzleMapIconSpritesmaxUV = new Vector2[11];
        puzzleMapIconSpritesSize = new Vector2[11];
        Vector2 p;
        string[] spritenames = {"Icon_Map_Al.png","Icon_Map_Open.png","Icon_Map_Played.png","Icon_Map_Compleat.png","Icon_Map_Compleat.png",
            "Icon_Map_SpecialAnim1.png","Icon_Map_SpecialAnim2.png","Icon_Map_SpecialAnim3.png","Icon_Map_SpecialAnim2.png","Icon_Map_SpecialAnim1.png","Icon_Map_SpecialAnim1.png","Icon_Map_SpecialAnim1.png" };
        Transform parentpanel = SpriteExample.instance.MainAtlasSpriteToClone.transform.parent;
        TextureAtlas atlas = Example.comp.gridBlendRenderer.textureAtlas;
        TextureAtlas.SubTexture subTexture;
        Vector2 minuv = Vector2.zero;
        Vector2 maxuv = Vector2.one;
        Vector2 frameSize;

        // Only the first 11 names are looked up, one per icon state; GetSubTexture must find each
        // of them in the atlas.
        for (int state = 0; state < 11; state++)
        {

            subTexture = atlas.GetSubTexture(spritenames[state]);
            minuv = subTexture.uvMin;
            maxuv = subTexture.uvMax;
            frameSize = new Vector2(subTexture.frame.width, subTexture.frame.height);
            puzzleMapIconSpritesminUV[state] = minuv;
            puzzleMapIconSpritesmaxUV[state] = maxuv;
            puzzleMapIconSpritesSize[state] = frameSize;

        }

        // Cells are 34.7 units apart, so the first column is at X -314 and the last at 310.6, and
        // the rows run from Y 317.3 down to -307.3.
        p.y = 317.3f;
        for (int y = 0; y < 19; y++)
        {
            p.x = -314.0f;
            for (int x = 0; x < 19; x++)
            {
                // Each sprite is named "x,y" from its column and row. Example: column 3 in row 5
                // is named "3,5".
                string spriteName = String.Format("{0},{1}", x, y);
                SuSprite s = Instantiate(SpriteExample.instance.MainAtlasSpriteToClone);
                s.name = spriteName;
                s.transform.parent = parentpanel;
                s.transform.localPosition = new Vector3(p.x, p.y);

                s.size = puzzleMapIconSpritesSize[0];
                s.minUV = puzzleMapIconSpritesminUV[0];
                s.maxUV = puzzleMapIconSpritesmaxUV[0];
                // Row-major index. Example: column 4 in row 2 is stored at 2 * 19 + 4 = 42.
                puzzleMapIconSprites[y * 19 + x] = s;

                p.x += 34.7f;
            }
            p.y -= 34.7f;
        }
        // The map is built deactivated; screens show it through
        // SetpuzzleMapContainerHiddenRecursive.
        SetpuzzleMapContainerHiddenRecursive(true);
        puzzleBackgroundContainer.hiddenRecursive = true;
    }

    /// <summary>
    /// Builds both start menu buttons with their labels and the fade overlay, and wires each button
    /// to pick a puzzle, set the next game status and start a fade. c is the label text colour and
    /// d the pressed tint.
    /// </summary>
    public void CreateMainMenu(NuiControlRenderer fontRenderer, NuiRoot root)
    {
        int dp = 9;
        float xt;
        float yt;
        Color c = Color.blue;
        c.r = 0.18039216f;
        c.g = 0.4862745f;
        c.b = 0.6784314f;

        Color d = Color.grey;
        d.r = 0.8784314f;
        d.g = 0.8784314f;
        d.b = 0.8784314f;


        mainmenuContainer = NuiContainer.Create("mainmenuContainer", new Vector2(0.0f, 0.0f));
        mainmenuContainer.parent = root;

        Grid.SetupColourSwatches();

        dp = 9;
        xt = 0.0f;
        yt = -140.0f;
        mainMenuButton = NuiButton.Create("mainmenubutton", Example.comp.mainBlendRenderer, new Vector2(xt, yt), "Button_A.png", "Button_A.png", dp);
        mainMenuButton.upColour = Color.white;
        mainMenuButton.downColour = d;
        mainMenuButton.parent = mainmenuContainer;
        // The handler clears any letter highlight, selects the player's first puzzle and starts a
        // fade toward either the game or the map, depending on whether the first puzzle is beaten.
        mainMenuButton.onTouchEnded += delegate (NuiButton sender, CustomTouch touch)
        {
					DoingDailyDiamond=false;
					Grid.comp.starthighlightedLetter=Grid.comp.endhighlightedLetter=-1;
            // main menu selected - go to puzzle map

            Grid.comp.toggleLabel.text = Dravevia.TextHandler.GetString("puzzlemapMess");//"PUZZLE MAP";
            // Puzzle coordinates are multiplied by 11 to get grid positions, and the map cell index
            // is taken back by dividing those grid positions by 11.
            Grid.comp.gridX = (PlayerProgress.firstpuzzleX * Grid.GRIDTILESIZE);
            Grid.comp.gridY = (PlayerProgress.firstpuzzleY * Grid.GRIDTILESIZE);
            // Dividing back recovers firstpuzzleX and firstpuzzleY as column and row. Example: a
            // first puzzle at (4, 2) gives cell 42.
            int column = (int)(Grid.comp.gridX / Grid.GRIDTILESIZE);
            int row = (int)(Grid.comp.gridY / Grid.GRIDTILESIZE);
            Grid.comp.validGrids[0] = (row * 19 + column);
			// A zero aim with a 5 second timer is written in the same way by both menu buttons
			// before a puzzle opens.
			Grid.comp.mapzoomModeAim=0.0f;
			Grid.comp.mapzoomModeTimer=5.0f;
            Grid.comp.updateValidGrids();
            Grid.comp.getGridLetters();
            Info.comp.UpDateProgressText();
            Titles.comp.updateGridTitles();
            // The interstitial needs the bootup setting on, adverts not removed, no rate-this-app
            // prompt pending and more than one section started; shownbootupCB keeps it to once per
            // component.
            if (PlayerProgress.GetChartBoostOnBootup() == 1 && !shownbootupCB && PlayerProgress.GetNoAdverts() == 0 && !Grid.rateThisAppFlag && PlayerProgress.GetNumberOfSectionsStarted() > 1)
            {
                Debug.Log("AW OUT Show Interstitial 1");
                if (InterstitialCascade.instance.IsAnInterstitialAdAvailable())
                {
                    Debug.Log("AW OUT Show Interstitial 2");
                    Popup.comp.QueueAPopup(Popup.popupid.SHOWING_CHARTBOOST, false);
                    shownbootupCB = true;
                }
            }
            // fade in
            fadeDir = 1.0f;
            fadeVal = 0.0f;
            // Until the first puzzle is beaten the map is skipped and play starts straight away.
            if (!PlayerProgress.HasPlayerBeatenFirstPuzzle())
            {
                Example.newGameStatus = Example.PLAYING_GAME;
            }
            else
            {
                Example.newGameStatus = Example.MAP_SELECTION;
                // The map view is set up here, at once, so it is ready before processFade runs
                // setupMapSelection.
                Grid.comp.viewMode = 1.0f;
                Grid.comp.viewModeAim = 1.0f;
                Grid.comp.viewModeChangedFlag = true;
                comp.SetpuzzleMapContainerHiddenRecursive(false);
                Grid.comp.SetMapModeIconTextures();
                Grid.comp.SetgridContainerHiddenRecursive(true);
                Grid.comp.navButtonsContainer.hiddenRecursive = true;
                comp.puzzleBackgroundContainer.hiddenRecursive = true;
                Grid.comp.SetMapMode();
                SetpuzzleMapContainerHiddenRecursive(false);
                Grid.comp.SetMapModeIconTextures();




                // Any sale or special offer on coins or tokens swaps the normal pause button for
                // its sale version.
                bool onSale = false;
                if (Exchange.comp.AreCoinsOnSale() || Exchange.comp.AreTokensOnSale())
                {
                    onSale = true;
                }
                if (Exchange.comp.AreCoinsOnSpecialOffer() || Exchange.comp.AreTokensOnSpecialOffer())
                {
                    onSale = true;
                }
                if (onSale == true)
                {
                    Info.comp.pauseButton.hiddenRecursive = true;
                    Info.comp.salepauseButton.hiddenRecursive = false;
                }
                else
                {
                    Info.comp.pauseButton.hiddenRecursive = false;
                    Info.comp.salepauseButton.hiddenRecursive = true;
                }
            }
            Sfx.instance.Play("selectletter");
        };

        dp = 8;
        float ts = 0.75f;
        // The title label sits 52 units above the button centre at 0.75 scale, and the subtitle 8
        // units below at half that scale.
        mainMenuLabel = NuiText.Create("mainmenulabel", fontRenderer, new Vector2(0.0f, 52.0f), Dravevia.TextHandler.GetString("worldsbiggestMess"), ts, c, dp);
        mainMenuLabel.parent = mainMenuButton;

        mainMenuLabel2 = NuiText.Create("mainmenulabel2", fontRenderer, new Vector2(0.0f, -8.0f), Dravevia.TextHandler.GetString("wbadMess"), ts * 0.5f, c, dp);
        mainMenuLabel2.parent = mainMenuButton;

        dp = 9;
        xt = 0.0f;
        yt = -100.0f;
        dailydiamondButton = NuiButton.Create("dailydiamondButton", Example.comp.mainBlendRenderer, new Vector2(xt, yt), "Button_A.png", "Button_A.png", dp);
        dailydiamondButton.upColour = Color.white;
        dailydiamondButton.downColour = d;
        dailydiamondButton.parent = mainmenuContainer;


        // The handler first moves the daily puzzle forward if the day has changed, then points the
        // grid at it and goes straight to play.
        dailydiamondButton.onTouchEnded += delegate (NuiButton sender, CustomTouch touch)
        {
            DoingDailyDiamond=true;
			Grid.comp.starthighlightedLetter=Grid.comp.endhighlightedLetter=-1;
            Grid.comp.toggleLabel.text = Dravevia.TextHandler.GetString("mainmenuMess");

            SeeIfANewDailyDiamond();
            Grid.comp.validGrids[0] = PlayerProgress.DailyDiamondPuzzleNumber;
            // This converts the cell index the other way from the main menu path. Example: puzzle
            // 45 is column 45 % 19 = 7 and row 45 / 19 = 2.
            int column = Grid.comp.validGrids[0] % 19;
            int row = Grid.comp.validGrids[0] / 19;
            Grid.comp.gridX = column * Grid.GRIDTILESIZE;
            Grid.comp.gridY = row * Grid.GRIDTILESIZE;
			Grid.comp.mapzoomModeAim=0.0f;
			Grid.comp.mapzoomModeTimer=5.0f;
            Grid.comp.getGridLetters();
            Info.comp.UpDateProgressText();
            Titles.comp.updateGridTitles();
            // fade in
            fadeDir = 1.0f;
            fadeVal = 0.0f;
            Example.newGameStatus = Example.PLAYING_GAME;


            Sfx.instance.Play("selectletter");
        };

        dp = 8;
        ts = 0.60f;
        dailydiamondLabel = NuiText.Create("dailydiamondLabel", fontRenderer, new Vector2(0.0f, 46.0f), Dravevia.TextHandler.GetString("dailydiamondMess"), ts, c, dp);
        dailydiamondLabel.parent = dailydiamondButton;

        // The placeholder text is replaced by setStartMenuItemsHidden, called just below, or by
        // the countdown in Update.
        dailydiamondLabel2 = NuiText.Create("dailydiamondLabel", fontRenderer, new Vector2(0.0f, -8.0f), "3h 10m 35s", 0.375f, c, dp);
        dailydiamondLabel2.parent = dailydiamondButton;

        dailydiamondexclamation = NuiPicture.Create("dailydiamondexclamation", Example.comp.mainBlendRenderer, new Vector2(262.0f, 30.0f), "Button_Exclamation.png", dp);
        dailydiamondexclamation.parent = dailydiamondButton;


        // Called here as well so the daily label and exclamation reflect the puzzle's status as
        // soon as the menu exists.
        setStartMenuItemsHidden(false);


        Color transparent;
        transparent = Color.blue;
        transparent.a = 0.0f;
        // A 1200 by 1200 overlay that starts fully transparent and hidden; processFade sets its
        // alpha.
        fadebackground = NuiPicture.Create("mainmenubackground", Example.comp.fadeBlendRenderer, new Vector2(0.0f, 0.0f), (string)null, 1.0f);
        fadebackground.parent = root;
        fadebackground.size = new Vector2(1200.0f, 1200.0f);
        fadebackground.colour = transparent;
        fadebackground.hidden = true;
    }

    /// <summary>
    /// Shows or hides both menu buttons and, in either case, refreshes the daily puzzle: it may
    /// move to a new day, points Grid.gridX, gridY and validGrids[0] at it, and updates its label.
    /// </summary>
    public void setStartMenuItemsHidden(bool state)
    {
        mainMenuButton.hiddenRecursive = state;
        dailydiamondButton.hiddenRecursive = state;

        // DoingDailyDiamond is forced true for the status refresh and put back at the end, so
        // callers keep the value they had.
        bool wasDoingDailyDiamond = comp.DoingDailyDiamond;
        comp.DoingDailyDiamond = true;
        SeeIfANewDailyDiamond();
        Grid.comp.validGrids[0] = PlayerProgress.DailyDiamondPuzzleNumber;
        int column = Grid.comp.validGrids[0] % 19;
        int row = Grid.comp.validGrids[0] / 19;
        Grid.comp.gridX = column * Grid.GRIDTILESIZE;
        Grid.comp.gridY = row * Grid.GRIDTILESIZE;

        // Dividing the grid position by the tile size recovers the column and row of the daily
        // puzzle for the status update.
        PlayerProgress.UpdateStatusOfThisPuzzle((int)(Grid.comp.gridX / Grid.GRIDTILESIZE), (int)(Grid.comp.gridY / Grid.GRIDTILESIZE));
        int status = PlayerProgress.GetStatusOfThisPuzzle(PlayerProgress.DailyDiamondPuzzleNumber);
        if (status == 2)
        {// puzzle beaten
            // start next day countdown
            dailydiamondexclamation.hidden = true;
            // The countdown itself is written by Update each frame once the exclamation is hidden.
            countdownPrefix = Dravevia.TextHandler.GetString("ddnextMess");
        }
        else
        {
            dailydiamondLabel2.text = Dravevia.TextHandler.GetString("ddadMess");
        }
        comp.DoingDailyDiamond = false;
        // The daily button stays hidden until the first puzzle is beaten, even when state is
        // false.
        if (!PlayerProgress.HasPlayerBeatenFirstPuzzle())
        {
            dailydiamondButton.hiddenRecursive = true;
        }
        comp.DoingDailyDiamond = wasDoingDailyDiamond;
    }
    /// <summary>
    /// Restores the start menu from scratch: buttons shown, logos and promos parked off screen with
    /// zeroed movement, social logos hidden if already used, and the map, grid and game controls
    /// hidden or locked.
    /// </summary>
    public void setupStartMenu()
    {
        setStartMenuItemsHidden(false);

        Grid.SetupColourSwatches();
        // Starting positions far off screen and a background level of 0 let Update begin its
        // animation from black.
        Grid.comp.logo.localPositionY = 1000.0f;
        Grid.comp.logo.hiddenRecursive = false;
        Grid.comp.logoValterix.localPositionY = -1520.0f; ;
        Grid.comp.logoValterix.hiddenRecursive = false;
        logospeed = 0.0f;
        logospeed2 = 0.0f;
        logospeed3 = 0.0f;
        backcolour = 0.0f;

        Grid.comp.logoFacebook.localPositionY = -1920.0f;
        Grid.comp.logoTwitter.localPositionY = -1920.0f;
        Grid.comp.PromoWBPC.localPositionY = -1920.0f;
        Grid.comp.PromoWBWS.localPositionY = -1920.0f;
        Grid.comp.PromoWBJS.localPositionY = -1920.0f;
        Grid.comp.PromoWBSD.localPositionY = -1920.0f;
        Grid.comp.PromoWBMJ.localPositionY = -1920.0f;
        Grid.comp.PromoOCCW.localPositionY = -1920.0f;
        Grid.comp.PromoWBST.localPositionY = -1920.0f;


        Grid.comp.logoFacebook.hiddenRecursive = false;
        Grid.comp.logoTwitter.hiddenRecursive = false;
        Grid.comp.likethistrythese.hiddenRecursive = false;
        Grid.comp.PromoWBPC.hiddenRecursive = false;
        Grid.comp.PromoWBWS.hiddenRecursive = false;
        Grid.comp.PromoWBJS.hiddenRecursive = false;
        Grid.comp.PromoWBSD.hiddenRecursive = false;
        Grid.comp.PromoWBMJ.hiddenRecursive = false;
        Grid.comp.PromoOCCW.hiddenRecursive = false;
        Grid.comp.PromoWBST.hiddenRecursive = false;
        // Same rule as in Update, applied here so the logos are hidden before the first frame.
        if (PlayerProgress.Getlikedonfacebook())
        {
            Grid.comp.logoFacebook.hiddenRecursive = true;
        }
        if (PlayerProgress.Getfollowedontwitter())
        {
            Grid.comp.logoTwitter.hiddenRecursive = true;
        }

        Info.comp.MoveHeadingsBar(280.0f);

        // This tail matches setupGameHidden, plus hiding the answer tiles and moving the headings
        // bar.
        SetpuzzleMapContainerHiddenRecursive(true);
        puzzleBackgroundContainer.hiddenRecursive = true;
        Titles.comp.setPuzzleTitleViewable(0, true);
        Info.comp.topTouchButtonsContainer.lockedRecursive = true;
        Info.comp.pauseButton.lockedRecursive = true;
        Info.comp.salepauseButton.lockedRecursive = true;
        Grid.comp.navButtonsContainer.hiddenRecursive = true;
        Grid.comp.SetgridContainerHiddenRecursive(true);
        Grid.comp.gridtouch.hiddenRecursive = true;

        Titles.comp.SwitchOffAnswerTiles();
        Grid.comp.navButtonsContainer.hiddenRecursive = true;
    }
    /// <summary>
    /// Shows the puzzle screen: map icons, background, grid and touch area become visible and the
    /// top and pause buttons are unlocked.
    /// </summary>
    public void setupGame()
    {
        SetpuzzleMapContainerHiddenRecursive(false);
        Grid.comp.SetMapModeIconTextures();
        puzzleBackgroundContainer.hiddenRecursive = false;
        Info.comp.topTouchButtonsContainer.lockedRecursive = false;
        Info.comp.pauseButton.lockedRecursive = false;
        Info.comp.salepauseButton.lockedRecursive = false;

        // The navigation buttons show only once the first new puzzles are open, but the daily
        // puzzle always gets them.
        if (PlayerProgress.AreFirstNewPuzzlesOpen())
        {
            Grid.comp.navButtonsContainer.hiddenRecursive = false;
        }
        else
        {
            Grid.comp.navButtonsContainer.hiddenRecursive = true;
        }

        if (comp.DoingDailyDiamond)
        {
            Grid.comp.navButtonsContainer.hiddenRecursive = false; // daily diamond
        }

        Grid.comp.SetgridContainerHiddenRecursive(false);
        Grid.comp.gridtouch.hiddenRecursive = false;
        Titles.comp.updateGridTitles();
        // Lets the play timer run again; processFade clears this straight after when returning
        // from a pause popup.
        Example.comp.updateTimeFlag = true;
    }
    /// <summary>
    /// Hides and locks everything setupGame shows, without touching the start menu items.
    /// </summary>
    public void setupGameHidden()
    {
        SetpuzzleMapContainerHiddenRecursive(true);
        puzzleBackgroundContainer.hiddenRecursive = true;
        Titles.comp.setPuzzleTitleViewable(0, true);
        Info.comp.topTouchButtonsContainer.lockedRecursive = true;
        Info.comp.pauseButton.lockedRecursive = true;
        Info.comp.salepauseButton.lockedRecursive = true;
        Grid.comp.navButtonsContainer.hiddenRecursive = true;
        Grid.comp.SetgridContainerHiddenRecursive(true);
        Grid.comp.gridtouch.hiddenRecursive = true;
    }
    /// <summary>
    /// Shows the puzzle map scrolled to the current position, hides the start menu buttons and
    /// unlocks only the pause buttons.
    /// </summary>
    public void setupMapSelection()
    {

        SetpuzzleMapContainerHiddenRecursive(false);
        Grid.comp.SetMapModeIconTextures();
        puzzleBackgroundContainer.hiddenRecursive = true;
        // scroll to current position on map
        Grid.comp.setViewMode(1.0f, 1.0f);
        Grid.comp.gridtouch.hiddenRecursive = false;

        // This also re-points the grid at the daily puzzle as a side effect, so for a normal visit
        // the grid position is set again below.
        setStartMenuItemsHidden(true);

        Info.comp.topTouchButtonsContainer.lockedRecursive = true;
        Info.comp.pauseButton.lockedRecursive = false;
        Info.comp.salepauseButton.lockedRecursive = false;


        // For normal play the map centres on the player's first puzzle; during the daily puzzle
        // setStartMenuItemsHidden has already pointed the grid at it.
        if (!DoingDailyDiamond)
        {
            Grid.comp.gridX = (PlayerProgress.firstpuzzleX * Grid.GRIDTILESIZE);
            Grid.comp.gridY = (PlayerProgress.firstpuzzleY * Grid.GRIDTILESIZE);
            Grid.comp.updateValidGrids();
        }
        Titles.comp.updateGridTitles();
    }


    /// <summary>
    /// Drives the overlay alpha and, when a fade reaches its target, runs the setup for
    /// Example.newGameStatus, copies it to Example.gameStatus and records it in the menu history.
    /// </summary>
    public void processFade()
    {

        Color alph;
        alph.r = 0.0f;
        alph.g = 0.0f;
        alph.b = 0.0f;
        alph.a = 1.0f;
        // While a popup is running the overlay is held at 60 percent black and fade progress is
        // frozen until the popup is done.
        if (Popup.comp.doingPopup && Popup.comp.popupStatus != Popup.popupstatus.DONE)
        {
            alph.a = 0.6f;
            fadebackground.colour = alph;
            fadebackground.hidden = false;
            return;
        }

        // A target above the current level means a fade has been requested by a button or a menu.
        if (fadeVal < fadeDir)
        {// fade in background
            if (fadeDir == 2.0f)
            { // fade out from menu
                fadeVal = 2.0f;
            }
            else
            {
                fadebackground.hidden = false;

                fadeVal += Time.deltaTime * 2.5f;
            }
            // The level is set to the target here, so the completion block below runs in the same
            // call that starts the fade.
            fadeVal = fadeDir;
            fadebackground.hidden = true;

            if (fadeVal >= fadeDir)
            {
                // faded in/out completely
                if (fadeVal == 2.0f && fadeDir == 2.0f)
                {// menu fade
                    // A menu fade clears the fade state; if the menu came from a popup, the pause
                    // popup is restarted over a 75 percent dark overlay.
                    fadeVal = fadeDir = 0.0f;
                    fadebackground.hidden = true;
                    if (Popup.comp.menuFromPopup)
                    {
                        Popup.comp.doingPopup = true;
                        Popup.comp.popupStatus = Popup.popupstatus.START;
                        Popup.comp.popupID = Popup.popupid.MAIN_GAME_PAUSE;
                        Popup.comp.includehelpbutton = true;
                        alph.a = 0.75f;
                        fadebackground.colour = alph;
                        fadebackground.hidden = false;
                    }
                }
                else
                {
                    // A normal fade also refreshes the colour swatches and returns the headings
                    // bar to 0 before clearing the fade state.
                    Grid.SetupColourSwatches();
                    Info.comp.MoveHeadingsBar(-0.0f);
                    fadeVal = 1.0f;
                    fadeDir = 0.0f;
                    fadeVal = fadeDir = 0.0f;
                }
                // The switch runs after either kind of completed fade, so a menu fade also
                // rebuilds the screen for the current target status.
                switch (Example.newGameStatus)
                {
                    case Example.START_MENU: // show MAIN MENU

                        comp.setupStartMenu();
                        break;
                    case Example.MAP_SELECTION: // show PUZZLE MAP SCREEN

                        Grid.comp.logo.hidden = true;
                        Grid.comp.logoValterix.hiddenRecursive = true;
                        Grid.comp.logoFacebook.hiddenRecursive = true;
                        Grid.comp.logoTwitter.hiddenRecursive = true;
                        Grid.comp.likethistrythese.hiddenRecursive = true;
                        Grid.comp.PromoWBPC.hiddenRecursive = true;
                        Grid.comp.PromoWBWS.hiddenRecursive = true;
                        Grid.comp.PromoWBJS.hiddenRecursive = true;
                        Grid.comp.PromoWBSD.hiddenRecursive = true;
                        Grid.comp.PromoWBMJ.hiddenRecursive = true;
                        Grid.comp.PromoOCCW.hiddenRecursive = true;
                        Grid.comp.PromoWBST.hiddenRecursive = true;
                        Grid.comp.googleSignIn.hiddenRecursive = true;
                        Grid.comp.googleAchievements.hiddenRecursive = true;

                        comp.setupMapSelection();
                        break;
                    case Example.PLAYING_GAME: // show GAME SCREEN

                        // only do game map if beaten first
                        if (PlayerProgress.HasPlayerBeatenFirstPuzzle() == false || DoingDailyDiamond)
                        {
                            Grid.comp.logo.hidden = true;
                            Grid.comp.logoValterix.hidden = true;
                            Grid.comp.logoFacebook.hiddenRecursive = true;
                            Grid.comp.logoTwitter.hiddenRecursive = true;
                            Grid.comp.googleSignIn.hiddenRecursive = true;
                            Grid.comp.googleAchievements.hiddenRecursive = true;
                            Grid.comp.likethistrythese.hiddenRecursive = true;
                            Grid.comp.PromoWBPC.hiddenRecursive = true;
                            Grid.comp.PromoWBWS.hiddenRecursive = true;
                            Grid.comp.PromoWBSD.hiddenRecursive = true;
                            Grid.comp.PromoWBJS.hiddenRecursive = true;
                            Grid.comp.PromoWBMJ.hiddenRecursive = true;
                            Grid.comp.PromoOCCW.hiddenRecursive = true;
                            Grid.comp.PromoWBST.hiddenRecursive = true;
                            comp.setupMapSelection();
                            Grid.comp.SetPuzzleMode();
                        }
                        else
                        {
                            // Returning from the pause popup clears the popup flag and stops the
                            // timer flag that setupGame just set.
                            comp.setupGame();
                            if (Popup.comp.menuFromPopup)
                            {
                                Popup.comp.menuFromPopup = false;
                                Example.comp.updateTimeFlag = false;
                            }
                        }

                        break;
                }
                Example.gameStatus = Example.newGameStatus;

                // Each completed fade pushes the new status at the next index. Example: index 0
                // becomes 1 and the status is stored at menuArray[1].
                if (backButtonPressed == false)
                {
                    Example.comp.menuArrayIndex++;
                    Example.comp.menuArray[Example.comp.menuArrayIndex] = Example.newGameStatus;
                }
                else
                {
                    backButtonPressed = false;
                }
            }
        }
        else
        {
            // Otherwise the level falls at 2.5 per second, so from 1 to 0 takes 0.4 seconds; on
            // reaching the target both values reset and the overlay hides. With both at 0 this
            // branch just keeps the overlay hidden.
            fadeVal -= Time.deltaTime * 2.5f;
            if (fadeVal <= fadeDir)
            {
                fadeVal = fadeDir = 0.0f;
                fadebackground.hidden = true;
            }
        }
        // The overlay is black, so its alpha equals the fade level.
        alph.a = fadeVal;
        fadebackground.colour = alph;
    }

    /// <summary>
    /// Map icons are shown or hidden by activating or deactivating their GameObjects, one for each
    /// slot up to MAXMINIPUZZLES.
    /// </summary>
    public void SetpuzzleMapContainerHiddenRecursive(bool hidden)
    {
        bool active = false;
        if (hidden == false)
        {
            active = true;
        }
        for (int cell = 0; cell < PlayerProgress.MAXMINIPUZZLES; cell++)
        {
            puzzleMapIconSprites[cell].gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Advances the daily puzzle at most once per call, keyed on a count of whole days from 1
    /// January of year 1. Example: going from the last day of one year, leap or not, to the first
    /// day of the next is a difference of 1, so the streak survives.
    /// </summary>
    void SeeIfANewDailyDiamond()
    {
        System.DateTime now = System.DateTime.Now;
        // A day count for today. Example: a stored date of 738000 with today at 738001 gives a
        // difference of 1.
        int today = (now - System.DateTime.MinValue).Days;
        int lastPlayDate = PlayerProgress.LastDailyDiamondPlayDate;
        int days = today - lastPlayDate;
        // Differences below -300 have a year of days added back; smaller negative differences
        // leave the puzzle unchanged.
        if (days < -300)
        {
            days += 365;
        }
        // However many days have passed, the puzzle moves on by one. Example: a gap of 3 days
        // still gives the next puzzle number, but the streak drops to 0.
        if (days >= 1)
        {
            PlayerProgress.DailyDiamondPuzzleNumber++;
            if (days != 1)
            {
                PlayerProgress.DDcurrentstreak = 0;
            }
            // The new puzzle starts with no progress, and the play date is then stored as today,
            // so a second call on the same day does nothing.
            PlayerProgress.zeroDailyDiamondProgress();
            PlayerProgress.SaveProgress();
            PlayerProgress.SetLastDailyDiamondPlayDate(today);
        }
        // Past the last puzzle the sequence wraps to 0, and today is stored again.
        if (PlayerProgress.DailyDiamondPuzzleNumber >= TextDataCreator.comp.NumberOfDailyDiamondPuzzles)
        {

            PlayerProgress.DailyDiamondPuzzleNumber = 0;
            PlayerProgress.SetLastDailyDiamondPlayDate(today);
        }
    }
}
