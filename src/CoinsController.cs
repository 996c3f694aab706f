using UnityEngine;

public class CoinsController : MonoBehaviour
{
	private static CoinsController _instance;

	public MainMenuController mainMenuController;

	public static CoinsController instance {
		get {
			if(_instance == null)
				_instance = new GameObject("CoinsController").AddComponent<CoinsController>();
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
	
	public enum Currency { NormalCoins, PremiunCoins }

	public int normalCoins;
	public int premiumCoins;

	public void Init() {
		normalCoins = PlayerPrefs.GetInt("NormalCoins");
		premiumCoins = PlayerPrefs.GetInt("PremiumCoins");
	}

	public void AddNormalCoins(int pAmount) {
		normalCoins += pAmount;
		Save();
	}
	
	public void AddPremiumCoins(int pAmount) {
		premiumCoins += pAmount;
		Save();
	}
	
	/// <summary>
	/// Takes a price in the currency; with too few coins nothing is taken and it answers false.
	/// </summary>
	public bool RemoveCoins(int pAmount, Currency pCurrency) {
		if(pCurrency == Currency.NormalCoins) {
			if(normalCoins < pAmount)
				return false;
			normalCoins -= pAmount;
		}
		else {
			if(premiumCoins < pAmount)
				return false;
			premiumCoins -= pAmount;
		}
		Save();
		return true;
	}
	
	/// <summary>
	/// Saves the balances and shows them on the money bar when a menu is up.
	/// </summary>
	public void Save() {
		PlayerPrefs.SetInt("NormalCoins", normalCoins);
		PlayerPrefs.SetInt("PremiumCoins", premiumCoins);
		if(mainMenuController != null)
			mainMenuController.moneyController.UpdateInfos();
	}
}
