// Stands in for Unity's service APIs: Analytics (events printed), Social / Game Center (sign-in succeeds,
// reports printed) and SceneManagement (empty: the sources only name its namespace in a using).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
		{
			Debug.Log("Analytics event: " + customEventName + (eventData == null ? "" : " {" + string.Join(", ", eventData.Select(kv => kv.Key + ": " + kv.Value)) + "}"));
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
		/// <summary>
		/// Does nothing here; in Unity it sets whether iOS shows its own banner when an achievement
		/// is completed.
		/// </summary>
		public static void ShowDefaultAchievementCompletionBanner(bool value) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}

namespace UnityEngine
{
	public static class Social
	{
		sealed class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public void Authenticate(Action<bool> callback) { authenticated = true; Debug.Log("Social: signed in"); callback?.Invoke(true); }
		}
		static LocalUser user = new LocalUser();
		internal static void Reset() => user = new LocalUser();
		public static ILocalUser localUser => user;
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Debug.Log("Social: achievement " + achievementID + " " + progress + "%"); callback?.Invoke(true); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Debug.Log("Social: score " + score + " on " + board); callback?.Invoke(true); }
		public static void ShowLeaderboardUI() => Debug.Log("Social: leaderboard shown");
	}
}
