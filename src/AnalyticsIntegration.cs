/*
 * Sends Unity Analytics custom events for game stats, sharing, login, skipped games, purchases and
 * tutorials. Each public method builds a parameter dictionary and passes it, with a fixed event
 * name, to Analytics.CustomEvent. Awake puts the instance in the static uas so other scripts can
 * call these methods directly.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class AnalyticsIntegration : MonoBehaviour
{
	/// <summary>
	/// Each Awake overwrites this, so it holds the most recently woken instance.
	/// </summary>
	public static AnalyticsIntegration uas;

	void Awake ()
	{
		uas = this;
	}

	void Start ()
	{
	}

	/// <summary>
	/// The list overload below sends under the same event name "CurrentGameStats" but with a
	/// different set of keys.
	/// </summary>
	public void CurrentGameStats (int rounds, int points, int totalPlayers)
	{
		Analytics.CustomEvent ("CurrentGameStats", new Dictionary<string, object>
		{ 
			
			{ "Rounds", rounds },
			{ "Points", points },
			{ "TotalPlayers", totalPlayers }
		});
	}

	public void CurrentGameStats (List<string> allNames)
	{
		// Keys are numbered from zero in list order: for example, ["A", "B"] gives Game0=A and
		// Game1=B.
		Dictionary<string,object> dictionary = new Dictionary<string, object> ();

		for (int i = 0; i < allNames.Count; i++) {
			dictionary.Add ("Game" + i, allNames [i]);
		}

		// An empty list leaves the dictionary empty, and no event is sent at all.
		if (dictionary.Count != 0) {
			Analytics.CustomEvent ("CurrentGameStats", dictionary);
		}
	}

	public void ShareHit ()
	{
		// This and every other no-argument method below send the value 1 under a single key, so
		// each call counts as one occurrence.
		Analytics.CustomEvent ("Share Button Hit", new Dictionary<string, object>
		{ 
			{ "Hit Shares", 1 },
		});
	}

	public void RewardedShareCompleted ()
	{
		Analytics.CustomEvent ("Rewarded Share Button Completed", new Dictionary<string, object>
		{ 
			{ "Rewarded Share Completed", 1 },
		});
	}

	public void FacebookLoginSuccess ()
	{
		Analytics.CustomEvent ("Facebook Logged In", new Dictionary<string, object>
		{ 
			{ "Facebook Logged In", 1 },
		});
	}

	/// <summary>
	/// Unlike the flag events, this one sends the string form of the given component rather than a
	/// count.
	/// </summary>
	public void SkipLevel (MonoBehaviour game)
	{
		Analytics.CustomEvent ("Skipped Games", new Dictionary<string, object>
		{ 
			{ "Game Name", game.ToString () },
		});
	}

	public void BigChestPurchased ()
	{
		Analytics.CustomEvent ("Big Chest Purchased", new Dictionary<string, object>
		{ 
			{ "Big Chest Purchased", 1 },
		});
	}

	public void SmallChestPurchased ()
	{
		Analytics.CustomEvent ("Small Chest Purchased", new Dictionary<string, object>
		{ 
			{ "Small Chest Purchased", 1 },
		});
	}

	public void DoubleXPPurchased ()
	{
		Analytics.CustomEvent ("Double XP Purchased", new Dictionary<string, object>
		{ 
			{ "Double XP Purchased", 1 },
		});
	}

	public void FirstPlayTutorialComplete ()
	{
		Analytics.CustomEvent ("First Play Tutorial Completed", new Dictionary<string, object>
		{ 
			{ "First Play Tutorial Complete", 1 },
		});
	}

	public void SocialTutorialComplete ()
	{
		Analytics.CustomEvent ("Social Tutorial Completed", new Dictionary<string, object>
		{ 
			{ "Social Tutorial Complete", 1 },
		});
	}

	public void LevelUpTutorialComplete ()
	{
		Analytics.CustomEvent ("LevelUp Tutorial Completed", new Dictionary<string, object>
		{ 
			{ "LevelUp Tutorial Complete", 1 },
		});
	}

	public void FiveGamePackPurchased ()
	{
		Analytics.CustomEvent ("5 Game Pack Purchased", new Dictionary<string, object>
		{ 
			{ "5 Game Pack Purchased", 1 },
		});
	}
}
