/*
 * Full-screen wait panel with a spinning loading sprite and a message. ShowWithMessage sets a
 * custom message and also shows the small loading dots; Show uses the localized "loading" text
 * without them. Hide always hides both.
 */
using Mitaza.Utils;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class WaitController : BaseMenu
{
	public Transform sprLoading;
	public UILabel fntMessage;
	
	// Update is called once per frame
	void Update () {
		// Turns 7 degrees about z every frame, so the spin speed depends on frame rate.
		sprLoading.localEulerAngles = new Vector3(0, 0, sprLoading.localEulerAngles.z + 7f);
	}
	
	public void ShowWithMessage(string pMessage)
	{
		fntMessage.text = pMessage;
		
		bShowing = true;
		gameObject.SetActive(true);
		
		mainMenuController.smallLoadingController.Show();
	}
	
	public override void Show()
	{
		fntMessage.text = Localization.instance.Get("loading");
		
		bShowing = true;
		gameObject.SetActive(true);
	}
	
	public override void Hide()
	{
		bShowing = false;
		gameObject.SetActive(false);
		
		// Hiding the dots when they were never shown only deactivates an already inactive object.
		mainMenuController.smallLoadingController.Hide();
	}
}
