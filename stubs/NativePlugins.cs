// Stand-ins for the native iOS/Android plugin classes (social sharing, native pop-ups, Game Center)
// and Google Play Games activation: each call prints what the device would show or send.
using System;
using UnityEngine;

public class ISN_Result
{
	public ISN_Result (bool succeeded) { IsSucceeded = succeeded; }
	public bool IsSucceeded { get; private set; }
}

public class IOSSocialManager
{
	public static IOSSocialManager instance = new IOSSocialManager ();
	public static event Action<ISN_Result> OnFacebookPostResult, OnTwitterPostResult;

	/// <summary>For the host: drop the subscribers of an earlier scene.</summary>
	public static void Reset () { OnFacebookPostResult = OnTwitterPostResult = null; }

	/// <summary>
	/// Reports success as soon as it prints, whereas on a device the result event comes after the
	/// user acts in the native dialog and may report failure.
	/// </summary>
	public void FacebookPost (string text, string url, Texture2D image)
	{
		Console.WriteLine ("[iOS] Facebook post sent: \"" + text + "\" " + url + (image != null ? " with an image" : ""));
		OnFacebookPostResult?.Invoke (new ISN_Result (true));
	}

	public void TwitterPost (string text, string url, Texture2D image)
	{
		Console.WriteLine ("[iOS] Twitter post sent: \"" + text + "\" " + url + (image != null ? " with an image" : ""));
		OnTwitterPostResult?.Invoke (new ISN_Result (true));
	}

	public void ShareMedia (string text, Texture2D image)
	{
		Console.WriteLine ("[iOS] share sheet shown: \"" + text + "\"" + (image != null ? " with an image" : ""));
	}
}

public static class AndroidSocialGate
{
	public static void StartShareIntent (string caption, string message, Texture2D image, string packageNamePattern)
	{
		Console.WriteLine ("[Android] share chooser shown" + (packageNamePattern != "" ? " for " + packageNamePattern : "") + ": \"" + caption + "\" \"" + message + "\"" + (image != null ? " with an image" : ""));
	}
}

public static class IOSNativePopUpManager
{
	public static void showMessage (string title, string message)
	{
		Console.WriteLine ("[iOS] pop-up \"" + title + "\": " + message);
	}
}

public static class GameCenterManager
{
	public static event Action<ISN_Result> OnAuthFinished, OnScoreSubmitted;

	/// <summary>For the host: drop the subscribers of an earlier scene.</summary>
	public static void Reset () { OnAuthFinished = OnScoreSubmitted = null; }

	/// <summary>
	/// Sign-in always succeeds at once here, with no player account or network involved, unlike
	/// Game Center.
	/// </summary>
	public static void init ()
	{
		Console.WriteLine ("[Game Center] player signed in");
		OnAuthFinished?.Invoke (new ISN_Result (true));
	}

	public static void SubmitAchievement (float percent, string achievementId, bool notifyComplete)
	{
		Console.WriteLine ("[Game Center] achievement " + achievementId + " " + percent + "%");
	}

	public static void ReportScore (long score, string leaderboardId)
	{
		Console.WriteLine ("[Game Center] score " + score + " sent to " + leaderboardId);
		OnScoreSubmitted?.Invoke (new ISN_Result (true));
	}

	public static void ShowLeaderboard (string leaderboardId)
	{
		Console.WriteLine ("[Game Center] leaderboard " + leaderboardId + " shown");
	}
}

namespace GooglePlayGames
{
	public static class PlayGamesPlatform
	{
		/// <summary>
		/// Only prints, unlike the Google Play Games plugin, which makes itself Social.Active when
		/// activated.
		/// </summary>
		public static void Activate ()
		{
			Console.WriteLine ("[Google Play Games] activated as the Social platform");
		}
	}
}
