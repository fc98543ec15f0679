using Dravevia;
using Prime31;
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;


public class Grid : MonoBehaviour
{
    /// <summary>
    /// Side of one puzzle in cells. The letter map is 19 puzzles wide, so one map row holds 11*19 =
    /// 209 cells and a cell's map index is row*209 + column; that 209 stride recurs below as
    /// GRIDTILESIZE * 19.
    /// </summary>
    public const int GRIDTILESIZE = 11;

    /// <summary>
    /// Square backdrop behind the tiles: texture 0 normally and 1 in the daily diamond mode, with
    /// its alpha scaled by (1 - viewMode) so it fades out on the way to the map.
    /// </summary>
    public NuiMultiPicture gridbackground;

	/// <summary>
	/// When true, the next completed switch into map view skips the interstitial ad; that switch
	/// clears it again whatever happened.
	/// </summary>
	public bool suppressChartboostThisTime = false;

    /// <summary>
    /// Chooses how SetPuzzleMode charges for unlocking a locked puzzle: its token cost in tokens,
    /// or that cost times 60 in coins.
    /// </summary>
    public bool payingwithtokens = false;

    /// <summary>
    /// Container hidden and shown together with the tile sprites by
    /// SetgridContainerHiddenRecursive.
    /// </summary>
    public NuiContainer gridContainer;

    /// <summary>
    /// Local tile index of the selected word's first cell, copied from starthighlightedLetter each
    /// time a word is selected.
    /// </summary>
    public int firstletterintanswerword = 0;

    /// <summary>
    /// Puzzle number, counted like validGrids, of the locked puzzle whose map icon animates; -1
    /// when ChoosePrizePuzzle picked none.
    /// </summary>
    public int prizepuzzle = 0;

    /// <summary>
    /// Clock for the prize icon animation: grows by 12 per second and resets to 0 once past 6.
    /// </summary>
    public float ppframe = 0f;

    /// <summary>
    /// Reset to the null character whenever a new word is selected.
    /// </summary>
    public char answerprogress;
    public NuiText likethistrythese;
    /// <summary>
    /// Cross-promotion buttons: each logs its own analytics event and opens a store page, picking
    /// one of two links by AndroidUtils.isAmazonBuild.
    /// </summary>
    public NuiButton PromoWBWS;
    public NuiButton PromoWBJS;
    public NuiButton PromoWBSD;
    public NuiButton PromoWBPC;
    public NuiButton PromoWBMJ;
    public NuiButton PromoOCCW;
    public NuiButton PromoWBST;

    public Vector2 scrollmodetouchingpos = new Vector2(0f, 0f);
    /// <summary>
    /// Last touch position in grid units, written by puzzle-view touches before any selection work.
    /// </summary>
    public Vector2 currenttouchpos = new Vector2(0f, 0f);

    /// <summary>
    /// Time.time at the start of the current touch.
    /// </summary>
    public float firsttouchtime = 0f;

    /// <summary>
    /// Holds the map/puzzle toggle button; shown by startNavButtons when the view settles on the
    /// puzzle and hidden when it settles on the map.
    /// </summary>
    public NuiContainer navButtonsContainer;
    /// <summary>
    /// Invisible rectangle over the grid; every grid and map touch is handled by its three events,
    /// wired up in CreateGrid.
    /// </summary>
    public NuiTouchArea gridtouch;
    public NuiButton toggleButton;
    public NuiText toggleLabel;

    public NuiMultiPicture background;

    public NuiButton logo;
    public NuiButton logoValterix;
    public NuiButton logoFacebook;
    public NuiText like;
    public NuiText fbplus;
    public NuiButton logoTwitter;
    public NuiText follow;
    public NuiText twplus;

    public NuiPicture HudBar;
    public NuiButton Coinsbackground;
    public NuiPicture CoinsIcon;
    public NuiButton Tokensbackground;
    public NuiPicture TokensIcon;
    public NuiButton progressbackground;
    /// <summary>
    /// Set when the map zoom finishes growing to its aim and cleared as soon as it starts shrinking
    /// again.
    /// </summary>
    public bool toolTokenFlag = false;

    public NuiButton googleSignIn;
    public NuiButton googleAchievements;
    public NuiButton freetokensbutton;
    public NuiPicture freeTokensIcon;
    public NuiFlowingText getfreetokenstext;

    /// <summary>
    /// Top-left of the 11x11 window, in map cells; whole multiples of 11 once snapped, so puzzle
    /// column 3, row 2 gives gridX 33 and gridY 22. Their integer parts feed every map index below.
    /// </summary>
    public float gridX = 0f;
    public float gridY = 0f;

    public bool currentlytouching = false;

    /// <summary>
    /// Tile spacing of 51 units, recorded before any aspect correction; the layout scales it by
    /// 13/11 (about 60.27) to match the touch hit test.
    /// </summary>
    public float m_xStep;
    public float m_yStep;
    /// <summary>
    /// Position of the first tile column and row, -307 and 307, used by ProcessLetterSprites as the
    /// grid origin.
    /// </summary>
    float m_gridXco;
    float m_gridYco;
    /// <summary>
    /// Overwritten with 0.65 on each layout pass in ProcessLetterSprites.
    /// </summary>
    public float m_gridScale;

    /// <summary>
    /// viewMode before the latest animation step; ProcessLetterSprites places and sizes the letter
    /// tiles from it, so the grid trails viewMode by one step.
    /// </summary>
    public float oldviewMode = 0f;
    /// <summary>
    /// 0 shows the puzzle and 1 the map; values between occur during a transition, which moves 3
    /// units per second and so lasts about a third of a second.
    /// </summary>
    public float viewMode = 0f;
    /// <summary>
    /// Raised for one frame when a transition ends or colours change, forcing ProcessLetterSprites
    /// and ScrollAroundGrid to redo their work; DealWithToggleViewMode clears it first thing on
    /// each call.
    /// </summary>
    public bool viewModeChangedFlag = false;
    /// <summary>
    /// viewMode when the current touch began; map pans and taps act only if the touch began in map
    /// view as well.
    /// </summary>
    float modeWhenBegun = 0f;
    /// <summary>
    /// True after a layout pass made while the grid was shrunk, so that one more pass runs at full
    /// size once viewMode is back to 0.
    /// </summary>
    bool lastviewmodenotone = false;
    /// <summary>
    /// Target of viewMode: set to 1 by SetMapMode and to 0 by SetPuzzleMode.
    /// </summary>
    public float viewModeAim = 0f;

    /// <summary>
    /// Map zoom, 0 for the whole map and 1 for icons drawn 2.5 times larger; eases toward
    /// mapzoomModeAim at 3 per second.
    /// </summary>
    public float mapzoomMode = 0f;
    public float mapzoomModeAim = 0f;
    /// <summary>
    /// Seconds left before the zoom aim drops back to 0; taps and pans set it to 5, and it counts
    /// down only while the title box is hidden.
    /// </summary>
    public float mapzoomModeTimer = 0f;

    /// <summary>
    /// Current shift of the map icons while zoomed; each value chases its Aim, which the zoom
    /// animation recomputes from the selected puzzle and which panning nudges.
    /// </summary>
    public float mapzoomModeXoffset = 0f;
    public float mapzoomModeYoffset = 0f;
    public float mapzoomModeXoffsetAim = 0f;
    public float mapzoomModeYoffsetAim = 0f;

    /// <summary>
    /// Subtracted from the grid's starting y: 376 - 34 - 4 gives 338 for the first row.
    /// </summary>
    static float yAdjBodge = 34f;

    /// <summary>
    /// Singleton backing comp; the last Grid to run Awake wins, and the rest of this class reaches
    /// shared state through comp.
    /// </summary>
    static Grid m_component;

    public static Grid comp
    {
        get
        {
            return m_component;
        }
    }

    /// <summary>
    /// Flash switches read by Update each frame to pulse the coin, token and progress HUD buttons.
    /// </summary>
    public static bool flashVC = false;
    public static bool flashProgress = false;
    public static bool flashTokens = false;

    /// <summary>
    /// One grid cell. letter holds the map letter or '*' for a block; textsprite draws the glyph
    /// and textback the square; col is the glyph colour used for colstate 3. colstate is a pending
    /// colour change consumed by UpdateMeshForGridText: 1 plain, 2 selected and unsolved, 3 use
    /// col, 4 selected and solved, 0 nothing pending.
    /// </summary>
    public struct gridTile
    {
        public char letter;
        public SuSprite textsprite;
        public SuSprite textback;
        public Color col;
        public int colstate;
    }

    /// <summary>
    /// 121 = 11*11 cells, stored row by row at index row*11 + column.
    /// </summary>
    public gridTile[] tile = new gridTile[121];

    /// <summary>
    /// Local indices of the first and last cells of the selected word, both -1 with no selection;
    /// horizontalhighlight tells whether they lie on a row or a column.
    /// </summary>
    public int starthighlightedLetter = -1;
    public int endhighlightedLetter = -1;
    public bool horizontalhighlight = true;
    /// <summary>
    /// One slot per position in the selected word, '*' when empty; a vertical word on rows 2 to 5
    /// uses slots 0 to 3.
    /// </summary>
    public char[] answergiven = new char[GRIDTILESIZE];
    /// <summary>
    /// Cell that anchored the last selection; touching it again flips between across and down.
    /// </summary>
    public int lastinitialhighlightedLetter = -1;
    /// <summary>
    /// Touch positions in grid units shared across handlers: initialtouchpos is where the touch
    /// began, and touchpos is set on begin and on each map pan step, so a map tap needs the two
    /// within 10 units of each other.
    /// </summary>
    public static Vector2 touchpos = new Vector2(0f, 0f);
    public static Vector2 initialtouchpos = new Vector2(0f, 0f);

    /// <summary>
    /// Single entry holding the selected puzzle number, row*19 + column; compared with -1 where no
    /// puzzle may be selected.
    /// </summary>
    public int[] validGrids = new int[1];

    /// <summary>
    /// comp is set here, before this object's Start uses it.
    /// </summary>
    private void Awake()
    {
        m_component = this;
    }

    // Use this for initialization
    void Start()
    {
        // Reads comp.background, so Createbackground must already have run for this instance.
        Grid.SetupColourSwatches();
		// Also reset to 0 on every grid touch.
		TimeDoingNothing = 0f;
    }

    /// <summary>
    /// Vertical HUD shift computed in CreateGrid from the screen shape.
    /// </summary>
    public float HUDBoxOffset = 0f;
    /// <summary>
    /// Vertical offset of grid rendering and touches, set by ScrollAroundGrid to 32, or 50 when
    /// orthosizescalefactor is at most 1; every touch handler adds it to the touch y.
    /// </summary>
    public float GridBoxOffset = 0f;
    /// <summary>
    /// Resting y of the touch area (40); ScrollAroundGrid moves the area to this minus
    /// GridBoxOffset.
    /// </summary>
    public float GridTouchBaseY = 0;

    public float TimeDoingNothing;

    /// <summary>
    /// Set when the rate prompt was shown on the latest arrival in map view; that arrival then
    /// shows no interstitial ad.
    /// </summary>
    public static bool rateThisAppFlag = false;

    /// <summary>
    /// Cleared when a touch that began and ended in puzzle view leaves a selection longer than one
    /// cell.
    /// </summary>
    public bool justFoundWord = false;

    /// <summary>
    /// Palette filled by SetupColourSwatches for the current visual style and read by
    /// AdjustVisualStyle, UpdateMeshForGridText and ScrollAroundGrid.
    /// </summary>
    public static Color entercol = new Color();
    public static Color entercoldown = new Color();
    public static Color entercoltext = new Color();
    public static Color entercoltextcontrast = new Color();
    public static Color greyedpuzzle = new Color();
    public static Color whitesquares = new Color();
    public static Color hudboxcolup = new Color();
    public static Color hudboxcoldown = new Color();
    public static Color hudtextcol = new Color();
    public static Color cluetextcol = new Color();
    public static Color iconscol = new Color();
    public static Color popupbuttoncolup = new Color();
    public static Color popupbuttoncoldown = new Color();
    public static Color popuptextcol = new Color();
    public static Color popuptextcol2 = new Color();
    public static Color questpopupcol = new Color();
    public static Color gridbackgroundcolour = new Color();
    public static Color maplockedcol = new Color();
    public static Color mapopenedcol = new Color();

    /// <summary>
    /// Fills the static palette for visual style 0 to 4 and selects the matching background
    /// texture. Several values are assigned and then overwritten in the same branch, so only the
    /// last assignment counts; entercoldown, for instance, ends as the shared yellow in every
    /// style. A style outside 0 to 4 changes only the background index and the two map colours,
    /// leaving the rest as before. Needs comp.background and, for styles 1, 2 and 4, FrontEnd.comp.
    /// </summary>
    public static void SetupColourSwatches()
    {
        int visualstyle = PlayerProgress.Getvisualstyle();
        comp.background.textureIndex = visualstyle;
        maplockedcol = Color.white;
        mapopenedcol = Color.white;
        // Shared yellow, blue and three-quarter white used across styles.
        Color yelloww = Color.white;
        yelloww.r = 0.8980392f;
        yelloww.g = 0.6862745f;
        yelloww.b = 0.23529412f;
        yelloww.a = 1f;
        Color bluee = Color.blue;
        bluee.r = 0.18039216f;
        bluee.g = 0.4862745f;
        bluee.b = 0.6784314f;
        Color whitee = Color.white;
        whitee.a = 0.75f;
        // Style 0: blue HUD text and icons on half-transparent white HUD boxes.
        if (visualstyle == 0)
        {
            entercol.r = 0.99607843f;
            entercol.g = 0.7647059f;
            entercol.b = 0.2627451f;
            entercol.a = 1f;
            entercoldown.r = 0.89647055f;
            entercoldown.g = 0.6882353f;
            entercoldown.b = 0.2364706f;
            entercoldown.a = 1f;
            // Replaces the component values just above.
            entercoldown = yelloww;
            entercoltext = bluee;
            entercoltextcontrast.r = 0f;
            entercoltextcontrast.g = 0f;
            entercoltextcontrast.b = 0f;
            entercoltextcontrast.a = 1f;
            greyedpuzzle = Color.white;
            whitesquares = Color.white;
            hudboxcolup = Color.white;
            hudboxcolup.a = 0.5f;
            hudboxcoldown = Color.white;
            hudboxcoldown.a = 0.4f;
            hudtextcol = bluee;
            cluetextcol = Color.white;
            iconscol = bluee;
            popupbuttoncolup = Color.white;
            popupbuttoncoldown = whitee;
            popuptextcol = Color.white;
            popuptextcol2 = Color.black;
            questpopupcol = Color.gray;
            questpopupcol.a = 0.95f;
            gridbackgroundcolour = Color.black;
            gridbackgroundcolour.a = 0f;
        }
        // Style 1: black HUD text and icons, with grey pressed HUD boxes.
        if (visualstyle == 1)
        {
            entercol.r = 0.99607843f;
            entercol.g = 0.7647059f;
            entercol.b = 0.2627451f;
            entercol.a = 1f;
            entercoldown.r = 0.9f;
            entercoldown.g = 0.7764706f;
            entercoldown.b = 0.5647059f;
            entercoldown.a = 1f;
            entercoldown = yelloww;
            entercoltext.r = 0f;
            entercoltext.g = 0f;
            entercoltext.b = 0f;
            entercoltext.a = 1f;
            entercoltextcontrast.r = 0f;
            entercoltextcontrast.g = 0f;
            entercoltextcontrast.b = 0f;
            entercoltextcontrast.a = 1f;
            greyedpuzzle.r = 0.7529412f;
            greyedpuzzle.g = 0.7529412f;
            greyedpuzzle.b = 0.7529412f;
            greyedpuzzle.a = 1f;
            greyedpuzzle = Color.white;
            whitesquares = Color.white;
            hudboxcolup = Color.white;
            hudboxcoldown = Color.grey;
            Color hudtextter = Color.white;
            hudtextter.r = 0.14117648f;
            hudtextter.g = 0f;
            hudtextter.b = 0.21960784f;
            hudtextter.a = 1f;
            hudtextcol = Color.black;
            cluetextcol = Color.white;
            iconscol = Color.black;
            popupbuttoncolup = Color.white;
            popupbuttoncoldown = whitee;
            popuptextcol = Color.white;
            popuptextcol2 = Color.black;
            questpopupcol = Color.gray;
            questpopupcol.a = 0.95f;
            gridbackgroundcolour = Color.black;
            gridbackgroundcolour.a = 0f;

            // In the daily diamond mode the backdrop stays fully transparent in this style.
            if (FrontEnd.comp.DoingDailyDiamond == true)
            {
                gridbackgroundcolour.a = 0f;
            }
        }
        // Style 2: dark brown HUD and clue text on faint black HUD boxes, with grey icons for
        // locked map puzzles.
        if (visualstyle == 2)
        {
            entercol.r = 0.99607843f;
            entercol.g = 0.7647059f;
            entercol.b = 0.2627451f;
            entercol.a = 1f;
            entercoldown.r = 0.7341176f;
            entercoldown.g = 0.67764705f;
            entercoldown.b = 0.6211765f;
            entercoldown.a = 1f;
            entercoldown = yelloww;
            entercoltext.r = 0.19607843f;
            entercoltext.g = 0.19215687f;
            entercoltext.b = 0.18431373f;
            entercoltext.a = 1f;
            entercoltextcontrast.r = 0f;
            entercoltextcontrast.g = 0f;
            entercoltextcontrast.b = 0f;
            entercoltextcontrast.a = 1f;
            greyedpuzzle = Color.white;
            whitesquares = Color.white;
            Color hudtextter = Color.black;
            hudtextter.r = 0.2f;
            hudtextter.g = 0.1f;
            hudtextter.b = 0.05f;
            hudboxcolup = Color.black;
            hudboxcolup.a = 0.1f;
            hudboxcoldown = Color.black;
            hudboxcoldown.a = 0.05f;
            hudtextcol = hudtextter;
            cluetextcol = hudtextter;
            iconscol = hudtextter;
            popupbuttoncolup = Color.white;
            popupbuttoncoldown = whitee;
            popuptextcol = Color.white;
            popuptextcol2 = Color.black;
            questpopupcol = Color.gray;
            questpopupcol.a = 0.95f;
            gridbackgroundcolour = Color.black;
            gridbackgroundcolour.a = 0f;

            // The daily diamond backdrop is 70% opaque in this style.
            if (FrontEnd.comp.DoingDailyDiamond == true)
            {
                gridbackgroundcolour.a = 0.7f;
            }

            maplockedcol = Color.grey;
            mapopenedcol = Color.white;
        }
        // Style 3: purple HUD text and icons.
        if (visualstyle == 3)
        {
            entercol.r = 0.99607843f;
            entercol.g = 0.7647059f;
            entercol.b = 0.2627451f;
            entercol.a = 1f;
            entercoldown.r = 0.9f;
            entercoldown.g = 0.7552941f;
            entercoldown.b = 0.26117647f;
            entercoldown.a = 1f;
            entercoldown = yelloww;
            entercoltext.r = 0.19607843f;
            entercoltext.g = 0.19215687f;
            entercoltext.b = 0.18431373f;
            entercoltext.a = 1f;
            entercoltextcontrast.r = 0f;
            entercoltextcontrast.g = 0f;
            entercoltextcontrast.b = 0f;
            entercoltextcontrast.a = 1f;
            greyedpuzzle = Color.white;
            whitesquares = Color.white;
            hudboxcolup = Color.white;
            hudboxcoldown = Color.grey;
            Color hudtextter = Color.white;
            hudtextter.r = 0.5254902f;
            hudtextter.g = 0.14509805f;
            hudtextter.b = 0.7372549f;
            hudtextter.a = 1f;
            hudtextcol = hudtextter;
            cluetextcol = Color.white;
            iconscol = hudtextter;
            popupbuttoncolup = Color.white;
            popupbuttoncoldown = whitee;
            popuptextcol = Color.white;
            popuptextcol2 = Color.black;
            questpopupcol = Color.gray;
            questpopupcol.a = 0.95f;
            gridbackgroundcolour = Color.black;
            gridbackgroundcolour.a = 0f;
        }
        // Style 4: orange-red for HUD text, icons and answer tile text.
        if (visualstyle == 4)
        {
            Color hudtextter = Color.white;
            hudtextter.r = 0.99607843f;
            hudtextter.g = 0.21960784f;
            hudtextter.b = 0.0f;
            hudtextter.a = 1f;
            entercol.r = 0.99607843f;
            entercol.g = 0.7647059f;
            entercol.b = 0.2627451f;
            entercol.a = 1f;
            entercoldown.r = 0.9f;
            entercoldown.g = 0.7764706f;
            entercoldown.b = 0.5647059f;
            entercoldown.a = 1f;
            entercoldown = yelloww;
            entercoltext = hudtextter;
            entercoltextcontrast.r = 0f;
            entercoltextcontrast.g = 0f;
            entercoltextcontrast.b = 0f;
            entercoltextcontrast.a = 1f;
            greyedpuzzle.r = 0.7529412f;
            greyedpuzzle.g = 0.7529412f;
            greyedpuzzle.b = 0.7529412f;
            greyedpuzzle.a = 1f;
            greyedpuzzle = Color.white;
            whitesquares = Color.white;
            hudboxcolup = Color.white;
            hudboxcoldown = Color.grey;
            hudtextcol = hudtextter;
            cluetextcol = Color.white;
            iconscol = hudtextter;
            popupbuttoncolup = Color.white;
            popupbuttoncoldown = whitee;
            popuptextcol = Color.white;
            popuptextcol2 = Color.black;
            questpopupcol = Color.gray;
            questpopupcol.a = 0.95f;
            gridbackgroundcolour = Color.black;
            gridbackgroundcolour.a = 0f;

            // Half-opaque daily diamond backdrop in this style.
            if (FrontEnd.comp.DoingDailyDiamond == true)
            {
                gridbackgroundcolour.a = 0.5f;
            }
        }
    }

    /// <summary>
    /// Pushes the current palette onto live controls after SetupColourSwatches, and raises
    /// viewModeChangedFlag so the next layout pass also recolours the grid and the map.
    /// </summary>
    public void AdjustVisualStyle()
    {
        viewModeChangedFlag = true;

        // Answer tiles 0 to 11 all take the style's text and pressed colours.
        for (int i = 0; i < 12; i++)
        {
            Titles.comp.answertile[i].label.colour = Grid.entercoltext;
            Titles.comp.answertile[i].answerbutton.downColour = Grid.entercoldown;
            Titles.comp.answertile[i].answerbutton.upColour = Color.white;
        }

        freetokensbutton.downColour = hudboxcoldown;
        freetokensbutton.upColour = hudboxcolup;
        gridbackground.colour = gridbackgroundcolour;
        Info.comp.BinIcon.colour = iconscol;
        Info.comp.RevealIcon.colour = iconscol;
        toggleLabel.colour = hudtextcol;
        Info.comp.BinCoinText.colour = hudtextcol;
        Info.comp.RevealCoinText.colour = hudtextcol;
        Info.comp.progressText.colour = hudtextcol;

        Titles.comp.puzzleTitle.label.colour = cluetextcol;

        // The clue title shadow is half-transparent black, turned off in style 2 where the text
        // itself is dark.
        Color shadowcol = Color.black;
        shadowcol.a = 0.5f;
        int visualstyle = PlayerProgress.Getvisualstyle();
        if (visualstyle == 2)
        {
            shadowcol.a = 0f;
        }
        Titles.comp.puzzleTitle.shadow.colour = shadowcol;

        comp.likethistrythese.colour = Color.white;
        if (visualstyle == 2)
        {
            comp.likethistrythese.colour = Color.black;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Per frame, animates the prize icon while the map is fully shown and pulses the HUD
        // buttons whose flash flags are set.
        int mint = TextDataCreator.GetIntRandomRange(0, 100);

        if (viewMode == 1f)
        {
            AnimatePrizePuzzleSquare();
        }

        Color flashers = Color.white;
        // Triangle wave with a one-second period: (int)(time*32) & 31 runs 0 to 31, folded to
        // 0..15..0, then brightness = step/24 + 0.33 ranges from 0.33 to about 0.96. At 0.25 s,
        // step 8 gives about 0.66.
        int step = (int)(Time.time * 32);
        step &= 31;
        if (step > 15)
        {
            step = 31 - step;
        }
        float brightness = step / 24f;
        brightness += 0.33f;
        flashers.r = brightness;
        flashers.g = brightness;
        flashers.b = brightness;

        if (flashVC)
        {
            Coinsbackground.upColour = flashers;
            Tokensbackground.upColour = flashers;
        }
        else
        {
            Coinsbackground.upColour = Color.white;
            Tokensbackground.upColour = Color.white;
        }

        if (flashProgress)
        {
            progressbackground.upColour = flashers;
        }
        else
        {
            progressbackground.upColour = Color.white;
        }
        // Decided last, so flashTokens alone sets the token box colour even when flashVC is on.
        if (flashTokens)
        {
            Tokensbackground.upColour = flashers;
        }
        else
        {
            Tokensbackground.upColour = Color.white;
        }

    }

    /// <summary>
    /// Creates the full-screen style backdrop whose texture index SetupColourSwatches sets.
    /// </summary>
    public void Createbackground(NuiRoot root)
    {
        float ZBASE = Example.MENUBOX_BASE_Z;
        ZBASE += 15f;
        // Order matches visualstyle 0 to 4.
        string[] texturenames = new string[]
            {
                "Background_Apw.png",
                "Background_Bpw.png",
                "Background_Cpw.png",
                "Background_Dpw.png",
                "Background_Epw.png"
            };
        background = NuiMultiPicture.Create("background", Example.comp.backgroundSolidRenderer,
            new Vector2(0f, 0f), texturenames, ZBASE);
        background.parent = root;
        background.scale = new Vector2(205f * 0.01f, 205f * 0.01f);
    }

    Vector2 touchPos = new Vector2(0f, 0f);

    /// <summary>
    /// Builds the puzzle view: resets view and zoom state, creates the backdrop, the touch area and
    /// 121 pairs of tile sprites, loads the letters of the player's first puzzle, and creates the
    /// HUD, toggle, social and promo buttons. Locals such as xStep, yStep, xmini and ymini are
    /// captured by the touch delegates, so the delegates see any change made to them before they
    /// run.
    /// </summary>
    public void CreateGrid(Camera referenceCamera, NuiRoot root, NuiControlRenderer fontRenderer)
    {
        Color bluee = Color.blue;
        bluee.r = 0.18039216f;
        bluee.g = 0.4862745f;
        bluee.b = 0.6784314f;
        Color grey = Color.grey;
        grey.r = 0.8784314f;
        grey.g = 0.8784314f;
        grey.b = 0.8784314f;
        Color whitee = Color.white;
        whitee.a = 0.75f;

        SetupColourSwatches();

        Example.comp.updateTimeFlag = true;

        // Resets the selection to puzzle 0 and both the view and the zoom to rest, so a fresh grid
        // starts in puzzle view.
        validGrids[0] = 0;
        oldviewMode = 0f;
        viewMode = 0f;
        viewModeAim = 0f;
        mapzoomMode = 0f;
        mapzoomModeAim = 0f;
        mapzoomModeTimer = 0f;

        // The window starts on the player's first puzzle; firstpuzzleX 2 gives gridX 22.
        gridX = PlayerProgress.firstpuzzleX * GRIDTILESIZE;
        gridY = PlayerProgress.firstpuzzleY * GRIDTILESIZE;

        float offsetxx = 0f;
        float offsetyy = 400f;
        float scalee = 1f;
        float xStep = 51f;
        float yStep = 51f;
        float ZBASE = Example.MENUBOX_BASE_Z;
        // Map icon spacing, 51*13/19 ≈ 34.9; it scales the tap margins and the pan limits.
        float xmini = xStep * 13f / 19f;
        float ymini = yStep * 13f / 19f;
        m_xStep = xStep;
        m_yStep = yStep;

        gridContainer = NuiContainer.Create("gridContainer", new Vector2(0f, 0f));
        gridContainer.parent = root;

        ZBASE = Example.MENUBOX_BASE_Z;
        ZBASE += 10f;

        string[] texturenames = new string[]
            {
                "CrosswordSquare_A.png",
                "diamondbackground.png",
            };

        gridbackground = NuiMultiPicture.Create("gridbackground", Example.comp.gridBlendRenderer,
            new Vector2(0f, 0f), texturenames, ZBASE);
        gridbackground.scale = new Vector2(12.25f, 12.25f);
        gridbackground.parent = FrontEnd.comp.puzzleBackgroundContainer;

        gridbackground.colour = gridbackgroundcolour;

        // Half-width of the camera view in world units; the touch area spans twice this.
        float ortho = referenceCamera.orthographicSize;
        float left = ortho * referenceCamera.aspect;

        //adjust for crazy screens
        if (Example.comp.realAspectRatio < 0.6666f)
        {
            // Very tall screens (ratio below 0.6666) shrink the vertical step so 13 rows still
            // fit; the touch delegates and the tile layout below see the new value because they
            // use yStep itself, while m_yStep keeps 51.
            yStep = 53f * Example.comp.realAspectRatio / referenceCamera.aspect;
        }

        offsetyy = 40f;
        float rectwidth = left * 2f;
        // 13 steps tall: the 11 rows at a 13/11 spacing.
        float rectheight = yStep * 13f;
        gridtouch = NuiTouchArea.Create("gridtouch", Example.comp.mainBlendRenderer,
            new Vector2(offsetxx, offsetyy), new Vector2(rectwidth, rectheight));
        gridtouch.parent = root;
        gridtouch.hiddenRecursive = true;
        GridTouchBaseY = offsetyy;
        // Touch start: converts the touch to grid units and, in puzzle view, starts a selection,
        // takes a letter back from the selected word, or moves the selection elsewhere.
        gridtouch.onTouchBegan += delegate(NuiTouchArea area, CustomTouch touch)
        {
            PlayerProgress.setsuppressbanners(0);
            float ortho2 = referenceCamera.orthographicSize;
            float left2 = ortho2 * referenceCamera.aspect;

            Vector2 newscale2 = new Vector2(left2, ortho2);

            // Scales the touch by the camera's half-width and half-height into the units the grid
            // is laid out in.
            Vector2 touchpos2 = Vector2.Scale(touch.position, newscale2);

            // GridBoxOffset is added back so touches line up with the shifted grid.
            touchpos2.y += GridBoxOffset;
            float px = touchpos2.x;
            float py = touchpos2.y;

            TimeDoingNothing = 0f;

            Grid.initialtouchpos = touchpos2;
            Grid.touchpos = touchpos2;
            modeWhenBegun = viewMode;
            firsttouchtime = Time.time;

            if (viewMode == 0f)
            {
                float dx4, dy4;
                int gx4, gy4;
                // Hit test, repeated in the move handler and in AttemptToStartAnswering: cells are
                // 51*13/11 ≈ 60.27 units, the grid is centred on x 0 and y 40, and rows count down
                // from the top. A touch at (0, 40) gives dx = dy = 5.5 and so cell (5, 5), the
                // centre; results are clamped to 0..10.
                float xStep4 = xStep * 13f / 11f;
                float yStep4 = yStep * 13f / 11f;

                dx4 = (px + xStep4 * 5.5f) / xStep4;
                dy4 = ((py - 40f) + yStep4 * 5.5f) / yStep4;

                gx4 = (int)dx4;
                gy4 = (int)(GRIDTILESIZE - dy4);
                if (gx4 > GRIDTILESIZE - 1)
                {
                    gx4 = GRIDTILESIZE - 1;
                }
                if (gy4 > GRIDTILESIZE - 1)
                {
                    gy4 = GRIDTILESIZE - 1;
                }
                if (gx4 < 0)
                {
                    gx4 = 0;
                }
                if (gy4 < 0)
                {
                    gy4 = 0;
                }

                currenttouchpos = touchpos2;

                if (starthighlightedLetter == -1) // if starthighlightedletter is -1 it means theres no highlighted word on screen as we havent clicked on one
                {
                    AttemptToStartAnswering(touchpos2, xStep, yStep);
                }
                else
                {
                    Sfx.instance.Play("selectletter");


                    // Horizontal words occupy consecutive indices; a vertical one needs the
                    // touched cell to be a multiple of 11 away from both ends, that is, in the
                    // same column.
                    bool insideword = false;
                    if (horizontalhighlight == true)
                    {
                        if (gx4 + gy4 * GRIDTILESIZE >= starthighlightedLetter
                            && gx4 + gy4 * GRIDTILESIZE <= endhighlightedLetter)
                        {
                            insideword = true;
                        }
                    }
                    else
                    {
                        int tempinta = (gx4 + gy4 * GRIDTILESIZE) - starthighlightedLetter;
                        int tempintb = endhighlightedLetter - (gx4 + gy4 * GRIDTILESIZE);
                        if (gx4 + gy4 * GRIDTILESIZE >= starthighlightedLetter
                            && gx4 + gy4 * GRIDTILESIZE <= endhighlightedLetter
                            && tempinta - (tempinta / GRIDTILESIZE * GRIDTILESIZE) == 0
                            && tempintb - (tempintb / GRIDTILESIZE * GRIDTILESIZE) == 0)
                        {
                            insideword = true;
                        }
                    }

                    if (insideword == true)
                    {
                        // Map index of the touched cell: window origin plus row*209 plus column. A
                        // letter can be taken back only from an unsolved cell.
                        int tempint = (int)gridY * GRIDTILESIZE * 19 + (int)gridX;
                        tempint = tempint + gx4 + gy4 * GRIDTILESIZE * 19;
                        if (PlayerProgress.GetSolvedGridStatus(tempint) == 0)
                        {
                            if (horizontalhighlight == true)
                            {
                                // Answer slot of the cell: its distance from the word start,
                                // divided by 11 for a vertical word, so slot order follows the
                                // whole word including solved cells.
                                int add = gx4 + gy4 * GRIDTILESIZE - starthighlightedLetter;
                                char tempc = answergiven[add];
                                if (tempc != '*')
                                {
                                    ReturnALetterToThePool(gx4, gy4, add, tempc);
                                }
                            }
                            else
                            {
                                int add = gx4 + gy4 * GRIDTILESIZE - starthighlightedLetter;
                                add /= GRIDTILESIZE;
                                char tempc = answergiven[add];
                                if (tempc != '*')
                                {
                                    ReturnALetterToThePool(gx4, gy4, add, tempc);
                                }
                            }
                        }
                    }

                    // A touch outside the word drops the selection, reloads the glyphs so unsolved
                    // cells show blank again, and tries to select at the new point.
                    if (insideword == false)
                    {
                        SetGridFullView();
                        getGridLetters();
                        AttemptToStartAnswering(touchpos2, xStep, yStep);
                    }
                }
            }
        };

        // Drag: in puzzle view, moves the selection when the finger leaves the selected word; in
        // map view, pans the zoomed map.
        gridtouch.onTouchMoved += delegate(NuiTouchArea area, CustomTouch touch)
        {
            float ortho1 = referenceCamera.orthographicSize;
            float left1 = ortho1 * referenceCamera.aspect;

            Vector2 newscale1 = new Vector2(left1, ortho1);

            Vector2 touchpos1 = Vector2.Scale(touch.position, newscale1);

            touchpos1.y += GridBoxOffset;
            float px = touchpos1.x;
            float py = touchpos1.y;

            if (viewMode == 0f)
            {
                float dx, dy;
                int gx, gy;
                float xStep2 = xStep * 13f / 11f;
                float yStep2 = yStep * 13f / 11f;

                dx = (px + xStep2 * 5.5f) / xStep2;
                dy = ((py - 40f) + yStep2 * 5.5f) / yStep2;

                gx = (int)dx;
                gy = (int)(GRIDTILESIZE - dy);
                if (gx > GRIDTILESIZE - 1)
                {
                    gx = GRIDTILESIZE - 1;
                }
                if (gy > GRIDTILESIZE - 1)
                {
                    gy = GRIDTILESIZE - 1;
                }
                if (gx < 0)
                {
                    gx = 0;
                }
                if (gy < 0)
                {
                    gy = 0;
                }

                currenttouchpos = touchpos1;

                bool insideword = false;
                if (horizontalhighlight == true)
                {
                    if (gx + gy * GRIDTILESIZE >= starthighlightedLetter
                        && gx + gy * GRIDTILESIZE <= endhighlightedLetter)
                    {
                        insideword = true;
                    }
                }
                else
                {
                    int tempinta = (gx + gy * GRIDTILESIZE) - starthighlightedLetter;
                    int tempintb = endhighlightedLetter - (gx + gy * GRIDTILESIZE);
                    if (gx + gy * GRIDTILESIZE >= starthighlightedLetter
                        && gx + gy * GRIDTILESIZE <= endhighlightedLetter
                        && tempinta - (tempinta / GRIDTILESIZE * GRIDTILESIZE) == 0
                        && tempintb - (tempintb / GRIDTILESIZE * GRIDTILESIZE) == 0)
                    {
                        insideword = true;
                    }
                }

                // Leaving the word along the same row or column as the anchor cell flips the
                // preferred direction before reselecting, so sliding down out of an across word
                // tries the down word first.
                if (insideword == false)
                {
                    int lastx = lastinitialhighlightedLetter % GRIDTILESIZE;
                    int lasty = lastinitialhighlightedLetter / GRIDTILESIZE;
                    if ((lastx == gx && lasty != gy) || (lasty == gy && lastx != gx))
                    {
                        if (horizontalhighlight == false)
                        {
                            horizontalhighlight = true;
                        }
                        else
                        {
                            horizontalhighlight = false;
                        }
                    }

                    SetGridFullView();
                    getGridLetters();
                    AttemptToStartAnswering(touchpos1, xStep, yStep);
                }
                else
                {
                    // While still inside the word, the current cell becomes the anchor for the
                    // test above.
                    lastinitialhighlightedLetter = gx + gy * GRIDTILESIZE;
                }
            }

            // Map panning needs the touch to have begun in map view too.
            if (viewMode == 1f
                && modeWhenBegun == 1f)
            {
                bool canpan = true;
                // Touches over the title box (box position minus touch within x -260..240 and y
                // -150..80) do not pan.
                if (Titles.comp.titleboxContainer.hidden == false)
                {
                    float tempa = Titles.comp.titleboxContainer.localPositionX - Grid.touchpos.x;
                    float tempb = Titles.comp.titleboxContainer.localPositionY - Grid.touchpos.y;
                    if (tempa > -260f
                        && tempa < 240f
                        && tempb > -150f
                        && tempb < 80f)
                    {
                        canpan = false;
                    }
                }

                // Pans only while fully zoomed, outside a tutorial, and with the last touch y
                // between -300 and 370.
                if (Grid.touchpos.y > -300f
                    && Grid.touchpos.y < 340f + 30f
                    && canpan == true
                    && Tutorials.comp.doingTutorial == false
                    && mapzoomMode == 1f)
                {
                    // Adds the move since the last pan step to the offset aims, so the icons
                    // follow the finger.
                    float xd = px - Grid.touchpos.x;
                    float yd = py - Grid.touchpos.y;
                    mapzoomModeXoffsetAim += xd;
                    mapzoomModeYoffsetAim += yd;

                    // Keeps the aims within [-994.5, 8] for x and [-8, 994.5] for y, where 994.5 =
                    // xmini * 19 * 1.5.
                    if (mapzoomModeXoffsetAim > 8f)
                    {
                        mapzoomModeXoffsetAim = 8f;
                    }
                    if (mapzoomModeYoffsetAim < -8f)
                    {
                        mapzoomModeYoffsetAim = -8f;
                    }

                    if (mapzoomModeXoffsetAim < -xmini * 19f * 1.5f)
                    {
                        mapzoomModeXoffsetAim = -xmini * 19f * 1.5f;
                    }
                    if (mapzoomModeYoffsetAim > ymini * 19f * 1.5f)
                    {
                        mapzoomModeYoffsetAim = ymini * 19f * 1.5f;
                    }
                    Grid.touchpos = touchpos1;
                    // Keeps the zoom up for 5 more seconds after panning.
                    mapzoomModeTimer = 5f;
                }
            }
        };

        // Touch end: finishes a puzzle-view drag or, for a short tap in map view, selects the
        // tapped puzzle, zooms to it and opens its title box.
        gridtouch.onTouchEnded += delegate(NuiTouchArea area, CustomTouch touch)
        {
            // Dragging across cells in puzzle view clears justFoundWord.
            if (viewMode == 0f && modeWhenBegun == 0f && starthighlightedLetter != endhighlightedLetter)
            {
                justFoundWord = false;
            }
            bool cantap = true;
            // Ignores taps within 0.25 s after the title box was dismissed and taps over the box
            // itself, so closing the box does not also select a puzzle.
            float td = Time.time - Titles.comp.titleboxdismissedtime;
            if (td >= 0f && td < 0.25f)
            {
                cantap = false;
            }
            if (Titles.comp.titleboxContainer.hidden == false)
            {
                float tempa = Titles.comp.titleboxContainer.localPositionX - Grid.touchpos.x;
                float tempb = Titles.comp.titleboxContainer.localPositionY - Grid.touchpos.y;
                if (tempa > -260f
                    && tempa < 240f
                    && tempb > -150f
                    && tempb < 80f)
                {
                    cantap = false;
                }
            }

            // Map taps need the touch to begin and end in map view, outside a tutorial.
            if (cantap && Tutorials.comp.doingTutorial == false
                && viewMode == 1f
                && modeWhenBegun == 1f
                )
            {
                float tempa = Grid.touchpos.x - Grid.initialtouchpos.x;
                float tempb = Grid.touchpos.y - Grid.initialtouchpos.y;
                // A tap is a touch whose tracked position stayed within 10 units of where it began
                // on both axes.
                if (tempa < 10f && tempa > -10f && tempb < 10f && tempb > -10f)
                {
                    Sfx.instance.Play("selectletter");
                    float ortho3 = referenceCamera.orthographicSize;
                    float left3 = ortho3 * referenceCamera.aspect;

                    // Same tall-screen correction as the grid layout, applied here to the vertical
                    // scale.
                    if (Example.comp.realAspectRatio < 0.6666f)
                    {
                        ortho3 = ortho3 * referenceCamera.aspect / Example.comp.realAspectRatio;
                    }
                    Vector2 newscale = new Vector2(left3, ortho3);


                    int px = 0;
                    int py = 0;
                    // The hit margin grows with zoom: xmini * 0.5 ≈ 17.4 at zoom 0, up to ≈ 34.9
                    // at zoom 1.
                    float minxmini = xmini * ((1f + mapzoomMode) * 0.5f);
                    float minxminii = xmini * ((1f + mapzoomMode) * 0.5f);

                    Vector2 newoffset = Vector2.Scale(touch.position, newscale);
                    newoffset.y -= ortho3 * 0.02f;
                    newoffset.y += GridBoxOffset;

                    // Takes the last column whose icon x minus the margin lies left of the touch,
                    // and the last row (read from the column-0 icons, index n*19) whose icon y
                    // plus 2.5 margins lies above it. Both default to 0, and the icon positions
                    // come from ScrollAroundGrid's layout.
                    for (int n = 0; n < 19; n++)
                    {
                        if (newoffset.x > FrontEnd.comp.puzzleMapIconSprites[n].transform.localPosition.x - minxmini)
                        {
                            px = n;
                        }
                    }
                    for (int n = 0; n < 19; n++)
                    {
                        if (newoffset.y < FrontEnd.comp.puzzleMapIconSprites[n * 19].transform.localPosition.y + minxminii * 2.5f)
                        {
                            py = n;
                        }
                    }

                    bool otherpuzzle = false;
                    if (px * GRIDTILESIZE != gridX)
                    {
                        otherpuzzle = true;
                    }
                    if (py * GRIDTILESIZE != gridY)
                    {
                        otherpuzzle = true;
                    }

                    // Until the first puzzle is beaten, any tap selects that puzzle and jumps
                    // straight to full zoom, which skips the title box below.
                    if (PlayerProgress.HasPlayerBeatenFirstPuzzle() == false)
                    {
                        px = PlayerProgress.firstpuzzleX;
                        py = PlayerProgress.firstpuzzleY;
                        otherpuzzle = false;
                        mapzoomMode = 1f;
                    }

                    // Moves the window to the chosen puzzle even when no title box follows.
                    gridX = px * GRIDTILESIZE;
                    gridY = py * GRIDTILESIZE;

                    // A new puzzle or an unzoomed map zooms in, reloads letters and titles, and
                    // opens the title box.
                    if (otherpuzzle || mapzoomMode != 1f)
                    {
                        mapzoomModeAim = 1f;
                        mapzoomModeTimer = 5f;

                        updateValidGrids();
                        getGridLetters();
                        Titles.comp.updateGridTitles(); // sets titles of grids

                        int gridnum = Grid.comp.validGrids[0];

                        int cost = TextDataCreator.comp.getTokenCost(gridnum);

                        // Pushes the tap-a-puzzle lesson timer back to -30.
                        Tutorials.lessonTimer[(int)Tutorials.tutorialid.TAP_PUZZLE] = -30f;

                        // The offsets flip by the touch's half of the screen: x is -60 instead of
                        // 60 on the right half, and y is 120 instead of -220 on the lower half.
                        float xoffset = 60f;
                        float yoffset = -220f;
                        if (Grid.touchpos.x > 0f)
                        {
                            xoffset = -60f;
                        }
                        if (Grid.touchpos.y < 0f)
                        {
                            yoffset = 120f;
                        }

                        // Status and price for the box: a locked puzzle keeps status 0 with its
                        // token cost; puzzle status 2 gives status 2 at the timed-challenge price,
                        // flagged when above 50; status 0 gives 1 and any other status gives 3,
                        // both free.
                        bool duffpriceflag = false;
                        int status = 0;
                        bool denyit = PlayerProgress.IsThisPuzzleLocked(Grid.comp.validGrids[0]);
                        if (denyit == true)
                        {
                        }
                        else if (PlayerProgress.GetStatusOfThisPuzzle(Grid.comp.validGrids[0]) == 2)
                        {
                            status = 2;
                            cost = PlayerProgress.getcostpertimedchallenge();
                            if (cost > 50)
                            {
                                duffpriceflag = true;
                            }
                        }
                        else if (PlayerProgress.GetStatusOfThisPuzzle(Grid.comp.validGrids[0]) == 0)
                        {
                            status = 1;
                            cost = 0;
                        }
                        else
                        {
                            status = 3;
                            cost = 0;
                        }

                        // Opens the title box with the status, price and placement worked out
                        // above.
                        Titles.comp.SwitchOnTitleBox(
                            status, 9, cost, duffpriceflag, xoffset, yoffset);
                    }
                }
            }
        };

        // Tile rows start at y 338 - 31 = 307 and step down by yStep; columns start at x -307 and
        // step by 51.
        offsetyy = 376f - yAdjBodge - 4f;
        m_gridYco = offsetyy - 31f;
        scalee = 0.55f;
        m_gridScale = scalee;
        // Tile sprites are parented to the clone source's container, which ProcessLetterSprites
        // moves as a whole.
        Transform spriteContainer = SpriteExample.instance.spriteToClone.transform.parent;
        Color transparent = Color.cyan;
        transparent.a = 0f;
        for (int i = 0; i < GRIDTILESIZE; i++)
        {

            offsetxx = -307f;
            m_gridXco = offsetxx;
            for (int j = 0; j < GRIDTILESIZE; j++)
            {

                string tileName = string.Format("{0},{1}", i, j);

                //sprite text
                SuSprite tileSprite = UnityEngine.Object.Instantiate(SpriteExample.instance.spriteToClone);
                tileSprite.name = tileName;
                tileSprite.transform.parent = spriteContainer;
                tileSprite.transform.localPosition = new Vector3(offsetxx, offsetyy - 31f, 0f);

                // Created at zero scale and inactive; ProcessLetterSprites sizes and places them,
                // and SetgridContainerHiddenRecursive activates them.
                float tempscale = 0f;
                tileSprite.transform.localScale = new Vector3(tempscale, tempscale, tempscale);

                tile[i * GRIDTILESIZE + j].textsprite = tileSprite;
                tile[i * GRIDTILESIZE + j].textsprite.gameObject.SetActive(false);
                tile[i * GRIDTILESIZE + j].col = Color.white;
                tile[i * GRIDTILESIZE + j].colstate = 1;

                //sprite textback
                tileName = string.Format("{0},{1}", i, j);

                SuSprite tileSprite2 = UnityEngine.Object.Instantiate(SpriteExample.instance.MainAtlasSpriteToClone);
                tileSprite2.name = tileName;
                tileSprite2.transform.parent = spriteContainer;
                tileSprite2.transform.localPosition = new Vector3(offsetxx, offsetyy - 31f, 0f);

                tempscale = 0f;
                tileSprite2.transform.localScale = new Vector3(tempscale, tempscale, tempscale);

                tile[i * GRIDTILESIZE + j].textback = tileSprite2;
                tile[i * GRIDTILESIZE + j].textback.gameObject.SetActive(false);

                // Every tile back uses the crossword square sub-texture from the grid atlas, sized
                // to its frame, and starts fully transparent.
                string texture_name = "CrosswordSquare.png";
                TextureAtlas atlas = Example.comp.gridBlendRenderer.textureAtlas;

                Vector2 newuv0 = Vector2.zero;
                Vector2 newuv1 = Vector2.one;
                TextureAtlas.SubTexture subtex = atlas.GetSubTexture(texture_name);
                newuv0 = subtex.uvMin;
                newuv1 = subtex.uvMax;
                Vector2 newSize = new Vector2(subtex.frame.width, subtex.frame.height);
                tile[i * GRIDTILESIZE + j].textback.minUV = newuv0;
                tile[i * GRIDTILESIZE + j].textback.maxUV = newuv1;
                tile[i * GRIDTILESIZE + j].textback.size = newSize;

                tile[i * GRIDTILESIZE + j].textback.color = transparent;

                tile[i * GRIDTILESIZE + j].textback.UpdateMeshColors();
                tile[i * GRIDTILESIZE + j].textback.UpdateMeshUVs();

                offsetxx += xStep;
            }
            offsetyy -= yStep;
        }
        // Needs the sprites created above, so it runs after the loop.
        getGridLetters();

        // The grid starts hidden; DealWithToggleViewMode reveals it when leaving map view.
        FrontEnd.comp.puzzleBackgroundContainer.hiddenRecursive = true;

        navButtonsContainer = NuiContainer.Create("navButtonsContainer", new Vector2(0f, 0f));
        navButtonsContainer.parent = root;

        scalee = 0.4f;
        ZBASE = Example.MENUBOX_BASE_Z;
        ZBASE += 8f;

        offsetxx = 0f;
        offsetyy = -482f;

        offsetxx = 0f;
        offsetyy = -440f;

        toggleButton = NuiButton.Create("togglebutton", Example.comp.mainBlendRenderer, new Vector2(offsetxx, offsetyy),
            "Button_HUD_A.png", "Button_HUD_A.png", ZBASE);
        toggleButton.upColour = Color.white;
        toggleButton.downColour = whitee;
        toggleButton.parent = navButtonsContainer;
        // In the daily diamond mode the button leaves to the start menu and restores popup and
        // timer state; otherwise it switches between map and puzzle according to the current aim.
        toggleButton.onTouchEnded += delegate(NuiButton a, CustomTouch touch)
        {
            if (FrontEnd.comp.DoingDailyDiamond == true)
            {
                PlayerProgress.setsuppressbanners(0);
                FrontEnd.comp.fadeDir = 1.0f;
                FrontEnd.comp.fadeVal = 0f;
                PlayerProgress.AdvancePromoOrSocial();
                Example.newGameStatus = Example.START_MENU;
                Popup.comp.restoreDisabledButtons();
                Popup.comp.popupContainer.hiddenRecursive = true;

                FrontEnd.comp.fadebackground.hidden = true;
                Popup.comp.doingPopup = false;
                Popup.comp.popupStatus = Popup.popupstatus.START;
                // Restores the timer flag saved by the popup code, then clears the saved copy.
                Example.comp.updateTimeFlag = Popup.comp.restartTimerFlag;
                Popup.comp.restartTimerFlag = false;
            }
            else if (viewModeAim == 0f)
            {
                SetMapMode();
            }
            else
            {
                SetPuzzleMode();
            }
        };

        Touch_gestures.comp.Pinched += delegate(object b)
        {
        };

        ZBASE -= 1f;
        scalee = 0.5f;
        // Label text comes from the text table and its colour from the style palette.
        toggleLabel = NuiText.Create("togglelabel", fontRenderer,
            new Vector2(0f, 26f),
            Dravevia.TextHandler.GetString("puzzlemapMess"), scalee, hudtextcol, ZBASE);// "Map"
        toggleLabel.parent = toggleButton;
        navButtonsContainer.hiddenRecursive = true;

        scalee = 0.4f;
        ZBASE = Example.MENUBOX_BASE_Z;
        ZBASE += 11f;

        logo = NuiButton.Create("wbcwlogo", Example.comp.mainBlendRenderer, new Vector2(0f, 750f),
            "TitleLogo.png", "TitleLogo.png", "TitleLogo.png", ZBASE);
        logo.parent = root;
        logo.onTouchEnded += delegate(NuiButton a, CustomTouch touch)
        {
        };
        logo.scale = new Vector2(0.8f, 0.8f);

        // The sign-in and achievements buttons call the PlayGameServices plugin directly.
        googleSignIn = NuiButton.Create("googlesignin", Example.comp.mainBlendRenderer, new Vector2(230f, 350f + 0f),
            "Icon_Android_A.png", "Icon_Android_A.png", "Icon_Android_A.png", ZBASE);
        googleSignIn.parent = root;
        googleSignIn.onTouchEnded += delegate(NuiButton a, CustomTouch touch)
        {
            PlayGameServices.authenticate();
            Debug.Log("AW OUT Authenicate");
        };

        googleAchievements = NuiButton.Create("googleachievements", Example.comp.mainBlendRenderer, new Vector2(235f, 350 + 20f),
            "Icon_AndroidController_An.png", "Icon_AndroidController_An.png", "Icon_AndroidController_An.png", ZBASE);
        googleAchievements.parent = root;
        googleAchievements.onTouchEnded += delegate(NuiButton a, CustomTouch touch)
        {
            PlayGameServices.showAchievements();
        };

        logoValterix = NuiButton.Create("valterixlogo", Example.comp.mainBlendRenderer, new Vector2(240f, -1520 - 0f),
            "WBWS_LogoValterix_An.png", "WBWS_LogoValterix_An.png", "WBWS_LogoValterix_An.png", ZBASE);
        logoValterix.parent = root;
        logoValterix.onTouchEnded += delegate(NuiButton a, CustomTouch touch)
            {
            };

        likethistrythese = NuiText.Create("likethistrythese", Example.comp.popupFontRenderer,
            new Vector2(0f, 0f),
            Dravevia.TextHandler.GetString("likethistrytheseMess"), 0.4f, Color.white, 0f);
        likethistrythese.parent = root;

        PromoWBPC = NuiButton.Create("PromoWBPC", Example.comp.mainBlendRenderer, new Vector2(-240f, -1920f),
            "WBPC_280.png", "WBPC_280.png", ZBASE);
        PromoWBPC.parent = root;
        PromoWBPC.downColour = Color.grey;
        PromoWBPC.onTouchEnded += delegate(NuiButton a, CustomTouch touch)
        {
            Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_PICTURECROSS_CLICKED);
            if (AndroidUtils.isAmazonBuild)
            {
                Application.OpenURL("amzn://apps/android?p=com.valterix.wbpc_amazon");
            }
            else
            {
                Application.OpenURL("market://details?id=com.valterix.wbpc");
            }
        };

        PromoWBWS = NuiButton.Create("PromoWBWS", Example.comp.mainBlendRenderer, new Vector2(-80f, -1920f),
            "WBWS_280.png", "WBWS_280.png", ZBASE);
        PromoWBWS.parent = root;
        PromoWBWS.downColour = Color.grey;
        PromoWBWS.onTouchEnded += delegate(NuiButton a, CustomTouch touch)
        {
            Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_WORDSEARCH_CLICKED);
            if (AndroidUtils.isAmazonBuild)
            {
                Application.OpenURL("amzn://apps/android?p=com.valterix.wbws_amazon");
            }
            else
            {
                Application.OpenURL("market://details?id=com.valterix.wbws");
            }
        };

        PromoWBJS = NuiButton.Create("PromoWBJS", Example.comp.mainBlendRenderer, new Vector2(80f, -1920f),
            "WBJS_280.png", "WBJS_280.png", ZBASE);
        PromoWBJS.parent = root;
        PromoWBJS.downColour = Color.grey;
        PromoWBJS.onTouchEnded += delegate(NuiButton a, CustomTouch touch)
        {
            Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_JIGSAW_CLICKED);
            if (AndroidUtils.isAmazonBuild)
            {
                Application.OpenURL("amzn://apps/android?p=com.valterix.wbjs_amazon");
            }
            else
            {
                Application.OpenURL("market://details?id=com.valterix.wbjs");
            }
        };

        PromoWBSD = NuiButton.Create("PromoWBSD", Example.comp.mainBlendRenderer, new Vector2(240f, -1920f),
            "WBSD_280.png", "WBSD_280.png", ZBASE);
        PromoWBSD.parent = root;
        PromoWBSD.downColour = Color.grey;
        PromoWBSD.onTouchEnded += delegate(NuiButton a, CustomTouch touch)
        {
            Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SUDOKU_CLICKED);
            if (AndroidUtils.isAmazonBuild)
            {
                Application.OpenURL("amzn://apps/android?p=com.valterix.wbsd_amazon");
            }
            else
            {
                Application.OpenURL("market://details?id=com.valterix.wbsd");
            }
        };

        PromoWBMJ = NuiButton.Create("PromoWBMJ", Example.comp.mainBlendRenderer, new Vector2(260
            , -1920f),
            "WBMJ_280.png", "WBMJ_280.png", ZBASE);
        PromoWBMJ.parent = root;
        PromoWBMJ.downColour = Color.grey;
        PromoWBMJ.onTouchEnded += delegate(NuiButton a, CustomTouch touch)
        {
            Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_MAHJONG_CLICKED);
            if (AndroidUtils.isAmazonBuild)
            {
                Application.OpenURL("amzn://apps/android?p=com.valterix.wbmj_amazon");
            }
            else
            {
                Application.OpenURL("market://details?id=com.valterix.wbmj");
            }
        };

        PromoOCCW = NuiButton.Create("PromoOCCW", Example.comp.mainBlendRenderer, new Vector2(260
            , -1920f),
            "OCCW_280.png", "OCCW_280.png", ZBASE);
        PromoOCCW.parent = root;
        PromoOCCW.downColour = Color.grey;
        PromoOCCW.onTouchEnded += delegate(NuiButton a, CustomTouch touch)
        {
            Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_OCCW_CLICKED);
            if (AndroidUtils.isAmazonBuild)
            {
                Application.OpenURL("amzn://apps/android?p=com.valterix.occw_amazon");
            }
            else
            {
                Application.OpenURL("market://details?id=com.valterix.occw");
            }
        };
        PromoWBST = NuiButton.Create("PromoWBST", Example.comp.mainBlendRenderer, new Vector2(360
            , -1920f),
            "WBST_280.png", "WBST_280.png", ZBASE);
        PromoWBST.parent = root;
        PromoWBST.downColour = Color.grey;
        PromoWBST.onTouchEnded += delegate(NuiButton a, CustomTouch touch)
        {
            Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_SOLITAIRE_CLICKED);
            if (AndroidUtils.isAmazonBuild)
            {
                Application.OpenURL("amzn://apps/android?p=com.valterix.wbst_amazon");
            }
            else
            {
                Application.OpenURL("market://details?id=com.valterix.wbst");
            }
        };

        like = NuiText.Create("likeus", Example.comp.popupFontRenderer,
            new Vector2(46f, 40f),
            Dravevia.TextHandler.GetString("likeusMess"), scalee, bluee, 0f);

        NuiPicture tokenicon = NuiPicture.Create("fbtoken", Example.comp.popupBlendRenderer, new Vector2(60f, -18f), "Hud_Tokens_Button_A.png", ZBASE);
        tokenicon.scale = new Vector2(0.6f, 0.6f);

        fbplus = NuiText.Create("fbplus", Example.comp.popupFontRenderer,
            new Vector2(25f, 2f),
            "+5", scalee, bluee, 0f);
        logoFacebook = NuiButton.Create("fblogo", Example.comp.mainBlendRenderer, new Vector2(240f, -1920f),
            "Button_FacebookLike.png", "Button_FacebookLike.png", ZBASE);
        logoFacebook.downColour = grey;
        logoFacebook.parent = root;
        // Opens the configured follow page, records the like, hides the button and grants 5
        // tokens.
        logoFacebook.onTouchEnded += delegate(NuiButton a, CustomTouch touch)
            {
                string url = Dravevia.TextHandler.GetString("facebookfollowURLMess");
                Application.OpenURL(url);
                PlayerProgress.Setlikedonfacebook(1);
                logoFacebook.hiddenRecursive = true;
                PlayerProgress.SetTokens(PlayerProgress.GetTokens() + 5);

                Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_FACEBOOK_LIKE);
            };
        like.parent = logoFacebook;
        tokenicon.parent = logoFacebook;
        fbplus.parent = logoFacebook;


        follow = NuiText.Create("followus", Example.comp.popupFontRenderer,
            new Vector2(46f, 40f),
            Dravevia.TextHandler.GetString("followusMess"), scalee, bluee, 0f);

        NuiPicture tokenicon2 = NuiPicture.Create("fbtoken", Example.comp.popupBlendRenderer, new Vector2(60f, -18f), "Hud_Tokens_Button_A.png", ZBASE);
        tokenicon2.scale = new Vector2(0.6f, 0.6f);

        twplus = NuiText.Create("fbplus", Example.comp.popupFontRenderer,
            new Vector2(25f, 2f),
            "+5", scalee, bluee, 0f);

        logoTwitter = NuiButton.Create("twitterlogo", Example.comp.mainBlendRenderer, new Vector2(100f, -1920f),
            "Button_TwitterFollow.png", "Button_TwitterFollow.png", ZBASE);
        logoTwitter.downColour = grey;
        logoTwitter.parent = root;
        logoTwitter.onTouchEnded += delegate(NuiButton a, CustomTouch touch)
        {
            string url = Dravevia.TextHandler.GetString("twitterfollowURLMess");
            Application.OpenURL(url);
            PlayerProgress.Setfollowedontwitter(1);
            logoTwitter.hiddenRecursive = true;
            PlayerProgress.SetTokens(PlayerProgress.GetTokens() + 5);

            Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TWITTER_FOLLOW);
        };
        follow.parent = logoTwitter;
        tokenicon2.parent = logoTwitter;
        twplus.parent = logoTwitter;

        // Vertical HUD offset from the screen shape: with orthosizescalefactor 1.2 it is -180 * (1
        // - 1.2) = 36; otherwise it is -100 * (1 - realAspectRatio / camera aspect) - 8, which is
        // -8 when the two ratios match.
        if (Example.comp.orthosizescalefactor > 1.00001f)
        {
            HUDBoxOffset = -180f * (1f - Example.comp.orthosizescalefactor);
        }
        else
        {
            HUDBoxOffset = -100f * (1f - Example.comp.realAspectRatio / Example.comp.referenceCamera.aspect);
            HUDBoxOffset -= 18f;
            HUDBoxOffset += 10f;
        }

        HudBar = NuiPicture.Create("HudBar", Example.comp.mainBlendRenderer,
            new Vector2(0f, 0f),
            "Hud_Bar.png", ZBASE + 1f);
        HudBar.parent = root;

        progressbackground = NuiButton.Create("progressbox", Example.comp.mainBlendRenderer, new Vector2(84f, 14f),
            "Hud_Progress.png", "Hud_Progress.png", "Hud_Progress.png", ZBASE);
        progressbackground.downColour = grey;
        progressbackground.parent = HudBar;
        progressbackground.upTouchOffset = new Nui.TouchOffset(10f);
        // Progress box: dismisses the puzzle box, records the touch, delays the progress-button
        // lesson and queues the profile popup.
        progressbackground.onTouchEnded += delegate(NuiButton a, CustomTouch touch)
        {
            Titles.comp.dismissPuzzleSelectBox();
            PlayerProgress.Settouchedprogressbutton();
            Tutorials.comp.SetALessonsTimer(Tutorials.tutorialid.PROGRESS_BUTTON, -120f);
            Popup.comp.QueueAPopup(Popup.popupid.PROFILE_MENU, true);

            Sfx.instance.Play("select");
        };

        freetokensbutton = NuiButton.Create("freetokensbutton", Example.comp.mainBlendRenderer,
            new Vector2(0f, -450f),
            "Button_C.png", "Button_C.png", "Button_HUD_A.png", ZBASE);
        freetokensbutton.downColour = whitee;

        freetokensbutton.parent = root;
        freetokensbutton.upTouchOffset = new Nui.TouchOffset(-10f);
        // Free tokens: requests the daily free-token check, withdraws permission to show this
        // button and queues the token store.
        freetokensbutton.onTouchEnded += delegate(NuiButton a, CustomTouch touch)
        {
            PlayerProgress.performdailycheckforfreetokenbuttons = true;
            Info.allowshowfreetokensbutton = false;
            Titles.comp.dismissPuzzleSelectBox();

            Popup.comp.QueueAPopup(Popup.popupid.STORE_TOKENS, true);

            Sfx.instance.Play("select");
        };

        freeTokensIcon = NuiPicture.Create("freeTokensIcon", Example.comp.mainBlendRenderer,
            new Vector2(-60f, 0f), "Hud_Tokens_Button_A.png", ZBASE);
        freeTokensIcon.scale = new Vector2(0.8f, 0.8f);
        freeTokensIcon.parent = freetokensbutton;

        getfreetokenstext = NuiFlowingText.Create("getfreetokenstext", Example.comp.fontRenderer, new Vector2(26f, 34f), 120f,
            string.Empty, 0.4f, bluee, ZBASE);
        getfreetokenstext.parent = freetokensbutton;
        getfreetokenstext.lineSpacingScale = 0.8f;
        getfreetokenstext.text = Dravevia.TextHandler.GetString("getfreetokensMess");

        Tokensbackground = NuiButton.Create("Tokensbackground", Example.comp.mainBlendRenderer,
            new Vector2(-84f, 14f),
            "Hud_Tokens.png", "Hud_Tokens.png", "Hud_Tokens.png", ZBASE);
        Tokensbackground.downColour = grey;
        Tokensbackground.parent = HudBar;
        Tokensbackground.upTouchOffset = new Nui.TouchOffset(10f);
        // The token box queues the token store and logs the tap.
        Tokensbackground.onTouchEnded += delegate(NuiButton a, CustomTouch touch)
        {
            Titles.comp.dismissPuzzleSelectBox();
            Popup.comp.QueueAPopup(Popup.popupid.STORE_TOKENS, true);
            Sfx.instance.Play("select");

            Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_TOKEN_HUD_ICON_CLICKED);
        };

        TokensIcon = NuiPicture.Create("TokensIcon", Example.comp.mainBlendRenderer,
            new Vector2(-22f, 22f),
            "Hud_Plus.png", ZBASE);
        TokensIcon.parent = Tokensbackground;

        Coinsbackground = NuiButton.Create("Coinsbackground", Example.comp.mainBlendRenderer,
            new Vector2(-252f, 14f),
            "Hud_Coins.png", "Hud_Coins.png", "Hud_Coins.png", ZBASE);
        Coinsbackground.downColour = grey;
        Coinsbackground.parent = HudBar;
        Coinsbackground.upTouchOffset = new Nui.TouchOffset(10f);
        // The coin box queues the coin store and logs the tap.
        Coinsbackground.onTouchEnded += delegate(NuiButton a, CustomTouch touch)
        {
            Popup.comp.QueueAPopup(Popup.popupid.STORE_COINS, true);

            Sfx.instance.Play("select");

            Titles.comp.dismissPuzzleSelectBox();

            Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_COIN_HUD_ICON_CLICKED);
        };

        CoinsIcon = NuiPicture.Create("CoinsIcon", Example.comp.mainBlendRenderer,
            new Vector2(-22f, 22f),
            "Hud_Plus.png", ZBASE);
        CoinsIcon.parent = Coinsbackground;

    }

    /// <summary>
    /// Takes back the letter in answer slot apos: empties the slot, hands ch back to the first free
    /// answer tile (whose number is returned), and blanks the grid cell at (xpos, ypos) by giving
    /// it the space glyph.
    /// </summary>
    public int ReturnALetterToThePool(int xpos, int ypos, int apos, char ch)
    {
        answergiven[apos] = '*';
        int tilenum = Titles.comp.SwitchOnNextAvailableAnswerTile(ch);

        int cell = ypos * GRIDTILESIZE + xpos;
        FontSheet fontSheet = SpriteExample.instance.fontSheetAsset.theFontSheet;
        FontSheet.Char fontChar = fontSheet.GetChar(' ');
        Grid.comp.tile[cell].textsprite.minUV = fontChar.uvMin;
        Grid.comp.tile[cell].textsprite.maxUV = fontChar.uvMax;
        Grid.comp.tile[cell].textsprite.size.x = fontChar.width;
        Grid.comp.tile[cell].textsprite.size.y = fontChar.height;
        Grid.comp.tile[cell].textsprite.UpdateMeshUVs();
        Grid.comp.tile[cell].textsprite.UpdateMeshVertices();
        return tilenum;
    }

    /// <summary>
    /// Selects the word under pos in puzzle view. A block cell selects nothing. Otherwise it clears
    /// all highlight states, finds the word's ends in the preferred direction, fills the answer
    /// tiles with its unsolved letters, clears answergiven and shows the clue.
    /// </summary>
    private void AttemptToStartAnswering(Vector2 pos, float xStep, float yStep)
    {
        float dx2, dy2;
        int gx2, gy2;
        float xStep2 = xStep * 13f / 11f;
        float yStep2 = yStep * 13f / 11f;

        dx2 = (pos.x + xStep2 * 5.5f) / xStep2;
        dy2 = ((pos.y - 40f) + yStep2 * 5.5f) / yStep2;

        gx2 = (int)dx2;
        gy2 = (int)(GRIDTILESIZE - dy2);
        if (gx2 > GRIDTILESIZE - 1)
        {
            gx2 = GRIDTILESIZE - 1;
        }
        if (gy2 > GRIDTILESIZE - 1)
        {
            gy2 = GRIDTILESIZE - 1;
        }
        if (gx2 < 0)
        {
            gx2 = 0;
        }
        if (gy2 < 0)
        {
            gy2 = 0;
        }

        currenttouchpos = pos;
        // Block cells ('*') start no selection and leave the state unchanged.
        if (Grid.comp.tile[gx2 + gy2 * GRIDTILESIZE].letter != '*')
        {
            for (int n = 0; n < GRIDTILESIZE * GRIDTILESIZE; n += GRIDTILESIZE) // Resets the grid to all white color before highlighting the next set of letters
            {
                for (int m = 0; m < GRIDTILESIZE; m++)
                {
                    int i = n + m;
                    Grid.comp.tile[i].colstate = 1;
                }
            }

            Grid.comp.starthighlightedLetter = Grid.comp.endhighlightedLetter = gx2 + gy2 * GRIDTILESIZE;

            // Touching the same anchor cell twice flips between across and down, so a crossing
            // cell reaches both of its words.
            if (lastinitialhighlightedLetter == Grid.comp.starthighlightedLetter)
            {
                if (horizontalhighlight == false)
                {
                    horizontalhighlight = true;
                }
                else
                {
                    horizontalhighlight = false;
                }
            }
            lastinitialhighlightedLetter = Grid.comp.starthighlightedLetter;
            // Tries the preferred direction and falls back to the other when it yields a one-cell
            // word; the Find method used last leaves horizontalhighlight set to its own direction.
            if (horizontalhighlight == true)
            {
                FindHorizontalLimits(gx2, gy2);
                if (Grid.comp.starthighlightedLetter == Grid.comp.endhighlightedLetter)
                {
                    FindVerticalLimits(gx2, gy2);
                }
            }
            else
            {
                FindVerticalLimits(gx2, gy2);
                if (Grid.comp.starthighlightedLetter == Grid.comp.endhighlightedLetter)
                {
                    FindHorizontalLimits(gx2, gy2);
                }
            }

            // Map index of the word's first cell.
            int tempint = (int)gridY * GRIDTILESIZE * 19 + (int)gridX;

            int row = starthighlightedLetter / GRIDTILESIZE;
            int col = starthighlightedLetter - row * GRIDTILESIZE;

            int xposn = row * GRIDTILESIZE * 19 + col + tempint;


            // getGridShapeCharacter returns a character code for the word's first cell;
            // subtracting 64 turns code 65 into clue number 1, 66 into 2, and so on.
            int ng = TextDataCreator.comp.getGridShapeCharacter(xposn);

            ng -= 64;

            firstletterintanswerword = starthighlightedLetter;

            answerprogress = '\0';
            // All 11 answer slots start empty, whatever the word length.
            for (int k = 0; k < GRIDTILESIZE; k++)
            {
                answergiven[k] = '*';
            }

            string puzzleTitle2;
            // The clue text comes from the selected puzzle's across or down list by that number.
            if (horizontalhighlight)
            {
                puzzleTitle2 = TextDataCreator.comp.getAcrossClueFromClueNumber(comp.validGrids[0], ng);
            }
            else
            {
                puzzleTitle2 = TextDataCreator.comp.getDownClueFromClueNumber(comp.validGrids[0], ng);
            }


            Titles.comp.setPuzzleTitleString(puzzleTitle2);

            Sfx.instance.Play("selectletter");
        }
    }

    /// <summary>
    /// Sets horizontalhighlight and extends the selection left and right from (xpos, ypos) up to a
    /// block or the edge, then loads one answer tile per unsolved cell of the word, in order, and
    /// brings on that many.
    /// </summary>
    private void FindHorizontalLimits(int xpos, int ypos)
    {
        horizontalhighlight = true;

        bool cont = true;
        int basexpos = xpos;

        int offset1x = xpos;
        int offset1y = ypos;
        while (xpos >= 0 && cont == true) // Find the left hand limit of where the answer goes
        {
            if (Grid.comp.tile[xpos + ypos * GRIDTILESIZE].letter != '*')
            {
                Grid.comp.starthighlightedLetter = xpos + ypos * GRIDTILESIZE;
                offset1x = xpos;
                offset1y = ypos;
                xpos--;
            }
            else
            {
                cont = false;
            }
        }

        cont = true;
        xpos = basexpos;
        while (xpos < GRIDTILESIZE && cont == true) // Find the right hand limit of where the answer goes
        {
            if (Grid.comp.tile[xpos + ypos * GRIDTILESIZE].letter != '*')
            {
                Grid.comp.endhighlightedLetter = xpos + ypos * GRIDTILESIZE;
                xpos++;
            }
            else
            {
                cont = false;
            }
        }

        // Running off the right edge leaves xpos at 11, putting end one cell past the row; the
        // next check steps it back. A word from column 7 to 10 on row 2 ends at 32 after passing
        // through 33.
        if (cont == true)
        {
            endhighlightedLetter = xpos + ypos * GRIDTILESIZE;
        }

        if (xpos >= GRIDTILESIZE)
        {
            endhighlightedLetter--;
        }

        int n = endhighlightedLetter - starthighlightedLetter + 1;

        // Walks the word's map cells left to right; solved cells get no answer tile, so toplay
        // counts only the unsolved ones.
        int tempint = (int)gridY * GRIDTILESIZE * 19 + (int)gridX;

        int row = starthighlightedLetter / GRIDTILESIZE;
        int col = starthighlightedLetter - row * GRIDTILESIZE;

        tempint = tempint + row * GRIDTILESIZE * 19 + col;

        int toplay = 0;
        for (int i = 0; i < n; i++)
        {
            if (PlayerProgress.GetSolvedGridStatus(tempint) == 0)
            {
                Titles.comp.setAnswerTileLetter(toplay, Grid.comp.tile[(offset1x + i) + offset1y * GRIDTILESIZE].letter.ToString());
                toplay++;
            }
            tempint++;
        }

        Titles.comp.bringOnAnswerTiles(toplay);
    }

    /// <summary>
    /// Vertical twin of FindHorizontalLimits: extends up and down from (xpos, ypos) and loads
    /// answer tiles for the unsolved cells.
    /// </summary>
    private void FindVerticalLimits(int xpos, int ypos)
    {
        horizontalhighlight = false;

        bool cont = true;

        int offset1x = xpos;
        int offset1y = ypos;
        int basey = ypos;

        while (ypos >= 0 && cont == true) // Find the top limit of where the answer goes
        {
            if (Grid.comp.tile[xpos + ypos * GRIDTILESIZE].letter != '*')
            {
                Grid.comp.starthighlightedLetter = xpos + ypos * GRIDTILESIZE;
                offset1x = xpos;
                offset1y = ypos;
                ypos--;
            }
            else
            {
                cont = false;
            }
        }

        cont = true;
        ypos = basey;
        while (ypos < GRIDTILESIZE && cont == true) // Find the bottom limit of where the answer goes
        {
            if (Grid.comp.tile[xpos + ypos * GRIDTILESIZE].letter != '*')
            {
                Grid.comp.endhighlightedLetter = xpos + ypos * GRIDTILESIZE;
                ypos++;
            }
            else
            {
                cont = false;
            }
        }

        // Running off the bottom leaves ypos at 11, one row past the grid; the next check steps
        // end back up one row.
        if (cont == true)
        {
            endhighlightedLetter = xpos + ypos * GRIDTILESIZE;
        }

        if (ypos >= GRIDTILESIZE)
        {
            endhighlightedLetter -= GRIDTILESIZE;
        }

        // Length in cells: a word from index 5 to 38 has (38 - 5) / 11 + 1 = 4 letters.
        int n = (endhighlightedLetter - starthighlightedLetter) / GRIDTILESIZE + 1;

        int tempint = (int)gridY * GRIDTILESIZE * 19 + (int)gridX;

        basey = starthighlightedLetter / GRIDTILESIZE;
        int col = starthighlightedLetter - basey * GRIDTILESIZE;

        tempint = tempint + basey * GRIDTILESIZE * 19 + col;

        int toplay = 0;
        for (int i = 0; i < n; i++)
        {
            if (PlayerProgress.GetSolvedGridStatus(tempint) == 0)
            {
                Titles.comp.setAnswerTileLetter(toplay, Grid.comp.tile[offset1x + (i + offset1y) * GRIDTILESIZE].letter.ToString());
                toplay++;
            }
            // 209 = 11 * 19, one map row down.
            tempint += 209;

        }

        Titles.comp.bringOnAnswerTiles(toplay);
    }

    /// <summary>
    /// Starts the switch to map view. It sets viewModeAim to 1 and stops the game timer, locks the
    /// top buttons except the pause button (swapped for its sale variant when any coin or token
    /// sale or offer is on), snaps the window to a puzzle boundary, refreshes the selection,
    /// letters and titles, drops the word selection and picks a prize puzzle.
    /// </summary>
    public void SetMapMode()
    {
        AndroidQuit.mapMode = true;

        Sfx.instance.Play("zoom");

        Example.comp.TTStatus = 0;

        setWordsForTT();

        Info.comp.UpDateProgressText();
        viewModeAim = 1f;

        Example.comp.updateTimeFlag = false;
        Info.comp.topTouchButtonsContainer.lockedRecursive = true;
        Info.comp.pauseButton.lockedRecursive = false;
        Info.comp.salepauseButton.lockedRecursive = false;

        bool iscoinsale = false;
        if( ( Exchange.comp.AreCoinsOnSale() ) || ( Exchange.comp.AreTokensOnSale() ) ){
            iscoinsale = true;
        }
        
        if( ( Exchange.comp.AreCoinsOnSpecialOffer() ) || ( Exchange.comp.AreTokensOnSpecialOffer() ) ){
            iscoinsale = true;
        }
        
        if( iscoinsale == true ){
            Info.comp.pauseButton.hiddenRecursive = true;
            Info.comp.salepauseButton.hiddenRecursive = false;
        }else{
            Info.comp.pauseButton.hiddenRecursive = false;
            Info.comp.salepauseButton.hiddenRecursive = true;
        }


        // Integer division snaps the window to the puzzle containing it: gridX 37 becomes 33.
        int utemp = (int)(gridX / GRIDTILESIZE);
        gridX = utemp * GRIDTILESIZE;
        utemp = (int)(gridY / GRIDTILESIZE);
        gridY = utemp * GRIDTILESIZE;

        updateValidGrids();
        getGridLetters();
        Titles.comp.updateGridTitles(); // sets titles of grids

        starthighlightedLetter = endhighlightedLetter = -1;
        lastinitialhighlightedLetter = -1;

        ChoosePrizePuzzle();
    }

    /// <summary>
    /// Picks a locked puzzle with a section reward under 10 to animate as a prize, only for players
    /// who never bought coins and hold at least 5000 coins. Scans up to MAXMINIPUZZLES candidates
    /// from a random start, wrapping back by MAXMINIPUZZLES past 360, and keeps the first match;
    /// prizepuzzle stays -1 if none is found.
    /// </summary>
    private void ChoosePrizePuzzle()
    {
        prizepuzzle = -1;

        if (PlayerProgress.GetlifetimeCoinsIAPvalue() > 0)
        {
            return;
        }

        if (PlayerProgress.GetCoins() < 5000)
        {
            return;
        }

        int candidate = TextDataCreator.GetIntRandomRange(0, 360);
        for (int n = 0; n < PlayerProgress.MAXMINIPUZZLES; n++)
        {
            if (prizepuzzle == -1)
            {
                if (PlayerProgress.IsThisPuzzleLocked(candidate) == true)
                {
                    int reward = TextDataCreator.comp.getSectionReward(candidate);
                    if (reward < 10)
                    {
                        prizepuzzle = candidate;
                    }
                }
                candidate++;
                if (candidate > 360)
                {
                    candidate -= PlayerProgress.MAXMINIPUZZLES;
                }
            }
        }
    }

    /// <summary>
    /// Clears the word selection: marks every tile plain for the next recolour, resets both ends to
    /// -1 and hides the answer tiles.
    /// </summary>
    public void SetGridFullView()
    {
        for (int n = 0; n < GRIDTILESIZE * GRIDTILESIZE; n += GRIDTILESIZE)
        {
            for (int m = 0; m < GRIDTILESIZE; m++)
            {
                int i = n + m;
                Grid.comp.tile[i].colstate = 1;
            }
        }

        Grid.comp.starthighlightedLetter = Grid.comp.endhighlightedLetter = -1;
        Titles.comp.SwitchOffAnswerTiles();
    }

    /// <summary>
    /// Starts the switch to puzzle view for the selected puzzle. A locked puzzle, outside the daily
    /// diamond mode, must be bought first: with enough tokens or coins it is paid for and opened,
    /// and this method calls itself again, now taking the unlocked path; otherwise a not-enough
    /// popup is set up and the map stays. The unlocked path sets viewModeAim to 0, marks the game
    /// as playing, unlocks the HUD buttons and restarts the timer.
    /// </summary>
    public void SetPuzzleMode()
    {
        AndroidQuit.mapMode = false;

        // Asks for notification permission once, and only after the first puzzle is beaten.
        if (PlayerProgress.GetAskedAboutNotifications() == 0)
        {
            if (PlayerProgress.HasPlayerBeatenFirstPuzzle() == true)
            {
                LocalNotifications.instance.RegisterForNotifications();
                PlayerProgress.SetAskedAboutNotifications();
            }
        }

        bool denyit = false;
        if (Grid.comp.validGrids[0] > -1)
        {
            denyit = PlayerProgress.IsThisPuzzleLocked(Grid.comp.validGrids[0]);
        }

        if (FrontEnd.comp.DoingDailyDiamond == true)
        {
            denyit = false;
        }

        if (denyit)
        {
            int gridnum = Grid.comp.validGrids[0];
            int reward = TextDataCreator.comp.getTokenCost(gridnum);

            if (payingwithtokens == true)
            {
                if (reward <= PlayerProgress.GetTokens())
                {
                    PlayerProgress.SetTokens(PlayerProgress.GetTokens() - reward);

                    PlayerProgress.OpenMiniPuzzle(gridnum);

                    Tutorials.lessonStatus[(int)Tutorials.tutorialid.TAP_PLAY_BUTTON] = 1;

                    Grid.comp.getGridLetters();
                    Titles.comp.updateGridTitles(); // sets titles of grids
                    Popup.comp.restartTimerFlag = true;
                    Popup.comp.popupStatus = Popup.popupstatus.DISMISS_POPUP;
                    Grid.comp.SetPuzzleMode();
                }
                else
                {
                    Popup.comp.doingPopup = true;
                    Popup.comp.popupStatus = Popup.popupstatus.START;
                    Popup.comp.popupID = Popup.popupid.NOT_ENOUGH_TOKENS;

                    // Restores the map icon frames and re-shows the selected icon, which the blink
                    // may have left off.
                    Grid.comp.SetMapModeIconTextures();
                    FrontEnd.comp.puzzleMapIconSprites[Grid.comp.validGrids[0]].gameObject.SetActive(true);
                }
            }
            else
            {
                // The coin price is 60 times the token cost: a 3-token puzzle costs 180 coins.
                reward *= 60;
                if (reward <= PlayerProgress.GetCoins())
                {
                    PlayerProgress.SetCoins(PlayerProgress.GetCoins() - reward);
                    PlayerProgress.OpenMiniPuzzle(gridnum);

                    Tutorials.lessonStatus[(int)Tutorials.tutorialid.TAP_PLAY_BUTTON] = 1;

                    Grid.comp.getGridLetters();
                    Titles.comp.updateGridTitles(); // sets titles of grids
                    Popup.comp.restartTimerFlag = true;
                    Popup.comp.popupStatus = Popup.popupstatus.DISMISS_POPUP;
                    Grid.comp.SetPuzzleMode();
                }
                else
                {
                    Popup.comp.doingPopup = true;
                    Popup.comp.popupStatus = Popup.popupstatus.START;
                    Popup.comp.popupID = Popup.popupid.NOT_ENOUGH_COINS;
                    Grid.comp.SetMapModeIconTextures();
                    FrontEnd.comp.puzzleMapIconSprites[Grid.comp.validGrids[0]].gameObject.SetActive(true);
                }
            }

            // The timer runs only if the puzzle ended up unlocked.
            Example.comp.updateTimeFlag = !PlayerProgress.IsThisPuzzleLocked(gridnum);
        }
        else
        {
            Sfx.instance.Play("zoom");
            viewModeAim = 0f;
            Example.gameStatus = Example.PLAYING_GAME;

            Info.comp.topTouchButtonsContainer.lockedRecursive = false;
            Info.comp.pauseButton.lockedRecursive = false;
            Info.comp.salepauseButton.lockedRecursive = false;
            Info.comp.pauseButton.hiddenRecursive = false;
            Info.comp.salepauseButton.hiddenRecursive = true;


            Example.comp.updateTimeFlag = true;
        }
    }

    public void BounceAWordOutOfTheGrid(int wordnum)
    {
    }

    /// <summary>
    /// Writes pending tile colour states into the sprite meshes outside full map view and resets
    /// each to 0, so a colour is written once per change. Block cells are skipped.
    /// </summary>
    public void UpdateMeshForGridText()
    {
        if (viewMode == 1f)
        {
            return;
        }

        for (int n = 0; n < GRIDTILESIZE * GRIDTILESIZE; n++) //Loop through the grid and update the colours
        {
            if (Grid.comp.tile[n].letter != '*')
            {
                if (Grid.comp.tile[n].colstate == 1) // State for unhighlighted, unsolved letters
                {
                    Grid.comp.tile[n].textsprite.color = Color.black;
                    Grid.comp.tile[n].textsprite.UpdateMeshColors();
                    Grid.comp.tile[n].colstate = 0;
                    // Plain cells get grey backs while a word is selected and white ones
                    // otherwise.
                    if (Grid.comp.starthighlightedLetter != -1)
                        Grid.comp.tile[n].textback.color = Grid.greyedpuzzle;
                    else
                        Grid.comp.tile[n].textback.color = Grid.whitesquares;
                    Grid.comp.tile[n].textback.UpdateMeshColors();
                }
                else if (Grid.comp.tile[n].colstate == 2)// State for highlighted letters
                {
                    // Selected unsolved cells: contrast text on the entry colour.
                    Grid.comp.tile[n].textsprite.color = Grid.entercoltextcontrast;
                    Grid.comp.tile[n].textsprite.UpdateMeshColors();
                    Grid.comp.tile[n].colstate = 0;
                    Grid.comp.tile[n].textback.color = Grid.entercol;
                    Grid.comp.tile[n].textback.UpdateMeshColors();
                }
                else if (Grid.comp.tile[n].colstate == 3) // Used in scrolly mode
                {
                    // Takes the fade colour set by ProcessLetterSprites; the back colour was
                    // already set there.
                    Grid.comp.tile[n].textsprite.color = Grid.comp.tile[n].col;
                    Grid.comp.tile[n].textsprite.UpdateMeshColors();
                    Grid.comp.tile[n].colstate = 0;
                }
                else if (Grid.comp.tile[n].colstate == 4) // State for highlinghted , already solved letters
                {
                    // Solved cells of the selection use the pressed colour behind black text.
                    Grid.comp.tile[n].textsprite.color = Color.black;
                    Grid.comp.tile[n].textsprite.UpdateMeshColors();
                    Grid.comp.tile[n].colstate = 0;
                    Grid.comp.tile[n].textback.color = Grid.entercoldown;
                    Grid.comp.tile[n].textback.UpdateMeshColors();
                }
            }
        }
    }

    /// <summary>
    /// Per-frame layout of the grid and the map: positions the grid camera and the touch area, lays
    /// out the letter tiles unless the map is fully shown, and fades, recolours, positions and
    /// blinks the map icons unless the puzzle is fully shown.
    /// </summary>
    public void ScrollAroundGrid(NuiControlRenderer fontRenderer)
    {
        // 32, plus 18 when orthosizescalefactor is at most 1, giving 50; the camera viewport
        // shifts by that over 1024, about 0.049 for 50.
        GridBoxOffset = 32f;
        if (Example.comp.orthosizescalefactor <= 1.00001f)
        {
            GridBoxOffset += 18f;
        }
        Rect newrectt = Example.comp.BaseGridRect;
        newrectt.y -= GridBoxOffset / 1024f;
        Example.comp.gridFontRenderer.renderingCamera.GetComponent<Camera>().rect = newrectt;
        gridtouch.localPositionY = GridTouchBaseY - GridBoxOffset;


        // The tiles are laid out unless the map is fully shown.
        if (viewMode != 1f)
        {
            ProcessLetterSprites();
        }

        if (viewMode != 0f)
        {
            Transform atlasSpriteContainer = SpriteExample.instance.MainAtlasSpriteToClone.transform.parent;
            atlasSpriteContainer.localScale = new Vector3(1f, 1f, 1f);
            atlasSpriteContainer.localPosition = new Vector3(0f, 0f, 0f);

            // Icons fade in with viewMode through their alpha.
            Color lockedcol = maplockedcol;
            lockedcol.a = viewMode;
            Color openedcol = mapopenedcol;
            openedcol.a = viewMode;
            // Zoom 0 gives scale 1 and spacing 34.7; zoom 1 gives 2.5 and 86.75. The origin moves
            // 17.35 per unit of zoom, plus the pan offsets.
            float scale = mapzoomMode * 1.5f + 1f;
            float spacing = 34.7f * scale;

            float tempoffsetX = -314f + 17.35f * mapzoomMode;
            tempoffsetX += mapzoomModeXoffset;

            float tempoffsetY = 317.3f - 17.35f * mapzoomMode;
            tempoffsetY += mapzoomModeYoffset;

            Vector3 newscale = new Vector3(scale, scale, scale);
            Vector3 newlocalpos = new Vector3(tempoffsetX, tempoffsetY, 0f);

            // During a transition, or on the frame one ends, icons are recoloured
            // (MiniPuzzleStatus 2 takes the opened colour, any other the locked colour); only
            // while the map is settled are they repositioned as rows of 19 from the origin.
            if (viewMode != 1f || viewModeChangedFlag == true)
            {
                for (int i = 0; i < PlayerProgress.MAXMINIPUZZLES; i++)
                {
                SuSprite tileSprite = FrontEnd.comp.puzzleMapIconSprites[i];
                if (PlayerProgress.MiniPuzzleStatus[i] != 2)
                {
                    tileSprite.color = lockedcol;
                }
                else
                {
                    tileSprite.color = openedcol;
                }
                tileSprite.UpdateMeshColors();
                }
            }
            else
            {
                for (int m = 0; m < PlayerProgress.MAXMINIPUZZLES; m += 19)
                {
                    newlocalpos.x = tempoffsetX;
                    for (int a = 0; a < 19; a++)
                    {
                    SuSprite tileSprite = FrontEnd.comp.puzzleMapIconSprites[a + m];
                    tileSprite.transform.localPosition = newlocalpos;
                    tileSprite.transform.localScale = newscale;
                    newlocalpos.x += spacing;
                    }
                newlocalpos.y -= spacing;
                }
            }

            // The selected icon toggles four times per second while the title box is up, except
            // when it is the prize puzzle.
            if (Grid.comp.validGrids[0] != Grid.comp.prizepuzzle)
            {
                int blink = (int)(Time.time * 4f);
                blink &= 1;

                int n = Grid.comp.validGrids[0];

                if( ( Titles.comp.titleboxContainer.hidden == false )
                    && ( Grid.comp.validGrids[0] != -1 ) ){  
                    FrontEnd.comp.puzzleMapIconSprites[n].gameObject.SetActive(blink==1);
                }
            }

        }
    }

    /// <summary>
    /// Lays out the letter tiles for the current viewMode, shrinking them toward the selected
    /// puzzle's map position as the view goes to the map. Runs only during a transition, on the
    /// frame after one, or when forced by viewModeChangedFlag. Tile positions and glyph size come
    /// from oldviewMode, the container and back size from viewMode, and every letter cell gets
    /// colstate 3 with a black glyph and a white back at alpha 1 - viewMode.
    /// </summary>
    private void ProcessLetterSprites()
    {
        // Size factor, floored at 0.04 so the tiles never reach zero size.
        float tempfloat = 1f - viewMode;
        if (tempfloat < 0.04f)
        {
            tempfloat = 0.04f;
        }
        if (tempfloat != 1f || lastviewmodenotone == true
            || viewModeChangedFlag == true)
        {
            float tempfloat2 = 1f - oldviewMode;
            if (tempfloat2 < 0.04f)
            {
                tempfloat2 = 0.04f;
            }

            float lux = 3.35f;
            // Shift toward the puzzle's map location, growing with viewMode: for gridX 0 at
            // viewMode 1 it is (0 - 98) * 3.35 + 5 = -323.3.
            float temp1x = ((gridX - 104f + 6 + 0) * viewMode) * lux + 5;
            float temp1y = -((gridY - 104f - 9 + 20) * viewMode) * lux - 5;

            float temp2x = ((gridX - 104f + 6 + 0) * oldviewMode) * lux + 5;
            float temp2y = -((gridY - 104f - 9 + 20) * oldviewMode) * lux - 5;
            float tempdistancex, tempdistancey;

            float tempoffsetx = gridX - (int)gridX;
            float tempoffsety = gridY - (int)gridY;

            tempdistancey = m_gridYco + tempoffsety * m_yStep;

            float tempxStep = m_xStep * tempfloat;
            float tempxStep2 = m_xStep * tempfloat2;
            m_gridScale = 0.65000004f;

            float px2 = m_gridXco - tempoffsetx * m_xStep;
            float p2x2 = m_gridXco - tempoffsetx * m_xStep;
            tempdistancex = px2 * tempfloat + temp1x;
            p2x2 = p2x2 * tempfloat2 + temp2x - 4f;

            Transform spriteContainer = SpriteExample.instance.spriteToClone.transform.parent;
            float xpre = tempdistancex + tempxStep * 6f;
            float p2xpre = p2x2 + tempxStep2 * 6f;
            float ypre = tempdistancey * tempfloat + temp1y - m_yStep * 6f;
            spriteContainer.localPosition = new Vector3(xpre, ypre, 0f);

            Color litexture = Color.black;
            litexture.a = tempfloat;
            Color continuousLitexture = Color.white;
            continuousLitexture.a = tempfloat;

            ypre = tempdistancey * tempfloat + temp1y;
            float p2ypre = tempdistancey * tempfloat2 + temp2y;
            p2ypre -= (1f - tempfloat) * 10f;
            float yStep = m_yStep * tempfloat;
            float yStep2 = m_yStep * tempfloat2;
            // Same 13/11 spacing as the touch hit test, so the drawn cells line up with the
            // touched cells.
            yStep = yStep * 13f / 11f;
            yStep2 = yStep2 * 13f / 11f;
            tempxStep = tempxStep * 13f / 11f;
            tempxStep2 = tempxStep2 * 13f / 11f;


            // Glyphs use 0.65 times the size factor and backs 0.65 * 1.51 ≈ 0.98 times it, so the
            // backs are about 1.5 times the glyph size.
            float scale2 = m_gridScale * tempfloat2;
            float scale = m_gridScale * tempfloat * 1.51f;
            Vector3 newscale = new Vector3(scale2, scale2, scale2);
            Vector2 newscale2 = new Vector2(scale, scale);

            for (int n = 0; n < GRIDTILESIZE * GRIDTILESIZE; n += GRIDTILESIZE)
            {
                xpre = tempdistancex + 2f;
                float p2xpre2 = p2x2 + 2f;
                for (int i = 0; i < GRIDTILESIZE; i++)// scroll through a row of letters
                {
                    int n5 = n + i;
                    if (Grid.comp.tile[n5].letter != '*')
                    {
                        SuSprite tileSprite = Grid.comp.tile[n5].textsprite;
                        tileSprite.transform.localPosition = new Vector3(p2xpre2, p2ypre + 5f, 0f);
                        tileSprite.transform.localScale = newscale;

                        SuSprite tileSprite2 = Grid.comp.tile[n5].textback;
                        tileSprite2.transform.localPosition = new Vector3(p2xpre2, p2ypre + 5f, 0f);
                        tileSprite2.transform.localScale = newscale2;
                        Grid.comp.tile[n5].textback.color = continuousLitexture;

                        Grid.comp.tile[n5].textback.UpdateMeshColors();
                        Grid.comp.tile[n5].col = litexture;
                        Grid.comp.tile[n5].colstate = 3;
                    }

                    xpre += tempxStep;
                    p2xpre2 += tempxStep2;
                }

                ypre -= yStep;
                p2ypre -= yStep2;
            }

            // Set only while shrunk, so after the pass at full size no more passes run until the
            // next change.
            lastviewmodenotone = true;
            if (tempfloat == 1f)
            {
                lastviewmodenotone = false;
            }
        }
    }

    /// <summary>
    /// Sets pan aims that bring the selected puzzle into view at zoom z: x aim = 4z - 34.7 * 1.5z *
    /// column * 19/18 and y aim = 34.7 * 1.5z * row * 19/18 - 8z. For column 9 at z = 1 the x aim
    /// is 4 - 494.475 = -490.475; at z = 0 both aims are 0.
    /// </summary>
    private void calcidealmapzoomModeXandYoffset()
    {
        float templf = mapzoomMode * 1.5f;
        float px = -314f + 17.35f * templf;
        float opx = px;
        int tempx = validGrids[0] % 19;
        float ftempx = tempx;
        ftempx = ftempx * 19f / 18f;
        px -= 34.7f * ftempx * templf;

        px -= opx;
        px += mapzoomMode * 4f;

        mapzoomModeXoffsetAim = px;

        float py = 317.3f - 17.35f * templf;
        float opy = py;
        int tempy = validGrids[0] / 19;
        float ftempy = tempy;
        ftempy = ftempy * 19f / 18f;
        py += 34.7f * ftempy * templf;

        py -= opy;
        py -= mapzoomMode * 8f;

        mapzoomModeYoffsetAim = py;
    }

    /// <summary>
    /// Marks the cells between the selection ends for the next recolour: colstate 2 for unsolved
    /// cells and 4 for solved ones. Does nothing outside puzzle view or with no selection. Ends
    /// that lie on neither one row, one column nor a diagonal collapse the selection onto the end
    /// cell.
    /// </summary>
    public void HighlightTouchedWordInGrid()
    {
        if (viewMode != 0f)
        {
            return;
        }

        if (Grid.comp.starthighlightedLetter != -1)
        {
            int sr1 = Grid.comp.starthighlightedLetter / GRIDTILESIZE;
            int sc1 = Grid.comp.starthighlightedLetter - sr1 * GRIDTILESIZE;
            int sr2 = sr1;
            int sc2 = sc1;

            if (Grid.comp.endhighlightedLetter != -1)
            {
                sr2 = Grid.comp.endhighlightedLetter / GRIDTILESIZE;
                sc2 = Grid.comp.endhighlightedLetter - sr2 * GRIDTILESIZE;
            }

            // Direction signs and absolute spans between the two ends.
            int d2 = sc1 - sc2;
            int d1 = sr1 - sr2;
            int dsx = 0;
            int dsy = 0;

            if (d2 < 0)
            {
                dsx = 1;
            }
            if (d2 > 0)
            {
                dsx = -1;
            }
            if (d1 < 0)
            {
                dsy = 1;
            }
            if (d1 > 0)
            {
                dsy = -1;
            }

            if (d2 < 0)
            {
                d2 = -d2;
            }
            if (d1 < 0)
            {
                d1 = -d1;
            }

            // Map index of the start cell, advanced by 1 per step across or by 209 per step down,
            // alongside the tile index.
            int tempint = (int)(gridY) * GRIDTILESIZE * 19 + (int)(gridX);
            tempint = tempint + sr1 * GRIDTILESIZE * 19 + sc1;
            if (d1 == 0)
            {
                for (int n = 0; n < d2 + 1; n++)
                {
                    int tempint2 = Grid.comp.starthighlightedLetter + n * dsx;
                    if (PlayerProgress.GetSolvedGridStatus(tempint) == 0)
                    {
                        Grid.comp.tile[tempint2].colstate = 2;
                    }
                    else
                    {
                        Grid.comp.tile[tempint2].colstate = 4;
                    }
                    tempint++;
                }
            }
            else if (d2 == 0)
            {
                for (int n = 0; n < d1 + 1; n++)
                {
                    int tempint2 = Grid.comp.starthighlightedLetter + n * dsy * GRIDTILESIZE;
                    if (PlayerProgress.GetSolvedGridStatus(tempint) == 0)
                    {
                        Grid.comp.tile[tempint2].colstate = 2;
                    }
                    else
                    {
                        Grid.comp.tile[tempint2].colstate = 4;
                    }
                    tempint += 19 * GRIDTILESIZE;
                }
            }
            if (Grid.comp.starthighlightedLetter != -1)
            {
                int startcol = Grid.comp.starthighlightedLetter % GRIDTILESIZE;
                int startrow = Grid.comp.starthighlightedLetter / GRIDTILESIZE;

                int endcol = Grid.comp.endhighlightedLetter % GRIDTILESIZE;
                int endrow = Grid.comp.endhighlightedLetter / GRIDTILESIZE;
                int dcol = startcol - endcol;
                int drow = startrow - endrow;
                if (dcol < 0)
                {
                    dcol = -dcol;
                }
                if (drow < 0)
                {
                    drow = -drow;
                }
                // A diagonal (equal nonzero spans) is kept; any other bent selection shrinks to
                // the end cell.
                if ((dcol != 0) && (drow != 0) && (dcol != drow))
                {
                    Grid.comp.starthighlightedLetter = Grid.comp.endhighlightedLetter = endcol + endrow * GRIDTILESIZE;
                }
            }
        }
    }

    /// <summary>
    /// Loads the 11x11 window from the letter map into the tiles. tile.letter keeps the real letter
    /// or '*', while the glyph shows the letter only if its map cell is solved, and a space
    /// otherwise.
    /// </summary>
    public void getGridLetters()
    {
        FontSheet fontSheet = SpriteExample.instance.fontSheetAsset.theFontSheet;
        // Window origin; each row adds n*209.
        int windowstart = (int)gridY * GRIDTILESIZE * 19 + (int)gridX;
        for (int n = 0; n < GRIDTILESIZE; n++)
        {
            int rowstart = n * GRIDTILESIZE;
            int maprowstart = rowstart * 19 + windowstart;
            for (int col = 0; col < GRIDTILESIZE; col++)
            {
                int tileindex = rowstart + col;
                char letter = TextDataCreator.comp.getLetter(maprowstart + col);
                tile[tileindex].letter = letter;
               
                if (PlayerProgress.GetSolvedGridStatus(maprowstart + col) == 0)
                {
                    letter = ' ';
                }
                FontSheet.Char fontChar = fontSheet.GetChar(letter);
                tile[tileindex].textsprite.minUV = fontChar.uvMin;
                tile[tileindex].textsprite.maxUV = fontChar.uvMax;
                tile[tileindex].textsprite.size.x = fontChar.width;
                tile[tileindex].textsprite.size.y = fontChar.height;

                tile[tileindex].textsprite.UpdateMeshUVs();
                tile[tileindex].textsprite.UpdateMeshVertices();
            }
        }
    }

    /// <summary>
    /// Recomputes validGrids[0] from the window: gridX 33, gridY 22 gives 2*19 + 3 = 41. In map
    /// view it first re-activates the old selection's icon, which the blink may have left off.
    /// </summary>
    public void updateValidGrids()
    {
        if (viewMode == 1f)
        {
            if (validGrids[0] != -1)
            {
                FrontEnd.comp.puzzleMapIconSprites[validGrids[0]].gameObject.SetActive(true);
            }
        }

        int xco = (int)gridX / GRIDTILESIZE;
        int yco = (int)gridY / GRIDTILESIZE;
        validGrids[0] = yco * 19 + xco;

    }

    /// <summary>
    /// Per-frame easing of viewMode, the map zoom and the pan toward their aims, plus the one-off
    /// work at each end of a transition: revealing or hiding the grid, the map and the nav buttons,
    /// and, on arriving at the map, the rate prompt and a possible interstitial ad.
    /// </summary>
    public void DealWithToggleViewMode()
    {
        viewModeChangedFlag = false;

        Color fadedbackground = gridbackgroundcolour;
        fadedbackground.a = gridbackgroundcolour.a * (1f - viewMode);

        gridbackground.colour = fadedbackground;
        if (FrontEnd.comp.DoingDailyDiamond == true)
        {
            gridbackground.textureIndex = 1;
        }
        else
        {
            gridbackground.textureIndex = 0;
        }

        // Settled: syncs oldviewMode once and raises the change flag for that frame.
        if (viewMode == viewModeAim)
        {
            if (oldviewMode != viewMode)
            {
                oldviewMode = viewMode;
                viewModeChangedFlag = true;
            }
        }
        // Heading to puzzle view: the grid is revealed as viewMode leaves 1, and the snap to the
        // aim hides the map and shows the nav buttons.
        if (viewMode > viewModeAim)
        {
            if (viewMode == 1f)
            {
                SetgridContainerHiddenRecursive(false);
                FrontEnd.comp.puzzleBackgroundContainer.hiddenRecursive = false;
            }
            oldviewMode = viewMode;
            viewMode -= Time.deltaTime * 3f;
            if (FrontEnd.comp.DoingDailyDiamond == true)
            {
                // The daily diamond mode jumps to -0.01, below the aim, so the switch finishes
                // this frame.
                viewMode = -1f / 100f;
            }

            if (viewMode < viewModeAim)
            {
                viewMode = viewModeAim;
                viewModeChangedFlag = true;
                startNavButtons(false);
                FrontEnd.comp.SetpuzzleMapContainerHiddenRecursive(true);
            }
        }
        else if (viewMode < viewModeAim)
        {
            // Heading to the map: the map and its icon frames appear as viewMode leaves 0; at the
            // snap the grid, nav buttons and puzzle backdrop are hidden.
            if (viewMode == 0f)
            {
                FrontEnd.comp.SetpuzzleMapContainerHiddenRecursive(false);
                SetMapModeIconTextures();
            }
            oldviewMode = viewMode;
            viewMode += Time.deltaTime * 3f;
            if (viewMode > viewModeAim)
            {
                oldviewMode = viewMode;
                viewMode = viewModeAim;
                viewModeChangedFlag = true;
                SetgridContainerHiddenRecursive(true);
                navButtonsContainer.hiddenRecursive = true;
                FrontEnd.comp.puzzleBackgroundContainer.hiddenRecursive = true;

                DealWithRateThisApp();

                // The interstitial needs adverts enabled, no rate prompt shown just now, more than
                // one section started, no suppression and an ad ready.
                if (PlayerProgress.GetNoAdverts() == 0
                    && rateThisAppFlag == false)
                {
                    if (PlayerProgress.GetNumberOfSectionsStarted() > 1)
                    {
                        if (suppressChartboostThisTime == false)
                        {
                            if (InterstitialCascade.instance.IsAnInterstitialAdAvailable() == true)
                            {
                                ChartBoostAssistant.instance.NewShowInterstitial();
                            }
                        }
                        else
                        {
                            suppressChartboostThisTime = false;
                        }
                    }
                }

                // The suppression lasts for one arrival at the map either way.
                suppressChartboostThisTime = false;
            }
        }

        // The zoom timer counts down only with the title box hidden; when it runs out, the map
        // zooms back out.
        if (mapzoomModeTimer > 0f
            && Titles.comp.titleboxContainer.hidden == true)
        {
            mapzoomModeTimer -= Time.deltaTime;
            if (mapzoomModeTimer <= 0f)
            {
                mapzoomModeTimer = 0f;
                mapzoomModeAim = 0f;
            }
        }

        // The zoom eases at 3 per second and recomputes the pan aims at each step, so the selected
        // puzzle stays framed.
        if (mapzoomMode > mapzoomModeAim)
        {
            toolTokenFlag = false;
            mapzoomMode -= Time.deltaTime * 3f;
            if (mapzoomMode < mapzoomModeAim)
            {
                mapzoomMode = mapzoomModeAim;
            }

            calcidealmapzoomModeXandYoffset();
        }
        if (mapzoomMode < mapzoomModeAim)
        {
            mapzoomMode += Time.deltaTime * 3f;
            if (mapzoomMode > mapzoomModeAim)
            {
                mapzoomMode = mapzoomModeAim;
                toolTokenFlag = true;
            }
            calcidealmapzoomModeXandYoffset();
        }

        // Pan offsets move 1000 units per second, or 50000 while the zoom changes so they keep up
        // with the recomputed aims; at 60 fps that is about 16.7 or 833 units per frame.
        float tempxy = 1000f;
        if (mapzoomMode != mapzoomModeAim)
        {
            tempxy = 50000f;
        }

        if (mapzoomModeXoffset < mapzoomModeXoffsetAim)
        {
            mapzoomModeXoffset += Time.deltaTime * tempxy;
            if (mapzoomModeXoffset > mapzoomModeXoffsetAim)
            {
                mapzoomModeXoffset = mapzoomModeXoffsetAim;
            }
        }
        if (mapzoomModeXoffset > mapzoomModeXoffsetAim)
        {
            mapzoomModeXoffset -= Time.deltaTime * tempxy;
            if (mapzoomModeXoffset < mapzoomModeXoffsetAim)
            {
                mapzoomModeXoffset = mapzoomModeXoffsetAim;
            }
        }
        if (mapzoomModeYoffset < mapzoomModeYoffsetAim)
        {
            mapzoomModeYoffset += Time.deltaTime * tempxy;
            if (mapzoomModeYoffset > mapzoomModeYoffsetAim)
            {
                mapzoomModeYoffset = mapzoomModeYoffsetAim;
            }
        }
        if (mapzoomModeYoffset > mapzoomModeYoffsetAim)
        {
            mapzoomModeYoffset -= Time.deltaTime * tempxy;
            if (mapzoomModeYoffset < mapzoomModeYoffsetAim)
            {
                mapzoomModeYoffset = mapzoomModeYoffsetAim;
            }
        }
    }

    /// <summary>
    /// Zeroes the first 121 entries of Example.tempSolvedStatus.
    /// </summary>
    public void setWordsForTT()
    {
        for (int n = 0; n < GRIDTILESIZE * GRIDTILESIZE; n++)
        {
            Example.tempSolvedStatus[n] = 0;
        }
    }

    public void seeIfShouldOfferTT()
    {
    }

    /// <summary>
    /// Sets viewMode and oldviewMode together, so no step has happened yet; a differing modeaim
    /// then animates from mode.
    /// </summary>
    public void setViewMode(float mode, float modeaim)
    {
        oldviewMode = mode;
        viewMode = mode;
        viewModeAim = modeaim;
    }

    /// <summary>
    /// Shows the nav buttons once the first new puzzles are open or in the daily diamond mode;
    /// otherwise leaves them as they are.
    /// </summary>
    public void startNavButtons(bool forceit)
    {
        if (PlayerProgress.AreFirstNewPuzzlesOpen() == true
            || FrontEnd.comp.DoingDailyDiamond == true)
        {
            navButtonsContainer.hiddenRecursive = false;
        }
    }

    /// <summary>
    /// Hides or shows the grid container and the tile sprites; block cells stay inactive either
    /// way.
    /// </summary>
    public void SetgridContainerHiddenRecursive(bool flag)
    {
        gridContainer.hiddenRecursive = flag;

        bool visible = false;
        if (flag == false)
        {
            visible = true;
        }
        for (int n = 0; n < GRIDTILESIZE * GRIDTILESIZE; n++)
        {
            if (tile[n].letter == '*')
            {
                tile[n].textsprite.gameObject.SetActive(false);
                tile[n].textback.gameObject.SetActive(false);
            }
            else
            {
                tile[n].textsprite.gameObject.SetActive(visible);
                tile[n].textback.gameObject.SetActive(visible);
            }
        }
    }

    /// <summary>
    /// Steps the prize puzzle's map icon through its frames at 12 frames per second; does nothing
    /// with no prize puzzle.
    /// </summary>
    void AnimatePrizePuzzleSquare()
    {
        if (prizepuzzle == -1)
        {
            return;
        }
        ppframe += Time.deltaTime * 12f;
        if (ppframe > 6f)
        {
            ppframe = 0f;
        }
        if (ppframe < 0f)
        {
            ppframe = 0f;
        }

        int n = prizepuzzle;
        SuSprite tileSprite = FrontEnd.comp.puzzleMapIconSprites[n];
        // Frame (int)ppframe + 5, so 5 to 10, or 11 if ppframe lands exactly on 6.
        int frame = (int)ppframe + 5;
        tileSprite.minUV = FrontEnd.comp.puzzleMapIconSpritesminUV[frame];
        tileSprite.maxUV = FrontEnd.comp.puzzleMapIconSpritesmaxUV[frame];
        tileSprite.UpdateMeshUVs();
    }

    /// <summary>
    /// Sets the frame of each of the 19x19 map icons: 0 when locked, 5 for a locked prize puzzle,
    /// and puzzle status + 1 when unlocked with 3 moved to 4, so statuses 0, 1 and 2 give frames 1,
    /// 2 and 4.
    /// </summary>
    public void SetMapModeIconTextures()
    {
        for (int m = 0; m < 19; m++)
        {
            for (int n = 0; n < 19; n++)
            {
                int puzzle = n + m * 19;
                SuSprite tileSprite = FrontEnd.comp.puzzleMapIconSprites[puzzle];
                int frame = 0;
                if (PlayerProgress.IsThisPuzzleLocked(puzzle) == false)
                {
                    frame = PlayerProgress.GetStatusOfThisPuzzle(puzzle) + 1;
                    if (frame == 3)
                    {
                        frame = 4;
                    }
                }
                else if (puzzle == prizepuzzle)
                {
                    frame = 5;
                }

                tileSprite.minUV = FrontEnd.comp.puzzleMapIconSpritesminUV[frame];
                tileSprite.maxUV = FrontEnd.comp.puzzleMapIconSpritesmaxUV[frame];
                tileSprite.UpdateMeshUVs();
            }
        }
    }

    /// <summary>
    /// Shows the rate prompt when the player has not opted out, has completed enough sections and
    /// the cooldown has passed; it then sets rateThisAppFlag and restarts the cooldown.
    /// </summary>
    void DealWithRateThisApp()
    {
        rateThisAppFlag = false;

        if (PlayerProgress.GetNoMoreRateThisApp() == false)
        {
            if (PlayerProgress.GetNumberOfSectionsCompleted() >= PlayerProgress.howmanysectionsbeforeratethisapp)
            {
                if (Time.time > PlayerProgress.ratethisapptimer)
                {
                    RateThisApp.instance.RateNow();
                    rateThisAppFlag = true;
                    int tempint = Dravevia.ConfigHandler.GetInt("timeBetweenRateThisAppPopUps");
                    // The next allowed time is now plus the configured gap, truncated to whole
                    // seconds.
                    PlayerProgress.ratethisapptimer = (int)(Time.time + tempint);
                }
            }
        }
    }
}
