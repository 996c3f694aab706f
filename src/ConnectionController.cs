using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;

public class ConnectionController : MonoBehaviour
{
	private static ConnectionController _instance;

	public MainMenuController mainMenuController;
	public GameController gameController;

	public static ConnectionController instance {
		get {
			if(_instance == null)
				_instance = new GameObject("ConnectionController").AddComponent<ConnectionController>();
			return _instance;
		}
	}

	public void OnApplicationQuit() {
		_instance = null;
	}

	void Awake() {
		_instance = this;
		DontDestroyOnLoad(this.gameObject);
	}
	
	public bool bLoadedLevels = false;

	// The keys ClothController.Load reads, in the order head, back, upper, hands, lower, foot.
	private static string[] arrEquippedKeys = { "EquippedHead", "EquippedBack", "EquippedUpper", "EquippedHands", "EquippedLower", "EquippedFoot" };
	private string strRegisteredID;

	/// <summary>
	/// The menu registers the player again after every level: the first time in a session the
	/// record is made from the local data, or its saved data applied; after that the local data
	/// (coins earned and charges spent in the level) is saved to it.
	/// </summary>
	public void RegisterPlayer() {
		string strAction = strRegisteredID == FacebookController.instance.myInfo.id ? "save" : "register";
		strRegisteredID = FacebookController.instance.myInfo.id;
		SaveRecord(strAction, PlayerForm(), InAppController.instance.RetriveAndroidPurchases);
	}

	/// <summary>
	/// Loading saves the local data first, so the record answers with it and with the owned clothes.
	/// </summary>
	public void LoadCloth() {
		SaveRecord("save", PlayerForm(), delegate {
			mainMenuController.menuController.Hide();
			mainMenuController.inventoryController.Invoke("Show", mainMenuController.menuController.ANIM_DURATION / 2f);
		});
	}

	public void LoadStoreItens(bool pBuy) {
		System.Action open = delegate {
			mainMenuController.menuController.Hide();
			(pBuy ? (BaseMenu)mainMenuController.storePowerUpController : mainMenuController.storeController).Invoke("Show", mainMenuController.menuController.ANIM_DURATION / 2f);
		};
		if(FacebookController.instance.myInfo == null)
			open();
		else
			SaveRecord("save", PlayerForm(), open);
	}

	public void BuyItem(Cloth pCloth, CoinsController.Currency pCurrency) {
		if(!CoinsController.instance.RemoveCoins(pCurrency == CoinsController.Currency.NormalCoins ? pCloth.normalCoinPrice : pCloth.premiumCoinPrice, pCurrency))
			return;
		pCloth.owned = true;
		SaveRecord("save", PlayerForm(), UpdateStores);
	}

	public void BuyPowerup(PowerupInfo pPowerup, CoinsController.Currency pCurrency) {
		if(!CoinsController.instance.RemoveCoins(pCurrency == CoinsController.Currency.NormalCoins ? pPowerup.normalCoinPrice : pPowerup.premiumCoinPrice, pCurrency))
			return;
		AddPowerup(pPowerup.type, pPowerup.amount);
		SaveRecord("save", PlayerForm(), UpdateStores);
	}

	/// <summary>
	/// Charges or lives bought or given (each change is saved).
	/// </summary>
	public void AddPowerup(PowerupInfo.Type pType, int pAmount) {
		switch(pType) {
			case PowerupInfo.Type.SHIELD:
				PowerUpController.instance.puShield += pAmount;
				break;
			case PowerupInfo.Type.MAGNETIC:
				PowerUpController.instance.puMagnetic += pAmount;
				break;
			case PowerupInfo.Type.SLOW:
				PowerUpController.instance.puSlow += pAmount;
				break;
			case PowerupInfo.Type.LIFE:
				LifeController.instance.AddLifes(pAmount);
				break;
		}
	}

	private void UpdateStores() {
		mainMenuController.storePowerUpController.UpdateInfos();
		// Setting a list's count again binds its rows again, with the new balances and owned marks.
		mainMenuController.storePowerUpController.midBasedScroller.totalItens = mainMenuController.storePowerUpController.midBasedScroller.totalItens;
		mainMenuController.storeItemController.midBasedScroller.totalItens = mainMenuController.storeItemController.midBasedScroller.totalItens;
	}

	/// <summary>
	/// The server tells whether the order is new, so a purchase is credited once however often it
	/// is sent; it is consumed after.
	/// </summary>
	public void SavePremiumCoinPurchase(GooglePurchase pPurchase) {
		WWWForm form = new WWWForm();
		form.AddField("id", FacebookController.instance.myInfo.id);
		form.AddField("order", pPurchase.orderId);
		StartCoroutine(Post("purchase", form, delegate(object pAnswer) {
			// The product id ends with the coins it gives: premium_coin_25 gives 25.
			if((bool)((Dictionary<string, object>)pAnswer)["credited"])
				CoinsController.instance.AddPremiumCoins(int.Parse(pPurchase.productId.Substring(pPurchase.productId.LastIndexOf('_') + 1)));
			SaveRecord("save", PlayerForm(), null);
			GoogleIAB.consumeProduct(pPurchase.productId);
		}));
	}

	public void SaveEquippedCloth() {
		string[] arrEquipped = EquippedIDs();
		for(int i = 0; i < arrEquippedKeys.Length; i++)
			PlayerPrefs.SetString(arrEquippedKeys[i], arrEquipped[i] ?? string.Empty);
		if(FacebookController.instance.myInfo != null)
			SaveRecord("save", PlayerForm(), null);
	}

	private string[] EquippedIDs() {
		return new string[] { ClothController.equippedHead, ClothController.equippedBack, ClothController.equippedUpper, ClothController.equippedHands, ClothController.equippedLower, ClothController.equippedFoot };
	}

	public void LoadPlayersLevels() {
		WWWForm form = new WWWForm();
		form.AddField("ids", string.Join(",", FacebookController.instance.arrFriendsWithApp.ConvertAll(f => f.id).ToArray()));
		StartCoroutine(Post("levels", form, delegate(object pAnswer) {
			foreach(Dictionary<string, object> record in (List<object>)pAnswer) {
				PlayerInfo friend = FacebookController.instance.arrFriendsWithApp.Find(f => f.id == (string)record["id"]);
				friend.arrScores = System.Array.ConvertAll(((string)record["scores"]).Split(','), int.Parse);
				friend.currentLevel = System.Array.FindLastIndex(friend.arrScores, s => s > -1);
			}
			bLoadedLevels = true;
			LevelSelectController.lastUpdate = System.DateTime.Now;
			mainMenuController.levelSelectController.CreatePlayersOnMap();
		}));
	}

	public void ReloadLevels() {
		LoadPlayersLevels();
	}
	
	public void SaveScores() {
		if(FacebookController.instance.myInfo != null)
			StartCoroutine(Post("save", PlayerForm(), null));
	}

	/// <summary>
	/// What the player's record holds: the local coins, charges, scores, owned and equipped clothes.
	/// </summary>
	private WWWForm PlayerForm() {
		WWWForm form = new WWWForm();
		form.AddField("id", FacebookController.instance.myInfo.id);
		form.AddField("name", FacebookController.instance.myInfo.name);
		form.AddField("email", FacebookController.instance.myInfo.email);
		form.AddField("normalCoins", CoinsController.instance.normalCoins);
		form.AddField("premiumCoins", CoinsController.instance.premiumCoins);
		form.AddField("shield", PowerUpController.instance.puShield);
		form.AddField("slow", PowerUpController.instance.puSlow);
		form.AddField("magnetic", PowerUpController.instance.puMagnetic);
		form.AddField("scores", string.Join(",", System.Array.ConvertAll(LevelController.instance.arrLevelsScores, s => s.ToString())));
		form.AddField("owned", string.Join(",", Globals.arrCloth.FindAll(c => c.owned).ConvertAll(c => c.id).ToArray()));
		form.AddField("equipped", string.Join(",", EquippedIDs()));
		return form;
	}

	private void SaveRecord(string pAction, WWWForm pForm, System.Action pThen) {
		StartCoroutine(Post(pAction, pForm, delegate(object pRecord) {
			Apply((Dictionary<string, object>)pRecord);
			if(pThen != null)
				pThen();
		}));
	}

	/// <summary>
	/// Takes the record's coins, charges, owned and equipped clothes, and its scores where better.
	/// </summary>
	private void Apply(Dictionary<string, object> pRecord) {
		CoinsController.instance.normalCoins = int.Parse((string)pRecord["normalCoins"]);
		CoinsController.instance.premiumCoins = int.Parse((string)pRecord["premiumCoins"]);
		CoinsController.instance.Save();
		PowerUpController.instance.puShield = int.Parse((string)pRecord["shield"]);
		PowerUpController.instance.puSlow = int.Parse((string)pRecord["slow"]);
		PowerUpController.instance.puMagnetic = int.Parse((string)pRecord["magnetic"]);
		string[] arrScores = ((string)pRecord["scores"]).Split(',');
		for(int i = 0; i < arrScores.Length; i++)
			LevelController.instance.arrLevelsScores[i] = System.Math.Max(LevelController.instance.arrLevelsScores[i], int.Parse(arrScores[i]));
		LevelController.instance.Save();
		string[] arrOwned = ((string)pRecord["owned"]).Split(',');
		foreach(Cloth cloth in Globals.arrCloth)
			cloth.owned |= System.Array.IndexOf(arrOwned, cloth.id) >= 0;
		string[] arrEquipped = ((string)pRecord["equipped"]).Split(',');
		for(int i = 0; i < arrEquippedKeys.Length; i++)
			PlayerPrefs.SetString(arrEquippedKeys[i], arrEquipped[i]);
		ClothController.Load();
	}

	/// <summary>
	/// Posts the form to the server's action; the wait panel shows while it is out (in the menu), keeping
	/// the message of a panel already shown.
	/// </summary>
	private IEnumerator Post(string pAction, WWWForm pForm, System.Action<object> pOnAnswer) {
		if(mainMenuController != null && !mainMenuController.waitController.bShowing)
			mainMenuController.waitController.Show();
		WWW www = new WWW((Resources.Load("Configuration/Configuration", typeof(GameObject)) as GameObject).GetComponent<Configuration>().getString("SERVER_URL") + pAction, pForm);
		yield return www;
		if(mainMenuController != null)
			mainMenuController.waitController.Hide();
		if(www.error != null)
			Debug.Log("Server " + pAction + ": " + www.error);
		else if(pOnAnswer != null)
			pOnAnswer(Json.Deserialize(www.text));
	}
}
