/*
 * In-game HUD that shows lives, rings, combo, level and debug readouts, and turns jump and crouch
 * button presses into player input. It spends and times the three powerups (shield, magnetic, slow
 * motion): each press takes one from PowerUpController, starts the effect in GameController, and
 * then Update fills the button sprite until the set duration has passed. StartCountDown runs a
 * self-restarting coroutine that counts down before play starts or resumes. At the end of the
 * countdown it hands control back and restores time, audio and pausing.
 */
using UnityEngine;
using System.Collections;

public class HudController : BaseInGame
{
	[SerializeField]
	public UILabel fntLifes;
	[SerializeField]
	public UILabel fntRings;
	[SerializeField]
	public UILabel fntCombo;
	[SerializeField]
	public UILabel fntLevel;
	[SerializeField]
	public UILabel fntHighlight;
	[SerializeField]
	public UILabel fntNextLife;
	[SerializeField]
	public UISprite sprHeart;
	//Debug
	[SerializeField]
	public UILabel dbgTime;
	[SerializeField]
	public UILabel dbgSpeed;
	[SerializeField]
	public UILabel dbgFPS;
	
	[SerializeField]
	public UITweener tweenBtnPause;
	[SerializeField]
	public UITweener tweenHighligh;
	
	// POWERUPS
	public GameObject btnSlowMotionLeft, btnShieldLeft, btnMagneticLeft;
	public GameObject btnSlowMotionRight, btnShieldRight, btnMagneticRight;
	public UISprite bntSlowMotionFillLeft, btnShieldFillLeft, btnMagneticFillLeft;
	public UISprite bntSlowMotionFillRight, btnShieldFillRight, btnMagneticFillRight;
	public UILabel fntShield1, fntShield2;
	public UILabel fntSlow1, fntSlow2;
	public UILabel fntMagnetic1, fntMagnetic2;
	
	/// <summary>
	/// Each powerup has an active flag and its elapsed time in real seconds. Update advances the
	/// time and ends the effect once it passes the powerup's Globals duration.
	/// </summary>
	public bool bShield       = false;
	public float fShieldTime  = 0;

	
	public bool bMagnetic       = false;
	public float fMagneticTime  = 0;
	
	public bool bSlowMotion       = false;
	public float fSlowMotionTime  = 0;
	
	/// <summary>
	/// Countdown step. It is decreased after every CountDown step and reaches -1 on the final step.
	/// </summary>
	private int iCounter = 0;
	/// <summary>
	/// True while counting down after a pause. It selects the short "3, 2, 1" path and the resume
	/// actions at the "go" step.
	/// </summary>
	private bool bResume = false;
	
	/// <summary>
	/// LifeController must be initialised before the life count is read for the label.
	/// </summary>
	public override void Show()
	{
		base.Show();
		LifeController.instance.Init();
		SetLife(LifeController.instance.GetLifes());
		//Debug
		if (!GameController.instance.bDebug) {
			dbgFPS.text   = string.Empty;
			dbgSpeed.text = string.Empty;
			dbgTime.text  = string.Empty;
		}
		//End Debug
		ConfigPowerUps();
		// currentLevelNumber starts at zero, so level 0 is shown as "level 1".
		fntLevel.text = Localization.instance.Get("level") + " " + (GameController.instance.currentLevelNumber + 1);
	}
	
	/// <summary>
	/// Refreshes the remaining-count labels, and shows or hides each pair of left and right
	/// buttons. Visible buttons stack upward in the order shield, slow motion, magnetic at y 230,
	/// 315 and 400. The shield pair keeps the position it already has.
	/// </summary>
	public void ConfigPowerUps () {
		fntShield1.text = "x" + PowerUpController.instance.puShield.ToString();
	    fntShield2.text = "x" + PowerUpController.instance.puShield.ToString();
		fntSlow1.text = "x" + PowerUpController.instance.puSlow.ToString();;
		fntSlow2.text = "x" + PowerUpController.instance.puSlow.ToString();
		fntMagnetic1.text = "x" + PowerUpController.instance.puMagnetic.ToString();;
		fntMagnetic2.text = "x" + PowerUpController.instance.puMagnetic.ToString();
		
		// pos counts how many buttons are already placed below the current one. For example, with
		// no shields, two slow and one magnetic: slow goes to 230 and magnetic to 315.
		int pos = 0;
		
		if (PowerUpController.instance.puShield > 0) {
			btnShieldLeft.SetActive(true);
            btnShieldRight.SetActive(true);
			pos++;
			
		}else {
			btnShieldLeft.SetActive(false);
			btnShieldRight.SetActive(false);
		}
		
		if (PowerUpController.instance.puSlow > 0) {
			btnSlowMotionLeft.SetActive(true);
			btnSlowMotionRight.SetActive(true);
			
			if (pos == 0) {
				btnSlowMotionLeft.transform.localPosition  = new Vector3(60, 230, -10);
				btnSlowMotionRight.transform.localPosition = new Vector3(-60, 230, -10);
			}else {
				btnSlowMotionLeft.transform.localPosition  = new Vector3(60, 315, -10);
				btnSlowMotionRight.transform.localPosition = new Vector3(-60, 315, -10);
			}
			
			pos++;
		}else {
			btnSlowMotionLeft.SetActive(false);
			btnSlowMotionRight.SetActive(false);
		}
		
		if (PowerUpController.instance.puMagnetic > 0) {
			btnMagneticLeft.SetActive(true);
			btnMagneticRight.SetActive(true);
			
			if (pos == 0) {
				btnMagneticLeft.transform.localPosition  = new Vector3(60, 230, -10);
				btnMagneticRight.transform.localPosition = new Vector3(-60, 230, -10);
			}else if (pos == 1) {
				btnMagneticLeft.transform.localPosition  = new Vector3(60, 315, -10);
				btnMagneticRight.transform.localPosition = new Vector3(-60, 315, -10);
			}else {
				btnMagneticLeft.transform.localPosition  = new Vector3(60, 400, -10);
				btnMagneticRight.transform.localPosition = new Vector3(-60, 400, -10);
			}
		}else {
			btnMagneticLeft.SetActive(false);
			btnMagneticRight.SetActive(false);
		}
	}
	
	public void SetNextLifeTime (int pMinutes, int pSeconds) {
		// Both parts are zero-padded, so 4 minutes 7 seconds shows "04:07".
		fntNextLife.text = pMinutes.ToString("00") + ":" + pSeconds.ToString("00");
	}
	
	public void SetLife (int pLifes) {
		fntLifes.text = pLifes.ToString();
	}
	
	public void OnPressPause () {
		GA.API.Design.NewEvent("inGame:pause");
		interfaceController.pauseController.PauseUnpause();
	}
	
	public void OnPressJump () {
		if ( GameController.instance.playerController.HasControl() ) {
			GameController.instance.playerController.bClickedJump = true;
		}
	}
	
	public void OnReleaseJump () {
		GameController.instance.playerController.bClickedJump = false;
	}
	
	public void OnPressCrouch () {
		if ( GameController.instance.playerController.HasControl() ) {
			GameController.instance.playerPhysics.Crouch();
		}
	}
	
	public void OnReleaseCrouch () {
		GameController.instance.playerPhysics.UnCrouch();
	}
	
	/// <summary>
	/// Spends one shield and refreshes the buttons, which hides them when the count reaches zero.
	/// It restarts the timer from zero and begins the effect.
	/// </summary>
	public void OnReleaseShield () {
		PowerUpController.instance.puShield -= 1;
		ConfigPowerUps();
		fShieldTime  = 0;
		GameController.instance.StartShield();
		bShield = true;
	}
	
	/// <summary>
	/// Resetting the fill to 1 returns the button sprite to its full state for the next use.
	/// </summary>
	public void EndShield () {
		btnShieldFillLeft.fillAmount  = 1;
		btnShieldFillRight.fillAmount = 1;
		bShield = false;
		GameController.instance.StopShield();
	}
	
	public void OnReleaseMagnetic () {
		PowerUpController.instance.puMagnetic -= 1;
		ConfigPowerUps();
		fMagneticTime = 0;
		GameController.instance.StartMagnetic();
		bMagnetic = true;
	}
	
	public void EndMagnetic () {
		btnMagneticFillLeft.fillAmount  = 1;
		btnMagneticFillRight.fillAmount = 1;
		bMagnetic = false;
		GameController.instance.StopMagnetic();
	}
	
	public void OnReleaseSlowMotion () {
		PowerUpController.instance.puSlow -= 1;
		ConfigPowerUps();
		fSlowMotionTime = 0;
		GameController.instance.StartSlowMotion();
		bSlowMotion = true;
	}
	
	public void EndSlowMotion () {
		bntSlowMotionFillLeft.fillAmount  = 1;
		bntSlowMotionFillRight.fillAmount = 1;
		bSlowMotion = false;
		GameController.instance.StopSlowMotion();
	}
	
	/// <summary>
	/// The three powerups are timed separately, so several can run at once.
	/// </summary>
	public void Update () {
		if (bSlowMotion) {
			if (!GameController.instance.bPaused) {
				// Time.deltaTime is scaled, so dividing by timeScale gives real time. At timeScale
				// 0.5 with deltaTime 0.01, the timer advances 0.02 s, and slow motion does not
				// stretch its own duration.
				fSlowMotionTime += Time.deltaTime / Time.timeScale;
				bntSlowMotionFillLeft.fillAmount  = fSlowMotionTime / Globals.SLOWMOTION_DURATION;
				bntSlowMotionFillRight.fillAmount = fSlowMotionTime / Globals.SLOWMOTION_DURATION;
			}
			// This check sits outside the pause test, but the time only grows while unpaused.
			if (fSlowMotionTime > Globals.SLOWMOTION_DURATION) {
				EndSlowMotion();
			}
		}
		
		if (bMagnetic) {
			if (!GameController.instance.bPaused) {
				fMagneticTime += Time.deltaTime / Time.timeScale;
				btnMagneticFillLeft.fillAmount  = fMagneticTime / Globals.MAGNETIC_DURATION;
				btnMagneticFillRight.fillAmount = fMagneticTime / Globals.MAGNETIC_DURATION;
			}
			if (fMagneticTime > Globals.MAGNETIC_DURATION) {
				EndMagnetic();
			}
		}
		
		if (bShield) {
			if (!GameController.instance.bPaused) {
				fShieldTime  += Time.deltaTime / Time.timeScale;
				btnShieldFillLeft.fillAmount  = fShieldTime / Globals.SHIELD_DURATION;
				btnShieldFillRight.fillAmount = fShieldTime / Globals.SHIELD_DURATION;
			}
			if (fShieldTime > Globals.SHIELD_DURATION) {
				EndShield();
			}
		}
	}
	
	public void SetRings (string pText) {
		fntRings.text = pText;
    }
	
	public void SetCombo (int pCombo) {
		fntCombo.text = pCombo.ToString();
	}
	
	//Debug Info
	public void SetDebug (int pTotalSeconds, float pXVelocity) {
		// The total is split into minutes and seconds, so 125 shows "02:05".
		int seconds = pTotalSeconds % 60;
		int minutes = pTotalSeconds / 60;
		
		dbgTime.text   = "Time: " + string.Format("{0:00}:{1:00}", minutes, seconds);
		dbgSpeed.text  = "Speed: " + string.Format("{0:0.000}", pXVelocity);
		dbgFPS.text    = "FPS: "  + FPS.GetFPS();
	}
	
	//COUNT DOWN
	public void StartCountDown (bool pResume) {
		bResume = pResume;
		if (pResume) {
			// Resume shows 3 at once, then steps 2, 1, go.
			iCounter = 2;
			fntHighlight.text = (iCounter+1).ToString();
		}else {
			// A fresh start shows "get ready" twice, then 4, 3, 2, 1, go, at one second per step.
			iCounter = 5;
			fntHighlight.text = Localization.instance.Get("title_get_ready");
		}
		
		fntHighlight.gameObject.SetActive(true);
		tweenHighligh.Play(true);
		StartCoroutine(CountDown());
	}
	
	/// <summary>
	/// Each call handles one step and starts the next call before it decrements iCounter. This
	/// works because the new coroutine first yields on its wait, so it reads the decremented value
	/// later. The -1 step does not restart, which ends the chain.
	/// </summary>
	IEnumerator CountDown ()
    {
		if (!bResume) {
			yield return new WaitForSeconds(1);
		}else {
			// While resuming, PauseController has set timeScale to 0.0001. This scaled wait
			// therefore lasts about one real second.
			yield return new WaitForSeconds(0.0001f);
		}

		// Final step: hides the text, shows the pause button again and allows pausing.
		if (iCounter < 0) {
			fntHighlight.gameObject.SetActive(false);			
			tweenHighligh.enabled = false;
			tweenBtnPause.Play(true);
			interfaceController.pauseController.bCanPause = true;
		}else if (iCounter == 0) {
            fntHighlight.text = Localization.instance.Get("title_go_noob");
			GameController.instance.bPaused = false;
			GameController.instance.playerController.GiveControl();
			GA.API.Design.NewEvent("inGame:start");
			if (!bResume) {
				GameController.instance.StartTimer();
				AudioController.PlayMusicPlaylist();
			}else {
				GameController.instance.ResumeTimer();
				Time.timeScale = interfaceController.pauseController.fPreviousTS;
				AudioController.UnpauseAll(0);
			}
			
			// Cleared so the closing -1 step waits a normal second at the restored timescale.
			bResume = false;
			StartCoroutine(CountDown());
		}else if (iCounter  == 5) {
			StartCoroutine(CountDown());
			fntHighlight.text = Localization.instance.Get("title_get_ready");
		}else {
			StartCoroutine(CountDown());
			fntHighlight.text = iCounter.ToString();
			AudioController.Play("countDown");
			
		}
		// Runs after the next step has been scheduled. The scheduled step sees this new value when
		// its wait ends.
		iCounter -= 1;
	}
	
	public void StartDie () {
		// Time is put back to normal speed so the 3.5 s delay before the end screen is not
		// stretched by slow motion.
		Time.timeScale = 1;
		fntHighlight.text = Localization.instance.Get("title_you_died");
		fntHighlight.gameObject.SetActive(true);
		tweenHighligh.Play(true);
		GA.API.Design.NewEvent("inGame:LevelEnd:Die");
		Invoke("EndDie", 3.5f);
	}
	
	public void EndDie () {
		fntHighlight.gameObject.SetActive(false);
		interfaceController.endScreenController.Show(false);
	}
}
