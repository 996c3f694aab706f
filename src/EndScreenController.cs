/*
 * Drives the end-of-level panel for both a win and a loss. Show reads the ring count from
 * GameController, credits those rings to CoinsController, picks the victory, no-lives or try-again
 * layout, and fills the Facebook leaderboard rows through SetRank and SetTop3. On a win, skull
 * tweens, slam sounds and the coin counter are chained with Invoke and InvokeRepeating, all timed
 * from the collected fraction, and Hide cancels every pending call. The buttons leave through the
 * SceneLoading scene, setting LoadingController.NextScene and, for the menu,
 * MainMenuController.nextMainMenuState first.
 */
using UnityEngine;

public class EndScreenController : BaseInGame 
{
	// Skull Tweens
	public UITweener tweenSkull0;
	public UITweener tweenSkull1;
	public UITweener tweenSkull2;

	// GameObjects containers
	public GameObject goVictoryHolder;
	public GameObject goNoLifeHolder;
	public GameObject goTryAgain;

	// GameObjects
	public GameObject goHangLoose;

	public GameObject goTop3;
	public GameObject goPlayerRank;
	public GameObject goConnectFacebook;

	// Shader
	public Shader shader;

	// Labels
	public UILabel fntLevel;
	public UILabel fntCoins;
	public UILabel fntCoins2;

	// Facebook
	public GameObject btnShare;

	// Other vars
	private bool bVictory;
	/// <summary>
	/// Rings collected this run and the level's maximum from Globals.arrCoins; both are set in Show
	/// before any counting starts.
	/// </summary>
	private int iRings;
	private int iRingsTotal;

	// Categories

	/// Top3
	// GameObjects
	public GameObject goTop3_1;
	public GameObject goTop3_2;
	public GameObject goTop3_3;

	// Labels
	public UILabel top1Name;
	public UILabel top2Name;
	public UILabel top3Name;
	public UILabel top1Points;
	public UILabel top2Points;
	public UILabel top3Points;

	// textures
	public UITexture top1Photo;
	public UITexture top2Photo;
	public UITexture top3Photo;

	// top3 players
	private PlayerInfo top1PI;
	private PlayerInfo top2PI;
	private PlayerInfo top3PI;

	/// RANK
	// GameObjects
	public GameObject goRank1;
	public GameObject goRank2;
	public GameObject goRank3;

	// Labels
	public UILabel rank1Name;
	public UILabel rank2Name;
	public UILabel rank3Name;
	public UILabel rank1Points;
	public UILabel rank2Points;
	public UILabel rank3Points;
	public UILabel rank1Rank;
	public UILabel rank2Rank;
	public UILabel rank3Rank;

	// Textures
	public UITexture rank1Photo;
	public UITexture rank2Photo;
	public UITexture rank3Photo;

	// rank players
	private PlayerInfo rank1PI;
	private PlayerInfo rank2PI;
	private PlayerInfo rank3PI;

	/// General
	private float fCoinsPercent = 1.0f;
	/// <summary>
	/// Next number the coin counter will display; reset to 0 before each count and advanced by
	/// NumberAnimation.
	/// </summary>
	public int iCounter;

	/// <summary>
	/// Must run before any animation, because it fills iRings, iRingsTotal and fCoinsPercent, which
	/// PlaySkulls and CountCoins read. Example: 12 of 20 rings gives a fraction of 0.6. The rings
	/// are credited to the coin balance whether or not pVictory is true.
	/// </summary>
	public void Show(bool pVictory)
	{
		iRings = GameController.instance.GetRings ();
		iRingsTotal = Globals.arrCoins [GameController.instance.currentLevelNumber];
		fCoinsPercent = iRings / (float)iRingsTotal;
		CoinsController.instance.AddNormalCoins (iRings);
		
		bVictory = pVictory;
		
		if (bVictory)
		{
			goVictoryHolder.SetActive (true);
			goTryAgain.SetActive (false);
			ShowVictory ();
		} else {
			goVictoryHolder.SetActive (false);

			// sem mais vidas
			if (LifeController.instance.GetLifes () < 1) {
				// With no lives left, only the no-life panel shows and no coin count runs.
				goNoLifeHolder.SetActive (true);
				goTryAgain.SetActive (false);
			} else {
				goNoLifeHolder.SetActive (false);
				goTryAgain.SetActive (true);
				ShowTryAgain ();
			}
			SetRank ();
			SetTop3 ();
		}
		
		base.Show ();
	}
	
	public override void Hide ()
	{
		base.Hide ();
		// Stops every pending Invoke on this component, including slam sounds, the coin counter
		// and the hang-loose timer, so none of them fires after the panel closes.
		CancelInvoke ();
	}

	private void ShowTryAgain ()
	{
		// The defeat path starts counting at once, without the skull delay, spreading 0.4 seconds
		// across the rings.
		fntCoins2.text = "0/"+iRingsTotal;
		iCounter = 0;
		CountCoins (0.4f);
	}

	private void ShowVictory()
	{
		fntLevel.text = Localization.instance.Get ("level") + " "+(GameController.instance.currentLevelNumber+1)+" "+Localization.instance.Get("completed");
		fntCoins.text = "0/"+iRingsTotal;

		// The skulls start at near-zero scale so the tweens visibly grow them; skull 1 has a
		// negative x scale, which mirrors it.
		tweenSkull0.transform.localScale = new Vector3(0.01f, 0.01f, 1.0f);
		tweenSkull1.transform.localScale = new Vector3(-0.01f, 0.01f, 1.0f);
		tweenSkull2.transform.localScale = new Vector3(0.01f, 0.01f, 1.0f);
		
		goVictoryHolder.SetActive (true);
		goHangLoose.SetActive (false);
			
		// The skull sequence starts half a second after the panel appears.
		Invoke ("PlaySkulls", 0.5f);

		iCounter = 0;

		/// The categories
		SetRank ();
		SetTop3 ();
	}

	/// <summary>
	/// Chooses zero to three skulls by comparing the collected fraction with the Globals thresholds
	/// in rising order, so the first threshold not reached decides. Each slam sound is timed to a
	/// skull, and the coin count is stretched to finish after the last one. With two skulls, the
	/// sounds come at 0.4 and 0.9 seconds and counting spans 1.4 seconds.
	/// </summary>
	public void PlaySkulls()
	{
		if (fCoinsPercent < Globals.OneSkullPercent) 
		{
			CountCoins(0.4f);
		} else 	
		if (fCoinsPercent < Globals.TwoSkullPercent) 
		{
			tweenSkull0.Reset();

			tweenSkull0.Play(true);
			Invoke ("PlaySkullSlamSound", 0.4f);
			CountCoins(0.4f+0.5f);
		} else 
		if (fCoinsPercent < Globals.ThreeSkullPercent) 
		{
			tweenSkull0.Reset();
			tweenSkull1.Reset();
			
			tweenSkull0.Play(true);
			tweenSkull1.Play(true);
			Invoke ("PlaySkullSlamSound", 0.4f);
			Invoke ("PlaySkullSlamSound", 0.4f+0.5f);
			CountCoins(0.4f+0.5f+0.5f);
		} else
		{
			tweenSkull0.Reset();
			tweenSkull1.Reset();
			tweenSkull2.Reset();
			
			tweenSkull0.Play(true);
			tweenSkull1.Play(true);
			tweenSkull2.Play(true);
			// The three-skull case uses a longer first delay of 0.8 seconds, so its slams land at
			// 0.8, 1.3 and 1.8 seconds, and the count spans 1.9 seconds.
			Invoke ("PlaySkullSlamSound", 0.8f);
			Invoke ("PlaySkullSlamSound", 0.8f+0.5f);
			Invoke ("PlaySkullSlamSound", 0.8f+0.5f+0.5f);
			CountCoins(1.9f);
		}
	}

	public void PlaySkullSlamSound()
	{
		AudioController.Play ("skullSlam");
	}

	public void PlayHangLoose()
	{
		// Shown for two seconds, then EndHangLoose hides it.
		goHangLoose.SetActive (true);
		Invoke ("EndHangLoose", 2f);
	}

	public void EndHangLoose()
	{
		goHangLoose.SetActive (false);
	}

	public void OnClickRestart()
	{
		// Reloads the current level by routing through the loading scene, which reads NextScene.
		LoadingController.NextScene = Application.loadedLevelName;
		Application.LoadLevel ("SceneLoading");
	}

	public void OnClickBuy()
	{
		MainMenuController.nextMainMenuState = MainMenuController.MainMenuState.BUY;
		LoadingController.NextScene = "SceneMainMenu";
		Application.LoadLevel ("SceneLoading");
	}

	public void OnClickEnd()
	{
		if (bVictory) 
		{
			// On a win at level index 19, the thanks-for-playing screen replaces the return to the
			// level map.
			if (GameController.instance.currentLevelNumber == 19)
			{
				interfaceController.thanksForPlayingController.Show();
				Hide();
			}
			else
			{
				MainMenuController.nextMainMenuState = MainMenuController.MainMenuState.LEVELMAP;
				LoadingController.NextScene = "SceneMainMenu";
				Application.LoadLevel ("SceneLoading");
			}
		} else 
		{
			MainMenuController.nextMainMenuState = MainMenuController.MainMenuState.LEVELMAP;
			LoadingController.NextScene = "SceneMainMenu";
			Application.LoadLevel ("SceneLoading");
		}
	}

	public void OnClickShare()
	{
		// Reports the share to analytics and posts the rings with the 1-based level number. It
		// then hides the button, so this screen sends the post only once.
		GA.API.Design.NewEvent("menu:Share");
		FacebookController.instance.SendLevelCompleted (iRings, GameController.instance.currentLevelNumber + 1);
		btnShare.SetActive (false);
	}

	/// <summary>
	/// Spreads pTime over the rings, since the tick interval is pTime divided by iRings. Example:
	/// 1.9 seconds and 19 rings give a tick every 0.1 seconds.
	/// </summary>
	public void CountCoins(float pTime)
	{
		float t = pTime / (float)iRings;
		InvokeRepeating("NumberAnimation", t, t);
	}

	public void NumberAnimation()
	{
		// Each tick shows the current value before advancing it. With 2 rings, the ticks show 0, 1
		// and 2, and the third tick leaves iCounter at 3, which ends the repetition.
		fntCoins.text = iCounter + "/" + iRingsTotal;
		fntCoins2.text = iCounter + "/" + iRingsTotal;
		
		iCounter++;
		
		if (iCounter > iRings) 
		{
			CancelInvoke ("NumberAnimation");
		}
	}

	/// CATEGORIES
	public void SetTop3()
	{
		// Without a Facebook login and the player's own info, the top-three panel is replaced by a
		// connect prompt.
		if (!FB.IsLoggedIn || FacebookController.instance.myInfo == null) 
		{
			goTop3.SetActive (false);
			goConnectFacebook.SetActive (true);
			return;
		} else 
		{
			goTop3.SetActive (true);
			goConnectFacebook.SetActive (false);
		}

		System.Collections.Generic.List<PlayerInfo> currentInMatch = FacebookController.instance.GetPlayersOnLevel(GameController.instance.currentLevelNumber);
		
		// All rows start hidden, so a level with fewer than three listed players leaves the extra
		// rows off. The first three list entries fill the rows in order.
		goTop3_1.SetActive (false);
		goTop3_2.SetActive (false);
		goTop3_3.SetActive (false);
		
		int playerCount = currentInMatch.Count;
		
		if (playerCount > 0) 
		{
			top1PI = currentInMatch [0];
			goTop3_1.SetActive (true);
			top1Name.text = top1PI.name;
			top1Points.text = top1PI.arrScores [GameController.instance.currentLevelNumber].ToString ();
			
			// Each photo gets a fresh material built from the shared shader, with the player's
			// photo as its texture.
			Material mat = new Material (shader);
			mat.mainTexture = top1PI.photo;
			top1Photo.material = mat;
		}
		
		if (playerCount > 1) 
		{
			top2PI = currentInMatch [1];
			goTop3_2.SetActive (true);
			top2Name.text = top2PI.name;
			top2Points.text = top2PI.arrScores [GameController.instance.currentLevelNumber].ToString ();
			
			Material mat = new Material (shader);
			mat.mainTexture = top2PI.photo;
			top2Photo.material = mat;
		}
		if (playerCount > 2) 
		{
			top3PI = currentInMatch [2];
			goTop3_3.SetActive (true);
			top3Name.text = top3PI.name;
			top3Points.text = top3PI.arrScores [GameController.instance.currentLevelNumber].ToString ();
			
			Material mat = new Material (shader);
			mat.mainTexture = top3PI.photo;
			top3Photo.material = mat;
		}
		
	}

	public void SetRank()
	{
		// When not logged in, the share button is hidden along with the rank panel; otherwise its
		// state is left as it was.
		if (!FB.IsLoggedIn || FacebookController.instance.myInfo == null) {
			goPlayerRank.SetActive (false);
			btnShare.SetActive(false);
			return;
		} else {
			goPlayerRank.SetActive (true);
		}
		
		System.Collections.Generic.List<PlayerInfo> currentInMatch = FacebookController.instance.GetPlayersOnLevel (GameController.instance.currentLevelNumber);

		goRank1.SetActive (false);
		goRank2.SetActive (false);
		goRank3.SetActive (false);
		
		int count = 0;
		int position = -1;
		// Finds the player's own index in the level list by comparing each entry with myInfo using
		// ==. If it is absent, position stays -1 and none of the branches below runs, leaving all
		// three rows hidden.
		foreach (PlayerInfo pi in currentInMatch) 
		{
			if (pi == FacebookController.instance.myInfo) 
			{
				position = count;
				break;
			}
			count++;
		}
		
		// From here on, count holds the list length rather than the search index.
		count = currentInMatch.Count;
		// Player in the middle: the rows show the one above, the player and the one below,
		// labelled 1-based. Example: position 2 in a list of 5 gives #2, #3 and #4.
		if (position > 0 && position < count - 1) 
		{
			rank1PI = currentInMatch [position - 1];
			goRank1.SetActive (true);
			rank1Name.text = rank1PI.name;
			rank1Rank.text = "#" + position;
			rank1Points.text = rank1PI.arrScores [GameController.instance.currentLevelNumber].ToString ();
			
			Material mat = new Material (shader);
			mat.mainTexture = rank1PI.photo;
			rank1Photo.material = mat;
			
			rank2PI = currentInMatch [position];
			goRank2.SetActive (true);
			rank2Name.text = rank2PI.name;
			rank2Rank.text = "#" + (position + 1);
			rank2Points.text = rank2PI.arrScores [GameController.instance.currentLevelNumber].ToString ();
			mat = new Material (shader);
			mat.mainTexture = rank2PI.photo;
			rank2Photo.material = mat;
			
			rank3PI = currentInMatch [position + 1];
			goRank3.SetActive (true);
			rank3Name.text = rank3PI.name;
			rank3Rank.text = "#" + (position + 2);
			rank3Points.text = rank3PI.arrScores [GameController.instance.currentLevelNumber].ToString ();
			mat = new Material (shader);
			mat.mainTexture = rank3PI.photo;
			rank3Photo.material = mat;
			
			// The rows are stacked top to bottom in the order rank1, rank2, rank3.
			goRank1.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
			goRank2.transform.localPosition = new Vector3 (0.0f, -63.0f, 0.0f);
			goRank3.transform.localPosition = new Vector3 (0.0f, -132.0f, 0.0f);
		} else if (position == 0 && count > 0) 
		{
			// Player first (this includes a one-entry list): the player's row sits at the top as
			// #1, with up to two players below it labelled #2 and #3.
			rank2PI = currentInMatch [position];
			goRank2.SetActive (true);
			rank2Name.text = rank2PI.name;
			rank2Rank.text = "#" + (position + 1);
			rank2Points.text = rank2PI.arrScores [GameController.instance.currentLevelNumber].ToString ();
			Material mat = new Material (shader);
			mat.mainTexture = rank2PI.photo;
			rank2Photo.material = mat;
			
			if (count > 1) {
				rank1PI = currentInMatch [position + 1];
				goRank1.SetActive (true);
				rank1Name.text = rank1PI.name;
				rank1Rank.text = "#" + (position + 2);
				rank1Points.text = rank1PI.arrScores [GameController.instance.currentLevelNumber].ToString ();
				mat = new Material (shader);
				mat.mainTexture = rank1PI.photo;
				rank1Photo.material = mat;
			}
			if (count > 2) {
				rank3PI = currentInMatch [position + 2];
				goRank3.SetActive (true);
				rank3Name.text = rank3PI.name;
				rank3Rank.text = "#" + (position + 3);
				rank3Points.text = rank3PI.arrScores [GameController.instance.currentLevelNumber].ToString ();
				mat = new Material (shader);
				mat.mainTexture = rank3PI.photo;
				rank3Photo.material = mat;
			}
			goRank1.transform.localPosition = new Vector3 (0.0f, -69.0f, 0.0f);
			goRank2.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
			goRank3.transform.localPosition = new Vector3 (0.0f, -132.0f, 0.0f);
		} else if (position == count - 1 && count > 0) 
		{
			// Player last in a list of two or more, since a one-entry list is taken by the branch
			// above. The player's row goes at the bottom, with up to two players above it.
			rank2PI = currentInMatch [position];
			goRank2.SetActive (true);
			rank2Name.text = rank2PI.name;
			rank2Rank.text = "#" + (position + 1);
			rank2Points.text = rank2PI.arrScores [GameController.instance.currentLevelNumber].ToString ();
			Material mat = new Material (shader);
			mat.mainTexture = rank2PI.photo;
			rank2Photo.material = mat;

			goRank2.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);

			if (count > 1) {
				rank1PI = currentInMatch [position - 1];
				goRank1.SetActive (true);
				rank1Name.text = rank1PI.name;
				rank1Rank.text = "#" + (position);
				rank1Points.text = rank1PI.arrScores [GameController.instance.currentLevelNumber].ToString ();
				mat = new Material (shader);
				mat.mainTexture = rank1PI.photo;
				rank1Photo.material = mat;
				goRank1.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
				goRank2.transform.localPosition = new Vector3 (0.0f, -63.0f, 0.0f);
			}
			// With three or more entries, rank3 holds the entry two places up and moves to the
			// top. Example: position 2 of 3 shows #1, then #2, then the player as #3 in the lowest
			// slot.
			if (count > 2) {
				rank3PI = currentInMatch [position - 2];
				goRank3.SetActive (true);
				rank3Name.text = rank3PI.name;
				rank3Rank.text = "#" + (position - 1);
				rank3Points.text = rank3PI.arrScores [GameController.instance.currentLevelNumber].ToString ();
				mat = new Material (shader);
				mat.mainTexture = rank3PI.photo;
				rank3Photo.material = mat;
			
				goRank1.transform.localPosition = new Vector3 (0.0f, -62.0f, 0.0f);
				goRank2.transform.localPosition = new Vector3 (0.0f, -125.0f, 0.0f);
				goRank3.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
			}
		}
		
	}

}
