/*
 * Describes the in-app store catalogue for the Soomla store: three single-use coin packs sold
 * through the platform market, with no currencies, currency packs, categories or lifetime items.
 * Each pack's item id doubles as its market product id, so these strings must match the products
 * set up in the app store.
 */
using Soomla.Store;
using UnityEngine;

namespace Jaltetec.Soomla
{
    public class JaltetecAssets : IStoreAssets {

        public const string ITEM_50K_COINS = "stp50kcoins";
        public const string ITEM_150K_COINS = "stp150kcoins";
        public const string ITEM_300K_COINS = "stp300kcoins";

		/// <summary>
		/// Priced at 0.99 through the market item; the 150K and 300K packs follow at 1.99 and 2.99.
		/// </summary>
		public static VirtualGood GOODS_50K_COINS = new SingleUseVG(
			"50000 coins pack, ok",
			"50000 coins will be credited to your total coins",
			ITEM_50K_COINS,
			new PurchaseWithMarket(new MarketItem(ITEM_50K_COINS, .99))
			);
		public static VirtualGood GOODS_150K_COINS = new SingleUseVG(
			"150000 coins pack, ok",
			"150000 coins will be credited to your total coins",
			ITEM_150K_COINS,
			new PurchaseWithMarket(new MarketItem(ITEM_150K_COINS, 1.99))
			);
		public static VirtualGood GOODS_300K_COINS = new SingleUseVG(
			"300000 coins pack, ok",
			"300000 coins will be credited to your total coins",
			ITEM_300K_COINS,
			new PurchaseWithMarket(new MarketItem(ITEM_300K_COINS, 2.99))
			);

        #region IStoreAssets implementation

        /// <summary>
        /// Soomla compares this number with the one it stored to decide whether to reload the asset
        /// metadata, so raise it whenever the goods list changes.
        /// </summary>
        public int GetVersion() {
            return 2;
        }

        public VirtualCurrency[] GetCurrencies() {
            return new VirtualCurrency[]{};
        }

        public VirtualGood[] GetGoods() {
            return new VirtualGood[] {GOODS_50K_COINS,GOODS_150K_COINS,GOODS_300K_COINS};
        }

        public VirtualCurrencyPack[] GetCurrencyPacks() {
            return new VirtualCurrencyPack[] {};
        }

        public VirtualCategory[] GetCategories() {
            return new VirtualCategory[] {};
        }

        public LifetimeVG[] GetNonConsumableItems() {
            return new LifetimeVG[] {};
        }

        #endregion
    }
}
