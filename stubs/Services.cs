// Stand-ins for the ad services (UnityAdsWrapper, AdMobWrapper): an ad is always available and
// plays at once, then its callback runs. And for the analytics service (Analytics): events are
// kept in memory and sent nowhere.
using System;
using System.Collections.Generic;

public class UnityAdsWrapper
{
	public static int AdsShown { get; private set; }

	public static bool CanShowAds()
	{
		return true;
	}

	public static void ShowAdForReward(Action onFinished, Action onFailed)
	{
		AdsShown++;
		if (onFinished != null)
		{
			onFinished();
		}
	}
}

public class AdMobWrapper
{
	public static int InterstitialsShown { get; private set; }

	public static void ShowInterstitial(Action onClosed)
	{
		InterstitialsShown++;
		if (onClosed != null)
		{
			onClosed();
		}
	}
}

public static class Analytics
{
	public static readonly List<KeyValuePair<string, int>> Events = new List<KeyValuePair<string, int>>();

	public static void CustomEvent(string eventName, int value)
	{
		Events.Add(new KeyValuePair<string, int>(eventName, value));
	}
}
