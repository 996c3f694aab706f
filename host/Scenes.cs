// The game's scenes, built in code as the scene files would hold them: the real components with the
// references the scripts read already set, and the widgets and art as plain child objects named
// after the fields that hold them. The engine wakes a scene only once all of it is built.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

static class Scenes
{
	public const string First = "ScenePlayPhone";

	/// <summary>
	/// Each scene name maps to a builder that the engine calls when that scene loads. Level scenes
	/// get three-digit names, so level 7 is "level_007". The Configuration asset is registered here
	/// too, and Program reads it right after this call.
	/// </summary>
	public static void Register()
	{
		Engine.scenes["ScenePlayPhone"] = PlayPhone;
		Engine.scenes["SceneLoading"] = Loading;
		Engine.scenes["SceneMainMenu"] = MainMenu;
		Engine.scenes["SceneStageLava"] = StageLava;
		Engine.scenes["SceneGameplay"] = Gameplay;
		for(int i = 0; i < Globals.MAX_LEVELS; i++)
		{
			// The loop variable is copied so each builder keeps its own number. A for loop has one
			// shared variable, so lambdas capturing i directly would all see it at MAX_LEVELS.
			int level = i;
			Engine.scenes["level_" + i.ToString("000")] = () => Level(level);
		}
		Engine.assets["Configuration/Configuration"] = Engine.Asset("Configuration", go => go.AddComponent<Configuration>());
	}

	// ---- building blocks ----

	static GameObject Child(GameObject parent, string name)
	{
		// A null parent makes a root object. The local position is reset after parenting, so a
		// child sits at its parent's origin.
		GameObject go = new GameObject(name);
		if(parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		return go;
	}

	static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	/// <summary>
	/// A serialized field whose type is one of these, or derives from one, becomes a child carrying
	/// a component of that field's type.
	/// </summary>
	static readonly Type[] widgets = { typeof(UIWidget), typeof(UITweener), typeof(UICheckbox), typeof(UISlider), typeof(UIButtonScale), typeof(ParticleSystem) };

	/// <summary>
	/// Fills each serialized field still empty: an object, widget or particle system becomes a
	/// child named after the field, a shader is found, a list of tweens gets one tween.
	/// </summary>
	static T Wire<T>(T c) where T : Component
	{
		// Only fields Unity serializes are considered: public fields and non-public fields marked
		// SerializeField. For example, an empty public UILabel field lblTitle gets a child
		// "lblTitle" with a UILabel, while int, string and other component fields are left alone.
		// Wire returns its argument, so calls chain.
		foreach(FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if(!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
				continue;
			Type t = f.FieldType;
			object v = f.GetValue(c);
			// A field counts as set when it holds a UnityEngine.Object (compared through that
			// type's own equality), any other non-null value, or a non-empty list. An empty list
			// counts as unset, so an empty List<UITweener> still gets its tween, but the
			// generic-list branch below only replaces null.
			if(v is UnityEngine.Object ? (UnityEngine.Object)v != null : v != null && !(v is System.Collections.IList && ((System.Collections.IList)v).Count == 0))
				continue;
			if(t == typeof(GameObject))
				f.SetValue(c, Child(c.gameObject, f.Name));
			else if(t == typeof(Transform))
				f.SetValue(c, Child(c.gameObject, f.Name).transform);
			else if(Array.Exists(widgets, w => w.IsAssignableFrom(t)))
				f.SetValue(c, Tweener(Child(c.gameObject, f.Name), t));
			else if(t == typeof(Shader))
				f.SetValue(c, Shader.Find("Unlit/Transparent Colored"));
			else if(t == typeof(List<UITweener>))
				f.SetValue(c, new List<UITweener> { (UITweener)Tweener(Child(c.gameObject, "tween"), typeof(UITweener)) });
			else if(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && v == null)
				f.SetValue(c, Activator.CreateInstance(t));
		}
		return c;
	}

	/// <summary>Adds the component; a tweener starts still, as a scene's tweens wait to be played.</summary>
	static Component Tweener(GameObject go, Type type)
	{
		// Only tweeners are disabled; other widgets and particle systems stay enabled.
		Component c = go.AddComponent(type);
		if(c is UITweener)
			((UITweener)c).enabled = false;
		return c;
	}

	static UICheckbox Checkbox(UICheckbox box, GameObject receiver, string function)
	{
		box.eventReceiver = receiver;
		box.functionName = function;
		return box;
	}

	static List<string> ClothIds()
	{
		// The cloth list is filled on demand, so a scene built before anything loaded it still
		// gets every id.
		if(Globals.arrCloth == null)
			Globals.UpdateLocalization();
		return Globals.arrCloth.ConvertAll(c => c.id);
	}

	/// <summary>A character with one hidden child per cloth id, for its ClothController to show.</summary>
	static ClothController Character(GameObject parent, string name)
	{
		// ClothController.SetCloth calls FindChild(cloth.id) for every cloth of a slot, so each id
		// in Globals.arrCloth needs a child of that name here.
		ClothController cloth = Add<ClothController>(parent, name);
		foreach(string id in ClothIds())
			Child(cloth.gameObject, id).SetActive(false);
		return cloth;
	}

	static MidBasedScroller Scroller<TRow>(GameObject parent, string row) where TRow : Component
	{
		// The list is a UIPanel named "list" holding the scroller, whose rows go under "holder";
		// the header, footer and row sizes are all 100. The row prefab is an asset with a wired
		// TRow component, so its widgets exist as children.
		GameObject panel = Child(parent, "list");
		panel.AddComponent<UIPanel>();
		MidBasedScroller scroller = Add<MidBasedScroller>(panel, "scroller");
		scroller.goHolder = Child(scroller.gameObject, "holder").transform;
		scroller.headerSize = 100;
		scroller.footerSize = 100;
		scroller.rowSize = 100;
		scroller.rowPrefab = Engine.Asset(row, go => Wire(go.AddComponent<TRow>()));
		return scroller;
	}

	/// <summary>The slot ticks in the order the stores read them: back, foot, hands, head, lower, upper.</summary>
	static List<UICheckbox> Filters(GameObject panel)
	{
		List<UICheckbox> filters = new List<UICheckbox>();
		foreach(string slot in new[] { "Back", "Foot", "Hands", "Head", "Lower", "Upper" })
			filters.Add(Checkbox(Add<UICheckbox>(panel, "filter" + slot), panel, "OnClickFilter"));
		return filters;
	}

	// ---- scenes ----

	static void PlayPhone()
	{
		// Both are root objects, and the scene holds nothing else.
		new GameObject("LoadPlayPhone").AddComponent<LoadPlayPhone>();
		new GameObject("GameAnalytics").AddComponent<DontDestroy>();
	}

	static void Loading()
	{
		GameObject loading = new GameObject("LoadingController");
		loading.AddComponent<LoadingController>();
		Child(loading, "sprLoading").AddComponent<UISprite>().spriteName = "sprLoading";
	}

	static void MainMenu()
	{
		GameObject root = new GameObject("MainMenuController");
		// The root controller is never passed to Wire, so every panel it reads is assigned by hand
		// below.
		MainMenuController m = root.AddComponent<MainMenuController>();
		m.localization = Localization.instance;
		Camera camera = new GameObject("Camera").AddComponent<Camera>();
		// Version is its own root object, outside the menu controller.
		Wire(new GameObject("Version").AddComponent<VersionController>());

		// Each panel is a child of the root named after its role. Wire then fills that panel's
		// still-empty widget fields with children.
		m.menuController = Wire(Add<MenuController>(root, "Menu"));
		Add<WidthBasedOnRes>(m.menuController.gameObject, "background");
		Child(m.menuController.gameObject, "title").AddComponent<UILabel>().gameObject.AddComponent<FontLenghtBasedOnRes>().offset = 100;

		m.levelSelectController = Add<LevelSelectController>(root, "LevelSelect");
		LevelSelect(m.levelSelectController);

		m.inventoryController = Add<InventoryController>(root, "Inventory");
		m.inventoryController.clothController = Character(m.inventoryController.gameObject, "Character");
		m.inventoryController.clothController.gameObject.AddComponent<BoxCollider>();
		m.inventoryController.clothController.gameObject.AddComponent<RotateModel>().interfaceCamera = camera;
		m.inventoryController.midBasedScroller = Scroller<MenuItemInventory>(m.inventoryController.gameObject, "rowInventory");
		m.inventoryController.arrFilters = Filters(m.inventoryController.gameObject);
		// Wire runs after the character, scroller and filters are assigned and skips fields
		// already set, so only the remaining widgets get children.
		Wire(m.inventoryController);

		m.optionsController = Wire(Add<OptionsController>(root, "Options"));
		GameObject options = m.optionsController.gameObject;
		// The language boxes and both sliders already exist here, because Wire made them as
		// children (UICheckbox and UISlider are in the widget list). The three boxes share the
		// options panel as their radioButtonRoot.
		Checkbox(m.optionsController.btnEnglish, options, "OnClickEnglish");
		Checkbox(m.optionsController.btnPortuguese, options, "OnClickPortuguese");
		Checkbox(m.optionsController.btnSpanish, options, "OnClickSpanish");
		m.optionsController.btnEnglish.radioButtonRoot = m.optionsController.btnPortuguese.radioButtonRoot = m.optionsController.btnSpanish.radioButtonRoot = options.transform;
		m.optionsController.sliderMusic.eventReceiver = m.optionsController.sliderSound.eventReceiver = options;
		m.optionsController.sliderMusic.functionName = "OnMusicChange";
		m.optionsController.sliderSound.functionName = "OnSoundChange";
		Add<ParentLengthBasedOnRes>(options, "content").lenght = 1600;

		m.storeController = Wire(Add<StoreController>(root, "Store"));
		// The two store tabs get positions 0 and 1.
		Add<DivHorizontalSize>(m.storeController.gameObject, "btnPowerUps").myPos = 0;
		Add<DivHorizontalSize>(m.storeController.gameObject, "btnItens").myPos = 1;

		m.storePowerUpController = Add<StorePowerUpController>(root, "StorePowerUp");
		m.storePowerUpController.midBasedScroller = Scroller<MenuItemPowerUp>(m.storePowerUpController.gameObject, "rowPowerUp");
		Wire(m.storePowerUpController);

		m.storeItemController = Add<StoreItemController>(root, "StoreItem");
		m.storeItemController.clothController = Character(m.storeItemController.gameObject, "Character");
		m.storeItemController.midBasedScroller = Scroller<MenuItemGearset>(m.storeItemController.gameObject, "rowGearset");
		m.storeItemController.arrFilters = Filters(m.storeItemController.gameObject);
		Wire(m.storeItemController);

		m.waitController = Wire(Add<WaitController>(root, "Wait"));
		m.smallLoadingController = Wire(Add<SmallLoadingController>(root, "SmallLoading"));

		m.preLevelController = Wire(Add<PreLevelController>(root, "PreLevel"));
		// goCanPlay is a child that Wire made for a GameObject field. The three power-up ticks go
		// under it and call the PreLevel panel.
		GameObject canPlay = m.preLevelController.goCanPlay;
		Checkbox(Add<UICheckbox>(canPlay, "chkShield"), m.preLevelController.gameObject, "OnCheckShield");
		Checkbox(Add<UICheckbox>(canPlay, "chkSlow"), m.preLevelController.gameObject, "OnCheckSlow");
		Checkbox(Add<UICheckbox>(canPlay, "chkMagnetic"), m.preLevelController.gameObject, "OnCheckMagnetic");

		m.moneyController = Wire(Add<MenuMoneyController>(root, "Money"));
		Add<UIAnchorNotFixed>(m.moneyController.gameObject, "anchorLeft").offset = 20;
		Add<UIAnchor>(m.moneyController.gameObject, "anchorTop").gameObject.AddComponent<UIAnchorAndDisable>();
		Add<HeightBasedOnRes>(m.moneyController.gameObject, "bar").offset = 120;
		Add<HalfScreenLenght>(m.moneyController.gameObject, "halfBar").offset = 40;

		m.confirmPurchaseController = Wire(Add<ConfirmPurchaseController>(root, "ConfirmPurchase"));
		m.askForLifeController = Wire(Add<AskForLifeController>(root, "AskForLife"));
		m.notificationController = Add<NotificationController>(root, "Notification");
		m.notificationController.midBasedScroller = Scroller<MenuItemNotification>(m.notificationController.gameObject, "rowNotification");
		Wire(m.notificationController);
		m.confirmQuitController = Wire(Add<ConfirmQuitController>(root, "ConfirmQuit"));
		m.mustLoginController = Wire(Add<MustLoginController>(root, "MustLogin"));
		m.connectToWinController = Wire(Add<ConnectToWinController>(root, "ConnectToWin"));
		// goConnectFacebook also comes from the PreLevel wiring. Its button sends Show to the
		// ConnectToWin panel, so it must come after that panel is created.
		UIButtonMessage connect = Add<UIButtonMessage>(m.preLevelController.goConnectFacebook, "btnConnect");
		connect.target = m.connectToWinController.gameObject;
		connect.functionName = "Show";
	}

	/// <summary>
	/// The map: level_000..level_019 under the level holder, each with a button child that sends
	/// OnSelectLevel; its show tween calls OnShowBG when it ends.
	/// </summary>
	static void LevelSelect(LevelSelectController map)
	{
		// A single prefab asset each for friends and self, shared by every level on the map.
		GameObject friend = Engine.Asset("FriendOnMap", go => Wire(go.AddComponent<FriendOnMapPrefab>()));
		GameObject self = Engine.Asset("SelfOnMap", go => Wire(go.AddComponent<SelfOnMapPrefab>()));
		map.goLevelsHolder = Child(map.gameObject, "levels").transform;
		for(int i = 0; i < Globals.MAX_LEVELS; i++)
		{
			LevelOnMap level = Add<LevelOnMap>(map.goLevelsHolder.gameObject, "level_" + i.ToString("000"));
			// Levels step 60 to the right and alternate between heights 0 and 40, so level 3 sits
			// at (180, 40, 0).
			level.transform.localPosition = new Vector3(i * 60, (i % 2) * 40, 0);
			level.friendOnMapPrefab = friend;
			level.selfOnMapPrefab = self;
			Child(level.gameObject, "button");
			// friendPos is empty before Wire, which makes it a Transform child; it is then lifted
			// 40 above the level.
			Wire(level).friendPos.localPosition = new Vector3(0, 40, 0);
		}
		// Built through Tweener, so it starts disabled. arrTweens is set before Wire, so the
		// non-empty list is kept and no second tween is added.
		UITweener show = (UITweener)Tweener(Child(map.gameObject, "tweenMap"), typeof(UITweener));
		show.eventReceiver = map.gameObject;
		show.callWhenFinished = "OnShowBG";
		map.arrTweens = new List<UITweener> { show };
		Wire(map);
	}

	static void StageLava()
	{
		GameObject lava = new GameObject("Lava");
		MeshRenderer renderer = lava.AddComponent<MeshRenderer>();
		lava.AddComponent<SineShader>();
		// The debug colour component is handed the renderer the lava is drawn with.
		lava.AddComponent<DebugShaderCollor>().r = renderer;
		PlayerRunningMenu runner = new GameObject("PlayerRunningMenu").AddComponent<PlayerRunningMenu>();
		runner.clothController = Character(runner.gameObject, "Runner");
	}

	static void Gameplay()
	{
		GameController game = new GameObject("GameController").AddComponent<GameController>();
		GameObject camera = new GameObject("Main Camera");
		// Tagged MainCamera; its FollowCam2D becomes the game controller's player camera.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		game.playerCamera = camera.AddComponent<FollowCam2D>();
		new GameObject("FPS").AddComponent<FPS>();

		InterfaceController ui = new GameObject("Interface").AddComponent<InterfaceController>();
		ui.hudController = Wire(Add<HudController>(ui.gameObject, "HUD"));
		ui.pauseController = Wire(Add<PauseController>(ui.gameObject, "Pause"));
		ui.confirmController = Wire(Add<ConfirmController>(ui.gameObject, "Confirm"));
		ui.endScreenController = Wire(Add<EndScreenController>(ui.gameObject, "EndScreen"));
		// tweenSkull0 was made by Wire; when it finishes it calls PlayHangLoose on the end screen.
		// Both holders start hidden.
		ui.endScreenController.tweenSkull0.eventReceiver = ui.endScreenController.gameObject;
		ui.endScreenController.tweenSkull0.callWhenFinished = "PlayHangLoose";
		ui.endScreenController.goNoLifeHolder.SetActive(false);
		ui.endScreenController.goHangLoose.SetActive(false);
		ui.thanksForPlayingController = Wire(Add<ThanksForPlayingController>(ui.gameObject, "ThanksForPlaying"));
		game.interfaceController = ui;
		// The player is registered as a prefab asset, built by Player.
		game.playerPrefab = Engine.Asset("player", Player);
	}

	static void Player(GameObject player)
	{
		// Every cloth child is added hidden, and its rigidbody has gravity off. The magnetic
		// collider is a child sphere tagged "Magnetic" that starts inactive.
		player.tag = "Player";
		player.AddComponent<BoxCollider>();
		player.AddComponent<Rigidbody>().useGravity = false;
		player.AddComponent<Animator>();
		foreach(string id in ClothIds())
			Child(player, id).SetActive(false);
		player.AddComponent<ClothController>();
		player.AddComponent<PlatformerController>();
		player.AddComponent<PlatformerPhysics>();
		player.AddComponent<PlatformerAnimation>();
		Wire(player.AddComponent<PowerUpEffects>());
		GameObject magnet = Child(player, "magneticCollider");
		magnet.tag = "Magnetic";
		magnet.AddComponent<SphereCollider>();
		magnet.SetActive(false);
	}

	static T Trigger<T>(string name, float x) where T : Component
	{
		// A trigger is a root object at x on the ground line with a renderer and a BoxCollider.
		// The component T is added last and returned for setup.
		GameObject go = new GameObject(name);
		go.transform.localPosition = new Vector3(x, 0, 0);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>();
		return go.AddComponent<T>();
	}

	static GameObject Body(GameObject parent, string name)
	{
		// A child body with a BoxCollider and a Rigidbody that ignores gravity.
		GameObject go = Child(parent, name);
		go.AddComponent<Rigidbody>().useGravity = false;
		go.AddComponent<BoxCollider>();
		return go;
	}

	/// <summary>
	/// A level: its configuration, start and end, its coins numbered in order, a hazard and one of
	/// each trigger with the objects it drives.
	/// </summary>
	static void Level(int number)
	{
		// The layout follows that level's coin count: coins at x = 10, 12 and so on, one unit up,
		// with the end at 20 plus twice the count. With 5 coins they sit from 10 to 18 and the end
		// is at 30; with none, the end is at 20. The hazard is at 15, and the triggers run from 30
		// to 70, 5 apart.
		new GameObject("ConfigurationLevel").AddComponent<Level>();
		new GameObject("LevelStart").AddComponent<MeshRenderer>();
		GameObject end = new GameObject("LevelEnd");
		end.tag = "LevelEnd";
		end.transform.localPosition = new Vector3(20 + Globals.arrCoins[number] * 2, 0, 0);
		end.AddComponent<MeshRenderer>();
		end.AddComponent<BoxCollider>();

		GameObject coins = new GameObject("Coins");
		for(int i = 0; i < Globals.arrCoins[number]; i++)
		{
			GameObject go = Child(coins, "coin_" + i.ToString("000"));
			go.transform.localPosition = new Vector3(10 + i * 2, 1, 0);
			go.AddComponent<SphereCollider>();
			// Coins are numbered from 0 up to one less than the count, in the order they are laid
			// out.
			go.AddComponent<Coin>().iSequenceNumber = i;
			go.AddComponent<MagneticPowerUp>();
			Child(go, "mesh").AddComponent<MeshRenderer>();
			Child(go, "particles").AddComponent<ParticleSystem>();
		}

		GameObject hazard = new GameObject("Hazard");
		hazard.tag = "Enemy";
		hazard.transform.localPosition = new Vector3(15, 0, 0);
		hazard.AddComponent<BoxCollider>();

		// The reaper's animated object is a separate root with an Animation, and Wire fills the
		// trigger's remaining fields. The gate below uses an Animator instead and is not wired.
		TriggerAnimation reaper = Trigger<TriggerAnimation>("TriggerAnimation", 30);
		reaper.animatedObject = new GameObject("Reaper");
		reaper.animatedObject.AddComponent<Animation>();
		reaper.animationName = "reaper_attack";
		reaper.soundName = "reaperAttack";
		reaper.delayToPlaySound = 0.5f;
		Wire(reaper);
		TriggerAnimation gate = Trigger<TriggerAnimation>("TriggerAnimator", 35);
		gate.animatedObject = new GameObject("Gate");
		gate.animatedObject.AddComponent<Animator>();
		gate.animationName = "open";

		GameObject rock = new GameObject("Rock");
		rock.AddComponent<Rigidbody>().useGravity = false;
		// The rock starts with gravity off, and the trigger is handed its Rigidbody.
		Trigger<TriggerGravity>("TriggerGravity", 40).objeto = rock.GetComponent<Rigidbody>();

		Gun cannon = new GameObject("Cannon").AddComponent<Gun>();
		// The cannon's bullet is a body child moving at -10 on x. The volcano holds two rocks on
		// either side and particles, and the gun trigger drives both through IGun.
		cannon.bullet = Body(cannon.gameObject, "Bullet");
		cannon.bulletSpeed = new Vector3(-10, 0, 0);
		Wire(cannon);
		GunExplode volcano = new GameObject("Volcano").AddComponent<GunExplode>();
		Body(volcano.gameObject, "Rock1").transform.localPosition = new Vector3(1, 1, 0);
		Body(volcano.gameObject, "Rock2").transform.localPosition = new Vector3(-1, 1, 0);
		Child(volcano.gameObject, "particles").AddComponent<ParticleSystem>();
		Trigger<TriggerGun>("TriggerGun", 45).guns = new List<IGun> { cannon, volcano };

		Trigger<TriggerSound>("TriggerSound", 50).SoundName = "lavaBubble";

		// Both platform tweens start disabled; the first repeats 2 times and chains to the second.
		// The start and stop triggers each hold their own list with the same platform, and the
		// stop trigger has stop set.
		Tween platform = new GameObject("Platform").AddComponent<Tween>();
		platform.enabled = false;
		platform.repeat = 2;
		platform.nextTween = new GameObject("Platform2").AddComponent<Tween>();
		platform.nextTween.enabled = false;
		TriggerTween start = Trigger<TriggerTween>("TriggerTween", 55);
		start.tweens = new List<Tween> { platform };
		start.SoundName = "platform";
		TriggerTween stop = Trigger<TriggerTween>("TriggerTweenStop", 60);
		stop.tweens = new List<Tween> { platform };
		stop.stop = true;

		Trigger<TriggerMoveBackwards>("TriggerMoveBackwards", 65);
		Trigger<TriggerMoveForward>("TriggerMoveForward", 70);
	}
}
