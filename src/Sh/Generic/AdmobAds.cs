/*
 * Wraps Google Mobile Ads banner and interstitial ads in one persistent instance. RequestBanner
 * and RequestInterstitial each create a new ad object, subscribe handlers that only print the
 * event, and start loading with the request built by createAdRequest. The Show and Hide calls act
 * only once the matching Request call has created the object. ShowInterstitial also waits until
 * the ad reports it is loaded. Interstitials carry an AdmobAdsHandler for in-app purchases, which
 * reports through the static OutputMessage.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

namespace Sh.Generic {
	public class AdmobAds : MonoBehaviour {
		/// <summary>
		/// The first instance to run Awake keeps this reference and survives scene loads. Later
		/// copies destroy themselves.
		/// </summary>
		public static AdmobAds _ads;
		
		private BannerView bannerView;
		private InterstitialAd interstitial;
		private static string outputMessage = string.Empty;
		
		void Awake() {
			if (_ads == null) {
				DontDestroyOnLoad(gameObject);
				_ads = this;
			} else if (_ads != this){
				Destroy(gameObject);
			}
		}
		
		public static string OutputMessage {
			set { outputMessage = value; }
		}

		/// <summary>
		/// Each call builds a new smart-size banner at the top of the screen and replaces the
		/// stored reference. Loading starts at once, and whether it is shown depends on the SDK and
		/// on ShowBanner/HideBanner.
		/// </summary>
		public void RequestBanner() {
			string adUnitId = "unused";
		
			// Create a banner at the top of the screen.
			bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
			
			// Register for ad events.
			bannerView.AdLoaded += HandleAdLoaded;
			bannerView.AdFailedToLoad += HandleAdFailedToLoad;
			bannerView.AdOpened += HandleAdOpened;
			bannerView.AdClosing += HandleAdClosing;
			bannerView.AdClosed += HandleAdClosed;
			bannerView.AdLeftApplication += HandleAdLeftApplication;
			
			// Load a banner ad.
			bannerView.LoadAd(createAdRequest());
		}
		
		/// <summary>
		/// Does nothing until RequestBanner has run, so the call order is request, then show or
		/// hide.
		/// </summary>
		public void ShowBanner() {
			if(bannerView != null) {
				bannerView.Show();
			}
		}
		
		public void HideBanner() {
			if(bannerView != null) {
				bannerView.Hide();
			}
		}

		/// <summary>
		/// The AdmobAdsHandler attached here receives purchases offered by the interstitial and
		/// decides which SKUs are accepted.
		/// </summary>
		public void RequestInterstitial() {
			string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
						
			// Initialize an InterstitialAd.
			interstitial = new InterstitialAd(adUnitId);
			// Register for ad events.
			interstitial.AdLoaded += HandleInterstitialLoaded;
			interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
			interstitial.AdOpened += HandleInterstitialOpened;
			interstitial.AdClosing += HandleInterstitialClosing;
			interstitial.AdClosed += HandleInterstitialClosed;
			interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
			
			// Add In App Purchase Support
			AdmobAdsHandler iapHandler = new AdmobAdsHandler();
			interstitial.SetInAppPurchaseHandler(iapHandler);
			
			// Load an interstitial ad.
			interstitial.LoadAd(createAdRequest());
		}

		/// <summary>
		/// Shared by both ad types, so every request carries the same test devices, the keyword
		/// "game" and the colour extra.
		/// </summary>
		private AdRequest createAdRequest()
		{
			return new AdRequest.Builder()
					.AddTestDevice(AdRequest.TestDeviceSimulator)
					.AddTestDevice("YOUR_TEST_DEVICE_ID")
					.AddKeyword("game")
					.AddExtra("color_bg", "9B30FF")
					.Build();
		}
		
		public void ShowInterstitial() {
			// If RequestInterstitial has not run, or the ad is still loading or failed, only a
			// message is printed and nothing is shown.
			if (interstitial != null && interstitial.IsLoaded()) {
				interstitial.Show();
			}
			else {
				print("Interstitial is not ready yet.");
			}
		}
		
		#region Banner callback handlers
			
		/// <summary>
		/// The banner handlers only log to the console. Ad display is controlled by the Show and
		/// Hide calls.
		/// </summary>
		public void HandleAdLoaded(object sender, System.EventArgs args) {
			print("HandleAdLoaded event received.");
		}
		
		public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
			print("HandleFailedToReceiveAd event received with message: " + args.Message);
		}
		
		public void HandleAdOpened(object sender, System.EventArgs args) {
			print("HandleAdOpened event received");
		}
		
		void HandleAdClosing(object sender, System.EventArgs args) {
			print("HandleAdClosing event received");
		}
		
		public void HandleAdClosed(object sender, System.EventArgs args) {
			print("HandleAdClosed event received");
		}
		
		public void HandleAdLeftApplication(object sender, System.EventArgs args) {
			print("HandleAdLeftApplication event received");
		}
		
		#endregion

		#region Interstitial callback handlers
		
		/// <summary>
		/// The interstitial handlers mirror the banner ones and also only log.
		/// </summary>
		public void HandleInterstitialLoaded(object sender, System.EventArgs args) {
			print("HandleInterstitialLoaded event received.");
		}
		
		public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
			print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
		}
		
		public void HandleInterstitialOpened(object sender, System.EventArgs args) {
			print("HandleInterstitialOpened event received");
		}
		
		void HandleInterstitialClosing(object sender, System.EventArgs args) {
			print("HandleInterstitialClosing event received");
		}
		
		public void HandleInterstitialClosed(object sender, System.EventArgs args) {
			print("HandleInterstitialClosed event received");
		}
		
		public void HandleInterstitialLeftApplication(object sender, System.EventArgs args) {
			print("HandleInterstitialLeftApplication event received");
		}

		#endregion
	}
}
