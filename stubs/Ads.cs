// Stand-in for the mobile ads SDK (GoogleMobileAds.Api): prints each request; no ad is ever served
// here, so IsLoaded is false and no event is raised.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Top }

	public class BannerView
	{
		readonly string adUnitId;
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) => Console.WriteLine("ad request: banner " + adUnitId);
		public void Hide() { }
		public void Destroy() { }
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
#pragma warning disable CS0067
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;
#pragma warning restore CS0067
		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) => Console.WriteLine("ad request: interstitial " + adUnitId);
		public bool IsLoaded() => false;
		public void Show() { }
	}
}
