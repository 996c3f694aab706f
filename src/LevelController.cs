using UnityEngine;

public class LevelController : MonoBehaviour
{
	private static LevelController _instance;

	public MainMenuController mainMenuController;
	public GameController gameController;

	public static LevelController instance {
		get {
			if(_instance == null)
				_instance = new GameObject("LevelController").AddComponent<LevelController>();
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
	
	public int[] arrLevelsScores = new int[20];

	public void Init() {
		for(int i = 0; i < arrLevelsScores.Length; i++)
			arrLevelsScores[i] = PlayerPrefs.HasKey("LevelScore" + i) ? PlayerPrefs.GetInt("LevelScore" + i) : -1;
	}

	/// <summary>
	/// Keeps the best ring count of the level, saved here and on the server.
	/// </summary>
	public void SetLevelComplete(int pLevel, int pRings) {
		arrLevelsScores[pLevel] = System.Math.Max(arrLevelsScores[pLevel], pRings);
		Save();
		ConnectionController.instance.SaveScores();
	}

	/// <summary>
	/// The first level not won, or the last level when all are.
	/// </summary>
	public int GetCurrentLevel() {
		for(int i = 0; i < Globals.MAX_LEVELS; i++)
			if(arrLevelsScores[i] < 0)
				return i;
		return Globals.MAX_LEVELS - 1;
	}
	
	public void Save() {
		for(int i = 0; i < arrLevelsScores.Length; i++)
			PlayerPrefs.SetInt("LevelScore" + i, arrLevelsScores[i]);
	}
}
