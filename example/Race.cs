// The race scenes (circuit and elimination): a rectangular track of points 12 m apart, the player's bike
// and three opponents at its start, the finish line with its enabler and wrong lines, the HUD and the camera.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static partial class Program {
	/// <summary>
	/// Every track point, trigger and rider sits at this same height.
	/// </summary>
	const float height = 20.4f;

	static Vector3 At(float x, float z) => new Vector3(x, height, z);

	// Corner 0 at the start; riding goes along +x, +z, -x, then -z back to the start.
	static Vector3[] Track() {
		var points = new List<Vector3>();
		for (int i = 0; i < 20; i++) points.Add(At(12 * i, 0));
		for (int i = 0; i < 10; i++) points.Add(At(240, 12 * i));
		for (int i = 0; i < 20; i++) points.Add(At(240 - 12 * i, 120));
		for (int i = 0; i < 10; i++) points.Add(At(0, 120 - 12 * i));
		return points.ToArray();
	}

	static GameObject Trigger(string name, Vector3 position, Vector3 size, bool active = true) {
		GameObject g = Obj(name, null, null, active);
		g.transform.position = position;
		Collider box = g.AddComponent<Collider>();
		box.isTrigger = true;
		box.size = size;
		return g;
	}

	// A bike's root with the rider's collider three levels below it, where the finish line looks.
	static GameObject Rider(string name, Vector3 position, out GameObject rider) {
		GameObject root = Obj(name);
		root.transform.position = position;
		// Facing -x means the bike faces away from its first stretch, which runs along +x.
		root.transform.forward = new Vector3(-1, 0, 0);
		// The chain runs root, then body, then rider, then ridercollider, so the collider sits
		// three levels below the root. The out parameter is the rider level.
		rider = Obj("rider", null, Obj("body", null, root));
		Add<CapsuleCollider>("ridercollider", null, rider);
		return root;
	}

	static void Race(int racetype) {
		// The track is set before any component's Start runs, so everything that reads it sees
		// this scene's points.
		NavMesh.track = Track();
		GameObject destination = Obj("destination");
		// The destination is the last point, (0, 12), just before the start.
		destination.transform.position = NavMesh.track.Last();

		GameObject hud = Obj("racemanager", "racemanager");
		HudController hudcontroller = hud.AddComponent<HudController>();
		RaceManager racemanager = hud.AddComponent<RaceManager>();
		racemanager.racetype = racetype;
		hudcontroller.nitrometer = Add<UISlider>("nitrometer").gameObject;
		hudcontroller.needle = Obj("needle");
		hudcontroller.labelspeed = Label("speed");
		hudcontroller.eliminationtimer = Label("eliminationtimer");
		hudcontroller.playereliminated = Label("playereliminated");
		hudcontroller.laptime = Label("laptime");
		hudcontroller.position = Label("position");
		hudcontroller.totalplayers = Label("totalplayers");
		hudcontroller.currentlap = Label("currentlap");
		hudcontroller.totallaps = Label("totallaps");
		hudcontroller.wrongwaysprite = Obj("wrongway");

		GameObject lights = Obj("startlightcontroller", "startlightcontroller");
		lights.AddComponent<StartLightController>().lights = new[] { Obj("light1", null, lights), Obj("light2", null, lights), Obj("light3", null, lights) };

		GameObject reset = Obj("bikeresethandler", "bikeresethandler");
		reset.transform.position = NavMesh.track[0];
		BikeResetHandler resethandler = reset.AddComponent<BikeResetHandler>();
		resethandler.destination = destination;
		GameObject wrong = Obj("wrongdirectionhandler", "wrongdirectionhandler");
		wrong.transform.position = NavMesh.track[0];
		wrong.AddComponent<WrongDirectionHandler>().destination = destination;

		// The finish line closes the lap between the last corner and the first; a wrong line on each side
		// of it keeps the finish line from counting the player's laps, which WrongDirectionHandler counts.
		Vector3 across = new Vector3(30, 10, 2);
		// The finish line starts inactive, and the enabler at the middle of the far side holds a
		// reference to it.
		GameObject finishline = Trigger("finishline", At(0, 6), across, false);
		finishline.AddComponent<FinishLine>();
		Trigger("wrongline", At(0, 9.5f), across).AddComponent<FinishLine>();
		Trigger("wrongline", At(0, 2.5f), across).AddComponent<FinishLine>();
		// This box is thin in x and 30 m in z, so it crosses the far side, which runs along -x at
		// z = 120.
		Trigger("finishlineenabler", At(120, 120), new Vector3(2, 10, 30)).AddComponent<FinishLineEnabler>().finishline = finishline;

		// The player starts 2 m along the first stretch.
		GameObject player = Rider("playerbike", At(2, 0), out GameObject playerrider);
		player.tag = "playerbike";
		Rigidbody body = player.AddComponent<Rigidbody>();
		body.mass = 25;
		body.drag = 0.8f;
		player.AddComponent<Bike>();
		BikerControl control = player.AddComponent<BikerControl>();
		player.AddComponent<BikerRaceProperties>().destination = destination;
		player.AddComponent<AudioSource>();
		// The Animator goes on the body, the rider's parent, and the Animation goes on the rider
		// itself.
		playerrider.transform.parent.gameObject.AddComponent<Animator>();
		playerrider.AddComponent<Animation>();
		MotorAnimation motoranimation = player.AddComponent<MotorAnimation>();
		motoranimation.player = playerrider.transform;
		AnimationClip Clip(string clip) => new AnimationClip { name = clip };
		motoranimation.animations = new MotorAnimation.Animations {
			stand = Clip("stand"), ride = Clip("ride"), right = Clip("right"), left = Clip("left"), back = Clip("back"), jump = Clip("jump")
		};
		control.bikerbody = playerrider.transform.parent;
		control.biketransform = player.transform;
		control.steerpoint = Obj("steerpoint", null, player).transform;
		// Because the root faces -x, a local offset of -1 in z puts the steer point 1 m ahead,
		// toward +x, the way the bike rides.
		control.steerpoint.localPosition = new Vector3(0, 0, -1);
		control.frontwheel = Obj("frontwheel", null, player);
		control.backwheel = Obj("backwheel", null, player);
		control.frontWheelcollider = Obj("frontwheelcollider", null, player);
		control.backWheelcollider = Obj("backwheelcollider", null, player);
		foreach (GameObject wheel in new[] { control.frontWheelcollider, control.backWheelcollider }) {
			// the wheels drive toward where the bike rides: opposite its forward
			wheel.transform.localRotation = Quaternion.Euler(0, 180, 0);
			wheel.AddComponent<WheelCollider>().radius = 0.3f;
		}
		control.brakelight = Obj("brakelight", null, player, false);
		control.switchGear = Add<AudioSource>("switchgear", null, player);
		control.particleaccel = Obj("particleaccel", null, player);
		control.particledrive = Obj("particledrive", null, player);
		control.nametext = Add<TextMesh>("nametext", null, player).gameObject;
		// This finds the ridercollider under the rider.
		control.bikecollider = playerrider.GetComponentInChildren<CapsuleCollider>();
		control.bikelights = new[] { Obj("taillight", null, player) };
		control.nitrosparticle = new[] { Obj("nitroflame", null, player) };
		control.mapmarker = Obj("mapmarker", null, player).transform;

		string[] names = { "Max", "Leo", "Sam" };
		// SteerBehaviour moves these many units each second. Around the 720 m lap that takes 60 s
		// at 12 and about 26 s at 28.
		float[] speeds = { 12, 20, 28 };
		// All three opponents line up 2 m short of the start, at z = -2.
		Vector3[] grid = { At(0, -2), At(4, -2), At(-2, -2) };
		for (int i = 0; i < 3; i++) {
			GameObject opponent = Rider("opponent" + (i + 1), grid[i], out _);
			BikerRaceProperties properties = opponent.AddComponent<BikerRaceProperties>();
			properties.playertype = BikerRaceProperties.Type.opponent;
			properties.destination = destination;
			properties.bikername = names[i];
			// Opponents have no Bike or Rigidbody; SteerBehaviour moves their transforms directly.
			opponent.AddComponent<SteerBehaviour>().speed = speeds[i];
		}

		GameObject camera = Obj("camera", "MainCamera");
		// The camera looks along +x, down the first stretch, and is tilted 10 degrees downward.
		camera.transform.rotation = Quaternion.Euler(10, 90, 0);
		camera.AddComponent<MotorCamera>().target = player.transform;
		camera.AddComponent<MotionBlur>();

		// With Click's "on" or "off", setNitro gets a bool.
		Tap("nitro", Add<InputController>("input"), "setNitro");
		Tap("reset", control, "resetbike");
	}
}
