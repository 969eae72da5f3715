/*
 * Runs an in-game shop menu with five pages (coins, weapons, armour, combos and lives) driven by
 * the static tables in ShopConstants. Every page change and purchase goes through UpdateShopItems,
 * which shows the right scroll view, empties it, rebuilds its entries from a JSON pack string or
 * the weapon table, and wires each entry's button to a purchase method. Coin packs go through the
 * store's BuyItem and are credited later by InAppPurchaseSuccessfull from the quantity kept in
 * coinsQuantity. All other purchases are paid in coins through GameControl, saved, then redrawn.
 * The alert and purchasePrompt flags record which overlay is open, so HandleNavigation can close
 * the top one first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Jaltetec.Soomla;
using Jaltetec.Game;
using Soomla;
using Soomla.Store;

namespace Sh.Generic
{
		/// <summary>
		/// Holds only static tables for SHShop. The per-weapon arrays are indexed by the GunType
		/// value, BOW 0 to GUN_MISSILE 4. For example, index 1 costs 12500 coins to unlock, starts
		/// with 50 bullets, and refills 50 bullets for 1750 coins. BulletCombos rows are combo
		/// actions 0 to 3, and its columns are those same weapon indices.
		/// </summary>
		public class ShopConstants: MonoBehaviour
		{
				public const int SHOP_COINS = 0;
				public const int SHOP_WEAPONS = 1;
				public const int SHOP_ARMS = 2;
				public const int SHOP_COMBOS = 3;
				public const int SHOP_LIFES = 4;
                /// <summary>
                /// Wrap-around bound for page navigation; the SHOP_* values 0 to 4 are the page
                /// indices.
                /// </summary>
                public const int SHOPCOUNT = 5;

                /// <summary>
                /// One header per page index, so its length has to stay equal to SHOPCOUNT.
                /// </summary>
                public static string[] ShopHeaders = {
                    "COINS", "WEAPONS", "ARMER", "COMBOS", "LIVES" };

                /*WEAPON PRICES*/
                public static long [] WeaponPrices = {
				        7500, 
				        12500, 
				        25000, 
				        37500, 
				        50000};

                 /*WEAPON BULLETS*/
                 public static long[] WeaponBullets = {
				            50, 
				            50, 
				            30, 
				            20, 
				            10};

                /*BULLET PRICES*/
                public static int[] BulletPrices = { 
						1000,1750,2500,3000,2800};
                /*BULLET QUANTITIES */
                public static int[] BulletQuantities = {
						50, 50, 40, 30, 20};
                /*BULLET NAMES */
				public static string[] Bullet_Names ={
						"A", "P", "M", "T", "L"};
				/*BULLET ARRANGEMENTS */
				public static int[,] BulletCombos = {
						{50, 50, 0, 0, 0}, 
						{25, 25, 50, 0, 0}, 
						{15, 25, 25, 35, 0}, 
						{10, 25, 25, 20, 20}};

                /// <summary>
                /// Each pack entry has a quantity, price and action. For coin packs the action
                /// selects the store item in both CoinsShopActions and GetPrice, and the price
                /// string is only the fallback label when the store item is not found.
                /// </summary>
                public const string CoinPacks = "{\"data\": [{\"quantity\": 50000,\"price\": \"$ 0.99\",\"action\":0},{\"quantity\": 150000,\"price\": \"$ 1.99\", \"action\":1}, {\"quantity\": 300000,\"price\": \"$ 2.99\",\"action\":2}]}";
				/// <summary>
				/// Armour packs: quantity is the shield strength passed to EnableShield and price
				/// is a coin cost, for example 250 strength for 4000 coins.
				/// </summary>
				public const string ArmsPacks = "{\"data\": [{\"quantity\": 100,\"price\": 2000,\"action\":0},{\"quantity\": 250,\"price\": 4000, \"action\":1}, {\"quantity\": 500,\"price\": 8000,\"action\":2}]}";
				/// <summary>
				/// Combo packs: the action selects the BulletCombos row that is displayed and
				/// granted. Each row's counts add up to 100, for example 15 + 25 + 25 + 35 for
				/// action 2.
				/// </summary>
				public const string BulletComboPacks = "{\"data\": [{\"quantity\": 100,\"price\": 2500,\"action\":0},{\"quantity\": 100,\"price\": 4000, \"action\":1}, {\"quantity\": 100,\"price\": 5000, \"action\":2}, {\"quantity\": 100,\"price\": 6000,\"action\":3}]}";
				/// <summary>
				/// Lives packs: quantity lives for price coins, for example 5 lives for 8000 coins.
				/// </summary>
				public const string LivesPacks = "{\"data\": [{\"quantity\": 2,\"price\": 4000,\"action\":0},{\"quantity\": 5,\"price\": 8000, \"action\":1}, {\"quantity\": 10,\"price\": 12000,\"action\":2}]}";
		}

    /// <summary>
    /// InitShop has to run before anything else, because it caches StatsPanel and registers the
    /// prompt buttons.
    /// </summary>
    public class SHShop : MonoBehaviour
    {
        [SerializeField]
        Text ShopHeader;
        [SerializeField]
        GameObject ShopMenu;
        [SerializeField]
        GameObject ShopEntry;
        [SerializeField]
        GameObject ShopScrollview;
        [SerializeField]
        GameObject WeaponScrollview;
        /// <summary>
        /// The weapons page uses one of these two prefabs per weapon, depending on whether that
        /// weapon is unlocked.
        /// </summary>
        [SerializeField]
        GameObject WeaponLockedEntry, WeaponUnlockedEntry;
        /// <summary>
        /// Indexed by currentShop, so the array needs entries up to index 4.
        /// </summary>
        [SerializeField]
        Sprite[] ShopIcons;
        [SerializeField]
        public GameObject PurchaseStatus;
        [SerializeField]
        public GameObject PurchasePromptScreen;

        /// <summary>
        /// Found under ShopMenu in InitShop; UpdateStats reads the Coins, Lives and Shield counters
        /// from it.
        /// </summary>
        Transform StatsPanel;

        /// <summary>
        /// Parsed pack entries of the current page; each item is cast to a string-to-object
        /// dictionary.
        /// </summary>
        List<object> ShopList;
        /// <summary>
        /// Current page, from 0 to SHOPCOUNT - 1, matching the ShopConstants.SHOP_* values.
        /// </summary>
        int currentShop;
        /// <summary>
        /// Quantity of the last coin pack sent to the store, added to the balance by
        /// InAppPurchaseSuccessfull.
        /// </summary>
        long coinsQuantity;
        /// <summary>
        /// True while the purchase status popup is showing.
        /// </summary>
        bool alert;
        /// <summary>
        /// True while the not-enough-coins prompt is showing.
        /// </summary>
        bool purchasePrompt;
        /// <summary>
        /// Filled by CanBuyCombo with the unlock requirement of the combo it last checked.
        /// </summary>
        string weaponMsg = string.Empty;

        /// <summary>
        /// Order matters: StatsPanel must be found before UpdateShopItems calls UpdateStats. Prompt
        /// listeners are added, not replaced, so each extra InitShop call registers another set.
        /// </summary>
        public void InitShop()
        {
            StatsPanel = ShopMenu.transform.Find("StatsPanel");
            HideShop();
            // The shop always starts on the coins page.
            currentShop = 0;
            UpdateShopItems();
            InitPurchasePrompt();
            HidePurchasePrompt();
            HidePurchaseStatus();
        }
        /// <summary>
        /// Reopens on whichever page was shown last.
        /// </summary>
        public void ShowShop()
        {
            UpdateShopItems();
            ShopMenu.SetActive(true);
        }

        public void ShowLivesShop()
        {
            currentShop = ShopConstants.SHOP_LIFES;
            UpdateShopItems();
            ShopMenu.SetActive(true);
        }
        /// <summary>
        /// Clears GameControl's IsShop flag as well as hiding the menu.
        /// </summary>
        public void HideShop()
        {
            GameControl.m_control.IsShop = false;
            ShopMenu.SetActive(false);
        }

        /// <summary>
        /// Cycles forward and wraps, so from page 4 (lives) it returns to 0 (coins).
        /// </summary>
        public void NextShopItems()
        {
            currentShop++;
            if (currentShop >= ShopConstants.SHOPCOUNT)
            {
                currentShop = 0;
            }
            UpdateShopItems();
        }

        /// <summary>
        /// Cycles backward and wraps, so from page 0 it goes to SHOPCOUNT - 1, which is page 4.
        /// </summary>
        public void PreviousShopItems()
        {
            currentShop--;
            if (currentShop < 0)
            {

                currentShop = ShopConstants.SHOPCOUNT - 1;
            }
            UpdateShopItems();
        }

        /*
        Coins Shop
        These will come in with 0 action
        */
        private void SetCoinsShop()
        {
            // Used by the prompt's Yes button to send a player who is short of coins to the coins
            // page.
            currentShop = ShopConstants.SHOP_COINS;
            UpdateShopItems();
        }
        /*
        Main handler of back button for shop
        */
        public void HandleNavigation()
        {
            // Closes only the topmost layer: the status popup first, then the prompt, and the shop
            // itself only when neither is open.
            if (alert)
                HideAlert();
            else if (purchasePrompt)
                HidePurchasePrompt();
            else
                HideShop();
        }

        void UpdateStats()
        {
            StatsPanel.Find("Coins").Find("Count").GetComponent<Text>().text = GameControl.m_control.GetCoins().ToString();
            StatsPanel.Find("Lives").Find("Count").GetComponent<Text>().text = GameControl.m_control.userLives.ToString();
            StatsPanel.Find("Shield").Find("Count").GetComponent<Text>().text = GameControl.m_control.shieldHealth.ToString();
        }

        /// <summary>
        /// Central redraw used after every page change and purchase; it swaps the visible scroll
        /// view, empties it, rebuilds the page's entries, then refreshes the stats.
        /// </summary>
        void UpdateShopItems()
        {
            ShopHeader.text = ShopConstants.ShopHeaders[currentShop];
            if (currentShop == ShopConstants.SHOP_WEAPONS)
            {
                // The weapons page has its own scroll view, so the two parents are toggled and
                // only one is visible.
                ShopScrollview.transform.parent.gameObject.SetActive(false);
                WeaponScrollview.transform.parent.gameObject.SetActive(true);
                foreach (Transform child in WeaponScrollview.transform)
                {
                    // Unity's Destroy takes effect at the end of the frame, so destroying children
                    // while iterating the transform works; the old entries still exist until then.
                    GameObject.Destroy(child.gameObject);
                }
            }
            else
            {
                ShopScrollview.transform.parent.gameObject.SetActive(true);
                WeaponScrollview.transform.parent.gameObject.SetActive(false);
                foreach (Transform child in ShopScrollview.transform)
                {
                    GameObject.Destroy(child.gameObject);
                }
            }
            switch (currentShop)
            {
                case ShopConstants.SHOP_COINS:
                    PopulateCoinsShopItems();
                    break;
                case ShopConstants.SHOP_WEAPONS:
                    PopulateWeapons();
                    break;
                case ShopConstants.SHOP_ARMS:
                    PopulateArmsItems();
                    break;
                case ShopConstants.SHOP_COMBOS:
                    PopulateBulletComboItems();
                    break;
                case ShopConstants.SHOP_LIFES:
                    PopulateLifeShopItems();
                    break;
            }
            // Stats are refreshed on every redraw, which is how the balances change on screen
            // after a purchase.
            UpdateStats();
        }

        /// <summary>
        /// Builds one entry per coin pack; each button starts a store purchase for its action and
        /// passes along the pack quantity.
        /// </summary>
        void PopulateCoinsShopItems()
        {
            ShopList = Util.DeserializeScores(ShopConstants.CoinPacks);
            foreach (object item in ShopList)
            {
                Dictionary<string, object> shop_entry = (Dictionary<string, object>)item;
                GameObject obj = Instantiate(ShopEntry);
                obj.transform.SetParent(ShopScrollview.transform, false);
                // Values are read through ToString and then parsed, so whichever numeric type the
                // deserializer returns is accepted.
                int action = int.Parse(shop_entry["action"].ToString());
                Transform quantity = obj.transform.Find("Quantity");
                quantity.GetComponent<Text>().text = shop_entry["quantity"].ToString();
                Transform icon = obj.transform.Find("Icon");
                icon.GetComponent<Image>().sprite = ShopIcons[currentShop];
                GameObject purchaseIcon = obj.transform.Find ("PriceBg").transform.Find ("Icon").gameObject;
                // Only coin packs hide the price icon; their price text comes from GetPrice rather
                // than being a coin cost.
                purchaseIcon.SetActive (false);
                Transform price = obj.transform.Find ("PriceBg").transform.Find ("Price");
                // GetPrice falls back to this JSON price string when the store item is not found.
                price.GetComponent<Text> ().text = GetPrice(action, shop_entry ["price"].ToString ());
                // action and shop_entry are declared inside the loop body, so each button's
                // closure keeps its own pack.
                obj.GetComponent<Button>().onClick.AddListener(() => {
                    CoinsShopActions(action, long.Parse(shop_entry["quantity"].ToString()));
                });
            }
        }
        /// <summary>
        /// Stores the pack quantity before calling the store, because the coins are added only
        /// later in InAppPurchaseSuccessfull. For example, action 1 buys the 150K item and stores
        /// 150000.
        /// </summary>
        void CoinsShopActions(int action, long quantity)
        {
            coinsQuantity = quantity;
            Debug.Log("Quantity " + coinsQuantity);
            try
            {
                // An action outside 0 to 2 buys nothing, but the shop still redraws.
                switch (action)
                {
                    case 0:
                        StoreInventory.BuyItem(JaltetecAssets.GOODS_50K_COINS.ItemId);
                        break;
                    case 1:
                        StoreInventory.BuyItem(JaltetecAssets.GOODS_150K_COINS.ItemId);
                        break;
                    case 2:
                        StoreInventory.BuyItem(JaltetecAssets.GOODS_300K_COINS.ItemId);
                        break;
                }
                // This redraw runs right after the store call, before any coins are credited.
                UpdateShopItems();
            }
            catch (VirtualItemNotFoundException)
            {
                // Only VirtualItemNotFoundException is caught here; it shows the error entry of
                // Strings.PurchaseMessages.
                ShowPurchaseStatus((int) PurchaseStatusCodes.PURCHASE_ERROR);
                Debug.Log("Purchase error");
            }
        }

        /// <summary>
        /// Builds one entry per weapon index from 0 to GameControl.GUN_COUNT - 1. An unlocked
        /// weapon shows its ammo and a refill Buy button; a locked one shows its unlock price and
        /// an Unlock button.
        /// </summary>
        void PopulateWeapons()
        {
            for (short i = 0; i < GameControl.GUN_COUNT; i++)
            {
                bool isunlocked = GameControl.m_control.m_weapon.WeaponsUnlocked[i];
                GameObject obj = Instantiate(isunlocked ? WeaponUnlockedEntry : WeaponLockedEntry);
                obj.transform.SetParent(WeaponScrollview.transform, false);
                Transform header = obj.transform.Find("Header");
                header.GetComponent<Text>().text = Strings.WeaponNames[i];
                Transform icon = obj.transform.Find("Icon");
                icon.GetComponent<Image>().sprite = GameControl.m_control.m_weapon.WeaponIcons[i];
                // Copies the loop counter, because a for-loop variable is a single variable shared
                // by all iterations and lambdas capturing i would all see its final value.
                short action = i;
                Transform panel = obj.transform.Find("Panel");
                if (isunlocked)
                {
                    Transform bullet_panel = panel.Find("Bullets");
                    Transform bulletCount = bullet_panel.Find("BCount");
                    // Current ammo of this weapon, read from the weapon state rather than from
                    // ShopConstants.
                    bulletCount.GetComponent<Text>().text = GameControl.m_control.m_weapon.GetWeaponBullets(action).ToString();
                    bullet_panel.Find("Icon").GetComponent<Image>().sprite = GameControl.m_control.m_weapon.BulletIcons[action];
                    // Only the wording of the label depends on the weapon: BOW says Arrows,
                    // GUN_MISSILE says Missiles, and the others say Bullets. For example, BOW
                    // reads "Add 50 Arrows at 1000 coins".
                    if (action == (int)GunType.BOW)
                    {
                        panel.Find("Message").GetComponent<Text>().text = "Add " + ShopConstants.BulletQuantities[action] + " Arrows at " + ShopConstants.BulletPrices[action] + " coins";
                    }
                    else if (action == (int)GunType.GUN_MISSILE)
                    {
                        panel.Find("Message").GetComponent<Text>().text = "Add " + ShopConstants.BulletQuantities[action] + " Missiles at " + ShopConstants.BulletPrices[action] + " coins";
                    }
                    else
                    {
                        panel.Find("Message").GetComponent<Text>().text = "Add " + ShopConstants.BulletQuantities[action] + " Bullets at " + ShopConstants.BulletPrices[action] + " coins";
                    }
                    Button button = panel.Find("Buy").GetComponent<Button>();
                    button.onClick.AddListener(() =>
                    {
                        PurchaseBullets(action);
                    });
                }
                else
                {
                    Text text = panel.Find("PricePanel").Find("Price").GetComponent<Text>();
                    // For example, GUN_MACHINE (index 2) shows 25000.
                    text.text = ShopConstants.WeaponPrices[action].ToString();
                    Button button = panel.Find("Unlock").GetComponent<Button>();
                    button.onClick.AddListener(() =>
                    {
                        UnlockWeapon(action);
                    });
                }
            }
        }

        /*
        By convention arms packs are coins through currency
        */
        void PopulateArmsItems()
        {
            // Entries show a Strength value and a coin price; the button passes both straight to
            // PurchaseArms.
            ShopList = Util.DeserializeScores(ShopConstants.ArmsPacks);
            foreach (object item in ShopList)
            {
                Dictionary<string, object> shop_entry = (Dictionary<string, object>)item;
                GameObject obj = Instantiate(ShopEntry);
                obj.transform.SetParent(ShopScrollview.transform, false);
                int action = int.Parse(shop_entry["action"].ToString());
                Transform quantity = obj.transform.Find("Quantity");
                quantity.GetComponent<Text>().text = "Strength\n" + shop_entry["quantity"].ToString();
                Transform icon = obj.transform.Find("Icon");
                icon.GetComponent<Image>().sprite = ShopIcons[currentShop];
                Transform price = obj.transform.Find("PriceBg").transform.Find("Price");
                price.GetComponent<Text>().text = shop_entry["price"].ToString();
                obj.GetComponent<Button>().onClick.AddListener(() => {
                    PurchaseArms(action, int.Parse(shop_entry["quantity"].ToString()), long.Parse(shop_entry["price"].ToString()));
                });
            }
        }

        /*
        By convention combo packs are coins through currency
        */
        void PopulateBulletComboItems()
        {
            // The quantity text here is built from the BulletCombos row for the action, not from
            // the pack's quantity field.
            ShopList = Util.DeserializeScores(ShopConstants.BulletComboPacks);
            foreach (object item in ShopList)
            {
                Dictionary<string, object> shop_entry = (Dictionary<string, object>)item;
                GameObject obj = Instantiate(ShopEntry);
                obj.transform.SetParent(ShopScrollview.transform, false);
                int action = int.Parse(shop_entry["action"].ToString());
                string quantity_string = string.Empty;
                int tempCount;
                // Lists only the nonzero counts of the row. For example, action 1, row {25, 25,
                // 50, 0, 0}, gives "25 A", "25 P" and "50 M" on three lines. GUN_COUNT must not
                // exceed the five columns of BulletCombos and the five entries of Bullet_Names.
                for (int i = 0; i < GameControl.GUN_COUNT; i++)
                {
                    tempCount = ShopConstants.BulletCombos[action, i];
                    if (tempCount > 0)
                        quantity_string += tempCount + " " + ShopConstants.Bullet_Names[i] + "\n";
                }
                Transform quantity = obj.transform.Find("Quantity");
                quantity.GetComponent<Text>().text = quantity_string;
                Transform icon = obj.transform.Find("Icon");
                icon.GetComponent<Image>().sprite = ShopIcons[currentShop];
                Transform price = obj.transform.Find("PriceBg").transform.Find("Price");
                price.GetComponent<Text>().text = shop_entry["price"].ToString();
                obj.GetComponent<Button>().onClick.AddListener(() => {
                    PurchaseComboPack(action, int.Parse(shop_entry["quantity"].ToString()), long.Parse(shop_entry["price"].ToString()));
                });
            }
        }

        /// <summary>
        /// Builds one entry per lives pack; the button passes the pack's quantity and coin price to
        /// PurchaseLifes.
        /// </summary>
        void PopulateLifeShopItems()
        {
            ShopList = Util.DeserializeScores(ShopConstants.LivesPacks);
            foreach (object item in ShopList)
            {
                Dictionary<string, object> shop_entry = (Dictionary<string, object>)item;
                GameObject obj = Instantiate(ShopEntry);
                obj.transform.SetParent(ShopScrollview.transform, false);
                int action = int.Parse(shop_entry["action"].ToString());
                Transform quantity = obj.transform.Find("Quantity");
                quantity.GetComponent<Text>().text = shop_entry["quantity"].ToString();
                Transform icon = obj.transform.Find("Icon");
                icon.GetComponent<Image>().sprite = ShopIcons[currentShop];
                Transform price = obj.transform.Find("PriceBg").transform.Find("Price");
                price.GetComponent<Text>().text = shop_entry["price"].ToString();
                obj.GetComponent<Button>().onClick.AddListener(() => {
                    PurchaseLifes(action, int.Parse(shop_entry["quantity"].ToString()), long.Parse(shop_entry["price"].ToString()));
                });
            }
        }

        #region Setup Shop options - Purchases/Rewards
        /*
        BULLET,WEAPON & COMBO PURCHASES
        Thse are bought with virtual Currency
        */
        void PurchaseBullets(int action)
        {
            // If the balance covers BulletPrices[action], the cost is spent, the refill quantity
            // is added, and the game is saved before redrawing; otherwise the not-enough-coins
            // prompt opens. For example, action 2 needs 2500 coins for 40 bullets.
            long coinsBal = GameControl.m_control.GetCoins();
            long coinsrequired = ShopConstants.BulletPrices[action];
            int bullets = ShopConstants.BulletQuantities[action];
            if (coinsBal >= coinsrequired)
            {
                // Coins are spent by adding a negative amount.
                GameControl.m_control.AddCoins(-coinsrequired, true);
                GameControl.m_control.m_weapon.AddBullets(action, bullets);
                // Saved before the redraw and the status popup.
                GameControl.m_control.SaveData();
                UpdateShopItems();
                ShowPurchaseStatus((int) PurchaseStatusCodes.PURCHASE_SUCCESS);
            }
            else
            {
                Debug.Log("not enough coins");
                ShowPurchasePrompt();
            }
        }

        /// <summary>
        /// Unlike PurchaseBullets, ammo is set, not added, to the starting count in
        /// ShopConstants.WeaponBullets. For example, unlocking GUN_TELESCOPIC (index 3) costs 37500
        /// coins and sets 20 bullets.
        /// </summary>
        void UnlockWeapon(int action)
        {
            long coinsBal = GameControl.m_control.GetCoins();
            long coinsrequired = ShopConstants.WeaponPrices[action];
            if (coinsBal >= coinsrequired)
            {
                GameControl.m_control.AddCoins(-coinsrequired, true);
                GameControl.m_control.m_weapon.UnlockWeapon(action);
                GameControl.m_control.m_weapon.WeaponBullets[action] = ShopConstants.WeaponBullets[action];
                GameControl.m_control.SaveData();
                UpdateShopItems();
                ShowPurchaseStatus((int) PurchaseStatusCodes.PURCHASE_SUCCESS);
            }
            else
            {
                Debug.Log("not enough coins");
                ShowPurchasePrompt();
            }
        }

        /// <summary>
        /// quantity goes to EnableShield as shield strength; for example, the 500-strength pack
        /// costs 8000 coins.
        /// </summary>
        void PurchaseArms(int action, int quantity, long price)
        {
            long coinsBal = GameControl.m_control.GetCoins();
            if (coinsBal >= price)
            {
                GameControl.m_control.AddCoins(-price, true);
                GameControl.m_control.EnableShield(quantity);
                GameControl.m_control.SaveData();
                UpdateShopItems();
                ShowPurchaseStatus((int) PurchaseStatusCodes.PURCHASE_SUCCESS);
            }
            else
            {
                Debug.Log("not enough coins");
                ShowPurchasePrompt();
            }
        }

        /// <summary>
        /// A combo requires every weapon whose column is nonzero in its BulletCombos row. Row 0
        /// needs bow and pistol, each later row adds the next weapon, and row 3 needs all five.
        /// weaponMsg is set whatever the result but is shown only when this returns false. Actions
        /// outside 0 to 3 return false with an empty message.
        /// </summary>
        bool CanBuyCombo(int action)
        {
            bool flag = false;
            weaponMsg = string.Empty;
            switch(action)
            {
                case 0:
                    flag = GameControl.m_control.m_weapon.IsWeaponUnlocked((int)GunType.BOW) && GameControl.m_control.m_weapon.IsWeaponUnlocked((int)GunType.GUN_PISTOL);
                    weaponMsg = "Unlock Bow and Pistol to purchase this combo pack.";
                    break;
                case 1:
                    flag = GameControl.m_control.m_weapon.IsWeaponUnlocked((int)GunType.BOW) && GameControl.m_control.m_weapon.IsWeaponUnlocked((int)GunType.GUN_PISTOL) && GameControl.m_control.m_weapon.IsWeaponUnlocked((int)GunType.GUN_MACHINE);
                    weaponMsg = "Unlock Bow, Pistol and machine gun to purchase this combo pack.";
                    break;
                case 2:
                    flag = GameControl.m_control.m_weapon.IsWeaponUnlocked((int)GunType.BOW) && GameControl.m_control.m_weapon.IsWeaponUnlocked((int)GunType.GUN_PISTOL) && GameControl.m_control.m_weapon.IsWeaponUnlocked((int)GunType.GUN_MACHINE) && GameControl.m_control.m_weapon.IsWeaponUnlocked((int)GunType.GUN_TELESCOPIC);
                    weaponMsg = "Unlock Bow, Pistol, machine and telescopic guns to purchase this combo pack.";
                    break;
                case 3:
                    flag = GameControl.m_control.m_weapon.IsWeaponUnlocked((int)GunType.BOW) && GameControl.m_control.m_weapon.IsWeaponUnlocked((int)GunType.GUN_PISTOL) && GameControl.m_control.m_weapon.IsWeaponUnlocked((int)GunType.GUN_MACHINE) && GameControl.m_control.m_weapon.IsWeaponUnlocked((int)GunType.GUN_TELESCOPIC) && GameControl.m_control.m_weapon.IsWeaponUnlocked((int)GunType.GUN_MISSILE);
                    weaponMsg = "Unlock all weapons to purchase this combo pack.";
                    break;
            }
            return flag;
        }

        void PurchaseComboPack(int action, int quantity, long price)
        {
            // The unlock check comes before the balance check, so a player who is missing a weapon
            // sees the requirement, not the coins prompt.
            if (!CanBuyCombo(action))
            {
                ShowPurchaseStatus(weaponMsg);
                return;
            }
            long coinsBal = GameControl.m_control.GetCoins();
            if (coinsBal >= price)
            {
                GameControl.m_control.AddCoins(-price, true);
                // Adds every column of the row, including zero counts. For example, action 0 adds
                // 50 to bow and 50 to pistol and 0 to the rest.
                for (int i = 0; i < GameControl.GUN_COUNT; i++)
                {
                    GameControl.m_control.m_weapon.AddBullets(i, ShopConstants.BulletCombos[action, i]);
                }
                GameControl.m_control.SaveData();
                UpdateShopItems();
                ShowPurchaseStatus((int) PurchaseStatusCodes.PURCHASE_SUCCESS);
            }
            else
            {
                Debug.Log("not enough coins");
                ShowPurchasePrompt();
            }
        }

        /// <summary>
        /// For example, action 0 gives 2 lives for 4000 coins.
        /// </summary>
        void PurchaseLifes(int action, int quantity, long price)
        {
            long coinsBal = GameControl.m_control.GetCoins();
            if (coinsBal >= price)
            {
                GameControl.m_control.AddCoins(-price, true);
                GameControl.m_control.AddLives(quantity);
                GameControl.m_control.SaveData();
                UpdateShopItems();
                ShowPurchaseStatus((int) PurchaseStatusCodes.PURCHASE_SUCCESS);
            }
            else
            {
                Debug.Log("not enough coins");
                ShowPurchasePrompt();
            }
        }
        #endregion
        /// <summary>
        /// Resolves the label for a coin pack. It first asks JaltetecBilling for the localized
        /// price with currency. If that comes back empty, it builds "$ " plus the item's amount
        /// from StoreInfo. It uses dPrice only when the store reports the item as not found.
        /// </summary>
        public string GetPrice(int action, string dPrice)
        {
            string price;
            try{
                string productId = string.Empty;
                switch (action)
                {
                    case 0:
                        productId = JaltetecAssets.GOODS_50K_COINS.ItemId;
                        break;
                    case 1:
                        productId = JaltetecAssets.GOODS_150K_COINS.ItemId;
                        break;
                    case 2:
                        productId = JaltetecAssets.GOODS_300K_COINS.ItemId;
                        break;
                }
                price = JaltetecBilling.GetItemLocalPriceWithCurrency(productId);
                if (price == string.Empty)
                {
                    double temp = 0.0;
                    // The purchase type is either payment with a virtual item, which uses its
                    // Amount, or payment through the market, which uses MarketItem.Price.
                    PurchasableVirtualItem item = (PurchasableVirtualItem)StoreInfo.GetItemByItemId (productId);
                    if (item.PurchaseType.GetType() == typeof(PurchaseWithVirtualItem))
                    {
                        PurchaseWithVirtualItem purchase = (PurchaseWithVirtualItem)item.PurchaseType;
                        temp = purchase.Amount;
                    }
                    else
                    {
                        PurchaseWithMarket purchase = (PurchaseWithMarket)item.PurchaseType;
                        temp = purchase.MarketItem.Price;
                    }
                    // For example, a market price of 0.99 becomes "$ 0.99".
                    price = "$ " + (float) temp;
                }
            }
            catch(VirtualItemNotFoundException)
            {
                // A missing store item falls back to the price string from the JSON pack.
                price = dPrice;
            }
            return price;
        }

        /// <summary>
        /// Type 0 adds coinsQuantity, which the last CoinsShopActions call stored, so that call has
        /// to come first. Every type, including unknown ones, shows the success status.
        /// </summary>
        public void InAppPurchaseSuccessfull(int type)
        {
            switch (type)
            {
                case 0:
                    GameControl.m_control.AddCoins(coinsQuantity, true);
                    GameControl.m_control.SaveData();
                    UpdateShopItems();
                    break;
            }
            ShowPurchaseStatus((int)PurchaseStatusCodes.PURCHASE_SUCCESS);
        }

        public void PurchaseCancelled()
        {
            // Shows the cancelled entry of Strings.PurchaseMessages.
            ShowPurchaseStatus((int) PurchaseStatusCodes.PURCHASE_CANCELLED);
        }

        //Generic to show Purchase status
        public void HideAlert()
        {
            // Clearing alert lets HandleNavigation move on to the prompt or the shop the next time
            // back is pressed.
            alert = false;
            HidePurchaseStatus();
        }

        /// <summary>
        /// StatusId indexes Strings.PurchaseMessages, so it is expected to be a PurchaseStatusCodes
        /// value.
        /// </summary>
        public void ShowPurchaseStatus(int StatusId)
        {
            alert = true;
            PurchaseStatus.transform.Find("BG").Find("Message").GetComponent<Text>().text = Strings.PurchaseMessages[StatusId];
            PurchaseStatus.SetActive(true);
        }

        /// <summary>
        /// Used for free text such as the combo unlock requirement, and sets alert in the same way.
        /// </summary>
        public void ShowPurchaseStatus(string message)
        {
            alert = true;
            PurchaseStatus.transform.Find("BG").Find("Message").GetComponent<Text>().text = message;
            PurchaseStatus.SetActive(true);
        }

        void HidePurchaseStatus()
        {
            PurchaseStatus.SetActive(false);
        }

        /*
        Initial screen to prompt if you would like to move to shop to get Coins
        */
        void InitPurchasePrompt()
        {
            // Registers the Close, Yes and No buttons; Yes also switches to the coins page so the
            // player can buy more.
            Transform BG = PurchasePromptScreen.transform.Find("BG").transform;
            BG.Find("Close").GetComponent<Button>().onClick.AddListener(() => {
                HidePurchasePrompt();
            });
            Transform Panel = BG.Find("Panel").transform;
            Panel.Find("Yes").GetComponent<Button>().onClick.AddListener(() => {
                HidePurchasePrompt();
                SetCoinsShop();
            });
            Panel.Find("No").GetComponent<Button>().onClick.AddListener(() => {
                HidePurchasePrompt();
            });
        }

        void ShowPurchasePrompt()
        {
            // The header and message are rewritten from Strings each time the prompt is shown.
            purchasePrompt = true;
            Transform BG = PurchasePromptScreen.transform.Find("BG").transform;
            BG.Find("Header").GetComponent<Text>().text = Strings.STR_COINS;
            BG.Find("Message").GetComponent<Text>().text = Strings.STR_BUYCOINS;
            PurchasePromptScreen.SetActive(true);

        }

        void HidePurchasePrompt()
        {
            purchasePrompt = false;
            PurchasePromptScreen.SetActive(false);
        }

    }
}
