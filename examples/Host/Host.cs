// Console host that plays the engine's part for the scripts in src/: it builds each scene in code
// (objects and inspector values only; art is blank), runs the frame loop and takes input typed on
// standard input, one command a line. See README.md for the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps the state of one console session: the open level, which objects have had Awake and Start,
/// and the values last reported, so each report prints only what changed.
/// </summary>
public class Host {
	/// <summary>
	/// Name of the open scene; Do compares it with Application.loadedLevelName to notice that a
	/// script asked for another level.
	/// </summary>
	public string level = "";
	/// <summary>
	/// Objects that have had Awake and OnEnable, and objects that have had Start; Clear empties
	/// both so a new scene's objects get them again.
	/// </summary>
	readonly HashSet<GameObject> awake = new HashSet<GameObject>(), started = new HashSet<GameObject>();
	readonly Dictionary<string, Action> scenes;
	/// <summary>
	/// Copy of PlayerPrefs at the last report, so only keys that are new or changed get printed.
	/// </summary>
	Dictionary<string, object> saved = new Dictionary<string, object>();
	/// <summary>
	/// Named getters added by the scene builders; Report evaluates them in the order they were
	/// added.
	/// </summary>
	List<KeyValuePair<string, Func<object>>> watches = new List<KeyValuePair<string, Func<object>>>();
	/// <summary>
	/// Text last printed for each watch.
	/// </summary>
	readonly Dictionary<string, string> watched = new Dictionary<string, string>();
	/// <summary>
	/// On-screen listing last printed.
	/// </summary>
	string shown = "";

	public static void Main() {
		Host host = new Host();
		// The first scene opens before any input is read, so its output comes first.
		Console.Write(host.Do("scene mainMenu"));
		string line;
		// Stops at end of input or once Application.isQuitting is set, whether by the quit command
		// or by a script; the Do call that saw it has already printed quit.
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
			Console.Write(host.Do(line));
	}

	public Host() {
		scenes = new Dictionary<string, Action> {
			{ "mainMenu", MainMenu }, { "modes", Modes }, { "championship", Championship }, { "garage", Garage },
			{ "choseTrack", ChoseTrack }, { "race", Race }, { "loading", Race }, { "freeride", Race }, { "selectCar", SelectCar }
		};
		// The scene list, prefs, axes, time, platform and level name are static and shared by
		// every Host, so each new Host resets them to begin a clean session.
		Clear();
		PlayerPrefs.DeleteAll();
		Input.axes.Clear();
		Time.time = 0;
		Time.timeScale = 1;
		// Scripts that read Application.platform see an Android device.
		Application.platform = RuntimePlatform.Android;
		Application.isQuitting = false;
		Application.loadedLevelName = "";
	}

	/// <summary>Runs one command and returns what it printed.</summary>
	public string Do(string line) {
		// Everything written to the console during the command, by the host or by scripts, is
		// captured and returned; the finally restores the real writer even when the command
		// throws.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			// Runs of spaces are ignored, so "click  10   20" equals "click 10 20".
			Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			// A script that loads a level only changes Application.loadedLevelName; the new scene
			// is built here, after the command's frames and before the report.
			if (Application.loadedLevelName != level)
				Open(Application.loadedLevelName);
			Report();
		} catch (Exception e) {
			// A missing argument, an unparsable number or an exception from a script ends the
			// command with one error line, skips the report and keeps the session going.
			Console.WriteLine("error: " + e.Message);
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	void Run(string[] word) {
		// An empty line becomes "" and falls to the default case, which prints the command list.
		switch (word.Length == 0 ? "" : word[0]) {
			case "click":
				// GUI.click lasts one frame; Frame clears it at its end.
				GUI.click = new Vector2(Number(word[1]), Number(word[2]));
				Frame();
				break;
			case "touch":
			case "hold":
				Vector2 point = new Vector2(Number(word[1]), Number(word[2]));
				// One touch, Began for touch and Stationary for hold; Frame empties Input.touches
				// afterwards.
				Input.touches = new[] { new Touch { phase = word[0] == "touch" ? TouchPhase.Began : TouchPhase.Stationary, position = point } };
				// Handlers on every active TBTap or TBLongPress are raised before the frame runs,
				// with finger 0; a tap passes a count of 1.
				if (word[0] == "touch")
					foreach (TBTap tap in All<TBTap>())
						tap.RaiseTap(0, point, 1);
				else
					foreach (TBLongPress press in All<TBLongPress>())
						press.RaiseLongPress(0, point);
				Frame();
				break;
			case "key":
				// Case-insensitive, so "key escape" adds KeyCode.Escape; the key counts as pressed
				// for one frame, and an unknown name throws and is reported as an error.
				Input.keysDown.Add(Enum.Parse<KeyCode>(word[1], true));
				Frame();
				break;
			case "axis":
				// Frame does not clear axes; a value stays until the next axis command for that
				// name.
				Input.axes[word[1]] = Number(word[2]);
				Frame();
				break;
			case "frames":
				// Stops once a script asks for another level, so no frame runs in the old scene
				// after that: "frames 100" with a level load on the third frame runs three.
				for (int i = int.Parse(word[1]); i > 0 && Application.loadedLevelName == level; i--)
					Frame();
				break;
			case "trigger":
			case "leave":
				// The first active object of that name with a Collider; First throws when there is
				// none, which is reported as an error.
				GameObject trigger = GameObject.scene.First(g => g.activeSelf && g.name == word[1] && g.GetComponent<Collider>() != null);
				// The name head goes to the trailer, every other name to the race's current car.
				GameObject receiver = word[1] == "head" ? All<TrailerControl>().First().gameObject : All<mainSceneScript>().First().currentVhicle;
				receiver.SendMessage(word[0] == "trigger" ? "OnTriggerEnter" : "OnTriggerExit", trigger.GetComponent<Collider>());
				Frame();
				break;
			case "hit":
				GameObject car = All<mainSceneScript>().First().currentVhicle;
				// The contact is the car's position raised by HEIGHT, default 0: "hit 12 0.5"
				// gives relative velocity (0, 0, 12) and a contact 0.5 above the car.
				Vector3 contact = car.transform.position + new Vector3(0, word.Length > 2 ? Number(word[2]) : 0, 0);
				car.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 0, Number(word[1])), contacts = new[] { new ContactPoint { point = contact } } });
				Frame();
				break;
			case "pref":
				// Whole numbers are stored as ints, other numbers as floats, the rest as strings:
				// "5000" is an int, "0.5" a float, "bob" a string; only the first word of the
				// value is used.
				if (int.TryParse(word[2], out int whole))
					PlayerPrefs.SetInt(word[1], whole);
				else if (float.TryParse(word[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float real))
					PlayerPrefs.SetFloat(word[1], real);
				else
					PlayerPrefs.SetString(word[1], word[2]);
				break;
			case "scene":
				Open(word[1]);
				break;
			case "quit":
				// Only sets the flag; Report prints quit and Main's loop ends.
				Application.isQuitting = true;
				break;
			default:
				Console.WriteLine("commands: click X Y | touch X Y | hold X Y | key K | axis NAME V | frames N | trigger NAME | leave NAME | hit SPEED [HEIGHT] | pref KEY VALUE | scene NAME | quit");
				break;
		}
	}

	/// <summary>
	/// Invariant culture, so a dot is the decimal sign whatever the machine's locale.
	/// </summary>
	static float Number(string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	public static IEnumerable<T> All<T>() {
		// Only active objects count, each giving its first component of type T; the result is
		// copied so callers may add or remove objects while walking it.
		return GameObject.scene.Where(g => g.activeSelf && g.GetComponent<T>() != null).Select(g => g.GetComponent<T>()).ToArray();
	}

	/// <summary>As the engine runs a frame: Awake and OnEnable, then Start, once for each new object; then the updates and the GUI.</summary>
	public void Frame() {
		// Repeats until no active object lacks Awake, so objects made during Awake or OnEnable
		// wake in the same frame; an inactive object waits for a frame in which it is active.
		for (GameObject[] fresh; (fresh = GameObject.scene.Where(g => g.activeSelf && !awake.Contains(g)).ToArray()).Length > 0;) {
			foreach (GameObject g in fresh) {
				awake.Add(g);
				g.SendMessage("Awake", null);
				g.SendMessage("OnEnable", null);
			}
		}
		// HashSet.Add is false for an object already started, so Start runs once per object per
		// scene; objects made during Start are outside this snapshot.
		foreach (GameObject g in GameObject.scene.ToArray())
			if (g.activeSelf && started.Add(g))
				g.SendMessage("Start", null);
		// Emptied before OnGUI so the list Report prints holds only this frame's buttons.
		GUI.buttons.Clear();
		// Each message reaches every object before the next message; each pass takes a fresh
		// snapshot, so objects made in an earlier pass get later messages, and the g check skips
		// objects destroyed mid-pass.
		foreach (string message in new[] { "Update", "FixedUpdate", "LateUpdate", "OnGUI" })
			foreach (GameObject g in GameObject.scene.ToArray())
				if (g && g.activeSelf)
					g.SendMessage(message, null);
		// Clicks, touches and key presses last one frame.
		GUI.click = null;
		Input.touches = new Touch[0];
		Input.keysDown.Clear();
		// With timeScale 0 the clock stands still.
		Time.time += Time.deltaTime * Time.timeScale;
	}

	void Clear() {
		// OnDisable goes to every object, active or not; SendMessage skips disabled behaviours.
		foreach (GameObject g in GameObject.scene.ToArray())
			g.SendMessage("OnDisable", null);
		GameObject.scene.Clear();
		awake.Clear();
		started.Clear();
		// Watches read the old scene's objects, so they go with it; saved and shown stay, so the
		// next report compares across the change.
		watches.Clear();
		watched.Clear();
	}

	/// <summary>Opens the scene a script or the person asked for, or says there is none.</summary>
	void Open(string name) {
		// An unknown name is reported and Application.loadedLevelName is set back, so Do does not
		// try the same name again.
		if (!scenes.ContainsKey(name)) {
			Console.WriteLine("no scene " + name + ": staying in " + level);
			Application.loadedLevelName = level;
			return;
		}
		Console.WriteLine("level: " + name);
		Clear();
		// loading builds the race scene under the name race; freeride builds it too but keeps its
		// own name. Setting Application.loadedLevelName as well leaves Do no pending change.
		level = Application.loadedLevelName = name == "loading" ? "race" : name;
		scenes[name]();
		// One frame at once, so Awake, Start and the first OnGUI run before the report.
		Frame();
	}

	void Report() {
		// A boxed int 5 and a float 5 do not count as equal here, so a changed type is printed.
		foreach (KeyValuePair<string, object> pair in PlayerPrefs.values)
			if (!saved.ContainsKey(pair.Key) || !saved[pair.Key].Equals(pair.Value))
				Console.WriteLine("saved " + pair.Key + " = " + pair.Value);
		saved = new Dictionary<string, object>(PlayerPrefs.values);
		if (Application.isQuitting)
			Console.WriteLine("quit");
		// Pictures with a zero-sized pixelInset are left out; the listing prints only when it
		// differs as a whole from the last one.
		string now = string.Concat(All<GUITexture>().Where(t => t.pixelInset.width > 0 && t.pixelInset.height > 0).Select(t => "\n  picture " + t.name + " " + t.GetScreenRect())
			.Concat(GUI.buttons.Select(b => "\n  button " + b)));
		if (now != shown)
			Console.WriteLine("on screen:" + now);
		shown = now;
		// Each watch prints only when its text changed; one that throws ends the report with an
		// error line, and the watches after it are not checked that time.
		foreach (KeyValuePair<string, Func<object>> watch in watches) {
			string value = Convert.ToString(watch.Value(), CultureInfo.InvariantCulture);
			if (!watched.ContainsKey(watch.Key) || watched[watch.Key] != value)
				Console.WriteLine(watch.Key + ": " + value);
			watched[watch.Key] = value;
		}
		// GUI texts print at every report, not only on change, while any active one exists.
		string texts = string.Join(" | ", All<GUIText>().Select(t => t.name + " " + t.text));
		if (texts != "")
			Console.WriteLine("texts: " + texts);
	}

	void Watch(string name, Func<object> value) {
		watches.Add(new KeyValuePair<string, Func<object>>(name, value));
	}

	/// <summary>
	/// active false builds an object that Frame leaves alone until a script activates it.
	/// </summary>
	static GameObject Obj(string name, string tag = "Untagged", bool active = true) {
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name) where T : Component, new() {
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>A prefab is kept out of the scene; only its clones take part.</summary>
	static GameObject Prefab(GameObject g) {
		// Outside the scene list it gets no messages and All never finds it; clones join the list
		// as any new GameObject does.
		GameObject.scene.Remove(g);
		return g;
	}

	static GUITexture Picture(string name, bool active = true) {
		GUITexture picture = Add<GUITexture>(name);
		// Centred on the screen; pixelInset stays zero, so Report lists it only once a script
		// gives it a size.
		picture.transform.position = new Vector3(0.5f, 0.5f, 0);
		picture.gameObject.SetActive(active);
		return picture;
	}

	static GUIStyle Style(string name) {
		return new GUIStyle { name = name };
	}

	static GameObject Trigger(string name, bool active = true) {
		// The name doubles as the tag.
		GameObject g = Obj(name, name, active);
		g.AddComponent<Collider>();
		return g;
	}

	static T[] Blank<T>(string name, int count) where T : UnityEngine.Object, new() {
		// Blank<AudioClip>("crash", 3) gives clips named crash 0, crash 1 and crash 2.
		return Enumerable.Range(0, count).Select(i => new T { name = name + " " + i }).ToArray();
	}

	void MainMenu() {
		mainMenuScript menu = Add<mainMenuScript>("main menu");
		menu.mainTexture = Picture("background");
		menu.freeRideButton = Style("free ride");
		menu.quickRaceButton = Style("quick race");
		menu.optionsButton = Style("options");
		menu.exitButton = Style("exit");
		menu.loadingEffect = Obj("loading effect");
		Watch("loading effect shown", () => menu.loadingEffect.activeSelf);
	}

	void Modes() {
		modesMenuScript modes = Add<modesMenuScript>("modes menu");
		modes.mainTexture = Picture("background");
		modes.buttonBack = Style("back");
		modes.buttonFreeRide = Style("free ride");
		modes.buttonPoliceMadness = Style("police madness");
		modes.buttonCampaign = Style("campaign");
		modes.buttonIsComingSoon = Style("coming soon");
	}

	void Championship() {
		champMainScript champ = Add<champMainScript>("championship menu");
		champ.mainTexture = Picture("background");
		champ.newChampionship = Picture("new");
		champ.continueChamp = Picture("continue");
		champ.buttonPrev = Picture("back");
		champ.newChampSplash = Picture("new championship?");
		champ.buttonYes = Picture("yes");
		champ.buttonNo = Picture("no");
	}

	void Garage() {
		changeCarScript garage = Add<changeCarScript>("garage");
		// Four car prefabs; carPrices and carLocked hold one entry per car in the same order.
		garage.cars = Enumerable.Range(1, 4).Select(i => Prefab(Obj("car" + i))).ToArray();
		garage.carPrices = new[] { 0, 2000, 4000, 6000 };
		garage.carLocked = new[] { 0, 1, 1, 1 };
		garage.buttonLeft = Style("left");
		garage.buttonRight = Style("right");
		garage.buttonPrev = Style("prev");
		garage.buttonNext = Style("next");
		garage.buttonBuy = Style("buy");
		garage.buttonYes = Style("yes");
		garage.buttonNo = Style("no");
		garage.buttonOK = Style("ok");
		garage.mainTexture = Picture("top bar");
		garage.buyItTexture = Picture("buy this car?", false);
		garage.notEnoughTexture = Picture("not enough money", false);
		garage.lockedText = Add<GUIText>("lock");
		garage.carPrice = Add<GUIText>("price");
		garage.playerMoneyText = Add<GUIText>("money");
		garage.neededMoneyText = Obj("needed money");
		garage.circle = Obj("pedestal");
		Watch("shown car", () => garage.currentVhicle.name);
	}

	void ChoseTrack() {
		choseMapScript map = Add<choseMapScript>("track choice");
		map.scenes = new GUITexture[0];
		map.mainTexture = Picture("background");
		map.buttonBack = Style("back");
		// Twenty track buttons, matched by index with twenty open and twenty locked textures.
		map.tracks = Enumerable.Range(0, 20).Select(i => Style("track " + i)).ToArray();
		map.trackOpenTexture = Blank<Texture2D>("open", 20);
		map.trackCloseTexture = Blank<Texture2D>("locked", 20);
	}

	void Race() {
		mainSceneScript race = Add<mainSceneScript>("race");
		race.timeToWin = 30;
		race.nextTrack = "track1";
		GameObject sparks = Prefab(Obj("sparks"));
		sparks.AddComponent<destroySkidmark>().lifeTime = 1;
		// One inactive fire and one smoke object, shared by all four cars.
		GameObject fire = Obj("fire", active: false), smoke = Obj("smoke", active: false);
		// Components added below travel with each clone; Instantiate points a clone's references
		// to its own object at the copy, while sparks, fire and smoke stay shared.
		race.vehicles = Enumerable.Range(1, 4).Select(i => Prefab(Obj("car" + i, "Player"))).ToArray();
		foreach (GameObject car in race.vehicles) {
			CarControl control = car.AddComponent<CarControl>();
			control.human = true;
			control.sparks = sparks;
			control.fire = fire;
			control.smoke = smoke;
			car.AddComponent<CarDynamics>();
			car.AddComponent<MobileCarController>();
			car.AddComponent<Rigidbody>().drag = 0.01f;
			car.AddComponent<crashSounds>().sounds = Blank<AudioClip>("crash", 3);
		}
		race.playerResps = new[] { Obj("spawn 1"), Obj("spawn 2") };
		// The first spawn stays at the origin, the second sits 5 units along x.
		race.playerResps[1].transform.position = new Vector3(5, 0, 0);
		race.botCars = new GameObject[0];
		race.skidmarks = Prefab(Obj("skidmarks")).AddComponent<Skidmarks>();
		race.start = Trigger("Start");
		race.finish = Trigger("Finish");
		// Start leads to this checkpoint, which starts inactive, and it leads to Finish.
		GameObject checkpoint = Trigger("checkpoint", false);
		race.start.AddComponent<checkPointScript>().checkPoints = new[] { checkpoint };
		checkpoint.AddComponent<checkPointScript>().checkPoints = new[] { race.finish };
		// No field refers to mud or jeep2open; they exist for the trigger command to find.
		Trigger("mud");
		Trigger("jeep2open");
		race.buttonHandbrake = Picture("handbrake");
		race.buttonUp = Picture("throttle");
		race.buttonDown = Picture("brake");
		race.buttonLeft = Picture("left");
		race.buttonRight = Picture("right");
		race.buttonPause = Picture("pause");
		race.timerTexture = Picture("timer");
		race.pausedMenu = Picture("pause menu");
		race.pausePlayButton = Picture("play");
		race.pauseExitButton = Picture("exit");
		race.youLoose = Picture("you lost", false);
		race.looseMenu = Style("menu");
		race.looseRestart = Style("restart");
		race.youWin = Style("you won");
		race.carFound = Style("car found");
		race.speedText = Add<GUIText>("speed");
		race.timeText = Add<GUIText>("time");
		race.timeToWinText = Add<GUIText>("time to win");
		race.compas = Obj("compass");
		// Tagged MainCamera so Camera.main finds it; the second camera and the mini map start
		// disabled.
		race.camera = Obj("main camera", "MainCamera");
		race.camera.AddComponent<Camera>();
		race.camera.AddComponent<CarCameras>();
		GameObject second = Obj("second camera");
		second.AddComponent<Camera>().enabled = false;
		race.camera.AddComponent<cameraControl>().cameras = new[] { race.camera, second };
		GameObject miniMap = Obj("mini map");
		miniMap.AddComponent<Camera>().enabled = false;
		miniMap.AddComponent<miniMapCameraControl>();
		GameObject music = Obj("music");
		music.AddComponent<AudioSource>();
		music.AddComponent<musicScript>().musicClips = Blank<AudioClip>("song", 3);
		Obj("ads").AddComponent<interstitialAdScript>();
		TrailerControl trailer = Add<TrailerControl>("trailer");
		trailer.gameObject.AddComponent<Rigidbody>();
		trailer.support = Obj("support leg");
		trailer.supportLength = 0.3f;
		trailer.wColAll = new[] { Add<WheelCollider>("trailer wheel 1"), Add<WheelCollider>("trailer wheel 2") };
		trailer.COM = Obj("trailer centre of mass").transform;
		trailer.connectSound = new AudioClip { name = "connect" };
		trailer.cargoMass = 2000;
		// Target of "trigger head", which Run sends to the trailer.
		Trigger("head");
		GameObject marker = Obj("marker");
		// Ten units along z; a tap or long press raised by the host prints a line from its
		// handler.
		marker.transform.position = new Vector3(0, 0, 10);
		marker.AddComponent<MoveToFinger>();
		marker.AddComponent<TBTap>().OnTap += tap => Console.WriteLine("marker: tap");
		marker.AddComponent<TBLongPress>().OnLongPress += press => Console.WriteLine("marker: long press");
		Obj("finger gestures").AddComponent<FingerGestures>();
		Watch("car", () => race.currentVhicle.name);
		Watch("hit points", () => race.currentVhicle.GetComponent<CarControl>().hitPoints);
		Watch("drag", () => race.currentVhicle.GetComponent<Rigidbody>().drag);
		Watch("smoke", () => smoke.activeSelf);
		Watch("fire", () => fire.activeSelf);
		Watch("compass target", () => race.currentVhicle.GetComponent<CarControl>().target.name);
		Watch("camera", () => race.camera.GetComponent<cameraControl>().camNumber);
		Watch("mini map", () => miniMap.GetComponent<Camera>().enabled);
		Watch("time scale", () => Time.timeScale);
		Watch("music", () => music.GetComponent<AudioSource>().clip.name);
		Watch("trailer coupled", () => trailer.isConnected);
		// Rounded to two places so tiny changes do not print a new line every report.
		Watch("support leg height", () => Math.Round(trailer.support.transform.localPosition.y, 2));
		Watch("trailer input", () => trailer.inputTorque);
		Watch("trailer brakes", () => trailer.wColAll[0].brakeTorque);
		Watch("marker", () => marker.transform.position);
		// Counts the One shot audio objects that AudioSource.PlayClipAtPoint adds to the scene.
		Watch("sounds", () => GameObject.scene.Count(g => g.name == "One shot audio"));
	}

	void SelectCar() {
		GameObject[] cars = Enumerable.Range(1, 4).Select(i => Obj("car" + i)).ToArray();
		foreach (GameObject car in cars)
			car.transform.position = new Vector3(Array.IndexOf(cars, car) * 10, 0, 0);
		GameObject camera = Obj("camera", "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<setTargetCar>().cars = cars;
		camera.AddComponent<followTargetCar>();
		selectCarScript select = Add<selectCarScript>("car select");
		select.cars = cars;
		select.camera = camera.GetComponent<Camera>();
		Watch("camera follows", () => camera.GetComponent<followTargetCar>().target.name);
	}
}
