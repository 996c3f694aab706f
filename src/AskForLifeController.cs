/*
 * Fills up to three "ask for a life" slots from the friend list that FacebookController builds,
 * and forwards a click on a slot to FacebookController.AskLife with that friend and the slot
 * index. Show builds the list first and then fills slots 0, 1 and 2 from entries 0, 1 and 2. A
 * slot whose entry does not exist is hidden. Each filled slot shows the friend's name and photo,
 * shows its ask button and hides its "asked" marker.
 */
using UnityEngine;

public class AskForLifeController : BaseMenu 
{
	/// <summary>
	/// Each visible slot gets its own new Material made from this shader, with the friend's photo
	/// as its main texture.
	/// </summary>
	public Shader shader;
	
	//No friends
	public GameObject goNoFriend;
	
	//Friend 1
	public GameObject goFriend0;
	/// <summary>
	/// Set from arrFriendsToAsk[0] by SetFriend0, or null when the list is empty. OnClickAskFriend0
	/// sends whatever this holds at click time.
	/// </summary>
	public PlayerInfo friend0;
	public UILabel fntNameFriend0;
	public UITexture photoFriend0;
	public GameObject btnFriend0;
	public GameObject goAskedFriend0;
	
	//Friend 2
	public GameObject goFriend1;
	public PlayerInfo friend1;
	public UILabel fntNameFriend1;
	public UITexture photoFriend1;
	public GameObject btnFriend1;
	public GameObject goAskedFriend1;
	
	//Friend 3
	public GameObject goFriend2;
	public PlayerInfo friend2;
	public UILabel fntNameFriend2;
	public UITexture photoFriend2;
	public GameObject btnFriend2;
	public GameObject goAskedFriend2;
	
	public void OnClickClose () {
		Hide();
	}
	
	/// <summary>
	/// CreateAskList must run before the SetFriend calls, because each of them reads
	/// arrFriendsToAsk right away.
	/// </summary>
	public override void Show () {
		base.Show ();
		FacebookController.instance.CreateAskList();
		SetFriend0();
		SetFriend1();
		SetFriend2();
	}
	
	public void SetNoFriends () {
		
	}
	
	#region Friend0
	public void SetFriend0 () {
		// Slot 0 needs at least one entry. For example, with two friends in the list, slots 0 and
		// 1 are filled and slot 2 is hidden.
		if (FacebookController.instance.arrFriendsToAsk.Count < 1) {
			SetNoFriends();
			friend0 = null;
		}else {
			friend0 = FacebookController.instance.arrFriendsToAsk[0];
		}
		
		if (friend0 == null) {
			goFriend0.SetActive(false);
		}else {
			// Showing a slot again resets its button and marker, so the panel opens with every
			// listed friend askable again.
			goFriend0.SetActive(true);
			btnFriend0.SetActive(true);
			goAskedFriend0.SetActive(false);
			fntNameFriend0.text = friend0.name;
			Material photoMat = new Material(shader);
			photoMat.mainTexture = friend0.photo;
			photoFriend0.material = photoMat;
			Debug.Log(photoMat.mainTexture.name);
		}
	}
	
	/// <summary>
	/// The index 0 tells AskLife which slot the request came from.
	/// </summary>
	public void OnClickAskFriend0 () {
		FacebookController.instance.AskLife(friend0, 0);
	}
	#endregion
	
	#region Friend1
	public void SetFriend1 () {
		// Slot 1 needs at least two entries in the list.
		if (FacebookController.instance.arrFriendsToAsk.Count < 2) {
			SetNoFriends();
			friend1 = null;
		}else {
			friend1 = FacebookController.instance.arrFriendsToAsk[1];
		}
		
		if (friend1 == null) {
			goFriend1.SetActive(false);
		}else {
			goFriend1.SetActive(true);
			btnFriend1.SetActive(true);
			goAskedFriend1.SetActive(false);
			fntNameFriend1.text = friend1.name;
			Material photoMat = new Material(shader);
			photoMat.mainTexture = friend1.photo;
			photoFriend1.material = photoMat;
		}
	}
	
	public void OnClickAskFriend1 () {
		FacebookController.instance.AskLife(friend1, 1);
	}
	#endregion
	
	#region Friend2
	public void SetFriend2 () {
		// Slot 2 needs at least three entries in the list.
		if (FacebookController.instance.arrFriendsToAsk.Count < 3) {
			SetNoFriends();
			friend2 = null;
		}else {
			friend2 = FacebookController.instance.arrFriendsToAsk[2];
		}
		
		if (friend2 == null) {
			goFriend2.SetActive(false);
		}else {
			goFriend2.SetActive(true);
			btnFriend2.SetActive(true);
			goAskedFriend2.SetActive(false);
			fntNameFriend2.text = friend2.name;
			Material photoMat = new Material(shader);
			photoMat.mainTexture = friend2.photo;
			photoFriend2.material = photoMat;
		}
	}
	
	public void OnClickAskFriend2 () {
		FacebookController.instance.AskLife(friend2, 2);
	}
	#endregion
}
