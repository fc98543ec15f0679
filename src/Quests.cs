/*
 * Loads quest definitions from a tab-separated text table into a fixed array and advances the
 * player's stored progress on each quest as game events arrive. Quests are indexed as
 * group*3+slot, and a stored progress of 65535 marks a beaten quest. The current group is the
 * first whose three quests are not all beaten; every handler finds it first with
 * findFirstNonCompleteQuestGroup. Word finds go through DealWithQuestsAfterWordFound, other events
 * through EventHappened, and timed play through QuestTimeProgressed. Each of these writes progress
 * through SetQuestProgressed (popup and sound), SetQuestProgressedNoInfo (silent) or
 * SetQuestBeaten, and questdata keeps its default entries until setupQuests has filled it.
 */
using UnityEngine;











public class Quests : MonoBehaviour {
	/// <summary>
	/// Text of the quest just beaten, built in SetQuestBeaten and read back through
	/// GetQuestInfoString.
	/// </summary>
	private string questinfostring;
	/// <summary>
	/// Text of the quest whose progress last changed, refreshed by both progress setters and read
	/// back through GetQuestProgressInfoString.
	/// </summary>
	private string questprogressinfostring;
	/// <summary>
	/// setupQuests fills these values from column 3 of the table by exact name; any unmatched name
	/// becomes INVALIDTYPE, which no progress handler reacts to.
	/// </summary>
	public enum questType {
		INVALIDTYPE,FINDXHORIZONTAL,FINDXVERTICAL,FINDXWORDS,FINDWORDBEGINNINGWITH,FINDWORDENDINGWITH,FINDWORDSTARTANDENDWITH,
		COMPLETETHEMEDSECTION,FINDATROPHY,COMPLETEATROPHYSET,USEREMOVELETTERS,COMPLETETOPROW,COMPLETEBOTTOMROW,
		COMPLETELEFTCOLUMN,COMPLETERIGHTCOLUMN,USEREVEALALETTER,PLAYFORXMOREMINUTES,FINDXHORIZONTALINAROW,FINDXVERTICALINAROW,EARNXCOINS,
		FINDXYLETTERINAROW,FINDXWORDSWITHYINTHEM
};
	
	/// <summary>
	/// One row of the quest table. M1 is the target that progress is compared with; M2 is used only
	/// by FINDXYLETTERINAROW, as the required word length. The first character of subtype is the
	/// letter used by the letter-based quests.
	/// </summary>
	public struct questData {
		public int slot;
		public int number;
		public questType type;
		public string subtype;
		public string title;
		public int M1;
		public int M2;
};



	/// <summary>
	/// Indexed as group*3+slot, so each group of three quests fills three adjacent entries.
	/// </summary>
	private questData[] questdata = new questData[PlayerProgress.MAXQUESTS];



	static Quests m_component = null;
	
	/// <summary>
	/// Set in Awake; the progress setters also reach this object through it.
	/// </summary>
	public static Quests comp
	{
		get {
			return m_component;
		}
	}



	// Use this for initialization
	void Awake(){
		m_component = this;
	}
	
	void Start () {
		// Marks every entry with number -1 until setupQuests overwrites the numbers.
		for (int i=0;i<PlayerProgress.MAXQUESTS;i++) {questdata[i].number=-1;}
	}
	
	void Update () {
	}

	public void setupQuests(){
		bool isConvertible =false;
		
		string questsText = Data.instance.GetText ("WBCW_Quests");
		var options = new Dravevia.TextUtils.LineFilter {
									m_StartsWith = {
										m_Require = new string[]{"#"}
									}
								};
		// Only the lines that Lines passes through the '#' start-of-line filter become quest rows.
		string[] rows = Dravevia.TextUtils.Lines (questsText,options);

		int cnt = 0;
		foreach (string row in rows) {
			// RemoveEmptyEntries drops empty cells, so a blank cell shifts every later column
			// left. Columns 1 to 7 are read and column 0 is ignored, so a row with fewer than
			// eight cells throws IndexOutOfRangeException. Rows are stored in file order at cnt,
			// not by their slot or number, so the file order has to match the group*3+slot layout,
			// and more rows than MAXQUESTS overflow the array.
			string[] columns = row.Split (new char[]{'\t'}, System.StringSplitOptions.RemoveEmptyEntries);
			// The TryParse results are not checked; a cell that fails to parse leaves 0 in the
			// field.
			isConvertible=int.TryParse (columns [1],out questdata[cnt].slot);
			isConvertible=int.TryParse (columns [2],out questdata[cnt].number);			
				questType qtype=questType.INVALIDTYPE;
					switch (columns[3]) {
					case "FINDXHORIZONTAL":
						qtype=questType.FINDXHORIZONTAL;
						break;
					case "FINDXVERTICAL":
						qtype=questType.FINDXVERTICAL;
						break;
					case "FINDXWORDS":
						qtype=questType.FINDXWORDS;
						break;
					case "FINDWORDBEGINNINGWITH":
						qtype=questType.FINDWORDBEGINNINGWITH;
						break;
					case "FINDWORDENDINGWITH":
						qtype=questType.FINDWORDENDINGWITH;
						break;
					case "FINDWORDSTARTANDENDWITH":
						qtype=questType.FINDWORDSTARTANDENDWITH;
						break;
					case "COMPLETETHEMEDSECTION":
						qtype=questType.COMPLETETHEMEDSECTION;
						break;
					case "FINDATROPHY":
						qtype=questType.FINDATROPHY;
						break;
					case "USEREVEALALETTER":
						qtype=questType.USEREVEALALETTER;
						break;
					case "USEREMOVELETTERS":
						qtype=questType.USEREMOVELETTERS;
						break;
					case "PLAYFORXMOREMINUTES":
						qtype=questType.PLAYFORXMOREMINUTES;
						break;
					case "FINDXYLETTERINAROW":
						qtype=questType.FINDXYLETTERINAROW;
						break;
					case "FINDXWORDSWITHYINTHEM":
						qtype=questType.FINDXWORDSWITHYINTHEM;
						break;
					case "COMPLETEATROPHYSET":
						qtype=questType.COMPLETEATROPHYSET;
						break;
					case "FINDXHORIZONTALINAROW":
						qtype=questType.FINDXHORIZONTALINAROW;
						break;
					case "FINDXVERTICALINAROW":
						qtype=questType.FINDXVERTICALINAROW;
						break;
					case "COMPLETETOPROW":
						qtype=questType.COMPLETETOPROW;
						break;
					case "COMPLETEBOTTOMROW":
						qtype=questType.COMPLETEBOTTOMROW;
						break;
					case "COMPLETELEFTCOLUMN":
						qtype=questType.COMPLETELEFTCOLUMN;
						break;
					case "COMPLETERIGHTCOLUMN":
						qtype=questType.COMPLETERIGHTCOLUMN;
						break;
					case "EARNXCOINS":
						qtype=questType.EARNXCOINS;
						break;
					default:
						break;
					}
			questdata[cnt].type=qtype;	

			// title holds a text key, resolved later through TextHandler.GetString.
			questdata[cnt].subtype=columns[4];	
			questdata[cnt].title=columns[5];
			isConvertible=int.TryParse (columns[6],out questdata[cnt].M1);
			isConvertible=int.TryParse (columns[7],out questdata[cnt].M2);
			cnt++;
		}
		
	}


	/// <summary>
	/// Walks the groups from 0 and returns the first whose three stored progress values are not all
	/// 65535. If groups 0 to 18 are all beaten it returns 19, which every caller treats as "no
	/// quests left". Example: groups 0 and 1 are fully beaten and group 2, slot 1 holds 4, so the
	/// result is 2.
	/// </summary>
	public int findFirstNonCompleteQuestGroup(){
		//find first non-complete pack
		bool foundSomethingIncomplete = false;
		int firstNonBeatenPack = 0;
		while(!foundSomethingIncomplete){
			foundSomethingIncomplete=true;
			if(PlayerProgress.GetHasPlayerBeatenQuests(firstNonBeatenPack*3)==65535
			   && PlayerProgress.GetHasPlayerBeatenQuests(firstNonBeatenPack*3+1)==65535
				&& PlayerProgress.GetHasPlayerBeatenQuests(firstNonBeatenPack*3+2)==65535
			)
			{
				foundSomethingIncomplete=false;						
			}
			if(!foundSomethingIncomplete){
				firstNonBeatenPack++;
				// Caps the search at 19 groups so the loop ends even when every group is beaten.
				if(firstNonBeatenPack==19){
					foundSomethingIncomplete=true;
				}					
			}
		}
		return firstNonBeatenPack;
	}
	
	
	/// <summary>
	/// True when no groups are left, or when the current group's quest in this slot has progress
	/// equal to its target M1 or holds the beaten marker. Example: with M1 = 10, a stored 10 or
	/// 65535 gives true and 9 gives false.
	/// </summary>
	public bool hasPlayerBeatenQuestInSlot(int slot){
		int firstNonBeatenPack = findFirstNonCompleteQuestGroup();
		if(firstNonBeatenPack==19){return true;}
		int progress=PlayerProgress.GetHasPlayerBeatenQuests(firstNonBeatenPack*3+slot);
		int target=questdata[firstNonBeatenPack*3+slot].M1;
		if(progress==target){return true;}
		if(progress==65535){return true;}
		return false;
	}
	
	
	/// <summary>
	/// Builds the display text for a slot of the current group: the localized title plus a progress
	/// suffix. forcereportcompleted shows progress as the target, and showlastgroup steps back one
	/// group, clamped at 0. Example: progress 3 of M1 10 gives "Title (3/10)"; a target of 1 adds
	/// no suffix. The no-more-quests check runs before the step back, so once every group is beaten
	/// the message is returned even with showlastgroup.
	/// </summary>
	public string findNameofValidQuestforSlotNum(int slot, bool forcereportcompleted,bool showlastgroup){
		//find first non-complete pack
		int firstNonBeatenPack = findFirstNonCompleteQuestGroup();
		if(firstNonBeatenPack==19){
			return Dravevia.TextHandler.GetString("nomorequestsMess");
		}
		
		if(showlastgroup){
			firstNonBeatenPack--;
			if(firstNonBeatenPack<0){firstNonBeatenPack=0;}
		}
		string questname = Dravevia.TextHandler.GetString(questdata[firstNonBeatenPack*3+slot].title);
		questType qtype=questdata[firstNonBeatenPack*3+slot].type;	
		int progress=PlayerProgress.GetHasPlayerBeatenQuests(firstNonBeatenPack*3+slot);
		int target=questdata[firstNonBeatenPack*3+slot].M1;
		if(forcereportcompleted){progress=target;}
		switch(qtype){
		case questType.FINDXHORIZONTAL:
		case questType.FINDXVERTICAL:
		case questType.FINDXWORDS:
		case questType.FINDWORDBEGINNINGWITH:
		case questType.FINDWORDENDINGWITH:
		case questType.FINDWORDSTARTANDENDWITH:
		case questType.COMPLETETHEMEDSECTION:
		case questType.FINDATROPHY:
		case questType.COMPLETEATROPHYSET:
		case questType.USEREMOVELETTERS:
		case questType.COMPLETETOPROW:
		case questType.COMPLETEBOTTOMROW:
		case questType.COMPLETELEFTCOLUMN:
		case questType.COMPLETERIGHTCOLUMN:
		case questType.USEREVEALALETTER:
		case questType.FINDXHORIZONTALINAROW:
		case questType.FINDXVERTICALINAROW:
		case questType.EARNXCOINS:
		case questType.FINDXYLETTERINAROW:
		case questType.FINDXWORDSWITHYINTHEM:
			// A beaten quest displays as full, e.g. "(10/10)", instead of the raw marker.
			if (progress==65535) {progress=target;}
			if(target!=1){
				questname+=" ("+progress+"/"+target+")";
				}
				break;
		case questType.PLAYFORXMOREMINUTES:
			if (progress==65535) {progress=target;}			
			// Progress and target are shown as times. Example: 125 of 600 gives " (02:05 /
			// 10:00)".
			questname+=" ("+getTimeString(progress)+" / "+ getTimeString(target)+")";
			break;
		// INVALIDTYPE quests show the title with no suffix.
		default:
			break;
		}
		return questname;
	}
	
	
	/// <summary>
	/// Recounts progress for an edge row or column quest in the given slot, treating puzzles as a
	/// 19×19 grid: the top row is 0 to 18, the bottom row 342 to 360 (18*19 onward), the left
	/// column 19*i and the right column 19*i+18. A puzzle counts when its status is 2. The count is
	/// stored silently as it is and is not compared with M1 here.
	/// </summary>
	public void checkIfTopBottomOrSideRow(int slot){
		//need to count the number of rows completed
		int firstNonBeatenPack = findFirstNonCompleteQuestGroup();
				questType qtype=questdata[firstNonBeatenPack*3+slot].type;	
		if(qtype==questType.COMPLETETOPROW){		
			int rowsCompleted =0;
			for(int i=0;i<19;i++){
				if(PlayerProgress.GetStatusOfThisPuzzle(i)== 2){rowsCompleted++;}
			}	
			SetQuestProgressedNoInfo(firstNonBeatenPack*3+slot, rowsCompleted);
		}	
		if(qtype==questType.COMPLETEBOTTOMROW){		
			int rowsCompleted =0;
			for(int i=0;i<19;i++){
				if(PlayerProgress.GetStatusOfThisPuzzle(342+i)== 2){rowsCompleted++;}
			}	
			SetQuestProgressedNoInfo(firstNonBeatenPack*3+slot, rowsCompleted);
		}	
		if(qtype==questType.COMPLETELEFTCOLUMN){
            int colsCompleted = 0;
			for(int i=0;i<19;i++){
				if(PlayerProgress.GetStatusOfThisPuzzle(19*i)== 2){colsCompleted++;}
			}	
			SetQuestProgressedNoInfo(firstNonBeatenPack*3+slot, colsCompleted);
		}	
		if(qtype==questType.COMPLETERIGHTCOLUMN){
			int colsCompleted = 0;
			for(int i=0;i<19;i++){
				// Example: for i = 2 this checks puzzle 18+38 = 56.
				if(PlayerProgress.GetStatusOfThisPuzzle((18+19*i))== 2){colsCompleted++;}
			}
			SetQuestProgressedNoInfo(firstNonBeatenPack*3+slot, colsCompleted);
		}
	}
	
	
	

	/// <summary>
	/// Replaces any unbeaten current quest that TextDataCreator reports unfinishable with the
	/// remaining gap by a "find 20 words" quest. Only the in-memory table is changed; stored
	/// progress is kept, so it counts toward the 20, and progress already at 20 or more beats it
	/// with the next word.
	/// </summary>
	public void ensureCurrentQuestsAreBeatable(){
		int firstNonBeatenPack = findFirstNonCompleteQuestGroup();
		if(firstNonBeatenPack==19){return;}
		
		for(int rowit=0;rowit<3;rowit++) {
			questType qtype=questdata[firstNonBeatenPack*3+rowit].type;	
			int progress=PlayerProgress.GetHasPlayerBeatenQuests(firstNonBeatenPack*3+rowit);
			if(progress==65535){continue;}
			int target=questdata[firstNonBeatenPack*3+rowit].M1;
			// Remaining amount for the validity check. Example: target 10 with progress 7 gives 3.
			int gapToGo = target-progress;
			string subTypeString = questdata[firstNonBeatenPack*3+rowit].subtype;
			bool valid = TextDataCreator.comp.checkValidQuest(qtype, gapToGo, subTypeString);
			if(!valid){
				//replace it with a find X words quest (20)
				questdata[firstNonBeatenPack*3+rowit].type = questType.FINDXWORDS;
				questdata[firstNonBeatenPack*3+rowit].subtype = "NULL";
				questdata[firstNonBeatenPack*3+rowit].title = "extraquestMess";
				questdata[firstNonBeatenPack*3+rowit].M1 =20;
				questdata[firstNonBeatenPack*3+rowit].M2 =0;
			}
		}
	}

	/// <summary>
	/// Formats a count of seconds as mm:ss. Whole hours are dropped by the %3600. Example: 3725
	/// gives 125, so "02:05".
	/// </summary>
	string getTimeString(int seconds) {
		int minutesinthetime=(seconds%3600)/60;
		int secondsinthetime=(seconds%3600)%60;
		string minutesinthestring;
		if (minutesinthetime<10){minutesinthestring="0"+minutesinthetime;}
		else{minutesinthestring=""+minutesinthetime;}
		string secondsinthestring;
		if (secondsinthetime<10){secondsinthestring="0"+secondsinthetime;}
		else {secondsinthestring=""+secondsinthetime;}	
		return minutesinthestring +":"+secondsinthestring;
	}


	/// <summary>
	/// Scores the last found word against each unbeaten quest in the current group. It does nothing
	/// until AreFirstNewPuzzlesOpen returns true or after every group is beaten. Most counters are
	/// beaten only when progress equals M1 exactly, while FINDXWORDS also accepts going past it.
	/// The checks read the first character of the word and the subtype, so both must be non-empty.
	/// </summary>
	public void DealWithQuestsAfterWordFound(){
		if(!PlayerProgress.AreFirstNewPuzzlesOpen()){return;}
		int firstNonBeatenPack = findFirstNonCompleteQuestGroup();
		if(firstNonBeatenPack==19){return;}
		string wordstring = PlayerProgress.GetLastWordFoundString();
		for(int rowit=0;rowit<3;rowit++) {
			int progress=PlayerProgress.GetHasPlayerBeatenQuests(firstNonBeatenPack*3+rowit);
			if(progress==65535){continue;}
			switch(questdata[firstNonBeatenPack*3+rowit].type)
            {
			// Coins are counted in EventHappened, not on word finds.
			case questType.EARNXCOINS:
					break;
			case questType.FINDXWORDSWITHYINTHEM:
                bool found = false;
                for (int k = 0; k < wordstring.Length; k++)
                {
                    // Compares each letter of the word with the subtype's first letter. A word
                    // counts once however many times the letter appears. Example: subtype "E" and
                    // word "TREE" add 1.
                    if (wordstring.Substring(k, 1) == questdata[firstNonBeatenPack * 3 + rowit].subtype.Substring(0, 1))
                    {
                        found = true;
                    }
                }
                if(found) 
                {
                    progress++;
                    if (progress == questdata[firstNonBeatenPack * 3 + rowit].M1) { SetQuestBeaten(firstNonBeatenPack * 3 + rowit); }
                    else { SetQuestProgressed(firstNonBeatenPack * 3 + rowit, progress); }
                }
					break;
			case questType.FINDXYLETTERINAROW:
				// Counts consecutive words whose length equals M2; a word of any other length
				// resets the streak to 0. The reset is written only when the streak was non-zero,
				// so an unchanged 0 raises no popup. Example: M2 = 5 and M1 = 3, with word lengths
				// 5, 5, 4, gives 1, 2, 0.
				if(wordstring.Length==questdata[firstNonBeatenPack*3+rowit].M2){
				    progress++;
				    if (progress == questdata[firstNonBeatenPack * 3 + rowit].M1) { SetQuestBeaten(firstNonBeatenPack * 3 + rowit); }
				    else { SetQuestProgressed(firstNonBeatenPack * 3 + rowit, progress); }
				}
				else{
					if(progress!=0){
						progress=0;
						SetQuestProgressed(firstNonBeatenPack*3+rowit, progress);
					}
				}
					break;
			case questType.FINDXHORIZONTAL:
				if(PlayerProgress.GetLastWordFoundIsHoriz()){
				    progress++;
				    if (progress == questdata[firstNonBeatenPack * 3 + rowit].M1) { SetQuestBeaten(firstNonBeatenPack * 3 + rowit); }
				    else { SetQuestProgressed(firstNonBeatenPack * 3 + rowit, progress); }
				}
					break;				
			case questType.FINDXVERTICAL:
				if(!PlayerProgress.GetLastWordFoundIsHoriz()){
				    progress++;
				    if (progress == questdata[firstNonBeatenPack * 3 + rowit].M1) { SetQuestBeaten(firstNonBeatenPack * 3 + rowit); }
				    else { SetQuestProgressed(firstNonBeatenPack * 3 + rowit, progress); }
				}
					break;
			case questType.FINDXWORDS:
				progress++;
				if(progress>=questdata[firstNonBeatenPack*3+rowit].M1){SetQuestBeaten(firstNonBeatenPack*3+rowit);}
				else{SetQuestProgressed(firstNonBeatenPack*3+rowit, progress);}
					break;
			case questType.FINDWORDBEGINNINGWITH:
			    if (wordstring.Substring(0, 1) == questdata[firstNonBeatenPack * 3 + rowit].subtype.Substring(0, 1))
			    {
			        progress++;
			        if (progress == questdata[firstNonBeatenPack * 3 + rowit].M1) { SetQuestBeaten(firstNonBeatenPack * 3 + rowit); }
			        else { SetQuestProgressed(firstNonBeatenPack * 3 + rowit, progress); }
			    }
					break;								
			case questType.FINDWORDENDINGWITH:
			    if (wordstring.Substring(wordstring.Length-1, 1) == questdata[firstNonBeatenPack * 3 + rowit].subtype.Substring(0, 1))
			    {
			        progress++;
			        if (progress == questdata[firstNonBeatenPack * 3 + rowit].M1) { SetQuestBeaten(firstNonBeatenPack * 3 + rowit); }
			        else { SetQuestProgressed(firstNonBeatenPack * 3 + rowit, progress); }
			    }
					break;
			case questType.FINDWORDSTARTANDENDWITH:
				// The word must start and end with the same letter; that letter must match the
				// subtype's, or a subtype of "?" accepts any letter. Example: "ROTOR" counts for
				// "R" or "?".
				if (wordstring.Substring(0, 1) == wordstring.Substring(wordstring.Length-1, 1)) {
					if (wordstring.Substring(0, 1) == questdata[firstNonBeatenPack * 3 + rowit].subtype.Substring(0, 1) || questdata[firstNonBeatenPack * 3 + rowit].subtype.Substring(0, 1) == "?")
					{
                        progress++;
                        if (progress == questdata[firstNonBeatenPack * 3 + rowit].M1) { SetQuestBeaten(firstNonBeatenPack * 3 + rowit); }
                        else { SetQuestProgressed(firstNonBeatenPack * 3 + rowit, progress); }
					}
				}
					break;
            // Counts consecutive horizontal words; a vertical word resets the streak to 0. The
            // vertical case below mirrors this.
            case questType.FINDXHORIZONTALINAROW:
                if (PlayerProgress.GetLastWordFoundIsHoriz())
                {
                    progress++;
                    if (progress == questdata[firstNonBeatenPack * 3 + rowit].M1) { SetQuestBeaten(firstNonBeatenPack * 3 + rowit); }
                    else { SetQuestProgressed(firstNonBeatenPack * 3 + rowit, progress); }
			    }
                else { if (progress != 0) { SetQuestProgressed(firstNonBeatenPack * 3 + rowit, 0); } }
                break;
            case questType.FINDXVERTICALINAROW:
			    if(!PlayerProgress.GetLastWordFoundIsHoriz()){
				    progress++;
				    if (progress == questdata[firstNonBeatenPack * 3 + rowit].M1) { SetQuestBeaten(firstNonBeatenPack * 3 + rowit); }
				    else { SetQuestProgressed(firstNonBeatenPack * 3 + rowit, progress); }
			    }
                else { if (progress != 0) { SetQuestProgressed(firstNonBeatenPack * 3 + rowit, 0); } }
                break;
			}
		}
	}
	
	
	/// <summary>
	/// Stores progress and refreshes the progress text with no popup or sound. The slot is qnum%3;
	/// for example, qnum 7 gives slot 1. The text is rebuilt for that slot of the current group,
	/// which is the group every caller takes qnum from.
	/// </summary>
	private void SetQuestProgressedNoInfo(int qnum, int qstatus){
		PlayerProgress.SetHasBeatenQuest(qnum, qstatus);

        int slot = qnum%3;
		questprogressinfostring = comp.findNameofValidQuestforSlotNum(slot,false,false);
	}
	
	/// <summary>
	/// Like SetQuestProgressedNoInfo, but also queues a progress popup and plays the
	/// "questprogress" sound.
	/// </summary>
	private void SetQuestProgressed(int qnum, int qstatus){
		PlayerProgress.SetHasBeatenQuest(qnum, qstatus);

        int slot = qnum % 3;
		questprogressinfostring = comp.findNameofValidQuestforSlotNum(slot,false,false);
		
		Popup2.comp.QueueAQuestProgress();
		
		Sfx.instance.Play("questprogress");
		
	}

	/// <summary>
	/// The text is built before 65535 is stored. Once this quest is marked beaten, its group may
	/// become complete and the current group moves on, so a later lookup would describe the next
	/// group's quest. forcereportcompleted makes the text read as full, e.g. "(10/10)".
	/// </summary>
	public void SetQuestBeaten(int qnum){
        int slot = qnum % 3;
		questinfostring = comp.findNameofValidQuestforSlotNum(slot, true,false);
		PlayerProgress.SetHasBeatenQuest(qnum, 65535);
		Popup.comp.QueueAPopup(Popup.popupid.QUEST_BEATEN, false);
	}
	
	public string GetQuestProgressInfoString(){
		return questprogressinfostring;
	}
	
	public string GetQuestInfoString(){
		return questinfostring;
	}

	/// <summary>
	/// Advances unbeaten quests in the current group that react to the given event kind. Most count
	/// matching events; edge-row quests recount the grid instead, and coin quests add the last
	/// reward.
	/// </summary>
	public void EventHappened(questType qtype){
		int firstNonBeatenPack = findFirstNonCompleteQuestGroup();
		if(firstNonBeatenPack==19){return;}		
		for(int rowit=0;rowit<3;rowit++) {
			int progress=PlayerProgress.GetHasPlayerBeatenQuests(firstNonBeatenPack*3+rowit);
			if(progress==65535){continue;}			
			switch(questdata[firstNonBeatenPack*3+rowit].type){
			case questType.COMPLETETHEMEDSECTION:
				if(qtype==questType.COMPLETETHEMEDSECTION)
				{
					progress++;
					if(progress==questdata[firstNonBeatenPack*3+rowit].M1){
						SetQuestBeaten(firstNonBeatenPack*3+rowit);
					}
					else{
						SetQuestProgressed(firstNonBeatenPack*3+rowit, progress);
					}					
				}
					break;
			case questType.FINDATROPHY:
				if(qtype==questType.FINDATROPHY)
				{
					progress++;
					if(progress==questdata[firstNonBeatenPack*3+rowit].M1){
						SetQuestBeaten(firstNonBeatenPack*3+rowit);
					}
					else{
						SetQuestProgressed(firstNonBeatenPack*3+rowit, progress);
					}					
				}
					break;												
			case questType.COMPLETEATROPHYSET:
				// Trophy events also drive set quests. Trophies form sets of three consecutive
				// indices. Example: trophy 7 is in set 2, so trophies 6, 7 and 8 must all report
				// 1.
				if(qtype==questType.FINDATROPHY)
				{
					int lastTrophyType=PlayerProgress.GetLastTrophyFound();
					int lastTrophyTypeSet = (lastTrophyType/3);
					if(PlayerProgress.GetDoesPlayerOwnTrophy(lastTrophyTypeSet*3)==1
						&&PlayerProgress.GetDoesPlayerOwnTrophy(lastTrophyTypeSet*3+1)==1
						&&PlayerProgress.GetDoesPlayerOwnTrophy(lastTrophyTypeSet*3+2)==1
						){
						progress++;
						if(progress==questdata[firstNonBeatenPack*3+rowit].M1){
							SetQuestBeaten(firstNonBeatenPack*3+rowit);
						}
						else{
							SetQuestProgressed(firstNonBeatenPack*3+rowit, progress);
						}
					}
				}
					break;	
			case questType.USEREMOVELETTERS:
				if(qtype==questType.USEREMOVELETTERS)
				{
					progress++;
					if(progress==questdata[firstNonBeatenPack*3+rowit].M1){
						SetQuestBeaten(firstNonBeatenPack*3+rowit);
					}
					else{
						SetQuestProgressed(firstNonBeatenPack*3+rowit, progress);
					}					
				}
					break;		
			case questType.USEREVEALALETTER:
				if(qtype==questType.USEREVEALALETTER)
				{
					progress++;
					if(progress==questdata[firstNonBeatenPack*3+rowit].M1){
						SetQuestBeaten(firstNonBeatenPack*3+rowit);
					}
					else{
						SetQuestProgressed(firstNonBeatenPack*3+rowit, progress);
					}					
				}
					break;					
			case questType.COMPLETETOPROW:
				// Only a themed puzzle in the top row, indices 0 to 18, triggers a recount.
				if(qtype==questType.COMPLETETHEMEDSECTION && (PlayerProgress.GetLastThemedPuzzleCompleted()<19)){
					//need to count the number of rows completed
						int rowsCompleted =0;
						for(int i = 0;i<19;i++){
							if(PlayerProgress.GetStatusOfThisPuzzle(i)== 2){rowsCompleted++;}
						}	
						progress=rowsCompleted;
						if(progress==questdata[firstNonBeatenPack*3+rowit].M1){
							SetQuestBeaten(firstNonBeatenPack*3+rowit);
						}
						else{
							SetQuestProgressed(firstNonBeatenPack*3+rowit, progress);
						}					
					}
					break;			
			case questType.COMPLETEBOTTOMROW:
				// Only puzzles from 342 on, the bottom row, trigger a recount.
				if(qtype==questType.COMPLETETHEMEDSECTION && (PlayerProgress.GetLastThemedPuzzleCompleted()>=342)){
					//need to count the number of rows completed
					int rowsCompleted =0;
					for(int i = 0;i<19;i++){
						if(PlayerProgress.GetStatusOfThisPuzzle(342+i)== 2){rowsCompleted++;}
					}	
					progress=rowsCompleted;
					if(progress==questdata[firstNonBeatenPack*3+rowit].M1){
						SetQuestBeaten(firstNonBeatenPack*3+rowit);
					}
					else{
						SetQuestProgressed(firstNonBeatenPack*3+rowit, progress);
					}					
				}
					break;						
			case questType.COMPLETELEFTCOLUMN:
				if(qtype==questType.COMPLETETHEMEDSECTION){
					// Column index within a 19-wide row: 0 is the left edge and 18 the right.
					// Example: puzzle 37 gives 37%19 = 18, so it updates the right-column quest.
					int column =PlayerProgress.GetLastThemedPuzzleCompleted()%19;
					if(column==0){
						//need to count the number of rows completed
						int rowsCompleted =0;
						for(int i = 0;i<19;i++){
							if(PlayerProgress.GetStatusOfThisPuzzle(i*19)== 2){rowsCompleted++;}
						}	
						progress=rowsCompleted;
						if(progress==questdata[firstNonBeatenPack*3+rowit].M1){
							SetQuestBeaten(firstNonBeatenPack*3+rowit);
						}
						else{
							SetQuestProgressed(firstNonBeatenPack*3+rowit, progress);
						}
					}
				}
					break;				
			case questType.COMPLETERIGHTCOLUMN:
				if(qtype==questType.COMPLETETHEMEDSECTION){
					int column =PlayerProgress.GetLastThemedPuzzleCompleted()%19;
					if(column==18){
						//need to count the number of rows completed
						int rowsCompleted =0;
						for(int i = 0;i<19;i++){
							if(PlayerProgress.GetStatusOfThisPuzzle(i*19+18)== 2){rowsCompleted++;}
						}	
						progress=rowsCompleted;
						if(progress==questdata[firstNonBeatenPack*3+rowit].M1){
							SetQuestBeaten(firstNonBeatenPack*3+rowit);
						}
						else{
							SetQuestProgressed(firstNonBeatenPack*3+rowit, progress);
						}
					}
				}
					break;	
			case questType.EARNXCOINS:
				if(qtype==questType.EARNXCOINS){
					// Adds the last coin reward rather than 1, so the target can be passed, and >=
					// beats the quest.
					progress+=PlayerProgress.getlastCoinsReward();
					if(progress>=questdata[firstNonBeatenPack*3+rowit].M1){
						SetQuestBeaten(firstNonBeatenPack*3+rowit);
					}
					else{
						// A popup appears only when the new total is a multiple of 5. Example: a
						// total of 15 shows one; 12 is stored silently.
						if(progress%5==0){SetQuestProgressed(firstNonBeatenPack*3+rowit, progress);}
						else {SetQuestProgressedNoInfo(firstNonBeatenPack*3+rowit, progress);}
					}					
				}
					break;									
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Each call adds 5 to every unbeaten PLAYFORXMOREMINUTES quest in the current group;
	/// getTimeString shows that value as seconds. Progress is stored silently until it reaches M1.
	/// Example: M1 = 600 takes 120 calls.
	/// </summary>
	public void QuestTimeProgressed(){
		int firstNonBeatenPack = findFirstNonCompleteQuestGroup();
		if(firstNonBeatenPack==19){return;}		
		for(int rowit=0;rowit<3;rowit++) {
			int progress=PlayerProgress.GetHasPlayerBeatenQuests(firstNonBeatenPack*3+rowit);
			if(progress==65535){continue;}		
			questType qtype=questdata[firstNonBeatenPack*3+rowit].type;
			switch(qtype){
			case questType.PLAYFORXMOREMINUTES:
				progress+=5;
				if(progress>=questdata[firstNonBeatenPack*3+rowit].M1){
					SetQuestBeaten(firstNonBeatenPack*3+rowit);
				}
				else{
					SetQuestProgressedNoInfo(firstNonBeatenPack*3+rowit, progress);
				}					
					break;		
			default:
				break;
			}
		}
	}


}
