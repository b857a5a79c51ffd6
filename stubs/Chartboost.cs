// Stand-in for the Chartboost ad network SDK (not its code). There is no network: caching loads an
// ad at once. A shown ad stays on screen until the host closes it; closing a rewarded video raises
// didCloseRewardedVideo. With auto-caching on, a shown ad is cached again.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public static class Chartboost
	{
		static bool autoCache, interstitial, rewardedVideo;
		static string onScreen;
		static CBLocation onScreenLocation;

		public static event Action<CBLocation> didCloseRewardedVideo;

		public static void setAutoCacheAds(bool autoCacheAds) { autoCache = autoCacheAds; }
		public static void cacheInterstitial(CBLocation location) { interstitial = true; }
		public static void cacheRewardedVideo(CBLocation location) { rewardedVideo = true; }
		public static bool hasInterstitial(CBLocation location) { return interstitial; }
		public static bool hasRewardedVideo(CBLocation location) { return rewardedVideo; }
		public static bool isAnyViewVisible() { return onScreen != null; }

		public static void showInterstitial(CBLocation location)
		{
			if (interstitial)
				interstitial = Show("interstitial", location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			if (rewardedVideo)
				rewardedVideo = Show("rewarded video", location);
		}

		/// <summary>
		/// Puts the ad on screen; returns whether one is cached again.
		/// </summary>
		static bool Show(string kind, CBLocation location)
		{
			onScreen = kind;
			onScreenLocation = location;
			Console.WriteLine("[ads] " + kind + " shown at " + location);
			return autoCache;
		}

		/// <summary>
		/// Host side: the player closes the ad on screen.
		/// </summary>
		public static void CloseAd()
		{
			if (onScreen == null)
				return;
			string kind = onScreen;
			onScreen = null;
			Console.WriteLine("[ads] " + kind + " closed");
			if (kind == "rewarded video" && didCloseRewardedVideo != null)
				didCloseRewardedVideo(onScreenLocation);
		}
	}
}
