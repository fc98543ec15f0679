using UnityEngine;

public class AndroidQuit : MonoBehaviour {

	public static bool morePressed;
	public static int backStatus;

	public static bool mapMode = true;
	public static bool mainMenu = true;

	// Use this for initialization
	void Start () {
        morePressed = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		// An open popup takes the back key first, and the method returns so the menu and puzzle
		// branches do not also run.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			
			Debug.Log("QUIT BUTTON SHOWN");

			// if a popup is running, the android BACK/ESCAPE button will take us out of the popup
			Debug.Log ("AW Here1 MapMode = " + mapMode);
			if (Popup.comp.doingPopup) {
				// A hidden back button means the popup only offers close, so the press is treated
				// as the X button.
				if (Popup.comp.backButton.hidden)	Popup.comp.processXButtonPress();
				else                             	Popup.comp.processBackButtonPress();
				return;
			}
			
		
			if (backStatus == 0) {
				// Wait menu
			}

			// Starting the fade with newGameStatus 0 leaves the menu. Tutorials are dismissed
			// first so their disabled buttons are restored.
			if (backStatus == 1) {
			// We're in the menu, so just quit

				dismissTutorials();
				FrontEnd.comp.fadeDir = 1;
				FrontEnd.comp.fadeVal = 0;
				Example.newGameStatus = Example.START_MENU;    
			
			}

			if (backStatus == 2) {
				// We're in a puzzle, so Pause it

				dismissTutorials();

				PlayerProgress.Settouchedpausebutton();
				// Resets the pause-button lesson timer because the player has just paused by hand.
				Tutorials.comp.SetALessonsTimer (Tutorials.tutorialid.PAUSE_BUTTON, -120.0f);
			
				// Start the pause popup
				Popup.comp.doingPopup = true;
				Popup.comp.popupStatus = Popup.popupstatus.START;
				Popup.comp.popupID = Popup.popupid.MAIN_GAME_PAUSE;
				// Stops the game timer while the pause popup is shown.
				Example.comp.updateTimeFlag = false;
			}
		}
	
	}

	void dismissTutorials()
	{
		// Dismiss any tutorial that is on the screen

		if (Tutorials.comp.doingTutorial) {
			Tutorials.comp.restoreDisabledButtons();
			Tutorials.comp.tutorialContainer.hiddenRecursive = true;
			Tutorials.comp.doingTutorial = false;
			Tutorials.comp.tutorialStatus = Tutorials.tutorialstatus.START;
			// Restores the timer state the tutorial saved, then clears the flag so it is not
			// reused.
			Example.comp.updateTimeFlag = Tutorials.comp.restartTimerFlag;
			Tutorials.comp.restartTimerFlag = false;
		}
	}
}
