/*
 * Loads achievement definitions from a tab-separated text asset into a fixed array, then compares
 * the player's counters from PlayerProgress against each entry's target. setupAchievements must
 * run first. getAchievementPerCent fills a static table of progress percentages for the first ten
 * entries, and seeIfAchievement marks newly reached entries as won and queues a popup for each.
 * The last component to run Awake becomes the static comp instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class Achievements : MonoBehaviour
{
	/// <summary>
	/// Filled in row order by setupAchievements; the index is the achievement id passed to
	/// PlayerProgress.GetAchievementWon and SetAchievementWon.
	/// </summary>
	public achievementData[] achievements = new achievementData[PlayerProgress.MAXACHIEVEMENTS];
	
    string questinfostring;

	/// <summary>
	/// Set by seeIfAchievement to the index of the last entry it awarded, and reset to 0 at the
	/// start of each call.
	/// </summary>
	public int whichAchievement;
	
	/// <summary>
	/// Whole-number progress for entries 0 to 9, capped at 100; it is static, so entries with an
	/// unknown type keep their earlier value.
	/// </summary>
	public static int[] achievementPerCent = new int[10];


    static Dictionary<string, int> fw;
	
	// A singleton instance of our object
	static Achievements m_component = null;
	   /// <summary>
    /// Singleton instance
    /// </summary>
    public static Achievements comp
    {
        get { return m_component; }
    }

	public enum achievementType {
        /// <summary>
        /// Used when a row's type name matches no case below; both check loops skip such entries.
        /// </summary>
        INVALIDTYPE,
		COMPLETEXSECTIONS,
		FINDXWORDS,
		FINDSTARTLETTERA,
		FIND3LETTERWORDS,
        FIND11LETTERWORDS,
  	  	FINDENDLETTERE,
	}

	/// <summary>
	/// One data row; num is the target count that the player's counter for type must reach.
	/// </summary>
	public struct achievementData {
		public achievementType type;
		public string title;
		public string task1;
		public string task2;
		public string word;
		public int num;
	}
		

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
		// Sets up the singleton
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
	/// Columns 1 to 6 of each line give the type name, title, two task strings, word and target;
	/// column 0 is not read.
	/// </summary>
	public void setupAchievements()
	{
		bool parsed = false;

		string alldata = Data.instance.GetText("WBCW_Achievements");
		
		Dravevia.TextUtils.LineFilter lf = new Dravevia.TextUtils.LineFilter();
		lf.m_StartsWith.m_Require = new string[] { "#" };
		
		string[] lines = Dravevia.TextUtils.Lines(alldata, lf);

		int loop = 0;
		
		foreach (var s in lines)
		{
			// Empty cells are dropped, so later columns shift left; a line with fewer than seven
			// non-empty cells throws when indexed.
			string[] columns = s.Split(new char[] { '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
			
			achievementType type = achievementType.INVALIDTYPE;

			switch (columns[1]) {
				case "COMPLETEXSECTIONS":
					type = achievementType.COMPLETEXSECTIONS;
					break;
				case "FINDXWORDS":
					type = achievementType.FINDXWORDS;
					break;
				case "FINDSTARTLETTERA":
					type = achievementType.FINDSTARTLETTERA;
					break;
				case "FIND3LETTERWORDS":
					type = achievementType.FIND3LETTERWORDS;
					break;
			case "FIND11LETTERWORDS":
				type = achievementType.FIND11LETTERWORDS;
				break;

					case "FINDENDLETTERE":
              type = achievementType.FINDENDLETTERE;
					break;

				default:
					break;
			}

			achievements[loop].type = type;
			achievements[loop].title = columns[2];
			achievements[loop].task1 = columns[3];
			achievements[loop].task2 = columns[4];
			achievements[loop].word = columns[5];
			// A non-numeric target leaves num at 0.
			parsed = int.TryParse(columns[6], out achievements[loop].num);

			// Nothing bounds loop, so the asset must hold no more rows than
			// PlayerProgress.MAXACHIEVEMENTS.
			loop++;
		}
	}

	public void getAchievementPerCent()
	{
		// Every branch increments loop once, so it always equals i, and entries 0 to 9 must exist.
		int loop=0;

		for(int i=0;i<10;i++) {
			switch(achievements[loop].type) {
			case achievementType.COMPLETEXSECTIONS:
				int val = PlayerProgress.GetNumberOfSectionsCompleted ();
				int max = achievements[loop].num;
				// Multiplying before dividing keeps integer precision: 7 of a target of 20 gives
				// 700 / 20 = 35, whereas 7 / 20 * 100 would give 0.
				achievementPerCent[i] = ((val*100)  / max);
				loop++;
				break;
			case achievementType.FINDXWORDS:
				val = PlayerProgress.GetNumberOfWordsFound ();
				max = achievements[loop].num;
				achievementPerCent[i] = ((val*100)  / max);
				loop++;
				break;
			case achievementType.FINDSTARTLETTERA:
				val = PlayerProgress.GetNumberOfWordsFoundStartingWithA ();
				max = achievements[loop].num;
				achievementPerCent[i] = ((val*100)  / max);
				loop++;
				break;
			case achievementType.FIND3LETTERWORDS:
				val = PlayerProgress.GetNumberOf3LetterWordsFound ();
				max = achievements[loop].num;
				achievementPerCent[i] = ((val*100)  / max);
				loop++;
				break;
			case achievementType.FIND11LETTERWORDS:
				val = PlayerProgress.GetNumberOf11LetterWordsFound ();
				max = achievements[loop].num;
				achievementPerCent[i] = ((val*100)  / max);
				loop++;
				break;
			case achievementType.FINDENDLETTERE:
				val = PlayerProgress.GetNumberOfWordsFoundEndE ();
				max = achievements[loop].num;
				achievementPerCent[i] = ((val*100)  / max);
				loop++;
				break;
			default:
				loop++;
				break;
				}
			// Progress past the target reads as full: 30 of 20 gives 150, which is clamped to 100.
			if (achievementPerCent[i] > 100) achievementPerCent[i] = 100;
			
		}
	}

	/// <summary>
	/// For each of entries 0 to 9 not yet won whose counter has reached its target, records the win
	/// before queuing that type's popup, so later calls skip it; several entries can be awarded in
	/// one call.
	/// </summary>
	public void seeIfAchievement(string word)
	{
		int loop=0;
		
		whichAchievement = 0;

		for(int i=0;i<10;i++) {
			switch(achievements[loop].type) {
			case achievementType.FINDXWORDS:
				if ((PlayerProgress.GetAchievementWon (loop) == 0)  &&  (PlayerProgress.GetNumberOfWordsFound () >= achievements [loop].num)) {
					PlayerProgress.SetAchievementWon (loop);
					whichAchievement = loop;
					Popup.comp.QueueAPopup (Popup.popupid.ACHIEVEMENT_X_WORDS_FOUND, false);
				}
				loop++;
				break;

			case achievementType.COMPLETEXSECTIONS:
				if ((PlayerProgress.GetAchievementWon (loop) == 0)  &&  (PlayerProgress.GetNumberOfSectionsCompleted () >= achievements [loop].num)) {
					PlayerProgress.SetAchievementWon (loop);
					whichAchievement = loop;
					Popup.comp.QueueAPopup (Popup.popupid.ACHIEVEMENT_X_SECTIONS_FOUND, false);
				}
				loop++;
				break;

			case achievementType.FINDSTARTLETTERA:
				if ((PlayerProgress.GetAchievementWon (loop) == 0)  &&  (PlayerProgress.GetNumberOfWordsFoundStartingWithA () >= achievements [loop].num)) {
					PlayerProgress.SetAchievementWon (loop);
					whichAchievement = loop;
					Popup.comp.QueueAPopup (Popup.popupid.ACHIEVEMENT_STARTWITHA, false);
				}
				loop++;
				break;
			case achievementType.FIND3LETTERWORDS:
				if ((PlayerProgress.GetAchievementWon (loop) == 0)  &&  (PlayerProgress.GetNumberOf3LetterWordsFound () >= achievements [loop].num)) {
					PlayerProgress.SetAchievementWon (loop);
					whichAchievement = loop;
					Popup.comp.QueueAPopup (Popup.popupid.ACHIEVEMENT_3LETTERS, false);
				}
				loop++; 
				break;
			case achievementType.FIND11LETTERWORDS:
				if ((PlayerProgress.GetAchievementWon (loop) == 0)  &&  (PlayerProgress.GetNumberOf11LetterWordsFound () >= achievements [loop].num)) {
					PlayerProgress.SetAchievementWon (loop);
					whichAchievement = loop;
					Popup.comp.QueueAPopup (Popup.popupid.ACHIEVEMENT_11LETTERS, false);
				}
				loop++; 
				break;
			case achievementType.FINDENDLETTERE:
				if ((PlayerProgress.GetAchievementWon (loop) == 0)  &&  (PlayerProgress.GetNumberOfWordsFoundEndE () >= achievements [loop].num)) {
					PlayerProgress.SetAchievementWon (loop);
					whichAchievement = loop;
					Popup.comp.QueueAPopup (Popup.popupid.ACHIEVEMENT_ENDWITHE, false);
				}
				loop++; 
				break;
				
			default:
				loop++;
				break;
			}
		}
	}
	
}
