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
	}

	public void AddNormalCoins(int pAmount) {
	}
	
	public void AddPremiumCoins(int pAmount) {
	}
	
	public bool RemoveCoins(int pAmount, Currency pCurrency) {
		return false;
	}
	
	public void Save() {
	}
}
