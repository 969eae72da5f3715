namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary>
    /// Provides a listener for when an in-app purchase begins and completes.
    ///
    /// It may take longer than average time to complete because the listener may validate the result
    /// through a backend server. This procedure should complete within a timeout of three seconds, 
    /// after which the next news unit will be requested. If an IInAppPurchaseUnityListener is set on 
    /// the Builder, then when a DFP news feed ad containing an in-app purchase ad message comes up, 
    /// this listener will be used for in-app purchase action, otherwise, no action will take place. 
    /// </summary>
    internal interface IInAppPurchaseListener
    {
        /// <summary>
        /// Called when an In-App Purchase action was taken. It may take longer than average time to
        /// complete because the listener may validate the result through a backend server. This
        /// procedure should typically complete within about three seconds, after which the ad may request a 
        /// new ad for the next newsfeed update. Also, after the action completes, 
        /// FinishPurchase() must be called on the IInAppPurchaseResult object to finish the purchase.
        /// </summary>
        /// <param name="result">The result from the purchase ad object.</param>
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Checks if the product is valid to be purchased.
        /// </summary>
        /// <param name="sku">The product to check.</param>
        /// <returns>True, if the product is valid and a purchase can be made. False, if not and the
        /// purchase cannot go through.</returns>
        bool FireIsValidPurchase(string sku);
    }
}
