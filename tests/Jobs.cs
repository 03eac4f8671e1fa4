/*
 * Drives the example's menu, garage and race scenes with one test for each player-facing job. Each
 * test runs a script of command lines through Do, then checks saved prefs, static game fields,
 * component state and which objects are active. Every test inherits SceneTest, so it starts from
 * empty prefs and cleared statics and loads the scenes it needs itself. Money amounts sit at or
 * just under a price, so a test shows both that a purchase succeeds and what it costs. FreePort is
 * shared with Rules so online tests can point Scenes.url at a local port.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using ProFlares;
using UnityEngine;
using Xunit;

/// <summary>One test a job of JOBS.md, through the example's scenes.</summary>
public class Jobs : SceneTest
{
	[Fact]
	public void GarageOpensWithTheSavedCarAndParts()
	{
		// Only the colour, kit and spoiler are saved here; rim and tire keys are left unset, so
		// the shown Rim0 and Tire0 are the defaults.
		Do("set SpeedBolt_Color 1", "set SpeedBoltSelectedKit 2", "set SpeedBoltSelectedSpoiler 1", "load Menu");
		// With no saved key SpeedBolt already reads Unlocked, while the Phantom and its parts stay
		// Locked.
		Assert.Equal("Unlocked", PlayerPrefs.GetString("SpeedBolt"));
		Assert.Equal("Locked", PlayerPrefs.GetString("Phantom"));
		Assert.Equal("Locked", PlayerPrefs.GetString("PhantomSpoiler2"));
		Shown("PhantomBuyMenu", "SpeedBoltKit2", "SpeedBoltRim0", "SpeedBoltTire0", "SpeedBoltSpoiler1");
		Hidden("SpeedBoltBuyMenu", "SpeedBoltKit0", "SpeedBoltSpoiler0");
		Assert.True(PlayerPrefs.HasKey("SelectedIndex"));
		// Loading the menu alone makes SpeedBolt the current car, both in GameManager.CarName and
		// in its toggle.
		Assert.Equal("SpeedBolt", GameManager.CarName);
		Assert.True(Of<UIToggle>("SpeedBoltToggle").isChecked);
		// Saved colour 1 comes back as palette entry 1 on the body.
		Assert.Equal(Scenes.palette[1], Of<CarLockedNew>("SpeedBolt").Body.color);
	}

	[Fact]
	public void BuyingACarUnlocksAndSelectsIt()
	{
		// 5000 credits is exactly the Phantom's price, so the purchase leaves 0, both in prefs and
		// on the Credits label.
		Do("set Money 5000", "load Menu", "send Phantom BuyOrSelect");
		Assert.Equal("Unlocked", PlayerPrefs.GetString("Phantom"));
		Assert.Equal(0, PlayerPrefs.GetInt("Money"));
		Assert.Equal("0", Of<UILabel>("Credits").text);
		// The buy panel is closed by playing its BuyMenu clip backwards from the end, not by
		// deactivating it.
		Reversed("PhantomBuyMenu", "BuyMenu");
		// Buying also selects the car, stored as index 1 in SelectedIndex.
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedIndex"));
		Assert.True(Of<UIToggle>("PhantomToggle").isChecked);
		Hidden("Prompt");
	}

	[Fact]
	public void TooFewCreditsForACarOpenThePromptAndOkClosesIt()
	{
		// One credit short: nothing is spent or unlocked, and the prompt opens instead.
		Do("set Money 4999", "load Menu", "send Phantom BuyOrSelect");
		Assert.Equal("Locked", PlayerPrefs.GetString("Phantom"));
		Assert.Equal(4999, PlayerPrefs.GetInt("Money"));
		Shown("Prompt");
		Do("click PromptOK");
		Hidden("Prompt");
	}

	[Fact]
	public void PaintTintsTheBodyAndIsSaved()
	{
		// ChangeColor takes a palette index; the body shows it at once and it is stored under the
		// car's _Color key.
		Do("load Menu", "send SpeedBolt ChangeColor 2");
		Assert.Equal(Scenes.palette[2], Of<CarLockedNew>("SpeedBolt").Body.color);
		Assert.Equal(2, PlayerPrefs.GetInt("SpeedBolt_Color"));
	}

	[Fact]
	public void ShowingAnOwnedPartEquipsIt()
	{
		// Parts are owned when their key reads UnLocked, with a capital L, unlike the cars'
		// Unlocked; so showing them equips them rather than previewing them.
		Do("set SpeedBoltKit1 UnLocked", "set SpeedBoltRim1 UnLocked", "set SpeedBoltTire2 UnLocked", "set SpeedBoltSpoiler2 UnLocked", "load Menu",
			"send SpeedBolt ShowOrSelectKits 1", "send SpeedBolt ShowOrSelectRims 1", "send SpeedBolt ShowOrSelectTires 2", "send SpeedBolt ShowOrSelectSpoiler 2");
		// Each part kind keeps its chosen index under SpeedBoltSelected plus the kind, here Kit 1,
		// Rim 1, Tire 2 and Spoiler 2.
		Assert.Equal(new[] { 1, 1, 2, 2 }, new[] { "Kit", "Rim", "Tire", "Spoiler" }.Select(part => PlayerPrefs.GetInt("SpeedBoltSelected" + part)));
		Shown("SpeedBoltKit1", "SpeedBoltRim1", "SpeedBoltTire2", "SpeedBoltSpoiler2");
		// Equipping replaces the default rim and tire, and no buy panel opens for an owned part.
		Hidden("SpeedBoltRim0", "SpeedBoltTire0", "SpeedBoltKit1BuyMenu", "SpeedBoltRim1BuyMenu", "SpeedBoltTire2BuyMenu", "SpeedBoltSpoiler2BuyMenu");
	}

	[Fact]
	public void BuyButtonsBuyAndEquipEachKindOfPart()
	{
		// Each part is previewed with ShowOrSelect and then bought with its button; the tire
		// button is named BuyTires, in the plural.
		Do("set Money 10000", "load Menu",
			"send SpeedBolt ShowOrSelectKits 0", "click SpeedBoltBuyKit0",
			"send SpeedBolt ShowOrSelectRims 1", "click SpeedBoltBuyRim1",
			"send SpeedBolt ShowOrSelectTires 1", "click SpeedBoltBuyTires1",
			"send SpeedBolt ShowOrSelectSpoiler 2", "click SpeedBoltBuySpoiler2");
		// 10000 less the 2000 left means the four parts cost 8000 together; the price of each is
		// not pinned.
		Assert.Equal(2000, PlayerPrefs.GetInt("Money"));
		Assert.Equal("2000", Of<UILabel>("Credits").text);
		// Every bought part is saved as UnLocked, becomes the selected one, and has its buy panel
		// played closed.
		foreach ((string part, int index) in new[] { ("Kit", 0), ("Rim", 1), ("Tire", 1), ("Spoiler", 2) })
		{
			Assert.Equal("UnLocked", PlayerPrefs.GetString("SpeedBolt" + part + index));
			Assert.Equal(index, PlayerPrefs.GetInt("SpeedBoltSelected" + part));
			Reversed("SpeedBolt" + part + index + "BuyMenu", "BuyMenu");
		}
		Hidden("Prompt");
	}

	/// <summary>
	/// mode is the value put into BackButton.myCondition for each part screen; rims and tires share
	/// the CamToRims camera move.
	/// </summary>
	[Theory]
	[InlineData(3, "CamToKits", "Kits", "Kits", "Kit")]
	[InlineData(4, "CamToRims", "Rims", "Rims", "Rim")]
	[InlineData(5, "CamToRims", "Tires", "Tires", "Tire")]
	[InlineData(6, "CamToSpoiler", "Spoilers", "Spoiler", "Spoiler")]
	public void LeavingAPartScreenPlaysTheCameraBackAndPutsTheSavedPartsBack(int mode, string move, string screen, string show, string part)
	{
		// The part screen is opened by hand, and unowned part 2 is previewed with its buy panel
		// before Back is pressed.
		Do("load Menu", "on BackButton", "on " + screen, "send BackButton myCondition " + mode, "send SpeedBolt ShowOrSelect" + show + " 2");
		Shown("SpeedBolt" + part + "2", "SpeedBolt" + part + "2BuyMenu");
		Do("click BackButton");
		// Back plays the camera's move clip backwards and returns to the Custom screen.
		Reversed("Camera", move);
		Shown("Custom", "BackButton");
		// The unbought preview and its panel are hidden again, leaving the saved parts.
		Hidden(screen, "SpeedBolt" + part + "2", "SpeedBolt" + part + "2BuyMenu");
		Assert.True(Of<BackButton>("BackButton").isCustom);
	}

	[Fact]
	public void BackLeavesTheColourCustomAndCarsScreens()
	{
		// myCondition 0 is the colour screen; one Back returns to Custom and leaves isCustom true.
		Do("load Menu", "on BackButton", "on Colors", "send BackButton myCondition 0", "click BackButton");
		Shown("Custom");
		Hidden("Colors");
		Assert.True(Of<BackButton>("BackButton").isCustom);
		// A second Back, from Custom, reverses CamToCustom and brings back the bars the test
		// switched off.
		Do("off ExitButton", "off BottomBar", "click BackButton");
		Reversed("Camera", "CamToCustom");
		Shown("ExitButton", "BottomBar");
		Hidden("Custom", "BackButton");
		// With SelectedIndex 1 saved, Back from the Cars screen (myCondition 2) shows the Phantom
		// and its model and hides the SpeedBolt's.
		Do("set SelectedIndex 1", "on BackButton", "on Cars", "send BackButton myCondition 2", "click BackButton");
		Shown("PhantomModel", "Phantom", "BottomBar", "ExitButton");
		Hidden("SpeedBoltModel", "SpeedBolt", "Cars", "BackButton");
	}

	[Fact]
	public void UpgradeMenuOpens()
	{
		Do("load Menu", "send SpeedBolt ShowUpgradeMenu");
		Shown("UpgradeMenu");
	}

	[Fact]
	public void CarViewHidesTheBarsAndBackPutsTheCameraBack()
	{
		// Car view hides the bars and turns on SpinInput on the camera rig.
		Do("load Menu", "click CarViewButton");
		Hidden("BottomBar", "ExitButton", "Specs", "TopBar");
		Shown("ViewBack");
		Assert.True(Of<SpinInput>("CamParent").enabled);
		// The rig is first moved to (5,5,5) with yaw 90, so ViewBack has to restore both the
		// position (0,2,-8) and yaw 0.
		Do("move CamParent 5 5 5 90", "click ViewBack");
		Assert.Equal(new Vector3(0, 2, -8), Scenes.Get("CamParent").transform.position);
		Assert.Equal(0, Scenes.Get("CamParent").transform.eulerAngles.y, 3);
		Assert.False(Of<SpinInput>("CamParent").enabled);
		Shown("BottomBar", "ExitButton", "Specs", "TopBar");
		Hidden("ViewBack");
	}

	[Fact]
	public void PlayerNameIsSaved()
	{
		// type sets the NameInput label text, which the name button reads.
		Do("load Menu", "type NameInput Max", "click NameButton");
		Assert.Equal("Max", PlayerPrefs.GetString("PlayerName"));
		Shown("WeekendUpdate");
		Hidden("MainButton");
	}

	[Fact]
	public void LeaderboardOpensFromTheSecondClick()
	{
		// The first click only stores MenuStatus as false and leaves the bars in place; the board
		// opens on the second click.
		Do("load Menu", "click LeaderboardButton");
		Assert.Equal("false", PlayerPrefs.GetString("MenuStatus"));
		Hidden("LeaderboardMenu");
		Shown("BottomBar");
		Do("click LeaderboardButton");
		Shown("LeaderboardMenu", "MainButton");
		Hidden("BottomBar", "ExitButton", "Specs");
	}

	[Fact]
	public void TabsShowTheirMenu()
	{
		// The selected tab is tinted with palette entry 2, and the other tab gets the colour held
		// in ShowMyMenu.OtherColor.
		Do("load Menu", "click QuickRaceTab");
		Shown("QuickRaceMenu", "QuickRaceButton");
		Hidden("CareerMenu");
		Assert.Equal(Scenes.palette[2], Of<UISprite>("QuickRaceTab").color);
		Assert.Equal(Of<ShowMyMenu>("QuickRaceTab").OtherColor, Of<UISprite>("CareerTab").color);
		Do("send CareerTab ShowMe");
		Shown("CareerMenu");
		Hidden("QuickRaceMenu", "QuickRaceButton");
		Assert.Equal(Scenes.palette[2], Of<UISprite>("CareerTab").color);
		// ShowMe hid QuickRaceButton above, but once it is turned back on, clicking the Career tab
		// leaves it shown.
		Do("on QuickRaceButton", "click CareerTab");
		Shown("QuickRaceButton");
	}

	[Fact]
	public void NextSeasonReplacesThisSeason()
	{
		Do("load Menu", "click NextSeasonButton");
		Shown("NextSeason");
		Hidden("MySeason", "Reward");
	}

	[Fact]
	public void ExitPromptOpensAndOkClosesIt()
	{
		Do("load Menu", "click ExitButton");
		Shown("ExitPrompt");
		Do("click ExitPromptOK");
		Hidden("ExitPrompt");
	}

	[Fact]
	public void SettingsOpenAndCloseAgain()
	{
		Do("load Menu", "click SettingsButton");
		Shown("Settings", "SettingsBack");
		Hidden("BottomBar", "ExitButton");
		Do("click SettingsBack");
		Shown("BottomBar", "ExitButton");
		Hidden("Settings", "SettingsBack");
	}

	[Fact]
	public void QuickRaceEntriesSetTheRace()
	{
		// Opening the Quick Race tab already selects Track1; entry 2 switches to Track2 with 40 XP
		// and a 400 prize, shown on the labels and set in GameManager.
		Do("load Menu", "click QuickRaceTab");
		Assert.Equal("Track1", LoadLevel.LevelName);
		Do("click QuickRace2");
		Assert.Equal("Track2", LoadLevel.LevelName);
		Assert.Equal("40", Of<UILabel>("XPLabel").text);
		Assert.Equal("400", Of<UILabel>("PrizeLabel").text);
		Assert.Equal((40, 400, "Multiplayer"), (GameManager.XP, GameManager.MissionPrize, GameManager.GameType));
		Assert.True(Of<UIToggle>("QuickRace2").isChecked);
		Shown("QuickRaceButton");
	}

	[Fact]
	public void CareerRaceButtonSetsTheRaceAndLoads()
	{
		// The career button sets up the Rival1 race (enemy index 1, rank 5, prize 1000), names
		// NewLevel for LoadLevel, and has Application load the Loading scene.
		Do("load Menu", "click CareerRaceButton");
		Assert.Equal(("Career", "Rival1", 1000), (GameManager.GameType, GameManager.EnemyName, GameManager.MissionPrize));
		Assert.Equal((1, 5, "NewLevel"), (CarActivator.EnemyIndex, GetRank.EnemyRank, LoadLevel.LevelName));
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void OnlineMatchIsFoundWhenTheUrlAnswers()
	{
		using HttpListener server = new HttpListener();
		// A free loopback port gives a URL that only the listener below answers.
		Scenes.url = "http://127.0.0.1:" + FreePort() + "/";
		server.Prefixes.Add(Scenes.url);
		server.Start();
		// The listener answers one request with a two-byte body, so the WWW download completes
		// with data; a failed fetch would end as an empty array instead.
		Task.Run(async () =>
		{
			HttpListenerContext call = await server.GetContextAsync();
			call.Response.OutputStream.Write(new byte[] { 111, 107 });
			call.Response.Close();
		});
		// Turning on OnlinePanel starts the search, and Connecting stays shown until the reply
		// arrives.
		Do("load Menu", "on OnlinePanel");
		Shown("Connecting");
		// The wait is long enough for the reply and the search to finish.
		Do("wait 25");
		Shown("PlayerData", "VS", "EnemyData", "OnlineRaceButton");
		Hidden("Connecting", "Searching", "NoConnection");
		// The track is picked from two, so only membership is checked.
		Assert.Contains(LoadLevel.LevelName, new[] { "Track1", "Track2" });
		Assert.Equal((500, 50, "Multiplayer"), (GameManager.MissionPrize, GameManager.XP, GameManager.GameType));
		Assert.Equal(("500", "50"), (Of<UILabel>("OnlinePrize").text, Of<UILabel>("OnlineXP").text));
	}

	/// <summary>A port nothing listens on, until a test does.</summary>
	public static int FreePort()
	{
		// Binding to port 0 lets the system pick an unused port, which is read back and released
		// for the caller.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint) probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	[Fact]
	public void FirstCareerMarkerOpensAndBlinks()
	{
		Do("load Menu");
		// Marker1 is open from a fresh start: button and collider are enabled and Rival1 is tagged
		// Available, while Marker2 stays disabled.
		Assert.True(Of<UIButton>("Marker1").isEnabled);
		Assert.True(Of<BoxCollider>("Marker1").enabled);
		Assert.Equal("Available", Scenes.Get("Rival1").tag);
		Assert.False(Of<UIButton>("Marker2").isEnabled);
		// After 0.6 seconds the marker is flagged available and its Blink clip plays forward.
		Do("wait 0.6");
		Assert.True(Of<AnimSpeed>("Marker1").isAvailable);
		Assert.Equal(1, Clip("Marker1", "Blink").speed);
	}

	[Fact]
	public void OldGarageBuysACarForExactlyItsPrice()
	{
		// Taps are screen points on the 1280 by 800 screen that GUI.Button maps through the
		// inverse of GUI.matrix. Swapping the Corvette for the McLaren makes the buy button at
		// (1140,710) act on it, and 1999 is one short.
		Do("set Money 1999", "load Garage", "off Corvette", "on McLaren", "tap 1140 710");
		Assert.Equal("Locked", PlayerPrefs.GetString("McLaren"));
		// At exactly 2000 the purchase goes through, leaving 0 and marking 1stCar and
		// McLarenBought as Done.
		Do("set Money 2000", "tap 1140 710");
		Assert.Equal("Unlocked", PlayerPrefs.GetString("McLaren"));
		Assert.Equal(0, PlayerPrefs.GetInt("Money"));
		Assert.Equal("0", Of<UILabel>("Credits").text);
		Assert.Equal(("Done", "Done"), (PlayerPrefs.GetString("1stCar"), PlayerPrefs.GetString("McLarenBought")));
		Assert.False(Of<CarLocked>("McLaren").show);
	}

	[Fact]
	public void OldGarageColourWrapsBothWaysAndSelectingLoadsTheMenu()
	{
		// Colour 2 is saved before loading, so the body starts on palette entry 2.
		Do("set Corvette_Color 2", "load Garage");
		CarLocked car = Of<CarLocked>("Corvette");
		Assert.Equal(Scenes.palette[2], car.Body.color);
		// The tap at x 850 steps the colour forward, wrapping from 2 to 0; the one at x 490 steps
		// back, wrapping from 0 to 2.
		Do("tap 850 590");
		Assert.Equal((0, Scenes.palette[0]), (car.ColorIndex, car.Body.color));
		Do("tap 490 590");
		Assert.Equal((2, Scenes.palette[2]), (car.ColorIndex, car.Body.color));
		// One more step back gives 1; the select tap then saves colour 1 and HasCar 1 and loads
		// Menu, whose SpeedBolt object then exists.
		Do("tap 490 590", "tap 1140 710");
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("Corvette_Color"), PlayerPrefs.GetInt("HasCar")));
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.NotNull(Scenes.Get("SpeedBolt"));
	}

	[Fact]
	public void RaceCarsAreDressedFromTheSavedChoices()
	{
		// The choices are saved and the menu is loaded first; Race then reads them to dress the
		// player car.
		Do("set SpeedBolt_Color 1", "set SpeedBoltSelectedRim 2", "set SpeedBoltSelectedTire 1", "set SpeedBoltSelectedKit 0", "set SpeedBoltSelectedSpoiler 1",
			"load Menu", "load Race");
		Assert.Equal(Scenes.palette[1], Of<Renderer>("PlayerCarMesh").material.color);
		// The hood shares the body's material object, so one colour covers both.
		Assert.Same(Of<Renderer>("PlayerCarMesh").material, Of<Renderer>("PlayerCarHood").material);
		Shown("FL_Rim2", "FR_Rim2", "BL_Rim2", "BR_Rim2", "FL_Tire1", "FR_Tire1", "BL_Tire1", "BR_Tire1", "PlayerKit0", "PlayerSpoiler1");
		Hidden("FL_Rim0", "BR_Rim0", "FL_Tire0", "BR_Tire0", "PlayerSpoiler0");
		// The AI car gets a palette colour on a material of its own, separate from the player's.
		Assert.Contains(Of<Renderer>("AICarMesh").material.color, Scenes.palette);
		Assert.Same(Of<Renderer>("AICarMesh").material, Of<Renderer>("AICarHood").material);
		Assert.NotSame(Of<Renderer>("AICarMesh").material, Of<Renderer>("PlayerCarMesh").material);
	}

	[Fact]
	public void AiCarFollowsTheRouteAndIsResetWhenStuck()
	{
		Do("load Race");
		AiCarReset ai = Of<AiCarReset>("AICar");
		// The AI starts out heading for waypoint 1.
		Assert.Equal(1, ai.myWayPoint);
		// Placed near (1,0,49) facing yaw 90, it reaches waypoint 1 within 0.2 seconds: myWayPoint
		// becomes 2 while wayPoint names WP1.
		Do("move AICar 1 0 49 90", "wait 0.2");
		Assert.Equal(2, ai.myWayPoint);
		Assert.Equal("WP1", ai.wayPoint.gameObject.name);
		// Held at one spot for 14 seconds, it counts as stuck and is put back at (0,0,50).
		Do("move AICar 1.5 0 45.5 90", "wait 14");
		Assert.Equal(new Vector3(0, 0, 50), ai.transform.position);
	}

	[Fact]
	public void ChaseCameraFollowsAndBoostPullsItBack()
	{
		// With the car at z -20 facing yaw 90, after 3 seconds the camera has settled about 6
		// units behind it on x, at the same z.
		Do("load Race", "move PlayerCar 0 0 -20 90", "wait 3");
		Transform camera = Scenes.Get("Camera").transform;
		Assert.Equal(-6, camera.position.x, 1);
		Assert.Equal(-20, camera.position.z, 1);
		SmoothFollow follow = Of<SmoothFollow>("Camera");
		// A boost pushes the follow distance into 6.5 to 10 within a second. Ending it sets
		// boostBack and draws the distance back toward 6, and boostBack clears about a second
		// later.
		Do("send Camera BoostingEffect", "wait 1");
		Assert.True(follow.boost);
		Assert.InRange(follow.distance, 6.5f, 10);
		float boosted = follow.distance;
		Do("send Camera NoBoostingEffect", "wait 1");
		Assert.False(follow.boost);
		Assert.True(follow.boostBack);
		Assert.InRange(follow.distance, 6, boosted - 0.1f);
		Do("wait 1.1");
		Assert.False(follow.boostBack);
	}

	[Fact]
	public void LightFlickersWithinItsRange()
	{
		Do("load Race");
		Light light = Of<Light>("Light");
		HashSet<float> seen = new HashSet<float>();
		// Twenty samples a tenth of a second apart must all lie in 0.8 to 2 and must not all be
		// equal.
		for (int i = 0; i < 20; i++)
		{
			Do("wait 0.1");
			Assert.InRange(light.intensity, 0.8f, 2);
			seen.Add(light.intensity);
		}
		Assert.True(seen.Count > 1);
	}

	[Fact]
	public void TimedAnimationPlaysAfterItsDelayAndReverseHidesIt()
	{
		// Intro has not started at 0.5 seconds but plays forward by 1.1.
		Do("load Race", "wait 0.5");
		Assert.False(Of<Animation>("Banner").IsPlaying("Intro"));
		Do("wait 0.6");
		Assert.Equal(1, Clip("Banner", "Intro").speed);
		// ReverseAnim plays Intro backwards from its end at double speed, and the banner is
		// deactivated after it; turning it on again replays Intro forward.
		Do("send Banner ReverseAnim");
		Reversed("Banner", "Intro", -2);
		Do("wait 1.1");
		Hidden("Banner");
		Do("on Banner", "wait 1.1");
		Assert.Equal(1, Clip("Banner", "Intro").speed);
	}
}
