/*
 * Drives the game through scripted commands and checks the printed scene trees and log lines for
 * login, logout, friends on the map, rankings, stores, lives and billing against the game server.
 * Most facts pass a command list to Play.Run and look at the text after one named command with
 * Play.After, so each assertion only sees what that step and later steps printed. The rule facts
 * at the end call the controllers directly after World.Fresh, and the last one starts and stops a
 * GameServer around its own calls. LogIn loads the main menu and registers a fixed player, and
 * that last fact calls it twice.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Issue 5: Facebook and the game server (FacebookController, ConnectionController).</summary>
public class ServerTests
{
	/// <summary>
	/// Script command that clicks the main menu's login button; several facts start with it.
	/// </summary>
	const string Login = "send Menu OnClickFacebookLogin";
	/// <summary>
	/// Script command that opens the level map from the main menu.
	/// </summary>
	const string ToMap = "send Menu OnClickPlay";

	/// <summary>The part of a printed tree from one name up to the next.</summary>
	static string Part(string text, string from, string to)
	{
		// If from is missing, at is -1 and Substring throws, so a missing marker fails the fact
		// rather than passing quietly.
		int at = text.IndexOf(from);
		// The end is searched only after from, so the part runs up to the next to. In "x level_000
		// a level_001", from level_000 at 2 and to level_001 at 14 give "level_000 a ".
		return text.Substring(at, text.IndexOf(to, at + from.Length) - at);
	}

	/// <summary>
	/// Both strings must be present, and the first occurrence of first must come before the first
	/// occurrence of then.
	/// </summary>
	static void InOrder(string text, string first, string then)
	{
		Assert.Contains(first, text);
		Assert.Contains(then, text);
		// Only first occurrences count, so an earlier stray copy of then fails the check even if a
		// later one follows first.
		Assert.True(text.IndexOf(first) < text.IndexOf(then), first + " before " + then);
	}

	// ---- jobs through the start program ----

	[Fact]
	public void LoginFromTheMustLoginPromptShowsThePlayerAndLogoutSwapsTheButtonsBack()
	{
		// Buying in the store while logged out brings up the must-login prompt, whose login is
		// used. The script then plays a level, returns to the menu through pause and confirm, and
		// logs out.
		string output = Play.Run("wait 2", "send Menu OnClickStore", "wait 2", "send Store OnClickPowerUps", "wait 2",
			"send rowPowerUp(Clone)#1 OnClickBuyNormalCoin", "wait 1", "send MustLogin OnClickLogin", "wait 1",
			"send StorePowerUp OnClickClose", "wait 2", "send Store OnClickClose", "wait 2", "show Menu",
			ToMap, "wait 1", "send LevelSelect OnSelectLevel level_000/button", "wait 1", "send PreLevel OnClickPlay", "wait 8",
			"send HUD OnPressPause", "wait 1", "send Pause OnPressMenu", "wait 1", "send Confirm OnPressYes", "wait 3", "show Menu#0",
			"send Menu OnClickFacebookLogout", "show Menu/btnFacebookLogin", "show Menu/btnFacebookLogout", "show Menu/fntFacebookName");
		// Logging in from that prompt registers the player with the server.
		Assert.Contains("[Server] register 100001", Play.After(output, "send MustLogin OnClickLogin"));
		string menu = Play.After(output, "show Menu");
		Assert.Contains("fntFacebookName text=\"Alex Moreira\"", menu);
		Assert.Contains("btnFacebookLogin (inactive)", menu);
		// A line holding only the indented name and a newline is an active object, since inactive
		// ones end in " (inactive)".
		Assert.Contains("  btnFacebookLogout\n", menu);
		// After returning from the level, the freshly loaded menu still shows the player as logged
		// in.
		Assert.Contains("fntFacebookName text=\"Alex Moreira\"", Play.After(output, "show Menu#0"));
		Assert.Contains("btnFacebookLogin (inactive)", Play.After(output, "show Menu#0"));
		// After logout the login button is active again, the logout button hidden and the name
		// text empty.
		Assert.DoesNotContain("inactive", Play.After(output, "show Menu/btnFacebookLogin"));
		Assert.Contains("btnFacebookLogout (inactive)", Play.After(output, "show Menu/btnFacebookLogout"));
		Assert.Contains("text=\"\"", Play.After(output, "show Menu/fntFacebookName"));
	}

	[Fact]
	public void ThePreLevelButtonOpensConnectToWinWhoseFadeFollowsAndWhoseLoginLogsIn()
	{
		// Opens the connect panel from the pre-level button, looks at its fade at once and again
		// 0.3 seconds later, closes it with Escape, then reopens it and logs in from it.
		string output = Play.Run("wait 2", ToMap, "wait 1", "send LevelSelect OnSelectLevel level_000/button", "wait 1",
			"send PreLevel/goConnectFacebook/btnConnect OnClick", "show ConnectToWin/goFade", "wait 0.3", "show /MainMenuController/ConnectToWin",
			"key Escape", "wait 1", "show ConnectToWin", "send btnConnect OnClick", "wait 0.5", "send ConnectToWin OnClickLogin", "wait 1", "show ConnectToWin#0");
		// Right after opening, the fade object is still inactive.
		Assert.Contains("goFade (inactive)", Play.After(output, "show ConnectToWin/goFade"));
		// After 0.3 seconds the panel is still open.
		Assert.DoesNotContain("inactive", Play.After(output, "show /MainMenuController/ConnectToWin"));
		// Escape closes the panel.
		Assert.Contains("ConnectToWin (inactive)", Play.After(output, "show ConnectToWin"));
		Assert.Contains("[Server] register 100001", Play.After(output, "send ConnectToWin OnClickLogin"));
		// Logging in from the panel also closes it.
		Assert.Contains("ConnectToWin (inactive)", Play.After(output, "show ConnectToWin#0"));
	}

	[Fact]
	public void MapShowsFriendsOnTheirLevelsTheOwnMarkerAndTheCountOnlyWhenLoggedIn()
	{
		// Looks at the map once logged in, then closes it, logs out and opens it again to check
		// that the friend parts are gone.
		string output = Play.Run("wait 2", Login, "wait 1", ToMap, "wait 2", "show LevelSelect", "send LevelSelect OnClickClose", "wait 2",
			"send Menu OnClickFacebookLogout", ToMap, "wait 2", "show LevelSelect/levels", "show LevelSelect/btnAskMore", "show LevelSelect/btnNotification");
		string map = Play.After(output, "show LevelSelect");
		// The server is asked for the levels of the three friends.
		Assert.Contains("[Server] levels 100002,100003,100004", output);
		// The own marker sits under the first level and carries the player's picture.
		Assert.Contains("SelfOnMap(Clone) pos=(3.0, 40.0, -15.0) <SelfOnMapPrefab>\n        sprPhoto texture=picture_100001", Part(map, "level_000", "level_001"));
		Assert.Contains("sprPhoto texture=picture_100004", Part(map, "level_001", "level_002"));
		// Splitting on the marker name gives one more piece than there are markers, so this counts
		// exactly two friends between level_003 and level_004.
		Assert.Equal(2, Part(map, "level_003", "level_004").Split("FriendOnMap(Clone)").Length - 1);
		// The notification count is shown only when logged in; after logout the button is hidden.
		Assert.Contains("fntNotifications text=\"2\"", map);
		Assert.Contains("  btnAskMore\n", map);
		Assert.DoesNotContain("OnMap(Clone)", Play.After(output, "show LevelSelect/levels"));
		Assert.Contains("btnAskMore (inactive)", Play.After(output, "show LevelSelect/btnAskMore"));
		Assert.Contains("btnNotification (inactive)", Play.After(output, "show LevelSelect/btnNotification"));
	}

	[Fact]
	public void PreLevelRanksThePlayerAmongTheFriendsWithAScore()
	{
		// Seeds a saved score of 80 for the first level, views its pre-level, then views the
		// second level, where only some friends have scores.
		string output = Play.RunWith(Play.Prefs("LevelScore0\ti\t80"), "wait 2", Login, "wait 1", ToMap, "wait 2",
			"send LevelSelect OnSelectLevel level_000/button", "wait 1", "show PreLevel", "send PreLevel OnClickClose", "wait 1",
			"send LevelSelect OnSelectLevel level_001/button", "wait 1", "show PreLevel/goTop3_3", "show PreLevel/goRank2", "show PreLevel/top2Name");
		string level1 = Play.After(output, "show PreLevel");
		// On level 1 the player's 80 sits third in the top three, and the rank rows show the
		// player as #3 between two friends.
		Assert.Contains("top1Name text=\"Carlos Souza\"", level1);
		Assert.Contains("top3Name text=\"Alex Moreira\"", level1);
		Assert.Contains("top3Points text=\"80\"", level1);
		Assert.Contains("rank1Name text=\"Bruna Lima\"", level1);
		Assert.Contains("rank2Name text=\"Alex Moreira\"", level1);
		Assert.Contains("rank2Rank text=\"#3\"", level1);
		Assert.Contains("rank3Name text=\"Diana Reis\"", level1);
		// On level 2 Diana and the player have no score and are left out, so the player has no rank rows.
		Assert.Contains("text=\"Bruna Lima\"", Play.After(output, "show PreLevel/top2Name"));
		// With the player unranked on level 2, the third top slot and the player's rank row are
		// hidden.
		Assert.Contains("goTop3_3 (inactive)", Play.After(output, "show PreLevel/goTop3_3"));
		Assert.Contains("goRank2 (inactive)", Play.After(output, "show PreLevel/goRank2"));

		// Last of four, on the pre-level and the end screen: #2 stands on top, then #3, then the player.
		output = Play.RunWith(Play.Prefs("LevelScore0\ti\t40"), "wait 2", Login, "wait 1", ToMap, "wait 2",
			"send LevelSelect OnSelectLevel level_000/button", "wait 1", "show PreLevel", "send PreLevel OnClickPlay", "wait 7",
			"contact player LevelEnd", "wait 3", "show EndScreen");
		// The same rank layout must appear on the pre-level and on the end screen after the level
		// is finished.
		foreach(string panel in new[] { Play.After(output, "show PreLevel"), Play.After(output, "show EndScreen") })
		{
			// With 40 the player is last of four. The row for the friend ranked #2 is moved to
			// slot 3, rows 1 and 2 are placed at y -62 and -125, and the player's row stays below
			// them.
			Assert.Contains("rank3Rank text=\"#2\"", panel);
			Assert.Contains("  goRank3\n", panel);
			Assert.Contains("goRank1 pos=(0.0, -62.0, 0.0)", panel);
			Assert.Contains("goRank2 pos=(0.0, -125.0, 0.0)", panel);
		}
	}

	[Fact]
	public void PowerUpStoreSellsAShieldForNormalCoins()
	{
		// Starts with 1500 normal coins. Buying the shield priced at 1000 leaves 500, and the
		// purchase is saved to the server.
		string output = Play.RunWith(Play.Prefs("NormalCoins\ti\t1500"), "wait 2", Login, "wait 1", "send Menu OnClickStore", "wait 2",
			"send Store OnClickPowerUps", "wait 2", "send rowPowerUp(Clone)#1 OnClickBuyNormalCoin", "show ConfirmPurchase/fntPrice",
			"send ConfirmPurchase OnClickYes", "wait 1", "show StorePowerUp", "show Money/fntNormalCoins");
		Assert.Contains("text=\"1000\"", Play.After(output, "show ConfirmPurchase/fntPrice"));
		Assert.Contains("[Server] save 100001", Play.After(output, "send ConfirmPurchase OnClickYes"));
		string store = Play.After(output, "show StorePowerUp");
		// The shield count rises to one.
		Assert.Contains("fntShield text=\"1\"", store);
		Assert.Contains("text=\"500\"", Play.After(output, "show Money/fntNormalCoins"));
		// The rows are bound again: 500 coins no longer buy a shield.
		Assert.Contains("sprNormal sprite= color=RGBA(0.620, 0.620, 0.620, 1.000)", Part(store, "Shield x1", "rowPowerUp"));
	}

	[Fact]
	public void ClothingStoreSellsAnItemThatTheInventoryLoadsBackFromTheServer()
	{
		// Switching the language rebuilds the clothes list, so the inventory knows the item from the server.
		string output = Play.RunWith(Play.Prefs("NormalCoins\ti\t1000"), "wait 2", Login, "wait 1", "send Menu OnClickStore", "wait 2",
			"send Store OnClickItens", "wait 2", "send rowGearset(Clone)#3 OnClickBuyNormalCoin", "send ConfirmPurchase OnClickYes", "wait 1",
			"show rowGearset(Clone)#3", "send StoreItem OnClickClose", "wait 2", "send Store OnClickClose", "wait 2",
			"send Menu OnClickConfig", "wait 1", "tick Options/btnSpanish", "send Options OnClickOk", "wait 1",
			"send Menu OnClickInventory", "show Wait/fntMessage", "wait 2", "show Inventory/list", "show Inventory/Character/000_upper");
		// After buying, the row shows the item as owned and hides its coin buy button.
		string row = Play.After(output, "show rowGearset(Clone)#3");
		Assert.Contains("sprite=sprGuitarHand", row);
		Assert.Contains("btnBuyCoin (inactive)", row);
		Assert.Contains("  goOwned\n", row);
		// Opening the inventory saves the player to the server first, and a wait message is shown
		// while the items load.
		Assert.Contains("[Server] save 100001", Play.After(output, "send Menu OnClickInventory"));
		Assert.Contains("text=\"Loading Itens\"", Play.After(output, "show Wait/fntMessage"));
		// The bought item appears in the inventory list.
		Assert.Contains("sprIcon sprite=sprGuitarHand", Play.After(output, "show Inventory/list"));
		// The record made at login keeps the default clothes on.
		Assert.DoesNotContain("inactive", Play.After(output, "show Inventory/Character/000_upper"));
	}

	[Fact]
	public void BuyingPremiumCoinsAnswersUnpaidAndChangesNothing()
	{
		// The 50 premium coin purchase is not paid, so it fails without any server call and the
		// premium count stays at 0.
		string output = Play.Run("wait 2", Login, "wait 1", ToMap, "wait 2", "send Money OnClickAddMore", "show Money/goBuy",
			"send Money OnClickBuy50Coins", "wait 1", "show Money/fntPremiumCoins");
		// The add-more button opens the buy panel.
		Assert.DoesNotContain("inactive", Play.After(output, "show Money/goBuy"));
		string buy = Play.After(output, "send Money OnClickBuy50Coins");
		Assert.Contains("PurchaseFailedEvent: unpaid: br.com.obrovo.premium_coin_50", buy);
		Assert.DoesNotContain("[Server]", buy);
		Assert.Contains("text=\"0\"", Play.After(output, "show Money/fntPremiumCoins"));
	}

	[Fact]
	public void AskingAFriendForALifeMarksItAskedAndLeavesItOutNextTime()
	{
		// Asks the first friend for a life, then closes and reopens the ask panel.
		string output = Play.Run("wait 2", Login, "wait 1", ToMap, "wait 2", "send LevelSelect OnClickAskMore", "wait 1",
			"send AskForLife OnClickAskFriend0", "show AskForLife", "send AskForLife OnClickClose", "wait 1",
			"send LevelSelect OnClickAskMore", "wait 1", "show AskForLife/fntNameFriend0", "show AskForLife/goFriend2");
		// The request goes to the first friend with the ASK_LIFE type.
		Assert.Contains("[Facebook] request to 100002: ASK_LIFE", Play.After(output, "send AskForLife OnClickAskFriend0"));
		string panel = Play.After(output, "show AskForLife");
		// The asked slot hides its button and shows the asked mark, and the other slots stay
		// unmarked.
		Assert.Contains("btnFriend0 (inactive)", panel);
		Assert.Contains("  goAskedFriend0\n", panel);
		Assert.Contains("goAskedFriend1 (inactive)", panel);
		// On reopening, the friend just asked is left out, so the former second friend moves to
		// slot 0 and only two slots stay in use.
		Assert.Contains("text=\"Carlos Souza\"", Play.After(output, "show AskForLife/fntNameFriend0"));
		Assert.Contains("goFriend2 (inactive)", Play.After(output, "show AskForLife/goFriend2"));
	}

	[Fact]
	public void AcceptingTheGiftAddsALifeAndSendingALifeEmptiesTheList()
	{
		// Accepts the first notification, a gift of a life, and then the second one, a request for
		// a life.
		string output = Play.Run("wait 2", Login, "wait 1", ToMap, "wait 2", "send LevelSelect OnClickNotifications", "wait 1",
			"show Notification/list", "send rowNotification(Clone)#0 OnClickAccept", "wait 1", "show LevelSelect/fntLife",
			"show Notification/list/scroller", "send rowNotification(Clone)#0 OnClickAccept", "wait 1", "show Notification", "show LevelSelect/btnNotification");
		string list = Play.After(output, "show Notification/list");
		Assert.Contains("fntName text=\"Bruna Lima\"", list);
		Assert.Contains("fntName text=\"Carlos Souza\"", list);
		Assert.Contains("sprIcon sprite=sprHeart", list);
		// Accepting the gift raises the lives shown to 6, and that row leaves the list.
		Assert.Contains("text=\"6\"", Play.After(output, "show LevelSelect/fntLife"));
		string left = Play.After(output, "show Notification/list/scroller");
		Assert.DoesNotContain("Bruna Lima", left);
		Assert.Contains("fntName text=\"Carlos Souza\"", left);
		// Accepting the request sends a life to that friend.
		Assert.Contains("[Facebook] request to 100003: LIFE", Play.After(output, "send rowNotification(Clone)#0 OnClickAccept"));
		// With the list empty the panel closes and the notification button is hidden.
		Assert.Contains("Notification (inactive)", Play.After(output, "show Notification"));
		Assert.Contains("btnNotification (inactive)", Play.After(output, "show LevelSelect/btnNotification"));
	}

	[Fact]
	public void BillingIsSetUpOnceAndTheOwnedPurchasesAreQueriedOnceRegistered()
	{
		// Logs in, plays a level, goes back to the menu, reopens the map and tries to buy 25
		// premium coins.
		string output = Play.Run("wait 2", Login, "wait 1", ToMap, "wait 2", "send LevelSelect OnSelectLevel level_000/button", "wait 1",
			"send PreLevel OnClickPlay", "wait 8", "send HUD OnPressPause", "wait 1", "send Pause OnPressMenu", "wait 1",
			"send Confirm OnPressYes", "wait 4", ToMap, "wait 2", "send Money OnClickAddMore", "send Money OnClickBuy25Coins");
		// Billing starts only once, even though the menu scene is loaded again.
		Assert.Equal(1, output.Split("[Billing] init").Length - 1);
		Assert.Contains("BillingSupportedEvent", output);
		// Only output from the echoed login command onward is searched, so registration must come
		// before the purchase query.
		InOrder(output.Substring(output.IndexOf("> " + Login)), "[Server] register 100001", "[Billing] query br.com.obrovo.premium_coin_25");
		// Back in the menu after the level, the player is saved to the record and purchases queried again.
		InOrder(Play.After(output, "wait 4"), "[Server] save 100001", "[Billing] query");
		// The single buy attempt fails exactly once.
		Assert.Equal(1, Play.After(output, "send Money OnClickBuy25Coins").Split("PurchaseFailedEvent").Length - 1);
	}

	[Fact]
	public void AWonLevelReachesTheRecordAndTheEndScreenRanksThePlayerAmongTheFriends()
	{
		// Starts the first level, then touches 99 coins named coin_000 to coin_098 before the
		// level end.
		List<string> commands = new List<string> { "wait 2", Login, "wait 1", ToMap, "wait 2", "send LevelSelect OnSelectLevel level_000/button", "wait 1",
			"send PreLevel OnClickPlay", "wait 7" };
		for(int i = 0; i < 99; i++)
			commands.Add("contact player coin_" + i.ToString("000"));
		commands.AddRange(new[] { "contact player LevelEnd", "wait 3", "show EndScreen", "send EndScreen OnClickShare", "send EndScreen OnClickEnd", "wait 4",
			"show level_000", "show level_001" });
		string output = Play.Run(commands.ToArray());
		// Reaching the level end saves the player to the server.
		Assert.Contains("[Server] save 100001", Play.After(output, "contact player LevelEnd"));
		string end = Play.After(output, "show EndScreen");
		Assert.Contains("top1Name text=\"Carlos Souza\"", end);
		Assert.Contains("top2Name text=\"Alex Moreira\"", end);
		// With 99 coins the player is second on the end screen, behind one friend.
		Assert.Contains("top2Points text=\"99\"", end);
		Assert.Contains("rank2Rank text=\"#2\"", end);
		// Sharing posts a feed story with the player's name and the 99 rings.
		Assert.Contains("[Facebook] feed: Level 1 completed! - Alex Moreira got 99 rings on level 1.", Play.After(output, "send EndScreen OnClickShare"));
		// After the end screen the own marker moves from the first level to the second.
		Assert.DoesNotContain("SelfOnMap", Play.After(output, "show level_000"));
		Assert.Contains("SelfOnMap(Clone)", Play.After(output, "show level_001"));
	}

	// ---- rules ----

	[Fact]
	public void FriendsAskedWithinFifteenMinutesAreLeftOutOfTheAskList()
	{
		World.Fresh();
		FacebookController facebook = FacebookController.instance;
		facebook.arrFriendsWithApp = new List<PlayerInfo> { new PlayerInfo { id = "a" }, new PlayerInfo { id = "b" }, new PlayerInfo { id = "c" } };
		// Asked 14 minutes ago is still too recent. Asked 15 minutes ago, a little more by the
		// time the list is built, is old enough. A friend never asked is always kept.
		facebook.arrFriendsWithApp[0].lastTimeAsked = System.DateTime.Now.AddMinutes(-14);
		facebook.arrFriendsWithApp[1].lastTimeAsked = System.DateTime.Now.AddMinutes(-15);
		// CreateAskList rebuilds arrFriendsToAsk from arrFriendsWithApp, so this gives ["b", "c"].
		facebook.CreateAskList();
		Assert.Equal(new[] { "b", "c" }, facebook.arrFriendsToAsk.ConvertAll(f => f.id));
	}

	[Fact]
	public void ARowReboundToASenderWithNoPhotoDropsThePhotoItShowed()
	{
		World.Fresh();
		Scenes.Register();
		Engine.LoadNow("SceneMainMenu", false);
		World.Frames(5);
		NotificationController notifications = GameObject.Find("MainMenuController").GetComponent<MainMenuController>().notificationController;
		// The first sender has a photo and the second has none, and both notifications are of the
		// LIFE type.
		NotificationController.arrNotifications = new List<Notification> {
			new Notification { sender = new PlayerInfo { name = "A", photo = new Texture2D(50, 50) }, type = Notification.Type.LIFE },
			new Notification { sender = new PlayerInfo { name = "B" }, type = Notification.Type.LIFE } };
		GameObject row = (GameObject)Object.Instantiate(notifications.midBasedScroller.rowPrefab);
		// Binds one row to the first notification and then to the second, as a scroller reusing
		// the row would.
		notifications.UpdateRowCallback(row, 0);
		notifications.UpdateRowCallback(row, 1);
		// After rebinding, the photo sprite no longer holds a material from the previous sender.
		Assert.Null(row.GetComponent<MenuItemNotification>().sprPhoto.material);
	}

	/// <summary>The menu in this process, with a player logged in and registered.</summary>
	static void LogIn()
	{
		Scenes.Register();
		Engine.LoadNow("SceneMainMenu", false);
		World.Frames(5);
		// Sets the player's identity directly, with no login step, so RegisterPlayer has an id to
		// send.
		FacebookController.instance.myInfo = new PlayerInfo { id = "200001", name = "Test", email = "test@example.com" };
		ConnectionController.instance.RegisterPlayer();
		// Gives the registration two frames to finish before the caller goes on.
		World.Frames(2);
	}

	[Fact]
	public void APurchaseNeedsEnoughCoinsAndAPaidOneIsCreditedOnceAndKeptInTheRecord()
	{
		World.Fresh();
		Scenes.Register();
		// Starts the server at the URL from the configuration resource, with fresh preferences.
		GameServer.Start((Resources.Load("Configuration/Configuration", typeof(GameObject)) as GameObject).GetComponent<Configuration>().getString("SERVER_URL"), Play.NewPrefs());
		GooglePurchase paid = null, consumed = null;
		// Keeps the purchase that succeeds and the one that is consumed, so the same object can be
		// checked for both.
		System.Action<GooglePurchase> keep = p => paid = p, keepConsumed = p => consumed = p;
		GoogleIABManager.purchaseSucceededEvent += keep;
		GoogleIABManager.consumePurchaseSucceededEvent += keepConsumed;
		// The handlers are static events and the server runs for the process, so finally removes
		// them and stops it even when an assertion fails.
		try
		{
			LogIn();
			CoinsController.instance.AddNormalCoins(9999);
			ConnectionController.instance.BuyPowerup(Globals.arrPowerUps[0], CoinsController.Currency.NormalCoins);
			// After this BuyPowerup call, normal coins stay at 9999 and lives stay at 5.
			Assert.Equal(9999, CoinsController.instance.normalCoins);
			Assert.Equal(5, LifeController.instance.GetLifes());

			// Makes the next purchase paid, so buying 75 premium coins succeeds and is consumed.
			GoogleIAB.PayNextPurchase();
			InAppController.instance.Buy75PremiumCoins();
			World.Frames(2);
			Assert.Equal(75, CoinsController.instance.premiumCoins);
			// The consumed purchase is the same one that succeeded.
			Assert.Same(paid, consumed);
			ConnectionController.instance.SavePremiumCoinPurchase(paid);
			World.Frames(2);
			// Saving the same paid purchase again credits nothing more: the count and the stored
			// preference both stay at 75.
			Assert.Equal(75, CoinsController.instance.premiumCoins);
			Assert.Equal(75, PlayerPrefs.GetInt("PremiumCoins"));

			// On a device with nothing saved, logging in applies the record.
			World.Fresh();
			LogIn();
			// Both coin counts come back from the server's record.
			Assert.Equal(75, CoinsController.instance.premiumCoins);
			Assert.Equal(9999, CoinsController.instance.normalCoins);
		}
		finally
		{
			GoogleIABManager.purchaseSucceededEvent -= keep;
			GoogleIABManager.consumePurchaseSucceededEvent -= keepConsumed;
			GameServer.Stop();
		}
	}
}
