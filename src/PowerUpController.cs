/*
 * A single component kept across scenes that holds the player's shield, slow and magnetic power-up
 * counts. Init loads them from PlayerPrefs, and each set through a property writes all three back.
 */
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
	
	// Each change is saved, so a charge the HUD spends in a level stays spent.
	private int iShield, iSlow, iMagnetic;
	/// <summary>
	/// Setting any one of these saves all three counts.
	/// </summary>
	public int puShield { get { return iShield; } set { iShield = value; Save(); } }
	public int puSlow { get { return iSlow; } set { iSlow = value; Save(); } }
	public int puMagnetic { get { return iMagnetic; } set { iMagnetic = value; Save(); } }
	public bool bShield, bSlowDown, bMagnetic;

	public void Init() {
		// A key never saved gives 0.
		iShield = PlayerPrefs.GetInt("PowerUpShield");
		iSlow = PlayerPrefs.GetInt("PowerUpSlow");
		iMagnetic = PlayerPrefs.GetInt("PowerUpMagnetic");
	}
	
	public void Save() {
		PlayerPrefs.SetInt("PowerUpShield", iShield);
		PlayerPrefs.SetInt("PowerUpSlow", iSlow);
		PlayerPrefs.SetInt("PowerUpMagnetic", iMagnetic);
	}
}
