/*
 * Drives level 1 end to end through the host process, then checks the gameplay rules in-process.
 * The process tests share toLevel1, which goes from the main menu through the map to the pre-level
 * panel's Play. Level1 appends each test's commands, and Pos reads coordinates out of one
 * command's echoed output. The in-process tests load a level directly with InLevel, step frames,
 * and touch objects with Touch. InLevel resets the shared static log and sends engine output into
 * it, so Played only counts sounds since the last level load.
 */
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Gameplay (issue 6): a level from the map through the start program, the player, the camera, the
/// HUD's power-ups, pause, death, the level's end and the level props; then the rules in-process.
/// </summary>
public class GameplayTests
{
	/// <summary>
	/// A one-second wait comes before each button is sent, so every screen has time to appear
	/// first.
	/// </summary>
	static readonly string[] toLevel1 = { "wait 1", "send Menu OnClickPlay", "wait 1", "send LevelSelect OnSelectLevel level_000/button", "wait 1", "send PreLevel OnClickPlay" };

	/// <summary>Level 1 from the map, then the commands; "go" comes 7 s after Play.</summary>
	static string Level1(params string[] pCommands)
	{
		// The fixed prefix runs first, so every test starts inside level 1 with the fresh prefs
		// file that Play.Run makes.
		return Play.Run(toLevel1.Concat(pCommands).ToArray());
	}

	static string Text(string pKey)
	{
		return Localization.instance.Get(pKey);
	}

	/// <summary>The x and y of the first position shown by a command.</summary>
	static float[] Pos(string pOutput, string pCommand)
	{
		// Play.After limits the search to this command's own output. The pattern takes the first x
		// and y after pos=( with optional minus signs and ignores z, so "pos=(12.5, -0.3, 0.0)"
		// gives {12.5, -0.3}.
		GroupCollection g = Regex.Match(Play.After(pOutput, pCommand), @"pos=\((-?[0-9.]+), (-?[0-9.]+)").Groups;
		// The invariant culture keeps the dot as the decimal separator whatever the machine's
		// locale.
		return new[] { float.Parse(g[1].Value, CultureInfo.InvariantCulture), float.Parse(g[2].Value, CultureInfo.InvariantCulture) };
	}

	[Fact]
	public void LevelLoadsThroughLoadingAndCountsDownToControl()
	{
		// The same objects are named by different paths so that each echo is unique, because
		// Play.After finds the last echo of the exact text. At 1 s after Play the countdown reads
		// get ready, at 4 s a digit, and at 7 s the go text.
		string output = Level1("wait 1", "show HUD", "show player", "wait 3", "show fntHighlight", "wait 3", "show HUD/fntHighlight", "show /player");
		// The order is checked: the loading scene loads, then the level, then the gameplay scene
		// is added.
		Assert.Matches("load SceneLoading\n(.|\n)*load level_000\n(.|\n)*add SceneGameplay\n", output);
		string hud = Play.After(output, "show HUD");
		Assert.Contains("fntRings text=\"0/100\"", hud);
		Assert.Contains("fntLevel text=\"" + Text("level") + " 1\"", hud);
		Assert.Contains("fntLifes text=\"5\"", hud);
		Assert.Contains("fntHighlight text=\"" + Text("title_get_ready") + "\"", hud);
		Assert.Contains("\n  000_upper\n", Play.After(output, "show player"));
		Assert.DoesNotContain("pos=", Play.After(output, "show player"));
		Assert.Matches("text=\"[1-3]\"", Play.After(output, "show fntHighlight"));
		Assert.Contains(Text("title_go_noob"), Play.After(output, "show HUD/fntHighlight"));
		Assert.Contains("[Audio] music playlist", output);
		// By the time go shows, the player has run forward past x 0.
		Assert.True(Pos(output, "show /player")[0] > 0);
	}

	[Fact]
	public void PlayerJumpsCrouchesAndTurnsWithTheCamera()
	{
		// Jump is held for 0.2 s and crouch for 0.1 s before each show. The two movement triggers
		// turn the player around, and both the player and the camera are read one second after
		// each turn.
		string output = Level1("wait 7", "send HUD OnPressJump", "wait 0.2", "show player", "send HUD OnReleaseJump", "wait 1",
			"send HUD OnPressCrouch", "wait 0.1", "show /player", "send HUD OnReleaseCrouch",
			"contact player TriggerMoveBackwards", "wait 1", "show player#0", "show \"Main Camera\"",
			"contact player TriggerMoveForward", "wait 1", "show /player#0", "show \"/Main Camera\"");
		// Any one of three jump sounds is accepted.
		Assert.Matches(@"\[Audio\] play jump0[1-3]", Play.After(output, "wait 0.2"));
		Assert.True(Pos(output, "show player")[1] > 1);
		Assert.Contains("run=True jump=True", Play.After(output, "show player"));
		string crouched = Play.After(output, "show /player");
		// While crouched, the player is at y 0 with half its height.
		Assert.Equal(0, Pos(output, "show /player")[1]);
		Assert.Contains("scale=(1.0, 0.5, 1.0)", crouched);
		Assert.Contains("jump=False crouch=True", crouched);
		Assert.Contains("velocity=(-8.0, 0.0, 0.0)", Play.After(output, "show player#0"));
		Assert.DoesNotContain("scale=", Play.After(output, "show player#0"));
		// Running backwards at speed 8, the camera settles 4 units behind the player on x, within
		// 0.15. After turning forward it sits 4 units ahead.
		Assert.Equal(Pos(output, "show player#0")[0] - 4, Pos(output, "show \"Main Camera\"")[0], 0.15);
		Assert.Contains("velocity=(8.0, 0.0, 0.0)", Play.After(output, "show /player#0"));
		Assert.Equal(Pos(output, "show /player#0")[0] + 4, Pos(output, "show \"/Main Camera\"")[0], 0.15);
	}

	[Fact]
	public void CoinsTouchedInOrderCountAndCombo()
	{
		// Touching coin_000 and then coin_001 in index order raises both the ring count and the
		// combo. After 1.1 s the first coin has gone inactive.
		string output = Level1("wait 7", "contact player coin_000", "show fntRings", "show fntCombo",
			"contact player coin_001", "show HUD/fntRings", "show HUD/fntCombo", "wait 1.1", "show coin_000");
		Assert.Contains("text=\"1/100\"", Play.After(output, "show fntRings"));
		Assert.Contains("text=\"1\"", Play.After(output, "show fntCombo"));
		Assert.Contains("text=\"2/100\"", Play.After(output, "show HUD/fntRings"));
		Assert.Contains("text=\"2\"", Play.After(output, "show HUD/fntCombo"));
		Assert.Contains("coin_000 (inactive)", Play.After(output, "show coin_000"));
	}

	[Fact]
	public void PowerUpPressSpendsAChargeAndShowsItsEffect()
	{
		// Each prefs line holds a key, a kind and a value, separated by tabs. With three kinds
		// charged, three buttons appear on the HUD.
		string prefs = Play.Prefs("PowerUpShield\ti\t1", "PowerUpSlow\ti\t1", "PowerUpMagnetic\ti\t2");
		// Shield and magnetic are spent at once. The magnetic collider then touches coin_020,
		// whose x must be below 45 half a second later.
		string output = Play.RunWith(prefs, toLevel1.Concat(new[] { "wait 7", "show HUD", "send HUD OnReleaseShield", "send HUD OnReleaseMagnetic", "wait 1",
			"show HUD/btnShieldFillLeft", "show HUD/fntMagnetic1", "show player", "contact magneticCollider coin_020", "wait 0.5", "show coin_020" }).ToArray());
		string hud = Play.After(output, "show HUD");
		Assert.Contains("btnShieldLeft\n", hud);
		// The slow-motion and magnetic buttons stack on the left at y 315 and 400.
		Assert.Contains("btnSlowMotionLeft pos=(60.0, 315.0, -10.0)\n", hud);
		Assert.Contains("btnMagneticLeft pos=(60.0, 400.0, -10.0)\n", hud);
		Assert.Contains("fill=0.07", Play.After(output, "show HUD/btnShieldFillLeft"));
		// Magnetic started with 2 charges, so spending one leaves x1.
		Assert.Contains("text=\"x1\"", Play.After(output, "show HUD/fntMagnetic1"));
		string player = Play.After(output, "show player");
		Assert.Contains("\n  shieldParticles particles", player);
		Assert.DoesNotContain("magneticCollider (inactive)", player);
		Assert.True(Pos(output, "show coin_020")[0] < 45);
	}

	[Fact]
	public void PauseContinuesAfterACountdownAndARestartCostsALife()
	{
		// The player is paused at 8 s and read one second apart. Escape resumes through a
		// countdown. A second Escape pauses again, and Restart opens a confirm. Escape then closes
		// only the confirm, and Restart with Yes reloads the level.
		string output = Level1("wait 8", "send HUD OnPressPause", "wait 1", "show player", "show Pause", "wait 1", "show /player",
			"key Escape", "wait 0.5", "show fntHighlight", "wait 4", "show player#0",
			"key Escape", "send Pause OnPressRestart", "wait 0.5", "key Escape", "wait 0.5", "show Confirm", "show /Interface/Pause",
			"send Pause OnPressRestart", "send Confirm OnPressYes", "wait 2", "show fntLifes");
		// While paused, two reads of x taken one second apart must be equal.
		Assert.Equal(Pos(output, "show player")[0], Pos(output, "show /player")[0]);
		Assert.Matches("\n  tween .*tween=1.00", Play.After(output, "show Pause"));
		Assert.Contains("text=\"3\"", Play.After(output, "show fntHighlight"));
		Assert.True(Pos(output, "show player#0")[0] > Pos(output, "show player")[0] + 2);
		// Escape closes only the top panel: Confirm's tween is back to 0 while Pause's stays at 1.
		Assert.Matches("\n  tween .*tween=0.00", Play.After(output, "show Confirm"));
		Assert.Matches("\n  tween .*tween=1.00", Play.After(output, "show /Interface/Pause"));
		// The level loads once from the map and once more for the confirmed restart, which costs
		// one of the five lives.
		Assert.Equal(2, Regex.Matches(output, "load level_000\n").Count);
		Assert.Contains("text=\"4\"", Play.After(output, "show fntLifes"));
	}

	[Fact]
	public void HazardKillsAndTheEndScreenOffersTryAgain()
	{
		string output = Level1("wait 7", "contact player coin_000", "contact player coin_001", "contact player Hazard", "show fntHighlight",
			"show fntLifes", "wait 5", "show EndScreen", "send EndScreen OnClickRestart", "wait 1");
		// A spoken line is played first and the die sound right after it. The _en suffix matches
		// the English language in use.
		Assert.Matches(@"\[Audio\] play gm(DieNoobieDie0[12]|Die01|NeverGonnaLeave0[12])_en\n\[Audio\] play die\n", output);
		Assert.Contains("text=\"" + Text("title_you_died") + "\"", Play.After(output, "show fntHighlight"));
		Assert.Contains("text=\"4\"", Play.After(output, "show fntLifes"));
		string end = Play.After(output, "show EndScreen");
		// With 4 lives left, the no-life holder stays hidden and Try again is offered.
		Assert.Contains("goNoLifeHolder (inactive)", end);
		Assert.Contains("goHangLoose (inactive)", end);
		Assert.Contains("\n  goTryAgain\n", end);
		Assert.Contains("fntCoins2 text=\"2/100\"", end);
		// The Try again button reloads the level a second time.
		Assert.Equal(2, Regex.Matches(output, "load level_000\n").Count);
	}

	[Fact]
	public void AllCoinsAndTheEndGiveThreeSkullsAndOpenLevel2()
	{
		// Builds the names coin_000 through coin_099, touched in that order.
		string[] coins = Enumerable.Range(0, 100).Select(i => "contact player coin_" + i.ToString("000")).ToArray();
		string output = Level1(new[] { "wait 7" }.Concat(coins).Concat(new[] { "contact player LevelEnd", "wait 3", "show EndScreen",
			"send EndScreen OnClickEnd", "wait 3", "show level_001" }).ToArray());
		string end = Play.After(output, "show EndScreen");
		// All 100 of 100 rings give three skull slams, each with its tween finished.
		Assert.Equal(3, Regex.Matches(output, @"\[Audio\] play skullSlam").Count);
		Assert.Equal(3, Regex.Matches(end, "tweenSkull[0-2] .*tween=1.00").Count);
		Assert.Contains("fntCoins text=\"100/100\"", end);
		Assert.Contains("fntLevel text=\"" + Text("level") + " 1 " + Text("completed") + "\"", end);
		Assert.Contains("\n  goHangLoose\n", end);
		Assert.Contains("goNoLifeHolder (inactive)", end);
		Assert.Contains("[GA] inGame:LevelEnd:LevelCompleted 100", output);
		// level_001 now has the same green that marks an open level on the map.
		Assert.Contains("color=RGBA(0.529, 0.804, 0.086, 1.000)", Play.After(output, "show level_001"));
	}

	[Fact]
	public void LevelPropsReactToThePlayer()
	{
		// Each prop trigger is touched once. The props are read 0.1 s later, again after 2.5 s and
		// 3 s, and the tween trigger is then used with its stop trigger. Last, the sound trigger
		// is touched 20 times.
		string output = Level1(new[] { "wait 7", "contact player TriggerAnimation", "contact player TriggerAnimator", "contact player TriggerGravity",
			"contact player TriggerGun", "contact player TriggerTween", "wait 0.1", "show Reaper", "show Gate", "show Rock", "show Cannon", "show Volcano", "show Platform",
			"show Platform2", "wait 2.5", "show /Platform2", "wait 0.5", "show /Reaper", "contact player TriggerTween", "contact player TriggerTweenStop", "show /Platform" }.Concat(Enumerable.Repeat("contact player TriggerSound", 20)).ToArray());
		// The reaper's attack sound is scheduled half a second ahead rather than played at once.
		Assert.Contains("[Audio] play reaperAttack in 0.5 s", output);
		Assert.Contains("playing=reaper_attack speed=1", Play.After(output, "show Reaper"));
		// Three seconds later the same animation is playing in reverse.
		Assert.Contains("playing=reaper_attack speed=-1", Play.After(output, "show /Reaper"));
		Assert.Contains("open=True", Play.After(output, "show Gate"));
		Assert.Contains("gravity", Play.After(output, "show Rock"));
		Assert.Contains("Bullet pos=(-1.0, 0.0, 0.0) velocity=(-10.0, 0.0, 0.0)", Play.After(output, "show Cannon"));
		Assert.Matches(@"Rock1 pos=\(\d.*velocity=\(\d", Play.After(output, "show Volcano"));
		Assert.Contains("[Audio] play skullCannon", output);
		Assert.DoesNotContain("disabled", Play.After(output, "show Platform"));
		// The platform makes its two passes, then starts the next one.
		Assert.Contains("[Tween disabled]", Play.After(output, "show Platform2"));
		Assert.DoesNotContain("disabled", Play.After(output, "show /Platform2"));
		Assert.Contains("[Audio] play platform", output);
		// Touching TriggerTweenStop right after TriggerTween leaves the platform's tween disabled.
		Assert.Contains("[Tween disabled]", Play.After(output, "show /Platform"));
		// Twenty touches give between 1 and 19 lava bubble sounds, so some touches sound and
		// others don't.
		Assert.InRange(Regex.Matches(output, @"\[Audio\] play lavaBubble").Count, 1, 19);
	}

	// ---- the rules, in-process ----

	static StringBuilder log;

	/// <summary>A level built on a fresh engine, a second past the countdown's "go".</summary>
	static GameController InLevel(int pLevel)
	{
		World.Fresh();
		Scenes.Register();
		// Coin.iLastCoin is static, so it is set back to -1 here so that the combo order starts
		// fresh for each level.
		Coin.iLastCoin = -1;
		log = new StringBuilder();
		// Engine output is gathered into log so that Played and the regex checks can read it.
		Engine.output = s => log.AppendLine(s);
		// The "000" format pads the number, so level 0 loads level_000 and level 19 loads
		// level_019.
		Engine.LoadNow("level_" + pLevel.ToString("000"), false);
		// 355 frames is 7.1 s at the 50 frames per second that the debug HUD reports.
		World.Frames(355);
		return GameController.instance;
	}

	/// <summary>The player and the object touch, as the host's contact does.</summary>
	static void Touch(string pName)
	{
		GameObject player = GameObject.Find("player"), other = GameObject.Find(pName);
		// Both sides get the trigger, since each object's scripts react to the other's collider.
		Engine.Trigger(player, other.GetComponent<Collider>());
		Engine.Trigger(other, player.GetComponent<Collider>());
	}

	static int Played(string pSound)
	{
		// The trailing newline makes the name match exactly, so "die" doesn't count longer sound
		// names that start with it.
		return Regex.Matches(log.ToString(), @"\[Audio\] play " + pSound + "\n").Count;
	}

	[Fact]
	public void CombosBreakOutOfOrderPlayMilestonesUpTo200AndRingsStopAtTheTotal()
	{
		GameController game = InLevel(0);
		HudController hud = game.interfaceController.hudController;
		for(int i = 0; i < 10; i++)
			Touch("coin_" + i.ToString("000"));
		// Ten coins in order give one milestone sound and nine plain ring sounds.
		Assert.Equal(1, Played("bonusOp1Lvl1"));
		Assert.Equal(9, Played("ring06"));
		// coin_011 skips coin_010, so the combo drops to 0.
		Touch("coin_011");
		Assert.Equal("0", hud.fntCombo.text);
		// coin_012 follows coin_011, so the combo restarts at 1. The repeated touch adds nothing,
		// and the rings stay at 12.
		Touch("coin_012");
		Touch("coin_012");
		Assert.Equal("1", hud.fntCombo.text);
		Assert.Equal("12/100", hud.fntRings.text);
		// 209 more pickups take the combo from 1 to 210, while the rings stop at the total of 100.
		for(int i = 0; i < 209; i++)
			game.CollectRings(1, true);
		Assert.Equal("210", hud.fntCombo.text);
		// There are 21 milestones in all: one at combo 10 before the break, then one for each ten
		// from 10 to 200, and none at 210.
		Assert.Equal(21, Regex.Matches(log.ToString(), @"play bonusOp1Lvl\d\n").Count);
		Assert.Equal("100/100", hud.fntRings.text);
	}

	[Fact]
	public void SkullsFollowTheShareOfRings()
	{
		GameController game = InLevel(0);
		// The pairs bracket each threshold: 32 rings give 0 skulls and 33 give 1, 65 give 1 and 66
		// give 2, and 99 give 2 while only 100 give 3.
		int[] rings = { 32, 33, 65, 66, 99, 100 }, skulls = { 0, 1, 1, 2, 2, 3 };
		for(int i = 0; i < rings.Length; i++)
		{
			// Only the difference is added, so the rings climb to each target in turn.
			game.CollectRings(rings[i] - game.GetRings(), false);
			// The log is cleared so each showing of the end screen counts its own skull slams.
			log.Clear();
			game.interfaceController.endScreenController.Show(true);
			World.Frames(150);
			Assert.Equal(skulls[i], Played("skullSlam"));
			Assert.Equal(rings[i] + "/100", game.interfaceController.endScreenController.fntCoins.text);
		}
	}

	[Fact]
	public void SlowMotionEasesTimeToHalfAndBackAfterItsDuration()
	{
		GameController game = InLevel(0);
		PowerUpController.instance.puSlow = 1;
		game.interfaceController.hudController.OnReleaseSlowMotion();
		// The time scale eases: 0.75 after 5 frames, near 0.5 after 15, held there for 480 more
		// frames, then back near 1 within 35 frames.
		World.Frames(5);
		Assert.Equal(0.75f, Time.timeScale, 3);
		World.Frames(10);
		Assert.InRange(Time.timeScale, 0.45f, 0.5f);
		Assert.True(game.powerUpEffects.slowParticles.gameObject.activeSelf);
		World.Frames(480);
		Assert.InRange(Time.timeScale, 0.45f, 0.5f);
		World.Frames(35);
		Assert.InRange(Time.timeScale, 1f, 1.05f);
		Assert.False(game.powerUpEffects.slowParticles.gameObject.activeSelf);
	}

	[Fact]
	public void ShieldTakesOneHitThenAMomentPassesAndAFallBelowTheLimitKills()
	{
		GameController game = InLevel(0);
		Transform player = game.player.transform;
		// y -9.9 is still above the fall limit, so the player keeps control. The later -10.1 is
		// below it.
		player.position = new Vector3(player.position.x, -9.9f, 0);
		World.Frames(1);
		Assert.True(game.playerController.HasControl());
		player.position = new Vector3(player.position.x, 0, 0);
		PowerUpController.instance.puShield = 1;
		game.interfaceController.hudController.OnReleaseShield();
		// The shield absorbs this hit and is used up.
		Touch("Hazard");
		Assert.False(game.bShield);
		Assert.False(game.powerUpEffects.shieldParticles.gameObject.activeSelf);
		// 45 frames after the shielded hit, a second touch still leaves control and plays no die
		// sound. After 10 more frames below -10, one touch kills and leaves 4 of the 5 lives.
		World.Frames(45);
		Touch("Hazard");
		Assert.True(game.playerController.HasControl());
		Assert.Equal(0, Played("die"));
		World.Frames(10);
		player.position = new Vector3(player.position.x, -10.1f, 0);
		World.Frames(1);
		Touch("Hazard");
		Assert.False(game.playerController.HasControl());
		Assert.Equal(1, Played("die"));
		Assert.Equal(4, LifeController.instance.GetLifes());
	}

	[Fact]
	public void ResumeCountdownRunsInRealSecondsUnderATinyTimeScale()
	{
		GameController game = InLevel(0);
		World.Frames(50);
		// The 0.5 set before pausing must come back once the resume countdown ends.
		Time.timeScale = 0.5f;
		HudController hud = game.interfaceController.hudController;
		hud.OnPressPause();
		float x = game.player.transform.position.x;
		World.Frames(100);
		Assert.Equal(x, game.player.transform.position.x);
		game.interfaceController.pauseController.OnPressContinue();
		// During the countdown the time scale is 0.0001, so the player barely moves. The digits
		// still change about once a second of real frames: 55, then 50, then 50.
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.Equal("3", hud.fntHighlight.text);
		World.Frames(55);
		Assert.Equal("2", hud.fntHighlight.text);
		World.Frames(50);
		Assert.Equal("1", hud.fntHighlight.text);
		Assert.Equal(x, game.player.transform.position.x, 2);
		World.Frames(50);
		Assert.Equal(Text("title_go_noob"), hud.fntHighlight.text);
		Assert.Equal(0.5f, Time.timeScale);
	}

	[Fact]
	public void WithTheLastLifeGoneTheEndScreenHasNoTryAgainAndARestartOpensTheMap()
	{
		GameController game = InLevel(0);
		// RemoveLife(4) takes 5 lives down to 1, so the hazard death uses the last one.
		LifeController.instance.RemoveLife(4);
		Touch("Hazard");
		World.Frames(200);
		EndScreenController end = game.interfaceController.endScreenController;
		Assert.True(end.goNoLifeHolder.activeSelf);
		Assert.False(end.goTryAgain.activeSelf);

		// The second case: a confirmed restart with one life left spends it and goes to the level
		// map instead of reloading.
		game = InLevel(0);
		LifeController.instance.RemoveLife(4);
		game.interfaceController.hudController.OnPressPause();
		game.interfaceController.pauseController.OnPressRestart();
		game.interfaceController.confirmController.OnPressYes();
		World.Frames(3);
		Assert.Equal(0, LifeController.instance.GetLifes());
		Assert.Equal("SceneMainMenu", Application.loadedLevelName);
		Assert.Equal(MainMenuController.MainMenuState.LEVELMAP, MainMenuController.nextMainMenuState);
	}

	[Fact]
	public void WinningTheLastLevelThanksAndReturnsToTheMenu()
	{
		GameController game = InLevel(19);
		Touch("LevelEnd");
		// The second touch of LevelEnd must not report the level completed again.
		Touch("LevelEnd");
		Assert.Single(Regex.Matches(log.ToString(), "LevelCompleted"));
		// On the last level, End opens the thanks panel in place of the end screen. Its menu
		// button returns to the main menu rather than the map.
		game.interfaceController.endScreenController.OnClickEnd();
		Assert.True(game.interfaceController.thanksForPlayingController.bShowing);
		Assert.False(game.interfaceController.endScreenController.bShowing);
		game.interfaceController.thanksForPlayingController.OnPressMenu();
		World.Frames(3);
		Assert.Equal("SceneMainMenu", Application.loadedLevelName);
		Assert.Equal(MainMenuController.MainMenuState.MENU, MainMenuController.nextMainMenuState);
	}

	[Fact]
	public void ExplosionShakesTheCameraForAMomentThenItSettles()
	{
		GameController game = InLevel(0);
		Transform camera = game.playerCamera.transform, player = game.player.transform;
		Touch("TriggerGun");
		float most = 0;
		for(int i = 0; i < 10; i++)
		{
			World.Frames(1);
			// The camera normally sits at the player plus (4, 2, -10). The largest distance from
			// that offset over 10 frames measures the shake.
			most = Mathf.Max(most, (camera.position - player.position - new Vector3(4, 2, -10)).magnitude);
		}
		Assert.True(most > 0.3f);
		World.Frames(20);
		// After 20 more frames the offset is exact again.
		Assert.Equal(player.position + new Vector3(4, 2, -10), camera.position);
	}

	[Fact]
	public void DebugHudShowsTimeSpeedAndFramesPerSecond()
	{
		// A Settings asset with DEBUG=true turns on the debug labels. The finally removes it so
		// later tests load without it.
		Engine.assets["Settings"] = new TextAsset { text = "DEBUG=true" };
		try
		{
			HudController hud = InLevel(0).interfaceController.hudController;
			Assert.Equal("Time: 00:01", hud.dbgTime.text);
			// Speed 8.000 matches the run velocity of 8 seen in the player's output.
			Assert.Equal("Speed: 8.000", hud.dbgSpeed.text);
			Assert.Equal("FPS: 50", hud.dbgFPS.text);
		}
		finally
		{
			Engine.assets.Remove("Settings");
		}
	}

	/// <summary>Keeps what its tween gives.</summary>
	class Probe : Tween
	{
		public float value;

		protected override void tween(float pFactor)
		{
			// Keeps the latest factor so the test can read the tween's progress.
			value = pFactor;
		}
	}

	[Fact]
	public void TweenRepeatsPingPongsAndChains()
	{
		World.Fresh();
		GameObject go = new GameObject("tween");
		Probe first = go.AddComponent<Probe>(), next = go.AddComponent<Probe>();
		next.enabled = false;
		// Two repeats that go out and back, then a chained tween. At 25 frames the factor is about
		// 0.5. At 90 frames it is on its way back, and at 120 frames the first tween has stopped
		// at 0 and enabled the next one.
		first.repeat = 2;
		first.nextTween = next;
		World.Frames(25);
		Assert.Equal(0.5f, first.value, 1);
		World.Frames(65);
		Assert.InRange(first.value, 0.15f, 0.25f);
		World.Frames(30);
		Assert.False(first.enabled);
		Assert.Equal(0f, first.value);
		Assert.True(next.enabled);
		// IsPlaying stays true while the chained tween runs, and turns false once that one reaches
		// 1.
		Assert.True(first.IsPlaying());
		World.Frames(60);
		Assert.Equal(1f, next.value);
		Assert.False(first.IsPlaying());
	}

	[Fact]
	public void TweenAnimationWaitsItsDelayThenPlays()
	{
		World.Fresh();
		Probe tween = new GameObject("tween").AddComponent<Probe>();
		tween.enabled = false;
		// The manager is made with new, so nothing steps it; the loop calls Update itself once
		// each frame.
		TweenAnimationManager manager = new TweenAnimationManager();
		manager.animations.Add(new TweenAnimation { tween = tween, delay = 0.5f });
		manager.Play();
		for(int i = 0; i < 90; i++)
		{
			manager.Update();
			World.Frames(1);
			// With a 0.5 s delay at 50 frames per second, the tween is still off after 20 frames
			// and on after 30.
			if(i == 20 || i == 30)
				Assert.Equal(i == 30, tween.enabled);
			// The manager reports playing through the first 70 frames and stops before all 90 have
			// run.
			if(i < 70)
				Assert.True(manager.IsPlaying());
		}
		Assert.False(manager.IsPlaying());
	}
}
