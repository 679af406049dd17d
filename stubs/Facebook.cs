// Stand-in for the Facebook SDK (Facebook.Unity): sign-in as FB_USER ("id:Name"), Graph answers for
// /me, /me/friends (FB_FRIENDS "id:Name,id:Name"), pictures and covers (a blank PNG in stubs/), app
// requests printed. Callbacks come on a later frame through Loom, as the SDK's come back later.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T> (T result) where T : IResult;

	public enum HttpMethod { GET }

	public interface IResult { string Error { get; } string RawResult { get; } bool Cancelled { get; } }
	public interface IGraphResult : IResult { }
	public interface IAppRequestResult : IResult { }
	public interface ILoginResult : IResult { }

	class Result : IGraphResult, IAppRequestResult, ILoginResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }
		public bool Cancelled { get; set; }
		public AccessToken AccessToken { get; set; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string UserId { get; internal set; }
		public string TokenString { get; internal set; }
		public DateTime ExpirationTime { get; internal set; }
		internal string Name;
	}

	public static class FB
	{
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		// A fresh start: no sign-in is cached between runs.
		public static void Init ()
		{
			// This stub always starts signed out, unlike the SDK, which can restore an earlier
			// sign-in at start-up.
			AccessToken.CurrentAccessToken = null;
		}

		public static void LogInWithReadPermissions (IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			// No login dialog is shown: the user comes from FB_USER, and an empty value counts as
			// cancelled, where the SDK would ask the player.
			string[] user = (Environment.GetEnvironmentVariable ("FB_USER") ?? "").Split (':', 2);
			Loom.QueueOnMainThread (() => {
				Result r = new Result { Cancelled = true, RawResult = "{\"cancelled\":true}" };
				if (user[0] != "") {
					AccessToken.CurrentAccessToken = r.AccessToken = new AccessToken { UserId = user[0], Name = user.Length > 1 ? user[1] : user[0],
						TokenString = "stand-in-token-" + user[0], ExpirationTime = DateTime.Now.AddDays (60) };
					r.Cancelled = false;
					r.RawResult = new JsonObject { ["user_id"] = user[0], ["access_token"] = r.AccessToken.TokenString,
						["granted_permissions"] = string.Join (",", permissions) }.ToJsonString ();
				}
				callback (r);
			});
		}

		public static void API (string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			AccessToken me = AccessToken.CurrentAccessToken;
			string path = query.Split ('?')[0].Trim ('/');
			string[] parts = path.Split ('/');
			JsonObject answer = null;
			if (me == null || method != HttpMethod.GET) {
			} else if (parts.Length == 1 && query.Contains ("fields=cover")) {
				answer = new JsonObject { ["cover"] = new JsonObject { ["source"] = BlankImage () } };
			} else if (path == "me") {
				answer = new JsonObject { ["id"] = me.UserId, ["name"] = me.Name };
			} else if (path == "me/friends") {
				JsonArray data = new JsonArray ();
				foreach (string f in (Environment.GetEnvironmentVariable ("FB_FRIENDS") ?? "").Split (',', StringSplitOptions.RemoveEmptyEntries)) {
					string[] idName = f.Trim ().Split (':', 2);
					data.Add (new JsonObject { ["id"] = idName[0], ["name"] = idName.Length > 1 ? idName[1] : idName[0] });
				}
				answer = new JsonObject { ["data"] = data };
			} else if (parts.Length == 2 && parts[1] == "picture") {
				answer = new JsonObject { ["data"] = new JsonObject { ["url"] = BlankImage (), ["is_silhouette"] = true } };
			}
			Result r = new Result { RawResult = answer == null ? null : answer.ToJsonString () };
			if (answer == null) {
				r.Error = me == null ? "Not logged in." : "Unsupported Graph request: " + method + " " + query;
				r.RawResult = new JsonObject { ["error"] = new JsonObject { ["message"] = r.Error } }.ToJsonString ();
			}
			Loom.QueueOnMainThread (() => callback (r));
		}

		public static void AppRequest (string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null,
			int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			UnityEngine.Debug.Log ("Facebook app request: \"" + message + "\" to " + (to != null ? string.Join (",", to) : "")
				+ " filters " + (filters != null ? string.Join (",", filters) : ""));
			// No request dialog is shown either, and every request reports did_complete as true,
			// whatever the player would have chosen.
			Result r = new Result { RawResult = new JsonObject { ["request"] = DateTime.Now.Ticks.ToString (), ["did_complete"] = true }.ToJsonString () };
			if (callback != null) {
				Loom.QueueOnMainThread (() => callback (r));
			}
		}

		// stubs/blank.png, found above the running program (repo builds) or beside this source file.
		static string BlankImage ([CallerFilePath] string source = "")
		{
			for (DirectoryInfo d = new DirectoryInfo (AppContext.BaseDirectory); d != null; d = d.Parent) {
				string file = Path.Combine (d.FullName, "stubs", "blank.png");
				if (File.Exists (file)) {
					return new Uri (file).AbsoluteUri;
				}
			}
			return new Uri (Path.Combine (Path.GetDirectoryName (source), "blank.png")).AbsoluteUri;
		}
	}
}
