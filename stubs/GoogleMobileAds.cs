// Stand-in for the Google Mobile Ads SDK: no ad network is reached. An ad loads at once, and
// showing it is logged instead of put on screen.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class InterstitialAd
	{
		private readonly string adUnitId;
		private bool loaded;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { this.loaded = true; }
		public bool IsLoaded() { return this.loaded; }
		public void Show() { Debug.Log("Interstitial ad shown: " + this.adUnitId); this.loaded = false; }
		public void Destroy() { this.loaded = false; }
	}
}
