/*
 * Decides which in-app purchases made through an interstitial are valid, accepting only SKUs
 * listed in validSkus. It finishes each completed purchase and passes a message to
 * AdmobAds.OutputMessage.
 */
using UnityEngine;
using GoogleMobileAds.Api;

namespace Sh.Generic {
public class AdmobAdsHandler : IInAppPurchaseHandler {

    private readonly string[] validSkus = new[] { "android.test.purchased" };

    public void OnInAppPurchaseFinished(IInAppPurchaseResult result)
    {
        result.FinishPurchase();
        AdmobAds.OutputMessage = "Purchase Succeeded! Credit user here.";
    }
    
    // Return true only for valid SKUs you define.
    public bool IsValidPurchase(string sku) {
        // This is an exact, case-sensitive comparison against each listed SKU, and any other
        // string returns false.
        foreach (var validSku in validSkus)
        {
            if (sku == validSku)
            {
                return true;
            }
        }
        return false;
    }
    
    public string AndroidPublicKey
    {
        get
        {
            // The SDK gets no Android public key from this handler.
            return null;
        }
    }
}
}
