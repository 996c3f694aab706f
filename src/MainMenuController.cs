/*
 * Central hub for the main menu scene. It holds a reference to every menu panel and gives each
 * panel, and each shared singleton, a link back to itself. Awake wires everything, hides all
 * panels, initialises the singletons, loads clothing and adds the background scene. Start finds or
 * creates the Configuration object and shortly after opens the screen named by the static
 * nextMainMenuState. Update routes the Escape key to the topmost open panel in a fixed priority
 * order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuController : MonoBehaviour
{
    //These are the main componenets of the screen
    public MenuController menuController;
    public LevelSelectController levelSelectController;
    public InventoryController inventoryController;
    public OptionsController optionsController;
    public StoreController storeController;
    public StorePowerUpController storePowerUpController;
    public StoreItemController storeItemController;
    public WaitController waitController;
    public SmallLoadingController smallLoadingController;
    public PreLevelController preLevelController;
    public MenuMoneyController moneyController;
    public ConfirmPurchaseController confirmPurchaseController;
    public AskForLifeController askForLifeController;
    public NotificationController notificationController;
    public ConfirmQuitController confirmQuitController;
    public MustLoginController mustLoginController;
    public ConnectToWinController connectToWinController;
    public Configuration configuration;
    public Localization localization;

    //Referece of next screen
    public static MainMenuState nextMainMenuState = MainMenuState.MENU;

    void Awake()
    {
        // Wiring must come before HideAll, because some Hide overrides read mainMenuController,
        // such as the level select hiding the money bar.
        SetAll();
        HideAll();
        moneyController.Hide();

        //Starts the controllers
        ConnectionController.instance.mainMenuController = this;
        LifeController.instance.mainMenuController = this;
        LifeController.instance.Init();
        LevelController.instance.mainMenuController = this;
        LevelController.instance.Init();
        PowerUpController.instance.mainMenuController = this;
        PowerUpController.instance.Init();
        CoinsController.instance.mainMenuController = this;
        CoinsController.instance.Init();
        FacebookController.instance.mainMenuController = this;
        // Facebook is started with CallFBInit rather than Init.
        FacebookController.instance.CallFBInit();
        InAppController.instance.mainMenuController = this;
        InAppController.instance.Init();

        //Set itens for the character
        ClothController.Load();

        //Load the menu background scene
        this.StartCoroutine(LoadMenuBG());

        AudioController.Play("ambience");
    }

    IEnumerator LoadMenuBG()
    {
        // The additive load keeps this menu scene loaded and adds the background stage alongside
        // it.
        AsyncOperation async = Application.LoadLevelAdditiveAsync("SceneStageLava");
        yield return async;
    }


    // Use this for initialization
    void Start ()
    {
        //load configuration
        if(GameObject.Find("Configuration") == null)
        {
            // Created from the Resources prefab only when no object named Configuration exists;
            // renaming it lets later Find calls match it.
            GameObject goConfiguration = Instantiate(Resources.Load("Configuration/Configuration", typeof(GameObject))) as GameObject;
            goConfiguration.transform.name = "Configuration";
            configuration = goConfiguration.GetComponent<Configuration>();
        }
        else
        {
            configuration = GameObject.Find("Configuration").GetComponent<Configuration>();
        }

        this.Invoke("ShowMenu",0.1f);

        // A session already signed in at load switches the menu to its logged-in buttons and
        // registers the player.
        if(FB.IsLoggedIn)
        {
            menuController.OnFacebookLoggedIn();
        }
    }

    public void ShowMenu()
    {
        switch(nextMainMenuState)
        {
            case MainMenuState.MENU:
                menuController.Show();
                break;
            case MainMenuState.LEVELMAP:
                levelSelectController.Show();
                break;
            // BUY shows the main menu behind the store, then requests store items with true,
            // whereas the store button passes false.
            case MainMenuState.BUY:
                menuController.Show();
                //Show buy screen
                ConnectionController.instance.LoadStoreItens(true);
                break;
        }
    }

    public void SetAll()
    {
        //Connect all menu
        menuController.mainMenuController = this;
        levelSelectController.mainMenuController = this;
        inventoryController.mainMenuController = this;
        optionsController.mainMenuController = this;
        storeController.mainMenuController = this;
        storePowerUpController.mainMenuController = this;
        storeItemController.mainMenuController = this;
        waitController.mainMenuController = this;
        smallLoadingController.mainMenuController = this;
        preLevelController.mainMenuController = this;
        moneyController.mainMenuController = this;
        confirmPurchaseController.mainMenuController = this;
        askForLifeController.mainMenuController = this;
        notificationController.mainMenuController = this;
        confirmQuitController.mainMenuController = this;
        mustLoginController.mainMenuController = this;
        connectToWinController.mainMenuController = this;

        //Load player preferences
        optionsController.LoadOptions();
        Globals.UpdateLocalization();
    }
    public void HideAll()
    {
        //hide all menu itens
        menuController.Hide();
        levelSelectController.Hide();
        inventoryController.Hide();
        optionsController.Hide();
        storeController.Hide();
        storePowerUpController.Hide();
        storeItemController.Hide();
        waitController.Hide();
        smallLoadingController.Hide();
        preLevelController.Hide();
        confirmPurchaseController.Hide();
        askForLifeController.Hide();
        notificationController.Hide();
        confirmQuitController.Hide();
        mustLoginController.Hide();
        connectToWinController.Hide();
    }

    /// <summary>
    /// Each Escape press acts on the first match only; small popups are checked before full
    /// screens, and the main menu comes last.
    /// </summary>
    void Update()
    {
        //Handle the escape button to go to back on the menu
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(mustLoginController.bShowing)
            {
                mustLoginController.OnClickClose();
            }
            else if(connectToWinController.bShowing)
            {
                connectToWinController.OnClickClose();
            }
            else if(askForLifeController.bShowing)
            {
                askForLifeController.Hide();
            }
            else if(notificationController.bShowing)
            {
                notificationController.OnClickClose();
            }
            else if(moneyController.bShowingBuyMore)
            {
                // The buy panel sits inside the money bar, so it is tracked by bShowingBuyMore
                // rather than bShowing.
                moneyController.OnClickClose();
            }
            else if(optionsController.bShowing)
            {
                optionsController.OnClickCancel();
            }
            else if(inventoryController.bShowing)
            {
                inventoryController.OnClickClose();
            }
            else if(preLevelController.bShowing)
            {
                preLevelController.OnClickClose();
            }
            else if(confirmPurchaseController.bShowing)
            {
                confirmPurchaseController.OnClickNo();
            }
            else if(storeItemController.bShowing)
            {
                storeItemController.OnClickClose();
            }
            else if(storePowerUpController.bShowing)
            {
                storePowerUpController.OnClickClose();
            }
            else if(storeController.bShowing)
            {
                storeController.OnClickClose();
            }
            else if(levelSelectController.bShowing)
            {
                levelSelectController.OnClickClose();
            }
            else if(confirmQuitController.bShowing)
            {
                // Checked before the main menu, so a second Escape closes the quit prompt instead
                // of showing it again.
                confirmQuitController.Hide();
            }
            else if(menuController.bShowing)
            {
                confirmQuitController.Show();
            }
        }
    }

    public enum MainMenuState
    {
        MENU,
        LEVELMAP,
        BUY,
    }
}
