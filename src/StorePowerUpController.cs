/*
 * Shows the power-up store: owned counts in three labels and a scrolling list built from
 * Globals.arrPowerUps. Show fills the counts and shows the money panel at once, but sets the list
 * size only after ANIM_DURATION; closing cancels that pending call, empties the scroller and
 * reopens the store hub after the same delay. The scroller fills each row through
 * UpdateRowCallback, which indexes Globals.arrPowerUps directly.
 */
using System;
using Mitaza.Utils;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class StorePowerUpController : BaseMenu
{
    public MidBasedScroller midBasedScroller;

    public UILabel fntShield, fntSlow, fntMagnetic;

    void Start()
    {
        midBasedScroller.UpdateRowCallback += new Action<GameObject, int>(UpdateRowCallback);
    }

    public override void Show()
    {
        base.Show();

        UpdateInfos();

        mainMenuController.moneyController.Show();

        Invoke("CreateList", ANIM_DURATION);
    }

    public void UpdateInfos()
    {
        fntSlow.text = PowerUpController.instance.puSlow.ToString();
        fntShield.text = PowerUpController.instance.puShield.ToString();
        fntMagnetic.text = PowerUpController.instance.puMagnetic.ToString();
    }

    public void CreateList()
    {
        // The row count equals the number of power-ups, so every pIndex the scroller passes stays
        // in range.
        midBasedScroller.totalItens = Globals.arrPowerUps.Count;
    }

    public void OnClickClose()
    {
        GA.API.Design.NewEvent("store:ClosePowerup");

        // Stops a pending CreateList from filling the scroller after a close within the delay.
        if (IsInvoking("CreateList"))
        {
            CancelInvoke("CreateList");
        }

        Hide();
        mainMenuController.moneyController.Hide();
        midBasedScroller.totalItens = 0;
        mainMenuController.storeController.Invoke("Show", ANIM_DURATION);
    }

    public void UpdateRowCallback(GameObject pRow, int pIndex)
    {
        MenuItemPowerUp item = pRow.GetComponent<MenuItemPowerUp>();
        item.powerupInfo = Globals.arrPowerUps[pIndex];

        item.mainMenuController = mainMenuController;

        item.fntName.text = item.powerupInfo.name;
        item.fntDescription.text = item.powerupInfo.description;
        item.fntPriceNormal.text = item.powerupInfo.normalCoinPrice.ToString();
        item.fntPricePremium.text = item.powerupInfo.premiumCoinPrice.ToString();
        item.sprIcon.spriteName = item.powerupInfo.sprite;

        // The amount is shown with an "x" prefix, e.g. "x3".
        item.fntAmount.text = "x" + item.powerupInfo.amount;

        item.SetButtons();
    }
}
