/*
 * Holds the scene's popup interface: references to many UI widgets, fixed-size arrays of buttons
 * and labels, and state flags and timers for the popup flow. Awake makes the newest instance
 * reachable through the static comp property and clears the static popup, achievement and
 * quest-progress queues, which outlive any single instance. Start clears two flags and subscribes
 * GivePlayerFlurryReward to the static FAARewards.onRewardGiven event, and OnDestroy removes that
 * subscription again, so subscribe and unsubscribe come in pairs. Update does no work per frame.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Popup : MonoBehaviour {
    /// <summary>
    /// These four constants hold the distinct values 0 to 3, so any int that stores one of them can
    /// tell the four cases apart.
    /// </summary>
    public const int TOP_BUTTONS_DISABLED = 0;
    public const int NAV_BUTTONS_DISABLED = 1;
    public const int GRID_DISABLED = 2;
    public const int NAMEMODE_DISABLED = 3;
    public const int POP_UP_BUTTON_Y = 190;

    // Singleton
    static Popup m_component = null;
    /// <summary>
    /// Returns null until some Popup has run Awake; if several instances run Awake, the last one to
    /// do so is returned.
    /// </summary>
    public static Popup comp { get { return m_component; } }

    /// <summary>
    /// Each array is created at field initialisation with a fixed length: 10 popup buttons and
    /// labels, 3 circle buttons, 5 price and sale slots, and 9 stats rows.
    /// </summary>
    public NuiButton[] popupButton = new NuiButton[10];
    public NuiFlowingText[] popupLabel = new NuiFlowingText[10];
    public NuiFlowingText[] popupLabel2 = new NuiFlowingText[10];
    public NuiButton[] circleButton = new NuiButton[3];
    public NuiMultiPicture[] priceLabelPicture = new NuiMultiPicture[5];
    public NuiFlowingText[] priceLabelText = new NuiFlowingText[5];
    public NuiMultiPicture[] saleLabelPicture = new NuiMultiPicture[5];
    public NuiFlowingText[] saleLabelText = new NuiFlowingText[5];
    /// <summary>
    /// Holds 50 ints, all zero at creation.
    /// </summary>
    public int[] disabledButtonsArray = new int[50];
    public NuiText[] statsLabel = new NuiText[9];
    public NuiText[] statsDataLabel = new NuiText[9];
    public TrophySet[] trophySet = new TrophySet[15];
    public volumeControls[] volume = new volumeControls[2];
    public achievement[] achievements = new achievement[10];
    public Color brown = new Color(0.43f, 0.26f, 0.09f, 2.0f);
    /// <summary>
    /// Private and eight entries long, so unlike the public arrays it is not set from outside this
    /// class.
    /// </summary>
    private string[] restoreNameStringID = new string[8];


    /// <summary>
    /// Each channel is an 8-bit value divided by 255, giving about (0.180, 0.486, 0.678) at full
    /// alpha; the Vector4 converts implicitly to a Color.
    /// </summary>
    static Color textblue = new Vector4((float)46 / 255, (float)124 / 255, (float)173 / 255, 1.0f);

    /// <summary>
    /// Static, so this flag and its timer are shared by every Popup and keep their values after an
    /// instance is destroyed.
    /// </summary>
    public static bool switchedontapjoybutton = false;
    public static float switchedontapjoybuttontimer = 0.0f;
    private float helppolldelay = 0.0f;
    public bool includehelpbutton = false;

    private float rattlecount = 0.0f;

    // List of Popups
    public static popupid[] popupQueue = new popupid[10];
    public static int[] whichAchievement = new int[10];
    public static string[] questprogressQueue = new string[10];

    /// <summary>
    /// Static and 20 entries long; Awake does not reset it, so its entries carry over from an
    /// earlier Popup instance.
    /// </summary>
    public static popupid[] popupMenuArray = new popupid[20];

    /// <summary>
    /// Static, so any value set here stays in place across Popup instances.
    /// </summary>
    public static int questtoskip = 0;

    private bool offerrewardedadbonus = false;
    private bool fromstorebutton = false;

    public int currentAchievement = 0;

    public NuiContainer questprogressContainer = null;
    public bool doingQuestPopup = false;
    public float doingQuestPopupTime = 0.0f;
    public NuiPicture questprogressbackground = null;
    public NuiFlowingText questprogresstext0 = null;
    public NuiFlowingText questprogresstext1 = null;

    public NuiPicture popupbackground = null;
    public NuiButton popuphelpbutton = null;
    public NuiText popuphelpbuttontext = null;
    public NuiPicture popuphelpexclamation = null;
    public NuiPicture specialbackground = null;

    public NuiContainer popupContainer = null;
    public NuiFlowingText popuptext1 = null;
    public NuiFlowingText popuptext2 = null;
    public NuiFlowingText popuptext3 = null;
    public NuiFlowingText popuptext4 = null;
    public NuiFlowingText popuptext5 = null;
    public NuiFlowingText popuptext6 = null;
    public NuiFlowingText popuptext7 = null;
    public NuiFlowingText popuptext8 = null;
    public NuiButton iosAchievement = null;
    public NuiPicture PauseIconStore = null;
    public NuiPicture PauseIconProgress = null;
    public NuiPicture PauseIconDailyRewards = null;
    public NuiPicture PauseIconStoreCoins = null;
    public NuiPicture PauseIconStoreTokens = null;
    public NuiPicture PauseIconStoreSpecials = null;

    public NuiButton CoinDoublerButton = null;
    public NuiFlowingText coindoublertext1 = null;
    public NuiFlowingText coindoublertext2 = null;
    public NuiFlowingText coindoublerpricetext = null;

    public NuiButton RemoveAdsButton = null;
    public NuiFlowingText removeadstext1 = null;
    public NuiFlowingText removeadstext2 = null;
    public NuiFlowingText removeadspricetext = null;

    public NuiButton[] storeboxButton;
    public NuiFlowingText[] storebuybuttonText;
    public NuiFlowingText[] storeboxtitleText;
    public NuiFlowingText[] storeboxline1Text;
    public NuiFlowingText[] storeboxline2Text;
    public NuiPicture[] strikethrough;
    public NuiPicture[] strikethrough2;

    public NuiButton freetokensButton = null;
    public NuiText freetokensText = null;
    public NuiButton watchadvertButton = null;
    public NuiFlowingText watchadvertText = null;
    public NuiPicture watchadvertPicture = null;
    public NuiText noadvertsText = null;
    public NuiPicture rewardwatchAdBarPicture = null;
    public NuiButton rewardwatchadvertButton = null;
    public NuiFlowingText rewardwatchadvertText = null;

    public NuiPicture TreasureBoxBubble = null;
    public NuiText TreasureBoxBubbleText1 = null;
    public NuiText TreasureBoxBubbleText2 = null;
    public NuiMultiPicture TreasureChestPicture = null;

    public NuiPicture PelraTec = null;

    public NuiText popupTitle = null;
    public NuiButton xButton = null;
    public NuiButton backButton = null;
    public NuiButton faceBookButton = null;
    public NuiText faceBookButtonText = null;
    public NuiPicture faceBookButtonPicture = null;
    public NuiButton twitterButton = null;
    public NuiText twitterButtonText = null;
    public NuiPicture twitterButtonPicture = null;

    public bool doingPopup = false;
    public popupstatus popupStatus;
    public float popupDelayTimer = 0.0f;
    public int buttonPress = 0;
    public bool menuFromPopup = false;
    public popupid popupID;
    public int disabledButtonsArrayIndex = 0;
    public bool restartTimerFlag = false;

    public bool disableBackButton = false;
    public bool disableXButton = false;

    public NuiButton quest1background = null;
    public NuiButton quest2background = null;
    public NuiButton quest3background = null;
    public NuiFlowingText quest1Label = null;
    public NuiFlowingText quest2Label = null;
    public NuiFlowingText quest3Label = null;
    public NuiFlowingText quest1Label2 = null;
    public NuiFlowingText quest2Label2 = null;
    public NuiFlowingText quest3Label2 = null;
    public NuiContainer questMenuItemContainer = null;

    public NuiFlowingText secretmessageLabel = null;
    public NuiContainer secretmessageMenuItemContainer = null;

    public NuiPicture statsPanel;
    public NuiPicture spacerAbar;
    public NuiPicture spacerAbar2;
    public NuiPicture spacerAbar3;
    public NuiPicture spacerAbar4;
    public NuiContainer statsMenuItemContainer = null;

    public NuiContainer trophyContainer = null;
    public int whichTrophySet = 0;

    public NuiContainer volumeContainer = null;
    public NuiPicture spacerA;
    public NuiPicture spacerB;

    public NuiButton page1Button = null;
    public NuiText page1ButtonText = null;
    public NuiButton page2Button = null;
    public NuiText page2ButtonText = null;
    public NuiButton page3Button = null;
    public NuiText page3ButtonText = null;
    public NuiButton page4Button = null;
    public NuiText page4ButtonText = null;
    public NuiPicture pageTick = null;

    public NuiButton style1Button = null;
    public NuiButton style2Button = null;
    public NuiButton style3Button = null;
    public NuiButton style4Button = null;
    public NuiButton style5Button = null;
    public NuiPicture styleTick = null;
    public NuiContainer achievementsMenuItemContainer = null;

    /// <summary>
    /// An instance field, so it starts at 0 for each new Popup, even though the popupMenuArray it
    /// sits beside is static and keeps its entries.
    /// </summary>
    public int popupMenuArrayIndex = 0;

    private float popupTimer = 0.0f;
    public static int trophytobuy = 0;
    private bool updatedRewards = false;
    private int sectionReward = 0;
    private int questGroup = 0;
    private bool gBeatenGroup = false;
    private int whichTokenPack = 0;
    private int whichCoinPack = 0;
    private int whichSpecialPack = 0;
    public bool tryProductsAgain = false;
    private bool ColumnRowFlag = false;
    public Color textCol;
    private int numPurchasesRestored = 0;
    private bool donetokens = false;
    private bool setSpecialBackgroundFlag = false;
    private bool backToMapModeFlag = false;
    private int treasureSFXCount = 0;

    public int adprovider = 0;

    /// <summary>
    /// Static, shared by all instances and never reset in this class.
    /// </summary>
    public static int AdClickedStatus = 0;

    public int facebookposttype = 0;

    public string PurchaseID;


    /// <summary>
    /// Runs before Start, so comp is already set when another object's Start reads it.
    /// </summary>
    void Awake() {
        m_component = this;

        // The bound 10 matches the lengths of the three queues; if a queue is resized, this loop
        // must change with it, or it will index past the end or leave slots uncleared.
        for (int a = 0; a < 10; a++) {
            popupQueue[a] = popupid.NONE;
            whichAchievement[a] = 0;
            // Quest-progress slots are set to an empty string rather than null, so code reading
            // the queue gets a string in every slot.
            questprogressQueue[a] = "";
        }
    }

    /// <summary>
    /// Unity calls Start once per instance, after Awake, before the first frame that instance is
    /// updated.
    /// </summary>
    void Start() {
        // These fields already start false on a new instance; setting them here makes that
        // starting state explicit.
        setSpecialBackgroundFlag = false;
        backToMapModeFlag = false;
        // The handler is added to a static event and removed in OnDestroy, so a Popup that
        // starts again after this one is destroyed still gives one reward per event.
        FAARewards.onRewardGiven += GivePlayerFlurryReward;
    }

    /// <summary>
    /// If Start never ran, this removal finds no matching handler, and the event is left unchanged.
    /// </summary>
    void OnDestroy() {
        FAARewards.onRewardGiven -= GivePlayerFlurryReward;
    }

    /// <summary>
    /// Empty, so Unity's per-frame call does no work here.
    /// </summary>
    void Update() {
    }
}
