// Stand-in for the game's web server: the endpoints the scripts call, routed by file name, with the
// players and challenges kept in memory. Start it with --urls http://127.0.0.1:5080 and point
// http_proxy at it; the scripts' own addresses then reach it.
using System.Globalization;

var players = new List<Dictionary<string, string>>();
var challenges = new List<Dictionary<string, string>>();
var app = WebApplication.Create(args);

app.Map("/{**path}", async (HttpContext context) => {
	var query = context.Request.Query;
	var form = context.Request.HasFormContentType ? await context.Request.ReadFormAsync() : null;
	string Field(string key) => form?[key].ToString() ?? "";
	float Time(Dictionary<string, string> p) => float.Parse(p["highscore"], CultureInfo.InvariantCulture) is var t && t > 0 ? t : float.MaxValue;
	var ranked = players.OrderBy(Time).Select(p => new[] { "UID", "NAME", "highscore" }.ToDictionary(k => k, k => p[k]));
	lock (players) switch (Path.GetFileName(context.Request.Path.Value)) {
		case "isPlayerExcist.php":
			return Results.Json(players.Where(p => p["UID"] == query["UUID"]));
		case "setPlayerData.php":
			players.RemoveAll(p => p["UID"] == Field("uid"));
			players.Add(new() { ["UID"] = Field("uid"), ["NAME"] = Field("name"), ["email"] = Field("email"), ["gcm"] = Field("gcm"), ["highscore"] = Field("score") });
			return Results.Text("ok");
		case "playerData.php":
			return Results.Json(ranked.ToList());
		case "getTop5.php":
			return Results.Json(ranked.Take(5).ToList());
		case "getChallenge.php":
			return Results.Json(challenges.Where(c => c["to"] == query["UUID"]));
		case "challenge.php":
			challenges.Add(new() { ["id"] = (challenges.Count + 1).ToString(), ["from"] = Field("from"), ["to"] = Field("to"),
				["score"] = Field("score"), ["name"] = Field("name"), ["win"] = "0", ["lost"] = "0" });
			return Results.Text("ok");
		case "setWin.php":
			foreach (var c in challenges.Where(c => c["id"] == Field("uid"))) { c["win"] = Field("win"); c["lost"] = Field("lost"); }
			return Results.Text("ok");
		case "setHighScore.php":
			foreach (var p in players.Where(p => p["UID"] == Field("uid"))) p["highscore"] = Field("score");
			return Results.Text("ok");
		default:
			return Results.NotFound();
	}
});
app.Run();
