/*
 * Quit prompt: Yes exits the application, while No and Login close it. It uses a shorter 0.25 s
 * animation, and the fade backdrop is turned on only after the open animation has finished.
 */
using UnityEngine;

public class ConfirmQuitController : BaseMenu
{
	public GameObject goFade;
	
	public void OnClickYes () {
		Application.Quit();
	}
	
	public void OnClickNo () {
		Hide();
	}
	
	public override void Show () {
		// Must be set before base.Show, which copies ANIM_DURATION into every tween.
		ANIM_DURATION = 0.25f;
		base.Show ();
		Invoke("ShowFade", ANIM_DURATION);
	}
	
	public override void Hide () {
		// Cancelling a pending ShowFade stops the backdrop from appearing after the prompt has
		// already been closed.
		if (IsInvoking("ShowFade")) {
			CancelInvoke("ShowFade");
		}
		goFade.SetActive(false);
		base.Hide ();
	}
	
	public void ShowFade () {
		goFade.SetActive(true);
	}
	
	public void OnClickLogin () {
		FacebookController.instance.Login();
		Hide();
	}
}
