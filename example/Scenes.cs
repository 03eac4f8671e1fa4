// The host's part of the scene files that are not written: each scene's objects built in code,
// uniquely named, their fields wired as the inspector would, blank textures and materials for art.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each builder makes objects whose names are unique within the scene, so Get and Commands can find
/// them by name.
/// </summary>
public static class Scenes
{
	/// <summary>The online match's connectivity url, never the address written in the script.</summary>
	public static string url = "http://127.0.0.1:8080/";
	/// <summary>
	/// The palette is shared by every car and paint script; its third colour, white, also marks the
	/// selected tab.
	/// </summary>
	public static readonly Color[] palette = { new Color(1, 0, 0), new Color(0, 0, 1), new Color(1, 1, 1) };
	static readonly Color grey = new Color(0.5f, 0.5f, 0.5f);

	static Scenes()
	{
		// A script's level load reaches Load at the end of a frame through this hook; the hook is
		// set the first time Scenes is used, which happens in Main before any frame runs.
		Host.onLoadLevel = level => Load(level);
	}

	/// <summary>Builds the scene anew and runs its first frame; false for a scene not known here.</summary>
	public static bool Load(string scene)
	{
		// An unknown name returns false before Clear, so the current scene stays as it was.
		Action build = scene == "Menu" ? Menu : scene == "Garage" ? Garage : scene == "Race" ? Race : (Action) null;
		if (build == null)
			return false;
		// Clearing first keeps names unique and stops Get from finding the last scene's objects;
		// the frame after build wakes and starts the new scripts.
		Host.Clear();
		build();
		Host.Frame();
		return true;
	}

	/// <summary>The object of that name, active or not.</summary>
	public static GameObject Get(string name)
	{
		// The first match is taken in creation order, and inactive objects are included.
		return Host.objects.FirstOrDefault(o => o.name == name);
	}

	static GameObject Obj(string name, bool active = true, GameObject parent = null)
	{
		GameObject made = new GameObject(name);
		if (parent != null)
			made.transform.parent = parent.transform;
		// New objects start active, so SetActive(true) changes nothing here; components added
		// afterwards are woken by the next frame rather than now.
		made.SetActive(active);
		return made;
	}

	static T Add<T>(string name, bool active = true, GameObject parent = null) where T : Component, new()
	{
		return Obj(name, active, parent).AddComponent<T>();
	}

	static GameObject Animated(string name, bool active, params string[] clips)
	{
		Animation animation = Add<Animation>(name, active);
		// Every clip is given a length of 1.
		foreach (string clip in clips)
			animation.AddClip(clip, 1);
		return animation.gameObject;
	}

	static GameObject MainCamera(params string[] clips)
	{
		GameObject camera = Animated("Camera", true, clips);
		// The MainCamera tag is what lets Camera.main find this object.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera;
	}

	static GameObject[] Three(string name)
	{
		// The objects are named name0 to name2 and all start inactive, e.g. SpeedBoltKit0,
		// SpeedBoltKit1 and SpeedBoltKit2.
		return Enumerable.Range(0, 3).Select(i => Obj(name + i, false)).ToArray();
	}

	static GameObject[] BuyMenus(string name, Action<GameObject, int> button)
	{
		// The menus are named like SpeedBoltKit1BuyMenu and start inactive; the callback then puts
		// each menu's buy script on a child of that menu.
		GameObject[] menus = Enumerable.Range(0, 3).Select(i => Animated(name + i + "BuyMenu", false, "BuyMenu")).ToArray();
		for (int i = 0; i < 3; i++)
			button(menus[i], i);
		return menus;
	}

	static void Menu()
	{
		Add<CreditManager>("CreditManager").CreditsLabel = Add<UILabel>("Credits");
		GameObject camParent = Obj("CamParent");
		// The spin script is added but disabled.
		camParent.AddComponent<ProFlares.SpinInput>().enabled = false;
		MainCamera("CamToCustom", "CamToKits", "CamToRims", "CamToSpoiler").transform.parent = camParent.transform;
		Transform camPos = Obj("CamPos").transform;
		camPos.position = new Vector3(0, 2, -8);
		GameObject bottomBar = Obj("BottomBar"), topBar = Obj("TopBar"), specs = Obj("Specs"), mainButton = Obj("MainButton");
		GameObject prompt = Obj("Prompt", false), upgradeMenu = Obj("UpgradeMenu", false);
		Add<PromptOK>("PromptOK", true, prompt).Prompt = prompt;

		// The cars are built before CarInUse is set, because Get finds the SpeedBoltModel and
		// PhantomModel objects that Car creates; only the index-0 model starts active.
		GameObject[] carSpecs = { Car("SpeedBolt", 0, 0, prompt, upgradeMenu), Car("Phantom", 1, 5000, prompt, upgradeMenu) };
		GameObject exitButton = Obj("ExitButton");
		BackButton back = Add<BackButton>("BackButton", false);
		back.Cars = Obj("Cars", false);
		back.ColorsGO = Obj("Colors", false);
		back.CustomGO = Obj("Custom", false);
		back.KitsGO = Obj("Kits", false);
		back.RimsGo = Obj("Rims", false);
		back.TiresGo = Obj("Tires", false);
		back.SpoilerGO = Obj("Spoilers", false);
		back.ExitButton = exitButton;
		back.OtherObj = bottomBar;
		back.CarInUse = new[] { Get("SpeedBoltModel"), Get("PhantomModel") };
		back.CarSpecs = carSpecs;

		BackFromView viewBack = Add<BackFromView>("ViewBack", false);
		viewBack.CamPos = camPos;
		viewBack.CamParent = camParent.transform;
		// The back button of the view is its own object.
		viewBack.BackButton = viewBack.gameObject;
		ShowCarView carView = Add<ShowCarView>("CarViewButton");
		carView.BackButton = viewBack.gameObject;
		// These chained assignments give the view button and its back button the same bars, exit
		// button and specs.
		carView.BottomBar = viewBack.BottomBar = bottomBar;
		carView.ExitButton = viewBack.ExitButton = exitButton;
		carView.Specs = viewBack.Specs = specs;
		carView.TopBar = viewBack.TopBar = topBar;

		SetName setName = Add<SetName>("NameButton");
		setName.InputField = Add<UILabel>("NameInput");
		setName.InputField.text = "Tap here to type";
		setName.warningText = "Please enter your name";
		setName.BottomBar = bottomBar;
		setName.ExitButton = exitButton;
		setName.SPecs = specs;
		setName.MainButton = mainButton;
		setName.NameMenu = Obj("NameMenu");
		setName.WeekendUpdate = Obj("WeekendUpdate", false);

		ShowLeaderboard leaderboard = Add<ShowLeaderboard>("LeaderboardButton");
		leaderboard.GoogleMenu = Obj("LeaderboardMenu", false);
		leaderboard.MainButton = mainButton;
		leaderboard.BottomBar = bottomBar;
		leaderboard.ExitButton = exitButton;
		leaderboard.SPecs = specs;

		ShowNextSeason season = Add<ShowNextSeason>("NextSeasonButton");
		season.MySeason = Obj("MySeason");
		season.NextSeason = Obj("NextSeason", false);
		season.ShowReward = Obj("Reward");

		GameObject exitPrompt = Obj("ExitPrompt", false);
		exitButton.AddComponent<ShowPrompt>().ExitPrompt = exitPrompt;
		Add<PromptOK>("ExitPromptOK", true, exitPrompt).Prompt = exitPrompt;

		GameObject settings = Obj("Settings", false), settingsBack = Obj("SettingsBack", false);
		// The open and back buttons get the same script and wiring; isBack is the only thing that
		// tells them apart.
		foreach (GameObject button in new[] { Obj("SettingsButton"), settingsBack })
		{
			ShowSettings show = button.AddComponent<ShowSettings>();
			show.isBack = button == settingsBack;
			show.MainBottom = bottomBar;
			show.SettingsMain = settings;
			show.ExitButton = exitButton;
			show.BackButton = settingsBack;
		}

		GameObject career = Obj("CareerMenu"), quick = Obj("QuickRaceMenu", false), quickRaceButton = Obj("QuickRaceButton", false);
		UISprite careerTab = Add<UISprite>("CareerTab"), quickTab = Add<UISprite>("QuickRaceTab");
		// Each tab is wired as the mirror of the other: the tab shows its own menu and lists the
		// other menu and tab to hide.
		Tab(careerTab, career, quickTab, quick, quickRaceButton);
		Tab(quickTab, quick, careerTab, career, quickRaceButton);
		UILabel xp = Add<UILabel>("XPLabel"), prize = Add<UILabel>("PrizeLabel");
		// The entry for i=1 gets 20 XP and a reward of 200 and is marked first; the entry for i=2
		// gets 40 XP and 400.
		for (int i = 1; i <= 2; i++)
		{
			QuickRace entry = Add<QuickRace>("QuickRace" + i, true, quick);
			entry.myToggle = entry.gameObject.AddComponent<UIToggle>();
			entry.isFirst = i == 1;
			entry.RaceButton = quickRaceButton;
			entry.XP = xp;
			entry.MissionPrize = prize;
			entry.MissionXP = 20 * i;
			entry.MissonReward = 200 * i;
			entry.LevelName = "Track" + i;
		}

		RaceButton race = Add<RaceButton>("CareerRaceButton", true, career);
		race.EnemyName = "Rival1";
		race.MissionReward = 1000;
		race.EnemyCarIndex = 1;
		race.EnemyRank = 5;
		race.RaceType = "Career";
		// The boss is built first and the first marker last, so each marker is awake before the
		// one before it passes the unlock on.
		BlinkGlow boss = Marker(3, "Boss", null, career);
		// The boss marker is given a NextMissionID of 1.
		boss.isBoss = true;
		boss.NextMissionID = 1;
		// Inner calls run first, so Marker2 (pointing at the boss) is made before Marker1, and
		// only the Rival1 marker is marked first.
		Marker(1, "Rival1", Marker(2, "Rival2", boss.gameObject, career).gameObject, career).isFirst = true;

		// The online panel starts inactive, and its fields are set before any frame wakes it.
		SetupMultiplayer online = Add<SetupMultiplayer>("OnlinePanel", false);
		online.url = url;
		online.ConnectingObj = Obj("Connecting", false);
		online.Prompt = Obj("NoConnection", false);
		online.MainScreen = bottomBar;
		online.PlayerData = Obj("PlayerData", false);
		online.Searching = Obj("Searching", false);
		online.EnemyData = Obj("EnemyData", false);
		online.VS = Obj("VS", false);
		online.RaceButton = Obj("OnlineRaceButton", false);
		online.Tracks = new[] { "Track1", "Track2" };
		online.MissionReward = 500;
		online.MissionXP = 50;
		online.PrizeLabel = Add<UILabel>("OnlinePrize");
		online.XPLabel = Add<UILabel>("OnlineXP");
	}

	/// <summary>A garage car: its model, and its spec panel (named after the car) with CarLockedNew.</summary>
	static GameObject Car(string name, int index, int price, GameObject prompt, GameObject upgradeMenu)
	{
		// The model is named name plus "Model" and is active only for car index 0.
		Obj(name + "Model", index == 0);
		// The spec panel object has the car's own name, e.g. "SpeedBolt", which is the name Car
		// returns.
		CarLockedNew car = Add<CarLockedNew>(name);
		car.CarName = name;
		car.CarPrice = price;
		car.myCarIndex = index;
		car.myToggle = Add<UIToggle>(name + "Toggle");
		car.BuyMenu = Animated(name + "BuyMenu", false, "BuyMenu");
		car.Body = new Material { name = name + "Body" };
		car.Colors = palette;
		car.Prompt = prompt;
		car.UpgradeMenu = upgradeMenu;
		car.BodyKits = Three(name + "Kit");
		car.Rims = Three(name + "Rim");
		car.Tires = Three(name + "Tire");
		car.Spoilers = Three(name + "Spoiler");
		// For each part, indexes 0, 1 and 2 cost 1000, 2000 and 3000; every buy script points back
		// at this car's CarLockedNew.
		car.KitBuyMenu = BuyMenus(name + "Kit", (menu, i) =>
		{
			BuyKit buy = Add<BuyKit>(name + "BuyKit" + i, true, menu);
			buy.mySpecs = car;
			buy.KitIndex = i;
			buy.KitPrice = 1000 * (i + 1);
		});
		car.RimsBuyMenu = BuyMenus(name + "Rim", (menu, i) =>
		{
			BuyRim buy = Add<BuyRim>(name + "BuyRim" + i, true, menu);
			buy.mySpecs = car;
			buy.RimIndex = i;
			buy.RimPrice = 1000 * (i + 1);
		});
		car.TiresBuyMenu = BuyMenus(name + "Tire", (menu, i) =>
		{
			BuyTires buy = Add<BuyTires>(name + "BuyTires" + i, true, menu);
			buy.mySpecs = car;
			buy.TireIndex = i;
			buy.TirePrice = 1000 * (i + 1);
		});
		car.SpoilersBuyMenu = BuyMenus(name + "Spoiler", (menu, i) =>
		{
			BuySpoiler buy = Add<BuySpoiler>(name + "BuySpoiler" + i, true, menu);
			buy.mySpecs = car;
			buy.SpoilerIndex = i;
			buy.SpoilerPrice = 1000 * (i + 1);
		});
		return car.gameObject;
	}

	static void Tab(UISprite tab, GameObject menu, UISprite otherTab, GameObject otherMenu, GameObject raceButton)
	{
		ShowMyMenu show = tab.gameObject.AddComponent<ShowMyMenu>();
		show.myMenu = menu;
		show.OtherMenus = new[] { otherMenu };
		show.OtherButtons = new[] { otherTab };
		show.RaceButton = raceButton;
		show.SelectedColor = palette[2];
		show.OtherColor = grey;
	}

	static BlinkGlow Marker(int number, string enemyName, GameObject nextEnemy, GameObject parent)
	{
		GameObject marker = Animated("Marker" + number, true, "Blink");
		marker.transform.parent = parent.transform;
		marker.AddComponent<UIButton>();
		// The marker's collider starts disabled.
		marker.AddComponent<BoxCollider>().enabled = false;
		AnimSpeed blink = marker.AddComponent<AnimSpeed>();
		blink.Anim = "Blink";
		blink.Speed = 1;
		BlinkGlow glow = marker.AddComponent<BlinkGlow>();
		glow.EnemyName = enemyName;
		glow.NextEnemy = nextEnemy;
		// Each marker's enemy object, e.g. Enemy1, starts active.
		glow.EnemyObj = Obj("Enemy" + number);
		return glow;
	}

	static void Garage()
	{
		MainCamera();
		Add<CreditManager>("CreditManager").CreditsLabel = Add<UILabel>("Credits");
		Slot("Corvette", 0, 0);
		// The McLaren slot is turned off before the first frame, so its script is not woken or
		// started while it stays off.
		Slot("McLaren", 1, 2000).gameObject.SetActive(false);
	}

	/// <summary>A car slot of the older garage, its buttons laid out on the 1280x800 screen.</summary>
	static CarLocked Slot(string name, int index, int price)
	{
		CarLocked car = Add<CarLocked>(name);
		car.CarName = name;
		car.CarIndex = index;
		car.CarPrice = price;
		// The rectangles are in pixels from the top left; Select covers x 1040 to 1240 and y 660
		// to 760 on the 1280x800 screen.
		car.SelectR = new Rect(1040, 660, 200, 100);
		car.NextR = new Rect(800, 540, 100, 100);
		car.PrevR = new Rect(440, 540, 100, 100);
		car.ColorButton = new GUIStyle();
		// The skin is given three blank custom styles.
		car.mySkin = new GUISkin { customStyles = new[] { new GUIStyle(), new GUIStyle(), new GUIStyle() } };
		// One blank texture is shared by all five art fields.
		car.Specs = car.Lock = car.PriceTag = car.MoneyIcon = car.CompanyLogo = new Texture2D();
		car.Colors = palette;
		// One blank button texture is made for each of the three palette colours.
		car.ColorButtons = palette.Select(c => new Texture2D()).ToArray();
		car.Body = new Material { name = name + "Body" };
		return car;
	}

	static void Race()
	{
		GameObject route = Obj("WayPoint Container");
		// The corners trace a 50-unit square; waypoints WP0 to WP3 are turned 0, 90, 180 and 270
		// degrees about y.
		Vector3[] corners = { new Vector3(0, 0, 0), new Vector3(0, 0, 50), new Vector3(50, 0, 50), new Vector3(50, 0, 0) };
		for (int i = 0; i < corners.Length; i++)
		{
			Transform waypoint = Obj("WP" + i, true, route).transform;
			waypoint.position = corners[i];
			waypoint.rotation = Quaternion.Euler(0, 90 * i, 0);
		}
		GameObject ai = Obj("AICar");
		ai.AddComponent<AiCarReset>();
		SetGetColor aiPaint = Paint(ai, "AICar");
		aiPaint.isAI = true;

		GameObject player = Obj("PlayerCar");
		player.tag = "Player";
		// The player starts 20 units behind WP0 along z, while the AI car stays at the origin.
		player.transform.position = new Vector3(0, 0, -20);
		SetGetColor paint = Paint(player, "PlayerCar");
		// Both cars are one model, so they come with one body material.
		aiPaint.Body = aiPaint.CarBodyMesh.material = paint.Body;
		paint.FL_Rims = Three("FL_Rim");
		paint.FR_Rims = Three("FR_Rim");
		paint.BL_Rims = Three("BL_Rim");
		paint.BR_Rims = Three("BR_Rim");
		paint.FL_Tires = Three("FL_Tire");
		paint.FR_Tires = Three("FR_Tire");
		paint.BL_Tires = Three("BL_Tire");
		paint.BR_Tires = Three("BR_Tire");
		paint.BodyKits = Three("PlayerKit");
		paint.Spoilers = Three("PlayerSpoiler");

		// The main camera follows from a distance of 6 and carries an audio source for the boost
		// clip.
		SmoothFollow follow = MainCamera().AddComponent<SmoothFollow>();
		follow.distance = 6;
		follow.boostClip = new AudioClip { name = "Boost" };
		follow.gameObject.AddComponent<AudioSource>();

		Light light = Add<Light>("Light");
		light.intensity = 2;
		light.gameObject.AddComponent<LightFlicker>();

		AnimSpeed1 banner = Animated("Banner", true, "Intro").AddComponent<AnimSpeed1>();
		banner.Anim = "Intro";
		banner.Speed = 1;
		// The banner's Intro clip has a delay of 1.
		banner.myDelay = 1;
	}

	static SetGetColor Paint(GameObject car, string name)
	{
		SetGetColor paint = car.AddComponent<SetGetColor>();
		paint.Body = new Material { name = name + "Body" };
		paint.Colors = palette;
		// The body mesh and the hood are separate objects, e.g. PlayerCarMesh and PlayerCarHood,
		// and the mesh starts with this car's own body material.
		paint.CarBodyMesh = Add<Renderer>(name + "Mesh");
		paint.CarBodyMesh.material = paint.Body;
		paint.CarHood = Add<Renderer>(name + "Hood");
		return paint;
	}
}
