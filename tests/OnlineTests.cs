// The result screen, online registration, top 5 and the players list.
public class OnlineTests {
	// Held still at the start of an elimination race, the player goes out last 20 s after the start.
	static string[] RaceThen(params string[] commands) =>
		new[] { "load intro", "load elimination", "touch 100 100", "wait 24.5", "release", "wait 0.1" }.Concat(commands).ToArray();

	[Fact]
	public void ResultPaysStoresTheBestTimeSendsTheChallengeAndRestarts() {
		using var server = new Server();
		// Ann and Bob each visit the menu once first, so the server knows both devices before
		// Ann's challenge.
		var ann = new Device(server);
		var bob = new Device(server);
		ann.Run("pref alias Ann", "load menuscene", "wait 0.1");
		bob.Run("pref alias Bob", "load menuscene", "wait 0.1");
		ann.Run("pref ischallenge 1", $"pref OpponentUUID {bob.id}", "pref OpponentName Bob", "pref OpponentLapTime 30");
		// The 20 s race shows as 00:00:20 and beats the best time of 10000 stored by the intro, so
		// besttime becomes 20. It also pays 1000 onto the starting 10000, giving 11000.
		string result = ann.Run(RaceThen("show playertime", "show playername", "show challengetext", "pref money", "pref besttime",
			"click restart", "wait 0.1", "show racemanager", "show start"));
		Assert.Contains("playertime: shown, text \"00:00:20\"", result);
		Assert.Contains("playername: shown, text \"Ann\"", result);
		Assert.Contains("Successfully challenged\nBob with\n Lap-Time of 00:00:20", result);
		Assert.Contains("money = 11000", result);
		Assert.Contains("besttime = 20", result);
		Assert.Contains("racemanager: not in the scene", result);
		Assert.Contains("start: shown", result);

		// On Bob's side, Ann's challenge counts as new, and her 20 s run is a row in his top 5.
		string bobs = bob.Run("load menuscene", "wait 0.1", "show notification", "load top5", "wait 0.1", "show names", "show besttimes");
		Assert.Contains("notification: shown, text \"1 new challenges.\"", bobs);
		Assert.Contains("names: shown, rows \"Ann\", position", bobs);
		Assert.Contains("besttimes: shown, rows \"00:00:20\", position", bobs);

		// a phone that writes 20,5 for 20.5 still sends and reads the times with a point
		var cy = new Device(server) { locale = "de_DE.UTF-8" };
		cy.Run("pref alias Cy", "load menuscene", "wait 0.1");
		// Prepend puts each command at the front, so ischallenge 1 runs first, then the opponent
		// id, then the race.
		cy.Run(RaceThen().Prepend($"pref OpponentUUID {bob.id}").Prepend("pref ischallenge 1").ToArray());
		Assert.Contains($"\"from\":\"{cy.id}\",\"to\":\"{bob.id}\",\"score\":\"20.", server.Post($"getChallenge.php?UUID={bob.id}"));
		Assert.Contains("besttimes: shown, rows \"00:00:20\", \"00:00:00\", position", cy.Run("load top5", "wait 0.1", "show besttimes"));

		// With no server the race still ends, but the result screen must say that the challenge
		// was not sent.
		var offline = new Device();
		offline.Run("pref ischallenge 1", "pref OpponentUUID x", "pref OpponentLapTime 30");
		Assert.Contains("Please check\n internet connection.\n Challenge not send", offline.Run(RaceThen("show challengetext")));
	}

	[Fact]
	public void ResultStoresTheAcceptedChallengesWinOrLossAndOnlyABetterBestTime() {
		using var server = new Server();
		var bob = new Device(server);
		server.Post("challenge.php", ("from", "a1"), ("to", bob.id), ("score", "30"), ("name", "Ann"));
		server.Post("challenge.php", ("from", "c1"), ("to", bob.id), ("score", "10"), ("name", "Cy"));
		// Bob accepts challenges here (ischallenge 0), with a best time of 15 and no wins or
		// losses yet.
		bob.Run("load intro", "pref besttime 15", "pref ischallenge 0", "pref win 0", "pref loose 0");
		// Challenge 1 from Ann scored 30, and Bob's 20 beats it, so it is stored as won. His best
		// time stays 15 because 20 is not better.
		string won = bob.Run(RaceThen("pref besttime").Prepend("pref OpponentLapTime 30").Prepend("pref challengeid 1").ToArray());
		// Challenge 2 from Cy scored 10, and Bob's 20 loses to it, so it is stored as lost.
		bob.Run(RaceThen().Prepend("pref OpponentLapTime 10").Prepend("pref challengeid 2").ToArray());
		Assert.Contains("besttime = 15", won);
		string challenges = server.Post($"getChallenge.php?UUID={bob.id}");
		Assert.Contains("\"id\":\"1\",\"from\":\"a1\",\"to\":\"" + bob.id + "\",\"score\":\"30\",\"name\":\"Ann\",\"win\":\"1\",\"lost\":\"0\"", challenges);
		Assert.Contains("\"name\":\"Cy\",\"win\":\"0\",\"lost\":\"1\"", challenges);
	}

	[Fact]
	public void FirstMenuVisitRegistersTheDeviceAndALaterOneFindsIt() {
		using var server = new Server();
		var ann = new Device(server);
		string first = ann.Run("pref alias Ann", "load menuscene", "wait 0.1");
		// On a first visit with no gcmregistration pref, the log shows the GCMRe step. The server
		// then holds the device under its id, with an email made from that id.
		Assert.Contains("GCMRe ", first);
		Assert.Contains("WWW Ok!: ok", first);
		Assert.Contains($"\"UID\":\"{ann.id}\",\"NAME\":\"Ann\",\"email\":\"{ann.id}@mail.test\"", server.Post($"isPlayerExcist.php?UUID={ann.id}"));

		// On a second visit the server already has this device, so it is not registered again.
		string later = ann.Run("load menuscene", "wait 0.1");
		Assert.Contains("user exists", later);
		Assert.DoesNotContain("WWW Ok!", later);

		var known = new Device(server);
		// A stored gcmregistration skips the GCMRe step, but a device new to the server is still
		// registered.
		string registered = known.Run("pref gcmregistration r1", "pref alias Cy", "load menuscene", "wait 0.1");
		Assert.DoesNotContain("GCMRe", registered);
		Assert.Contains("WWW Ok!: ok", registered);
	}

	[Fact]
	public void TopFiveAndPlayersListShowTheOtherPlayersRows() {
		using var server = new Server();
		var ann = new Device(server);
		var bob = new Device(server);
		ann.Run("pref alias Ann", "load menuscene", "wait 0.1");
		bob.Run("pref alias Bob", "load menuscene", "wait 0.1");
		// Ann's best time of 75.5 s must show as 00:01:15, that is 1 minute and 15 s with the half
		// second dropped.
		server.Post("setHighScore.php", ("uid", ann.id), ("score", "75.5"));
		string lists = bob.Run("load top5", "wait 0.1", "show names", "show besttimes", "show loader", "load challenges", "wait 0.1", "show names");
		// Each names line is cut before " (", so only the rows are compared. Both the top 5 and
		// the challenges list must hold Ann alone, without Bob himself.
		Assert.Equal(new[] { "names: shown, rows \"Ann\", position", "names: shown, rows \"Ann\", position" },
			Device.Shown(lists, "names").Select(l => l[..l.IndexOf(" (")]));
		Assert.Contains("besttimes: shown, rows \"00:01:15\", position", lists);
		Assert.Contains("loader: hidden", lists);
	}
}
