namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines a class that represents the result of a purchase action.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Completes the purchase process for the IAP ad object.
        /// 
        /// FinishPurchase() must always be called to tell Google Play that it has finished
        /// the purchase. Some implementaitons may want to put all the implementation for 
        /// completing the purchase here while call FinishPurchase() 
        /// at the very end, the order does not matter. Basically, when FinishPurchase() is 
        /// called on the IAP object, the IAP flow will be completed with Google Play and 
        /// the ad will be destroyed. (According to Google Play, this process should take 
        /// place within about three seconds)
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Returns the productId of the completed purchase.
        /// </summary>
        string ProductId { get; }
    }

}
