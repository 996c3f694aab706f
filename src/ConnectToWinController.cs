/*
 * Prompt that offers a Facebook login; both Login and Close dismiss it. It opens with a 0.25 s
 * animation and turns on its fade backdrop only after that animation has finished.
 */
using UnityEngine;

public class ConnectToWinController : BaseMenu
{
	public GameObject goFade;
	
	public override void Show () {
		ANIM_DURATION = 0.25f;
		base.Show ();
		Invoke("ShowFade", ANIM_DURATION);
	}
	
	/// <summary>
	/// Cancels the pending backdrop so it never appears once the prompt is hidden.
	/// </summary>
	public override void Hide () {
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
	
	public void OnClickClose () {
		Hide();
	}
}
