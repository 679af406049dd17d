// Stand-in for the Chartboost ad SDK (namespace ChartboostSDK): only the calls and events the game uses.
// Caching makes an ad available at once; showing one prints it and raises the events a real ad would.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public enum CBImpressionError { NoAdFound }

	public class CBLocation
	{
		public static readonly CBLocation GameOver = new CBLocation ("Game Over");
		public static readonly CBLocation GameScreen = new CBLocation ("Game Screen");
		readonly string name;
		CBLocation (string name) { this.name = name; }
		public override string ToString () { return name; }
	}

	public static class Chartboost
	{
		static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation> ();
		static readonly HashSet<CBLocation> videos = new HashSet<CBLocation> ();

		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadRewardedVideo;
		public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial, didDisplayInterstitial;
		public static event Action<CBLocation> didDismissRewardedVideo, didCloseRewardedVideo, didCacheRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Func<CBLocation, bool> shouldDisplayInterstitial, shouldDisplayRewardedVideo;

		/// <summary>For the host: forget cached ads and the subscribers of an earlier scene.</summary>
		public static void Reset ()
		{
			interstitials.Clear (); videos.Clear ();
			didFailToLoadInterstitial = didFailToLoadRewardedVideo = null;
			didDismissInterstitial = didCloseInterstitial = didClickInterstitial = didCacheInterstitial = didDisplayInterstitial = null;
			didDismissRewardedVideo = didCloseRewardedVideo = didCacheRewardedVideo = null;
			didCompleteRewardedVideo = null;
			shouldDisplayInterstitial = shouldDisplayRewardedVideo = null;
		}

		public static bool hasInterstitial (CBLocation location) { return interstitials.Contains (location); }
		public static bool hasRewardedVideo (CBLocation location) { return videos.Contains (location); }

		public static void cacheInterstitial (CBLocation location)
		{
			// Caching succeeds at once, with no network and no load failure, unlike the SDK, which
			// loads the ad in the background and reports it later.
			interstitials.Add (location);
			didCacheInterstitial?.Invoke (location);
		}

		public static void cacheRewardedVideo (CBLocation location)
		{
			videos.Add (location);
			didCacheRewardedVideo?.Invoke (location);
		}

		public static void showInterstitial (CBLocation location)
		{
			if (!interstitials.Contains (location))
			{
				didFailToLoadInterstitial?.Invoke (location, CBImpressionError.NoAdFound);
				return;
			}
			if (shouldDisplayInterstitial != null && !shouldDisplayInterstitial (location)) return;
			interstitials.Remove (location);
			// Nothing is shown and nobody is waited for: display and close are both raised within
			// this call, while the SDK raises close only when the player shuts the ad.
			Console.WriteLine ("[Chartboost] interstitial ad shown at " + location + ", then closed");
			didDisplayInterstitial?.Invoke (location);
			didCloseInterstitial?.Invoke (location);
		}

		public static void showRewardedVideo (CBLocation location)
		{
			if (!videos.Contains (location))
			{
				didFailToLoadRewardedVideo?.Invoke (location, CBImpressionError.NoAdFound);
				return;
			}
			if (shouldDisplayRewardedVideo != null && !shouldDisplayRewardedVideo (location)) return;
			videos.Remove (location);
			Console.WriteLine ("[Chartboost] rewarded video shown at " + location + ", watched to the end (reward 1), then closed");
			didCompleteRewardedVideo?.Invoke (location, 1);
			didCloseRewardedVideo?.Invoke (location);
		}
	}
}
