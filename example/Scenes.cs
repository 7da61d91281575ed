// The scenes and prefabs of the game, in build order, built as the scene files (which are not written)
// would hold them: objects with their components and wired fields. Art is blank.
using System;
using Stubs;
using UnityEngine;

public static class Scenes
{
	static GameObject loading;
	static tk2dSpriteCollectionData sprites = new tk2dSpriteCollectionData
	{
		spriteNames = new[] { "Blank", "DarkStar", "LightStar", "Num0", "Num1", "Num2", "Num3", "Num4", "Num5", "Num6", "Num7", "Num8", "Num9" }
	};

	public static void Register()
	{
		Engine.AddScene("ParkingLots", ParkingLots);
		Engine.AddScene("StartSurface", StartSurface);
		Engine.AddScene("Help", Help);
		Engine.AddScene("ChooseLevel", ChooseLevel);
		for (int level = 1; level <= GameData.totalLevel; level++) Engine.AddScene("Level" + level, Level);
		Engine.AddScene("ChangeScene", ChangeScene);
		loading = Engine.Prefab(LoadingWidget);
		Engine.AddResource("housead", Engine.Prefab(HouseAd));
	}

	static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static tk2dSprite Sprite(string name, GameObject parent)
	{
		var sprite = Go(name, parent).AddComponent<tk2dSprite>();
		sprite.Collection = sprites;
		return sprite;
	}

	static tk2dUIItem Item(string name, GameObject parent, Action onClick = null)
	{
		var item = Go(name, parent).AddComponent<tk2dUIItem>();
		if (onClick != null) item.OnClick += onClick;
		return item;
	}

	static tk2dUIToggleButton Toggle(string name, GameObject parent)
	{
		var toggle = Go(name, parent).AddComponent<tk2dUIToggleButton>();
		toggle.IsOn = true;
		return toggle;
	}

	static tk2dButton Button(string name, GameObject parent)
	{
		return Sprite(name, parent).gameObject.AddComponent<tk2dButton>();
	}

	static AudioSource Sound(string name, GameObject parent) { return Go(name, parent).AddComponent<AudioSource>(); }
	static tk2dTextMesh Text(string name, GameObject parent) { return Go(name, parent).AddComponent<tk2dTextMesh>(); }

	static GameObject Hidden(GameObject g)
	{
		g.transform.localScale = Vector3.zero;
		return g;
	}

	// Scene 0: the persistent scenery; it loads the next scene.
	static void ParkingLots()
	{
		GameObject lots = Go("ParkingLots");
		lots.AddComponent<GameData>();
		var control = lots.AddComponent<ParkingLotsControl>();
		control.autoLoadLevel = true;
		control.dontDestroyGameobjects = new[] { Go("Ground") };
		control.buildings = new GameObject[11];
		for (int i = 0; i < 11; i++) control.buildings[i] = Go("Building" + (i + 1), lots);
	}

	static void StartSurface()
	{
		GameObject menu = Go("StartSurface");
		Item("Play", menu, GameData.LoadChooseLevel);
		Item("Help", menu, () => Application.LoadLevel("Help"));
		Toggle("Sound", menu).OnToggle += toggle => GameData.SetSound(toggle.IsOn);
		Item("MoreGames", menu, GameData.MoreGames);
		Item("Rate", menu, GameData.Rate);
	}

	static void Help()
	{
		GameObject help = Go("Help");
		var control = help.AddComponent<HelpControl>();
		control.bgMusic = Sound("HelpMusic", help);
		control.b_Goback = Item("Back", help);
	}

	static void ChooseLevel()
	{
		GameObject camera = Go("ChooseCamera", null, 0, 0, -10);
		camera.AddComponent<Camera>();
		var choose = camera.AddComponent<ChooseLevelControl>();
		choose.bgMusic = Sound("ChooseMusic", camera);
		choose.b_Goback = Item("Back", camera);
		choose.loadingPlayerPrefs = loading;
		choose.pagesParent = Go("Pages");
		choose.limitVector = new Vector2(0, 10);
		choose.silder = Go("Slider").AddComponent<tk2dUIScrollbar>();
		for (int level = 1; level <= GameData.totalLevel; level++)
		{
			GameObject button = Go("Button_" + level, choose.pagesParent, level % 4, -level / 4);
			var control = button.AddComponent<LevelButtonControl>();
			control.button = button.AddComponent<tk2dUIItem>();
			control.button.OnClick += () => button.SendMessage("LoadLevel");
			control.levelNum = new[] { Sprite("Digit1", button), Sprite("Digit2", button) };
			control.lockSprte = Sprite("Lock", button);
			control.star1 = Sprite("Star1", button);
			control.star2 = Sprite("Star2", button);
			control.star3 = Sprite("Star3", button);
		}
	}

	// One layout serves every level.
	static void Level()
	{
		GameObject ui = Go("UI");
		var uiCamera = Go("UICamera", ui, 0, 0, -10).AddComponent<Camera>();
		GameObject main = Go("GameMain");
		var game = main.AddComponent<GameMain>();
		game.bgmSound = Sound("LevelMusic", main);
		game.loadingPlayerPrefs = loading;
		game.Timetext = Text("Time", ui);
		game.gasButton = Button("Gas", ui);
		game.breakeButton = Button("Brake", ui);
		game.TierodButton = Toggle("Direction", ui);
		game.TierodButton.onStateGO = Sprite("Forward", game.TierodButton.gameObject).gameObject;
		game.TierodButton.offStateGO = Sprite("Backward", game.TierodButton.gameObject).gameObject;
		game.TierodButton.IsOn = true;
		game.changeViewButton = Toggle("View", ui);
		game.stopButton = Toggle("Pause", ui);
		game.uiManager = ui.AddComponent<tk2dUIManager>();
		tk2dSprite wheel = Sprite("Wheel", ui);
		wheel.transform.localPosition = new Vector3(-5, -3, 10);
		wheel.transform.localScale = new Vector3(2, 2, 1);
		wheel.gameObject.AddComponent<Collider>();
		game.pan = wheel.gameObject.AddComponent<PanCtrl>();
		game.pan.UIcamera = uiCamera;
		game.tips = new[] { Hidden(Go("Tip", ui)), Hidden(Go("TipDog", ui)), Hidden(Go("TipHuman", ui)), Hidden(Go("TipLights", ui)) };
		game.stopMenu = Go("PauseMenu", ui).AddComponent<StopMenu>();
		GameObject god = Go("GodCamera");
		god.AddComponent<Camera>();
		game.godCamera = god.AddComponent<CameraFollow>();

		GameObject carObject = Go("Car");
		carObject.AddComponent<Rigidbody>();
		carObject.AddComponent<Collider>();
		carObject.AddComponent<physicStop>();
		var car = carObject.AddComponent<Car>();
		car.wfl = Go("WheelFL", carObject, -1, 0, 2).AddComponent<WheelCollider>();
		car.wfr = Go("WheelFR", carObject, 1, 0, 2).AddComponent<WheelCollider>();
		car.wbl = Go("WheelBL", carObject, -1, 0, -2).AddComponent<WheelCollider>();
		car.wbr = Go("WheelBR", carObject, 1, 0, -2).AddComponent<WheelCollider>();
		car.leftLight = Sprite("LeftLight", carObject);
		car.rightLight = Sprite("RightLight", carObject);
		car.motoSound = Sound("EngineSound", carObject);
		car.whistle = Sound("Siren", carObject);
		car.door = Sound("DoorSound", carObject);
		car.godPoint = Go("GodPoint", carObject, 0, 10, -15);
		car.targetPoint = Go("TargetPoint", carObject, 0, 0, 3);
		car.fistCamera = Go("FirstCamera", carObject, 0, 2, 1).AddComponent<Camera>();
		car.movingCamera = Go("MovingCamera", carObject, 0, 5, -10).AddComponent<Camera>();
		car.movingCamera.enabled = false;
		car.leftDoor = Go("LeftDoor", carObject, -1, 0, -2.5f);
		car.rightDoor = Go("RightDoor", carObject, 1, 0, -2.5f);
		car.m_time = 0.5f;
		var stretcher = Go("Carrier", null, 0, 0, -7).AddComponent<StretcherControl>();
		stretcher.carBack = Go("Back", carObject, 0, 0, -3).transform;

		GameObject dog = Go("Dog", null, -40, 0, 40);
		dog.AddComponent<Renderer>();
		dog.AddComponent<Collider>().isTrigger = true;
		var dogControl = dog.AddComponent<DogControl>();
		var walker = dog.AddComponent<ObstacleDogControl>();
		dogControl.dogGameobject = dog;
		dogControl.dogAnimator = dog.AddComponent<Animator>();
		dogControl.dotSplineAnimator = walker;
		walker.barkSound = Sound("Bark", dog);
		GameObject path = Go("DogPath");
		walker.pathPoints = new[] { Go("DogPoint1", path, -40, 0, 40).transform, Go("DogPoint2", path, -30, 0, 40).transform, Go("DogPoint3", path, -30, 0, 50).transform };
		dog.AddComponent<IsRendering>().tipName = "Dog";
		Obstacle("Person", "Human", 40).AddComponent<IsRendering>().tipName = "Human";
		Obstacle("Building", "Building", 0);
		GameObject cone = Go("Cone", null, 5, 0, 10);
		cone.AddComponent<Collider>();
		cone.AddComponent<Rigidbody>();
		cone.AddComponent<physicStop>();
		cone.AddComponent<DongtaiBody>().hitSound = Sound("ConeHit", cone);

		GameObject trafficLight = Go("TrafficLight", null, 10, 0, 20);
		trafficLight.AddComponent<Renderer>();
		trafficLight.AddComponent<IsRendering>().tipName = "TrafficLights";
		var lights = trafficLight.AddComponent<TrafficLightControl>();
		lights.lights = new[] { Go("Red", trafficLight).AddComponent<Light>(), Go("Yellow", trafficLight).AddComponent<Light>(), Go("Green", trafficLight).AddComponent<Light>() };
		lights.lightTimes = new[] { 5, 3, 2 };
		var stage = Go("ParkingSpot", null, 0, 0, 30).AddComponent<StopStage>();
		stage.cubes = new[] { Cube("StopCube1", stage, -1), Cube("StopCube2", stage, 1) };
		GameObject line = Go("Line", null, 0, 0, 28);
		line.AddComponent<Renderer>();
		line.AddComponent<YellowLineControl>().bothEnds = new[] { Go("LineEndA", line, -5).transform, Go("LineEndB", line, 5).transform };
		tk2dSprite arrow = Sprite("Arrow", ui);
		arrow.gameObject.AddComponent<FlashControl>().sprite = arrow;
		Go("Marker", ui).AddComponent<FlashControlScale>().rotateSpeed = 2;
		GameObject firstPlay = Go("FirstPlay", ui);
		firstPlay.AddComponent<DisplayWidgetsControl>().widgets = new[] { Go("Widget1", firstPlay), Hidden(Go("Widget2", firstPlay)) };

		GameObject over = Go("GameOverMenu", ui);
		var overMenu = over.AddComponent<GameOverMenu>();
		overMenu.retryButton = Item("OverRetry", over);
		overMenu.chooseButton = Item("OverChoose", over);
		overMenu.backButton = Item("OverBack", over);
		overMenu.textSprit = Sprite("OverText", over);
		overMenu.gameOverSound = Sound("OverSound", over);
		overMenu.menuChange = Sound("OverClick", over);
		overMenu.tweenVector = Slides();
		overMenu.menubg = Go("OverBg", over);
		overMenu.collider = Hidden(Go("OverCollider", over));
		overMenu.gameoverTip = Text("OverTip", over);

		GameObject win = Go("WinMenu", ui);
		win.SetActive(false);
		game.winMenu = win;
		var winMenu = win.AddComponent<GameWinMenu>();
		winMenu.stars = new[] { Sprite("WinStar1", win), Sprite("WinStar2", win), Sprite("WinStar3", win) };
		winMenu.menubg = Go("WinBg", win);
		winMenu.nextButton = Item("WinNext", win);
		winMenu.backButton = Item("WinBack", win);
		winMenu.resetButton = Item("WinReset", win);
		winMenu.chooseButton = Item("WinChoose", win);
		winMenu.starSound = Sound("StarSound", win);
		winMenu.winSound = Sound("WinSound", win);
		winMenu.menuChange = Sound("WinClick", win);
		winMenu.tweenVector = Slides();
		winMenu.loadingPlayerPrefs = loading;
	}

	static GameObject Obstacle(string name, string type, float x)
	{
		GameObject g = Go(name, null, x, 0, 60);
		g.AddComponent<Renderer>();
		g.AddComponent<Collider>();
		var body = g.AddComponent<JingtaiBody>();
		body.type = type;
		body.hitSound = Sound(name + "Hit", g);
		return g;
	}

	static StopCube Cube(string name, StopStage stage, float z)
	{
		GameObject g = Go(name, stage.gameObject, 0, 0, z);
		g.AddComponent<Collider>().isTrigger = true;
		var cube = g.AddComponent<StopCube>();
		cube.stage = stage;
		return cube;
	}

	// (on-screen x, off-screen x) for each sliding item of a panel.
	static Vector2[] Slides() { return new[] { new Vector2(0, 20), new Vector2(0, 20), new Vector2(0, 20), new Vector2(0, 20) }; }

	static void ChangeScene()
	{
		GameObject g = Go("ChangeScene");
		g.AddComponent<changeScene>().text = Text("Progress", g);
	}

	static GameObject LoadingWidget()
	{
		GameObject widget = Go("LoadingWidget");
		var stripe = Go("Stripe", widget).AddComponent<tk2dTiledSprite>();
		stripe.dimensions = new Vector2(448, 20);
		widget.AddComponent<LoadingWidgetControl>().stripe = stripe;
		widget.AddComponent<LoadingWidgetInstance>();
		return widget;
	}

	// The banner sits four levels below the root, which houseadnew renames "housead".
	static GameObject HouseAd()
	{
		GameObject ad = Go("HouseAd");
		GameObject banner = Go("Banner", Go("Frame", Go("Anchor", Go("Panel", ad))));
		banner.AddComponent<houseadnew>().tempmat = new Material();
		return ad;
	}
}
