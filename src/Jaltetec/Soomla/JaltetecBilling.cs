/*
 * Initialises the in-app store in Start and wires store events to the in-game shop UI, while a
 * static helper reads an item's localised price. Cancelled market purchases go to the shop's
 * cancel handler. Completed purchases of the three listed coin-pack IDs are reported to the shop
 * as a success. Other IDs and the market purchase event itself get no handling.
 */
using UnityEngine;
using Soomla.Store;
using System.Collections.Generic;
using Jaltetec.Game;

// This class manages the in-app purchasing

namespace Jaltetec.Soomla{
	public class JaltetecBilling : MonoBehaviour {
        static Dictionary <string, int> dataset;
        static System.Action<PurchasableVirtualItem> CancelledEmpty;
        static System.Action<PurchasableVirtualItem, string, Dictionary<string, string>> CancelledDataset;
        static System.Action<PurchasableVirtualItem, string> SuccesEmpty;
        // Use this for initialization
        void Start () {
                SoomlaStore.Initialize(new JaltetecAssets()); // initialize store store context
                StoreEvents.OnMarketPurchaseCancelled += delegate(PurchasableVirtualItem pvi)
                {
                    Debug.Log("purchase cancelled :" + pvi.ID);
                    GameControl.m_control.m_gameUi._shShop.PurchaseCancelled();
                };
                StoreEvents.OnMarketPurchase += delegate(PurchasableVirtualItem pvi, string token, Dictionary<string, string> dic)
                {
                };
                StoreEvents.OnItemPurchased += delegate(PurchasableVirtualItem pvi, string payload)
                {
                    // Any ID not listed falls through the switch unhandled. Each listed ID reports
                    // success with argument 0.
                    switch (pvi.ID)
                    {
                       case "stp50kcoins":
                       case "stp150kcoins":
                       case "stp300kcoins":
                        Debug.Log("purchase successfull :" + pvi.ID);
                           GameControl.m_control.m_gameUi._shShop.InAppPurchaseSuccessfull(0);
                           break;

                    }
                };
		}
		
        /// <summary>
        /// Finds the item by product ID and reads the market price string, with currency, from the
        /// market item behind its PurchaseWithMarket purchase type.
        /// </summary>
        public static string GetItemLocalPriceWithCurrency(string itemId){
            var _productToPurchase = StoreInfo.GetPurchasableItemWithProductId(itemId);
            var m_product = (_productToPurchase.PurchaseType as PurchaseWithMarket).MarketItem;
            return m_product.MarketPriceAndCurrency;
        }

	}
}
