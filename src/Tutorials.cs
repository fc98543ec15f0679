using UnityEngine;

/// <summary>
/// Lessons (coach marks) shown once each when the game is in the state they explain, and the
/// coins and tokens that fly to their HUD counters. Lesson N shows the text "tutorial<N>Mess".
/// </summary>
public class Tutorials : MonoBehaviour
{
	// The order is the lessons' index in the arrays below.
	public enum tutorialid {TAP_PUZZLE, TAP_PLAY_BUTTON, FIRST_WORD, PROGRESS_BUTTON, PAUSE_BUTTON, HINT_BUTTONS, TOKEN_TIMER, BUY_SECTION};
	public enum tutorialstatus {START, WAITING_FOR_INPUT};

	public const int NUMLESSONS = 8;
	const int MAXCOINS = 20;
	const float COINFLYTIME = 0.75f;

	// Seconds a lesson's state must last before it is shown.
	static float[] lessonDelay = {8f, 4f, 1f, 90f, 45f, 60f, 120f, 6f};

	public static float[] lessonTimer = new float[NUMLESSONS];
	public static int[] lessonStatus = new int[NUMLESSONS];
	public static int[] lessonUserData = new int[NUMLESSONS];

	static Tutorials m_component = null;
	public static Tutorials comp { get { return m_component; } }

	public NuiContainer tutorialContainer;
	public NuiFlowingText tutorialText;
	public NuiButton tutorialButton;
	public tutorialstatus tutorialStatus = tutorialstatus.START;
	public bool doingTutorial = false;
	public bool restartTimerFlag = false;
	public int currentLesson;

	// Coins use the first MAXCOINS pictures, tokens the rest; a picture flies while its time is
	// above 0.
	NuiPicture[] coinPic = new NuiPicture[MAXCOINS * 2];
	float[] coinTime = new float[MAXCOINS * 2];
	Vector2[] coinStart = new Vector2[MAXCOINS * 2];

	void Awake()
	{
		m_component = this;
	}

	public void CreateTutorial(NuiRoot root)
	{
		lessonTimer = new float[NUMLESSONS];
		lessonStatus = new int[NUMLESSONS];
		lessonUserData = new int[NUMLESSONS];
		// Lessons for things the player has already used need not be shown.
		if (PlayerProgress.Gettouchedprogressbutton()) lessonStatus[(int)tutorialid.PROGRESS_BUTTON] = 1;
		if (PlayerProgress.Gettouchedpausebutton()) lessonStatus[(int)tutorialid.PAUSE_BUTTON] = 1;
		if (PlayerProgress.Gettouchedhintorgoldengrid()) lessonStatus[(int)tutorialid.HINT_BUTTONS] = 1;
		if (PlayerProgress.Gettouchedtimebutton()) lessonStatus[(int)tutorialid.TOKEN_TIMER] = 1;

		Color colorBlue = new Color(0x2e / 255f, 0x7c / 255f, 0xad / 255f, 1f);

		tutorialContainer = NuiContainer.Create("tutorialContainer", new Vector2(0f, 200f));
		tutorialContainer.parent = root;

		NuiPicture box = NuiPicture.Create("tutorialbox", Example.comp.popupBlendRenderer, new Vector2(0f, 0f), "PuzzleSectionBox.png", 3);
		box.parent = tutorialContainer;

		tutorialText = NuiFlowingText.Create("tutorialText", Example.comp.popupFontRenderer, new Vector2(0f, 40f), 450f, string.Empty, 0.45f, Color.white, 2);
		tutorialText.lineSpacingScale = 0.8f;
		tutorialText.parent = tutorialContainer;

		tutorialButton = NuiButton.Create("tutorialOK", Example.comp.popupBlendRenderer, new Vector2(0f, -68f), "Button_B.png", "Button_B.png", 2);
		tutorialButton.downColour = Color.gray;
		tutorialButton.parent = tutorialContainer;
		tutorialButton.onTouchEnded += (NuiButton a, CustomTouch b) => { DismissTutorial(); };

		NuiText oktext = NuiText.Create("tutorialOKText", Example.comp.popupFontRenderer, new Vector2(0f, 28f), Dravevia.TextHandler.GetString("okMess"), 0.5f, colorBlue, 1);
		oktext.parent = tutorialButton;

		tutorialContainer.hiddenRecursive = true;

		for (int i = 0; i < MAXCOINS * 2; i++)
		{
			if (i < MAXCOINS)
				coinPic[i] = NuiPicture.Create("flyingcoin", Example.comp.mainBlendRenderer, new Vector2(0f, 0f), "Hud_Coins_Button_A.png", 1);
			else
				coinPic[i] = NuiPicture.Create("flyingtoken", Example.comp.popupBlendRenderer, new Vector2(0f, 0f), "Hud_Tokens_Button_A.png", 1);
			coinPic[i].parent = root;
			coinPic[i].hidden = true;
		}
	}

	/// <summary>
	/// Runs every frame: flies the coins, and when nothing else is on screen counts up the timer
	/// of each lesson whose state holds and shows the first one that is due.
	/// </summary>
	public void processTutorial()
	{
		for (int i = 0; i < MAXCOINS * 2; i++)
		{
			if (coinTime[i] <= 0f) continue;
			coinTime[i] -= Time.deltaTime;
			float t = 1f - coinTime[i] / COINFLYTIME;
			Vector2 aim = (i < MAXCOINS) ? Info.comp.vcText.localPosition : Info.comp.tokensText.localPosition;
			coinPic[i].localPosition = new Vector2(coinStart[i].x + (aim.x - coinStart[i].x) * t, coinStart[i].y + (aim.y - coinStart[i].y) * t);
			coinPic[i].hidden = (t < 0f || coinTime[i] <= 0f);
		}

		// A popup that opens over a lesson puts it away unmarked.
		if (doingTutorial && Popup.comp.doingPopup) HideTutorial();
		if (doingTutorial) return;
		if (Popup.comp.doingPopup || Popup.comp.doingQuestPopup || Popup.popupQueue[0] != Popup.popupid.NONE) return;
		if (Example.gameStatus == Example.START_MENU || FrontEnd.comp.DoingDailyDiamond) return;

		for (int i = 0; i < NUMLESSONS; i++)
		{
			if (lessonStatus[i] == 1 || !LessonFits((tutorialid)i)) continue;
			lessonTimer[i] += Time.deltaTime;
			if (lessonTimer[i] > lessonDelay[i])
			{
				ShowLesson(i);
				return;
			}
		}
	}

	bool LessonFits(tutorialid id)
	{
		bool mapview = Grid.comp.viewMode == 1f && Grid.comp.viewModeAim == 1f;
		bool puzzleview = Example.gameStatus == Example.PLAYING_GAME && Grid.comp.viewMode == 0f && Grid.comp.viewModeAim == 0f;
		bool titlebox = !Titles.comp.titleboxContainer.hidden;
		switch (id)
		{
		case tutorialid.TAP_PUZZLE:			return mapview && !titlebox;
		case tutorialid.TAP_PLAY_BUTTON:	return mapview && titlebox;
		case tutorialid.FIRST_WORD:			return puzzleview && lessonUserData[2] == 1;
		case tutorialid.PAUSE_BUTTON:
		case tutorialid.HINT_BUTTONS:		return puzzleview;
		case tutorialid.BUY_SECTION:		return mapview && titlebox && Grid.comp.validGrids[0] > -1 && PlayerProgress.IsThisPuzzleLocked(Grid.comp.validGrids[0]);
		}
		return mapview || puzzleview;
	}

	void ShowLesson(int i)
	{
		currentLesson = i;
		// Back hides a lesson without marking it, so it waits its delay again.
		lessonTimer[i] = 0f;
		tutorialText.text = Dravevia.TextHandler.GetString("tutorial" + i + "Mess");
		tutorialContainer.hiddenRecursive = false;
		doingTutorial = true;
		tutorialStatus = tutorialstatus.WAITING_FOR_INPUT;
		restartTimerFlag = Example.comp.updateTimeFlag;
		Example.comp.updateTimeFlag = false;
		// The groups a popup disables, and the puzzle title box.
		Popup.comp.DisableLotsOfButtons();
		Titles.comp.titleboxContainer.disabledRecursive = true;
	}

	// The OK tap marks the lesson done.
	void DismissTutorial()
	{
		Sfx.instance.Play("select");
		lessonStatus[currentLesson] = 1;
		HideTutorial();
	}

	// The same steps as AndroidQuit's Back.
	void HideTutorial()
	{
		restoreDisabledButtons();
		tutorialContainer.hiddenRecursive = true;
		doingTutorial = false;
		tutorialStatus = tutorialstatus.START;
		Example.comp.updateTimeFlag = restartTimerFlag;
		restartTimerFlag = false;
	}

	public void restoreDisabledButtons()
	{
		Popup.comp.restoreDisabledButtons();
		Titles.comp.titleboxContainer.disabledRecursive = false;
	}

	public void SetALessonsTimer(tutorialid id, float time)
	{
		lessonTimer[(int)id] = time;
	}

	/// <summary>
	/// Flies a coin (type 0) or a token (type 1) from (x, y) to its HUD counter. Each one waits a
	/// little longer than those already flying, so a burst arrives one after another.
	/// </summary>
	public void GenerateACoin(float x, float y, int type)
	{
		int use = type * MAXCOINS;
		int flying = 0;
		for (int i = type * MAXCOINS; i < (type + 1) * MAXCOINS; i++)
		{
			if (coinTime[i] > 0f) flying++;
			if (coinTime[i] < coinTime[use]) use = i;
		}
		coinStart[use] = new Vector2(x, y);
		coinTime[use] = COINFLYTIME + 0.05f * flying;
	}
}
