/*
 * Runs the game's top-level loop as a singleton MonoBehaviour. Awake fits the cameras to the
 * screen shape. Start loads the A/B choice, text, config and saved progress, builds every screen
 * under one NuiRoot, hooks reward-currency and rating events, and launches delayed coroutines for
 * store products, ad caching and user info. Update then drives the shared per-frame systems and,
 * through the static gameStatus, the menu, map and puzzle states, counting play time and checking
 * whether a replayed 11-by-11 section is fully solved. Store, restore and ad callbacks mostly
 * record results in public status fields and flags that other code polls. The map and puzzle
 * states also run the daily-reward logic and the sale and special-offer chooser, each of which
 * queues at most one popup per call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Dravevia;
using Prime31;
using System;
using Tapjoy;
using FAA;

/// <summary>
/// Other classes reach this single scene instance through the static comp property, which Awake
/// sets. They use it for ad and store status, the analytics switch and the grid camera rect.
/// </summary>
public class Example : MonoBehaviour
{
	/// <summary>
	/// Selects which branch of the switch in Update runs each frame; it holds one of the three
	/// constants below and is static, so it survives a reload of this component.
	/// </summary>
	public static int gameStatus = START_MENU;
	public const int START_MENU = 0;
	public const int PLAYING_GAME = 1;
	public const int MAP_SELECTION = 2;
	/// <summary>
	/// Not read anywhere in this class.
	/// </summary>
	public const float MENUBOX_BASE_Z = 0f;
	/// <summary>
	/// Together with the float below, this makes the post-bootup placement show at most once per
	/// run. Both are static, so they are not reset when a new instance of this component is
	/// created.
	/// </summary>
	public static bool DoneTapjoyPlacementOnBootup = false;
	/// <summary>
	/// Seconds counted in the START_MENU state. It starts at 2, so the first check needs no wait.
	/// If the placement is not available, Update drops it to 1, which means it checks again after
	/// about one more second of menu frames.
	/// </summary>
	static float DelayOnTapjoyPlacementOnBootup=2;
	/// <summary>
	/// Holds 121 entries, one for each cell of an 11-by-11 block, the same block size the
	/// PLAYING_GAME check counts.
	/// </summary>
	public static int[] tempSolvedStatus = new int[121];
	public Camera referenceCamera;
	public NuiControlRenderer fontRenderer;
	public NuiControlRenderer mainBlendRenderer;
	public NuiControlRenderer mainSolidRenderer;
	public NuiControlRenderer gridBlendRenderer;
	public NuiControlRenderer gridFontRenderer;
	public NuiControlRenderer fadeBlendRenderer;
	public NuiControlRenderer popupBlendRenderer;
	public NuiControlRenderer popupFontRenderer;
	public NuiControlRenderer popupTrophyRenderer;
	public NuiControlRenderer backgroundSolidRenderer;
	public Camera pcam;
	/// <summary>
	/// The root node that Start creates and hands to every Create call, so all screens hang under
	/// this object's transform.
	/// </summary>
	NuiRoot root;
	public bool updateTimeFlag;
	/// <summary>
	/// timeDelta carries fractions of a second between frames for the one-second ticks in
	/// PLAYING_GAME. timeDelta5 accumulates time toward the 10-second quest and save step.
	/// </summary>
	public float timeDelta, timeDelta5;
	/// <summary>
	/// Fraction-of-a-second carry for the token timer ticked in Update.
	/// </summary>
	public float tokentimeDelta;
	/// <summary>
	/// Counted down each frame and floored at 0 in Update; other code sets it.
	/// </summary>
	public float advertTime;
	public static int newGameStatus;
	
	/// <summary>
	/// Sized to 50 by Start, with slot 0 set to START_MENU and the index at 0.
	/// </summary>
	public int[] menuArray;
	public int menuArrayIndex;
	public float musicVolume, sfxVolume;
	
	public bool mapFromMenuFlag = true;
	/// <summary>
	/// Values used by Update: 1 is turned into 2 once the grid has been set up; while it is 2 the
	/// 121-cell solved check runs; 3 is set when that check succeeds; any value of 2 or more goes
	/// back to 0 once Grid's viewModeAim is above 0 in the puzzle state.
	/// </summary>
	public int TTStatus;
	/// <summary>
	/// Set by the purchase and restore callbacks so that polling code can tell a reply has arrived.
	/// The matching result fields hold the outcome.
	/// </summary>
	public bool requestPurchaseOK;
	public bool requestRestoreOK;
	public IAP.PurchaseResult requestPurchaseResult;
	public bool requestRestoreResult;
	public string[] productIds;
	/// <summary>
	/// Replaced by the product list from a successful product request. It starts empty so lookups
	/// before then do not hit null.
	/// </summary>
	public IAP.ProductList allProducts = new IAP.ProductList();
	public IAP.Product iapproduct;
	/// <summary>
	/// Replaced only by a successful restore; didWeRestore searches it.
	/// </summary>
	public IAP.TransactionList allTransactions = new IAP.TransactionList();
	
	/// <summary>
	/// Cache states for interstitials and the more-apps list. The completed flags are raised by the
	/// show callbacks below.
	/// </summary>
	public CBStatus CBMainInterstitialStatus;
	public bool showingCBMainInterstitialCompletedFlag;
	public CBStatus CBMoreAppsStatus;
	public bool showingCBMoreAppsCompletedFlag;
	
	/// <summary>
	/// Banner and fullscreen ad cache states, which reuse the CBStatus values. The two bools record
	/// the outcome of showing the fullscreen ad.
	/// </summary>
	public CBStatus FAABottomBannerStatus;
	public CBStatus FAAFullscreenRewardStatus;
	public bool showingFAAFullscreenCompletedFlag;
	public bool showingFAAFullscreenSucess;
	
	public PRODUCTSStatus requestProductsStatus;
	
	/// <summary>
	/// Filled with the device identifier by FAABootStuff one second after Start. Analytics events
	/// logged before then carry the field's default value.
	/// </summary>
	public string userID;
	
	/// <summary>
	/// Ad space names passed to FAAManager for fetching, showing and removing the banner and the
	/// fullscreen reward ad.
	/// </summary>
	public static string topBannerAdSpace				=	"WBCW Android - banner top";
	public static string fullscreenAdSpace				=	"WBCW Android - rewards";
	
	/// <summary>
	/// The camera aspect and orthographic size as they were before Awake changed them.
	/// SetupGridCamera sizes the grid viewport from these, not from the adjusted camera.
	/// </summary>
	public float realAspectRatio, realorthographicSize;
	/// <summary>
	/// (2/3) divided by the real aspect. A value above 1 means the screen is narrower than 2:3, and
	/// Awake then enlarges the orthographic size by this factor.
	/// </summary>
	public float orthosizescalefactor;
	/// <summary>
	/// The grid camera viewport rect computed by SetupGridCamera, stored so other code can return
	/// to it.
	/// </summary>
	public Rect BaseGridRect;
	
    static Example m_component = null;
	
	/// <summary>
	/// Returns null until some instance has run Awake; after that it holds the most recent
	/// instance.
	/// </summary>
	public static Example comp
	{
		get {
			return m_component;
		}
	}
	
	
	/// <summary>
	/// Shared by the more-apps cache and both ad caches. NOTREADY means a fetch is pending, or the
	/// state is unset when an ad is not allowed. READY and FAIL are set by the completion
	/// callbacks.
	/// </summary>
	public enum CBStatus
	{
		CB_CACHE_NOTREADY,
		CB_CACHE_READY,
		CB_CACHE_FAIL
	};
	
	/// <summary>
	/// Lifecycle of the product request. KICK_FAIL is set just before the request and stays if the
	/// request call returns false. GETTING_PRODUCTS is set while waiting for the callback, and FAIL
	/// or SUCCESS comes from OnRequestCompleted.
	/// </summary>
	public enum PRODUCTSStatus
	{
		PRODUCTS_NONE,
		PRODUCTS_KICK_FAIL,
		PRODUCTS_GETTING_PRODUCTS,
		PRODUCTS_FAIL,
		PRODUCTS_SUCCESS
	};
	
	// The handlers Start adds to static events, removed again in OnDestroy.
	Action<string> onTJPlacementClosed;
	Action<bool, string, int> onTJCurrencyBalanceReceived;
	Action onRateNowOk;
	
	/// <summary>
	/// The events are static, so handlers left attached would keep running after this component is
	/// destroyed. Removing the exact delegate instances stored in Start is what detaches them.
	/// </summary>
	void OnDestroy ()
	{
		TJSystem.onPlacementClosed -= onTJPlacementClosed;
		TJSystem.onCurrencyBalanceReceived -= onTJCurrencyBalanceReceived;
		RateThisApp.onRateNowOk -= onRateNowOk;
	}
	
	/// <summary>
	/// Runs before Start, which reads the camera size adjusted here to build TouchBox's world-space
	/// extent. Example: with an aspect of 0.5625 the factor is about 1.185. Both cameras'
	/// orthographic size grows by that amount, so the visible width matches what a 2:3 screen
	/// shows.
	/// </summary>
	void Awake ()
	{
		m_component = this;
		
		realAspectRatio = referenceCamera.aspect;
		float orthosizescalefactor1 = (2f/3f) / referenceCamera.aspect;
		orthosizescalefactor = orthosizescalefactor1;
		if (orthosizescalefactor > 1)
		{
			// The original size is captured and the grid camera set up before the size is changed,
			// so the grid viewport is computed from the unscaled view.
			realorthographicSize = referenceCamera.orthographicSize;
			SetupGridCamera();			
			orthosizescalefactor1 *= referenceCamera.orthographicSize;
			referenceCamera.orthographicSize = orthosizescalefactor1;
			pcam.orthographicSize = orthosizescalefactor1;
		}
		else
		{
			// Clamps both cameras to no narrower than 2:3 before the grid viewport is computed.
			if (referenceCamera.aspect < 2f/3f)
				referenceCamera.aspect = 2f/3f;
			if (pcam.GetComponent<Camera>().aspect < 2f/3f)
				pcam.GetComponent<Camera>().aspect = 2f/3f;
			realorthographicSize = referenceCamera.orthographicSize;
			SetupGridCamera();			
		}
	}
	
	/// <summary>
	/// Start runs after every Awake, so the comp singletons of the other components already exist
	/// here.
	/// </summary>
	void Start ()
	{
		// TouchBox gets the full visible height and width in world units, taken from the size
		// Awake may have enlarged. Example: an orthographic size of 600 at a 2:3 aspect gives 800
		// by 1200.
		float orthoSize = referenceCamera.orthographicSize*2;
		float usewidth = orthoSize*referenceCamera.aspect;
		TouchBox.orthoSize = new Vector2(usewidth, orthoSize);
		
		root = NuiRoot.Create("root", transform);
		
		// The A/B choice must be made before SetupAllExternalData, because ReloadConfig reads
		// GetAorB to pick which config text to load.
		PlayerProgress.DecideAorBConsideringSaveState();	//decides A or B
		EtceteraAndroid.showToast("Setting up the puzzle...", false);
		SetupAllExternalData();
		// Progress loads after the data setup and before the screens are built, so the words-found
		// totals are recalculated from the loaded state.
		PlayerProgress.LoadProgress();			
		PlayerProgress.recalculatenumwordsfoundperpuzzle();

EtceteraAndroid.showToast("Final steps...", false);
		// The handler is kept in a field so OnDestroy can remove the same instance. On each close
		// it asks for the balance at once and then starts the delayed re-polls in RequestTJPoints.
		TJSystem.onPlacementClosed += onTJPlacementClosed = (string placement) => {
			TJManager.system.RequestCurrencyBalance();
			StartCoroutine(RequestTJPoints());
		};
		
		// Adds a positive reported balance to the player's tokens and saves right away. It then
		// spends that same amount, so the balance reported next time only holds what came in
		// since. A failed or zero report changes nothing.
		TJSystem.onCurrencyBalanceReceived += onTJCurrencyBalanceReceived = (success, currencyName, balanceAmount) => {
			if (success) {
				if (balanceAmount > 0) {
					int tokens = PlayerProgress.GetTokens();
					tokens += balanceAmount;
					PlayerProgress.SetTokens(tokens);
					PlayerProgress.ForcePrefsSave();
					TJManager.system.SpendCurrency(balanceAmount);
				}
			}
			else {
			}
		};
		
		// Resets the replay-state machine and the play-time accumulators that Update uses.
		TTStatus = 0;
		updateTimeFlag = false;
		timeDelta = 0;
		timeDelta5 = 0;
		tokentimeDelta = 0;
		
		// Builds every screen under root; several of these get the shared font renderer and the
		// reference camera.
		Grid.comp.Createbackground(root);
		FrontEnd.comp.CreatePuzzleMap(root);
		Titles.comp.CreateTitles(root, fontRenderer);		
		Grid.comp.CreateGrid(referenceCamera, root, fontRenderer);
		Info.comp.CreateInfo(fontRenderer, root);
		FrontEnd.comp.CreateMainMenu(fontRenderer, root);
		Popup2.comp.CreatePopup(root);
		Tutorials.comp.CreateTutorial(root);		
		
		// Slot 0 holds the starting menu.
		menuArray = new int[50];
		menuArrayIndex=0;
		menuArray[menuArrayIndex] = START_MENU;
		
		Info.comp.MoveHeadingsBar(280);
		Info.comp.UpDateVCText();	
		Info.comp.UpDateProgressText();
		Quests.comp.ensureCurrentQuestsAreBeatable();
		
		// Store products and the more-apps cache are each requested after a one-second delay
		// inside their own coroutines.
		StartCoroutine(IAPInit());
		StartCoroutine(CBandFAAInit());
		
		// Refills the day's free-ad counters when today's day key is past the stored one; it does
		// not write the date itself.
		seeIfRefreshRewardAds();
		// Rating through the prompt turns the prompt off for good and grants 20 tokens; the
		// delegate is kept for removal in OnDestroy.
		RateThisApp.onRateNowOk += onRateNowOk = () => {
			PlayerProgress.SetNoMoreRateThisApp();
			PlayerProgress.GiveTokens(20);
		};
		
		StartCoroutine(FAABootStuff());
		
		// Hides and destroys the splash object only if one exists, so the scene also works when
		// started without it.
		if (Splash.instance != null)
		{
			Splash.instance.gameObject.SetActive(false);
			UnityEngine.Object.Destroy(Splash.instance.gameObject);
		}
		PlayerProgress.AdvancePromoOrSocial();
	}
	
	/// <summary>
	/// Polls the balance three times, at about 3, 13 and 33 seconds after a placement closes. Each
	/// poll retries once per frame until RequestCurrencyBalance returns true. The replies arrive
	/// through the balance handler set up in Start.
	/// </summary>
	IEnumerator RequestTJPoints() {
		yield return new WaitForSeconds(3f);
		Debug.Log("REQUEST TJ POINTS 2");
		while (!TJManager.system.RequestCurrencyBalance())
			yield return null;
		yield return new WaitForSeconds(10f);
		Debug.Log("REQUEST TJ POINTS 3");
		while (!TJManager.system.RequestCurrencyBalance())
			yield return null;
		yield return new WaitForSeconds(20f);
		Debug.Log("REQUEST TJ POINTS 4");
		while (!TJManager.system.RequestCurrencyBalance())
			yield return null;
	}
	
	/// <summary>
	/// Waits one second, then takes the device identifier as the user ID and passes it to
	/// FAAManager. This is the only place userID is set in this class.
	/// </summary>
	IEnumerator FAABootStuff(){
		yield return new WaitForSeconds(1f);
		userID = SystemInfo.deviceUniqueIdentifier;
		FAAManager.system.SetUserInfo(userID);
	}
	
	/// <summary>
	/// After a one-second wait, copies each Exchange item ID, in index order, into productIds. Then
	/// it requests them; the array length is read from HowManyItems.
	/// </summary>
	IEnumerator IAPInit ()
	{
		yield return new WaitForSeconds(1f);
		productIds = new string[Exchange.comp.HowManyItems()];
		int count = 0;
		while (count < Exchange.comp.HowManyItems())
		{
			productIds[count] = Exchange.comp.GetItemID(count);
			count++;
		}
		doRequestProducts();
	}
	
//instigate request for map of all products
//if their immediate response is success or fail, then they won't call OnRequestCompleted so need
//to set up pass/fail ourselves
	public void doRequestProducts()
	{
		if (AndroidUtils.isAmazonBuild)
			IAPManager.system.Restore( OnRestoreCompletedAmazon );
		requestProductsStatus = PRODUCTSStatus.PRODUCTS_KICK_FAIL;
		if (IAPManager.system.Request(productIds, OnRequestCompleted) == true)
		{
			if ((requestProductsStatus != PRODUCTSStatus.PRODUCTS_SUCCESS) && (requestProductsStatus != PRODUCTSStatus.PRODUCTS_FAIL))
				requestProductsStatus = PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS;				
		}
	}
	
	/// <summary>
	/// After a one-second wait, marks the more-apps cache as pending and starts caching it.
	/// OnCBCacheMoreAppsCompleted then sets READY or FAIL.
	/// </summary>
	IEnumerator CBandFAAInit ()
	{
		yield return new WaitForSeconds(1f);
		CBMoreAppsStatus = CBStatus.CB_CACHE_NOTREADY;
		CBManager.system.CacheMoreApps(OnCBCacheMoreAppsCompleted);
	}
	
	
	/// <summary>
	/// After three seconds, fetches the fullscreen reward ad if the banner state is no longer
	/// NOTREADY or GetNoAdverts returns 1. In either case it then starts the 30-second refetch loop
	/// in FlurryFullscreenInit.
	/// </summary>
	IEnumerator FAAFullscreenReward ()
	{
		yield return new WaitForSeconds(3f);
		if ((FAABottomBannerStatus != CBStatus.CB_CACHE_NOTREADY) || (PlayerProgress.GetNoAdverts()==1))
		{
			FAAFullscreenRewardStatus = CBStatus.CB_CACHE_NOTREADY;
			FAAManager.system.FetchAd(fullscreenAdSpace, FAA.AdType.Fullscreen,onFAAFetchFullscreenRewardsCompleted);
		}
		StartCoroutine(FlurryFullscreenInit());		
	}
	
	/// <summary>
	/// Sets FAIL first so that any reply ends in a final state, then upgrades to READY and shows
	/// the banner only on success. The string argument is not used.
	/// </summary>
	public void onFAAFetchCompleted(bool success, string s)
	{
		FAABottomBannerStatus = CBStatus.CB_CACHE_FAIL;
		if (success)
		{
			FAABottomBannerStatus = CBStatus.CB_CACHE_READY;
			FAAManager.system.ShowBannerAd(topBannerAdSpace, FAA.AdType.BannerTop);
		}
	}
	
	/// <summary>
	/// Same pattern as the banner callback: FAIL by default and READY on success, with no ad shown
	/// here.
	/// </summary>
	public void onFAAFetchFullscreenRewardsCompleted(bool success, string s)
	{
		FAAFullscreenRewardStatus = CBStatus.CB_CACHE_FAIL;
		if (success)
		{
			FAAFullscreenRewardStatus = CBStatus.CB_CACHE_READY;
		}
	}
	
	/// <summary>
	/// Marks the banner as FAIL and removes the banner ad space. It also removes the AMAManager
	/// banner, but only when that one is showing.
	/// </summary>
	public void RemoveBannerAd() {
		FAABottomBannerStatus = CBStatus.CB_CACHE_FAIL;
		FAAManager.system.RemoveAd(topBannerAdSpace);
		if (AMAManager.system.isShowingBanner)
		{
			AMAManager.system.RemoveBanner();
		}
	}	
	
	/// <summary>
	/// Every 30 seconds: after a FAIL it marks the banner as pending and fetches one, but only if
	/// GetNoAdverts and GetTapJoyPressed both return 0. If either blocks the fetch, the state stays
	/// NOTREADY, so later passes neither fetch nor exit. The loop ends only once the banner is
	/// READY.
	/// </summary>
	IEnumerator FlurryBottomBannerInit ()
	{
		while (true)
		{
			yield return new WaitForSeconds(30f);
			if (FAABottomBannerStatus == CBStatus.CB_CACHE_FAIL)
			{
				FAABottomBannerStatus = CBStatus.CB_CACHE_NOTREADY;
				if ((PlayerProgress.GetNoAdverts()==0) && (PlayerProgress.GetTapJoyPressed()==0))
				{
					FAAManager.system.FetchAd(topBannerAdSpace, FAA.AdType.BannerTop, onFAAFetchCompleted);					
				}
			}
			if (FAABottomBannerStatus == CBStatus.CB_CACHE_READY)
				break;
		}
	}
	
	/// <summary>
	/// Runs for as long as this component lives, checking every 30 seconds. It skips a pass while
	/// no free ad tokens are left or while the grid is heading to a view mode other than 0.
	/// Otherwise it refetches only after a fetch has failed.
	/// </summary>
	IEnumerator FlurryFullscreenInit ()
	{
		while (true)
		{
			yield return new WaitForSeconds(30f);
			if (PlayerProgress.GetNumFreeTokensFromWatchingAd()==0)
				continue;
			if (Grid.comp.viewModeAim != 0)
				continue;
			if (FAAFullscreenRewardStatus == CBStatus.CB_CACHE_FAIL)
				startFAAFullscreenRewardFetchCache();
		}
	}	
	
	/// <summary>
	/// Stores the outcome before raising the flag. Both stay set until other code reads and clears
	/// them.
	/// </summary>
	public void onShowingFAAFullscreenCompleted(bool success, string str)
	{
		showingFAAFullscreenSucess = success;
		showingFAAFullscreenCompletedFlag = true;
	}
	
	/// <summary>
	/// Marks the reward ad as pending before fetching, so the FAIL check in FlurryFullscreenInit
	/// does not fire again while this fetch is in flight.
	/// </summary>
	public void startFAAFullscreenRewardFetchCache() {
			FAAFullscreenRewardStatus = CBStatus.CB_CACHE_NOTREADY;
			FAAManager.system.FetchAd(fullscreenAdSpace, FAA.AdType.Fullscreen, onFAAFetchFullscreenRewardsCompleted);
	}
	
	public void OnCBCacheMoreAppsCompleted(bool success)
	{
		if (success)
		{
			CBMoreAppsStatus = CBStatus.CB_CACHE_READY;
		}
		else
		{
			CBMoreAppsStatus = CBStatus.CB_CACHE_FAIL;
		}
	}
	
	/// <summary>
	/// The two show callbacks only raise flags for polling code, and nothing here resets them.
	/// </summary>
	public void onShowingCBMainInterstitialCompleted()
	{
		showingCBMainInterstitialCompletedFlag = true;
	}
	
	public void onShowingCBMoreAppsCompleted()
	{
		showingCBMoreAppsCompletedFlag = true;
	}	
	
	/// <summary>
	/// Allows the products request to be retried and assumes FAIL until success is confirmed. On
	/// success outside isAmazonBuild, each product's consumable flag is taken from Exchange, and a
	/// purchaseState of 0 applies the matching special unlock. The list is stored before the status
	/// turns SUCCESS, so doWeHaveOurProducts never reports true with an empty list.
	/// </summary>
	public void OnRequestCompleted(bool success, string error, IAP.ProductList products)
	{
		Popup.comp.tryProductsAgain = true;
		requestProductsStatus = PRODUCTSStatus.PRODUCTS_FAIL;
		if (success)
		{
			if (!AndroidUtils.isAmazonBuild)	//amazon just doesn't know about the purchase state supperted by google
			{
				foreach (IAP.Product p in products)
				{
					bool b = Exchange.comp.getConsumableFromProductID(p.id);
					if (b == true)
						p.isConsumable = true;
					else
						p.isConsumable = false;
					if (p.purchaseState != null)
					{
						if (p.purchaseState == (long)0)		//purchased
						{
							// These two product IDs are compared as exact strings, in this method
							// and in OnRestoreCompletedAmazon.
							if (p.id == "wbcw.iap.special.coindoubler")
								PlayerProgress.SetCoinDoubler();
							if (p.id == "wbcw.iap.special.removeads") {
								PlayerProgress.SetNoAdverts();
								// Removes the banner at once so a purchase found at startup takes
								// effect without a restart.
								RemoveBannerAd();
							}
						}
					}
				}
			}
			allProducts = products;
			requestProductsStatus = PRODUCTSStatus.PRODUCTS_SUCCESS;
		}
	}
	
	/// <summary>
	/// True only after a successful product request; KICK_FAIL, GETTING_PRODUCTS and FAIL all
	/// return false.
	/// </summary>
	public bool doWeHaveOurProducts()
	{
		if (requestProductsStatus == PRODUCTSStatus.PRODUCTS_SUCCESS)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Records the result for polling code, then logs a revenue event on success. iapproduct must
	/// already hold the product being bought. The price is cut from its first digit onward, so
	/// "$1.99" gives "1.99"; a price string with no digits logs nothing.
	/// </summary>
	public void OnPurchaseCompleted(IAP.PurchaseResult result, string error, IAP.Transaction transaction)
	{
		requestPurchaseOK = true;
		requestPurchaseResult = result;	
		if (result == IAP.PurchaseResult.Success)
		{
			double revenue = 0;
				   
			int index = iapproduct.price.IndexOfAny("0123456789".ToCharArray());
			if (index != -1)
			{
				string s = iapproduct.price.Substring(index);
				Dictionary<string,string> eventParameters = new Dictionary<string,string>();
				eventParameters.Add("af_revenue", s);
				eventParameters.Add("af_content_type", "category_a");
				eventParameters.Add("af_content_id", transaction.receipt);
				eventParameters.Add("af_currency", iapproduct.currencyCode);
				Common.AF.Instance.TrackRichEvent("af_purchase",eventParameters);
			}
		}
	}
	
	/// <summary>
	/// The transaction list is replaced only on success, so a failed restore leaves the earlier
	/// list in place for didWeRestore.
	/// </summary>
	public void OnRestoreCompleted(bool success, string error, IAP.TransactionList transactions)
	{
		requestRestoreOK = true;
		requestRestoreResult = success;
		if (success)
			allTransactions = transactions;
	}
	
	/// <summary>
	/// Goes through every returned transaction and applies the coin-doubler and remove-ads unlocks,
	/// removing the banner for the latter. The success flag is not checked.
	/// </summary>
	public void OnRestoreCompletedAmazon(bool success, string error, IAP.TransactionList transactions)
	{
		foreach (IAP.Transaction t in transactions)
		{
			if (t.productId == "wbcw.iap.special.coindoubler")
				PlayerProgress.SetCoinDoubler();
			if (t.productId == "wbcw.iap.special.removeads") {
				PlayerProgress.SetNoAdverts();
				RemoveBannerAd();
			}
		}
	}
	
	/// <summary>
	/// Linear search by exact product ID over the last successful restore list; false when that
	/// list is empty.
	/// </summary>
	public bool didWeRestore(string itemID)
	{
		foreach (IAP.Transaction t in allTransactions)
		{
			if (itemID == t.productId)
				return(true);
		}
		return(false);
	}
	
	public void GameCenterReportManager()
	{
		string[] achievementIds={"wbcw_ach_upandrunning","wbcw_ach_makingprogress", "wbcw_ach_aforaction",
			"wbcw_ach_littlewords","wbcw_ach_bigwords","wbcw_ach_sectionmaster","wbcw_ach_wordmaster",
			"wbcw_ach_eattheend","wbcw_ach_wordexpert","wbcw_ach_sectionexpert"};
		Achievements.comp.getAchievementPerCent();
		// The loop count matches the ten achievement IDs in achievementIds and the percentages filled by
		// getAchievementPerCent.
		for (int i=0; i<10; i++)
		{
			SocialGamingManager.system.ReportAchievement (achievementIds[i], Achievements.achievementPerCent[i]);
			Debug.Log ("Reporting Achievement "+(i)+" value = "+Achievements.achievementPerCent[i]);
			
		}
	}
	
	
	/// <summary>
	/// Runs each frame, whatever the state: popups, tutorial, fade and saving go first, then the
	/// token timer and the ad countdown, then the state-specific work.
	/// </summary>
	void Update ()
	{
		Grid.comp.TimeDoingNothing+=Time.deltaTime;
		Popup.comp.processPopup();
		Tutorials.comp.processTutorial();
		FrontEnd.comp.processFade();
		PlayerProgress.SaveProgress();
		
		// Ticks the token timer once per whole second elapsed and keeps the remainder. Example: a
		// 2.3-second frame runs the loop twice and carries 0.3.
		tokentimeDelta += Time.deltaTime;
		while (tokentimeDelta >= 1)
		{
			tokentimeDelta -= 1;
			PlayerProgress.DecTokenTime();
			Info.comp.UpDateTokenText();
		}
		
		advertTime -= Time.deltaTime;
		if (advertTime < 0)
			advertTime = 0;
		
		switch (gameStatus)
		{
		// Sets the back-button state for the menu. The post-bootup placement is tried only when
		// Tapjoy is on, the first puzzle is beaten and the placement has not been shown this run.
		case START_MENU:
			AndroidQuit.backStatus = 0;
			if (PlayerProgress.GetTapjoyOn())
				if (PlayerProgress.HasPlayerBeatenFirstPuzzle())
					if (DoneTapjoyPlacementOnBootup == false)
					{
					//put in delay of 2 seconds
						if (DelayOnTapjoyPlacementOnBootup < 2)
							DelayOnTapjoyPlacementOnBootup += Time.deltaTime;
						else
						{
							if (TJManager.system.IsPlacementAvailable("MainMenuAfterBootup"))
							{
								// Banners are suppressed before the placement is shown, and the
								// done flag is set only once showing has been requested.
								PlayerProgress.setsuppressbanners(1);
								TJManager.system.ShowPlacement("MainMenuAfterBootup");
								DoneTapjoyPlacementOnBootup = true;
							}
							else
								DelayOnTapjoyPlacementOnBootup = 1;
						}
					}
			break;
		case MAP_SELECTION:
			// On the map, a pending replay request (TTStatus 1) is set up once and moved to 2,
			// including refreshing grid letters and titles.
			AndroidQuit.backStatus = 1;
			Info.comp.AnimateVCText();
			Grid.comp.ScrollAroundGrid(fontRenderer);
			Grid.comp.DealWithToggleViewMode();
			if (TTStatus == 1)
			{
				TTStatus = 2;
				Grid.comp.SetPuzzleMode();
				Grid.comp.setWordsForTT();	
				Info.comp.UpDateProgressText();
				Grid.comp.updateValidGrids();
				Grid.comp.getGridLetters();
				Titles.comp.updateGridTitles();
			}
			SeeIfPromoteASaleOrSpecialOfferPopup();
			DealWithGivingDailyRewards();
			break;
		case PLAYING_GAME:
			// The back-button state is updated only when the current view mode matches the target.
			// While a view switch is in progress it keeps its previous value.
			if (Grid.comp.viewMode == 0 && Grid.comp.viewModeAim == 0)
				AndroidQuit.backStatus = 2;
			if (Grid.comp.viewMode == 1 && Grid.comp.viewModeAim == 1)
				AndroidQuit.backStatus = 1;
			SeeIfPromoteASaleOrSpecialOfferPopup();
			DealWithGivingDailyRewards();
			// Leaving the base view during or after a replay ends it and refreshes the progress
			// text.
			if ((TTStatus >= 2) && (Grid.comp.viewModeAim > 0))
			{
				TTStatus = 0;
				Info.comp.UpDateProgressText();
			}
			// Setup for a replay requested while already in the puzzle state; unlike the map
			// branch, it does not refresh grid letters or titles.
			if (TTStatus == 1)
			{
				TTStatus = 2;
				Grid.comp.SetPuzzleMode();
				Grid.comp.setWordsForTT();				
				Info.comp.UpDateProgressText();
			}
			Info.comp.AnimateVCText();
			Grid.comp.DealWithToggleViewMode();
			Grid.comp.ScrollAroundGrid(fontRenderer);
			Grid.comp.HighlightTouchedWordInGrid();		
			Grid.comp.UpdateMeshForGridText();			
			Info.comp.DealWithHint();				
			if (updateTimeFlag)
			{
				if (TTStatus == 2)
				{
					timeDelta += Time.deltaTime;
					while (timeDelta >= 1)
					{
						timeDelta -= 1;

					}
					// Solved status is read as rows of 209 (11 times 19) cells, with gridY as the
					// row and gridX as the column. Example: gridX 22 and gridY 1 give a start of
					// 231. The loops then read cells 231 to 241, 440 to 450 and so on down 11
					// rows.
					int ix=((int)(Grid.comp.gridY))*11*19+(int)(Grid.comp.gridX);
					
					int count=0;
					for (int j=0; j<11; j++)
						for (int k=0; k<11; k++)
						{
							if (PlayerProgress.GetSolvedGridStatus(ix+k+j*11*19) == 1)
								count++;
						}
					// All 121 cells solved means the whole 11-by-11 block is done. TTStatus 3
					// stops this check from running again and queuing the popup twice.
					if (count == 121)	//SUCCESS!
					{
						TTStatus = 3;					
						Popup.comp.QueueAPopup(Popup.popupid.PUZZLE_REPLAY_SECTION_WON);
					}
				}
				else
				{
					// Outside a replay, main play time rises by one per whole second. Every 10
					// seconds, quest timing advances and the time is saved; that counter is reset
					// to 0, so its fraction is dropped.
					timeDelta += Time.deltaTime;
					while (timeDelta >= 1)
					{
						timeDelta -= 1;
						PlayerProgress.IncMainTime();
					}
					timeDelta5+=Time.deltaTime;
					if (timeDelta5 >= 10)
					{
						timeDelta5 = 0;
						Quests.comp.QuestTimeProgressed();
						PlayerProgress.SetMainTimeSave();
					}
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// The order matters: the text file loads first, then the puzzle and daily data, then the
	/// config, which the quest, achievement and exchange setup can read. Start runs this after the
	/// A/B decision and before loading progress.
	/// </summary>
	public void SetupAllExternalData ()
	{
		Dravevia.TextHandler.SetUpTextFile(Data.instance.GetText("WBCW_Text"), "ENGLISH");
		TextDataCreator.comp.setupCrosswordPuzzle();
		TextDataCreator.comp.setupDailyDiamonds();
		ReloadConfig();
		Quests.comp.setupQuests();
		Achievements.comp.setupAchievements();
		Exchange.comp.setupExchange();
	}
	
	/// <summary>
	/// Picks "config" for A (GetAorB 0) and "config_B" for any other value. Calling it again after
	/// the A/B value changes loads the other settings.
	/// </summary>
	public void ReloadConfig()
	{
		string configName;
		if (PlayerProgress.GetAorB() == 0)
			configName = "config";
		else
			configName = "config_B";
		Dravevia.ConfigHandler.Init(Data.instance.GetText(configName));
	}
	
	/// <summary>
	/// Sizes the grid font camera's viewport to 0.97 of 682 world units of the real visible width,
	/// centred horizontally. Example: an orthographic size of 576 at a 2:3 aspect gives a width of
	/// 768 and a viewport width of about 0.861. When the result is wider than the screen, the width
	/// is held at 1 and the height shrinks in proportion, centred in a band that starts at 0.215
	/// and is 0.648 tall.
	/// </summary>
	void SetupGridCamera() {
		Rect camerarect = gridFontRenderer.renderingCamera.GetComponent<Camera>().rect;
		float orthoSize = realorthographicSize*2;
		float usewidth = orthoSize*realAspectRatio;
		camerarect.y -= 0.006225f;
		camerarect.width = 0.97f*(682/usewidth);
		camerarect.x = (1-camerarect.width)/2;
		if (camerarect.width > 1)
		{
			// The y offset applied above is overwritten in this branch. Example: a width of 1.15
			// gives a height of about 0.563 and a y of about 0.257.
			camerarect.height = 0.648f/camerarect.width;
			camerarect.y = 0.215f+(0.648f-camerarect.height)/2;
			camerarect.x = 0f;
			camerarect.width = 1f;
		}
		gridFontRenderer.renderingCamera.GetComponent<Camera>().rect = camerarect;
		BaseGridRect = camerarect;
	}
	
	/// <summary>
	/// Uses the same day key as SeeIfDailyRewardToBeGiven, so both see a new day at the same
	/// moment. This method refills the counters without storing the date, and the reward check then
	/// stores it.
	/// </summary>
	void seeIfRefreshRewardAds() {
		DateTime dt = DateTime.Now;
		// The day key counts whole days from 1 January of year 1, so consecutive days always
		// differ by 1, across the end of a leap year too.
		int tdate = (dt - DateTime.MinValue).Days;
		int lastdate = PlayerProgress.GetLastPlayDate();
		if (tdate > lastdate)
		{
			int adsPerDay = Dravevia.ConfigHandler.GetInt("MaxWatchableAdvertsForFreeTokenPerDay");
			PlayerProgress.SetNumFreeTokensLeftForWatchingAdverts(adsPerDay);
			adsPerDay = Dravevia.ConfigHandler.GetInt("MaxWatchableAdvertsForFreeCoinsPerDay");
			PlayerProgress.SetNumFreeCoinsLeftForWatchingAdverts(adsPerDay);
		}
	}
	
	/// <summary>
	/// Returns true at most once per calendar day, because it stores today's key whenever it sees a
	/// new day, and never on the first day after install (stored key 0). The day number cycles 1 to
	/// 5: consecutive days add one and wrap from 5 to 1, while a gap of two or more days goes back
	/// to 1. Example: stored day 4 yesterday gives 5; stored day 5 yesterday gives 1.
	/// </summary>
	bool SeeIfDailyRewardToBeGiven ()
	{
		bool rewardDue=false;
		DateTime dt = DateTime.Now;
		int tdate = (dt - DateTime.MinValue).Days;
		int lastdate = PlayerProgress.GetLastPlayDate();
		//if it's a new day
		if (tdate > lastdate)
		{
			int daynum;
			if ((tdate-lastdate)==1)
			{
				daynum = PlayerProgress.GetTodaysDayNum()+1;
				if (daynum > 5)
					daynum = 1;
			}
			else
			{
				if (lastdate==0)
					daynum = 0;
				else
					daynum = 1;
			}
			PlayerProgress.SetTodaysDayNum(daynum);
			PlayerProgress.SetLastPlayDate(tdate);
			
			// Also refills the daily free-ad counters, so they reset even if seeIfRefreshRewardAds
			// did not run that day.
			int adsPerDay = Dravevia.ConfigHandler.GetInt("MaxWatchableAdvertsForFreeTokenPerDay");
			PlayerProgress.SetNumFreeTokensLeftForWatchingAdverts(adsPerDay);
			adsPerDay = Dravevia.ConfigHandler.GetInt("MaxWatchableAdvertsForFreeCoinsPerDay");
			PlayerProgress.SetNumFreeCoinsLeftForWatchingAdverts(adsPerDay);	
			
			//if it's not the first time since install
			if (lastdate != 0)
				rewardDue = true;
		}
		return(rewardDue);
	}
	
	/// <summary>
	/// Each value maps to one case in setUpFlurryAnalyticsEvent, which logs it under the same name
	/// as a string.
	/// </summary>
	public enum flurryEvent
	{
		FE_PUZZLE_SECTION_UNLOCKED,
		FE_SECTION_COMPLETE,
		FE_TROPHY_FOUND,
		FE_QUEST_BEATEN,
		FE_ACHIEVEMENT_COMPLETED,
		FE_MORE_GAMES_CLICKED,
		FE_REPLAY_PUZZLE_START,
		FE_REPLAY_PUZZLE_WON,
		FE_DAILY_REWARD1,
		FE_DAILY_REWARD2,
		FE_DAILY_REWARD3,
		FE_DAILY_REWARD4,
		FE_DAILY_REWARD5,
		FE_POSTED_TO_FACEBOOK,
		FE_TWEETED_TO_TWITTER,
		FE_PROGRESS_PAGE_SHOWN,
		FE_QUESTS_PAGE_SELECTED,
		FE_TROPHIES_PAGE_SELECTED,
		FE_ACHIEVEMENTS_PAGE_SELECTED,
		FE_STATS_PAGE_SELECTED,
		FE_FACEBOOK_LIKE,
		FE_TWITTER_FOLLOW,
		FE_PICTURECROSS_CLICKED,
		FE_WORDSEARCH_CLICKED,		
		FE_SUDOKU_CLICKED,
		FE_JIGSAW_CLICKED,
		FE_MAHJONG_CLICKED,
		FE_OCCW_CLICKED,
		FE_SOLITAIRE_CLICKED,
		FE_PURCHASE_MADE,
		FE_TOKEN_HUD_ICON_CLICKED,
		FE_COIN_HUD_ICON_CLICKED,
		FE_TOKENS_PURCHASED_ITEM0,
		FE_TOKENS_PURCHASED_ITEM1,
		FE_TOKENS_PURCHASED_ITEM2,
		FE_TOKENS_PURCHASED_ITEM3,
		FE_COINS_PURCHASED_ITEM1,
		FE_COINS_PURCHASED_ITEM2,
		FE_COINS_PURCHASED_ITEM3,
		FE_COINS_PURCHASED_ITEM4,
		FE_COINS_PURCHASED_ITEM5,
		FE_STORE_MENU_CLICKED,
		FE_COINS_MENU_CLICKED,
		FE_TOKENS_MENU_CLICKED,
		FE_SPECIALS_MENU_CLICKED,
		FE_NEW_REWARDED_AD_CLICKED,
		FE_NEW_REWARDED_AD_WATCHED,
		FE_NEW_REWARDSCREENREWARDED_AD_WATCHED,
		FE_GET_MORE_COINS_POPUP_SHOWN,
		FE_GET_MORE_TOKENS_POPUP_SHOWN,
		FE_GET_MORE_COINS_OK_CLICKED,
		FE_GET_MORE_TOKENS_OK_CLICKED,
		FE_BUY_COIN_DOUBLER_AD_SHOWN,
		FE_BUY_COIN_DOUBLER_AD_CLICKED,
		FE_COINDOUBLER_PURCHASED,
		FE_REMOVEADS_PURCHASED,
		FE_CHARTBOOST_INTERSTITIAL_CLICK,
		FE_BOUGHT_TROPHY,
		FE_QUEST_BOUGHT,
		FE_USED_REMOVE_LETTERS,
		FE_USED_SHOW_A_LETTER,
		FE_SALE_POPUP_SHOWN,
		FE_SALE_POPUP_CLICKED,
		FE_SPECIALOFFER1_POPUP_SHOWN,
		FE_SPECIALOFFER1_POPUP_CLICKED,
		FE_SPECIALOFFER2_POPUP_SHOWN,
		FE_SPECIALOFFER2_POPUP_CLICKED,
		FE_SPECIALOFFER3_POPUP_SHOWN,
		FE_SPECIALOFFER3_POPUP_CLICKED,
		FE_SPECIALOFFER4_POPUP_SHOWN,
		FE_SPECIALOFFER4_POPUP_CLICKED
	}
	
	/// <summary>
	/// Every event carries the player ID and the A/B values, then adds its own counts and logs
	/// through FAAManager. An enum value with no case adds the header only and logs nothing.
	/// </summary>
	public void setUpFlurryAnalyticsEvent(flurryEvent fEvent)
	{
		// Used only by the purchase-count cases below.
		int amountBought;
		FAA.EventParameters eventParams = new FAA.EventParameters();
		eventParams.Add("playerID", userID);
		eventParams.Add("AorB", PlayerProgress.GetAorB().ToString());
		eventParams.Add("ABTestNumber", PlayerProgress.ABTestNumber.ToString());
		
		switch (fEvent)
		{
		case flurryEvent.FE_PUZZLE_SECTION_UNLOCKED:
			eventParams.Add("Section number", PlayerProgress.LastSectionUnlocked.ToString());
			eventParams.Add("Total number unlocked", PlayerProgress.HowManyPuzzlesUnlocked().ToString());
			FAAManager.system.LogEvent("FE_PUZZLE_SECTION_UNLOCKED",eventParams,false);
			break;
		case flurryEvent.FE_SECTION_COMPLETE:
			eventParams.Add("Section number", PlayerProgress.GetLastThemedPuzzleCompleted().ToString());
			eventParams.Add("Number completed", PlayerProgress.GetNumberOfSectionsCompleted().ToString());
			eventParams.Add("Words found", PlayerProgress.GetNumberOfWordsFound().ToString());
			eventParams.Add("total time in game", PlayerProgress.getMainTime().ToString());
			FAAManager.system.LogEvent("FE_SECTION_COMPLETE",eventParams,false);

			break;
		case flurryEvent.FE_TROPHY_FOUND:
			eventParams.Add("Trophy number", PlayerProgress.GetLastTrophyFound().ToString());
			eventParams.Add("Total number found", PlayerProgress.GetNumberOfTrophiesOwned().ToString());
			FAAManager.system.LogEvent("FE_TROPHY_FOUND",eventParams,false);
			break;
		case flurryEvent.FE_QUEST_BEATEN:
			eventParams.Add("Number", PlayerProgress.GetNumberOfQuestsBeaten().ToString());
			FAAManager.system.LogEvent("FE_QUEST_BEATEN",eventParams,false);

			break;
		case flurryEvent.FE_ACHIEVEMENT_COMPLETED:
			eventParams.Add("Achievement just won", PlayerProgress.LastAchievementWon.ToString());
			eventParams.Add("Number", PlayerProgress.getNumberOfAchievements().ToString());
			FAAManager.system.LogEvent("FE_ACHIEVEMENT_COMPLETED",eventParams,false);
			break;
		case flurryEvent.FE_MORE_GAMES_CLICKED:
			FAAManager.system.LogEvent("FE_MORE_GAMES_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_REPLAY_PUZZLE_START:
			// Reads the first entry of Grid's validGrids, so it needs at least one entry when
			// logged.
			eventParams.Add("Section number", Grid.comp.validGrids[0].ToString());
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_REPLAY_PUZZLE_START",eventParams,false);

			break;
		case flurryEvent.FE_REPLAY_PUZZLE_WON:
			eventParams.Add("Section number", Grid.comp.validGrids[0].ToString());
			FAAManager.system.LogEvent("FE_REPLAY_PUZZLE_WON",eventParams,false);
			break;
		case flurryEvent.FE_DAILY_REWARD1:
			eventParams.Add("Coins reward", Dravevia.ConfigHandler.GetInt("day1coinsrewards").ToString());
			eventParams.Add("Tokens reward", Dravevia.ConfigHandler.GetInt("day1tokenrewards").ToString());
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_DAILY_REWARD1",eventParams,false);
			break;
		case flurryEvent.FE_DAILY_REWARD2:
			eventParams.Add("Coins reward", Dravevia.ConfigHandler.GetInt("day2coinsrewards").ToString());
			eventParams.Add("Tokens reward", Dravevia.ConfigHandler.GetInt("day2tokenrewards").ToString());
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_DAILY_REWARD2",eventParams,false);
			break;
		case flurryEvent.FE_DAILY_REWARD3:
			eventParams.Add("Coins reward", Dravevia.ConfigHandler.GetInt("day3coinsrewards").ToString());
			eventParams.Add("Tokens reward", Dravevia.ConfigHandler.GetInt("day3tokenrewards").ToString());
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_DAILY_REWARD3",eventParams,false);
			break;
		case flurryEvent.FE_DAILY_REWARD4:
			eventParams.Add("Coins reward", Dravevia.ConfigHandler.GetInt("day4coinsrewards").ToString());
			eventParams.Add("Tokens reward", Dravevia.ConfigHandler.GetInt("day4tokenrewards").ToString());
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_DAILY_REWARD4",eventParams,false);
			break;
		case flurryEvent.FE_DAILY_REWARD5:
			eventParams.Add("Coins reward", Dravevia.ConfigHandler.GetInt("day5coinsrewards").ToString());
			eventParams.Add("Tokens reward", Dravevia.ConfigHandler.GetInt("day5tokenrewards").ToString());
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_DAILY_REWARD5",eventParams,false);
			break;
		case flurryEvent.FE_POSTED_TO_FACEBOOK:
			eventParams.Add("Tokens reward", Dravevia.ConfigHandler.GetInt("NumTokensForFacebookPost").ToString());
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_POSTED_TO_FACEBOOK",eventParams,false);
			break;
		case flurryEvent.FE_TWEETED_TO_TWITTER:
			eventParams.Add("Tokens reward", Dravevia.ConfigHandler.GetInt("NumTokensForTweet").ToString());
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_TWEETED_TO_TWITTER",eventParams,false);
			break;
		case flurryEvent.FE_PROGRESS_PAGE_SHOWN:
			eventParams.Add("Words found", PlayerProgress.GetNumberOfWordsFound().ToString());
			eventParams.Add("total time in game", PlayerProgress.getMainTime().ToString());
			FAAManager.system.LogEvent("FE_PROGRESS_PAGE_SHOWN",eventParams,false);
			break;
		case flurryEvent.FE_QUESTS_PAGE_SELECTED:
			eventParams.Add("total quests beaten", PlayerProgress.GetNumberOfQuestsBeaten().ToString());
			FAAManager.system.LogEvent("FE_QUESTS_PAGE_SELECTED",eventParams,false);
			break;
		case flurryEvent.FE_TROPHIES_PAGE_SELECTED:
			eventParams.Add("Total trophies owned", PlayerProgress.GetNumberOfTrophiesOwned().ToString());
			FAAManager.system.LogEvent("FE_TROPHIES_PAGE_SELECTED",eventParams,false);
			break;
		case flurryEvent.FE_ACHIEVEMENTS_PAGE_SELECTED:
			eventParams.Add("Total achievements gained", PlayerProgress.getNumberOfAchievements().ToString());
			FAAManager.system.LogEvent("FE_ACHIEVEMENTS_PAGE_SELECTED",eventParams,false);
			break;
		case flurryEvent.FE_STATS_PAGE_SELECTED:
			eventParams.Add("Number of sections completed", PlayerProgress.GetNumberOfSectionsCompleted().ToString());
			eventParams.Add("Words found", PlayerProgress.GetNumberOfWordsFound().ToString());
			eventParams.Add("total time in game", PlayerProgress.getMainTime().ToString());
			FAAManager.system.LogEvent("FE_STATS_PAGE_SELECTED",eventParams,false);
			break;
		case flurryEvent.FE_FACEBOOK_LIKE:
			FAAManager.system.LogEvent("FE_FACEBOOK_LIKE",eventParams,false);
			break;
		case flurryEvent.FE_TWITTER_FOLLOW:
			FAAManager.system.LogEvent("FE_TWITTER_FOLLOW",eventParams,false);
			break;
		case flurryEvent.FE_PICTURECROSS_CLICKED:
			FAAManager.system.LogEvent("FE_PICTURECROSS_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_WORDSEARCH_CLICKED:
			FAAManager.system.LogEvent("FE_WORDSEARCH_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_SUDOKU_CLICKED:
			FAAManager.system.LogEvent("FE_SUDOKU_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_JIGSAW_CLICKED:
			FAAManager.system.LogEvent("FE_JIGSAW_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_MAHJONG_CLICKED:
			FAAManager.system.LogEvent("FE_MAHJONG_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_OCCW_CLICKED:
			FAAManager.system.LogEvent("FE_OCCW_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_SOLITAIRE_CLICKED:
			FAAManager.system.LogEvent("FE_SOLITAIRE_CLICKED",eventParams,false);
			break;	
		case flurryEvent.FE_PURCHASE_MADE:
			// The age in days is today's 365*year + day-of-year key minus the stored first-played
			// value. The two are only comparable when that value was stored with the same formula.
			// Example: day 40 of year Y gives 365Y + 40. This event is also sent to FacebookWBCW.
			eventParams.Add("Date first played", PlayerProgress.GetDateFirstPlayed().ToString());
			DateTime dt = DateTime.Now;
			int year = dt.Year;
			int day = dt.DayOfYear;
			int tdate = 365*year+day;
			int firstPlayedDate = PlayerProgress.GetDateFirstPlayed();
			int trueAgeInDays = tdate-firstPlayedDate;
			eventParams.Add("Days since first played", trueAgeInDays.ToString());
			eventParams.Add("PurchaseID", Popup.comp.PurchaseID);
			eventParams.Add("Lifetime Tokens Purchased", PlayerProgress.TotalTokensPurchased.ToString());
			eventParams.Add("Lifetime Coins Purchased", PlayerProgress.TotalCoinsPurchased.ToString());
			eventParams.Add("Lifetime IAP Value", PlayerProgress.GetlifetimeIAPvalue().ToString());
			FAAManager.system.LogEvent("FE_PURCHASE_MADE",eventParams,false);
			FacebookWBCW.comp.LogEvent("FE_PURCHASE_MADE", eventParams);
			break;
		case flurryEvent.FE_TOKEN_HUD_ICON_CLICKED:
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_TOKEN_HUD_ICON_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_COIN_HUD_ICON_CLICKED:
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			FAAManager.system.LogEvent("FE_COIN_HUD_ICON_CLICKED",eventParams,false);
			break;
		// Token item events use Exchange item numbers 0 to 3, matching their suffixes.
		case flurryEvent.FE_TOKENS_PURCHASED_ITEM0:
			amountBought = Exchange.comp.GetTokensForItemNumber(0);
			eventParams.Add("Tokens owned now", PlayerProgress.GetTokens().ToString());
			eventParams.Add("Tokens bought", amountBought.ToString());
			FAAManager.system.LogEvent("FE_TOKENS_PURCHASED_ITEM0",eventParams,false);
			break;
		case flurryEvent.FE_TOKENS_PURCHASED_ITEM1:
			amountBought = Exchange.comp.GetTokensForItemNumber(1);
			eventParams.Add("Tokens owned now", PlayerProgress.GetTokens().ToString());
			eventParams.Add("Tokens bought", amountBought.ToString());
			FAAManager.system.LogEvent("FE_TOKENS_PURCHASED_ITEM1",eventParams,false);
			break;
		case flurryEvent.FE_TOKENS_PURCHASED_ITEM2:
			amountBought = Exchange.comp.GetTokensForItemNumber(2);
			eventParams.Add("Tokens owned now", PlayerProgress.GetTokens().ToString());
			eventParams.Add("Tokens bought", amountBought.ToString());
			FAAManager.system.LogEvent("FE_TOKENS_PURCHASED_ITEM2",eventParams,false);
			break;
		case flurryEvent.FE_TOKENS_PURCHASED_ITEM3:
			amountBought = Exchange.comp.GetTokensForItemNumber(3);
			eventParams.Add("Tokens owned now", PlayerProgress.GetTokens().ToString());
			eventParams.Add("Tokens bought", amountBought.ToString());
			FAAManager.system.LogEvent("FE_TOKENS_PURCHASED_ITEM3",eventParams,false);
			break;
		// Coin item events are numbered from 1 but read Exchange item numbers from 0, so ITEM1
		// reports item 0.
		case flurryEvent.FE_COINS_PURCHASED_ITEM1:
			amountBought = Exchange.comp.GetCoinsForItemNumber(0);
			eventParams.Add("Coins owned now", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Coins bought", amountBought.ToString());
			FAAManager.system.LogEvent("FE_COINS_PURCHASED_ITEM1",eventParams,false);
			break;
		case flurryEvent.FE_COINS_PURCHASED_ITEM2:
			amountBought = Exchange.comp.GetCoinsForItemNumber(1);
			eventParams.Add("Coins owned now", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Coins bought", amountBought.ToString());
			FAAManager.system.LogEvent("FE_COINS_PURCHASED_ITEM2",eventParams,false);
			break;
		case flurryEvent.FE_COINS_PURCHASED_ITEM3:
			amountBought = Exchange.comp.GetCoinsForItemNumber(2);
			eventParams.Add("Coins owned now", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Coins bought", amountBought.ToString());
			FAAManager.system.LogEvent("FE_COINS_PURCHASED_ITEM3",eventParams,false);
			break;
		case flurryEvent.FE_COINS_PURCHASED_ITEM4:
			amountBought = Exchange.comp.GetCoinsForItemNumber(3);
			eventParams.Add("Coins owned now", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Coins bought", amountBought.ToString());
			FAAManager.system.LogEvent("FE_COINS_PURCHASED_ITEM4",eventParams,false);
			break;
		case flurryEvent.FE_COINS_PURCHASED_ITEM5:
			amountBought = Exchange.comp.GetCoinsForItemNumber(4);
			eventParams.Add("Coins owned now", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Coins bought", amountBought.ToString());
			FAAManager.system.LogEvent("FE_COINS_PURCHASED_ITEM5",eventParams,false);
			break;
		case flurryEvent.FE_STORE_MENU_CLICKED:
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_STORE_MENU_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_COINS_MENU_CLICKED:
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			FAAManager.system.LogEvent("FE_COINS_MENU_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_TOKENS_MENU_CLICKED:
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_TOKENS_MENU_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_SPECIALS_MENU_CLICKED:
			FAAManager.system.LogEvent("FE_SPECIALS_MENU_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_NEW_REWARDED_AD_CLICKED:
			eventParams.Add("Status", Popup.comp.GetAdClickedStatus().ToString());
			eventParams.Add("Flurry priority", PlayerProgress.GetFlurryRewardedAdsPriority().ToString());
			eventParams.Add("Vungle priority", PlayerProgress.GetVungleRewardedAdsPriority().ToString());
			FAAManager.system.LogEvent("FE_NEW_REWARDED_AD_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_NEW_REWARDED_AD_WATCHED:
			eventParams.Add("Tokens owned now", PlayerProgress.GetTokens().ToString());
			eventParams.Add("Tokens rewarded", PlayerProgress.getLastTokenReward().ToString());
			eventParams.Add("Status", Popup.comp.GetAdClickedStatus().ToString());
			eventParams.Add("Flurry priority", PlayerProgress.GetFlurryRewardedAdsPriority().ToString());
			eventParams.Add("Vungle priority", PlayerProgress.GetVungleRewardedAdsPriority().ToString());
			FAAManager.system.LogEvent("FE_NEW_REWARDED_AD_WATCHED",eventParams,false);
			break;
		case flurryEvent.FE_NEW_REWARDSCREENREWARDED_AD_WATCHED:
			eventParams.Add("Tokens owned now", PlayerProgress.GetTokens().ToString());
			eventParams.Add("Tokens rewarded", Main.rewardscreenrewardedadTokensToGive.ToString());
			FAAManager.system.LogEvent("FE_NEW_REWARDSCREENREWARDED_AD_WATCHED",eventParams,false);
			break;
		case flurryEvent.FE_GET_MORE_COINS_POPUP_SHOWN:
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			FAAManager.system.LogEvent("FE_GET_MORE_COINS_POPUP_SHOWN",eventParams,false);
			break;
		case flurryEvent.FE_GET_MORE_TOKENS_POPUP_SHOWN:
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_GET_MORE_TOKENS_POPUP_SHOWN",eventParams,false);
			break;
		case flurryEvent.FE_GET_MORE_COINS_OK_CLICKED:
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			FAAManager.system.LogEvent("FE_GET_MORE_COINS_OK_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_GET_MORE_TOKENS_OK_CLICKED:
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_GET_MORE_TOKENS_OK_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_BUY_COIN_DOUBLER_AD_SHOWN:
			FAAManager.system.LogEvent("FE_BUY_COIN_DOUBLER_AD_SHOWN",eventParams,false);
			break;
		case flurryEvent.FE_BUY_COIN_DOUBLER_AD_CLICKED:
			FAAManager.system.LogEvent("FE_BUY_COIN_DOUBLER_AD_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_COINDOUBLER_PURCHASED:
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			FAAManager.system.LogEvent("FE_COINDOUBLER_PURCHASED",eventParams,false);
			break;
		case flurryEvent.FE_REMOVEADS_PURCHASED:
			FAAManager.system.LogEvent("FE_REMOVEADS_PURCHASED",eventParams,false);
			break;
		case flurryEvent.FE_CHARTBOOST_INTERSTITIAL_CLICK:
			FAAManager.system.LogEvent("FE_CHARTBOOST_INTERSTITIAL_CLICK",eventParams,false);
			break;
		case flurryEvent.FE_BOUGHT_TROPHY:
			eventParams.Add("Trophy number", PlayerProgress.GetLastTrophyFound ().ToString());
			eventParams.Add("Total number owned", PlayerProgress.GetNumberOfTrophiesOwned().ToString());
			FAAManager.system.LogEvent("FE_BOUGHT_TROPHY",eventParams,false);
			break;
		case flurryEvent.FE_QUEST_BOUGHT:
			eventParams.Add("Which one bought", PlayerProgress.LastQuestBeaten.ToString());
			eventParams.Add("Number", PlayerProgress.GetNumberOfQuestsBeaten().ToString());
			FAAManager.system.LogEvent("FE_QUEST_BOUGHT",eventParams,false);
			break;
		case flurryEvent.FE_USED_REMOVE_LETTERS:
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			FAAManager.system.LogEvent("FE_USED_REMOVE_LETTERS",eventParams,false);
			break;
		case flurryEvent.FE_USED_SHOW_A_LETTER:
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			FAAManager.system.LogEvent("FE_USED_SHOW_A_LETTER",eventParams,false);
			break;
		case flurryEvent.FE_SALE_POPUP_SHOWN:
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_SALE_POPUP_SHOWN",eventParams,false);
			break;
		case flurryEvent.FE_SALE_POPUP_CLICKED:
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_SALE_POPUP_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_SPECIALOFFER1_POPUP_SHOWN:
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_SPECIALOFFER1_POPUP_SHOWN",eventParams,false);
			break;
		case flurryEvent.FE_SPECIALOFFER1_POPUP_CLICKED:
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_SPECIALOFFER1_POPUP_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_SPECIALOFFER2_POPUP_SHOWN:
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_SPECIALOFFER2_POPUP_SHOWN",eventParams,false);
			break;
		case flurryEvent.FE_SPECIALOFFER2_POPUP_CLICKED:
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_SPECIALOFFER2_POPUP_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_SPECIALOFFER3_POPUP_SHOWN:
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_SPECIALOFFER3_POPUP_SHOWN",eventParams,false);
			break;
		case flurryEvent.FE_SPECIALOFFER3_POPUP_CLICKED:
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_SPECIALOFFER3_POPUP_CLICKED",eventParams,false);
			break;
		case flurryEvent.FE_SPECIALOFFER4_POPUP_SHOWN:
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_SPECIALOFFER4_POPUP_SHOWN",eventParams,false);
			break;
		case flurryEvent.FE_SPECIALOFFER4_POPUP_CLICKED:
			eventParams.Add("Coins owned", PlayerProgress.GetCoins().ToString());
			eventParams.Add("Tokens owned", PlayerProgress.GetTokens().ToString());
			FAAManager.system.LogEvent("FE_SPECIALOFFER4_POPUP_CLICKED",eventParams,false);
			break;
		}
	}
	
	/// <summary>
	/// Runs every frame in the map and puzzle states. First it ends a special offer whose timestamp
	/// has passed. Then, in view mode 1, it queues at most one popup, in this priority: sale
	/// promotion, then special offers 1 to 4, returning right after queuing one.
	/// </summary>
	void SeeIfPromoteASaleOrSpecialOfferPopup ()
	{
		if ((Exchange.comp.AreCoinsOnSpecialOffer() == true) || (Exchange.comp.AreTokensOnSpecialOffer()))
		{
			// By operator precedence this reads as none of the listed store popups being up, or no
			// popup being shown at all. When neither holds, the expiry check waits.
			if ((Popup.comp.popupID != Popup.popupid.PRE_STORE_COINS)
				&& (Popup.comp.popupID != Popup.popupid.PRE_STORE_TOKENS)
				&& (Popup.comp.popupID != Popup.popupid.STORE_COINS)
				&& (Popup.comp.popupID != Popup.popupid.STORE_TOKENS)
				&& (Popup.comp.popupID != Popup.popupid.PURCHASE_FAIL)
				&& (Popup.comp.popupID != Popup.popupid.PURCHASE_CANCELLED)
				&& (Popup.comp.popupID != Popup.popupid.PURCHASE_TOKENS_SUCCESS)
				&& (Popup.comp.popupID != Popup.popupid.PURCHASE_COINS_SUCCESS)
				&& (Popup.comp.popupID != Popup.popupid.PURCHASE_COINS_PROCESSING)
				|| (!Popup.comp.doingPopup))
			{
				// Once the remaining time reaches zero or less, the offer is switched off.
				int verifytime = PlayerProgress.SpecialOfferTimeStamp;		//when "should" have finished
				verifytime -= PlayerProgress.GetTimeStamp();				//how long to go
				if (verifytime <= 0)
				{
					PlayerProgress.SwitchOffSpecialOffer();
				}
			}
		}
		if (Grid.comp.viewMode == 1)
		{
			if (PlayerProgress.GetNumberOfSectionsCompleted() >= PlayerProgress.salepromotionthreshold)
			{
				if ((Exchange.comp.AreCoinsOnSale() == true) || (Exchange.comp.AreTokensOnSale()))
				{
					// The sale popup needs no special offer running and the game clock past
					// salepromotiontimer. The timer then moves forward by timeBetweenSalePopUps
					// seconds, which spaces the popups out.
					if ((Exchange.comp.AreCoinsOnSpecialOffer() == false) && (Exchange.comp.AreTokensOnSpecialOffer()==false) && Time.time>PlayerProgress.salepromotiontimer)
					{
						int howlong = Dravevia.ConfigHandler.GetInt("timeBetweenSalePopUps");
						PlayerProgress.salepromotiontimer = (int)(Time.time+howlong);
						Popup.comp.QueueAPopup(Popup.popupid.PROMOTE_THE_SALE);
						return;
					}
				}
			}
			// Special offers are considered only when nothing is on sale or on special offer, so
			// only one offer runs at a time.
			if ((Exchange.comp.AreCoinsOnSale()==false) && (Exchange.comp.AreTokensOnSale()==false) && (Exchange.comp.AreCoinsOnSpecialOffer()==false) && (Exchange.comp.AreTokensOnSpecialOffer()==false))
			{
				int lastdate=-1;
				DateTime dt = DateTime.Now;
				int year = dt.Year;
				// Today's key in year-month-day form: 10000 times the year, plus 100 times the
				// month, plus the day. Stored offer and purchase dates are compared with it, and
				// -1 marks an offer never made.
				int tdate = 10000*year + 100 * dt.Month+dt.Day;
				
				//seeing if second chance coins popup can be shown
				if (PlayerProgress.SpecialOffer1Available==1)
				{
					if (PlayerProgress.GetNumberOfSectionsCompleted() >= PlayerProgress.SpecialOffer1CompletedPuzzles)
					{
						if (PlayerProgress.GetCoins() <= PlayerProgress.SpecialOffer1LowCoinsThreshold)
						{
							lastdate = PlayerProgress.SpecialOffer1LastDateOffered;
							if ((lastdate==-1)||((tdate-lastdate) > PlayerProgress.SpecialOffer1DaysBetween))
							{
								if (PlayerProgress.TotalCoinsPurchased == 0)
								{
									// The offer date is recorded before the popup is queued, which
									// starts the DaysBetween wait. The offer length is scaled by
									// 60 before being stored, so 30 becomes 1800.
									PlayerProgress.SpecialOffer1LastDateOffered = tdate;
									PlayerProgress.CoinsOnSpecialOffer = 1;	//on
									PlayerProgress.CoinsExtraPercentage = PlayerProgress.SpecialOffer1Extra;
									PlayerProgress.SetSpecialOfferTimeStamp(PlayerProgress.SpecialOffer1TimeOnOffer*60);
									Popup.comp.QueueAPopup(Popup.popupid.PROMOTE_SPECIALOFFER1);
									return;
								}
							}
						}
					}
				}
				
				//seeing if coins were bought, but now low on coins and want to make a repurchase
				if (PlayerProgress.SpecialOffer2Available==1)
				{
					if (PlayerProgress.GetNumberOfSectionsCompleted() >= PlayerProgress.SpecialOffer2CompletedPuzzles)
					{
						if (PlayerProgress.GetCoins() <= PlayerProgress.SpecialOffer2LowCoinsThreshold)
						{
							lastdate = PlayerProgress.SpecialOffer2LastDateOffered;
							if ((lastdate==-1)||((tdate-lastdate) > PlayerProgress.SpecialOffer2DaysBetween))
							{
								// Unlike offer 1, this needs at least one earlier coin purchase
								// and enough time since the last one, measured in the same
								// year-month-day key.
								if (PlayerProgress.TotalCoinsPurchased != 0)			//coins were purchased, but they're low again
								{
									lastdate = PlayerProgress.DateOfLastCoinsPurchase;
									if ((tdate-lastdate) >= PlayerProgress.SpecialOffer2TimeSinceLastPurchase)
									{
										PlayerProgress.SpecialOffer2LastDateOffered = tdate;
										PlayerProgress.CoinsOnSpecialOffer = 1;	//on
										PlayerProgress.CoinsExtraPercentage = PlayerProgress.SpecialOffer2Extra;
										PlayerProgress.SetSpecialOfferTimeStamp(PlayerProgress.SpecialOffer2TimeOnOffer*60);
										Popup.comp.QueueAPopup(Popup.popupid.PROMOTE_SPECIALOFFER2);
										return;
									}
								}
							}
						}
					}
				}
				
				//seeing if second chance tokens popup can be shown
				if (PlayerProgress.SpecialOffer3Available==1)
				{
					if (PlayerProgress.GetNumberOfSectionsCompleted() >= PlayerProgress.SpecialOffer3CompletedPuzzles)
					{
						// The token offers mirror the coin offers: offer 3 is for players who
						// never bought tokens, and offer 4 is for earlier buyers after enough time
						// since their last token purchase.
						if (PlayerProgress.GetTokens() <= PlayerProgress.SpecialOffer3LowTokensThreshold)
						{
							lastdate = PlayerProgress.SpecialOffer3LastDateOffered;
							if ((lastdate==-1) || ((tdate-lastdate) > PlayerProgress.SpecialOffer3DaysBetween))
							{
								if (PlayerProgress.TotalTokensPurchased == 0)
								{
									PlayerProgress.SpecialOffer3LastDateOffered = tdate;
									PlayerProgress.TokensOnSpecialOffer = 1;	//on
									PlayerProgress.TokensExtraPercentage = PlayerProgress.SpecialOffer3Extra;
									PlayerProgress.SetSpecialOfferTimeStamp(PlayerProgress.SpecialOffer3TimeOnOffer*60);
									Popup.comp.QueueAPopup(Popup.popupid.PROMOTE_SPECIALOFFER3);
									return;
								}
							}
						}
					}
				}				
				
				//seeing if tokens were bought, but now low on tokens and want to make a repurchase
				if (PlayerProgress.SpecialOffer4Available==1)
				{
					if (PlayerProgress.GetNumberOfSectionsCompleted() >= PlayerProgress.SpecialOffer4CompletedPuzzles)
					{
						if (PlayerProgress.GetTokens() <= PlayerProgress.SpecialOffer4LowCoinsThreshold)
						{
							lastdate = PlayerProgress.SpecialOffer4LastDateOffered;
							if ((lastdate==-1)||((tdate-lastdate) > PlayerProgress.SpecialOffer4DaysBetween))
							{
								if (PlayerProgress.TotalTokensPurchased != 0)			//tokens were purchased, but they're low again
								{
									lastdate = PlayerProgress.DateOfLastTokensPurchase;
									if ((tdate-lastdate) >= PlayerProgress.SpecialOffer4TimeSinceLastPurchase)
									{
										PlayerProgress.SpecialOffer4LastDateOffered = tdate;
										PlayerProgress.TokensOnSpecialOffer = 1;	//on
										PlayerProgress.TokensExtraPercentage = PlayerProgress.SpecialOffer4Extra;
										PlayerProgress.SetSpecialOfferTimeStamp(PlayerProgress.SpecialOffer4TimeOnOffer*60);
										Popup.comp.QueueAPopup(Popup.popupid.PROMOTE_SPECIALOFFER4);
										return;
									}
								}
							}
						}
					}
				}	
			}
		}
	}
	
	/// <summary>
	/// Acts only on the single call per day where SeeIfDailyRewardToBeGiven returns true. Day 1
	/// amounts are the default; day numbers below 1 or above 5 are clamped into range before
	/// choosing. Coins shown are then synced to the new total, and the matching day event is
	/// logged.
	/// </summary>
	void DealWithGivingDailyRewards ()	//called from puzzlegridscreen and mapselectscreen screen
	{
		if (SeeIfDailyRewardToBeGiven() == true)
		{
			Popup.comp.QueueAPopup(Popup.popupid.GIVE_DAILY_REWARDS);
			
			int tokens = Dravevia.ConfigHandler.GetInt("day1tokenrewards");
			int coins = Dravevia.ConfigHandler.GetInt("day1coinsrewards");
			int dayNum = PlayerProgress.GetTodaysDayNum();
			if (dayNum < 1)
				dayNum = 1;
			if (dayNum > 5)
				dayNum = 5;
			if (dayNum == 2)
			{
				tokens = Dravevia.ConfigHandler.GetInt("day2tokenrewards");
				coins = Dravevia.ConfigHandler.GetInt("day2coinsrewards");
			}
			if (dayNum == 3)
			{
				tokens = Dravevia.ConfigHandler.GetInt("day3tokenrewards");
				coins = Dravevia.ConfigHandler.GetInt("day3coinsrewards");
			}
			if (dayNum == 4)
			{
				tokens = Dravevia.ConfigHandler.GetInt("day4tokenrewards");
				coins = Dravevia.ConfigHandler.GetInt("day4coinsrewards");
			}
			if (dayNum == 5)
			{
				tokens = Dravevia.ConfigHandler.GetInt("day5tokenrewards");
				coins = Dravevia.ConfigHandler.GetInt("day5coinsrewards");
			}
			PlayerProgress.GiveTokens(tokens);
			PlayerProgress.IncreaseCoins(coins);
			// The displayed coin count is set straight to the new total.
			PlayerProgress.SetCoinsShowing(PlayerProgress.GetCoins());

			if (dayNum ==1)
				comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_DAILY_REWARD1);
			if (dayNum ==2)
				comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_DAILY_REWARD2);
			if (dayNum ==3)
				comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_DAILY_REWARD3);
			if (dayNum ==4)
				comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_DAILY_REWARD4);
			if (dayNum ==5)
				comp.setUpFlurryAnalyticsEvent(flurryEvent.FE_DAILY_REWARD5);
		}
	}
}
