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
	}

	public void SetLevelComplete(int pLevel, int pRings) {
	}

	public int GetCurrentLevel() {
		return 0;
	}
	
	public void Save() {
	}
}
