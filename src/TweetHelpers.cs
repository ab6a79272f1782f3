/*
 * Builds tweets from terms filled with the fighter's full name and the gym's name, and appends
 * them to a feed capped at 100 entries. Fighter tweets use the fighter's NickNameAndLast as
 * author, and media tweets use a random outlet from the balance data. A hashed tag is first
 * resolved to its term.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using I2.Loc;
using UnityEngine;

/// <summary>
/// Tweets from the player's fighters and the media, written from the tweet terms and kept in the
/// game's feed. A hashed tweet tag that the balance data does not hold sends no tweet.
/// </summary>
public static class TweetHelpers
{
	public enum EffectType
	{
		TweetEffectFighterHappiness,
		TweetEffectGymRep,
		TweetEffectAllFighterHappiness,
		TweetEffectLeagueRep
	}

	private const int MAX_FEED = 100;

	/// <summary>The newest tweet last.</summary>
	public static readonly List<string> Feed = new List<string>();

	private static void Post(string author, string tweetTag, PlayerFighterInfo fighter, string effectText)
	{
		string text = LocUtils.GetTermTranslationWithUntranslatedParameters(tweetTag, new List<string>() { fighter.NameFull, PlayerData.GymName }, fighter.IsFemaleFighter());
		if (!string.IsNullOrEmpty(effectText))
		{
			text += " (" + effectText + ")";
		}
		Feed.Add(author + ": " + text);
		// The count is checked after each add, so the feed never holds more than 100; adding the
		// 101st tweet removes index 0, the oldest.
		if (Feed.Count > MAX_FEED)
		{
			Feed.RemoveAt(0);
		}
	}

	public static void TweetAboutFightBefore(BoutAgreement agreement)
	{
		PlayerFighterInfo fighter = PlayerData.GetFighter(agreement.PlayersFighterID);
		// No tweet is sent when the agreement's fighter ID matches no fighter; the opponent's name
		// goes in as the effect text.
		if (fighter != null)
		{
			Post(fighter.NickNameAndLast, "FighterTweetBeforeFight", fighter, agreement.GetOpponentName());
		}
	}

	public static void FighterTweet(string tweetTag, PlayerFighterInfo fighter, string effectText, bool positive = true)
	{
		Post(fighter.NickNameAndLast, tweetTag, fighter, effectText);
	}

	public static void FighterTweet(int tweetTagHash, PlayerFighterInfo fighter, string effectText = "")
	{
		string tag = BalanceDatabase.Tweets.FindTweetTerm(tweetTagHash);
		if (tag != null)
		{
			FighterTweet(tag, fighter, effectText);
		}
	}

	public static void MediaTweetsFromRandomOutlets(string tweetTag, PlayerFighterInfo fighter)
	{
		List<string> outlets = new List<string>(BalanceDatabase.Tweets.m_MediaOutlets);
		// At most two distinct outlets tweet: each pick is removed from a copy of the list, so the
		// shared data is untouched. One outlet gives one tweet, and none gives no tweet.
		for (int i = 0; i < 2 && outlets.Count > 0; ++i)
		{
			int pick = UnityEngine.Random.Range(0, outlets.Count);
			Post(outlets[pick], tweetTag, fighter, string.Empty);
			outlets.RemoveAt(pick);
		}
	}

	public static void MediaTweetFromRandomOutlet(int tweetTagHash, PlayerFighterInfo fighter, object p2 = null, object p3 = null, string effectText = "", bool positive = true)
	{
		List<string> outlets = BalanceDatabase.Tweets.m_MediaOutlets;
		string tag = BalanceDatabase.Tweets.FindTweetTerm(tweetTagHash);
		if (tag != null && outlets.Count > 0)
		{
			Post(outlets[UnityEngine.Random.Range(0, outlets.Count)], tag, fighter, effectText);
		}
	}

	/// <summary>The signed value and what it changes, e.g. "+0.5 gym reputation".</summary>
	public static string GetFormattedTweetEffect(EffectType effectType, float value)
	{
		// Adds the sign and up to two decimals in invariant culture: 0.5 gives "+0.5", -1.25 gives
		// "-1.25" and 0 gives "+0".
		string amount = (value >= 0.0f ? "+" : string.Empty) + value.ToString("0.##", CultureInfo.InvariantCulture);
		return amount + " " + LocUtils.GetTranslationWithDefault(effectType.ToString());
	}
}
