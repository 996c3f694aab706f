/*
 * Shows the coin bar with normal and premium balances, plus a buy-more panel for premium coins.
 * Show and Hide play the tweens forward or backward, and Hide schedules Turnoff after
 * ANIM_DURATION to deactivate the object and close the buy panel. Buying is limited to players
 * signed in to Facebook, and each purchase button hands off directly to InAppController.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuMoneyController : MonoBehaviour
{
    /// <summary>
    /// bShowing tracks the bar itself, while bShowingBuyMore tracks only the buy panel.
    /// </summary>
    public bool bShowing;
    public MainMenuController mainMenuController;
    public GameController gameController;
    public List<UITweener> arrTweens;
    public float ANIM_DURATION = 0.5f;
    public GameObject btnAddMore;
    public UILabel fnt25, fnt50, fnt75, fnt100;
    public UILabel fntNormalCoins;
    public UILabel fntPremiumCoins;
    public GameObject goBuy;
    public bool bShowingBuyMore;

    public virtual void Show()
    {
        // Otherwise a Hide followed quickly by Show would deactivate the bar after it had
        // reappeared.
        if(this.IsInvoking("Turnoff"))
        {
            this.CancelInvoke("Turnoff");
        }
        //Activate all menu components
        this.gameObject.SetActive(true);
        bShowing = true;

        foreach(UITweener uiTweener in arrTweens)
        {
            // The duration is reset on every show, so a change to ANIM_DURATION applies the next
            // time.
            uiTweener.duration = ANIM_DURATION;
            uiTweener.enabled = true;
            uiTweener.Play(true);
        }

        //Only player logged in with facebook can buy more money
        if(FacebookController.instance.myInfo == null)
        {
            btnAddMore.SetActive(false);
        }
        else
        {
            btnAddMore.SetActive(true);
        }

        UpdateInfos();
    }

    public virtual void Hide()
    {
        bShowing = false;
        foreach(UITweener uiTweener in arrTweens)
        {
            uiTweener.Play(false);
        }

        // The object stays active during the reverse tween and is turned off once it ends.
        this.Invoke("Turnoff", ANIM_DURATION);
    }

    public virtual void Turnoff()
    {
        //deactivate all menu itens so the buttons no longer work
        this.gameObject.SetActive(false);
        // Turning off also closes the buy panel, so the next Show starts without it.
        goBuy.SetActive(false);
        bShowingBuyMore = false;
    }

    public void UpdateInfos()
    {
        fntNormalCoins.text = CoinsController.instance.normalCoins.ToString();
        fntPremiumCoins.text = CoinsController.instance.premiumCoins.ToString();
    }

    public void OnClickAddMore()
    {
        //U$ String
        fnt25.text = "U$ 1.00";
        fnt50.text = "U$ 1.75";
        fnt75.text = "U$ 2.50";
        fnt100.text = "U$ 3.00";

        // The add button is already hidden when signed out, but a signed-out click is still routed
        // to the login prompt.
        if(FacebookController.instance.myInfo == null)
        {
            mainMenuController.mustLoginController.Show();
        }
        else
        {
            GA.API.Design.NewEvent("menu:addMore");
            goBuy.SetActive(true);
            bShowingBuyMore = true;
        }
    }

    public void OnClickClose()
    {
        goBuy.SetActive(false);
        bShowingBuyMore = false;
    }

    public void OnClickBuy25Coins()
    {
        InAppController.instance.Buy25PremiumCoins();
    }

    public void OnClickBuy50Coins()
    {
        InAppController.instance.Buy50PremiumCoins();
    }

    public void OnClickBuy75Coins()
    {
        InAppController.instance.Buy75PremiumCoins();
    }

    public void OnClickBuy100Coins()
    {
        InAppController.instance.Buy100PremiumCoins();
    }
}
