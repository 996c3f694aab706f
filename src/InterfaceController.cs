/*
 * Wires the in-game panels together and routes the back key. Awake gives every panel a reference
 * back to this controller and then hides them all. Start shows only the HUD. Each frame, Escape or
 * A goes to the front-most thing that can handle it.
 */
using UnityEngine;

public class InterfaceController : MonoBehaviour
{
	public GameController  		  gameController;
	public HudController   		  hudController;
	public PauseController 	 	  pauseController;
	public ConfirmController      confirmController;
	public EndScreenController    endScreenController;
	public ThanksForPlayingController thanksForPlayingController;
	
	/// <summary>
	/// SetAll must come before HideAll, because HideAll's Hide overrides can use
	/// interfaceController.
	/// </summary>
	private void Awake () {
		SetAll();
		HideAll();
	}
	
	private void Start () {
		hudController.Show();
	}
	
	public void SetAll () {
		hudController.interfaceController 			= this;
		pauseController.interfaceController 		= this;
		confirmController.interfaceController 		= this;
		endScreenController.interfaceController 		= this;
		thanksForPlayingController.interfaceController = this;
	}
	
	public void HideAll () {
		hudController.Hide();
		pauseController.Hide();
		confirmController.Hide();
		endScreenController.Hide();
		thanksForPlayingController.Hide();
	}
	
	private void Update () {
		// Priority order: an open confirm dialog is dismissed first, then an open pause menu
		// resumes play. Otherwise the game pauses, but only if the countdown has allowed pausing.
		if ( Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.A) ) {
			if (confirmController.bShowing) {
				confirmController.OnPressNo();
			}else if (pauseController.bShowing) {
				pauseController.OnPressContinue();
			}else if (pauseController.bCanPause){
				hudController.OnPressPause();
			}
		}
	}
	
}
