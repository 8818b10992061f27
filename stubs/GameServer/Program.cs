// Stand-in for the game's web server (not rebuilt), on http://localhost:PORT/ (8080 by default).
// GET /history answers the rows of the JSON file named on the command line; POST /saveCoin keeps
// the coin for a player id. Usage: GameServer HISTORY.json [PORT]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Web;

public class GameServer {
	static readonly JsonSerializerOptions readable = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	readonly HttpListener listener = new HttpListener();
	readonly string historyFile;
	public readonly Dictionary<string, int> coins = new Dictionary<string, int>();

	public static void Main(string[] args) {
		int port = args.Length > 1 ? int.Parse(args[1]) : 8080;
		GameServer server = new GameServer(args[0], port);
		Console.WriteLine("game server stand-in on http://localhost:" + port + "/");
		server.Serve();
	}

	public GameServer(string historyFile, int port) {
		this.historyFile = historyFile;
		listener.Prefixes.Add("http://localhost:" + port + "/");
		listener.Start();
	}

	/// <summary>Answers requests until Stop.</summary>
	public void Serve() {
		while (listener.IsListening) {
			HttpListenerContext context;
			try {
				context = listener.GetContext();
			} catch (HttpListenerException) {
				return;
			}
			string answer = Answer(context.Request);
			byte[] body = System.Text.Encoding.UTF8.GetBytes(answer);
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	public void Stop() {
		listener.Stop();
	}

	string Answer(HttpListenerRequest request) {
		string path = request.Url.AbsolutePath;
		if (request.HttpMethod == "GET" && path == "/history") {
			return new JsonObject { ["result"] = "1", ["message"] = "history", ["data"] = JsonNode.Parse(File.ReadAllText(historyFile)) }.ToJsonString(readable);
		}
		if (request.HttpMethod == "POST" && path == "/saveCoin") {
			var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
			int id, coin;
			if (!int.TryParse(form["id"], out id) || !int.TryParse(form["coin"], out coin)) {
				return Result("0", "id and coin must be whole numbers");
			}
			coins[form["id"]] = coin;
			Console.WriteLine("saved coin " + coin + " for id " + id);
			return Result("1", "coin saved");
		}
		return Result("0", "not found");
	}

	static string Result(string result, string message) {
		return new JsonObject { ["result"] = result, ["message"] = message }.ToJsonString(readable);
	}
}
