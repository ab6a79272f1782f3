using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>Text tags for tweets: each tweet ID has several, one picked at random.</summary>
public class Tweets
{
	public enum TweetIDs
	{
		TWEET_ID_MISSED_WEIGHT_PLAYER = 1,
		TWEET_ID_SCREENSHOT_MISSED_WEIGHT = 2
	}

	public class Tweet
	{
		[XmlAttribute] public int m_ID;
		[XmlElement("Tag")] public List<string> m_Tags = new List<string>();
	}

	[XmlElement("Tweet")] public List<Tweet> m_Tweets = new List<Tweet>();
	/// <summary>The fighter and media tweet terms the game knows.</summary>
	[XmlArrayItem("Term")] public List<string> m_TweetTerms = new List<string>();
	[XmlArrayItem("Name")] public List<string> m_MediaOutlets = new List<string>();

	public string GetRandomTextTagForTweet(int tweetID)
	{
		Tweet tweet = m_Tweets.Find(t => t.m_ID == tweetID);
		return (tweet != null && tweet.m_Tags.Count > 0) ? tweet.m_Tags[Random.Range(0, tweet.m_Tags.Count)] : string.Empty;
	}

	/// <summary>The tweet term whose hash is given, or null when the data holds none.</summary>
	public string FindTweetTerm(int tagHash)
	{
		return m_TweetTerms.Find(term => term.GetHashCode() == tagHash);
	}
}
