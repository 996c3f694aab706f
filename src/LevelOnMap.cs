/*
 * Manages the markers shown on one map level: up to three friend markers stacked diagonally, one
 * marker for the player, and a locked or unlocked tint. Once a second friend is added, a repeating
 * timer rotates the friend list every flipTime seconds and lays the markers out again, so each
 * friend takes a turn at the front. Clear destroys all markers and stops the timer, so the level
 * can be filled again.
 */
using UnityEngine;
using System.Collections.Generic;

//******************
//		CLASSE:
//		LevelOnMap
//		
//		FUNÇÃO:
//		Representa a interface do jogo para asesso aos níveis uma vez que este tenha sido desbloqueado.
//
//		RESPONSABILIDADES:
//		Adicionar os amigos
//		Rotacionar os amigos a cada 3s
//		Indicar se o nível está bloqueado ou não
public class LevelOnMap : MonoBehaviour
{
	public GameObject friendOnMapPrefab;
	public GameObject selfOnMapPrefab;
	public Transform friendPos;
	public UISprite sprLevel;
	public int iLevel;

	private SelfOnMapPrefab selfOnMap;
	private int mapDist = 3;
	private float flipTime = 3;
	private bool bLocked = true;
	private List<FriendOnMapPrefab> arrFriendsOnThisLevel = new List<FriendOnMapPrefab>();

	public void AddFriend(PlayerInfo pPlayerInfo)
	{
		int iFriendCount = arrFriendsOnThisLevel.Count;

		// Counts 0, 1 and 2 pass, so at most three friends are kept; later calls are ignored.
		if(iFriendCount > 2)
		{
			return;
		}

		GameObject go = Instantiate(friendOnMapPrefab) as GameObject;
		FriendOnMapPrefab friendOnMap = go.GetComponent<FriendOnMapPrefab>();

		go.transform.parent = transform;
		go.transform.localScale = Vector3.one;
		// Each later friend is shifted mapDist left and up and one unit nearer in z. The third
		// friend (count 2) sits at x-6, y+6, z -17.
		go.transform.localPosition = new Vector3(friendPos.localPosition.x - (iFriendCount * mapDist), friendPos.localPosition.y + (iFriendCount * mapDist), -15 - iFriendCount);
		friendOnMap.playerInfo = pPlayerInfo;

		arrFriendsOnThisLevel.Add(friendOnMap);

		// The count is read before Add, so 1 means the second friend just arrived. The IsInvoking
		// check keeps a single repeating timer.
		if(iFriendCount == 1 && !IsInvoking("FlipFriends"))
		{
			InvokeRepeating("FlipFriends", flipTime, flipTime);
		}
	}

	/// <summary>
	/// Puts the player's own marker on this level, beside the friends.
	/// </summary>
	public void AddSelf()
	{
		GameObject go = Instantiate(selfOnMapPrefab) as GameObject;
		selfOnMap = go.GetComponent<SelfOnMapPrefab>();
		go.transform.parent = transform;
		go.transform.localScale = Vector3.one;
		// Placed mapDist to the right of the first friend slot, at the same height.
		go.transform.localPosition = new Vector3(friendPos.localPosition.x + mapDist, friendPos.localPosition.y, -15);
		selfOnMap.SetInfos();
	}

	public void FlipFriends()
	{
		// Moves the front friend to the back, then applies the same diagonal layout as AddFriend.
		// The timer only starts after a second friend, so index 0 exists when it fires.
		FriendOnMapPrefab friendOnMap = arrFriendsOnThisLevel[0];
		arrFriendsOnThisLevel.RemoveAt(0);
		arrFriendsOnThisLevel.Add(friendOnMap);

		int orderOnTheGrid = 0;
		foreach(FriendOnMapPrefab f in arrFriendsOnThisLevel)
		{
			f.transform.localPosition = new Vector3(friendPos.localPosition.x - (orderOnTheGrid * mapDist), friendPos.localPosition.y + (orderOnTheGrid * mapDist), -15 - orderOnTheGrid);
			orderOnTheGrid++;
		}
	}
	
	public void Clear()
	{
		foreach(FriendOnMapPrefab f in arrFriendsOnThisLevel)
		{
			f.ClearInfos();
			Destroy(f.gameObject);
		}
		arrFriendsOnThisLevel.Clear();

		if(selfOnMap != null)
		{
			selfOnMap.ClearInfos();
			Destroy(selfOnMap.gameObject);
			selfOnMap = null;
		}

		// Stops the rotation timer so it cannot fire on the now empty list, where reading index 0
		// would fail.
		if(IsInvoking("FlipFriends"))
		{
			CancelInvoke("FlipFriends");
		}
	}

	public void Unlock()
	{
		// Only the flag and the sprite tint change; IsLocked reads the flag back.
		bLocked = false;
		sprLevel.color = new Color(0.5294118f, 0.8039216f, 0.08627451f);
	}
	
	public void Lock()
	{
		bLocked = true;
		sprLevel.color = new Color(0.8235294f, 0.15294118f, 0f);
	}

	public bool IsLocked()
	{
		return bLocked;
	}
}
