using UnityEngine;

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

	public void RegisterPlayer() {
	}

	public void LoadCloth() {
	}

	public void LoadStoreItens(bool pBuy) {
	}

	public void BuyItem(Cloth pCloth, CoinsController.Currency pCurrency) {
	}

	public void BuyPowerup(PowerupInfo pPowerup, CoinsController.Currency pCurrency) {
	}

	public void SavePremiumCoinPurchase(GooglePurchase pPurchase) {
	}

	public void SaveEquippedCloth() {
	}

	public void LoadPlayersLevels() {
	}

	public void ReloadLevels() {
	}
	
	public void SaveScores() {
	}
}
