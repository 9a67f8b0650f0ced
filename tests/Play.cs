global using Xunit;
using System.Diagnostics;
using System.Globalization;
using System.Net.Sockets;
using System.Text.RegularExpressions;

// A phone running the example: typed commands in, what the game prints out. Each device keeps its own
// storage; without a server its requests are refused at once.
public class Device {
	public readonly string id = "d" + Guid.NewGuid().ToString("N")[..8];
	readonly int port;
	// the phone's language and number format
	public string locale = "C.UTF-8";

	public Device(Server server = null) { port = server?.port ?? 1; }

	public string Run(params string[] commands) {
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll")) {
			RedirectStandardInput = true, RedirectStandardOutput = true
		};
		start.Environment["DEVICE_ID"] = id;
		start.Environment["DEVICE_EMAIL"] = id + "@mail.test";
		start.Environment["PLAYERPREFS"] = Path.Combine(Path.GetTempPath(), id + ".json");
		start.Environment["http_proxy"] = "http://127.0.0.1:" + port;
		start.Environment["LC_ALL"] = locale;
		using var game = Process.Start(start);
		game.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
		game.StandardInput.Close();
		string output = game.StandardOutput.ReadToEnd();
		game.WaitForExit();
		return output;
	}

	// The lines that `show NAME` printed, in order.
	public static string[] Shown(string output, string name) =>
		output.Split('\n').Where(l => l.StartsWith(name + ": ")).ToArray();

	// The number after a word in a shown line, e.g. Number(line, "speed") or Number(line, "text \"").
	public static float Number(string line, string word) =>
		float.Parse(Regex.Match(line, Regex.Escape(word) + @" ?\(?(-?[\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
}

// The server stand-in on a port of its own, for one test.
public sealed class Server : IDisposable {
	static int next = 5300 + Environment.ProcessId % 1000;
	public readonly int port = Interlocked.Increment(ref next);
	readonly Process process;

	public Server() {
		process = Process.Start(new ProcessStartInfo("dotnet", $"{Path.Combine(AppContext.BaseDirectory, "Server.dll")} --urls http://127.0.0.1:{port}") {
			RedirectStandardOutput = true
		});
		process.OutputDataReceived += (s, e) => { };
		process.BeginOutputReadLine();
		for (int i = 0; i < 100; i++) {
			try { using var probe = new TcpClient("127.0.0.1", port); return; }
			catch (SocketException) { Thread.Sleep(100); }
		}
	}

	// What another device would send or read: a GET without fields, else a POST.
	public string Post(string file, params (string, string)[] fields) {
		using var client = new HttpClient();
		string url = $"http://127.0.0.1:{port}/game/{file}";
		return fields.Length == 0 ? client.GetStringAsync(url).Result
			: client.PostAsync(url, new FormUrlEncodedContent(fields.Select(f => KeyValuePair.Create(f.Item1, f.Item2)))).Result.Content.ReadAsStringAsync().Result;
	}

	public void Dispose() { process.Kill(); process.Dispose(); }
}
