// Stand-in for the ad SDK's front classes (namespace GoogleMobileAds.Api). The fronts go through the
// first commit's client interfaces to the stand-in device client (StandInAdClient.cs) and raise their
// events from its IAdListener calls; the interstitial hands purchases to its IInAppPurchaseHandler.
using System;
using System.Collections.Generic;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";
		public readonly List<string> TestDevices = new List<string>();
		public readonly List<string> Keywords = new List<string>();
		public readonly Dictionary<string, string> Extras = new Dictionary<string, string>();

		public class Builder
		{
			readonly AdRequest request = new AdRequest();

			public Builder AddTestDevice(string deviceId)
			{
				request.TestDevices.Add(deviceId);
				return this;
			}

			public Builder AddKeyword(string keyword)
			{
				request.Keywords.Add(keyword);
				return this;
			}

			public Builder AddExtra(string key, string value)
			{
				request.Extras[key] = value;
				return this;
			}

			public AdRequest Build()
			{
				return request;
			}
		}
	}

	/// <summary>
	/// The ad events, raised from the client's listener calls.
	/// </summary>
	public abstract class AdEvents : IAdListener
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		void Raise(EventHandler<EventArgs> handler)
		{
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		void IAdListener.FireAdLoaded() { Raise(AdLoaded); }
		void IAdListener.FireAdOpened() { Raise(AdOpened); }
		void IAdListener.FireAdClosing() { Raise(AdClosing); }
		void IAdListener.FireAdClosed() { Raise(AdClosed); }
		void IAdListener.FireAdLeftApplication() { Raise(AdLeftApplication); }

		void IAdListener.FireAdFailedToLoad(string message)
		{
			if (AdFailedToLoad != null)
				AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = message });
		}
	}

	public class BannerView : AdEvents
	{
		readonly IGoogleMobileAdsBannerClient client;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			// The banner always gets this client, which has no network and answers each call at
			// once. The plugin instead builds a client for the platform it runs on.
			client = new StandInAdClient(this);
			client.CreateBannerView(adUnitId, adSize, position);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public void Show() { client.ShowBannerView(); }
		public void Hide() { client.HideBannerView(); }
	}

	public class InterstitialAd : AdEvents, IInAppPurchaseListener
	{
		readonly IGoogleMobileAdsInterstitialClient client;
		IInAppPurchaseHandler purchaseHandler;

		public InterstitialAd(string adUnitId)
		{
			client = new StandInAdClient(this);
			client.CreateInterstitialAd(adUnitId);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public bool IsLoaded() { return client.IsLoaded(); }
		/// <summary>
		/// The client raises AdOpened, AdClosing and AdClosed one after another inside this call.
		/// With the real SDK, AdClosed comes only later, when the user closes the ad.
		/// </summary>
		public void Show() { client.ShowInterstitial(); }

		public void SetInAppPurchaseHandler(IInAppPurchaseHandler handler)
		{
			purchaseHandler = handler;
			client.SetInAppPurchaseParams(this, handler.AndroidPublicKey);
		}

		void IInAppPurchaseListener.FireOnInAppPurchaseFinished(IInAppPurchaseResult result)
		{
			purchaseHandler.OnInAppPurchaseFinished(result);
		}

		bool IInAppPurchaseListener.FireIsValidPurchase(string sku)
		{
			return purchaseHandler.IsValidPurchase(sku);
		}
	}
}
