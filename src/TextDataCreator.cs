/*
 * Loads puzzle content from two tab-separated texts fetched through Data.instance.GetText and
 * serves it to the game: grids of letters and shape characters, across and down clues, trophy
 * words, token costs and rewards. setupCrosswordPuzzle and setupDailyDiamonds each pull one
 * section at a time by filtering lines on a leading tag and fill parallel sets of arrays; most
 * getters then pick the daily set or the main set from FrontEnd.comp.DoingDailyDiamond. Start must
 * run before either setup method, because it allocates the clue arrays they write into. The class
 * also carries a small static multiply-with-carry random generator, seeded in Start, that the
 * daily section rewards draw from.
 */
using UnityEngine;
using Dravevia;

public class TextDataCreator : MonoBehaviour {
    /// <summary>
    /// Each ANSWERGRID line fills one run of 11*19 = 209 characters, so line k occupies indices
    /// 209k to 209k+208, and the array has room for 209 such runs.
    /// </summary>
    private char[] gridLetters = new char[11 * 19 * 11 * 19];
    /// <summary>
    /// Same layout as gridLetters, filled from BLANKGRID lines and stored unchanged.
    /// </summary>
    private char[] gridShape = new char[11 * 19 * 11 * 19];
    public struct puzzleData
    {
        public int numacrossclues;
        public int numdownclues;
        public string[] acrossclues;
        public string[] downclues;
    }
    /// <summary>
    /// One entry per puzzle, 19*19 = 361 in all; the quest checks index them as 19 rows of 19, so
    /// row r, column c sits at r*19+c.
    /// </summary>
    private puzzleData[] puzzledata = new puzzleData[19 * 19];

    /// <summary>
    /// Daily counterparts of the three main arrays, written only by setupDailyDiamonds and read
    /// while FrontEnd.comp.DoingDailyDiamond is true.
    /// </summary>
    private char[] DDgridLetters = new char[11 * 19 * 11 * 19];
    private char[] DDgridShape = new char[11 * 19 * 11 * 19];
    private puzzleData[] DDpuzzledata = new puzzleData[19 * 19];
    /// <summary>
    /// Taken from the last NUMBEROFPUZZLES line; stays 0 if there is none or it does not parse.
    /// </summary>
    public int NumberOfDailyDiamondPuzzles;

    public struct trophyData
    {
        public int collectionnum;
        public string collectionname;
        public int trophynum;
        public int puzzlenum;
        public string word;
        public int wordnuminwholepuzzle;
    }
    /// <summary>
    /// Exactly 45 slots, so a TROPHYDATA section may hold at most 45 lines, one per slot.
    /// </summary>
    private trophyData[] trophydata = new trophyData[45];

    /// <summary>
    /// Both indexed by puzzle number 0 to 360 and filled 19 values per line of their section.
    /// </summary>
    private int[] TokenCostPerPuzzle = new int[19 * 19];
    private int[] sectionRewards = new int[19 * 19];
    /// <summary>
    /// Only 20 slots; each QUESTREWARDS line rewrites all of them.
    /// </summary>
    private int[] questRewards = new int[20];
    
    /// <summary>
    /// Static cache for getWholeNumberOfWords, shared by every instance; 0 means not yet computed.
    /// </summary>
    private static int wholenumberofwords = 0;

    /// <summary>
    /// Set in Awake, so the last instance to wake is the one comp returns.
    /// </summary>
    private static TextDataCreator m_component;

    /// <summary>
    /// Two halves of the generator state; both start at 0 and get their values from the SetSeed
    /// call in Start.
    /// </summary>
    static uint m_w = 0;
    static uint m_z = 0;

    public static TextDataCreator comp { get { return m_component; } }

    void Awake()
    {
        m_component = this;
    }
	// Use this for initialization
	void Start () {
        // Gives every puzzle room for 20 across and 20 down clues, so a count above 20 on an
        // ACROSS or DOWN line does not fit.
        for (int i = 0; i < 19 * 19; i++)
        {
            puzzledata[i].acrossclues = new string[20];
            puzzledata[i].downclues = new string[20];
            DDpuzzledata[i].acrossclues = new string[20];
            DDpuzzledata[i].downclues = new string[20];
        }
        // A fixed seed, so the reward draws repeat the same sequence each time Start runs; the
        // first GetUint call turns m_z into 36969*45 = 1663605 and m_w into 18000*123 = 2214000.
        SetSeed(123, 45);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Parses the main puzzle text section by section; each section reruns TextUtils.Lines over the
    /// whole text with a new required prefix, and its lines are taken in file order, so the k-th
    /// line of a tag belongs to puzzle k or grid run k.
    /// </summary>
    public void setupCrosswordPuzzle()
    {
        bool res = false;
        string text = Data.instance.GetText("WBCW_Puzzle");

        TextUtils.LineFilter lineFilter = new TextUtils.LineFilter();
        lineFilter.m_StartsWith.m_Require = new string[] { "ANSWERGRID" };
        // Only lines starting with ANSWERGRID pass; splitting with RemoveEmptyEntries drops empty
        // columns, so doubled tabs do not shift the fields, and column 1 must hold at least 209
        // characters.
        string[] lines = TextUtils.Lines( text, lineFilter );
        int count = 0;
        foreach (string line in lines)
        {
            string[] tabSplit = line.Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            for( int i=0; i<11*19; i++)
            {
                string letter = tabSplit[1].Substring(i, 1);
                char letterchar = letter[0];
                // Asterisks are kept; any other character is moved down by 32 ('a' - 'A'), so 'c'
                // (99) becomes 'C' (67), which means this text is expected to carry lowercase
                // letters.
                if (letterchar != '*')
                {
                    //Capitalize the character
                    letterchar = (char)(letterchar - ('a' - 'A'));
                }
                gridLetters[count * 11 * 19 + i] = letterchar;
            }
            count++;
        }

        // The same filter object is reused; only the required prefix changes between sections.
        lineFilter.m_StartsWith.m_Require = new string[] { "BLANKGRID" };

        lines = TextUtils.Lines(text, lineFilter);
        count = 0;

        foreach (string line in lines)
        {
            string[] tabSplit = line.Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < 11 * 19; i++)
            {
                string letter = tabSplit[1].Substring(i, 1);
                char letterchar = letter[0];
                gridShape[count * 11 * 19 + i] = letterchar;
            }
            count++;
        }

        lineFilter.m_StartsWith.m_Require = new string[] { "ACROSS" };

        lines = TextUtils.Lines(text, lineFilter);
        count = 0;

        foreach (string line in lines)
        {
            string[] tabSplit = line.Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            string t = tabSplit[1];
            int nclues = 0;
            // Column 1 holds the clue count and the clues follow from column 2; an unparseable
            // count gives 0 and no clues are copied, while a count of 2 copies columns 2 and 3
            // into slots 0 and 1.
            res = int.TryParse(t, out nclues);
            puzzledata[count].numacrossclues = nclues;
            for (int i = 0; i < nclues; i++)
            {
                t = tabSplit[2 + i];
                puzzledata[count].acrossclues[i] = t;
            }
            count++;
        }

        lineFilter.m_StartsWith.m_Require = new string[] { "DOWN" };

        lines = TextUtils.Lines(text, lineFilter);
        count = 0;

        foreach (string line in lines)
        {
            string[] tabSplit = line.Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            string t = tabSplit[1];
            int nclues = 0;
            res = int.TryParse(t, out nclues);
            puzzledata[count].numdownclues = nclues;
            for (int i = 0; i < nclues; i++)
            {
                t = tabSplit[2 + i];
                puzzledata[count].downclues[i] = t;
            }
            count++;
        }

        int trophynum = 0;
        lineFilter.m_StartsWith.m_Require = new string[] { "TROPHYDATA" };

        lines = TextUtils.Lines(text, lineFilter);

        foreach (string line in lines)
        {
            // Trophy slots fill in file order from 0: column 1 is the collection number, column 2
            // its name, column 3 the puzzle number and column 4 the word, with a failed number
            // parse leaving 0.
            string[] tabSplit = line.Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            string t = tabSplit[1];
            res = int.TryParse(t, out trophydata[trophynum].collectionnum);
            trophydata[trophynum].collectionname = tabSplit[2];
            trophydata[trophynum].trophynum = trophynum;
            t = tabSplit[3];
            res = int.TryParse(t, out trophydata[trophynum].puzzlenum);
            trophydata[trophynum].word = tabSplit[4];

            trophynum++;
        }

        count = 0;
        lineFilter.m_StartsWith.m_Require = new string[] { "TOKENCOST" };

        lines = TextUtils.Lines(text, lineFilter);

        foreach (string line in lines)
        {
            string[] tabSplit = line.Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            // count keeps running across lines, so the second TOKENCOST line fills indices 19 to
            // 37 and 19 lines cover all 361 puzzles; SECTIONREWARDS below works the same way.
            for (int i = 0; i < 19; i++)
            {
                string t = tabSplit[1 + i];
                res = int.TryParse(t, out TokenCostPerPuzzle[count] );
                count++;
            }
            
        }

        count = 0;
        lineFilter.m_StartsWith.m_Require = new string[] { "SECTIONREWARDS" };

        lines = TextUtils.Lines(text, lineFilter);

        foreach (string line in lines)
        {
            string[] tabSplit = line.Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < 19; i++)
            {
                string t = tabSplit[1 + i];
                res = int.TryParse(t, out sectionRewards[count]);
                count++;
            }
        }

        // Unlike the two sections above, the index restarts at 0 on every line, so the last
        // QUESTREWARDS line decides all 20 rewards.
        lineFilter.m_StartsWith.m_Require = new string[] { "QUESTREWARDS" };

        lines = TextUtils.Lines(text, lineFilter);

        foreach (string line in lines)
        {
            string[] tabSplit = line.Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < 20; i++)
            {
                string t = tabSplit[1 + i];
                res = int.TryParse(t, out questRewards[i]);
            }

        }

        // Trophy i always gets i here, whatever the TROPHYDATA lines contained.
        for (int i = 0; i < 45; i++)
        {
            trophydata[i].wordnuminwholepuzzle = i;
        }
    }

    /// <summary>
    /// Mirrors setupCrosswordPuzzle for the daily text and the DD arrays, but reads no trophy, cost
    /// or reward sections and adds the NUMBEROFPUZZLES count.
    /// </summary>
    public void setupDailyDiamonds()
    {
        bool res = false;
        string text = Data.instance.GetText("WBCW_DailyDiamonds");

        TextUtils.LineFilter lineFilter = new TextUtils.LineFilter();
        lineFilter.m_StartsWith.m_Require = new string[] { "ANSWERGRID" };
        string[] lines = TextUtils.Lines( text, lineFilter );
        int count = 0;
        foreach (string line in lines)
        {
            string[] tabSplit = line.Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            for( int i=0; i<11*19; i++)
            {
                string letter = tabSplit[1].Substring(i, 1);
                char letterchar = letter[0];
                if (letterchar != '*')
                {
                    //Capitalize the character
                    letterchar = (char)(letterchar - ('a' - 'A'));
                }
                DDgridLetters[count * 11 * 19 + i] = letterchar;
            }
            count++;
        }


        lineFilter.m_StartsWith.m_Require = new string[] { "BLANKGRID" };

        lines = TextUtils.Lines(text, lineFilter);
        count = 0;

        foreach (string line in lines)
        {
            string[] tabSplit = line.Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < 11 * 19; i++)
            {
                string letter = tabSplit[1].Substring(i, 1);
                char letterchar = letter[0];
                DDgridShape[count * 11 * 19 + i] = letterchar;
            }
            count++;
        }

        lineFilter.m_StartsWith.m_Require = new string[] { "ACROSS" };

        lines = TextUtils.Lines(text, lineFilter);
        count = 0;

        foreach (string line in lines)
        {
            string[] tabSplit = line.Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            string t = tabSplit[1];
            int nclues = 0;
            res = int.TryParse(t, out nclues);
            DDpuzzledata[count].numacrossclues = nclues;
            for (int i = 0; i < nclues; i++)
            {
                t = tabSplit[2 + i];
                DDpuzzledata[count].acrossclues[i] = t;
            }
            count++;
        }

        lineFilter.m_StartsWith.m_Require = new string[] { "DOWN" };

        lines = TextUtils.Lines(text, lineFilter);
        count = 0;

        foreach (string line in lines)
        {
            string[] tabSplit = line.Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            string t = tabSplit[1];
            int nclues = 0;
            res = int.TryParse(t, out nclues);
            DDpuzzledata[count].numdownclues = nclues;
            for (int i = 0; i < nclues; i++)
            {
                t = tabSplit[2 + i];
                DDpuzzledata[count].downclues[i] = t;
            }
            count++;
        }


 

        lineFilter.m_StartsWith.m_Require = new string[] { "NUMBEROFPUZZLES" };

        lines = TextUtils.Lines(text, lineFilter);
        count = 0;

        foreach (string line in lines)
        {
            string[] tabSplit = line.Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            string t = tabSplit[1];
            // Every matching line overwrites the count, so the last one wins.
            res = int.TryParse(t, out NumberOfDailyDiamondPuzzles);
        }
    }
    /// <summary>
    /// An index at or beyond 11*19*11*19 = 43681 yields 'A' without touching the arrays; otherwise
    /// the mode flag decides which grid is read.
    /// </summary>
    public char getLetter(int num)
    {
        if (num >= 11 * 19 * 11 * 19)
        {
            return 'A';
        }
        else
        {
            if (FrontEnd.comp.DoingDailyDiamond)
            {
                return DDgridLetters[num];
            }
            else
            {
                return gridLetters[num];
            }
        }
    }

    /// <summary>
    /// Same bounds rule as getLetter, with '-' as the fallback character.
    /// </summary>
    public char getGridShapeCharacter(int num)
    {
        if (num >= 11 * 19 * 11 * 19)
        {
            return '-';
        }
        else
        {
            if (FrontEnd.comp.DoingDailyDiamond)
            {
                return DDgridShape[num];
            }
            else
            {
                return gridShape[num];
            }
        }
    }

    /// <summary>
    /// Returns the first ACROSS entry of the chosen puzzle exactly as stored, number prefix
    /// included.
    /// </summary>
    public string getName( int puzzle)
    {

        if (FrontEnd.comp.DoingDailyDiamond)
        {
            return DDpuzzledata[puzzle].acrossclues[0];
        }
        else
        {
            return puzzledata[puzzle].acrossclues[0];
        }
    }

    /// <summary>
    /// Finds a clue by comparing its first two characters with the number: single digits get a
    /// trailing dot, so 5 becomes "5." while 12 stays "12". On a match the prefix is cut off, two
    /// characters for "5.Clue" and three for "12.Clue", giving "Clue" in both cases.
    /// </summary>
    public string getAcrossClueFromClueNumber(int puzzle, int number)
    {
        string numstring = number.ToString();
        if (number < 10)
        {
            numstring = numstring + ".";
        }
        if (FrontEnd.comp.DoingDailyDiamond)
        {
            for (int i = 0; i < DDpuzzledata[puzzle].numacrossclues; i++)
            {
                string s = DDpuzzledata[puzzle].acrossclues[i];
                // Every stored clue has to be at least two characters long for this two-character
                // cut.
                s = s.Substring(0, 2);
                if (numstring.Equals(s))
                {
                    //now work out if its a 01. or 11. (lone 1 vs lone 2) 
                    s = DDpuzzledata[puzzle].acrossclues[i];
                    if (number < 10)
                    {
                        s = s.Substring(2, s.Length - 2);
                    }
                    else
                    {
                        s = s.Substring(3, s.Length - 3);
                    }

                    return s;
                }

            }
        }
        else
        {
            for (int i = 0; i < puzzledata[puzzle].numacrossclues; i++)
            {
                string s = puzzledata[puzzle].acrossclues[i];
                s = s.Substring(0, 2);
                if (numstring.Equals(s))
                {
                    //now work out if its a 01. or 11. (lone 1 vs lone 2) 
                    s = puzzledata[puzzle].acrossclues[i];
                    if (number < 10)
                    {
                        s = s.Substring(2, s.Length - 2);
                    }
                    else
                    {
                        s = s.Substring(3, s.Length - 3);
                    }

                    return s;
                }

            }
        }
        // Reached when no clue starts with the number, which includes every number of three or
        // more digits, since its string can never equal a two-character prefix.
        return "ERROR";
    }


    /// <summary>
    /// Same matching and trimming as getAcrossClueFromClueNumber, applied to the down clues.
    /// </summary>
    public string getDownClueFromClueNumber(int puzzle, int number)
    {
        string numstring = number.ToString();
        if (number < 10)
        {
            numstring = numstring + ".";
        }
        if (FrontEnd.comp.DoingDailyDiamond)
        {
            for (int i = 0; i < DDpuzzledata[puzzle].numdownclues; i++)
            {
                string s = DDpuzzledata[puzzle].downclues[i];
                s = s.Substring(0, 2);
                if (numstring.Equals(s))
                {
                    //now work out if its a 01. or 11. (lone 1 vs lone 2) 
                    s = DDpuzzledata[puzzle].downclues[i];
                    if (number < 10)
                    {
                        s = s.Substring(2, s.Length - 2);
                    }
                    else
                    {
                        s = s.Substring(3, s.Length - 3);
                    }

                    return s;
                }

            }
        }
        else
        {
            for (int i = 0; i < puzzledata[puzzle].numdownclues; i++)
            {
                string s = puzzledata[puzzle].downclues[i];
                s = s.Substring(0, 2);
                if (numstring.Equals(s))
                {
                    //now work out if its a 01. or 11. (lone 1 vs lone 2) 
                    s = puzzledata[puzzle].downclues[i];
                    if (number < 10)
                    {
                        s = s.Substring(2, s.Length - 2);
                    }
                    else
                    {
                        s = s.Substring(3, s.Length - 3);
                    }

                    return s;
                }

            }
        }
        return "ERROR";
    }

    /// <summary>
    /// A puzzle's word count is its across count plus its down count, taken from the set the mode
    /// flag selects.
    /// </summary>
    public int getNumWords(int puzzle)
    {
        if (FrontEnd.comp.DoingDailyDiamond)
        {
            return (DDpuzzledata[puzzle].numacrossclues + DDpuzzledata[puzzle].numdownclues);
        }
        else
        {
            return (puzzledata[puzzle].numacrossclues + puzzledata[puzzle].numdownclues);
        }
    }

    public int getWholeNumberOfWords()
    {
        // Computed once and kept in the static cache, and a total of 0 is recomputed on every
        // call; the sum uses whichever set the mode flag selected at the time it was computed.
        if (wholenumberofwords <= 0)
        {
            wholenumberofwords = 0;
            for (int i = 0; i < 19 * 19; i++)
            {
                wholenumberofwords = wholenumberofwords + getNumWords(i);
            }
        }
        return wholenumberofwords;
    }

    public string getTrophyWord(int wordNum)
    {
        return trophydata[wordNum].word;
    }
    /// <summary>
    /// Copies the word while dropping every '^', so BIG^TOP becomes BIGTOP.
    /// </summary>
    public string getTrophyWordNoSpaces(int wordNum)
    {
        string oldword = getTrophyWord(wordNum);
        string newword = string.Empty;

        for (int i = 0; i < oldword.Length; i++)
        {
            string s = oldword.Substring(i, 1);
            if (!(s == "^"))
            {
                newword +=s;
            }
        }

        return newword;
    }

    /// <summary>
    /// Returns the index of the first trophy whose word equals the given one exactly, or -1 in
    /// daily mode, when nothing matches, or when PlayerProgress reports that trophy as owned (value
    /// 1).
    /// </summary>
    public int IsWordATrophyWord(string word)
    {
        if (FrontEnd.comp.DoingDailyDiamond)
        {
            return -1;
        }
        for (int i = 0; i < 45; i++)
        {
            if (word == trophydata[i].word)
            {
                if (PlayerProgress.GetDoesPlayerOwnTrophy(i) == 1)
                {
                    //they already have this one
                    return -1;
                }
                else
                {
                    return i;
                }
            }
        }
        return -1;
    }

    public string GetTrophyCollectionName(int tNum)
    {
        return trophydata[tNum].collectionname;
    }

    public int getTokenCost( int puzzle )
    {
        return TokenCostPerPuzzle[puzzle];
    }

    /// <summary>
    /// In daily mode the table is ignored: 1 when the player holds 20 tokens or fewer, else a
    /// random multiple of 10 from 100 up when coins are under 1000 (a draw of 7 gives 7*10+100 =
    /// 170), else 30 or 40 from a draw of 0 or 1.
    /// </summary>
    public int getSectionReward(int puzzle)
    {
        if (FrontEnd.comp.DoingDailyDiamond)
        {
            if (PlayerProgress.GetTokens() <= 20)
            {
                return 1;
            }
            else if (PlayerProgress.GetCoins() < 1000)
            {
                int retval = GetIntRandomRange(0, 15);
                retval = retval * 10;
                retval = retval + 100;

                return retval;
            }
            else
            {
                int retval  = GetIntRandomRange(0, 2);
                retval = retval * 10;
                retval = retval + 30;

                return retval;
            }
        }
        // Outside daily mode the value read from SECTIONREWARDS is returned.
        return sectionRewards[puzzle];
    }

    public int getQuestReward(int questGroup)
    {
        return questRewards[questGroup];
    }

    /// <summary>
    /// Returns false only when what remains cannot meet the required amount; types with no check
    /// here, and any type not listed, are always valid.
    /// </summary>
    public bool checkValidQuest(Quests.questType qt, int required, string subtype)
    {
        switch (qt)
        {
            case Quests.questType.FINDXWORDS:
                {
                    break;
                }
            case Quests.questType.USEREVEALALETTER:
                {
                    break;
                }
            case Quests.questType.PLAYFORXMOREMINUTES:
                {
                    break;
                }
            case Quests.questType.FINDXHORIZONTAL:
                {
                    break;
                }
            case Quests.questType.FINDXVERTICAL:
                {
                    break;
                }
            case Quests.questType.EARNXCOINS:
                {
                    break;
                }
            case Quests.questType.FINDXYLETTERINAROW:
                {
                    break;
                }
            case Quests.questType.FINDXHORIZONTALINAROW:
                {
                    break;
                }
            case Quests.questType.FINDXWORDSWITHYINTHEM:
                {
                    break;
                }
            case Quests.questType.FINDXVERTICALINAROW:
                {
                    break;
                }
            case Quests.questType.FINDWORDBEGINNINGWITH:
                {
                    break;
                }
            case Quests.questType.FINDWORDENDINGWITH:
                {
                    break;
                }
            case Quests.questType.FINDWORDSTARTANDENDWITH:
                {
                    break;
                }
            case Quests.questType.COMPLETETHEMEDSECTION:
                {
                    //can't do more sections than are left to do
                    int countremaining = PlayerProgress.MAXMINIPUZZLES - PlayerProgress.GetNumberOfSectionsCompleted();
                    // For example, if MAXMINIPUZZLES minus the completed sections leaves 2 and the
                    // quest asks for 3, the quest is rejected.
                    if (countremaining < required)
                    {
                        //cant do more sections than are left
                        return false;
                    }
                    break;
                }
            case Quests.questType.USEREMOVELETTERS:
                {
                    //how many sections uncompleted?
                    int countremaining = PlayerProgress.MAXMINIPUZZLES - PlayerProgress.GetNumberOfSectionsCompleted();
                    if (countremaining < required)
                    {
                        //cant do more sections than are left
                        return false;
                    }
                    break;
                }
            case Quests.questType.FINDATROPHY:
                {
                    //how many trophies missing
                    int countremaining = 45 - PlayerProgress.GetNumberOfTrophiesOwned();
                    if (countremaining < required)
                    {
                        return false;
                    }
                    break;
                }
            case Quests.questType.COMPLETEATROPHYSET:
                {
                    //have to find out how many trophysets haven't been completed
                    int uncompletedcountsets= 0;
                    int tnum = 0;
                    // Trophies form 15 sets of three, set i holding trophies 3i to 3i+2 (set 2 is
                    // 6, 7 and 8); the break stops at the first unowned trophy, so each incomplete
                    // set is counted once.
                    for (int i = 0; i < 15; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            tnum = i * 3 + j;
                            if (PlayerProgress.GetDoesPlayerOwnTrophy(tnum) != 1)
                            {
                                uncompletedcountsets++;
                                break;
                            }

                        }
                    }
                    if (uncompletedcountsets < required)
                    {
                        return false;
                    }
                    break;
                }
            case Quests.questType.COMPLETETOPROW:
                {
                    int completedsections = 0;

                    // Status 2 counts as completed; a row or column quest stays valid while any of
                    // its 19 puzzles has another status.
                    for (int i = 0; i < 19; i++)
                    {
                        //puzzles 0-18
                        if (PlayerProgress.GetStatusOfThisPuzzle(i) == 2)
                        {
                            completedsections++;
                        }
                    }

                    if (completedsections == 19)
                    {
                        //only valid quest if not completed
                        return false;
                    }
                    break;
                }
            case Quests.questType.COMPLETEBOTTOMROW:
                {
                    int completedsections = 0;

                    for (int i = 342; i < 361; i++)
                    {
                        //puzzles 342-360 row bottom
                        if (PlayerProgress.GetStatusOfThisPuzzle(i) == 2)
                        {
                            completedsections++;
                        }
                    }

                    if (completedsections == 19)
                    {
                        //only valid quest if not completed
                        return false;
                    }
                    break;
                }
            case Quests.questType.COMPLETELEFTCOLUMN:
                {
                    int completedsections = 0;

                    for (int i = 0; i < 19; i++)
                    {
                        //puzzles 0, 19, 38 etc column left
                        if (PlayerProgress.GetStatusOfThisPuzzle(i*19) == 2)
                        {
                            completedsections++;
                        }
                    }

                    if (completedsections == 19)
                    {
                        //only valid quest if not completed
                        return false;
                    }
                    break;
                }
            case Quests.questType.COMPLETERIGHTCOLUMN:
                {
                    int completedsections = 0;

                    // Row i of the right column is puzzle i*19+18, so i = 1 gives 37.
                    for (int i = 0; i < 19; i++)
                    {
                        //puzzles 18, 37, 56 etc column right
                        if (PlayerProgress.GetStatusOfThisPuzzle((i*19)+18) == 2)
                        {
                            completedsections++;
                        }
                    }

                    if (completedsections == 19)
                    {
                        //only valid quest if not completed
                        return false;
                    }
                    break;
                }
        }
        return true;
    }

    /// <summary>
    /// Zero arguments are skipped and leave that half of the state as it was, since a half set to 0
    /// would stay 0 through GetUint.
    /// </summary>
    public static void SetSeed(uint u, uint v)
    {
        if (u != 0) m_w = u;
        if (v != 0) m_z = v;
    }

    /// <summary>
    /// Sets only m_w and, unlike the two-argument form, accepts 0.
    /// </summary>
    public static void SetSeed(uint u)
    {
        m_w = u;
    }

    public static double GetUniform()
    {
        // 0 <= u < 2^32
        uint u = GetUint();
        // The magic number below is 1/(2^32 + 2).
        // The result is strictly between 0 and 1.
        return (u + 1.0) * 2.328306435454494e-10;
    }

    /// <summary>
    /// Scales a uniform draw between start and end and truncates toward zero; with start 0 and end
    /// 2 a draw below 0.5 gives 0 and one above gives 1.
    /// </summary>
    public static int GetIntRandomRange(int start, int end)
    {
        float u = (float)GetUniform();
        return (int)(start + (end - start) * u);
    }


    // This is the heart of the generator.
    // It uses the multiply-with-carry (MWC) algorithm to produce an unsigned integer.
    private static uint GetUint()
    {
        // Each half multiplies its low 16 bits and adds its high 16 bits as the carry; the result
        // puts m_z in the upper 16 bits and adds m_w.
        m_z = 36969 * (m_z & 65535) + (m_z >> 16);
        m_w = 18000 * (m_w & 65535) + (m_w >> 16);
        return (m_z << 16) + m_w;
    }
}
