/*
 * Checks the edge cases and branches under the jobs. These cover failed purchases, locked previews
 * against owned parts, parts always owned, name input that counts as empty, unlocks passed on by
 * wins, the AI's stuck and wrong-way resets, a failed online fetch, and a race car with nothing
 * saved.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the jobs rest on.</summary>
public class Rules : SceneTest
{
	[Fact]
	public void APartOrAnOwnedCarWithoutTheCreditsOpensThePrompt()
	{
		// 500 is too few for rim 2, so it stays Locked and the prompt opens; BuyOrSelect on the
		// owned SpeedBolt also opens the prompt, even with 9000, and spends nothing.
		Do("set Money 500", "load Menu", "send SpeedBolt ShowOrSelectRims 2", "click SpeedBoltBuyRim2");
		Assert.Equal("Locked", PlayerPrefs.GetString("SpeedBoltRim2"));
		Assert.Equal(500, PlayerPrefs.GetInt("Money"));
		Shown("Prompt");
		Do("click PromptOK", "set Money 9000", "send SpeedBolt BuyOrSelect");
		Assert.Equal(9000, PlayerPrefs.GetInt("Money"));
		Shown("Prompt");
	}

	[Fact]
	public void ALockedPartIsOnlyPreviewedWithItsBuyPanel()
	{
		// Kit 2 is owned and kit 1 is not. Previewing kit 1 shows it with its buy panel but saves
		// no selection, while showing kit 2 equips and saves it and closes kit 1's preview.
		Do("set SpeedBoltKit2 UnLocked", "load Menu", "send SpeedBolt ShowOrSelectKits 1");
		Shown("SpeedBoltKit1", "SpeedBoltKit1BuyMenu");
		Assert.False(PlayerPrefs.HasKey("SpeedBoltSelectedKit"));
		Do("send SpeedBolt ShowOrSelectKits 2");
		Shown("SpeedBoltKit2");
		Hidden("SpeedBoltKit1", "SpeedBoltKit1BuyMenu", "SpeedBoltKit2BuyMenu");
		Assert.Equal(2, PlayerPrefs.GetInt("SpeedBoltSelectedKit"));
	}

	[Fact]
	public void RimAndTireZeroAreOwnedOnEveryStartAndBoughtPartsStay()
	{
		// Rim 0 and tire 0 are forced back to UnLocked on load even when saved as Locked; other
		// bought parts keep their state.
		Do("set SpeedBoltRim0 Locked", "set SpeedBoltTire0 Locked", "set SpeedBoltRim1 UnLocked", "load Menu");
		Assert.Equal("UnLocked", PlayerPrefs.GetString("SpeedBoltRim0"));
		Assert.Equal("UnLocked", PlayerPrefs.GetString("SpeedBoltTire0"));
		Assert.Equal("UnLocked", PlayerPrefs.GetString("SpeedBoltRim1"));
	}

	[Fact]
	public void EvaluateModsUndoesPreviewsAndClosesTheBuyPanels()
	{
		// Tire 2 is owned and selected. After four previews, EvaluateMods shows the saved rim 0
		// and tire 2 again and hides every preview and its buy panel.
		Do("set SpeedBoltTire2 UnLocked", "set SpeedBoltSelectedTire 2", "load Menu",
			"send SpeedBolt ShowOrSelectKits 1", "send SpeedBolt ShowOrSelectRims 2", "send SpeedBolt ShowOrSelectTires 1", "send SpeedBolt ShowOrSelectSpoiler 1",
			"send SpeedBolt EvaluateMods");
		Shown("SpeedBoltRim0", "SpeedBoltTire2");
		Hidden("SpeedBoltKit1", "SpeedBoltRim2", "SpeedBoltTire1", "SpeedBoltSpoiler1",
			"SpeedBoltKit1BuyMenu", "SpeedBoltRim2BuyMenu", "SpeedBoltTire1BuyMenu", "SpeedBoltSpoiler1BuyMenu");
	}

	/// <summary>
	/// Empty input and both placeholder texts count as no name: the label shows the warning and
	/// nothing is saved.
	/// </summary>
	[Theory]
	[InlineData("")]
	[InlineData("Tap here to type")]
	[InlineData("Please enter your name")]
	public void NoNameShowsTheWarningAndSavesNothing(string typed)
	{
		Do("load Menu", "type NameInput " + typed, "click NameButton");
		Assert.Equal("Please enter your name", Of<UILabel>("NameInput").text);
		Assert.False(PlayerPrefs.HasKey("PlayerName"));
		Shown("MainButton");
		Hidden("WeekendUpdate");
	}

	[Fact]
	public void AWinPassesTheUnlockOnAndTheBossMovesTheMissionOn()
	{
		// A win on Rival1 makes Marker2 available and blinking after the wait and opens Rival2,
		// but leaves Marker3 shut and Mission at 0.
		Do("set Rival1 Win", "load Menu", "wait 1.2");
		Assert.True(Of<BlinkGlow>("Marker2").isAvailable);
		Assert.True(Of<UIButton>("Marker2").isEnabled);
		Assert.Equal("Available", Scenes.Get("Rival2").tag);
		Assert.Equal(1, Clip("Marker2", "Blink").speed);
		Assert.False(Of<UIButton>("Marker3").isEnabled);
		Assert.Equal(0, PlayerPrefs.GetInt("Mission"));
		// Wins on Rival2 and the Boss then raise Mission to 1 on the next load.
		Do("set Rival2 Win", "set Boss Win", "load Menu", "wait 1.2");
		Assert.Equal(1, PlayerPrefs.GetInt("Mission"));
	}

	[Fact]
	public void AMovingAiCarIsLeftAloneAndOneFacingBackIsReset()
	{
		Do("load Race");
		// Moving the car 2 units forward each second keeps it from counting as stuck, so it ends
		// where it was last put, at z 28.
		for (int second = 1; second <= 14; second++)
			Do("move AICar 0 0 " + 2 * second + " 0", "wait 1");
		Assert.Equal(new Vector3(0, 0, 28), Scenes.Get("AICar").transform.position);
		// Turned to face back (yaw 180), it is reset to the origin facing yaw 0 within 2.5
		// seconds.
		Do("move AICar 0 0 30 180", "wait 2.5");
		Assert.Equal(new Vector3(0, 0, 0), Scenes.Get("AICar").transform.position);
		Assert.Equal(0, Scenes.Get("AICar").transform.eulerAngles.y, 3);
	}

	[Fact]
	public void AWrongWayCarIsResetOnceAndStartsNoSecondStuckCheck()
	{
		// The car is turned forward again after 1.5 seconds facing back, yet it is still reset to
		// the origin.
		Do("load Race", "move AICar 0 0 30 180", "wait 1.5", "move AICar 0 0 30 0", "wait 0.8");
		Assert.Equal(new Vector3(0, 0, 0), Scenes.Get("AICar").transform.position);
		// Then standing still at z 20 for 7 seconds, it is not reset again.
		Do("move AICar 0 0 20 0", "wait 7");
		Assert.Equal(new Vector3(0, 0, 20), Scenes.Get("AICar").transform.position);
	}

	[Fact]
	public void NoConnectionShowsTheOnlinePrompt()
	{
		// Nothing listens on the free port, so the stub's fetch fails and ends as an empty byte
		// array; ten seconds covers its five-second timeout.
		Scenes.url = "http://127.0.0.1:" + Jobs.FreePort() + "/";
		Do("load Menu", "on OnlinePanel", "wait 10");
		Shown("NoConnection");
		Hidden("Connecting", "PlayerData", "EnemyData");
	}

	[Fact]
	public void ARaceCarWithNothingSavedGetsTheDefaultRimsAndTiresOnly()
	{
		// The menu is skipped, so CarName is set by hand; with no saved choices only rim 0 and
		// tire 0 appear.
		GameManager.CarName = "SpeedBolt";
		Do("load Race");
		Shown("FL_Rim0", "FR_Rim0", "BL_Rim0", "BR_Rim0", "FL_Tire0", "FR_Tire0", "BL_Tire0", "BR_Tire0");
		Hidden("PlayerKit0", "PlayerSpoiler0", "FL_Rim1");
	}
}
