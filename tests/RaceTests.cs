// Riding, the start, circuit and elimination races, opponents, wrong way, bike reset.
public class RaceTests {
	/// <summary>
	/// Waits 4.5 seconds, which TheLightsCountDownThenEveryoneGoes shows is past the third light
	/// (3.1 s) and late enough that every bike has left the grid.
	/// </summary>
	const string go = "wait 4.5";

	// Rides the track by tapping reset every quarter second: the bike goes on from the nearest corner
	// toward the next.
	public static string[] AlongTheTrack(float seconds) =>
		Enumerable.Repeat(new[] { "wait 0.25", "click reset" }, (int)(seconds * 4)).SelectMany(c => c).ToArray();

	static float Speed(string line) => Device.Number(line, "speed");
	/// <summary>
	/// The pattern takes in the first rotation component "0.00," so the capture is the second one,
	/// e.g. "rotation (0.00, -90.00, …" gives -90; if the first component prints as anything else
	/// the match is empty and float.Parse throws.
	/// </summary>
	static float Heading(string line) => Device.Number(line, "rotation (0.00,");

	[Fact]
	public void RidingAcceleratesBrakesSteersAndTakesNitro() {
		string ride = new Device().Run("load intro", "load circuit", go, "show playerbike", "wait 2", "show playerbike", "show needle", "show camera",
			"touch 100 100", "wait 0.5", "show brakelight", "show playerbike", "release", "wait 3",
			"show playerbike", "tilt 0.3", "wait 1", "show playerbike", "tilt -0.3", "wait 1", "show playerbike", "tilt 0", "wait 1",
			"show nitrometer", "show playerbike", "click nitro on", "wait 1", "show nitrometer", "show playerbike", "show camera", "click nitro off", "wait 1", "show nitrometer");
		// Snapshots in order: 0 at the start, 1 after 2 s of riding, 2 after braking, 3 after
		// coasting, 4 tilted right, 5 tilted left, 6 before nitro, 7 with nitro on.
		string[] bike = Device.Shown(ride, "playerbike");
		Assert.True(Speed(bike[1]) > Speed(bike[0]) && Device.Number(bike[1], "gear") > 1, bike[1]);
		// The capture here is the third rotation component, the needle's swing after 2 s of
		// acceleration.
		Assert.True(Device.Number(Device.Shown(ride, "needle")[0], "rotation (0.00, 0.00,") < -50);
		Assert.Contains("brakelight: shown", ride);
		// Holding a touch for 0.5 s brakes the bike from its bike[1] speed to a standstill.
		Assert.Equal(0, Speed(bike[2]));
		Assert.Contains("clip right", bike[4]);
		Assert.Contains("clip left", bike[5]);
		Assert.True(Heading(bike[4]) > Heading(bike[3]) && Heading(bike[5]) < Heading(bike[4]), string.Join("\n", bike));
		string[] nitro = Device.Shown(ride, "nitrometer");
		// nitro[0] is before nitro, nitro[1] after a second on, nitro[2] after a second off: the
		// meter drains while in use and refills afterwards.
		Assert.True(Device.Number(nitro[1], "value") < Device.Number(nitro[0], "value") && Device.Number(nitro[2], "value") > Device.Number(nitro[1], "value"));
		Assert.True(Speed(bike[7]) > Speed(bike[6]) + 20, bike[7]);
		string[] camera = Device.Shown(ride, "camera");
		// camera[0] is taken before nitro and camera[1] with it on: the camera moves from 4 to 5
		// units behind, within 0.05.
		Assert.Equal(4, Device.Number(camera[0], "distance"), 0.05);
		Assert.Equal(5, Device.Number(camera[1], "distance"), 0.05);

		string[] timed = { "load intro", "load circuit", go, "wait 1", "show playerbike" };
		var upgraded = new Device();
		// The pref lands in this device's own PLAYERPREFS file, so the next Run on the same device
		// starts upgraded.
		upgraded.Run("pref isengineupgrade 1");
		Assert.True(Speed(upgraded.Run(timed)) > Speed(new Device().Run(timed)));

		// a tilt held when the race loads is the phone's level
		string held = new Device().Run("tilt 0.3", "load intro", "load circuit", go, "wait 2", "show playerbike");
		// With the held tilt taken as level, the heading stays at the grid's -90 (±0.5) after 2 s.
		Assert.Equal(-90, Heading(held), 0.5);
	}

	[Fact]
	public void TheLightsCountDownThenEveryoneGoes() {
		// Timeline from load: light1 is hidden at 0 s and shown at 1.1 s while light2 is still
		// hidden, light3 is shown at 3.1 s with the bikes still on the grid, and by 4.5 s they
		// have moved.
		string start = new Device().Run("load circuit", "show light1", "wait 1.1", "show light1", "show light2", "wait 2", "show light3",
			"show playerbike", "show opponent3", "wait 1.4", "show playerbike", "show opponent3");
		Assert.StartsWith("light1: hidden", Device.Shown(start, "light1")[0]);
		Assert.StartsWith("light1: shown", Device.Shown(start, "light1")[1]);
		Assert.StartsWith("light2: hidden", Device.Shown(start, "light2")[0]);
		Assert.StartsWith("light3: shown", Device.Shown(start, "light3")[0]);
		Assert.Contains("position (2.00, 20.40, 0.00)", Device.Shown(start, "playerbike")[0]);
		Assert.Contains("position (-2.00, 20.40, -2.00)", Device.Shown(start, "opponent3")[0]);
		Assert.DoesNotContain("position (2.00, 20.40, 0.00)", Device.Shown(start, "playerbike")[1]);
		Assert.DoesNotContain("position (-2.00, 20.40, -2.00)", Device.Shown(start, "opponent3")[1]);
	}

	[Fact]
	public void CircuitRaceCountsLapsAndPositionsAndEndsWithThePlayersLastLap() {
		string race = new Device().Run(new[] { "load intro", "pref alias Ann", "load circuit", "wait 5", "show position",
			"wait 1", "show position", "show totallaps", "show totalplayers" }.Concat(AlongTheTrack(20)).Concat(new[] { "show currentlap", "show laptime" })
			.Concat(AlongTheTrack(20)).Concat(new[] { "show currentlap", "show playertime", "show playername", "pref LapTime" })
			.Concat(new[] { "click restart", "wait 0.1", "load circuit", "wait 6" }).Concat(AlongTheTrack(20)).Append("show currentlap").ToArray());
		string[] position = Device.Shown(race, "position");
		Assert.Equal("position: shown, text \"2\"", position[0]);
		Assert.Equal("position: shown, text \"1\"", position[1]);
		Assert.Contains("totallaps: shown, text \"/2\"", race);
		Assert.Contains("totalplayers: shown, text \"/4\"", race);
		// The second read falls after 40 s of riding, when the race has ended and the counter is
		// gone; the third shows that restart and a fresh load begin again at lap 1.
		Assert.Equal(new[] { "currentlap: shown, text \"1\"", "currentlap: not in the scene", "currentlap: shown, text \"1\"" },
			Device.Shown(race, "currentlap"));
		Assert.Contains("laptime: shown, text \"00:00:2", race);
		Assert.Contains("playername: shown, text \"Ann\"", race);
		// "pref LapTime" prints "LapTime = N"; the optional space in Number's pattern skips the
		// gap before N.
		float laptime = Device.Number(race, "LapTime =");
		Assert.InRange(laptime, 25, 42);
		// The timer text shows whole seconds, so a saved 31.7 must appear as 00:00:31.
		Assert.Contains($"playertime: shown, text \"00:00:{(int)laptime}\"", race);
	}

	[Fact]
	public void EliminationPutsTheLastRiderOutEveryTwentySeconds() {
		// Racing starts at 4.5 s, so at 12 s the first elimination is 12.5 s away and the timer
		// reads 12; the check at 24.6 s falls just after that first elimination.
		string race = new Device().Run("load elimination", go, "wait 7.5", "show eliminationtimer", "wait 12.6", "show playereliminated",
			"show opponent1", "show opponent2", "show totalplayers", "wait 20", "show playertime", "pref LapTime");
		Assert.Contains("eliminationtimer: shown, text \"12\"", race);
		Assert.Contains("playereliminated: shown, text \"Player Max Eliminated\"", race);
		Assert.Contains("opponent1: hidden", race);
		Assert.Contains("opponent2: shown", race);
		Assert.Contains("totalplayers: shown, text \"/3\"", race);
		// At 44.6 s after load the race clock is at 40.1 s, printed as 00:00:40.
		Assert.Contains("playertime: shown, text \"00:00:40\"", race);

		// Eliminations at 20, 40 and 60 s take out the three opponents, so a rider who keeps
		// moving is alone at one minute.
		string won = new Device().Run(new[] { "load elimination", "wait 4" }.Concat(AlongTheTrack(61)).Concat(new[] { "show playertime" }).ToArray());
		Assert.Contains("playertime: shown, text \"00:01:00\"", won);
	}

	[Fact]
	public void OpponentsRideTheCornersLapAfterLap() {
		string ride = new Device().Run("load circuit", go, "wait 8", "show opponent3", "wait 4", "show opponent3", "wait 15", "show opponent3");
		string[] opponent = Device.Shown(ride, "opponent3");
		// Readings at 12.5, 16.5 and 31.5 s: first on the z = 0 side, then on the x = 240 side,
		// then back on z = 0 on a later lap.
		Assert.Matches(@"position \(\d+\.\d\d, 20.40, 0.00\)", opponent[0]);
		Assert.Matches(@"position \(240.00, 20.40, \d+\.\d\d\)", opponent[1]);
		Assert.Matches(@"position \(\d+\.\d\d, 20.40, 0.00\)", opponent[2]);
	}

	[Fact]
	public void RidingBackOverTheStartShowsWrongWayAndTakesALapBack() {
		string wrong = new Device().Run("load intro", "load circuit", "wait 5", "show wrongway", "touch 100 100", "tilt 1", "wait 3", "tilt 0", "release", "wait 4",
			"show wrongway", "show position", "show currentlap");
		Assert.Contains("wrongway: hidden", wrong);
		Assert.Contains("wrongway: shown", wrong);
		Assert.Contains("position: shown, text \"-\"", wrong);
		// Crossing the start line backwards drops the lap count to -1 and the position to "-".
		Assert.Contains("currentlap: shown, text \"-1\"", wrong);
	}

	[Fact]
	public void ResetPutsTheBikeOnTheNearestCornerFacingTheNext() {
		// Half a second at full tilt steers the bike off the z = 0 line; reset puts it back on
		// that line at an even whole x, facing -90.
		string reset = new Device().Run("load intro", "load circuit", go, "tilt 1", "wait 0.5", "tilt 0", "wait 1", "show playerbike", "click reset", "show playerbike");
		string[] bike = Device.Shown(reset, "playerbike");
		Assert.DoesNotMatch(@"position \(\d+\.00, 20.40, 0.00\)", bike[0]);
		Assert.Matches(@"position \(\d*[02468]\.00, 20.40, 0.00\), rotation \(0.00, -90.00", bike[1]);
	}
}
