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
	}
	
	public System.TimeSpan timeToNextLife;

	public void Init() {
	}

	public int GetLifes() {
		return 0;
	}

	public void RemoveLife() {
	}

	public void RemoveLife(int pAmount) {
	}
	
	public void AddLifes(int pAmount) {
	}
}
