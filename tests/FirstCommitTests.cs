/*
 * Checks three small behaviours in one process, each from a fresh engine: a menu shown again
 * before its hide finishes stays active, power-ups are looked up by numeric id, and the version
 * label is filled in on first use of the instance.
 */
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
		// Ten frames after Hide the turn-off is still pending; Show must cancel it, so the object
		// is still active 50 frames later.
		World.Frames(10);
		menu.Show();
		World.Frames(50);
		Assert.True(menu.gameObject.activeSelf);
	}

	[Fact]
	public void PowerUpsAreFoundByTheirNumberNotTheirPlace()
	{
		World.Fresh();
		Globals.UpdateLocalization();
		Assert.Equal("live_pack_10", Globals.GetPowerUpByIntID(9).id);
		Assert.Equal("powerup_magnetic_1", Globals.GetPowerUpByIntID(2).id);
		Assert.Null(Globals.GetPowerUpByIntID(10));
	}

	[Fact]
	public void AVersionControllerMadeOnDemandShowsTheVersion()
	{
		World.Fresh();
		VersionController.instance.SetVersion(" beta");
		Assert.Equal("v0.99.04 beta", VersionController.instance.fntLabel.text);
	}
}
