/*
 * Builds and drives the puzzle HUD: a title line with a drop shadow, a bank of twelve letter tiles
 * the player taps to spell a highlighted word, and a pop-up box offering to start, replay or buy a
 * puzzle. CreateTitles must run once to create every widget and wire the touch handlers. After
 * that, Grid and the front end call the public methods to show tiles, set their letters, reveal or
 * bin letters, and open or dismiss the box. Tile presses write into Grid.comp.answergiven, where
 * '*' marks an empty slot. When every slot of the word matches the map letters, the word is marked
 * solved in PlayerProgress and saved.
 */
using UnityEngine;

public class Titles : MonoBehaviour
{
	/// <summary>
	/// One tappable letter tile: the button carries the tile graphic and the child label holds the
	/// letter that a press places in the word.
	/// </summary>
	public struct AnswerTiles
	{
		public NuiButton answerbutton;
		public NuiText label;
	}

	/// <summary>
	/// Title line pair. The shadow is parented to the label, so it follows the label's position.
	/// </summary>
	public struct Title
	{
		public NuiText label;
		public NuiText shadow;
	}

	public Title puzzleTitle = new Title();
	/// <summary>
	/// Fixed at twelve entries. Every loop in this class walks exactly twelve tiles, and the first
	/// six form the top row.
	/// </summary>
	public AnswerTiles[] answertile=new AnswerTiles[12];

	/// <summary>
	/// Time.time at the moment the title box was last hidden. Every dismiss path sets it.
	/// </summary>
	public float titleboxdismissedtime;
	/// <summary>
	/// Target position that Update eases the title box toward. SwitchOnTitleBox sets both targets.
	/// </summary>
	public float titleboxaimXco;
	public float titleboxaimYco;
	public NuiContainer titleboxContainer;

	NuiPicture titleboxbackground;
	NuiText titleboxTitle;
	NuiButton titleboxxButton;
	NuiButton titleboxtickButton;
	NuiButton titleboxnewgameButton;
	NuiText newgametext;
	NuiText titleboxCost;
	NuiFlowingText titleboxdescription;
	NuiButton titleboxbuyfortokensButton;
	NuiText tokensCost;
	NuiButton titleboxbuyforcoinsButton;
	NuiText coinsCost;
	NuiText titleboxOr;

	/// <summary>
	/// Number of tiles, counted from index 0, that hold the real answer letters. bringOnAnswerTiles
	/// fills the tiles after these with random letters.
	/// </summary>
	public int answerlength=0;
	/// <summary>
	/// Vertical adjustment for screen aspect, computed in CreateTitles and reused by
	/// updateGridTitles.
	/// </summary>
	float TitlesBoxOffset;


	static Titles m_component=null;
	/// <summary>
	/// Singleton access, assigned in Awake. It is null until this component has woken.
	/// </summary>
	public static Titles comp { get { return m_component; } }
	void Awake() { m_component=this; }
    
	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Each frame eases the title box toward its aim point. The step is a quarter of the remaining
	/// distance, and once that step is under one unit the box snaps to the target. For example, a
	/// box 100 units away moves 25, then 18.75 of the remaining 75, and snaps once it is under 4
	/// units away. X only eases while the box is shown; Y eases every frame. titleboxContainer is
	/// read unconditionally, so CreateTitles must have run before the first Update.
	/// </summary>
	void Update(){

		if(titleboxContainer.hidden==false){
			float chas=titleboxContainer.localPositionX-titleboxaimXco;
			chas*=0.25f;
			if(chas<1.0f&&chas>-1.0f){
				titleboxContainer.localPositionX=titleboxaimXco;
			}else{
				if(chas<1.0f&&chas>0.0f){chas=1.0f;}
				if(chas>-1.0f&&chas<0.0f){chas=1.0f;}
				titleboxContainer.localPositionX-=chas;
			}
		}
		
		// Y easing runs whether or not the box is hidden. SwitchOnTitleBox sets localPositionY
		// straight to the aim, so normally only X animates.
		float chas2=titleboxContainer.localPositionY-titleboxaimYco;
		chas2*=0.25f;
		if(chas2<1.0f&&chas2>-1.0f){
			titleboxContainer.localPositionY=titleboxaimYco;
		}else{
			if(chas2<1.0f && chas2>0.0f){chas2=1.0f;}
			if(chas2>-1.0f && chas2<0.0f){chas2=1.0f;}
			titleboxContainer.localPositionY-=chas2;
		}
	}
	
	/// <summary>
	/// Creates every HUD widget under root and hooks up all touch handlers. The title label, the
	/// tiles and the box all start hidden. Other methods index answertile and the box fields
	/// directly, so this must run before any of them.
	/// </summary>
	public void CreateTitles(NuiRoot root,NuiControlRenderer fontRenderer)
	{
		int dep=11;
		// Scales 300 units by how far the real aspect ratio falls short of the camera's. For
		// example, a real ratio of 0.5 against a camera aspect of 0.75 gives 300*(1-0.667) = 100,
		// while equal ratios give 0.
		TitlesBoxOffset=300.0f*(1.0f-Example.comp.realAspectRatio/Example.comp.referenceCamera.aspect);

		Vector2 offset;
		Color bluey=Color.blue;
		bluey.r=0.18039216f;bluey.g=0.4862745f;bluey.b=0.6784314f;
		Grid.SetupColourSwatches ();

		dep=11;
		float textscale=0.5f;
		offset.x=0;
		offset.y=25;
			
		// The starting title position, for example 530 when TitlesBoxOffset is 100.
		// updateGridTitles later moves the label to its own y.
		offset.y=405.0f+TitlesBoxOffset+25;

		Grid.SetupColourSwatches ();
		Color shadowcol = Color.black;
		shadowcol.a = 0.5f;
		// The shadow is offset (3,-3) relative to its parent label, is half-transparent black, and
		// sits one depth step from the label.
		puzzleTitle.shadow = NuiText.Create("shadow", fontRenderer, new Vector2(3,-3), TextDataCreator.comp.getName(0), textscale, shadowcol, dep+1);
		puzzleTitle.label = NuiText.Create("label", fontRenderer, offset, TextDataCreator.comp.getName(0), textscale, Grid.cluetextcol, dep);
		puzzleTitle.label.parent = root;
		puzzleTitle.shadow.parent = puzzleTitle.label;
		puzzleTitle.label.hiddenRecursive = true;

		float wordSpacing=60.0f;
		float offscale=1.0f;
		wordSpacing*=offscale;
		// Creation-time layout only places the tiles on one line at x = r*60-300 (from -300 to
		// 360) and y = -474. bringOnAnswerTiles re-lays them out in two rows before they are
		// shown.
		for(int r=0;r<12;r++){
			float offset1=(r*wordSpacing-5.0f*wordSpacing);
			float offset2=-474;
			dep=9;
			// Tiles in the second six get a different depth from the first six.
			if(r>=6){dep=8;}

			answertile[r].answerbutton=NuiButton.Create("answertile"+r, Example.comp.mainBlendRenderer, new Vector2(offset1,offset2),"CrosswordSquare.png","CrosswordSquare.png",dep);
			answertile[r].answerbutton.scale=new Vector2(1,1);
			answertile[r].answerbutton.parent = root;
			answertile[r].answerbutton.upColour=Color.white;
			answertile[r].answerbutton.downColour=Grid.entercoldown;
			// Touch offset of 40 for the pressed state, which matches the 40-unit lift applied in
			// AnswerTileTouched.
			answertile[r].answerbutton.downTouchOffset = new Nui.TouchOffset(40);

			answertile[r].label = NuiText.Create("label"+r, fontRenderer, new Vector2(0,32), "A", 0.675f, Grid.entercoltext, dep);
			answertile[r].label.parent = answertile[r].answerbutton;
			answertile[r].answerbutton.hiddenRecursive = true;
		}

		// Each tile gets its own handler with a literal index. Touch start lifts and enlarges the
		// tile through AnswerTileTouched.
		answertile[0].answerbutton.onTouchActive += (NuiButton a, CustomTouch b) => { AnswerTileTouched(0); };
		answertile[1].answerbutton.onTouchActive += (NuiButton a, CustomTouch b) => { AnswerTileTouched(1); };
		answertile[2].answerbutton.onTouchActive += (NuiButton a, CustomTouch b) => { AnswerTileTouched(2); };
		answertile[3].answerbutton.onTouchActive += (NuiButton a, CustomTouch b) => { AnswerTileTouched(3); };
		answertile[4].answerbutton.onTouchActive += (NuiButton a, CustomTouch b) => { AnswerTileTouched(4); };
		answertile[5].answerbutton.onTouchActive += (NuiButton a, CustomTouch b) => { AnswerTileTouched(5); };
		answertile[6].answerbutton.onTouchActive += (NuiButton a, CustomTouch b) => { AnswerTileTouched(6); };
		answertile[7].answerbutton.onTouchActive += (NuiButton a, CustomTouch b) => { AnswerTileTouched(7); };
		answertile[8].answerbutton.onTouchActive += (NuiButton a, CustomTouch b) => { AnswerTileTouched(8); };
		answertile[9].answerbutton.onTouchActive += (NuiButton a, CustomTouch b) => { AnswerTileTouched(9); };
		answertile[10].answerbutton.onTouchActive += (NuiButton a, CustomTouch b) => { AnswerTileTouched(10); };
		answertile[11].answerbutton.onTouchActive += (NuiButton a, CustomTouch b) => { AnswerTileTouched(11); };

		// An aborted touch only restores the tile's resting look and places no letter.
		answertile[0].answerbutton.onTouchAborted += (NuiButton a, CustomTouch b) => { AnswerTileEnded(0); };
		answertile[1].answerbutton.onTouchAborted += (NuiButton a, CustomTouch b) => { AnswerTileEnded(1); };
		answertile[2].answerbutton.onTouchAborted += (NuiButton a, CustomTouch b) => { AnswerTileEnded(2); };
		answertile[3].answerbutton.onTouchAborted += (NuiButton a, CustomTouch b) => { AnswerTileEnded(3); };
		answertile[4].answerbutton.onTouchAborted += (NuiButton a, CustomTouch b) => { AnswerTileEnded(4); };
		answertile[5].answerbutton.onTouchAborted += (NuiButton a, CustomTouch b) => { AnswerTileEnded(5); };
		answertile[6].answerbutton.onTouchAborted += (NuiButton a, CustomTouch b) => { AnswerTileEnded(6); };
		answertile[7].answerbutton.onTouchAborted += (NuiButton a, CustomTouch b) => { AnswerTileEnded(7); };
		answertile[8].answerbutton.onTouchAborted += (NuiButton a, CustomTouch b) => { AnswerTileEnded(8); };
		answertile[9].answerbutton.onTouchAborted += (NuiButton a, CustomTouch b) => { AnswerTileEnded(9); };
		answertile[10].answerbutton.onTouchAborted += (NuiButton a, CustomTouch b) => { AnswerTileEnded(10); };
		answertile[11].answerbutton.onTouchAborted += (NuiButton a, CustomTouch b) => { AnswerTileEnded(11); };

		// A completed touch places the tile's letter into the next free slot; -1 means no
		// preferred slot.
		answertile[0].answerbutton.onTouchEnded += (NuiButton a, CustomTouch b) => { AnswerTilePressed(0,-1); };
		answertile[1].answerbutton.onTouchEnded += (NuiButton a, CustomTouch b) => { AnswerTilePressed(1,-1); };
		answertile[2].answerbutton.onTouchEnded += (NuiButton a, CustomTouch b) => { AnswerTilePressed(2,-1); };
		answertile[3].answerbutton.onTouchEnded += (NuiButton a, CustomTouch b) => { AnswerTilePressed(3,-1); };
		answertile[4].answerbutton.onTouchEnded += (NuiButton a, CustomTouch b) => { AnswerTilePressed(4,-1); };
		answertile[5].answerbutton.onTouchEnded += (NuiButton a, CustomTouch b) => { AnswerTilePressed(5,-1); };
		answertile[6].answerbutton.onTouchEnded += (NuiButton a, CustomTouch b) => { AnswerTilePressed(6,-1); };
		answertile[7].answerbutton.onTouchEnded += (NuiButton a, CustomTouch b) => { AnswerTilePressed(7,-1); };
		answertile[8].answerbutton.onTouchEnded += (NuiButton a, CustomTouch b) => { AnswerTilePressed(8,-1); };
		answertile[9].answerbutton.onTouchEnded += (NuiButton a, CustomTouch b) => { AnswerTilePressed(9,-1); };
		answertile[10].answerbutton.onTouchEnded += (NuiButton a, CustomTouch b) => { AnswerTilePressed(10,-1); };
		answertile[11].answerbutton.onTouchEnded += (NuiButton a, CustomTouch b) => { AnswerTilePressed(11,-1); };


		// The title box container is created at (60,-320), but SwitchOnTitleBox repositions it
		// each time it opens.
		titleboxContainer = NuiContainer.Create("titleboxContainer",new Vector2(60,-320));
		titleboxContainer.parent = root;

		dep=6;


		titleboxbackground = NuiPicture.Create("titleboxbackground", Example.comp.popupBlendRenderer, new Vector2(0,-6), "PuzzleSectionBox.png",dep);
		titleboxbackground.parent = titleboxContainer;
		
		dep=6;
		textscale=0.5f;
		titleboxTitle = NuiText.Create("titleboxTitle", Example.comp.popupFontRenderer, new Vector2(0,82), Dravevia.TextHandler.GetString("newpuzzleMess"), 0.55f, Color.black, dep);
		titleboxTitle.parent = titleboxContainer;


		// The X button closes the box without starting anything: it restores the map icons,
		// re-shows the icon sprite of the current puzzle (validGrids[0]) and brings back the title
		// line.
		titleboxxButton = NuiButton.Create("titleboxxButton", Example.comp.popupBlendRenderer, new Vector2(225,70), "Button_X.png","Button_X.png", dep-1);
		titleboxxButton.parent = titleboxContainer;
		titleboxxButton.onTouchEnded += (NuiButton a, CustomTouch b) => { 
			Sfx.instance.Play("xbutton");
			titleboxContainer.hiddenRecursive=true;
			titleboxdismissedtime=Time.time;	
			Grid.comp.SetMapModeIconTextures();
			FrontEnd.comp.puzzleMapIconSprites[Grid.comp.validGrids[0]].gameObject.SetActive(true);
			puzzleTitle.label.hiddenRecursive=false;
		};

		titleboxtickButton = NuiButton.Create("titleboxtickButton", Example.comp.popupBlendRenderer, new Vector2(225,-80), "Button_Tick.png","Button_Tick.png",dep-1);
		titleboxtickButton.downColour=Color.gray;
		titleboxtickButton.parent = titleboxContainer;
		// The tick button's action depends on the stored status of the current puzzle. Status 2 is
		// a replay: tokens are checked, then either the timed replay starts or the
		// not-enough-tokens popup is raised. Any other status enters puzzle mode paid with tokens.
		titleboxtickButton.onTouchEnded += (NuiButton a, CustomTouch b) => { 

			puzzleTitle.label.hiddenRecursive=false;

			int puzstatus=PlayerProgress.GetStatusOfThisPuzzle(Grid.comp.validGrids[0]);
			if(puzstatus==2)
			{
				// in this case it is a request to replay a previously completed puzzle
				if(PlayerProgress.GetTokens()>=PlayerProgress.getcostpertimedchallenge()){
					Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_REPLAY_PUZZLE_START);
					// TTStatus is set before the grid words, valid grids and letters are rebuilt
					// and before the titles are refreshed.
					Example.comp.TTStatus=1;
					Grid.comp.setWordsForTT();
					Grid.comp.updateValidGrids();
					Grid.comp.getGridLetters();
					comp.updateGridTitles();
					PlayerProgress.SetTokens(PlayerProgress.GetTokens()-PlayerProgress.getcostpertimedchallenge());
					titleboxContainer.hiddenRecursive=true;	
					titleboxdismissedtime=Time.time;	
				}else{
					// With too few tokens, the popup fields are set to start the NOT_ENOUGH_TOKENS
					// popup, and the map view is restored as the X button does.
					Popup.comp.doingPopup = true;
					Popup.comp.popupStatus = Popup.popupstatus.START;
					Popup.comp.popupID = Popup.popupid.NOT_ENOUGH_TOKENS;
					Grid.comp.SetMapModeIconTextures();
					FrontEnd.comp.puzzleMapIconSprites[Grid.comp.validGrids[0]].gameObject.SetActive(true);
					titleboxContainer.hiddenRecursive=true;	
					titleboxdismissedtime=Time.time;	
				}
			}else{
				Sfx.instance.Play("fanfare2");
				Grid.comp.payingwithtokens=true;
				Grid.comp.SetPuzzleMode();
				titleboxContainer.hiddenRecursive=true;	
				titleboxdismissedtime=Time.time;	
			}
		};


		titleboxbuyfortokensButton = NuiButton.Create("titleboxbuyfortokensButton", Example.comp.popupBlendRenderer, new Vector2(130,-68), "Button_PuzzleSection_Tokens.png","Button_PuzzleSection_Tokens.png",dep-1);
		titleboxbuyfortokensButton.downColour=Color.gray;
		titleboxbuyfortokensButton.parent = titleboxContainer;
		// Tokens purchase: identical to the coins button except that payingwithtokens is true.
		titleboxbuyfortokensButton.onTouchEnded += (NuiButton a, CustomTouch b) => { 

			puzzleTitle.label.hiddenRecursive=false;

			Sfx.instance.Play("fanfare2");
			Grid.comp.payingwithtokens=true;
			Grid.comp.SetPuzzleMode();
			titleboxContainer.hiddenRecursive=true;	
			titleboxdismissedtime=Time.time;	
		};


		textscale=0.4f;
		// Placeholder text. SwitchOnTitleBox overwrites it with the actual cost before these
		// buttons are shown.
		tokensCost = NuiText.Create("tokensCost", Example.comp.popupFontRenderer, new Vector2( 0,20), "10 Tokens", textscale, Color.white, dep-2);
		tokensCost.parent = titleboxbuyfortokensButton;

		titleboxbuyforcoinsButton = NuiButton.Create("titleboxbuyforcoinsButton", Example.comp.popupBlendRenderer, new Vector2(-130,-68), "Button_PuzzleSection_Coins.png","Button_PuzzleSection_Coins.png",dep-1);
		titleboxbuyforcoinsButton.downColour=Color.grey;
		titleboxbuyforcoinsButton.parent = titleboxContainer;
		// Coins purchase: sets payingwithtokens to false before entering puzzle mode.
		titleboxbuyforcoinsButton.onTouchEnded += (NuiButton a, CustomTouch b) => { 

			puzzleTitle.label.hiddenRecursive=false;

			Sfx.instance.Play("fanfare2");
			Grid.comp.payingwithtokens=false;
			Grid.comp.SetPuzzleMode();
			titleboxContainer.hiddenRecursive=true;	
			titleboxdismissedtime=Time.time;
		};
		textscale=0.4f;
		// Placeholder text, replaced in SwitchOnTitleBox with cost*60 coins.
		coinsCost = NuiText.Create("coinsCost", Example.comp.popupFontRenderer, new Vector2( 0,20), "1000 Coins", textscale, Color.white, dep-2);
		coinsCost.parent = titleboxbuyforcoinsButton;


		titleboxnewgameButton = NuiButton.Create("titleboxnewgameButton", Example.comp.popupBlendRenderer, new Vector2(0,-68), "Button_PuzzleSection.png","Button_PuzzleSection.png",dep-1);
		titleboxnewgameButton.downColour=Color.gray;
		titleboxnewgameButton.parent = titleboxContainer;
		// Shown only for heading type 2. It restores the map icons and then enters puzzle mode
		// without touching payingwithtokens or charging anything here.
		titleboxnewgameButton.onTouchEnded += (NuiButton a, CustomTouch b) => { 
			Sfx.instance.Play("select");
			titleboxContainer.hiddenRecursive=true;	
			titleboxdismissedtime=Time.time;	
			Grid.comp.SetMapModeIconTextures();
			FrontEnd.comp.puzzleMapIconSprites[Grid.comp.validGrids[0]].gameObject.SetActive(true);
			Grid.comp.SetPuzzleMode();
		};
		textscale=0.4f;
		newgametext = NuiText.Create("newgametext", Example.comp.popupFontRenderer, new Vector2( 0,18), Dravevia.TextHandler.GetString("lookatanswersMess"), textscale, bluey, dep-1);
		newgametext.parent = titleboxnewgameButton;

		textscale=0.5f;
		titleboxCost = NuiText.Create("titleboxCost", Example.comp.popupFontRenderer, new Vector2(0,6), Dravevia.TextHandler.GetString("costMess"), textscale, Color.white, dep);
		titleboxCost.parent = titleboxContainer;
		titleboxOr = NuiText.Create("titleboxOr", Example.comp.popupFontRenderer, new Vector2(0,-44), Dravevia.TextHandler.GetString("orMess"), textscale, bluey, dep);
		titleboxOr.parent = titleboxContainer;

		// Wrapped description text, 450 units wide. It starts empty and is filled only for the
		// prize puzzle.
		titleboxdescription = NuiFlowingText.Create("titleboxdescription", Example.comp.popupFontRenderer, new Vector2(0, 28), 450, string.Empty, 0.375f, Color.white, dep);
		titleboxdescription.lineSpacingScale=0.8f;
		titleboxdescription.parent = titleboxContainer;

		titleboxContainer.hiddenRecursive=true;
	}

	/// <summary>
	/// Restores a tile's resting look after an aborted touch. Row y is -416 for tiles 0 to 5 and
	/// -478 for tiles 6 to 11, matching the layout in bringOnAnswerTiles. The label goes back to
	/// 0.675 scale at y 32.
	/// </summary>
	void AnswerTileEnded(int tilenum)
	{
		float offset2=-410;
		if(tilenum>=6){offset2=-472;}

		answertile[tilenum].answerbutton.localPositionY=offset2-6;
		answertile[tilenum].answerbutton.scale=new Vector2(1,1);
		answertile[tilenum].label.scale=new Vector2(0.675f,0.675f);
		answertile[tilenum].label.localPositionY=32;
	}


	/// <summary>
	/// Lifts the touched tile 40 units above its row and enlarges it. X scale is
	/// 1.075*1.101*1.12875, about 1.336, and Y scale is 1.075*1.12875, about 1.213, so the tile
	/// widens more than it heightens. The label grows to 0.9 and rises 10 units.
	/// </summary>
	void AnswerTileTouched(int tilenum)
	{
		float offscale=1.101f;
		float offset2=-410;
		if(tilenum>=6){offset2=-472;}

		answertile[tilenum].answerbutton.localPositionY=offset2-6+40;
		answertile[tilenum].answerbutton.scale=new Vector2(1.075f*offscale*1.12875f,1.075f*1.12875f);
		answertile[tilenum].label.scale=new Vector2(0.9f,0.9f);
		answertile[tilenum].label.localPositionY=32+10;
	}

	/// <summary>
	/// Places a tile's letter into the highlighted word and checks for completion. preferred is -1
	/// for a normal tap, in which case the letter goes into the first empty slot. Otherwise
	/// preferred is the slot index to fill, as RevealALetter uses it. Grid.comp.answerprogress and
	/// firstletterintanswerword are shared cursors: answerprogress is the slot index and
	/// firstletterintanswerword is the matching grid cell. This method recomputes both several
	/// times.
	/// </summary>
	void AnswerTilePressed(int tilenum,int preferred){

		float offscale=1.101f;
		float offset2=-410;
		if(tilenum>=6){offset2=-472;}

		answertile[tilenum].answerbutton.localPositionY=offset2-6;
		// The pressed resting scale is slightly squashed: about 1.052 wide by 0.9555 high.
		answertile[tilenum].answerbutton.scale=new Vector2(0.9555f*offscale,0.9555f);
		answertile[tilenum].label.scale=new Vector2(0.675f,0.675f);
		answertile[tilenum].label.localPositionY=32;
	
		Sfx.instance.Play("selectletter");

		Grid.comp.answerprogress=(char)0;

		// Slot count of the highlighted word. Horizontal words differ by 1 per cell, vertical
		// words by GRIDTILESIZE. For example, start 3 and end 7 horizontally gives 5 slots. Start
		// 3 and end 3+4*GRIDTILESIZE vertically also gives 5.
		int wordlength=Grid.comp.endhighlightedLetter-Grid.comp.starthighlightedLetter;
		if(Grid.comp.horizontalhighlight==false){wordlength/=Grid.GRIDTILESIZE;}

		wordlength+=1;

		Grid.comp.firstletterintanswerword=Grid.comp.starthighlightedLetter;

		int cell=Grid.comp.firstletterintanswerword;
		// First pass copies letters of already-solved map cells into answergiven at their slot
		// index, so solved cells count as filled.
		for(int y=0;y<wordlength;y++){

			// Local grid cell to whole-map index: row = cell/GRIDTILESIZE and col = the remainder,
			// added to the grid's map origin (gridX, gridY) with a row stride of GRIDTILESIZE*19.
			// For example, the cell at row 2, col 3 lands 2 strides and 3 cells past the origin.
			// The same formula is repeated throughout this class.
			int mapcell=((int)Grid.comp.gridY*Grid.GRIDTILESIZE*19)+(int)Grid.comp.gridX;
			int row = cell / Grid.GRIDTILESIZE;
			int col=cell-row*Grid.GRIDTILESIZE;
			mapcell=mapcell+row*Grid.GRIDTILESIZE*19+col;
			if(PlayerProgress.GetSolvedGridStatus(mapcell)==1){
				char solvedletter=TextDataCreator.comp.getLetter(mapcell);
				Grid.comp.answergiven[y]=solvedletter;
			}


			if(Grid.comp.horizontalhighlight){
				Grid.comp.firstletterintanswerword+=1;
				cell+=1;
			}else{
				Grid.comp.firstletterintanswerword+=Grid.GRIDTILESIZE;
				cell+=Grid.GRIDTILESIZE;
			}
		}
			
		Grid.comp.firstletterintanswerword=Grid.comp.starthighlightedLetter;
		cell=Grid.comp.firstletterintanswerword;
		// Second pass moves both cursors to the first slot that is both empty ('*') and unsolved,
		// counting the slots skipped in answerprogress.
		for(int y=0;y<wordlength;y++){

			int mapcell=((int)Grid.comp.gridY*Grid.GRIDTILESIZE*19)+(int)Grid.comp.gridX;
			int row = cell / Grid.GRIDTILESIZE;
			int col=cell-row*Grid.GRIDTILESIZE;
			mapcell=mapcell+row*Grid.GRIDTILESIZE*19+col;

			if(Grid.comp.answergiven[y]=='*'&&PlayerProgress.GetSolvedGridStatus(mapcell)!=1){break;}

			if(Grid.comp.horizontalhighlight){
				Grid.comp.firstletterintanswerword+=1;
				cell+=1;
			}else{
				Grid.comp.firstletterintanswerword+=Grid.GRIDTILESIZE;
				cell+=Grid.GRIDTILESIZE;
			}
			Grid.comp.answerprogress++;
		}
		

		// A reveal forces the cursors onto the requested slot, whatever the scan found.
		if(preferred!=-1){
			Grid.comp.answerprogress=(char)preferred;
			Grid.comp.firstletterintanswerword=Grid.comp.starthighlightedLetter;
			if(Grid.comp.horizontalhighlight){
				Grid.comp.firstletterintanswerword+=preferred;
			}else{
				Grid.comp.firstletterintanswerword+=preferred*Grid.GRIDTILESIZE;
			}
			cell=Grid.comp.firstletterintanswerword;
		}
		// Every slot already filled: the press does nothing further and the tile stays visible.
		if(Grid.comp.answerprogress==wordlength){return;}


		answertile[tilenum].answerbutton.hiddenRecursive=true;

		cell=Grid.comp.firstletterintanswerword;
		int targetcell=((int)Grid.comp.gridY*Grid.GRIDTILESIZE*19)+(int)Grid.comp.gridX;
		int targetrow = cell / Grid.GRIDTILESIZE;
		int targetcol=cell-targetrow*Grid.GRIDTILESIZE;
		targetcell=targetcell+targetrow*Grid.GRIDTILESIZE*19+targetcol;
		// If the target cell is already solved, its letter is stored and the cursors step one slot
		// past it.
		if(PlayerProgress.GetSolvedGridStatus(targetcell)==1){
			char solvedletter=TextDataCreator.comp.getLetter(targetcell);
			Grid.comp.answergiven[Grid.comp.answerprogress]=solvedletter;
			if(Grid.comp.horizontalhighlight){
				Grid.comp.firstletterintanswerword+=1;
				cell+=1;
			}else{
				Grid.comp.firstletterintanswerword+=Grid.GRIDTILESIZE;
				cell+=Grid.GRIDTILESIZE;
			}
			Grid.comp.answerprogress++;
		}

		// Only the first character of the tile's label is used.
		char tileletter=answertile[tilenum].label.text.Substring( 0, 1).ToCharArray()[0];

		// For a reveal, the cursors are reset to the requested slot again, undoing any step taken
		// above, so the letter lands exactly there.
		if(preferred!=-1){
			Grid.comp.answerprogress=(char)preferred;
			Grid.comp.firstletterintanswerword=Grid.comp.starthighlightedLetter;
			if(Grid.comp.horizontalhighlight){
				Grid.comp.firstletterintanswerword+=preferred;
			}else{
				Grid.comp.firstletterintanswerword+=preferred*Grid.GRIDTILESIZE;
			}
			cell=Grid.comp.firstletterintanswerword;
		}
		// Stores the letter in the word buffer, then copies the matching font-sheet glyph's UVs
		// and size onto the grid tile's sprite and rebuilds its mesh so the letter shows on the
		// grid.
		Grid.comp.answergiven[Grid.comp.answerprogress]=tileletter;
		FontSheet fontSheet = SpriteExample.instance.fontSheetAsset.theFontSheet;
		FontSheet.Char letter = fontSheet.GetChar(tileletter);
		Grid.comp.tile[cell].textsprite.minUV = letter.uvMin;
		Grid.comp.tile[cell].textsprite.maxUV = letter.uvMax;
		Grid.comp.tile[cell].textsprite.size.x = letter.width;
		Grid.comp.tile[cell].textsprite.size.y = letter.height;
		Grid.comp.tile[cell].textsprite.UpdateMeshUVs();
		Grid.comp.tile[cell].textsprite.UpdateMeshVertices();

		

		// Rescans from the start, as in the second pass, to find the next empty, unsolved slot now
		// that a letter has been placed.
		Grid.comp.answerprogress=(char)0;

		wordlength=Grid.comp.endhighlightedLetter-Grid.comp.starthighlightedLetter;
		if(Grid.comp.horizontalhighlight==false){wordlength/=Grid.GRIDTILESIZE;}

		wordlength+=1;

		Grid.comp.firstletterintanswerword=Grid.comp.starthighlightedLetter;
		cell=Grid.comp.firstletterintanswerword;
		for(int y=0;y<wordlength;y++){
			
			int mapcell=((int)Grid.comp.gridY*Grid.GRIDTILESIZE*19)+(int)Grid.comp.gridX;
			int row = cell / Grid.GRIDTILESIZE;
			int col=cell-row*Grid.GRIDTILESIZE;
			mapcell=mapcell+row*Grid.GRIDTILESIZE*19+col;
			
			if(Grid.comp.answergiven[y]=='*'&&PlayerProgress.GetSolvedGridStatus(mapcell)!=1){break;}
			
			if(Grid.comp.horizontalhighlight){
				Grid.comp.firstletterintanswerword+=1;
				cell+=1;
			}else{
				Grid.comp.firstletterintanswerword+=Grid.GRIDTILESIZE;
				cell+=Grid.GRIDTILESIZE;
			}
			Grid.comp.answerprogress++;
		}

		// The scan only passes endhighlightedLetter when no slot stopped it, so answerprogress
		// here equals the word length and the whole word is compared.
		if(Grid.comp.firstletterintanswerword>Grid.comp.endhighlightedLetter){
			// we have arrived at the end of the word having given some letters

			bool allmatch=true;
			int startrow=Grid.comp.starthighlightedLetter/Grid.GRIDTILESIZE;
			int startcol=Grid.comp.starthighlightedLetter-startrow*Grid.GRIDTILESIZE;
			int mapcell=((int)Grid.comp.gridY*Grid.GRIDTILESIZE*19)+(int)Grid.comp.gridX+startrow*Grid.GRIDTILESIZE*19+startcol;
			for(int xoo=0;xoo<Grid.comp.answerprogress;xoo++){
				// Any single mismatch against the map letters blocks the solve, and nothing is
				// saved.
				if(Grid.comp.answergiven[xoo]!=TextDataCreator.comp.getLetter(mapcell)){allmatch=false;}
				if(Grid.comp.horizontalhighlight){
					mapcell+=1;
				}else{
					mapcell+=Grid.GRIDTILESIZE*19;
				}
			}
			// if we are ok then set up the answer
			if(allmatch){
				// On a full match every cell of the word is marked solved, the puzzle is saved,
				// the found-word count and stats are updated, the grid is refreshed, and the
				// assembled word is checked for achievements.
				mapcell=((int)Grid.comp.gridY*Grid.GRIDTILESIZE*19)+(int)Grid.comp.gridX+startrow*Grid.GRIDTILESIZE*19+startcol;
				for(int xoo=0;xoo<Grid.comp.answerprogress;xoo++){
					PlayerProgress.SetSolvedGridStatus(mapcell,(char)1);
					if(Grid.comp.horizontalhighlight){
						mapcell+=1;
					}else{
						mapcell+=Grid.GRIDTILESIZE*19;
					}
				}
				PlayerProgress.SaveAnIndividualPuzzle((int)Grid.comp.gridX,(int)Grid.comp.gridY);
				PlayerProgress.IncreaseNumberOfWordsFound();
				Grid.comp.SetGridFullView();
				Grid.comp.getGridLetters();
				string word=string.Empty;
				for(int x=0;x<Grid.comp.answerprogress;x++)
				{word+=Grid.comp.answergiven[x];			}
				PlayerProgress.SetStatsForAFoundWord(word, Grid.comp.horizontalhighlight);
				Achievements.comp.seeIfAchievement(word);
			}
		}


		// Steps both cursors one slot beyond the next empty slot found by the scan.
		if(Grid.comp.horizontalhighlight){
			Grid.comp.firstletterintanswerword+=1;
		}else{
			Grid.comp.firstletterintanswerword+=(Grid.GRIDTILESIZE);
		}
		Grid.comp.answerprogress++;

		cell=Grid.comp.firstletterintanswerword;
		targetcell=((int)Grid.comp.gridY*Grid.GRIDTILESIZE*19)+(int)Grid.comp.gridX;
		targetrow = cell / Grid.GRIDTILESIZE;
		targetcol=cell-targetrow*Grid.GRIDTILESIZE;
		targetcell=targetcell+targetrow*Grid.GRIDTILESIZE*19+targetcol;
		// MAXLETTERSINGRID is 209*209, the size of the whole map. A next cell beyond it would index outside
		// the map.
		if(targetcell>=PlayerProgress.MAXLETTERSINGRID){return;}

		// The slot index must stay below GRIDTILESIZE, the size of the answergiven buffers.
		if(Grid.comp.answerprogress>=Grid.GRIDTILESIZE){return;}


		if(PlayerProgress.GetSolvedGridStatus(targetcell)==1){
			char solvedletter=TextDataCreator.comp.getLetter(targetcell);
			Grid.comp.answergiven[Grid.comp.answerprogress]=solvedletter;
		}
		

		// Reached when the step above lands on the word's last cell. answerprogress+1 then equals
		// the word length, so the comparison again covers the whole word from its first slot.
		if(Grid.comp.firstletterintanswerword==Grid.comp.endhighlightedLetter){
			// we have arrived at the end of the word having given all letters
			
			bool allmatch=true;
			int startrow=Grid.comp.starthighlightedLetter/Grid.GRIDTILESIZE;
			int startcol=Grid.comp.starthighlightedLetter-startrow*Grid.GRIDTILESIZE;
			int mapcell=((int)Grid.comp.gridY*Grid.GRIDTILESIZE*19)+(int)Grid.comp.gridX+startrow*Grid.GRIDTILESIZE*19+startcol;
			for(int xoo=0;xoo<Grid.comp.answerprogress+1;xoo++){
				if(Grid.comp.answergiven[xoo]!=TextDataCreator.comp.getLetter(mapcell)){allmatch=false;}
				if(Grid.comp.horizontalhighlight){
					mapcell+=1;
				}else{
					mapcell+=Grid.GRIDTILESIZE*19;
				}
			}
			// if we are ok then set up the answer
			if(allmatch){
				mapcell=((int)Grid.comp.gridY*Grid.GRIDTILESIZE*19)+(int)Grid.comp.gridX+startrow*Grid.GRIDTILESIZE*19+startcol;
				for(int xoo=0;xoo<Grid.comp.answerprogress+1;xoo++){
					PlayerProgress.SetSolvedGridStatus(mapcell,(char)1);
					if(Grid.comp.horizontalhighlight){
						mapcell+=1;
					}else{
						mapcell+=Grid.GRIDTILESIZE*19;
					}
				}
				PlayerProgress.SaveAnIndividualPuzzle((int)Grid.comp.gridX,(int)Grid.comp.gridY);
				PlayerProgress.IncreaseNumberOfWordsFound();
				Grid.comp.SetGridFullView();
				Grid.comp.getGridLetters();
				string word=string.Empty;
				for(int x=0;x<Grid.comp.answerprogress+1;x++)
				{word+=Grid.comp.answergiven[x];			}
				PlayerProgress.SetStatsForAFoundWord(word,Grid.comp.horizontalhighlight);
				Achievements.comp.seeIfAchievement(word);
			}
		}
			
	}

	/// <summary>
	/// Moves the title to y = -341+TitlesBoxOffset at half scale and shows it. It then hands off to
	/// SwitchOffAnswerTiles, which hides the tiles and sets the title text.
	/// </summary>
	public void updateGridTitles()
	{
		Vector2 offset1;
		offset1.x=0;
		offset1.y=-354 +TitlesBoxOffset+25-10-2;
		puzzleTitle.label.position=offset1;
		offset1.x=0;offset1.y=25;
		offset1.x=0.5f;				offset1.y=0.5f;
		puzzleTitle.label.scale=offset1;
		puzzleTitle.label.text = Dravevia.TextHandler.GetString("touchthegridMess");
		puzzleTitle.shadow.scale=offset1;
		puzzleTitle.shadow.text = Dravevia.TextHandler.GetString("touchthegridMess");
		// For the daily puzzle, a completed status (2) swaps the prompt for the come-back-tomorrow
		// message.
		if(FrontEnd.comp.DoingDailyDiamond){
			int puzstatus=PlayerProgress.GetStatusOfThisPuzzle(Grid.comp.validGrids[0]);
			if(puzstatus==2){
				puzzleTitle.label.text = Dravevia.TextHandler.GetString("DDtomorrowMess");
				puzzleTitle.shadow.text = Dravevia.TextHandler.GetString("DDtomorrowMess");
			}
		}
		
		
		puzzleTitle.label.hiddenRecursive = false;

		SwitchOffAnswerTiles();
	}

	/// <summary>
	/// Greys out or re-enables all twelve tiles without changing whether they are shown.
	/// </summary>
	public void DisableEnableAnswerTiles(bool disabled){
		for(int x=0;x<12;x++){
			answertile[x].answerbutton.disabledRecursive = disabled;
		}
	}

	/// <summary>
	/// Hides every tile and the bin and reveal buttons and resets the title prompt. In view mode 0,
	/// navigation buttons appear only once the player has beaten the first puzzle.
	/// </summary>
	public void SwitchOffAnswerTiles()
	{
		for(int x=0;x<12;x++){
			answertile[x].answerbutton.hiddenRecursive = true;
		}
		puzzleTitle.label.text = Dravevia.TextHandler.GetString("touchthegridMess");
		puzzleTitle.shadow.text = Dravevia.TextHandler.GetString("touchthegridMess");
		if(FrontEnd.comp.DoingDailyDiamond){
			int puzstatus=PlayerProgress.GetStatusOfThisPuzzle(Grid.comp.validGrids[0]);
			if(puzstatus==2){
				puzzleTitle.label.text = Dravevia.TextHandler.GetString("DDtomorrowMess");
				puzzleTitle.shadow.text = Dravevia.TextHandler.GetString("DDtomorrowMess");
			}
		}


		Info.comp.BinLettersButton.hiddenRecursive = true;
		Info.comp.RevealALetterButton.hiddenRecursive = true;

		if(Grid.comp.viewMode==0)
		{
			if(PlayerProgress.HasPlayerBeatenFirstPuzzle()){
				Grid.comp.startNavButtons(true);
			}
		}

	}


	/// <summary>
	/// titNum is not used. hide true hides the label, which is the opposite of "viewable".
	/// </summary>
	public void setPuzzleTitleViewable(int titNum,bool hide){

		puzzleTitle.label.hiddenRecursive=hide;
	}

	/// <summary>
	/// Label and shadow always get the same text so the shadow matches.
	/// </summary>
	public void setPuzzleTitleString(string st){

		puzzleTitle.label.text = st;
		puzzleTitle.shadow.text = st;
	}

	/// <summary>
	/// slot must be within 0 to 11. Tiles from 0 up to the answer length should hold the answer
	/// letters before bringOnAnswerTiles runs.
	/// </summary>
	public void setAnswerTileLetter(int slot,string letter)
	{
		answertile[slot].label.text = letter;
	}


	/// <summary>
	/// Shows the tiles for a word of anslen letters. Tiles below anslen keep their answer letters,
	/// the rest get random filler, and then everything is shuffled and laid out in two rows of six.
	/// The random seed comes from the answer letters, so the same answer always gives the same
	/// filler and order. anslen 0 shows no tiles and hides the bin and reveal buttons.
	/// </summary>
	public void bringOnAnswerTiles(int anslen){

		if(FrontEnd.comp.DoingDailyDiamond)
		{
			// Grid coordinates divided by GRIDTILESIZE give the puzzle position passed to the
			// status update.
			PlayerProgress.UpdateStatusOfThisPuzzle((int)Grid.comp.gridX/Grid.GRIDTILESIZE,(int)Grid.comp.gridY/Grid.GRIDTILESIZE);
			int puzstatus=PlayerProgress.GetStatusOfThisPuzzle(Grid.comp.validGrids[0]);
			if(puzstatus==2){
				Grid.comp.startNavButtons(true);
			}else{
				Grid.comp.navButtonsContainer.hiddenRecursive =true;
			}
		}else{
			Grid.comp.navButtonsContainer.hiddenRecursive =true;
		}


		answerlength=anslen;
		int numtiles=12;
		
		if(anslen==0){numtiles=0;}
		if(numtiles>12){numtiles=12;}

		int seedv=0;
		for(int x=0;x<anslen;x++)
		{
			// The seed is the sum of the first characters' codes. For example, the answer "CAT"
			// gives 67+65+84 = 216.
			seedv+=answertile[x].label.text.Substring( 0, 1).ToCharArray()[0];
		}
		Random.seed = seedv; 

		for(int x=answerlength;x<numtiles;x++)
		{
			// Random.Range with int bounds excludes 26, so the result is 0 to 25. Adding 65 yields
			// an uppercase 'A' to 'Z'.
			int randnum=Random.Range(0,26);
			string letter=string.Empty+(char)(randnum+65);
			answertile[x].label.text=letter;
		}

		
		// Layout: tiles are 72 apart starting at x = -180, so a row spans -180, -108, -36, 36,
		// 108, 180. Tile 6 restarts at -180 on the lower row (y -478); the top row is at y -416.
		float wordSpacing=72.0f;
		float offscale=1.0f;
		wordSpacing*=offscale;
		float offset1=-2.5f*wordSpacing;
		float offset2=-410;
		
		float rowstartx=offset1;
			
		for(int y=0;y<numtiles;y++){
			answertile[y].answerbutton.hiddenRecursive = false;
			if(y==6){
				offset1=rowstartx;
	
				offset2=-472;
			}
			answertile[y].answerbutton.localPositionX = offset1;
			answertile[y].answerbutton.localPositionY = offset2 - 6;
			answertile[y].answerbutton.scale=new Vector2(1,1);
			offset1+=wordSpacing;
		}

		for(int y=numtiles;y<12;y++){
			answertile[y].answerbutton.hiddenRecursive = true;
		}
			
		string firsttext=answertile[0].label.text;
		// Twenty random swaps among the visible tiles; a swap can pick the same tile twice.
		for(int y=0;y<20;y++){
			int swapa=Random.Range(0,numtiles);
			int swapb=Random.Range(0,numtiles);

			string btext=answertile[swapa].label.text;
			answertile[swapa].label.text=answertile[swapb].label.text;
			answertile[swapb].label.text=btext;
		}

		// If tile 0 still shows the letter it started with, it is swapped with tile 1 so the first
		// tile always changes.
		if(answertile[0].label.text==firsttext){
			string btext=answertile[0].label.text;
			answertile[0].label.text=answertile[1].label.text;
			answertile[1].label.text=btext;
		}

		if(numtiles==0)
		{
			Info.comp.BinLettersButton.hiddenRecursive = true;
			Info.comp.RevealALetterButton.hiddenRecursive = true;
		}else{
			Info.comp.BinLettersButton.hiddenRecursive = false;
			Info.comp.RevealALetterButton.hiddenRecursive = false;
		}
	}

	/// <summary>
	/// Re-shows the first hidden tile showing letter ch and returns its index, or -1 if none
	/// matches. Tile order decides which of several matching tiles returns.
	/// </summary>
	public int SwitchOnNextAvailableAnswerTile(char ch)
	{
		for(int x=0;x<12;x++)
		{
			if(answertile[x].answerbutton.hidden==true)
			{
				char tileletter=answertile[x].label.text.ToCharArray()[0];
				if(tileletter==ch)
				{
					answertile[x].answerbutton.hiddenRecursive = false;
					return x;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Keeps only tiles needed for the unsolved slots of the highlighted word and hides the rest.
	/// It also clears every placed letter and charges the bin cost. All twelve tiles are shown
	/// first so that the matching below starts from the full set.
	/// </summary>
	public void BinUnwantedLetters()
	{
		Info.comp.BinLettersButton.hiddenRecursive = true;
		for(int x=0;x<12;x++)
		{
			answertile[x].answerbutton.hiddenRecursive = false;
		}
			
		Grid.comp.answerprogress=(char)0;
		// Clears the whole buffer to '*' and resets the slot cursor, so all placed letters are
		// discarded.
		for(int x=0;x<Grid.GRIDTILESIZE;x++)
		{
			Grid.comp.answergiven[x]='*';
		}

		Grid.comp.getGridLetters();
				
		int wordlength=Grid.comp.endhighlightedLetter-Grid.comp.starthighlightedLetter;
		if(Grid.comp.horizontalhighlight==false){wordlength/=Grid.GRIDTILESIZE;}
		wordlength+=1;

		int cell=Grid.comp.starthighlightedLetter;
		char[] neededletters=new char[Grid.GRIDTILESIZE];
		int numneeded=0;
		// Collects, in slot order, the correct map letter of every unsolved slot.
		for(int gr=0;gr<wordlength;gr++)
		{
			int mapcell=((int)Grid.comp.gridY*Grid.GRIDTILESIZE*19)+(int)Grid.comp.gridX;
			int row = cell / Grid.GRIDTILESIZE;
			int col=cell-row*Grid.GRIDTILESIZE;
			mapcell=mapcell+row*Grid.GRIDTILESIZE*19+col;
			char letter=TextDataCreator.comp.getLetter(mapcell);
			if(PlayerProgress.GetSolvedGridStatus(mapcell)!=1)
			{
				neededletters[numneeded]=letter;
				numneeded++;
			}

			if(Grid.comp.horizontalhighlight){
				cell+=1;
			}else{
				cell+=Grid.GRIDTILESIZE;
			}
		}


		// claimedtile[y] records which tile covers needed slot y, and -1 means unclaimed.
		int[] claimedtile=new int[Grid.GRIDTILESIZE];
		for(int x=0;x<Grid.GRIDTILESIZE;x++){ claimedtile[x]=-1;}

		for(int x=0;x<12;x++)
		{
			char tileletter=answertile[x].label.text.ToCharArray()[0];
			bool needed=false;

			// A tile claims the first unclaimed slot with its letter. The complies check stops the
			// same tile from claiming a later slot too, so each tile covers at most one slot and
			// each slot at most one tile. For example, with needed letters L,O,L and tiles
			// L,O,L,X, tiles 0 to 2 claim slots 0 to 2 and tile 3 is hidden.
			for(int y=0;y<numneeded;y++){
				if(neededletters[y]==tileletter&&claimedtile[y]==-1){

					bool complies=true;
					for(int r=0;r<y;r++){
						if(claimedtile[r]==x){complies=false;}
					}
					if(complies){
						needed=true;
						claimedtile[y]=x;
					}
				}
			}

			if(needed==false)
			{
				answertile[x].answerbutton.hiddenRecursive = true;
			}
		}


		// The bin cost is charged and the quest event fired however many tiles were hidden.
		PlayerProgress.SpendCoins(PlayerProgress.getcostperbin());
		Quests.comp.EventHappened(Quests.questType.USEREMOVELETTERS);
	}

	/// <summary>
	/// Fills one slot with its correct letter and marks it solved. It picks the first empty
	/// unsolved slot, or failing that the first slot holding an unsolved placed letter, which is
	/// first returned to the pool. It then needs a visible tile showing the correct letter, taking
	/// one back from another slot if necessary. Coins are spent only when such a tile is found.
	/// </summary>
	public void RevealALetter(){

		int wordlength=Grid.comp.endhighlightedLetter-Grid.comp.starthighlightedLetter;
		if(Grid.comp.horizontalhighlight==false){wordlength/=Grid.GRIDTILESIZE;}
		wordlength+=1;
		
		int cell=Grid.comp.starthighlightedLetter;
		
		int slot = -1;
		int slotmapcell = 0;
		char baseletter = '*';
		int tileindex = -1;

		// first find a space to put the letter
		for(int gr=0;gr<wordlength;gr++)
		{
			int mapcell=((int)Grid.comp.gridY*Grid.GRIDTILESIZE*19)+(int)Grid.comp.gridX;
			int row = cell / Grid.GRIDTILESIZE;
			int col=cell-row*Grid.GRIDTILESIZE;
			mapcell=mapcell+row*Grid.GRIDTILESIZE*19+col;
			char letter=TextDataCreator.comp.getLetter(mapcell);
			// Pass one: the first slot that is empty and unsolved, plus the first visible tile
			// carrying its correct letter.
			if(Grid.comp.answergiven[gr]=='*' && PlayerProgress.GetSolvedGridStatus(mapcell)!=1)
			{
				slot = gr;
				slotmapcell = mapcell;
				baseletter = letter;
				// find a button match 
				for(int rrt=0;rrt<12;rrt++){
					if(answertile[rrt].answerbutton.hidden==false)
					{
						char tileletter=answertile[rrt].label.text.ToCharArray()[0];
						if(tileletter==baseletter){
							tileindex=rrt;
							break;
						}
					}
				}

				break;
			}
			
			if(Grid.comp.horizontalhighlight){
				cell+=1;
			}else{
				cell+=Grid.GRIDTILESIZE;
			}
		}

		// Pass two, only when no slot is empty: the first unsolved slot that holds a placed letter
		// is emptied back to the pool and becomes the target.
		if(slot==-1){
			cell=Grid.comp.starthighlightedLetter;
			
			for(int gr=0;gr<wordlength;gr++)
			{
				int mapcell=((int)Grid.comp.gridY*Grid.GRIDTILESIZE*19)+(int)Grid.comp.gridX;
				int row = cell / Grid.GRIDTILESIZE;
				int col=cell-row*Grid.GRIDTILESIZE;
				mapcell=mapcell+row*Grid.GRIDTILESIZE*19+col;
				char letter=TextDataCreator.comp.getLetter(mapcell);
				if(Grid.comp.answergiven[gr]!='*' && PlayerProgress.GetSolvedGridStatus(mapcell)!=1)
				{
					Grid.comp.ReturnALetterToThePool(col,row,gr,Grid.comp.answergiven[gr]);
					slot = gr;
					slotmapcell = mapcell;
					baseletter = letter;
					// find a button match 
					for(int rrt=0;rrt<12;rrt++){
						if(answertile[rrt].answerbutton.hidden==false)
						{
							char tileletter=answertile[rrt].label.text.ToCharArray()[0];
							if(tileletter==baseletter){
								tileindex=rrt;
								break;
							}
						}
					}
					
					break;
				}
				
				if(Grid.comp.horizontalhighlight){
					cell+=1;
				}else{
					cell+=Grid.GRIDTILESIZE;
				}
			}
		}

		if(slot!=-1){			
			// now find a corresponding butotn
			if(tileindex==-1){
				cell=Grid.comp.starthighlightedLetter;

				for(int gr=0;gr<wordlength;gr++)
				{
					int mapcell=((int)Grid.comp.gridY*Grid.GRIDTILESIZE*19)+(int)Grid.comp.gridX;
					int row = cell / Grid.GRIDTILESIZE;
					int col=cell-row*Grid.GRIDTILESIZE;
					mapcell=mapcell+row*Grid.GRIDTILESIZE*19+col;
					char letter=TextDataCreator.comp.getLetter(mapcell);
					if(Grid.comp.answergiven[gr]==baseletter && PlayerProgress.GetSolvedGridStatus(mapcell)!=1)
					{
						tileindex = Grid.comp.ReturnALetterToThePool(col,row,gr,Grid.comp.answergiven[gr]);
						break;
					}
					
					if(Grid.comp.horizontalhighlight){
						cell+=1;
					}else{
						cell+=Grid.GRIDTILESIZE;
					}
				}
			}
			
			// AnswerTilePressed with slot as preferred places the letter exactly in that slot and
			// may complete the word. The slot is then marked solved and the puzzle saved.
			if(tileindex!=-1){
				
				AnswerTilePressed(tileindex,slot);
				PlayerProgress.SpendCoins(PlayerProgress.getcostperreveal());
				Quests.comp.EventHappened(Quests.questType.USEREVEALALETTER);
				PlayerProgress.SetSolvedGridStatus(slotmapcell,(char)1);
				PlayerProgress.SaveAnIndividualPuzzle((int)Grid.comp.gridX,(int)Grid.comp.gridY);
			}
		}
	}
	/// <summary>
	/// Opens the title box for the current puzzle and hides the title line. The box starts 700
	/// units off to the side matching the sign of aimxco, and Update slides it in horizontally. Y
	/// is set straight to the aim. The cost line reads in coins or tokens according to
	/// coinsortokens.
	/// </summary>
	public void SwitchOnTitleBox(int headingtype,int puzzlelength,int cost,bool coinsortokens,float aimxco,float aimyco){
	// headingtype==0 == new puzzle, go over and try out the grid
	// headingtype==1 == not new yet, still need to beat it
	// headingtype==2 == replaying a completed puzzle 
	// headingtype==3 == continuing with a previously started puzzle

		titleboxContainer.hiddenRecursive=false;
		puzzleTitle.label.hiddenRecursive=true;

		titleboxaimXco=aimxco;
		titleboxaimYco=aimyco;

		if(aimxco>0){
			titleboxContainer.localPositionX=700;
		}else{
			titleboxContainer.localPositionX=-700;
		}
		titleboxContainer.localPositionY =aimyco;

		if(headingtype==0){
			titleboxTitle.text=Dravevia.TextHandler.GetString("newpuzzleMess");
		}
		if(headingtype==1){
			titleboxTitle.text=Dravevia.TextHandler.GetString("continuewithpuzzleMess");
		}
		if(headingtype==2){
			titleboxTitle.text=Dravevia.TextHandler.GetString("replaypuzzleMess");
			// The new-game button appears only for heading type 2 and is hidden for every other
			// type.
			titleboxnewgameButton.hiddenRecursive=false;
		}else{
			titleboxnewgameButton.hiddenRecursive=true;
		}
		if(headingtype==3){
			titleboxTitle.text=Dravevia.TextHandler.GetString("continuewithpuzzleMess");
		}

		if(coinsortokens==true){
			titleboxCost.text=Dravevia.TextHandler.GetString("costMess")+" "+cost+ " "+Dravevia.TextHandler.GetString("coinsMess");
		}else{
			titleboxCost.text=Dravevia.TextHandler.GetString("costMess")+" "+cost+ " "+Dravevia.TextHandler.GetString("tokensMess");
		}
		// Resets every optional part before the prize-puzzle check below, so a previous opening's
		// prize layout does not carry over.
		titleboxCost.localPositionY=18;
		titleboxdescription.text=string.Empty;
		titleboxbuyforcoinsButton.hiddenRecursive = true;
		titleboxbuyfortokensButton.hiddenRecursive = true;
		titleboxOr.hiddenRecursive = true;

		// Prize puzzle offered as new: shows both buy buttons, with the coin price at 60 times the
		// token cost (cost 10 gives 600 coins), adds the description, moves the cost label down,
		// and hides the tick button.
		if(headingtype==0 && Grid.comp.validGrids[0]==Grid.comp.prizepuzzle){
			
			tokensCost.text=cost+" "+Dravevia.TextHandler.GetString("tokensMess");
			coinsCost.text=(cost*60)+" "+Dravevia.TextHandler.GetString("coinsMess");


			titleboxdescription.text=Dravevia.TextHandler.GetString("prizepuzzleMess");
			titleboxCost.localPositionY=-46;
			titleboxCost.text=Dravevia.TextHandler.GetString("costMess");
			titleboxbuyforcoinsButton.hiddenRecursive = false;
			titleboxbuyfortokensButton.hiddenRecursive = false;
			titleboxOr.hiddenRecursive = false;
			titleboxtickButton.hiddenRecursive = true;
		}

		// A zero cost shows no cost line.
		if(cost==0)
		{
			titleboxCost.text=string.Empty;
		}
		// Checked last, so for heading types 1 and 3 the cost line always becomes a found-words
		// count such as "12 / 40", even when cost is 0.
		if(headingtype==1 || headingtype==3)
		{
			titleboxCost.text=Dravevia.TextHandler.GetString("wordsfoundMess")+" "+PlayerProgress.numwordsfoundperpuzzle[Grid.comp.validGrids[0]];
			titleboxCost.text+=" / "+PlayerProgress.CalculateNumWordsInPuzzleFromPnum(Grid.comp.validGrids[0]);
		}
	}

	/// <summary>
	/// Same dismissal steps as the box buttons use: hide the box, record the time, and show the
	/// title line again.
	/// </summary>
	public void dismissPuzzleSelectBox(){
		titleboxContainer.hiddenRecursive=true;
		titleboxdismissedtime=Time.time;	
		puzzleTitle.label.hiddenRecursive = false;
	}
	
}
