// Stand-in for the ad SDK's device client: implements the first commit's IGoogleMobileAdsBannerClient
// and IGoogleMobileAdsInterstitialClient with no network. Every request is filled at once; Show opens
// the ad and the stand-in user closes it at once. A purchase through an ad happens only when a test
// calls Purchase.
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
	internal class StandInAdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
	{
		/// <summary>The client of the last interstitial made; for tests.</summary>
		internal static StandInAdClient LatestInterstitial;

		readonly IAdListener listener;
		IInAppPurchaseListener purchaseListener;
		bool loaded;

		public StandInAdClient(IAdListener listener)
		{
			this.listener = listener;
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			Debug.Log("Ad client: banner created at " + position);
		}

		public void CreateInterstitialAd(string adUnitId)
		{
			LatestInterstitial = this;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			listener.FireAdLoaded();
		}

		public void ShowBannerView()
		{
			Debug.Log("Ad client: banner shown");
		}

		public void HideBannerView()
		{
			Debug.Log("Ad client: banner hidden");
		}

		public void DestroyBannerView()
		{
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void ShowInterstitial()
		{
			loaded = false;
			listener.FireAdOpened();
			listener.FireAdClosing();
			listener.FireAdClosed();
		}

		public void DestroyInterstitial()
		{
		}

		public void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey)
		{
			purchaseListener = listener;
		}

		/// <summary>
		/// The user buys the SKU through the ad: refused unless the handler finds it valid; the
		/// result tells whether the handler finished the purchase.
		/// </summary>
		internal StandInPurchaseResult Purchase(string sku)
		{
			if (!purchaseListener.FireIsValidPurchase(sku))
				return null;
			StandInPurchaseResult result = new StandInPurchaseResult(sku);
			purchaseListener.FireOnInAppPurchaseFinished(result);
			return result;
		}
	}

	internal class StandInPurchaseResult : IInAppPurchaseResult
	{
		internal bool Finished;

		public StandInPurchaseResult(string productId)
		{
			ProductId = productId;
		}

		public string ProductId { get; private set; }

		public void FinishPurchase()
		{
			Finished = true;
		}
	}
}
