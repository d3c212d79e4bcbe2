// Stand-in for the ad plug-in (its ad service cannot be had here): an ad loads at once, Show
// prints that the banner or interstitial is shown, and an interstitial is loaded from its load
// until it is shown or destroyed.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public enum AdSize { Banner }

	public enum AdPosition { Bottom }

	public class BannerView
	{
		bool loaded;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Engine.Report("ad: banner requested");
		}

		public void Show()
		{
			Engine.Report("ad: banner shown" + (loaded ? "" : " (not loaded)"));
		}
	}

	public class InterstitialAd
	{
		bool loaded;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			loaded = false;
			Engine.Report("ad: interstitial shown");
		}

		public void Destroy()
		{
			loaded = false;
		}
	}
}
