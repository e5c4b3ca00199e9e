// Unity's part, played in code: builds each scene's objects, named, tagged and linked as the
// scripts find them, with the fields the Inspector would set. Art is absent.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// These names are the ones that Engine.Load and Application.LoadLevel look up. Host loads
	/// "splash" first.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("splash", Splash);
		Engine.RegisterScene("menu", Menu);
		Engine.RegisterScene("gameplay", Gameplay);
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are measured from the parent.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>A screen or popup that the scripts open with iTween.ScaleTo starts at scale 0.</summary>
	static GameObject Hidden(string name)
	{
		GameObject go = Make(name);
		// Only x and y are zeroed. z stays at 1.
		go.transform.localScale = new Vector3(0, 0, 1);
		return go;
	}

	/// <summary>
	/// AwakeNew skips inactive objects, so nothing on this object or its children gets Awake or
	/// Start until it is activated.
	/// </summary>
	static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Each button gets a Collider for touches and an ObserverCollider, which is collected in
	/// handledBy. The scene later hands that list to a script as an array so the script can
	/// subscribe to the button's touches, and controls tells its buttons apart by these names.
	/// </summary>
	static GameObject Button(string name, GameObject parent, List<ObserverCollider> handledBy)
	{
		GameObject go = Make(name, parent.transform);
		go.AddComponent<Collider>();
		handledBy.Add(go.AddComponent<ObserverCollider>());
		return go;
	}

	static void Buttons(GameObject parent, List<ObserverCollider> handledBy, params string[] names)
	{
		foreach (string name in names)
			Button(name, parent, handledBy);
	}

	static TextMesh Text(string name, GameObject parent)
	{
		return Make(name, parent.transform).AddComponent<TextMesh>();
	}

	static AudioSource Sound(string name, GameObject parent = null)
	{
		return Make(name, parent == null ? null : parent.transform).AddComponent<AudioSource>();
	}

	/// <summary>
	/// A tagged collider placed z along the level under the given parent, with no ObserverCollider.
	/// </summary>
	static GameObject Trigger(string name, string tag, GameObject parent, float z)
	{
		GameObject go = Make(name, parent.transform, 0, 0, z);
		go.tag = tag;
		go.AddComponent<Collider>();
		return go;
	}

	static void Splash()
	{
		GameObject logo = Make("logo");
		// The logo's material starts with alpha 0, and show prints that alpha.
		logo.AddComponent<Renderer>().material = new Material("logo") { color = new Color(1, 1, 1, 0) };
		logo.AddComponent<CompanySplash>();
	}

	static void Menu()
	{
		// One list per group of screens. Each button goes into the list of the script that handles
		// it, and each list becomes an array at the end.
		List<ObserverCollider> menuButtons = new List<ObserverCollider>(), carButtons = new List<ObserverCollider>(), levelButtons = new List<ObserverCollider>(), storeButtons = new List<ObserverCollider>();
		GameObject cam = Make("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		mainmenu m = cam.AddComponent<mainmenu>();
		Sound("sndButtonClick");

		m.MenuObject = Hidden("MenuObject");
		// Button names are kept exactly as spelled here.
		Buttons(m.MenuObject, menuButtons, "menubtnPlay", "btnpravicy", "menubtnMoreGames", "menubtnInfo", "menubtnLeaderBorad", "menubtnStore");
		m.objSound = Button("menubtnSound", m.MenuObject, menuButtons);
		m.objSound.AddComponent<Renderer>();
		m.soundOn = new Material("soundOn");
		m.soundOff = new Material("soundOff");
		m.txTotaltyres = Text("txTotaltyres", m.MenuObject);
		m.PopUpInfo = Hidden("PopUpInfo");
		Buttons(m.PopUpInfo, menuButtons, "btnInfoBack");
		m.btnOK = Make("btnOK", m.PopUpInfo.transform);

		m.CarObject = Hidden("CarObject");
		Buttons(m.CarObject, carButtons, "btnBack");
		m.btnnext = Button("btnNext", m.CarObject, carButtons);
		m.btnprev = Button("btnPrev", m.CarObject, carButtons);
		m.tmunlockplay = Text("tmunlockplay", Button("btnGO", m.CarObject, carButtons));
		m.txUnlockValue = Text("txUnlockValue", Make("lockscenario", m.CarObject.transform));
		// One selectable car object per player truck, matching the count of player cars built in
		// Gameplay.
		m.cars = new GameObject[CommonFunctions.totalPlayerTrucks];
		for (int i = 0; i < m.cars.Length; i++)
			m.cars[i] = Make("car" + i, m.CarObject.transform);
		m.PopUpUnlockCar = Hidden("PopUpUnlockCar");
		Buttons(m.PopUpUnlockCar, carButtons, "btnUnlockDone", "btnUnlockBack");
		m.PopUpUnlockCarFail = Hidden("PopUpUnlockCarFail");
		Buttons(m.PopUpUnlockCarFail, carButtons, "btnUnlockFailBack", "btnUnlockFailStore");

		m.LevelObject = Hidden("LevelObject");
		// There are only two pages, and level i goes on page i / 10, so level 13 lands on page 1.
		// This needs CommonFunctions.totalLevels to be 20 or less, or levelPages[i / 10] is out of
		// range.
		m.levelPages = new[] { Make("levelPage0", m.LevelObject.transform, -0.5f), Make("levelPage1", m.LevelObject.transform, 40) };
		m.levels = new GameObject[CommonFunctions.totalLevels];
		for (int i = 0; i < m.levels.Length; i++)
		{
			// A level button is named by its index alone ("0", "1", …), tagged "level", and gets
			// three empty children named lock, unlock and cleared.
			m.levels[i] = Button(i.ToString(), m.levelPages[i / 10], levelButtons);
			m.levels[i].tag = "level";
			foreach (string state in new[] { "lock", "unlock", "cleared" })
				Make(state, m.levels[i].transform);
		}
		Buttons(m.LevelObject, levelButtons, "levelbtnBack");
		m.BtnNext = Button("levelbtnNext", m.LevelObject, levelButtons);
		m.BtnPrev = Button("levelbtnPrev", m.LevelObject, levelButtons);
		m.popupunlocklevel = Hidden("popupunlocklevel");
		Buttons(m.popupunlocklevel, levelButtons, "btnlevelUnlockDone", "btnlevelUnlockBack");
		m.popupNoAds = Hidden("popupNoAds");
		Buttons(m.popupNoAds, levelButtons, "btnNoAdsBack");
		m.popupLoading = Inactive(Make("popupLoading"));

		// The store lives on its own object and is linked back to the menu script. Its buttons go
		// only into storeButtons.
		Store store = Make("storescript").AddComponent<Store>();
		store.objmainmenu = m;
		store.popupStore = Hidden("popupStore");
		store.txProducts = new TextMesh[3];
		for (int i = 0; i < store.txProducts.Length; i++)
			store.txProducts[i] = Text("txProduct", Button("btnProduct" + i, store.popupStore, storeButtons));
		store.txMessage = Text("txStoreMessage", store.popupStore);
		Buttons(store.popupStore, storeButtons, "btnStoreBack");
		// ToArray takes a copy, so a store button added after this line would never be handled.
		store.storeColliders = storeButtons.ToArray();

		// These arrays are taken last, after every menu, car and level button has been made.
		m.MenuColliders = menuButtons.ToArray();
		m.allColliders = carButtons.ToArray();
		m.levelColliders = levelButtons.ToArray();
	}

	static void Gameplay()
	{
		// popupButtons go to gameplay and hudButtons go to controls.
		List<ObserverCollider> popupButtons = new List<ObserverCollider>(), hudButtons = new List<ObserverCollider>();
		gameplay g = Make("scriptObject").AddComponent<gameplay>();
		g.popupLevelFailed = Hidden("popupLevelFailed");
		Buttons(g.popupLevelFailed, popupButtons, "btnGmHome", "btnGmLevels", "btnGmRestart");
		g.popupLevelCleared = Hidden("popupLevelCleared");
		Buttons(g.popupLevelCleared, popupButtons, "btnLCHome", "btnLCLevels", "btnLCRestart", "btnLCNext");
		// Each entry is "parent/child". For example, "data_Score/lblScore" makes an object
		// data_Score under popupLevelCleared with a TextMesh child lblScore.
		string[] labels = { "data_CollectedTyer/lblTyers", "data_TotalTyer/lblTotalTyers", "data_Score/lblScore", "data_TotalScore/lblTotalScore", "data_BounsTyer/lblBounsTyer" };
		foreach (string path in labels)
			Text(path.Split('/')[1], Make(path.Split('/')[0], g.popupLevelCleared.transform));
		g.popuploading = Inactive(Make("popuploading"));
		g.matSkyBox = new[] { new Material("skyDay"), new Material("skyDusk"), new Material("skyNight") };
		g.allColliders = popupButtons.ToArray();

		GameObject ui = Make("controlsUI");
		controls c = ui.AddComponent<controls>();
		// gameplay and controls hold the same button container.
		g.allBtns = c.allbuttons = Make("allButtons", ui.transform);
		Buttons(c.allbuttons, hudButtons, "btnAccelerate", "btnBrake", "btnGear", "btnPause");
		c.btnLeft = Button("btnLeft", c.allbuttons, hudButtons);
		c.btnRight = Button("btnRight", c.allbuttons, hudButtons);
		// The steering wheel's ObserverCollider goes into a list that is thrown away, so controls
		// never subscribes to it. Its touches are left to the SteeringControl added next.
		c.btnSteering = Button("btnSteering", c.allbuttons, new List<ObserverCollider>());
		c.btnSteering.AddComponent<SteeringControl>();
		c.txTime = Text("txTime", c.allbuttons);
		c.dispScore = Text("txTyres", c.allbuttons);
		// Starts at "0" to agree with controls.cntTyre, which begins at 0.
		c.dispScore.text = "0";
		c.popupSettings = Make("popupSettings", ui.transform);
		Buttons(c.popupSettings, hudButtons, "btnResume", "btnModeButtons", "btnModeTilt", "btnModeWheel", "btnSensitivityUp", "btnSensitivityDown");
		c.txSensitivity = Text("txSensitivity", c.popupSettings);
		// The popup is deactivated only after its buttons exist, and the pause button activates it
		// again.
		Inactive(c.popupSettings);
		c.allColliders = hudButtons.ToArray();
		Sound("sndButtonClick");

		GameObject cam = Make("Main Camera", null, 0, 5, -10);
		cam.tag = "MainCamera";
		// The same Camera component is both the SmoothFollow's camMain and the one found under
		// "Main Camera".
		cam.AddComponent<SmoothFollow>().camMain = cam.AddComponent<Camera>();
		for (int i = 0; i < 3; i++)
		{
			// Three side cameras at x = -15, 0 and 15, all starting disabled.
			GameObject side = Make("cam" + i, null, 15 * (i - 1), 8, 40);
			side.AddComponent<Camera>().enabled = false;
			side.AddComponent<SmoothLookAt>();
		}

		// One car per player truck, all built inactive, so none wakes on load.
		g.playercar = new GameObject[CommonFunctions.totalPlayerTrucks];
		for (int i = 0; i < g.playercar.Length; i++)
			g.playercar[i] = PlayerCar(i, cam);
		g.levels = new GameObject[CommonFunctions.totalLevels];
		for (int i = 0; i < g.levels.Length; i++)
			g.levels[i] = Level(i);
	}

	static GameObject PlayerCar(int index, GameObject cam)
	{
		GameObject go = Make("player" + index);
		go.AddComponent<Collider>();
		go.AddComponent<Rigidbody>();
		go.AddComponent<AudioSource>();
		Car car = go.AddComponent<Car>();
		// Wheels sit 1 to either side and 1.5 ahead of or behind the car's centre.
		car.wheelFL = Make("wheelFL", go.transform, -1, 0, 1.5f).transform;
		car.wheelFR = Make("wheelFR", go.transform, 1, 0, 1.5f).transform;
		car.wheelBL = Make("wheelBL", go.transform, -1, 0, -1.5f).transform;
		car.wheelBR = Make("wheelBR", go.transform, 1, 0, -1.5f).transform;
		foreach (Transform wheel in new[] { car.wheelFL, car.wheelFR, car.wheelBL, car.wheelBR })
			wheel.gameObject.AddComponent<Wheel>();
		car.cammain = cam;
		car.auTyreCollect = Sound("sndTyreCollect", go);
		car.auSlowMotionStart = Sound("sndSlowMotionStart", go);
		car.auSlowMotionEnd = Sound("sndSlowMotionEnd", go);
		car.auBgMusic = Sound("sndBgMusic", go);
		// The falling sound is a child AudioSource handed to CollisionSound, not the car's own
		// AudioSource.
		go.AddComponent<CollisionSound>().auCarFalling = Sound("sndCarFalling", go);
		return Inactive(go);
	}

	/// <summary>Every level holds the same small course; the level's own data gives its times and scores.</summary>
	static GameObject Level(int index)
	{
		GameObject level = Make("level" + index);
		for (int i = 0; i < 3; i++)
		{
			// Three gold tyres at height 1 and z = 20, 30 and 40, each spinning 90 degrees a
			// second about y.
			GameObject tyre = Make("goldtyre", level.transform, 0, 1, 20 + 10 * i);
			tyre.AddComponent<Collider>();
			RotateObject spin = tyre.AddComponent<RotateObject>();
			spin.rotationSpeed = 90;
			spin.rotaionAxis = "y";
		}
		// Along the course in z: green ring at 50, stunt zones at 60 and 80, finish line at 100.
		Trigger("greenring", "taggreenring", level, 50);
		Trigger("stuntzone0", "tagstunt0", level, 60);
		GameObject zone = Trigger("stuntzone1", "tagstunt1", level, 80);
		// A disabled camera offset from the second stunt zone.
		Make("zonecam", zone.transform, 10, 5, 0).AddComponent<Camera>().enabled = false;
		Trigger("finishline", "finishline", level, 100);

		// Moving obstacles are placed between the triggers, each with its own speed and axis.
		RotateObject11 fan = Make("fan", level.transform, -8, 3, 30).AddComponent<RotateObject11>();
		fan.rotationSpeed = 120;
		fan.rotaionAxis = "z";
		RotateObject12 mill = Make("windmill", level.transform, 8, 6, 45).AddComponent<RotateObject12>();
		mill.rotationSpeed = 30;
		mill.rotaionAxis = "z";
		RotateObject13 gate = Make("gate", level.transform, 0, 2, 70).AddComponent<RotateObject13>();
		gate.rotationSpeed = 45;
		gate.rotaionAxis = "x";
		RotateObject14 hammer = Make("hammer", level.transform, 4, 4, 85).AddComponent<RotateObject14>();
		hammer.rotationSpeed = 60;
		hammer.rotaionAxis = "y";
		RotateObject15 ring = Make("spinring", level.transform, 0, 3, 55).AddComponent<RotateObject15>();
		ring.rotationSpeed = 90;
		ring.rotaionAxis = "z";
		RotateObject16 flag = Make("flag", level.transform, 3, 4, 100).AddComponent<RotateObject16>();
		flag.rotationSpeed = 180;
		flag.rotaionAxis = "y";
		positonObject bar = Make("bar", level.transform, -3, 1, 65).AddComponent<positonObject>();
		bar.positionSpeed = 40;
		bar.positionAxis = "x";
		// The level is deactivated after all its children exist, so none of their scripts wake on
		// load.
		return Inactive(level);
	}
}
