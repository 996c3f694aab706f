using UnityEngine;

public class PowerUpController : MonoBehaviour
{
	private static PowerUpController _instance;

	public MainMenuController mainMenuController;

	public static PowerUpController instance {
		get {
			if(_instance == null)
				_instance = new GameObject("PowerUpController").AddComponent<PowerUpController>();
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
	
	public int puShield, puSlow, puMagnetic;
	public bool bShield, bSlowDown, bMagnetic;

	public void Init() {
	}
	
	public void Save() {
	}
}
