using UnityEngine;

public class FacebookController : MonoBehaviour
{
	private static FacebookController _instance;

	public MainMenuController mainMenuController;
	public GameController gameController;

	public static FacebookController instance {
		get {
			if(_instance == null)
				_instance = new GameObject("FacebookController").AddComponent<FacebookController>();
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
	
	public PlayerInfo myInfo;
	public System.Collections.Generic.List<PlayerInfo> arrFriendsWithApp = new System.Collections.Generic.List<PlayerInfo>();
	public System.Collections.Generic.List<PlayerInfo> arrFriendsToAsk = new System.Collections.Generic.List<PlayerInfo>();

	public void CallFBInit() {
	}

	public void Login() {
	}

	public void Logout() {
	}

	public void CreateAskList() {
	}

	public void AskLife(PlayerInfo pFriend, int pSlot) {
	}

	public System.Collections.Generic.List<PlayerInfo> GetPlayersOnLevel(int pLevel) {
		return new System.Collections.Generic.List<PlayerInfo>();
	}

	public void SendLevelCompleted(int pRings, int pLevel) {
	}

	public void GetProfileImage(string pID) {
	}

	public void CheckRequests() {
	}

	public void SendLife(Notification pNotification) {
	}

	public void SetNotificationAccepted(Notification pNotification) {
	}
}
