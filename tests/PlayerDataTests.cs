/*
 * Checks the player data that persists: options and language, lives, level scores, power-up
 * charges and worn clothes. Process tests start the host with a prefs file, made fresh or from
 * given key, kind and value lines. Running the host again on the same file shows what was saved.
 * The rule tests work on the controllers in-process after a fresh engine, writing PlayerPrefs
 * directly or calling the controllers' own methods.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Issue 4: options and languages, lives, level scores, power-up charges and clothes.</summary>
public class PlayerDataTests
{
	const string ToMap = "send Menu OnClickPlay";
	const string PlayLevel1 = "send LevelSelect OnSelectLevel level_000/button";

	// ---- jobs through the start program ----

	[Fact]
	public void OptionsSwitchTheLanguageAndKeepTheVolumesOnlyAfterOk()
	{
		// Portuguese and a music volume of 0.3 are saved with Ok. A later change to 0.9 is dropped
		// with Cancel. English is then chosen again before the level panel is read.
		string output = Play.Run("wait 2", "send Menu OnClickConfig", "wait 1",
			"tick Options/btnPortuguese", "slide Options/sliderMusic 0.3", "send Options OnClickOk", "wait 1",
			"send Menu OnClickInventory", "wait 2", "show Inventory/list", "send Inventory OnClickClose", "wait 1",
			"send Menu OnClickConfig", "wait 1", "slide Options/sliderMusic 0.9", "send Options OnClickCancel", "wait 1",
			"send Menu OnClickConfig", "wait 1", "show Options", "tick Options/btnEnglish", "send Options OnClickOk", "wait 1",
			ToMap, "wait 1", PlayLevel1, "wait 1", "show PreLevel/fntLevelCanPlay");
		Assert.Contains("fntName text=\"Camiseta\"", Play.After(output, "show Inventory/list"));
		// The list starts just under the header (720 / 2 - 100 - 5), where its clip area begins.
		Assert.Contains("scroller pos=(0.0, 255.0, 0.0)", Play.After(output, "show Inventory/list"));
		// Cancel puts the music back to the saved 0.3.
		Assert.Contains("[Audio] Music volume 0.3", Play.After(output, "send Options OnClickCancel"));
		string options = Play.After(output, "show Options");
		Assert.Contains("sliderMusic value=0.30", options);
		Assert.Contains("btnPortuguese [x]", options);
		Assert.Contains("btnEnglish [ ]", options);
		// With English restored, the level panel reads "Level 1".
		Assert.Contains("text=\"Level 1\"", Play.After(output, "show PreLevel/fntLevelCanPlay"));
	}

	[Fact]
	public void MapShowsTheLocksFromTheScoresAndFiveLives()
	{
		// A score of 40 on the first level opens the second, so 2 levels are open and the other 18
		// are locked.
		string output = Play.RunWith(Play.Prefs("LevelScore0\ti\t40"), "wait 2", ToMap, "wait 2", "show LevelSelect");
		string map = Play.After(output, "show LevelSelect");
		string open = "color=RGBA(0.529, 0.804, 0.086, 1.000)", locked = "color=RGBA(0.824, 0.153, 0.000, 1.000)";
		Assert.Equal(2, map.Split(open).Length - 1);
		Assert.Equal(18, map.Split(locked).Length - 1);
		Assert.Contains(locked, map.Substring(map.IndexOf("level_002")));
		// With lives full, the next-life timer shows 00:00.
		Assert.Contains("fntNextLife text=\"00:00\"", map);
		Assert.Contains("fntLife text=\"5\"", map);
	}

	[Fact]
	public void ALifeLostInALevelComesBackAfterThreeMinutes()
	{
		// Leaving a level through the menu costs a life and starts a three-minute timer. After 180
		// s the lives are back to 5.
		string output = Play.Run("wait 2", ToMap, "wait 1", PlayLevel1, "wait 1", "send PreLevel OnClickPlay", "wait 8",
			"send HUD OnPressPause", "wait 1", "send Pause OnPressMenu", "wait 1", "send Confirm OnPressYes", "show HUD",
			"wait 3", ToMap, "wait 1", "show LevelSelect/fntNextLife", "wait 180", "show LevelSelect/fntLife");
		string hud = Play.After(output, "show HUD");
		Assert.Contains("fntLifes text=\"4\"", hud);
		Assert.Contains("fntNextLife text=\"03:00\"", hud);
		// Only the minute and first digit of the seconds are matched, so any time in 02:50 to
		// 02:59 passes.
		Assert.Contains("text=\"02:5", Play.After(output, "show LevelSelect/fntNextLife"));
		Assert.Contains("text=\"5\"", Play.After(output, "show LevelSelect/fntLife"));
	}

	[Fact]
	public void PreLevelPanelIsLockedOrOffersToBuyUntilALifeComesBack()
	{
		// No lives, a full score on the first level and two shield charges.
		string prefs = Play.Prefs("Lifes\ti\t0", "LevelScore0\ti\t100", "PowerUpShield\ti\t2");
		string output = Play.RunWith(prefs, "wait 2", ToMap, "wait 1",
			"send LevelSelect OnSelectLevel level_002/button", "wait 1", "show PreLevel/goIsLocked", "send PreLevel OnClickClose", "wait 1",
			PlayLevel1, "wait 1", "show PreLevel/goNoLifes", "wait 180", "show PreLevel", "send PreLevel OnClickPlay", "wait 1");
		Assert.Contains("goIsLocked\n", Play.After(output, "show PreLevel/goIsLocked"));
		Assert.Contains("goNoLifes\n", Play.After(output, "show PreLevel/goNoLifes"));
		string panel = Play.After(output, "show PreLevel");
		Assert.Contains("goNoLifes (inactive)", panel);
		Assert.Contains("  goCanPlay\n", panel);
		// A full score of 100 shows the third skull, sprSkull2.
		Assert.Contains("  sprSkull2\n", panel);
		Assert.Contains("fntAmountShield text=\"x2\"", panel);
		// This is the last "wait 1" echo, which comes right after Play.
		Assert.Contains("[Scene] load level_000", Play.After(output, "wait 1"));
	}

	[Fact]
	public void SavedClothesAreWornAndTheInventoryTakesThemOff()
	{
		// An empty saved foot leaves the default foot off.
		string prefs = Play.Prefs("EquippedHead\ts\t004_head", "EquippedFoot\ts\t");
		string output = Play.RunWith(prefs, "wait 2", "show Runner", "send Menu OnClickInventory", "wait 2",
			"send rowInventory(Clone) OnClickEquip", "show Runner");
		string after = Play.After(output, "show Runner");
		// Cutting the output at the last show Runner lets Play.After find the earlier one.
		string worn = Play.After(output.Substring(0, output.LastIndexOf("> show Runner")), "show Runner");
		foreach(string id in new[] { "004_head", "000_upper", "000_lower" })
			Assert.Contains("  " + id + "\n", worn);
		Assert.Contains("000_foot (inactive)", worn);
		Assert.Contains("000_upper (inactive)", after);
		Assert.Contains("  004_head\n", after);
	}

	[Fact]
	public void ASpentChargeStaysSpentAfterTheMenuAndARestart()
	{
		string prefs = Play.Prefs("PowerUpShield\ti\t2");
		string output = Play.RunWith(prefs, "wait 2", ToMap, "wait 1", PlayLevel1, "wait 1", "send PreLevel OnClickPlay", "wait 8",
			"send HUD OnReleaseShield", "send HUD OnPressPause", "wait 1", "send Pause OnPressMenu", "wait 1", "send Confirm OnPressYes",
			"wait 3", ToMap, "wait 1", PlayLevel1, "wait 1", "show PreLevel/fntAmountShield");
		Assert.Contains("text=\"x1\"", Play.After(output, "show PreLevel/fntAmountShield"));
		// A new host run on the same prefs file still shows the spent charge.
		output = Play.RunWith(prefs, "wait 2", ToMap, "wait 1", PlayLevel1, "wait 1", "show PreLevel/fntAmountShield");
		Assert.Contains("text=\"x1\"", Play.After(output, "show PreLevel/fntAmountShield"));
	}

	// ---- rules ----

	[Fact]
	public void LivesComeBackWhileTheGameIsClosedUpToTheMaximumAndNeverGoBelowZero()
	{
		World.Fresh();
		PlayerPrefs.SetInt("Lifes", 1);
		// One life, with the last life time seven minutes ago.
		PlayerPrefs.SetString("LastLifeTime", DateTime.Now.AddMinutes(-7).Ticks.ToString());
		LifeController.instance.Init();
		// At one life per three minutes, seven minutes add 2 lives and leave 2 minutes to the next
		// one.
		Assert.Equal(3, LifeController.instance.GetLifes());
		Assert.Equal(2, LifeController.instance.timeToNextLife.Minutes);

		PlayerPrefs.SetString("LastLifeTime", DateTime.Now.AddHours(-1).Ticks.ToString());
		LifeController.instance.Init();
		// An hour fills the lives only up to the maximum, with no time left to wait.
		Assert.Equal(Globals.MAX_LIFES, LifeController.instance.GetLifes());
		Assert.Equal(TimeSpan.Zero, LifeController.instance.timeToNextLife);

		LifeController.instance.RemoveLife(7);
		LifeController.instance.RemoveLife();
		// Removing more lives than remain stops at 0.
		Assert.Equal(0, LifeController.instance.GetLifes());
		LifeController.instance.AddLifes(10);
		// AddLifes isn't held to the maximum that the timed refill stops at.
		Assert.Equal(10, LifeController.instance.GetLifes());
	}

	[Fact]
	public void BestScoreIsKeptAndTheCurrentLevelIsTheFirstNotWon()
	{
		World.Fresh();
		LevelController levels = LevelController.instance;
		levels.Init();
		Assert.Equal(0, levels.GetCurrentLevel());
		levels.SetLevelComplete(0, 80);
		// A lower score doesn't replace the best one, and Init reloads the kept 80.
		levels.SetLevelComplete(0, 50);
		levels.Init();
		Assert.Equal(80, levels.arrLevelsScores[0]);
		Assert.Equal(1, levels.GetCurrentLevel());
		for(int i = 0; i < Globals.MAX_LEVELS; i++)
			levels.SetLevelComplete(i, 0);
		// With every level won, the current level stays at the last index, 19.
		Assert.Equal(19, levels.GetCurrentLevel());
	}

	[Fact]
	public void EachLanguageHasEveryKeyAndAnUnknownOneFallsBackToEnglish()
	{
		World.Fresh();
		TextAsset english = (TextAsset)Resources.Load("English", typeof(TextAsset));
		foreach(string language in new[] { "Portuguese", "Spanish" })
		{
			Localization.instance.currentLanguage = language;
			foreach(string line in english.text.Split('\n', StringSplitOptions.RemoveEmptyEntries))
			{
				string key = line.Substring(0, line.IndexOf('=')).Trim();
				// A key that comes back unchanged would mean the language has no text for it.
				Assert.NotEqual(key, Localization.instance.Get(key));
			}
		}
		Localization.instance.currentLanguage = "German";
		// An unknown language falls back to the English text.
		Assert.Equal("Level", Localization.instance.Get("level"));
	}
}
