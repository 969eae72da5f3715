namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Lifecycle callbacks for an ad. Closing fires before the return to the app and Closed fires
    /// after.
    /// </summary>
    internal interface IAdListener
    {
        // Called when an ad is received.
        void FireAdLoaded();

        // Called when an ad request failed.
        void FireAdFailedToLoad(string message);

        // Called when an ad opens an overlay that covers the screen.
        void FireAdOpened();

        // Called before the user is returned to the app from an overlay.
        void FireAdClosing();

        // Called after the user returned to app from an overlay.
        void FireAdClosed();

        // Called when an ad leaves the application (e.g., to go to the browser).
        void FireAdLeftApplication();
    }
}
