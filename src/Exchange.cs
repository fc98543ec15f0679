/*
 * Loads a tab-separated catalogue of purchasable packs into a fixed table and answers shop lookups
 * on it. setupExchange picks one of two text assets by the player's A/B group, fills exchangedata
 * in file order and counts rows per pack type; every other method reads that table, so each
 * returns its default until setupExchange has run. Per-type queries take a zero-based pack number
 * and walk the rows in order, counting only rows of that type, so coin pack 1 is the second
 * Buy_Coins row wherever it sits. Sale and special-offer flags and bonus percentages come from
 * PlayerProgress.
 */
using UnityEngine;
using Dravevia;

public class Exchange : MonoBehaviour 
{
	/// <summary>
	/// No_Type is 0, the default, so a row whose type column matches no case keeps No_Type and is
	/// skipped by every per-type query.
	/// </summary>
	public enum exchangeType { 	No_Type = 0,
							   	Buy_Coins = 1,
								Buy_Tokens,
								Buy_Special }
	
	
	/// <summary>
	/// One parsed catalogue row; name and name2 are the two display strings picked by the name1or2
	/// arguments below.
	/// </summary>
	public struct exchangeData
	{
		public exchangeType type;
		public string pricetier;
		public string currency;
		public string itemID;
		public int baseamount;
		public int extrafree;
		public string name;
		public string name2;
	}
	
	private TextAsset WBCW_Exchange;
	/// <summary>
	/// Fixed capacity of 20 rows; setupExchange writes one slot per parsed line, so the asset must
	/// hold at most 20 such lines.
	/// </summary>
	private exchangeData[] exchangedata = new exchangeData[20];
	/// <summary>
	/// Rows filled by the last setupExchange; every lookup loop stops here, so slots past it are
	/// ignored.
	/// </summary>
	int numItems;
	int numCoinItems;
	int numTokenItems;
	int numSpecialItems;
	
	/// <summary>
	/// Set in Awake; GetCoinsForItemNumber and GetTokensForItemNumber read through it, so with
	/// several Exchange objects the last one awakened answers those calls.
	/// </summary>
	static Exchange m_component = null;
	
	public static Exchange comp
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
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	/// <summary>
	/// Clears every slot's type first so that slots past the new row count carry no pack type from
	/// an earlier load.
	/// </summary>
	public void setupExchange()
	{
		for (int i = 0; i < 20; i ++)
		{
			exchangedata[i].type = exchangeType.No_Type;
		}
		
		bool parserResult = false;

		string useTextAssetName = "WBCW_Exchange";

		// Group 1 reads the alternate asset; any other value keeps the default name.
		if ( PlayerProgress.GetAorB() == 1 ) {
			useTextAssetName = "WBCW_Exchange_B";  
		}


		string textAssetContent = Data.instance.GetText(useTextAssetName);
		
		var lineFilter = new TextUtils.LineFilter();
		lineFilter.m_StartsWith.m_Require = new string[] { "#" };//only parse lines that start with #
		
		string[] lines = TextUtils.Lines(textAssetContent, lineFilter);
		
		numCoinItems = 0;
		numTokenItems = 0;
		numSpecialItems = 0;
		
		int count = 0;
		
		foreach(string line in lines)
		{
			// RemoveEmptyEntries drops empty columns, so an empty field shifts later ones left;
			// each kept line needs at least nine non-empty columns, since indexes 1 to 8 are read
			// and column 0 is not used.
			string[] parts = line.Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries ); 
			

			
			exchangeType type = exchangeType.No_Type;
			int baseAmount = 0;
			int extraFree = 0;
			
			// An unknown type string hits default: the row is still stored and counted in numItems
			// but in none of the per-type counts, so those counts can sum to less than numItems.
			switch (parts[1])
			{
			case "Buy_Coins":
				type = exchangeType.Buy_Coins;
				numCoinItems ++;
				break;
			case "Buy_Tokens":
				type = exchangeType.Buy_Tokens;
				numTokenItems ++;
				break;
			case "Buy_Special":
				type = exchangeType.Buy_Special;
				numSpecialItems ++;
				break;
			default:
				break;
			}
			
			exchangedata[count].type = type;
			exchangedata[count].pricetier = parts[2];
			exchangedata[count].currency = parts[3];
			exchangedata[count].itemID = parts[4];
			// On a non-numeric amount TryParse sets the out value to 0, so the row stores 0
			// instead of failing.
			parserResult = int.TryParse(parts[5], out baseAmount);
			parserResult = int.TryParse(parts[6], out extraFree);
			exchangedata[count].baseamount = baseAmount;
			exchangedata[count].extrafree = extraFree;
			exchangedata[count].name = parts[7];
			exchangedata[count].name2 = parts[8];
			
			count ++;
		}
		
		numItems = count;

	}
	
	/// <summary>
	/// Linear search that stops at the first row with this ID; name1or2 of 0 gives name, any other
	/// value gives name2; no match gives an empty string.
	/// </summary>
	public string getNameStringFromProductID(string ID, int name1or2)
	{
		for (int i = 0; i < numItems; i ++)
		{
			if (exchangedata[i].itemID == ID)
			{
				if (name1or2==0)
				{
					return exchangedata[i].name;
				}
				else
				{
					return exchangedata[i].name2;
				}
			}
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Returns false only when a row with this ID is Buy_Special; IDs of other types and IDs not in
	/// the table both give true.
	/// </summary>
	public bool getConsumableFromProductID(string ID)
	{
		for (int i = 0; i < numItems; i ++)
		{
			if (exchangedata[i].itemID == ID && exchangedata[i].type == exchangeType.Buy_Special)
			{
				return false; //Its a non consumable
			}
		}
		
		return true;//Must be consumable
	}
	
	/// <summary>
	/// Finds the num-th Buy_Special row (zero-based) and returns name for 0 or name2 for 1; any
	/// other name1or2, or a num past the last special, ends in an empty string. The coin and token
	/// versions below follow the same pattern.
	/// </summary>
	public string GetItemNameForSpecialNumber(int num, int name1or2)
	{
		int specialnum = 0;
		
		for (int i = 0; i < numItems; i++)
		{
			if (exchangedata[i].type == exchangeType.Buy_Special)
			{
				if ( (specialnum == num) && (name1or2==0) )
				{
					return exchangedata[i].name;
				}
				
				if ( (specialnum == num )&& (name1or2==1) )
				{
					return exchangedata[i].name2;
				}
				
				specialnum ++;
			}
		}
		
		return string.Empty;
	}
	
	public string GetItemNameForCoinNumber(int num, int name1or2)
	{
		int coinnum = 0;
		
		for (int i = 0; i < numItems; i++)
		{
			if (exchangedata[i].type == exchangeType.Buy_Coins)
			{
				if ( (coinnum == num) && (name1or2==0) )
				{
					return exchangedata[i].name;
				}
				
				if ( (coinnum == num )&& (name1or2==1) )
				{
					return exchangedata[i].name2;
				}
				
				coinnum ++;
			}
		}
		
		return string.Empty;
	}
	
	public string GetItemNameForTokenNumber(int num, int name1or2)
	{
		int tokennum = 0;
		
		for (int i = 0; i < numItems; i++)
		{
			if (exchangedata[i].type == exchangeType.Buy_Tokens)
			{
				if ( (tokennum == num) && (name1or2==0) )
				{
					return exchangedata[i].name;
				}
				
				if ( (tokennum == num )&& (name1or2==1) )
				{
					return exchangedata[i].name2;
				}
				
				tokennum ++;
			}
		}
		
		return string.Empty;
	}
	
	
	
	public int HowManyCoinsItems()
	{
		return numCoinItems;
	}
	
	public string GetItemIDForCoinsPackNumber(int num)
	{
		int coinnum = 0;
		
		for (int i = 0; i < numItems; i++)
		{
			if (exchangedata[i].type == exchangeType.Buy_Coins)
			{
				if (coinnum == num)
				{
					return exchangedata[i].itemID;
				}
				
				coinnum ++;
			}
		}
		
		return string.Empty;
	}
	
	public string GetPriceTierForCoinsPackNumber(int num)
	{
		int coinnum = 0;
		
		for (int i = 0; i < numItems; i++)
		{
			if (exchangedata[i].type == exchangeType.Buy_Coins)
			{
				if (coinnum == num)
				{
					return exchangedata[i].pricetier;
				}
				
				coinnum ++;
			}
		}
		
		// No coin pack at this number gives the "TIER1" default.
		return "TIER1";
	}
	
	/// <summary>
	/// Unlike the string version the loop runs on after a match, but only the row where coinnum
	/// equals num sets retString, so the tier is the same.
	/// </summary>
	public int GetIntegerPriceTierForCoinsPackNumber(int num)
	{
		string retString = "TIER1";
		int coinnum = 0;
		
		for (int i = 0; i < numItems; i++)
		{
			if (exchangedata[i].type == exchangeType.Buy_Coins)
			{
				if (coinnum == num)
				{
					retString = exchangedata[i].pricetier;
				}
				
				coinnum ++;
			}
		}
		
		// Drops the first four characters and parses the rest: "TIER7" gives "7" and so 7, and the
		// default "TIER1" gives 1. A tier whose remainder is not an integer makes int.Parse throw.
		retString = retString.Substring(4, retString.Length-4);
		return (int.Parse (retString));
	}
	
	public int GetBaseAmountForCoinsPackNumber(int num)
	{
		int coinnum = 0;
		
		for (int i = 0; i < numItems; i++)
		{
			if (exchangedata[i].type == exchangeType.Buy_Coins)
			{
				if (coinnum == num)
				{
					return exchangedata[i].baseamount;
				}
				
				coinnum ++;
			}
		}
		
		return 0;
	}
	
	public int GetExtraFreeForCoinsPackNumber(int num)
	{
		int coinnum = 0;
		
		for (int i = 0; i < numItems; i++)
		{
			if (exchangedata[i].type == exchangeType.Buy_Coins)
			{
				if (coinnum == num)
				{
					return exchangedata[i].extrafree;
				}
				
				coinnum ++;
			}
		}
		
		return 0;
	}
	
	/// <summary>
	/// Total is base plus extra; during a sale or special offer a percentage bonus is added with
	/// integer division, e.g. 100 + 20 = 120 at 25% adds 120*25/100 = 30 for 150, while 15 at 10%
	/// adds only 1.
	/// </summary>
	public int GetCoinsForItemNumber(int num)
	{
		int coins = 0;
		int percentBonusCoins = 0;
		coins = comp.GetBaseAmountForCoinsPackNumber(num) + comp.GetExtraFreeForCoinsPackNumber(num);
		
		if (AreCoinsOnSale() || AreCoinsOnSpecialOffer())
		{
			percentBonusCoins = coins * GetCoinsBonusPercentage () / 100;
			coins = coins + percentBonusCoins;
		}
		
		return coins;
	}
	
	/// <summary>
	/// Token counterpart of the coin total, using the token flags and token percentage.
	/// </summary>
	public int GetTokensForItemNumber(int num)
	{
		int tokens = 0;
		int percentBonusTokens = 0;
		tokens = comp.GetBaseAmountForTokensPackNumber(num) + comp.GetExtraFreeForTokensPackNumber(num);
		
		if (AreTokensOnSale() || AreTokensOnSpecialOffer())
		{
			percentBonusTokens = tokens * GetTokensBonusPercentage () / 100;
			tokens = tokens + percentBonusTokens;
		}
		
		return tokens;
	}
	
	
	
	public int HowManyTokensItems()
	{
		return numTokenItems;
	}
	
	public int HowManyItems()
	{
		return numItems;
	}
	
	/// <summary>
	/// Indexes by raw row position, not by per-type number; num must be below 20 to stay inside the
	/// array.
	/// </summary>
	public string GetItemID(int num)
	{
		return exchangedata[num].itemID;
	}
	
	public string GetItemIDForTokensPackNumber(int num)
	{
		int tokennum = 0;
		
		for (int i = 0; i < numItems; i++)
		{
			if (exchangedata[i].type == exchangeType.Buy_Tokens)
			{
				if (tokennum == num)
				{
					return exchangedata[i].itemID;
				}
				
				tokennum ++;
			}
		}
		
		return string.Empty;
	}
	
	public string GetPriceTierForTokensPackNumber(int num)
	{
		int tokennum = 0;
		
		for (int i = 0; i < numItems; i++)
		{
			if (exchangedata[i].type == exchangeType.Buy_Tokens)
			{
				if (tokennum == num)
				{
					return exchangedata[i].pricetier;
				}
				
				tokennum ++;
			}
		}
		
		return "TIER1";
	}
	
	public int GetIntegerPriceTierForTokensPackNumber(int num)
	{
		string retString = "TIER1";
		int tokennum = 0;
		
		for (int i = 0; i < numItems; i++)
		{
			if (exchangedata[i].type == exchangeType.Buy_Tokens)
			{
				if (tokennum == num)
				{
					retString = exchangedata[i].pricetier;
				}
				
				tokennum ++;
			}
		}
		
		// Same stripping as the coin version: "TIER3" becomes 3.
		retString = retString.Substring(4, retString.Length-4);
		return (int.Parse (retString));
	}
	
	public int GetBaseAmountForTokensPackNumber(int num)
	{
		int tokennum = 0;
		
		for (int i = 0; i < numItems; i++)
		{
			if (exchangedata[i].type == exchangeType.Buy_Tokens)
			{
				if (tokennum == num)
				{
					return exchangedata[i].baseamount;
				}
				
				tokennum ++;
			}
		}
		
		return 0;
	}
	
	public int GetExtraFreeForTokensPackNumber(int num)
	{
		int tokennum = 0;
		
		for (int i = 0; i < numItems; i++)
		{
			if (exchangedata[i].type == exchangeType.Buy_Tokens)
			{
				if (tokennum == num)
				{
					return exchangedata[i].extrafree;
				}
				
				tokennum ++;
			}
		}
		
		return 0;
	}
	
	
	public int HowManySpecialItems()
	{
		return numSpecialItems;
	}
	
	public string GetItemIDForSpecialNumber(int num)
	{
		int specialnum = 0;
		
		for (int i = 0; i < numItems; i++)
		{
			if (exchangedata[i].type == exchangeType.Buy_Special)
			{
				if (specialnum == num)
				{
					return exchangedata[i].itemID;
				}
				
				specialnum ++;
			}
		}
		
		return string.Empty;
	}
	
	public string GetPriceTierForSpecialsPackNumber(int num)
	{
		int specialsnum = 0;
		
		for (int i = 0; i < numItems; i++)
		{
			if (exchangedata[i].type == exchangeType.Buy_Special)
			{
				if (specialsnum == num)
				{
					return exchangedata[i].pricetier;
				}
				
				specialsnum ++;
			}
		}
		
		return "TIER1";
	}
	
	public int GetIntegerPriceTierForSpecialsPackNumber(int num)
	{
		string retString = "TIER1";
		int specialsnum = 0;
		
		for (int i = 0; i < numItems; i++)
		{
			if (exchangedata[i].type == exchangeType.Buy_Special)
			{
				if (specialsnum == num)
				{
					retString = exchangedata[i].pricetier;
				}
				
				specialsnum ++;
			}
		}
		
		// Same stripping as the coin version, for Buy_Special rows.
		retString = retString.Substring(4, retString.Length-4);
		return (int.Parse (retString));
	}
	
	public int GetBaseAmountForSpecialNumber(int num)
	{
		int specialnum = 0;
		
		for (int i = 0; i < numItems; i++)
		{
			if (exchangedata[i].type == exchangeType.Buy_Special)
			{
				if (specialnum == num)
				{
					return exchangedata[i].baseamount;
				}
				
				specialnum ++;
			}
		}
		
		return 0;
	}
	
	/// <summary>
	/// Compares ID against Example.comp.allProducts by position for the first HowManyItems entries,
	/// so that list needs at least numItems entries; no match returns 0, the same as a match at
	/// position 0.
	/// </summary>
	public int getProductNumInList(string ID)
	{
		for (int i = 0; i < this.HowManyItems(); i ++)
		{
			if ( (ID == Example.comp.allProducts[i].id) )
			{
				return i;
			}
		}
		
		return 0;
	}

	public bool AreCoinsOnSale() {
		return PlayerProgress.CoinsOnSale;
	}

	/// <summary>
	/// A bonus applies only while sale or special offer is on; otherwise 0 whatever PlayerProgress
	/// stores.
	/// </summary>
	public int GetCoinsBonusPercentage() {
		if ( AreCoinsOnSale() || AreCoinsOnSpecialOffer() ) {
			return PlayerProgress.CoinsExtraPercentage; 
		}
		return 0;
	}

	public bool AreTokensOnSale() {
		return PlayerProgress.TokensOnSale;
	}	

	public int GetTokensBonusPercentage() {
		if ( AreTokensOnSale() || AreTokensOnSpecialOffer() ) {
			return PlayerProgress.TokensExtraPercentage; 
		}
		return 0;
	}	

	/// <summary>
	/// Only the value 1 counts as on; the token version below uses the same rule.
	/// </summary>
	public bool AreCoinsOnSpecialOffer() {
		return (PlayerProgress.CoinsOnSpecialOffer == 1) ;
	}

	public bool AreTokensOnSpecialOffer() {
		return (PlayerProgress.TokensOnSpecialOffer == 1) ;
	}
}
