// Stands in for the Unity engine's WWW download: a real GET for http/https (hosts rewritten by WWW_HOSTS,
// "host=127.0.0.1:port,..."), a file read for file: URLs.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		/// <summary>
		/// Requests give up after 15 seconds, whereas Unity's WWW has no timeout of its own.
		/// </summary>
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
		volatile bool done;
		string err;
		byte[] data;
		Texture2D tex;
		public string url { get; }

		public WWW(string url) { this.url = url; EngineHost.Track(Task.Run(Fetch)); }

		async Task Fetch()
		{
			try
			{
				var u = new Uri(url);
				if (u.IsFile) data = File.ReadAllBytes(u.LocalPath);
				else
				{
					using var r = await http.GetAsync(Rewrite(u));
					data = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e) { err = e.Message; }
			done = true;
		}

		static Uri Rewrite(Uri u)
		{
			foreach (var entry in (Environment.GetEnvironmentVariable("WWW_HOSTS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
			{
				var kv = entry.Split('=', 2);
				if (kv.Length == 2 && string.Equals(kv[0].Trim(), u.Host, StringComparison.OrdinalIgnoreCase))
				{
					var hp = kv[1].Trim().Split(':');
					var b = new UriBuilder(u) { Host = hp[0] };
					b.Port = hp.Length > 1 ? int.Parse(hp[1]) : -1;
					return b.Uri;
				}
			}
			return u;
		}

		public bool isDone => done;
		public string error => done ? err : null;
		public byte[] bytes => done ? data ?? new byte[0] : new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);
		public Texture2D texture => tex ??= Texture2D.FromBytes(bytes);
	}
}
