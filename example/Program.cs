// The start: plays the engine's part. It builds each scene's objects as its scene file would, then reads
// commands from standard input (see README.md) that feed touches and the car's velocity and run frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Acts as the engine for the example and the tests: it holds the scene builders and turns each
/// command line into input, frames or reflection calls on the live scripts.
/// </summary>
public static class Program {
	/// <summary>
	/// Touches collect here between run commands. A run hands them all to Input.touches and then
	/// clears them, so each touch lasts exactly one run command.
	/// </summary>
	static List<Touch> fingers = new List<Touch>();

	/// <summary>
	/// Error messages unwrap InnerException because the set and call commands go through
	/// reflection, which wraps a script's own exception in a TargetInvocationException.
	/// </summary>
	public static void Main () {
		// Must come before any LoadLevel, because LoadLevel builds only names found in
		// Engine.scenes and quietly builds nothing for any other name.
		Register();
		Application.LoadLevel("title");
		string line;
		while((line = Console.ReadLine()) != null){
			try { Run(line); }
			catch(Exception e){ Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
		}
	}

	public static void Register () {
		Engine.scenes["title"] = Title;
		Engine.scenes["factory3"] = Factory3;
		Engine.scenes["garage"] = Garage;
		// This scene holds only the LoadScreen, which jumps on its first frame to the level stored
		// in the level pref.
		Engine.scenes["loadscreen"] = () => new GameObject("Loading").AddComponent<LoadScreen>();
	}

	static void Title () {
		GameObject ads = new GameObject("Ads");
		ads.AddComponent<GoogleAdsTest>();
		ads.AddComponent<Survive>();
		GameObject start = new GameObject("Start");
		StartTouch touch = start.AddComponent<StartTouch>();
		// The background spans the full 800-pixel stub width and 480 pixels of height, so the
		// tests' title tap at 400, 240 lands inside it.
		touch.background = Button("background", start, new Rect(0, 0, Screen.width, 480));
		touch.text = Text("text", start);
		touch.text.text = "Tap to start";
		touch.text.gameObject.AddComponent<Animation>();
	}

	static void Factory3 () {
		// A prefab stays out of Engine.objects, so its scripts never run. CarSpawner's Awake
		// copies it into the scene, and that copy is the car that Car() and the velocity, hit and
		// clear commands act on.
		GameObject car = Engine.Prefab("Car");
		car.AddComponent<Rigidbody>().mass = 1200;
		car.AddComponent<CarDynamics>();
		car.AddComponent<MobileCarController>();
		car.AddComponent<AerodynamicResistance>();
		car.AddComponent<SoundController>();
		GameObject gui = new GameObject("GUI");
		ScoreListener score = gui.AddComponent<ScoreListener>();
		score.overallscr = Text("overallscr", gui);
		score.overallscr_black = Text("overallscr_black", gui);
		score.currentscr = Text("currentscr", gui);
		score.currentscr_black = Text("currentscr_black", gui);
		score.kmh_ = Text("kmh_", gui);
		score.kmh_black = Text("kmh_black", gui);
		RoundOver round = new GameObject("RoundOver").AddComponent<RoundOver>();
		round.gui = gui;
		// RoundOver's panel and its texts are children, so they are active only while the
		// roundover object and its parents are active.
		round.roundover = Child("roundover", round.gameObject);
		round.myscore = Text("myscore", round.roundover);
		round.prize = Text("prize", round.roundover);
		round.highestscore = Text("highestscore", round.roundover);
		// Covers x 300 to 500 and y 100 to 180. The tests' continue tap at 350, 120 falls inside
		// it.
		round.continue_button = Button("continue_button", round.roundover, new Rect(300, 100, 200, 80));
		// This board name appears in the leaderboard line that the stub Social prints.
		round.leaderboardid = "factory3-board";
		// These two objects are found only by name. The round-over test expects both to be gone
		// once the round ends.
		new GameObject("DashBoard");
		new GameObject("Pause Menu");
		// Added last, so CarSpawner's Update sees the frame's final score.
		GameObject spawner = new GameObject("Spawner");
		spawner.AddComponent<CarSpawner>().carprefab = car;
		// Covers x 0 to 200 and y 0 to 200, so a touch at 100, 100 presses it.
		spawner.AddComponent<Controller>().leftButton = Button("leftButton", gui, new Rect(0, 0, 200, 200));
	}

	static void Garage () {
		GameObject garage = new GameObject("Garage");
		CarInstantiate cars = garage.AddComponent<CarInstantiate>();
		// Index 0 is the Coupe and index 1 is the Sedan. The garage tests derive their prices and
		// stats from these numbers.
		cars.carprefab = new CarStats[] { Car("Coupe", 20000, 1200, 200, 250), Car("Sedan", 12345, 1400, 150, 220) };
		garage.AddComponent<menu>();
		garage.AddComponent<Money>().text = Text("money", garage);
		Performance performance = garage.AddComponent<Performance>();
		performance.stagetext = Text("stagetext", garage);
		performance.performanceprice = Text("performanceprice", garage);
		performance.performance_text = Text("performance_text", garage);
		performance.handling_text = Text("handling_text", garage);
		performance.weight_text = Text("weight_text", garage);
		performance.performance = Child("performance", garage).AddComponent<GUITexture>();
		performance.handling = Child("handling", garage).AddComponent<GUITexture>();
	}

	/// <summary>
	/// Sets the rigidbody mass and stats.weight to the same value, so the instantiated car starts
	/// at its listed weight unless a stored weight pref overrides it.
	/// </summary>
	static CarStats Car (string name, int price, float weight, float hp, float nm) {
		GameObject car = Engine.Prefab(name);
		car.AddComponent<Rigidbody>().mass = weight;
		CarStats stats = car.AddComponent<CarStats>();
		stats.price = price;
		stats.weight = weight;
		stats.hp = hp;
		stats.nm = nm;
		return stats;
	}

	static GameObject Child (string name, GameObject parent) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>
	/// The text starts empty. Its owner fills it in later, and Show prints it.
	/// </summary>
	static GUIText Text (string name, GameObject parent) => Child(name, parent).AddComponent<GUIText>();

	/// <summary>
	/// The area becomes pixelInset, which GUITexture.HitTest checks touches against. Show also
	/// prints its width as a bar width.
	/// </summary>
	static GUITexture Button (string name, GameObject parent, Rect area) {
		GUITexture button = Child(name, parent).AddComponent<GUITexture>();
		button.texture = new Texture();
		button.pixelInset = area;
		return button;
	}

	/// <summary>
	/// The first word picks the command and the rest are its arguments. A missing argument or a bad
	/// number throws, and Main prints the error and reads on.
	/// </summary>
	public static void Run (string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0) return;
		switch(words[0]){
		case "load": Application.LoadLevel(words[1]); break;
		// The phase must match a TouchPhase name exactly, for example Ended or Stationary.
		case "touch": fingers.Add(new Touch { position = new Vector2(Number(words[1]), Number(words[2])), phase = Enum.Parse<TouchPhase>(words[3]) }); break;
		case "run":
			// Every frame of this run sees the same touches. For example, run 3 shows one tap on
			// three frames in a row.
			Input.touches = fingers.ToArray();
			for(int i = 0; i < int.Parse(words[1]); i++) Engine.Frame();
			Input.touches = new Touch[0];
			fingers.Clear();
			break;
		// Sets the velocity directly, with no force applied, on the first active rigidbody.
		case "velocity": Car().velocity = new Vector3(Number(words[1]), Number(words[2]), Number(words[3])); break;
		// Every MonoBehaviour on the car gets the message, including SoundController, which sets
		// its collision flag.
		case "hit": Car().gameObject.SendMessage("OnCollisionEnter"); break;
		case "clear": Car().gameObject.SendMessage("OnCollisionExit"); break;
		case "set":
			// Looks up the script by its type name, then a public field by name, and converts the
			// text with the invariant culture. For example, set CarSpawner countdown 2 stores the
			// int 2.
			UnityEngine.Object script = Script(words[1]);
			FieldInfo field = script.GetType().GetField(words[2]);
			field.SetValue(script, Convert.ChangeType(words[3], field.FieldType, CultureInfo.InvariantCulture));
			break;
		case "call":
			script = Script(words[1]);
			// Only public methods with no parameters can be called this way.
			script.GetType().GetMethod(words[2]).Invoke(script, null);
			break;
		case "show": Show(); break;
		default: Console.WriteLine("unknown command: " + words[0]); break;
		}
	}

	/// <summary>
	/// Returns null when no active rigidbody exists, so the car commands then fail with an error
	/// line.
	/// </summary>
	static Rigidbody Car () => UnityEngine.Object.FindObjectOfType(typeof(Rigidbody)) as Rigidbody;

	static float Number (string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// Type names resolve in the assembly that holds StartTouch, meaning the game's scripts. A type
	/// that is not present in the scene gives the error below.
	/// </summary>
	static UnityEngine.Object Script (string type) =>
		UnityEngine.Object.FindObjectOfType(typeof(StartTouch).Assembly.GetType(type)) ?? throw new Exception("no " + type + " in this scene");

	/// <summary>
	/// Prints enabled texts on active objects, then the width of every active GUITexture, buttons
	/// included, and finally every stored pref.
	/// </summary>
	static void Show () {
		foreach(GameObject g in Engine.objects){
			GUIText text = g.GetComponent<GUIText>();
			GUITexture bar = g.GetComponent<GUITexture>();
			if(g.activeInHierarchy && text != null && text.enabled) Console.WriteLine(g.name + ": " + text.text);
			if(g.activeInHierarchy && bar != null) Console.WriteLine(g.name + " width: " + bar.pixelInset.width.ToString(CultureInfo.InvariantCulture));
		}
		foreach(KeyValuePair<string, object> pref in PlayerPrefs.values)
			Console.WriteLine("pref " + pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
	}
}
