// Stand-in for the Fyber ad network's plug-in, which can't be had here: no ad is served. Each call
// prints what would show, and a rewarded video reports itself watched at once.
using System;

namespace Fyber
{
	public static class AdNetwork
	{
		public static void ShowInterstitial() => Console.WriteLine("Ad: interstitial");

		public static void ShowRewardedVideo(Action Watched)
		{
			Console.WriteLine("Ad: rewarded video");
			Watched();
		}
	}
}
