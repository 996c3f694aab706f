using UnityEngine;

public class LifeController : MonoBehaviour
{
	private static LifeController _instance;

	public MainMenuController mainMenuController;
	public GameController gameController;

	public static LifeController instance {
		get {
			if(_instance == null)
				_instance = new GameObject("LifeController").AddComponent<LifeController>();
			return _instance;
		}
	}

	public void OnApplicationQuit() {
		_instance = null;
	}

	void Awake() {
		_instance = this;
		DontDestroyOnLoad(this.gameObject);
		dtStart = System.DateTime.Now.AddSeconds(-Time.realtimeSinceStartup);
		// Loaded at once, so lives added before the first Init count from the saved state.
		Init();
	}
	
	public System.TimeSpan timeToNextLife;

	private int iLifes;
	// When the life being regenerated started to count; saved, so the count goes on while the game is closed.
	private System.DateTime dtLastLife;
	private System.DateTime dtStart;
	private float fNextUpdate;

	/// <summary>
	/// The wall clock taken at start-up moved on by the time the game has run since.
	/// </summary>
	private System.DateTime Now() {
		return dtStart.AddSeconds(Time.realtimeSinceStartup);
	}

	/// <summary>
	/// Loads the saved lives, adds those regenerated since and shows them every second on the map
	/// or the HUD.
	/// </summary>
	public void Init() {
		iLifes = PlayerPrefs.HasKey("Lifes") ? PlayerPrefs.GetInt("Lifes") : Globals.MAX_LIFES;
		dtLastLife = PlayerPrefs.HasKey("LastLifeTime") ? new System.DateTime(long.Parse(PlayerPrefs.GetString("LastLifeTime"))) : Now();
		// A time saved ahead of the clock (the clock set back) would make the wait longer than LIFE_TIME.
		if(dtLastLife > Now())
			dtLastLife = Now();
		UpdateLifes();
	}

	// Counted on real time, so the display goes on in slow motion and pause.
	void Update() {
		if(Time.realtimeSinceStartup >= fNextUpdate) {
			fNextUpdate = Time.realtimeSinceStartup + 1;
			UpdateLifes();
		}
	}

	/// <summary>
	/// Gives back one life for each LIFE_TIME passed while below MAX_LIFES.
	/// </summary>
	private void UpdateLifes() {
		int iBefore = iLifes;
		System.DateTime now = Now();
		while(iLifes < Globals.MAX_LIFES && now - dtLastLife >= Globals.LIFE_TIME) {
			iLifes++;
			dtLastLife += Globals.LIFE_TIME;
		}
		if(iLifes != iBefore)
			Save();
		
		// Rounded up, so a life just lost shows 03:00 and the life comes back as it reaches 00:00.
		timeToNextLife = iLifes >= Globals.MAX_LIFES ? System.TimeSpan.Zero : System.TimeSpan.FromSeconds(System.Math.Ceiling((Globals.LIFE_TIME - (now - dtLastLife)).TotalSeconds));
		
		// The controller of a scene no longer loaded is == null.
		if(mainMenuController != null) {
			mainMenuController.levelSelectController.SetLife(iLifes);
			mainMenuController.levelSelectController.SetNextLifeTime(timeToNextLife.Minutes, timeToNextLife.Seconds);
			if(iLifes > iBefore)
				mainMenuController.preLevelController.OnAddLife();
		}
		else if(gameController != null) {
			gameController.interfaceController.hudController.SetLife(iLifes);
			gameController.interfaceController.hudController.SetNextLifeTime(timeToNextLife.Minutes, timeToNextLife.Seconds);
		}
	}

	public int GetLifes() {
		return iLifes;
	}

	public void RemoveLife() {
		RemoveLife(1);
	}

	public void RemoveLife(int pAmount) {
		// A full count has nothing regenerating, so the time to the next life starts now.
		if(iLifes >= Globals.MAX_LIFES)
			dtLastLife = Now();
		iLifes = System.Math.Max(0, iLifes - pAmount);
		Save();
		UpdateLifes();
	}
	
	/// <summary>
	/// Lives from gifts and the life pack; they may go above MAX_LIFES.
	/// </summary>
	public void AddLifes(int pAmount) {
		iLifes += pAmount;
		Save();
		UpdateLifes();
	}
	
	private void Save() {
		PlayerPrefs.SetInt("Lifes", iLifes);
		PlayerPrefs.SetString("LastLifeTime", dtLastLife.Ticks.ToString());
	}
}
