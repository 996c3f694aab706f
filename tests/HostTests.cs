/*
 * Runs the host process with scripted commands to check start-up, the back key, screen layout, the
 * scrolling lists and the menu character, then checks the wait panel in-process. Each process test
 * reads one command's echoed output with Play.After and matches the names, positions and flags
 * printed there. Y and Turn pull the holder's y and the character's y rotation out of such output.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The start program's jobs: start-up, the back key, layout, the menu character, the small parts.</summary>
public class HostTests
{
	[Fact]
	public void StartUpGoesThroughTheLoaderAndLoadingScenesToTheMainMenu()
	{
		string output = Play.Run("wait 1", "show Menu", "show Money", "show Version", "show Runner");
		// The scenes are checked in order: the loader, the loading scene, the main menu, then the
		// stage scene added on top.
		Assert.Matches("load ScenePlayPhone(.|\n)*load SceneLoading(.|\n)*load SceneMainMenu(.|\n)*add SceneStageLava", output);
		Assert.Contains("[Audio] play ambience", output);
		Assert.StartsWith("> show Menu\nMenu <MenuController>", Play.After(output, "show Menu"));
		Assert.Contains("Money (inactive)", Play.After(output, "show Money"));
		Assert.Contains("text=\"v0.99.04\"", Play.After(output, "show Version"));
		Assert.Contains("  000_upper\n", Play.After(output, "show Runner"));
	}

	[Fact]
	public void BackKeyClosesTheTopPanelThenAsksToQuit()
	{
		// The first Escape closes Options back to the menu. The second, with no panel open, brings
		// up ConfirmQuit, and Yes quits.
		string output = Play.Run("wait 1", "send Menu OnClickConfig", "wait 1", "key Escape", "wait 1",
			"show Options", "show Menu", "key Escape", "wait 1", "show ConfirmQuit", "send ConfirmQuit OnClickYes", "show Menu");
		Assert.Contains("Options (inactive)", Play.After(output, "show Options"));
		Assert.StartsWith("> show Menu\nMenu <", Play.After(output, "show Menu"));
		Assert.StartsWith("> show ConfirmQuit\nConfirmQuit <", Play.After(output, "show ConfirmQuit"));
		Assert.Contains("goFade\n", Play.After(output, "show ConfirmQuit"));
		Assert.Contains("[Application] Quit", output);
		// The final show Menu is never echoed, so the host stops taking commands once it quits.
		Assert.DoesNotContain("> show Menu", output.Substring(output.IndexOf("[Application] Quit")));
	}

	[Fact]
	public void LayoutScriptsFitTheScreen()
	{
		// Lays out for a 1024 by 768 screen and reads the sizes and positions that the layout
		// scripts set.
		string output = Play.Run("screen 1024 768", "wait 1", "show Menu", "show Money", "show Store", "show Options/content");
		string menu = Play.After(output, "show Menu"), money = Play.After(output, "show Money");
		Assert.Contains("background scale=(960.0, 1.0, 1.0)", menu);
		Assert.Contains("width=866", menu);
		Assert.Contains("anchorLeft pos=(-460.0, 0.0, 0.0)", money);
		Assert.Contains("anchorTop [UIAnchor disabled]", money);
		Assert.Contains("bar scale=(1.0, 600.0, 1.0)", money);
		Assert.Contains("halfBar scale=(421.0, 1.0, 1.0)", money);
		Assert.Contains("btnPowerUps pos=(-240.0, 0.0, 0.0)", Play.After(output, "show Store"));
		Assert.Contains("btnItens <", Play.After(output, "show Store"));
		Assert.Contains("scale=(0.6, 0.6, 1.0)", Play.After(output, "show Options/content"));
	}

	static float Y(string shown)
	{
		return float.Parse(Regex.Match(shown, @"holder pos=\(0\.0, (-?[0-9.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
	}

	[Fact]
	public void ListsPoolTheirRowsScrollWithMomentumAndOverscrollAndSwipeARow()
	{
		// Drags the store list down 300 and holds. It then flicks the list upward hard and
		// releases. Last, it drags one selected row sideways by 600.
		string output = Play.Run("wait 1", "send Menu OnClickStore", "wait 1", "send Store OnClickItens", "wait 1.5", "show StoreItem/list/scroller/holder",
			"down - 600 200", "drag 600 500", "show holder#2", "up", "wait 1", "show scroller/holder#2",
			"down - 600 200", "drag 600 -1000 12", "up", "wait 3", "show list/scroller/holder#2",
			"send StoreItem/list/scroller SetSelectedRow rowGearset(Clone)#3", "down - 100 300", "drag 700 300", "show rowGearset(Clone)#3", "up", "wait 1", "show StoreItem/list/scroller/holder#0");
		string rows = Play.After(output, "show StoreItem/list/scroller/holder");
		// Seven pooled rows are made for the list rather than one per item.
		Assert.Equal(7, Regex.Matches(rows, "rowGearset").Count);
		Assert.Contains("fntName text=\"Shirt\"", rows);
		string dragged = Play.After(output, "show holder#2");
		// Dragging from y 200 to 500 moves the holder by exactly 300.
		Assert.Equal(300, Y(dragged));
		Assert.Contains("pos=(0.0, -700.0, -2.0)", dragged);
		// After release, momentum carries the holder on to between 500 and 1000.
		Assert.InRange(Y(Play.After(output, "show scroller/holder#2")), 500, 1000);
		// The hard flick overscrolls past the start and springs back to between -1 and 0.
		Assert.InRange(Y(Play.After(output, "show list/scroller/holder#2")), -1, 0);
		// The selected row follows the drag sideways to x 600.
		Assert.StartsWith("> show rowGearset(Clone)#3\nrowGearset(Clone) pos=(600.0,", Play.After(output, "show rowGearset(Clone)#3"));
		// After release, no row is left at a positive x.
		Assert.DoesNotMatch(@"rowGearset\(Clone\) pos=\([1-9]", Play.After(output, "show StoreItem/list/scroller/holder#0"));
	}

	static float Turn(string shown)
	{
		return float.Parse(Regex.Match(shown, @"rot=\(0\.0, ([0-9.]+), 0\.0\)").Groups[1].Value, CultureInfo.InvariantCulture);
	}

	[Fact]
	public void MenuCharacterSpinsAndTurnsWhenDragged()
	{
		string output = Play.Run("wait 1", "send Menu OnClickInventory", "wait 1", "show Inventory/Character", "wait 1", "show Character",
			"down - 600 300", "drag 500 300", "up", "show Character#0", "down Inventory/Character 600 300", "drag 500 300", "up", "show Inventory/Character#0");
		// Between these two reads the character has spun 0.2 degrees a frame for 50 frames, which
		// adds 10.
		float first = Turn(Play.After(output, "show Inventory/Character")), later = Turn(Play.After(output, "show Character"));
		Assert.Equal(first + 50 * 0.2f, later, 2);
		float missed = Turn(Play.After(output, "show Character#0")), dragged = Turn(Play.After(output, "show Inventory/Character#0"));
		// A drag that misses the character adds only the automatic spin over 12 frames, 2.4
		// degrees.
		Assert.Equal(later + 12 * 0.2f, missed, 2);
		// A 100-pixel drag on the character turns it 100 degrees, plus 0.2 for a single frame.
		Assert.Equal(missed + 100 + 0.2f, dragged, 2);
	}

	[Fact]
	public void KeptObjectsAndShaderParts()
	{
		string output = Play.Run("wait 1", "show GameAnalytics", "show Lava");
		Assert.Contains("GameAnalytics <DontDestroy>", output);
		Assert.Contains("RGBA(1.000, 1.000, 1.000, 1.000)", output);
		Assert.Matches(@"Lava renderer _LevelTime=0\.[1-9]", Play.After(output, "show Lava"));
	}

	[Fact]
	public void WaitPanelSpinsAndItsDotsCycleUntilHidden()
	{
		World.Fresh();
		Scenes.Register();
		Engine.LoadNow("SceneMainMenu", false);
		World.Frames(30);
		MainMenuController menu = GameObject.Find("MainMenuController").GetComponent<MainMenuController>();
		menu.waitController.ShowWithMessage("Loading Itens");
		World.Frames(10);
		// After 10 frames the spinner has turned 70 degrees.
		Assert.Equal(70, menu.waitController.sprLoading.localEulerAngles.z, 2);
		// The dots cycle "." then ".." then empty, then "." again over 10, 40, 80 and 105 frames.
		Assert.Equal(".", menu.smallLoadingController.fntPoints.text);
		World.Frames(30);
		Assert.Equal("..", menu.smallLoadingController.fntPoints.text);
		World.Frames(40);
		Assert.Equal(string.Empty, menu.smallLoadingController.fntPoints.text);
		World.Frames(25);
		Assert.Equal(".", menu.smallLoadingController.fntPoints.text);
		menu.waitController.Hide();
		// Hide turns off both the wait panel and its small loading indicator.
		Assert.False(menu.waitController.gameObject.activeSelf || menu.smallLoadingController.gameObject.activeSelf);
	}
}
