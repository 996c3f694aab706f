/*
 * Runs the popup shown before a level starts. ShowWithLevel picks one of three states: locked, no
 * lives or can play. GoToState then switches the matching panel on and fills the shared friends
 * leaderboard. SetTop3 shows the first three players on the level from the Facebook controller's
 * list, and SetRank shows the player's own entry with its neighbours, but only once the player has
 * reached the level. The power-up checkboxes write straight into PowerUpController flags. Play
 * stores the target scene in LoadingController.NextScene and loads the loading scene.
 */
using System.Collections.Generic;
using Mitaza.Utils;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

public class PreLevelController : BaseMenu
{
	public enum State
	{
		CAN_PLAY,
		NO_LIFES,
		IS_LOCKED
	}
	
	/// <summary>
	/// The level this popup was opened for; ShowWithLevel sets it, and every method that reads
	/// iLevel assumes it is set.
	/// </summary>
	private LevelOnMap levelOnMap;
	public State currentState = State.IS_LOCKED;
	
	public Shader shader;
	
	public GameObject goCanPlay, goIsLocked, goNoLifes, goTop3, goPlayerRank, goConnectFacebook;
	
	public UILabel fntLevelCanPlay;
	public GameObject sprSkull0, sprSkull1, sprSkull2;
	public UILabel fntAmountMagnetic, fntAmountShield, fntAmountSlow;
	public UILabel fntLevelIsLocked;
	
	public GameObject goTop3_1, goTop3_2, goTop3_3;
	public UILabel top1Name, top2Name, top3Name;
	public UILabel top1Points, top2Points, top3Points;
	public UITexture top1Photo, top2Photo, top3Photo;
	/// <summary>
	/// References to the players shown in the top-three rows, kept from the last SetTop3 call.
	/// </summary>
	private PlayerInfo top1PI, top2PI, top3PI;
	
	public GameObject goRank1, goRank2, goRank3;
	public UILabel rank1Name, rank2Name, rank3Name;
	public UILabel rank1Points, rank2Points, rank3Points;
	public UILabel rank1Rank, rank2Rank, rank3Rank;
	public UITexture rank1Photo, rank2Photo, rank3Photo;
	/// <summary>
	/// References to the players shown in the three rank rows around the current player, kept from
	/// the last SetRank call.
	/// </summary>
	private PlayerInfo rank1PI, rank2PI, rank3PI;
	
	/// <summary>
	/// Only moves from NO_LIFES to CAN_PLAY; in any other state a new life changes nothing.
	/// </summary>
	public void OnAddLife()
	{
		if(currentState == State.NO_LIFES)
		{
			GoToState(State.CAN_PLAY);	
		}
	}
	
	public void ShowWithLevel(LevelOnMap pLevelOnMap)
	{
		// Sets the inherited animation duration for this popup before it is shown.
		ANIM_DURATION = 0.2f;
		
		levelOnMap = pLevelOnMap;
		
		// A locked level shows the locked panel whatever the life count; otherwise zero or fewer
		// lives leads to NO_LIFES.
		if(levelOnMap.IsLocked())
		{
			GoToState(State.IS_LOCKED);	
		}
		else
		{
			if(LifeController.instance.GetLifes() <= 0)
			{
				GoToState(State.NO_LIFES);	
			}
			else
			{
				GoToState(State.CAN_PLAY);	
			}
		}
		
		// State and power-up counts are filled before base.Show, so the popup appears with current
		// content.
		UpdatePowerups();
		
		base.Show();
	}
	
	public void UpdatePowerups()
	{
		fntAmountMagnetic.text = "x" + PowerUpController.instance.puMagnetic;
		fntAmountShield.text = "x" + PowerUpController.instance.puShield;
		fntAmountSlow.text = "x" + PowerUpController.instance.puSlow;
	}
	
	public void OnClickBuy()
	{
		// Closes both this popup and the level select before asking ConnectionController to load
		// the store items.
		Hide();
		mainMenuController.levelSelectController.Hide();
		
		ConnectionController.instance.LoadStoreItens(true);
	}
	
	public void OnClickClose()
	{
		Hide();
	}
	
	public void OnClickPlay()
	{
		// iLevel is zero-based and padded to three digits, so iLevel 7 loads scene "level_007",
		// while the label shows level 8.
		LoadingController.NextScene = "level_" + levelOnMap.iLevel.ToString("000");
                Application.LoadLevel ("SceneLoading");
	}
	
	public void OnCheckMagnetic(bool bChecked)
	{
		PowerUpController.instance.bMagnetic = bChecked;
	}
	
	public void OnCheckSlow(bool bChecked)
	{
		PowerUpController.instance.bSlowDown = bChecked;
	}
	
	public void OnCheckShield(bool bChecked)
	{
		PowerUpController.instance.bShield = bChecked;
	}
	
	public void GoToState(State pState)
	{
		currentState = pState;
		
		// The top-three block is refreshed on every state change, including the locked state.
		SetTop3();
		
		switch(pState)
		{
			case State.CAN_PLAY:
				goCanPlay.SetActive(true);
				goIsLocked.SetActive(false);
				goNoLifes.SetActive(false);
				
				// The player's rank is shown only when their current level is at or past this one,
				// i.e. they can have a score on it.
				if(LevelController.instance.GetCurrentLevel() < levelOnMap.iLevel)
				{
					goPlayerRank.SetActive(false);
				}
				else
				{
					goPlayerRank.SetActive(true);
					SetRank();
				}
				
				ConfigCanPlay();
				break;
			case State.IS_LOCKED:
				goCanPlay.SetActive(false);
				goIsLocked.SetActive(true);
				goNoLifes.SetActive(false);
				goPlayerRank.SetActive(false);
				
				ConfigIsLocked();
				break;
			case State.NO_LIFES:
				goCanPlay.SetActive(false);
				goIsLocked.SetActive(false);
				goNoLifes.SetActive(true);
				
				if(LevelController.instance.GetCurrentLevel() < levelOnMap.iLevel)
				{
					goPlayerRank.SetActive(false);
				}
				else
				{
					goPlayerRank.SetActive(true);
					SetRank();
				}
				break;
		}
	}
	
	public void ConfigCanPlay()
	{
		fntLevelCanPlay.text = Localization.instance.Get("level") + " " + (levelOnMap.iLevel+1);
		
		// Fraction of the level's coins the player collected: a stored score of 30 against 50
		// coins gives 0.6. Each skull appears once the fraction reaches the next Globals
		// threshold, checked from lowest to highest.
		float fPercent = (float) LevelController.instance.arrLevelsScores[levelOnMap.iLevel] / (float) Globals.arrCoins[levelOnMap.iLevel];
		if(fPercent < Globals.OneSkullPercent)
		{
			sprSkull0.SetActive(false);
			sprSkull1.SetActive(false);
			sprSkull2.SetActive(false);
		}
		else if(fPercent < Globals.TwoSkullPercent)
		{
			sprSkull0.SetActive(true);
			sprSkull1.SetActive(false);
			sprSkull2.SetActive(false);
		}
		else if(fPercent < Globals.ThreeSkullPercent)
		{
			sprSkull0.SetActive(true);
			sprSkull1.SetActive(true);
			sprSkull2.SetActive(false);
		}
		else
		{
			sprSkull0.SetActive(true);
			sprSkull1.SetActive(true);
			sprSkull2.SetActive(true);
		}
	}
	public void ConfigIsLocked()
	{
		fntLevelIsLocked.text = Localization.instance.Get("level") + " " + (levelOnMap.iLevel+1);
	}
	
	public void SetTop3()
	{
		// Without a Facebook login and the player's own info, the connect prompt replaces the
		// leaderboard.
		if(!FB.IsLoggedIn || FacebookController.instance.myInfo == null)
		{
			goTop3.SetActive(false);
			goConnectFacebook.SetActive(true);
		}
		else
		{
			goTop3.SetActive(true);
			goConnectFacebook.SetActive(false);
			
			List<PlayerInfo> arrInfo = FacebookController.instance.GetPlayersOnLevel(levelOnMap.iLevel);
			
			// All three rows are hidden first and switched on only as far as the list reaches, so
			// a list of two entries shows rows 1 and 2 only.
			goTop3_1.SetActive(false);
			goTop3_2.SetActive(false);
			goTop3_3.SetActive(false);	
			
			int count = arrInfo.Count;
			
			if(count > 0)
			{
				top1PI = arrInfo[0];
				goTop3_1.SetActive(true);
				top1Name.text = top1PI.name;
				top1Points.text = "" + top1PI.arrScores[levelOnMap.iLevel];
			
				Material mat = new Material(shader);
				mat.mainTexture = top1PI.photo;
				top1Photo.material = mat;
			}
			
			if(count > 1)
			{
				top2PI = arrInfo[1];
				goTop3_2.SetActive(true);
				top2Name.text = top2PI.name;
				top2Points.text = "" + top2PI.arrScores[levelOnMap.iLevel];
				
				Material mat = new Material(shader);
				mat.mainTexture = top2PI.photo;
				top2Photo.material = mat;
			}
			
			if(count > 2)
			{
				top3PI = arrInfo[2];
				goTop3_3.SetActive(true);
				top3Name.text = top3PI.name;
				top3Points.text = "" + top3PI.arrScores[levelOnMap.iLevel];
				
				Material mat = new Material(shader);
				mat.mainTexture = top3PI.photo;
				top3Photo.material = mat;
			}
		}
	}
	
	public void SetRank()
	{
		if(!FB.IsLoggedIn || FacebookController.instance.myInfo == null)
		{
			goPlayerRank.SetActive(false);
		}
		else
		{
			goPlayerRank.SetActive(true);
			
			List<PlayerInfo> arrInfo = FacebookController.instance.GetPlayersOnLevel(levelOnMap.iLevel);
			
			goRank1.SetActive(false);
			goRank2.SetActive(false);
			goRank3.SetActive(false);
			
			int tmpCount = 0;
			int myRank = -1;
			
			// Finds the zero-based position of the player's own entry in the level list; if it
			// isn't there, myRank stays -1, no branch below matches, and all three rank rows stay
			// hidden.
			foreach(PlayerInfo info in arrInfo)
			{
				if(info == FacebookController.instance.myInfo)
				{
					myRank = tmpCount;
					break;
				}
				tmpCount++;
			}
			
			int count = arrInfo.Count;
			
			
			// Player is in the middle of the list: shows the entries just above, at and just
			// below. For myRank 3 and six entries, indexes 2, 3 and 4 are labelled #3, #4 and #5.
			if(myRank > 0 && myRank < count - 1)
			{
				rank1PI = arrInfo[myRank - 1];
				goRank1.SetActive(true);
				rank1Name.text = rank1PI.name;
				rank1Rank.text = "#" + myRank;
				rank1Points.text = "" + rank1PI.arrScores[levelOnMap.iLevel];
			
				Material mat = new Material(shader);
				mat.mainTexture = rank1PI.photo;
				rank1Photo.material = mat;
				
				rank2PI = arrInfo[myRank];
				goRank2.SetActive(true);
				rank2Name.text = rank2PI.name;
				rank2Rank.text = "#" + (myRank+1);
				rank2Points.text = "" + rank2PI.arrScores[levelOnMap.iLevel];
				
				mat = new Material(shader);
				mat.mainTexture = rank2PI.photo;
				rank2Photo.material = mat;
				
				rank3PI = arrInfo[myRank + 1];
				goRank3.SetActive(true);
				rank3Name.text = rank3PI.name;
				rank3Rank.text = "#" + (myRank+2);
				rank3Points.text = "" + rank3PI.arrScores[levelOnMap.iLevel];
				
				mat = new Material(shader);
				mat.mainTexture = rank3PI.photo;
				rank3Photo.material = mat;
				
				goRank1.transform.localPosition = new Vector3(0, 0, 0);
				goRank2.transform.localPosition = new Vector3(0, -63, 0);
				goRank3.transform.localPosition = new Vector3(0, -132, 0);
			}
			else if(myRank == 0 && count > 0) // If its the first on the list
			{
				rank2PI = arrInfo[0];
				goRank2.SetActive(true);
				rank2Name.text = rank2PI.name;
				rank2Rank.text = "#" + (myRank+1);
				rank2Points.text = "" + rank2PI.arrScores[levelOnMap.iLevel];
				
				Material mat = new Material(shader);
				mat.mainTexture = rank2PI.photo;
				rank2Photo.material = mat;
				
				if(count > 1)
				{
					rank1PI = arrInfo[1];
					goRank1.SetActive(true);
					rank1Name.text = rank1PI.name;
					rank1Rank.text = "#" + (myRank+2);
					rank1Points.text = "" + rank1PI.arrScores[levelOnMap.iLevel];
				
					mat = new Material(shader);
					mat.mainTexture = rank1PI.photo;
					rank1Photo.material = mat;
				}
				
				if(count > 2)
				{
					rank3PI = arrInfo[2];
					goRank3.SetActive(true);
					rank3Name.text = rank3PI.name;
					rank3Rank.text = "#" + (myRank+3);
					rank3Points.text = "" + rank3PI.arrScores[levelOnMap.iLevel];
				
					mat = new Material(shader);
					mat.mainTexture = rank3PI.photo;
					rank3Photo.material = mat;
				}
				
				goRank1.transform.localPosition = new Vector3(0, -69, 0);
				goRank2.transform.localPosition = new Vector3(0, 0, 0);
				goRank3.transform.localPosition = new Vector3(0, -132, 0);
			}
			else if(myRank == (count-1) && count > 0) // If its the last on the list
			{
				rank2PI = arrInfo[myRank];
				goRank2.SetActive(true);
				rank2Name.text = rank2PI.name;
				rank2Rank.text = "#" + (myRank+1);
				rank2Points.text = "" + rank2PI.arrScores[levelOnMap.iLevel];
				
				Material mat = new Material(shader);
				mat.mainTexture = rank2PI.photo;
				rank2Photo.material = mat;
				
				goRank2.transform.localPosition = new Vector3(0, 0, 0);
				
				if(count > 1)
				{
					rank1PI = arrInfo[myRank-1];
					goRank1.SetActive(true);
					rank1Name.text = rank1PI.name;
					rank1Rank.text = "#" + myRank;
					rank1Points.text = "" + rank1PI.arrScores[levelOnMap.iLevel];
				
					mat = new Material(shader);
					mat.mainTexture = rank1PI.photo;
					rank1Photo.material = mat;
					
					goRank1.transform.localPosition = new Vector3(0, 0, 0);
					goRank2.transform.localPosition = new Vector3(0, -63, 0);
				}
				
				if(count > 2)
				{
					rank3PI = arrInfo[myRank-2];
					goRank3.SetActive(true);
					rank3Name.text = rank3PI.name;
					rank3Rank.text = "#" + (myRank-1);
					rank3Points.text = "" + rank3PI.arrScores[levelOnMap.iLevel];
				
					mat = new Material(shader);
					mat.mainTexture = rank3PI.photo;
					rank3Photo.material = mat;
					
					// With three rows, rank3 holds the highest-placed of them, so it moves to the
					// top and the player's row drops to the bottom.
					goRank1.transform.localPosition = new Vector3(0, -62, 0);
					goRank2.transform.localPosition = new Vector3(0, -125, 0);
					goRank3.transform.localPosition = new Vector3(0, 0, 0);
				}
			}
		}
	}
}
