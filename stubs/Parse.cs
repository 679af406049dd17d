// Stand-in for the Parse SDK and the game's Parse backend: users by Facebook id, their stats, challenges
// and the random queue live in the JSON file PARSE_DATA (default parse-data.json), re-read and written
// back under a file lock on every call, so two runs (two players) share it. Cloud functions reply
// {"Success":...} or {"Error":n,"Message":...}. Tasks complete on another thread, as the SDK's do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseUser
	{
		/// <summary>
		/// Held only in memory for this run, whereas the Parse SDK keeps the signed-in user on disk
		/// between launches.
		/// </summary>
		public static ParseUser CurrentUser { get; internal set; }
		public string ObjectId { get; internal set; }
		internal string FacebookId;
	}

	public static class ParseFacebookUtils
	{
		/// <summary>
		/// The access token and expiration are ignored, and the user is found or created by
		/// Facebook id alone, with none of the token check the SDK's login relies on.
		/// </summary>
		public static Task<ParseUser> LogInAsync (string userId, string accessToken, DateTime expiration)
		{
			return UnityEngine.EngineHost.Track (Task.Run (() => ParseUser.CurrentUser = new ParseUser { FacebookId = userId,
				ObjectId = Backend.Run (d => (string)Backend.User (d, userId)["ObjectId"]) }), true);
		}

		public static bool IsLinked (ParseUser user)
		{
			return user.FacebookId != null;
		}
	}

	public static class ParseCloud
	{
		/// <summary>
		/// The result is always the backend's reply as a JSON string cast to T, so any T other than
		/// string or object fails inside the task; the SDK decodes the function's result into T
		/// instead.
		/// </summary>
		public static Task<T> CallFunctionAsync<T> (string name, IDictionary<string, object> parameters)
		{
			ParseUser user = ParseUser.CurrentUser;
			return UnityEngine.EngineHost.Track (Task.Run (() => (T)(object)Backend.Call (name, user, parameters)), true);
		}
	}

	public class ParsePushNotificationEventArgs : EventArgs
	{
		public string StringPayload { get; internal set; }
	}

	public static class ParsePush
	{
		/// <summary>
		/// Nothing in this stub raises this event, so subscribers never get a push, unlike with the
		/// SDK.
		/// </summary>
		public static event EventHandler<ParsePushNotificationEventArgs> ParsePushNotificationReceived;
	}

	// The game's cloud functions. Status is from the caller's side: 1 challenged and not played,
	// 2 challenged someone who has not played, 3 both played.
	static class Backend
	{
		static readonly object fileLock = new object ();
		static readonly string[] resultKeys = { "Player1Score", "Player1Accuracy", "Player1Reflex", "Player2Score", "Player2Accuracy", "Player2Reflex" };

		delegate JsonObject CloudFunction (JsonObject data, string me, IDictionary<string, object> p);

		static readonly Dictionary<string, CloudFunction> functions = new Dictionary<string, CloudFunction> {
			["SaveStats"] = (d, me, p) => {
				JsonObject u = User (d, me);
				if (!string.IsNullOrEmpty (p["Name"] as string)) {
					u["Name"] = (string)p["Name"];
				}
				foreach (string k in new[] { "Level", "GamesWon", "Emoji" }) {
					u[k] = Node (p[k]);
				}
				return Ok (true);
			},
			["GetStats"] = (d, me, p) => {
				JsonObject stats = new JsonObject ();
				foreach (object id in (IEnumerable<object>)p["Ids"]) {
					if (d["Users"][id.ToString ()] is JsonObject u) {
						stats[id.ToString ()] = Stats (u);
					}
				}
				return Ok (stats);
			},
			["CreateChallenge"] = (d, me, p) => {
				string opponent = p["OpponentId"].ToString ();
				JsonObject u = User (d, opponent);
				if ((string)u["Name"] == "") {
					u["Name"] = p["OpponentName"] as string ?? "";
				}
				return Ok (NewChallenge (d, me, opponent, p));
			},
			["RandomQueueCreate"] = (d, me, p) => {
				string id = NewChallenge (d, me, null, p);
				d["RandomQueue"].AsArray ().Add (id);
				return Ok (id);
			},
			// Takes the oldest queued match of someone else: the caller becomes its second player.
			["RandomQueueFind"] = (d, me, p) => {
				JsonArray queue = d["RandomQueue"].AsArray ();
				JsonNode found = queue.FirstOrDefault (id => (string)d["Challenges"][(string)id]["Player1"] != me);
				if (found == null) {
					return Ok (null);
				}
				string challengeId = (string)found;
				queue.Remove (found);
				d["Challenges"][challengeId]["Player2"] = me;
				return Ok (Row (d, challengeId, me));
			},
			["GetChallenges"] = (d, me, p) => {
				JsonArray rows = new JsonArray ();
				foreach (KeyValuePair<string, JsonNode> c in d["Challenges"].AsObject ()) {
					if (c.Value["Player2"] != null && ((string)c.Value["Player1"] == me || (string)c.Value["Player2"] == me)) {
						rows.Add (Row (d, c.Key, me));
					}
				}
				return Ok (rows);
			},
			["FinishChallenge"] = (d, me, p) => {
				JsonNode c = d["Challenges"][p["ChallengeId"].ToString ()];
				if (c == null || (string)c["Player2"] != me || c["Player2Score"] != null) {
					return Fail ("No challenge is waiting for this result.");
				}
				c["Player2Score"] = Node (p["Score"]);
				c["Player2Accuracy"] = Node (p["Accuracy"]);
				c["Player2Reflex"] = Node (p["Reflex"]);
				return Ok (true);
			},
			["DeleteChallenge"] = (d, me, p) => {
				string id = p["ChallengeId"].ToString ();
				JsonNode c = d["Challenges"][id];
				if (c == null || ((string)c["Player1"] != me && (string)c["Player2"] != me)) {
					return Fail ("Challenge not found.");
				}
				d["Challenges"].AsObject ().Remove (id);
				return Ok (true);
			},
		};

		internal static string Call (string name, ParseUser user, IDictionary<string, object> parameters)
		{
			CloudFunction function;
			if (!functions.TryGetValue (name, out function)) {
				throw new InvalidOperationException ("Cloud function not found: " + name);
			}
			if (user == null) {
				throw new InvalidOperationException ("Cloud function " + name + " needs a signed-in user.");
			}
			return Run (d => function (d, user.FacebookId, parameters).ToJsonString ());
		}

		internal static T Run<T> (Func<JsonObject, T> work)
		{
			string path = Environment.GetEnvironmentVariable ("PARSE_DATA");
			lock (fileLock) {
				for (int tries = 0; ; tries++) {
					try {
						using (FileStream file = new FileStream (string.IsNullOrEmpty (path) ? "parse-data.json" : path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None)) {
							string text = new StreamReader (file).ReadToEnd ();
							JsonObject d = text.Trim () == "" ? new JsonObject () : JsonNode.Parse (text).AsObject ();
							d["Users"] ??= new JsonObject ();
							d["Challenges"] ??= new JsonObject ();
							d["RandomQueue"] ??= new JsonArray ();
							T result = work (d);
							byte[] bytes = Encoding.UTF8.GetBytes (d.ToJsonString (new JsonSerializerOptions { WriteIndented = true }));
							file.SetLength (0);
							file.Position = 0;
							file.Write (bytes, 0, bytes.Length);
							return result;
						}
					} catch (IOException) when (tries < 200) {
						Thread.Sleep (25);
					}
				}
			}
		}

		internal static JsonObject User (JsonObject d, string facebookId)
		{
			if (!(d["Users"][facebookId] is JsonObject u)) {
				d["Users"][facebookId] = u = new JsonObject { ["ObjectId"] = NewId (), ["Name"] = "", ["Level"] = 1, ["GamesWon"] = 0, ["Emoji"] = 0 };
			}
			return u;
		}

		static string NewChallenge (JsonObject d, string me, string opponent, IDictionary<string, object> p)
		{
			string id = NewId ();
			d["Challenges"][id] = new JsonObject { ["Player1"] = me, ["Player2"] = opponent, ["Seed"] = Node (p["Seed"]),
				["Player1Score"] = Node (p["Score"]), ["Player1Accuracy"] = Node (p["Accuracy"]), ["Player1Reflex"] = Node (p["Reflex"]) };
			return id;
		}

		// One challenge as the caller sees it: the other player's name and stats, and the results so far.
		static JsonObject Row (JsonObject d, string id, string me)
		{
			JsonNode c = d["Challenges"][id];
			string player1 = (string)c["Player1"], player2 = (string)c["Player2"];
			JsonObject other = User (d, player1 == me ? player2 : player1);
			JsonObject results = new JsonObject { ["Player2"] = new JsonObject { ["objectId"] = (string)User (d, player2)["ObjectId"] } };
			foreach (string k in resultKeys) {
				if (c[k] != null) {
					results[k] = c[k].DeepClone ();
				}
			}
			return new JsonObject { ["Id"] = id, ["Name"] = (string)other["Name"], ["Seed"] = c["Seed"].DeepClone (), ["Player1"] = player1, ["Player2"] = player2,
				["Status"] = c["Player2Score"] != null ? 3 : player1 == me ? 2 : 1, ["Stats"] = Stats (other), ["Challenge"] = results };
		}

		static JsonArray Stats (JsonNode u)
		{
			return new JsonArray (u["Level"].DeepClone (), u["GamesWon"].DeepClone (), u["Emoji"].DeepClone ());
		}

		static JsonNode Node (object value)
		{
			return JsonSerializer.SerializeToNode (value);
		}

		static string NewId ()
		{
			return Guid.NewGuid ().ToString ("N").Substring (0, 10);
		}

		static JsonObject Ok (JsonNode value)
		{
			return new JsonObject { ["Success"] = value };
		}

		static JsonObject Fail (string message)
		{
			return new JsonObject { ["Error"] = 1, ["Message"] = message };
		}
	}
}
