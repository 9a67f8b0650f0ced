// The intro, main menu, menu buttons, garage, upgrades.
public class MenuTests {
	[Fact]
	public void IntroStoresTheStartingValuesOnceAndAsksForTheAliasFirst() {
		// Both runs use this one device, so the second run checks what the intro does when it
		// loads over prefs that already exist.
		var phone = new Device();
		string first = phone.Run("load intro", "pref money", "pref currentbike", "pref besttime", "pref sensitivty", "show music",
			"click start", "show aliaspopup", "wait 3", "show aliaspopup");
		Assert.Contains("money = 10000", first);
		Assert.Contains("currentbike = 0", first);
		Assert.Contains("besttime = 10000", first);
		Assert.Contains("sensitivty = 2", first);
		Assert.Contains("music: shown, sound playing, volume 0.50", first);
		// Skip(1) leaves the lines after the first aliaspopup line. Each must still read shown, so
		// the popup is still up after the 3 s wait.
		Assert.All(Device.Shown(first, "aliaspopup").Skip(1), l => Assert.StartsWith("aliaspopup: shown", l));

		// Set before the intro loads, money 500 must survive the load, so the starting values are
		// written only once. With the alias Ann set, the welcome appears instead of the popup.
		// Start is read 1.9 s after the tap and the welcome 2.1 s after it.
		string later = phone.Run("pref alias Ann", "pref money 500", "load intro", "pref money", "click start", "wait 1.9", "show start", "wait 0.2", "show aliasname");
		Assert.Contains("money = 500", later);
		Assert.Contains("start: shown", later);
		Assert.Contains("aliasname: shown, text \"Welcome, Ann\"", later);
	}

	[Fact]
	public void MenuWelcomesShowsTheAdsAndCountsNewChallengesOrSaysNoInternet() {
		using var server = new Server();
		var phone = new Device(server);
		// Two challenges go to this device. setWin.php then gives the second one a result, since
		// ids follow the order of posting, as the first gets id 1 in OnlineTests. So only 1 counts
		// as new.
		server.Post("challenge.php", ("from", "x1"), ("to", phone.id), ("score", "80"), ("name", "Bob"));
		server.Post("challenge.php", ("from", "x2"), ("to", phone.id), ("score", "90"), ("name", "Cy"));
		server.Post("setWin.php", ("uid", "2"), ("win", "1"), ("lost", "0"));
		string menu = phone.Run("pref alias Ann", "load menuscene", "wait 0.1", "show aliasname", "show notification", "pref airpushad");
		Assert.Contains("aliasname: shown, text \"Welcome, Ann\"", menu);
		Assert.Contains("Ad wall shown", menu);
		Assert.Contains("Interstitial ad loaded", menu);
		Assert.Contains("notification: shown, text \"1 new challenges.\"", menu);
		Assert.Contains("airpushad = 1", menu);

		// A device made without a server has no connection, and the menu must report it in the
		// notification.
		Assert.Contains("notification: shown, text \"No Internet\"", new Device().Run("load menuscene", "wait 0.1", "show notification"));
	}

	[Fact]
	public void OnlineButtonsCheckTheConnectionAndGoThroughTheLoadingScreen() {
		using var server = new Server();
		// At 0.02 s a frame, 0.06 s is three frames, so the loading screen must be part way, at
		// 0.25 or 0.50. The top 5 list must be up 0.16 s after the tap.
		string online = new Device(server).Run("load menuscene", "click top5", "show errorpop", "wait 0.06", "show progress", "wait 0.1", "show names");
		Assert.Matches("progress: shown, value 0.(25|50)", online);
		Assert.Contains("errorpop: hidden", online);
		Assert.Contains("names: shown", online);

		// Offline, the challenges button raises the error popup and no list scene loads. The
		// garage button still loads, as the cash value shows.
		string offline = new Device().Run("load menuscene", "click challenges", "wait 0.1", "show errorpop", "show names",
			"click errorclose false", "show errorpop", "click garage", "wait 0.2", "show valuecash");
		Assert.Equal(new[] { "errorpop: shown", "errorpop: hidden" }, Device.Shown(offline, "errorpop").Select(l => l.Split(',')[0]));
		Assert.Contains("names: not in the scene", offline);
		Assert.Contains("valuecash: shown, text \"$", offline);
	}

	[Fact]
	public void GarageBrowsesWithWrapAndBuysWithTheOwnedBikeRefunded() {
		// Previous from bike 0 wraps to bike 4, which costs $60000 against the starting 10000, so
		// buy is disabled and the money is unchanged. Next wraps back to the owned bike 0. With
		// 30000, buying bike 1 leaves 14500, which is 30000 less its price plus the refund for
		// bike 0.
		string garage = new Device().Run("load intro", "load garage", "show bike0", "click previous", "show bike4", "show bike0",
			"show valueprice", "show valueweight", "show notcash", "show buy", "click buy", "pref money",
			"click next", "show bike0", "show ownedbike", "pref money 30000", "click next", "show buy", "click buy",
			"pref money", "show ownedbike", "show valuecash", "show valueprice", "pref currentbike", "wait 1", "show bike1");
		Assert.Contains("bike4: shown", garage);
		Assert.Contains("bike0: hidden", garage);
		Assert.Contains("valueprice: shown, text \"$60000\"", garage);
		Assert.Contains("valueweight: shown, text \"430\"", garage);
		Assert.Contains("notcash: shown", garage);
		Assert.Contains("buy: shown, disabled", garage);
		Assert.Contains("buy can't be tapped", garage);
		Assert.Contains("money = 10000", garage);
		// Takes the second word of each ownedbike line with its comma removed; it must read shown
		// both at bike 0 and after bike 1 is bought.
		Assert.Equal(new[] { "shown", "shown" }, Device.Shown(garage, "ownedbike").Select(l => l.Split(' ')[1].TrimEnd(',')));
		Assert.Contains("buy: shown, enabled", garage);
		Assert.Contains("money = 14500", garage);
		Assert.Contains("valuecash: shown, text \"$14500\"", garage);
		Assert.Contains("currentbike = 1", garage);
		// The number after "rotation (0.00," in bike1's line must not be 0, so the bike turned
		// during the 1 s wait.
		Assert.NotEqual(0, Device.Number(Device.Shown(garage, "bike1")[0], "rotation (0.00,"));
	}

	[Fact]
	public void UpgradesChargeAndRefundAndCantBeTickedWithoutTheMoney() {
		var phone = new Device();
		// One tap charges 1500 and sets the flag, taking the shown money from 10000 to $8500. The
		// next tap refunds it to $10000 and clears the flag.
		string upgrades = phone.Run("load intro", "load upgrades", "click engineupgrade", "pref money", "click engineupgrade", "show money",
			"pref isengineupgrade", "click engineupgrade", "show money", "pref isengineupgrade");
		Assert.Contains("money = 10000", upgrades);
		Assert.Equal(new[] { "money: shown, text \"$8500\"", "money: shown, text \"$10000\"" }, Device.Shown(upgrades, "money"));
		Assert.Contains("isengineupgrade = 1", upgrades);
		Assert.Contains("isengineupgrade = 0", upgrades);

		// With only 2000, ticking first position leaves too little for handling, which stays
		// disabled. Unticking refunds the money back to 2000 and enables handling again.
		string poor = phone.Run("pref money 2000", "load upgrades", "click firstposition", "click firstposition", "pref isfirst",
			"show handling", "click handling", "show firstposition", "click firstposition", "pref money", "show handling");
		Assert.Contains("isfirst = 1", poor);
		Assert.Contains("handling: shown, disabled", poor);
		Assert.Contains("handling can't be tapped", poor);
		Assert.Contains("firstposition: shown, enabled", poor);
		Assert.Contains("money = 2000", poor);
		Assert.Contains("handling: shown, enabled", poor);
	}
}
