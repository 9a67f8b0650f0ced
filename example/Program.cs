// The engine's part: builds each scene's objects in code (blank placeholders for the art), reads the
// player's typed commands from standard input and runs the frames. README lists the commands and buttons.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// A scene's NGUI button: a tap sends its message to the target's method.
class Button : MonoBehaviour {
	/// <summary>
	/// Click sends the button's message to this GameObject, so every MonoBehaviour on it that has a
	/// method of that name gets the call.
	/// </summary>
	public GameObject target;
	public string method;
}

static partial class Program {
	// Where the menu's online buttons check the connection; http_proxy takes it to the server stand-in.
	const string server = "http://game.example/";
	/// <summary>
	/// The game time that all waits so far add up to. It is kept across commands, so a wait that
	/// stops short of its mark carries the remainder into the next wait.
	/// </summary>
	static float until;

	/// <summary>
	/// Each line is split on spaces and its first word picks the command. Numbers are parsed with
	/// the invariant culture, so "0.5" reads the same in every locale.
	/// </summary>
	static void Main() {
		Register();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			switch (w[0]) {
				// One frame runs right after the load, so the new scene has had a frame before the
				// next command is read.
				case "load": Engine.Load(w[1]); Engine.Frame(); break;
				case "click": Click(w[1], w.Length > 2 ? w[2] : null); break;
				// Only the sideways (x) part of the tilt is set; y and z stay 0.
				case "tilt": Input.acceleration = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), 0, 0); break;
				case "touch":
					// Any earlier touches are replaced by this one touch, held still at the given
					// screen point.
					Input.touches = new[] { new Touch { position = new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)), phase = TouchPhase.Stationary } };
					break;
				// The current touches keep their positions and are only marked Ended.
				case "release": Input.touches = Input.touches.Select(t => new Touch { position = t.position, phase = TouchPhase.Ended }).ToArray(); break;
				case "wait":
					// game time runs to where all the waits add up to, whole frames at a time
					for (until = Math.Max(until, Time.time) + float.Parse(w[1], CultureInfo.InvariantCulture); Time.time + Time.deltaTime / 2 < until;) Engine.Frame();
					break;
				case "show": Show(w[1]); break;
				case "pref":
					// A value may hold spaces: the words after the key are joined back with single
					// spaces, so runs of spaces shrink to one.
					if (w.Length > 2) PlayerPrefs.SetString(w[1], string.Join(" ", w.Skip(2)));
					else Console.WriteLine(w[1] + " = " + PlayerPrefs.GetString(w[1]));
					break;
				case "quit": return;
				default: Console.WriteLine("Unknown command: " + w[0]); break;
			}
		}
	}

	static void Click(string name, string arg) {
		GameObject g = GameObject.Find(name);
		Button button = g?.GetComponent<Button>();
		// A missing UIImageButton gives null, which is not false, so only a button that is present
		// and disabled refuses the tap.
		if (button == null || g.GetComponent<UIImageButton>()?.isEnabled == false) {
			Console.WriteLine(name + " can't be tapped");
			return;
		}
		// "on" or "true" is sent as the bool true, and "off" or "false" as false. Any other word
		// goes as a string, and a click with no word sends null. For example, "click nitro on"
		// calls setNitro(true).
		object value = arg == "on" || arg == "true" ? true : arg == "off" || arg == "false" ? false : arg;
		button.target.SendMessage(button.method, value);
	}

	static void Show(string name) {
		// The search runs over Engine.objects rather than GameObject.Find, so an object that is
		// inactive is still reported, and marked hidden.
		GameObject g = Engine.objects.FirstOrDefault(o => o.name == name);
		if (g == null) { Console.WriteLine(name + ": not in the scene"); return; }
		var parts = new List<string> { g.activeInHierarchy ? "shown" : "hidden" };
		UILabel label = g.GetComponent<UILabel>();
		UISlider slider = g.GetComponent<UISlider>();
		if (label != null) parts.Add(label.enabled ? "text \"" + label.text + "\"" : "label off");
		if (slider != null) parts.Add($"value {slider.sliderValue:0.00}");
		if (g.GetComponent<TextMesh>() is TextMesh mesh) parts.Add("text \"" + mesh.text + "\"");
		if (g.GetComponent<UIImageButton>() is UIImageButton button) parts.Add(button.isEnabled ? "enabled" : "disabled");
		if (g.GetComponent<Bike>() is Bike bike) parts.Add($"speed {bike.getSpeed():0} km/h, gear {bike.getCurrentGear()}, rpm {bike.getMotorRPM():0}, nitro {bike.getNitroLevel():0}");
		// The search reaches into the children because the race puts a rider's Animation two
		// levels below the bike's root.
		if (g.GetComponentInChildren<Animation>() is Animation animation) parts.Add("clip " + animation.playing);
		if (g.GetComponent<AudioSource>() is AudioSource sound) parts.Add($"sound {(sound.isPlaying ? "playing" : "off")}, volume {sound.volume:0.00}, pitch {sound.pitch:0.00}");
		if (g.GetComponent<MotionBlur>() is MotionBlur blur) parts.Add($"blur {(blur.enabled ? "on" : "off")} {blur.blurAmount:0.00}");
		if (g.GetComponent<MotorCamera>() is MotorCamera camera) parts.Add($"distance {camera.distance:0.00}");
		// These are child labels, such as the cells that OnlinePlayer.initialize places under a
		// table header.
		var rows = Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).GetComponent<UILabel>()).Where(l => l != null);
		if (rows.Any()) parts.Add("rows " + string.Join(", ", rows.Select(l => "\"" + l.text + "\"")));
		// Position and rotation are shown only for objects that are neither a label nor a slider.
		if (label == null && slider == null) parts.Add($"position {g.transform.position}, rotation {g.transform.rotation.eulerAngles}");
		Console.WriteLine(name + ": " + string.Join(", ", parts));
	}

	// Scene building

	static GameObject Obj(string name, string tag = null, GameObject parent = null, bool active = true) {
		GameObject g = new GameObject(name);
		if (tag != null) g.tag = tag;
		g.transform.parent = parent?.transform;
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Each call makes a new object that holds just this one component.
	/// </summary>
	static T Add<T>(string name, string tag = null, GameObject parent = null) where T : Component, new() => Obj(name, tag, parent).AddComponent<T>();

	static GameObject Label(string name, string tag = null, GameObject parent = null, bool active = true) {
		GameObject g = Obj(name, tag, parent, active);
		g.AddComponent<UILabel>();
		return g;
	}

	static GameObject Tap(string name, Component target, string method, GameObject parent = null) => Wire(Obj(name, null, parent), target, method);

	static GameObject Wire(GameObject g, Component target, string method) {
		Button b = g.AddComponent<Button>();
		b.target = target.gameObject;
		b.method = method;
		return g;
	}

	/// <summary>
	/// The button's own UIPlaySound is the target, so a tap calls its OnClick. The connection
	/// checker and error handler are looked up by name at build time. Only the main menu creates
	/// them, and it does so before its buttons; elsewhere they stay null, which is harmless because
	/// those buttons have no url.
	/// </summary>
	static void MenuButton(string name, string level, string url = null) {
		UIPlaySound b = Add<UIPlaySound>(name);
		Wire(b.gameObject, b, "OnClick");
		b.levelname = level;
		b.url = url;
		b.internetconnection = GameObject.Find("connection")?.GetComponent<CheckInternetConnection>();
		b.errorhandler = GameObject.Find("errorhandler")?.GetComponent<ErrorHandler>();
	}

	/// <summary>
	/// The UIImageButton lets UpgradeHandler disable the toggle, and a disabled toggle is then
	/// refused by Click.
	/// </summary>
	static T Toggle<T>(string name) where T : MonoBehaviour, new() {
		T t = Add<T>(name);
		t.gameObject.AddComponent<UIImageButton>();
		Wire(t.gameObject, t, "toggleclicked");
		return t;
	}

	static void Music() { Add<AudioSource>("music", "musiccontroller"); }

	static (GameObject, GameObject[], GameObject[]) Table() {
		// These inactive labels are the prefabs that OnlinePlayer.initialize copies under the
		// headers. The headers come in the order names, then best times, which matches its values
		// of name and time.
		GameObject[] prefabs = { Label("nameprefab", null, null, false), Label("timeprefab", null, null, false) };
		MenuButton("back", "menuscene");
		return (Obj("loader"), new[] { Obj("names"), Obj("besttimes") }, prefabs);
	}

	/// <summary>
	/// Each scene's builder is stored under its level name. The order inside a builder matters
	/// wherever a later line looks up an earlier object by name.
	/// </summary>
	static void Register() {
		Engine.scenes["intro"] = () => {
			Music();
			IntroController intro = Add<IntroController>("intro");
			intro.aliaspopup = Obj("aliaspopup");
			Tap("start", intro, "introcontroller");
		};
		Engine.scenes["menuscene"] = () => {
			Music();
			Label("aliasname", "aliasname");
			Add<MainMenuController>("mainmenu").notificationlabel = Label("notification");
			Add<ChallengeAcceptHandler>("challengeaccepthandler", "challengeaccepthandler");
			Add<ChallengeAcceptGCMHandler>("ChallengeAcceptGCMHandler");
			ErrorHandler errors = Add<ErrorHandler>("errorhandler");
			errors.errorpop = Obj("errorpop");
			Tap("errorclose", errors, "showErrorpop", errors.errorpop);
			Add<CheckInternetConnection>("connection");
			// These four buttons have no url, so they load their level without a connection check.
			foreach (string level in new[] { "garage", "upgrades", "circuit", "elimination" }) MenuButton(level, level);
			MenuButton("challenges", "challenges", server + "playerData.php");
			MenuButton("top5", "top5", server + "getTop5.php");
		};
		Engine.scenes["loading"] = () => {
			Add<LoadingScript>("loadingscript").progressloadslider = Add<UISlider>("progress").gameObject;
			Add<LoadingRotate>("loadingicon");
		};
		Engine.scenes["garage"] = () => {
			GarageController garage = Add<GarageController>("garagecontroller");
			garage.bikes = Enumerable.Range(0, 5).Select(i => Add<BikerGarageRotate>("bike" + i).gameObject).ToArray();
			garage.notcash = Obj("notcash");
			garage.ownedbike = Obj("ownedbike");
			// Each slider and label also carries its own name as its tag.
			foreach (string t in new[] { "sliderweight", "sliderrpm", "slidertorque", "sliderbraketorque" }) Add<UISlider>(t, t);
			foreach (string t in new[] { "valueweight", "valuerpm", "valuetorque", "valuebraketorque", "valueprice", "valuecash", "buyerror" }) Label(t, t);
			GameObject buy = Tap("buy", garage, "buybike");
			// The tag and the UIImageButton let the Buy button be disabled; a disabled Buy button
			// is refused by Click.
			buy.tag = "buybutton";
			buy.AddComponent<UIImageButton>();
			Tap("next", garage, "shownextbike");
			Tap("previous", garage, "showpreviousbike");
			MenuButton("back", "menuscene");
		};
		Engine.scenes["upgrades"] = () => {
			Label("money", "moneylabel");
			UpgradeHandler upgrades = Add<UpgradeHandler>("upgradehandler", "upgradehandler");
			upgrades.engineupgrade = Toggle<EngineUpgradeHandler>("engineupgrade");
			upgrades.firstposition = Toggle<FirstPositionHandler>("firstposition");
			upgrades.handling = Toggle<HandlingHandler>("handling");
			MenuButton("back", "menuscene");
		};
		Engine.scenes["challenges"] = () => {
			ChallengesListHandler list = Add<ChallengesListHandler>("challengeslist");
			(list.loader, list.tableheaders, list.onlineplayerprefabs) = Table();
		};
		Engine.scenes["top5"] = () => {
			ChallengeTopHandler top = Add<ChallengeTopHandler>("top5list");
			(top.loader, top.tableheaders, top.onlineplayerprefabs) = Table();
		};
		Engine.scenes["result"] = () => {
			ChallengeResultController result = Add<ChallengeResultController>("result");
			result.gameObject.AddComponent<AudioSource>();
			result.playername = Label("playername");
			result.challengetext = Label("challengetext");
			result.playertime = Label("playertime");
			Tap("restart", result, "restart");
		};
		// The argument becomes RaceManager.racetype: 0 for a circuit race, 1 for an elimination
		// race.
		Engine.scenes["circuit"] = () => Race(0);
		Engine.scenes["elimination"] = () => Race(1);
	}
}
