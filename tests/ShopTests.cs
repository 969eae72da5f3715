/*
 * Tests of the in-game shop. OpenShop resets game data, seeds coins and unlocked weapons, saves
 * them and enters a level, so the level starts from the seeded values. It then opens the shop on
 * the COINS tab. Status and Prices read the alert message and the visible pack prices. The tests
 * walk the tabs with ShopNext and ShopPrevious, which wrap around. The order is COINS, WEAPONS,
 * the shield tab, the combo tab and LIVES.
 */
using System.Linq;
using Jaltetec.Game;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>The shop with coins, and coin packs through the store.</summary>
	public class ShopTests : GameTest
	{
		static GameControl Control { get { return GameControl.m_control; } }

		static string Status()
		{
			// Null means no purchase alert is open.
			return Active("PurchaseStatus") ? Text("PurchaseStatus/BG/Message") : null;
		}

		static string[] Prices()
		{
			// Only Price objects active in the hierarchy count, so prices on hidden tabs are left
			// out.
			return StandIn.Live().Where(go => go.name == "Price" && go.activeInHierarchy).Select(go => go.GetComponent<Text>().text).ToArray();
		}

		void OpenShop(long coins, params int[] weapons)
		{
			ToMenu();
			BinaryStorage._storage.InitStorage();
			BinaryStorage._storage.CoinsCount = coins;
			foreach (int w in weapons)
				BinaryStorage._storage.UnlockedWeapons[w] = true;
			// Saved before EnterLevel so the level reads these values.
			BinaryStorage._storage.SaveData();
			EnterLevel();
			Do("click Shop");
		}

		[Fact]
		public void CoinsBuyWeaponsBulletsArmourCombosAndLives()
		{
			OpenShop(40000, 1);
			Assert.Equal(new[] { "COINS", "40000", "2", "0" }, new[] { Text("ShopMenu/Header"), Text("StatsPanel/Coins/Count"), Text("StatsPanel/Lives/Count"), Text("StatsPanel/Shield/Count") });
			// Previous from COINS wraps to LIVES; two Nexts then pass COINS and reach WEAPONS.
			Do("click ShopPrevious");
			Assert.Equal("LIVES", Text("ShopMenu/Header"));
			Do("click ShopNext", "click ShopNext");
			Assert.Equal("WEAPONS", Text("ShopMenu/Header"));
			Do("click BOW/Unlock");
			Assert.Equal("Purchase successfull", Status());
			// Unlocking the bow gives 50 bullets; buying more adds another 50.
			Assert.Equal(50, Control.m_weapon.GetWeaponBullets(0));
			Do("click OK", "click BOW/Buy");
			Assert.Equal(100, Control.m_weapon.GetWeaponBullets(0));
			Do("click OK", "click ShopNext", "click 2000");
			Assert.Equal(100, Control.shieldHealth);
			Do("click OK", "click ShopNext", "click 2500");
			// The 2500 combo adds 50 bow bullets and 60 for weapon 1.
			Assert.Equal(new long[] { 150, 60 }, new[] { Control.m_weapon.GetWeaponBullets(0), Control.m_weapon.GetWeaponBullets(1) });
			Do("click OK", "click ShopNext", "click 4000");
			Assert.Equal(4, Control.userLives);
			// Spent: 7500 unlock, 1000 bullets, 2000 shield, 2500 combo and 4000 for two more
			// lives, leaving 23000.
			Assert.Equal(40000 - 7500 - 1000 - 2000 - 2500 - 4000, Control.GetCoins());
			Assert.Equal(Control.GetCoins().ToString(), Text("StatsPanel/Coins/Count"));
			BinaryStorage._storage.LoadData();
			// Loading from disk shows the balance was saved after the purchases.
			Assert.Equal(Control.GetCoins(), BinaryStorage._storage.CoinsCount);
			Do("click OK", "key Escape");
			Assert.False(Active("ShopMenu"));
		}

		[Fact]
		public void ComboPacksNeedTheirWeaponsUnlockedBeforeAnyCoinsAreTaken()
		{
			OpenShop(40000, 0, 1, 2);
			// Two Previous clicks from COINS reach the combo tab. With weapons 0 to 2 unlocked,
			// the 4000 pack adds 35, 35 and 60 bullets.
			Do("click ShopPrevious", "click ShopPrevious", "click 4000");
			Assert.Equal(new long[] { 35, 35, 60 }, new[] { Control.m_weapon.GetWeaponBullets(0), Control.m_weapon.GetWeaponBullets(1), Control.m_weapon.GetWeaponBullets(2) });
			Do("click OK", "click 5000");
			Assert.Equal("Unlock Bow, Pistol, machine and telescopic guns to purchase this combo pack.", Status());
			Do("click OK", "click 6000");
			Assert.Equal("Unlock all weapons to purchase this combo pack.", Status());
			// Only the 4000 pack was paid for, since 40000 - 4000 = 36000; the refused packs check
			// their weapons before taking coins.
			Assert.Equal(36000, Control.GetCoins());
		}

		[Fact]
		public void TooFewCoinsOfferTheCoinsTabAndEscapeClosesAlertThenPromptThenShop()
		{
			OpenShop(1500);
			Do("click ShopNext", "click ShopNext", "click 2000");
			// With 1500 coins the 2000 shield is refused, and the balance is left as it was.
			Assert.Equal(new[] { "Not enough", "Do you want to purchase coins?" }, new[] { Text("PurchasePrompt/BG/Header"), Text("PurchasePrompt/BG/Message") });
			Assert.Equal(1500, Control.GetCoins());
			Do("click Yes");
			Assert.False(Active("PurchasePrompt"));
			// Yes closes the prompt and switches to the COINS tab.
			Assert.Equal("COINS", Text("ShopMenu/Header"));
			Do("click 50000", "click ShopNext", "click BOW/Unlock");
			// The coin pack is not credited, so the bow unlock fails too, leaving both a status
			// alert and the purchase prompt open.
			Assert.True(Active("PurchaseStatus") && Active("PurchasePrompt"));
			// Each Escape closes only the top layer: the alert, then the prompt, then the shop.
			Do("key Escape");
			Assert.False(Active("PurchaseStatus"));
			Assert.True(Active("PurchasePrompt"));
			Do("key Escape");
			Assert.False(Active("PurchasePrompt"));
			Assert.True(Active("ShopMenu"));
			Do("key Escape");
			Assert.False(Active("ShopMenu"));
		}

		[Fact]
		public void CoinPacksShowCatalogPricesAndTheStoreAnswersUnpaid()
		{
			OpenShop(0);
			// The three coin packs show the store catalog prices in order.
			Assert.Equal(new[] { "$ 0.99", "$ 1.99", "$ 2.99" }, Prices());
			Do("click 50000");
			// By default the store answers unpaid, so no coins are credited.
			Assert.Equal("Purchase cancelled", Status());
			Assert.Equal(0, Control.GetCoins());
		}

		[Fact]
		public void APaidAnswerCreditsThePacksCoins()
		{
			OpenShop(0);
			// After AnswerPaid, the 50000 pack credits exactly its coins.
			StoreInventory.AnswerPaid();
			Do("click 50000");
			Assert.Equal("Purchase successfull", Status());
			Assert.Equal(50000, Control.GetCoins());
		}

		[Fact]
		public void AnItemTheStoreDoesNotKnowGivesAnUnknownError()
		{
			OpenShop(0);
			StoreEvents.Reset();
			// Switching away and back redraws the tab after StoreEvents.Reset; the prices still
			// come from the catalog.
			Do("click ShopNext", "click ShopPrevious");
			Assert.Equal(new[] { "$ 0.99", "$ 1.99", "$ 2.99" }, Prices());
			Do("click 50000");
			Assert.Equal("Unknown error. Please try again.", Status());
		}
	}
}
