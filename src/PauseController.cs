/*
 * Pause menu that freezes and resumes the game. Restart and Menu only open the confirm dialog with
 * the matching state. Unpausing does not restore time directly; it hands off to the HUD countdown.
 */
using UnityEngine;

public class PauseController : BaseInGame
{
	public bool bCanPause = false;
	/// <summary>
	/// The timescale in force when the game was paused. The HUD countdown restores it at the "go"
	/// step.
	/// </summary>
	public float fPreviousTS = 1;
	
	public void OnPressContinue () {
		GA.API.Design.NewEvent("inGame:Continue");
		PauseUnpause();
	}
	
	public void OnPressRestart () {
		GA.API.Design.NewEvent("inGame:Restart");
		interfaceController.confirmController.Show(ConfirmController.ConfirmState.RESET);
	}
	
	public void OnPressMenu () {
		GA.API.Design.NewEvent("inGame:Menu");
		interfaceController.confirmController.Show(ConfirmController.ConfirmState.MENU);
	}
	
	/// <summary>
	/// Toggles the gameController's bPaused flag and then acts on its new value.
	/// </summary>
	public void PauseUnpause () {
		interfaceController.gameController.bPaused = !interfaceController.gameController.bPaused;
		
		if (interfaceController.gameController.bPaused) {
			// Saved before timeScale is zeroed, so a slowed game resumes slowed.
			fPreviousTS      = Time.timeScale;
			// Set before Show so the menu tweens use 0.2 s.
			ANIM_DURATION    = 0.2f;
			Show();
			Time.timeScale   = 0;
			AudioController.PauseAll(0);
			interfaceController.hudController.tweenBtnPause.Play(false);
			// Pausing stays disabled until the countdown's last step turns it back on.
			bCanPause = false;
		}else {
			Hide();
			// A tiny timescale (rather than 0) keeps the game almost still while letting the
			// countdown's scaled 0.0001 s waits last about one second each.
			Time.timeScale   = 0.0001f;
			interfaceController.hudController.StartCountDown(true);
		}
	}
}
