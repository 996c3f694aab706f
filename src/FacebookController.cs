/*
 * A single component kept across scenes that links the game to Facebook: it signs in, loads the
 * player and the friends who also have the game, and sends or answers life requests. The loaded
 * player (myInfo), the friends list and the shared NotificationController.arrNotifications are
 * read by the menus and the leaderboard, and Logout clears them all. Each server call answers
 * through a callback, so results appear only once it has run. CheckRequests fills the
 * notifications; SendLife and SetNotificationAccepted each end by deleting the handled request.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.MiniJSON;

public class FacebookController : MonoBehaviour
{
	private static FacebookController _instance;

	public MainMenuController mainMenuController;
	public GameController gameController;

	/// <summary>
	/// Creates a new object when none is registered; otherwise Awake registers each new component,
	/// so the newest one wins.
	/// </summary>
	public static FacebookController instance {
		get {
			if(_instance == null)
				_instance = new GameObject("FacebookController").AddComponent<FacebookController>();
			return _instance;
		}
	}

	/// <summary>
	/// Any use of instance after this creates a new object.
	/// </summary>
	public void OnApplicationQuit() {
		_instance = null;
	}

	void Awake() {
		_instance = this;
		DontDestroyOnLoad(this.gameObject);
	}
	
	public PlayerInfo myInfo;
	public List<PlayerInfo> arrFriendsWithApp = new List<PlayerInfo>();
	public List<PlayerInfo> arrFriendsToAsk = new List<PlayerInfo>();

	public void CallFBInit() {
		FB.Init(OnInitComplete);
	}

	private void OnInitComplete() {
		// The menu calls this again after every level, and the player loaded then is kept.
		if(FB.IsLoggedIn && myInfo == null)
			LoadPlayer(null);
	}

	public void Login() {
		FB.Login("email,publish_actions", OnLogin);
	}

	private void OnLogin(FBResult pResult) {
		if(FB.IsLoggedIn)
			LoadPlayer(mainMenuController.menuController.OnFacebookLoggedIn);
	}

	/// <summary>
	/// Loads the player and the friends who have the game, with their photos; myInfo is set last,
	/// so the player counts as logged in only once everything is there.
	/// </summary>
	private void LoadPlayer(System.Action pThen) {
		FB.API("/me?fields=id,name,email", Facebook.HttpMethod.GET, delegate(FBResult pMe) {
			// The player's fields are read only after /me answers; a missing id, name or email key
			// throws here.
			Dictionary<string, object> me = Json.Deserialize(pMe.Text) as Dictionary<string, object>;
			PlayerInfo info = new PlayerInfo();
			info.id = (string)me["id"];
			info.name = (string)me["name"];
			info.email = (string)me["email"];
			// Arrays are references, so the player's scores are LevelController's own array and
			// follow later SetLevelComplete changes without a copy.
			info.arrScores = LevelController.instance.arrLevelsScores;
			// The friends query is nested, so it runs only after the player query has answered.
			FB.API("/me/friends?fields=id,name,installed", Facebook.HttpMethod.GET, delegate(FBResult pFriends) {
				// Cleared first, so loading again does not list a friend twice.
				arrFriendsWithApp.Clear();
				foreach(Dictionary<string, object> friend in (List<object>)((Dictionary<string, object>)Json.Deserialize(pFriends.Text))["data"]) {
					PlayerInfo friendInfo = new PlayerInfo();
					friendInfo.id = (string)friend["id"];
					friendInfo.name = (string)friend["name"];
					friendInfo.bInstalled = (bool)friend["installed"];
					// Friends without the game are skipped entirely and get no photo.
					if(friendInfo.bInstalled) {
						arrFriendsWithApp.Add(friendInfo);
						// The friend is already in the list, so FindPlayer finds it when the
						// picture arrives.
						GetProfileImage(friendInfo.id);
					}
				}
				myInfo = info;
				if(pThen != null)
					pThen();
			});
		});
	}

	public void Logout() {
		FB.Logout();
		myInfo = null;
		arrFriendsWithApp.Clear();
		arrFriendsToAsk.Clear();
		NotificationController.arrNotifications.Clear();
		ConnectionController.instance.bLoadedLevels = false;
		mainMenuController.menuController.OnFacebookLoggedOut();
	}

	public void CreateAskList() {
		// Builds a new list from the same PlayerInfo objects: only friends last asked at least
		// ASK_LIFE_TIME ago qualify.
		arrFriendsToAsk = arrFriendsWithApp.FindAll(f => System.DateTime.Now.Subtract(f.lastTimeAsked) >= Globals.ASK_LIFE_TIME);
	}

	public void AskLife(PlayerInfo pFriend, int pSlot) {
		// The request data is the enum name, which CheckRequests parses back. Slot 0 and 1 pick
		// their buttons, and any other value picks slot 2.
		FB.AppRequest("Send me a life!", new string[] { pFriend.id }, data: Notification.Type.ASK_LIFE.ToString(), title: "A life, please", callback: delegate(FBResult pResult) {
			pFriend.lastTimeAsked = System.DateTime.Now;
			AskForLifeController ask = mainMenuController.askForLifeController;
			(pSlot == 0 ? ask.btnFriend0 : pSlot == 1 ? ask.btnFriend1 : ask.btnFriend2).SetActive(false);
			(pSlot == 0 ? ask.goAskedFriend0 : pSlot == 1 ? ask.goAskedFriend1 : ask.goAskedFriend2).SetActive(true);
		});
	}

	/// <summary>
	/// The player (the same object as myInfo) and the friends, each with a score on the level, best first.
	/// </summary>
	public List<PlayerInfo> GetPlayersOnLevel(int pLevel) {
		// A score of -1 means the level has no score, so those players are left out. myInfo must
		// be loaded, or this throws.
		List<PlayerInfo> arrPlayers = arrFriendsWithApp.FindAll(f => f.arrScores[pLevel] > -1);
		if(myInfo.arrScores[pLevel] > -1)
			arrPlayers.Add(myInfo);
		// Highest first: scores 5, 12 and 8 come out as 12, 8, 5. List.Sort is not stable, so the
		// order of equal scores is not fixed.
		arrPlayers.Sort((a, b) => b.arrScores[pLevel].CompareTo(a.arrScores[pLevel]));
		return arrPlayers;
	}

	public void SendLevelCompleted(int pRings, int pLevel) {
		FB.Feed(linkName: "Level " + pLevel + " completed!", linkDescription: myInfo.name + " got " + pRings + " rings on level " + pLevel + ".");
	}

	public void GetProfileImage(string pID) {
		FB.API("/" + pID + "/picture", Facebook.HttpMethod.GET, delegate(FBResult pResult) {
			FindPlayer(pID).photo = pResult.Texture;
		});
	}

	private PlayerInfo FindPlayer(string pID) {
		// The player is checked first, then the friends with the game. Gives null for anyone else.
		return myInfo != null && myInfo.id == pID ? myInfo : arrFriendsWithApp.Find(f => f.id == pID);
	}

	public void CheckRequests() {
		FB.API("/me/apprequests", Facebook.HttpMethod.GET, delegate(FBResult pResult) {
			NotificationController.arrNotifications.Clear();
			// A data value that is not a Notification.Type name makes Enum.Parse throw.
			foreach(Dictionary<string, object> request in (List<object>)((Dictionary<string, object>)Json.Deserialize(pResult.Text))["data"]) {
				Notification notification = new Notification();
				notification.id = (string)request["id"];
				// Null when the sender is neither the player nor a friend with the game.
				notification.sender = FindPlayer((string)((Dictionary<string, object>)request["from"])["id"]);
				notification.type = (Notification.Type)System.Enum.Parse(typeof(Notification.Type), (string)request["data"]);
				NotificationController.arrNotifications.Add(notification);
			}
			// UpdateList also updates the map's count.
			mainMenuController.notificationController.UpdateList();
		});
	}

	public void SendLife(Notification pNotification) {
		// The life goes to whoever asked, and the ask request is deleted only once the send has
		// answered.
		FB.AppRequest("Here is a life for you!", new string[] { pNotification.sender.id }, data: Notification.Type.LIFE.ToString(), title: "A life for you", callback: delegate(FBResult pResult) {
			DeleteRequest(pNotification);
		});
	}

	public void SetNotificationAccepted(Notification pNotification) {
		// The gift kinds are in the same order as the power-up kinds.
		ConnectionController.instance.AddPowerup((PowerupInfo.Type)(int)pNotification.type, 1);
		DeleteRequest(pNotification);
	}

	private void DeleteRequest(Notification pNotification) {
		// The local list and its display change only after the server answers the delete.
		FB.API("/" + pNotification.id, Facebook.HttpMethod.DELETE, delegate(FBResult pResult) {
			NotificationController.arrNotifications.Remove(pNotification);
			mainMenuController.notificationController.UpdateList();
		});
	}
}
