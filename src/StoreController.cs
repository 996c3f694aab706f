/*
 * Store hub menu: each button records an analytics design event, hides this menu and opens the
 * next one after ANIM_DURATION.
 */
using System.Collections.Generic;
using Mitaza.Utils;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class StoreController : BaseMenu {

	public List<Transform> arrButtonsToScale;
	
	public override void Show()
	{
		GA.API.Design.NewEvent("store:ShowStore");
		
		base.Show();
	}
	
	public void OnClickClose()
	{
		GA.API.Design.NewEvent("store:CloseStore");
		
		Hide();
		// Invoke calls Show by name after the delay, letting this menu's hide animation run before
		// the next menu appears.
		mainMenuController.menuController.Invoke("Show", ANIM_DURATION);
	}
	
	public void OnClickPowerUps()
	{
		GA.API.Design.NewEvent("store:Powerups");
		
		Hide();
		mainMenuController.storePowerUpController.Invoke("Show", ANIM_DURATION);
	}
	
	public void OnClickItens()
	{
		GA.API.Design.NewEvent("store:Itens");
		
		Hide();
		mainMenuController.storeItemController.Invoke("Show", ANIM_DURATION);
	}
}
