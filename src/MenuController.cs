/*
 * Front menu. It switches between the Facebook login and logout buttons and the player's name, and
 * logs an analytics event for each button. It sends the player to the level map, the options, the
 * inventory or the store. Leaving for another screen hides this one and opens the next after half
 * the animation time.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuController : BaseMenu
{
    public GameObject btnFacebookLogout;
    public GameObject btnFacebookLogin;
    public UILabel fntFacebookName;
    public List<Transform> arrButtonsToScale;

    public void Start()
    {
        // Starts in the signed-out state with an empty name label.
        btnFacebookLogout.SetActive(false);
        btnFacebookLogin.SetActive(true);
        fntFacebookName.gameObject.SetActive(true);
        fntFacebookName.text = string.Empty;
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void OnClickFacebookLogin()
    {
        GA.API.Design.NewEvent("menu:click:FacebookLogin");
        FacebookController.instance.Login();
    }

    public void OnClickFacebookLogout()
    {
        GA.API.Design.NewEvent("menu:click:FacebookLogout");
        FacebookController.instance.Logout();
    }

    public void OnFacebookLoggedIn()
    {
        btnFacebookLogin.SetActive(false);
        btnFacebookLogout.SetActive(true);
        // Requires myInfo to be set; the player is registered with the server right after.
        fntFacebookName.text = FacebookController.instance.myInfo.name;

        ConnectionController.instance.RegisterPlayer();
    }

    public void OnFacebookLoggedOut()
    {
        fntFacebookName.text = string.Empty;
        btnFacebookLogin.SetActive(true);
        btnFacebookLogout.SetActive(false);
    }

    public void OnClickPlay()
    {
        GA.API.Design.NewEvent("menu:click:Play");
        this.Hide();
        // Using half the delay overlaps this menu's closing animation with the next screen's
        // opening.
        mainMenuController.levelSelectController.Invoke("Show", ANIM_DURATION / 2f);
    }
    public void OnClickConfig()
    {
        GA.API.Design.NewEvent("menu:click:Config");
        this.Hide();
        mainMenuController.optionsController.Invoke("Show", ANIM_DURATION / 2f);
    }

    public void OnClickInventory()
    {
        GA.API.Design.NewEvent("menu:click:Inventory");

        //Check if player is logged in if isn't load save itens, if player is, first load itens from server and open inventory
        if (FacebookController.instance.myInfo == null)
        {
            this.Hide();
            mainMenuController.inventoryController.Invoke("Show", ANIM_DURATION / 2f);
        }
        else
        {
            // This menu stays open here; the method itself does not open the inventory.
            mainMenuController.waitController.ShowWithMessage("Loading Itens");
            ConnectionController.instance.LoadCloth();
        }
    }

    public void OnClickDailyChallenge()
    {

    }

    public void OnClickStore()
    {
        GA.API.Design.NewEvent("menu:click:Store");
        // Passes false here; the BUY state in MainMenuController passes true.
        ConnectionController.instance.LoadStoreItens(false);
    }
}
