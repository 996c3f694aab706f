using UnityEngine;
using Xunit;

/// <summary>First-commit code running on the stand-in engine.</summary>
public class FirstCommitTests
{
	[Fact]
	public void BaseMenuShowCancelsAPendingTurnoff()
	{
		World.Fresh();
		BaseMenu menu = new GameObject("menu").AddComponent<BaseMenu>();
		menu.arrTweens = new System.Collections.Generic.List<UITweener>();
		menu.Hide();
		World.Frames(10);
		menu.Show();
		World.Frames(50);
		Assert.True(menu.gameObject.activeSelf);
	}

	[Fact]
	public void ProbeHost()
	{
		string output = Play.Run("wait 1", "show Menu");
		Assert.Contains("Menu <MenuController>", Play.After(output, "show Menu"));
	}
}
