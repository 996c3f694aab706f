/*
 * Confirmation panel that remembers which action it was opened for and, on Yes, spends one life
 * and then sends the player through the loading scene.
 */
using UnityEngine;

public class ConfirmController : BaseInGame {
	
	public enum ConfirmState{
		MENU,
		RESET
	};
	
	private ConfirmState currentState;
	
	public void Show(ConfirmState pState)
	{
		// ANIM_DURATION is static, so this also shortens Show on every other BaseInGame panel
		// shown after this one.
		BaseInGame.ANIM_DURATION = 0.2f;
		currentState = pState;
		
		Show ();
		
	}
	
	public void OnPressNo()
	{
		GA.API.Design.NewEvent("inGame:PressNO");
		
		Hide();
	}
	
	public void OnPressYes()
	{
		GA.API.Design.NewEvent("inGame:PressYES");
		
		switch(currentState)
		{
		case ConfirmState.MENU:
			LifeController.instance.RemoveLife(1);
			
			MainMenuController.nextMainMenuState = MainMenuController.MainMenuState.MENU;
			LoadingController.NextScene = "SceneMainMenu";
			Application.LoadLevel("SceneLoading");
			break;
		case ConfirmState.RESET:
			LifeController.instance.RemoveLife(1);
			
			// The life has already been removed at this point, so the count checked here is the
			// one left after this press.
			if(LifeController.instance.GetLifes() > 0)
			{
				// LoadingController.NextScene is left unchanged on this path.
				Application.LoadLevel("SceneLoading");
			}else{
				MainMenuController.nextMainMenuState = MainMenuController.MainMenuState.LEVELMAP;
				LoadingController.NextScene = "SceneMainMenu";
				Application.LoadLevel("SceneLoading");
			}
			break;
		}
	}
}
