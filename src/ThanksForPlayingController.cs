/*
 * End panel whose menu button goes back to the main menu through the loading scene.
 */
using UnityEngine;

public class ThanksForPlayingController : BaseInGame
{
	public void OnPressMenu() {
		// Both statics must be set before SceneLoading opens: LoadingController reads NextScene,
		// and the main menu reads its start state.
		MainMenuController.nextMainMenuState = MainMenuController.MainMenuState.MENU;
		LoadingController.NextScene = "SceneMainMenu";
		Application.LoadLevel("SceneLoading");
	}
}
