/*
 * Tests of ads, Facebook scores and string replacement. StoredScore reads the current user's score
 * back through FB.API. The interstitial's handlers are checked through log lines in event order.
 * Banner calls are checked through the last four log lines, which come from the ad client.
 */
using System.Collections.Generic;
using Facebook;
using GoogleMobileAds.Common;
using Jaltetec.Game;
using Sh.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Ads and Facebook.</summary>
	public class ServiceTests : GameTest
	{
		/// <summary>
		/// This relies on the callback running before FB.API returns. -1 means no score entry came
		/// back; if there are several entries, the last one wins.
		/// </summary>
		static long StoredScore()
		{
			long score = -1;
			FB.API("/me/scores", HttpMethod.GET, result =>
			{
				foreach (object entry in Util.DeserializeScores(result.Text))
					score = (long)((Dictionary<string, object>)entry)["score"];
			});
			return score;
		}

		[Fact]
		public void InterstitialEventsReachTheHandlersAndTheBannerReachesTheClient()
		{
			ToMenu();
			// The interstitial moves through loaded, opened, closing and closed, and each handler
			// logs once in that order.
			Assert.Equal(new[] { "HandleInterstitialLoaded event received.", "HandleInterstitialOpened event received", "HandleInterstitialClosing event received", "HandleInterstitialClosed event received" },
				StandIn.Log.FindAll(line => line.StartsWith("HandleInterstitial")));
			AdmobAds._ads.RequestBanner();
			AdmobAds._ads.ShowBanner();
			AdmobAds._ads.HideBanner();
			Assert.Equal(new[] { "Ad client: banner created at Top", "HandleAdLoaded event received.", "Ad client: banner shown", "Ad client: banner hidden" },
				StandIn.Log.GetRange(StandIn.Log.Count - 4, 4));
		}

		[Fact]
		public void TheInterstitialsPurchaseHandlerAcceptsOnlyItsSkuAndFinishesThePurchase()
		{
			ToMenu();
			StandInAdClient client = StandInAdClient.LatestInterstitial;
			// Only the "android.test.purchased" product is accepted, and the purchase comes back
			// finished; any other gives null.
			Assert.True(client.Purchase("android.test.purchased").Finished);
			Assert.Null(client.Purchase("android.test.other"));
		}

		[Fact]
		public void ScoresAreAddedToTheStoredScoreOrSubmittedTheFirstTime()
		{
			ToMenu();
			FBSocial facebook = FBSocial._fbSocial;
			facebook.GetAndUpdateScore(120);
			// Before login, GetAndUpdateScore stores nothing.
			Assert.Equal(-1, StoredScore());
			facebook.LoginAndGetScores();
			// Logging in finds no score and submits 0; later updates add to the stored value, 0 +
			// 120 + 30 = 150.
			Assert.Equal(0, StoredScore());
			Assert.Equal(FB.UserId, facebook.GetUserId());
			Assert.Equal(FB.AppId, facebook.GetAppId());
			facebook.GetAndUpdateScore(120);
			facebook.GetAndUpdateScore(30);
			Assert.Equal(150, StoredScore());
		}

		[Fact]
		public void GetScoreSubmitsZeroWhenThereIsNoneAndUserDataIsRead()
		{
			FBSocial._fbSocial.PingAddress = string.Empty;
			Do("run 5.1");
			FBSocial._fbSocial.LoginAndGetScores();
			Assert.True(FBSocial._fbSocial.IsLoggedIn());
			// With Facebook set up late through LoginAndGetScores, reading user data still leaves
			// a submitted 0 and logs no errors.
			FBSocial._fbSocial.UserData();
			Assert.Equal(0, StoredScore());
			Do("run 0.1");
			Assert.Equal("Menu", StandIn.SceneName);
			Assert.Empty(StandIn.Errors);
		}

		[Fact]
		public void ReplacedStringsPutTheValueAtTheFirstDelimiter()
		{
			Assert.Equal("Score : 70", Strings.GetReplacedString(Strings.STR_SCORE, "70", '%'));
			// Only the first delimiter is replaced, so "a%b%c" with "1" gives "a1b%c".
			Assert.Equal("a1b%c", Strings.GetReplacedString("a%b%c", "1", '%'));
		}
	}
}
