/*
 * On start, links this menu's clothing controller to the scene's MainMenuController and registers
 * it with the inventory controller, then applies all clothing.
 */
using UnityEngine;

public class PlayerRunningMenu : MonoBehaviour
{
	public ClothController clothController;

	void Start ()
	{
		// Find needs an object named exactly MainMenuController in the scene.
		this.clothController.mainMenuController = GameObject.Find("MainMenuController").GetComponent<MainMenuController>();
		this.clothController.mainMenuController.inventoryController.runningClothController = this.clothController;
		this.clothController.SetAll();
	}
}
