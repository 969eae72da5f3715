/*
 * Keeps the player's current weapon, each weapon's bullet count and unlock flag, copying them to
 * and from BinaryStorage._storage, and builds the weapon selection list. InitWeaponData loads
 * icons and stored state, and has to run before the icon getters because InitIcons fills those
 * arrays. If the stored choice can't be used, it falls back through WeaponAutoSwap. ChangeWeapon
 * and SetWeaponNone save at once and refresh the game UI through GameControl.m_control, and
 * DecreaseBullet swaps automatically when ammo runs out. Every array is indexed by weapon id, and
 * SelectedWeapon may also hold GameConstants.WEAPON_NONE.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Jaltetec.Game
{
    public class Weapon : MonoBehaviour
    {
        public GameObject WeaponUI;
        public GameObject WeaponScrollview;
        public GameObject WeaponLockedEntry;
        public GameObject WeaponUnlockedEntry;
        public Sprite[] WeaponIcons;
        public Sprite[] BulletIcons;
        /// <summary>
        /// These are starting values only: InitWeaponData overwrites every slot from storage, and
        /// the loops over GameConstants.WEAPON_COUNT expect these arrays to be at least that long.
        /// </summary>
        [HideInInspector]
        public long[] WeaponBullets = { 50, 50, 30, 20, 10 };
        [HideInInspector]
        public bool[] WeaponsUnlocked = { true, true, true, true, true };
        [HideInInspector]
        public long[] UnlockWeight = { 7500, 12500, 25000, 37500, 50000 };
        [HideInInspector]
        public short SelectedWeapon;
        public Sprite WeaponNoneIcon;
        private int weaponToUnlock;

        public void Init()
        {
            // The in-game weapon display is refreshed only when a weapon is held, but the
            // selection panel starts hidden either way.
            if (SelectedWeapon != GameConstants.WEAPON_NONE)
            {
                GameControl.m_control.UpdateWeaponUI();
            }
            HideWeaponSelection();
        }

        private void InitIcons()
        {
            WeaponIcons = new Sprite[Strings.WeaponIcons.Length];
            BulletIcons = new Sprite[Strings.BulletIcons.Length];

            // One loop fills both arrays, so Strings.BulletIcons needs at least as many entries as
            // Strings.WeaponIcons.
            for (int wc = 0; wc < Strings.WeaponIcons.Length; wc++)
            {
                WeaponIcons[wc] = Resources.Load<Sprite>(Strings.WeaponIcons[wc]);
                BulletIcons[wc] = Resources.Load<Sprite>(Strings.BulletIcons[wc]);
            }
        }

        public void SaveWeaponData()
        {
            // Copies the selection and each slot into the shared storage object; ChangeWeapon and
            // SetWeaponNone call this after changing SelectedWeapon.
            BinaryStorage._storage.CurrentWeapon = SelectedWeapon;
            for (int wc=0; wc < GameConstants.WEAPON_COUNT; wc++)
            {
                BinaryStorage._storage.Bullets[wc] = WeaponBullets[wc];
                BinaryStorage._storage.UnlockedWeapons[wc] = WeaponsUnlocked[wc];
            }
        }

        public void InitWeaponData()
        {
            InitIcons();
            SelectedWeapon = BinaryStorage._storage.CurrentWeapon;

            for (int wc = 0; wc < GameConstants.WEAPON_COUNT; wc++)
            {
                WeaponBullets[wc] = BinaryStorage._storage.Bullets[wc];
                WeaponsUnlocked[wc] = BinaryStorage._storage.UnlockedWeapons[wc];
            }

            // WEAPON_NONE is tested first, so short-circuiting keeps it from being used as an
            // index. For example, stored weapon 2 with 0 bullets makes the last test true and
            // triggers a swap.
            if (SelectedWeapon == GameConstants.WEAPON_NONE || !WeaponsUnlocked[SelectedWeapon] || WeaponBullets[SelectedWeapon] <= 0)
                WeaponAutoSwap();
        }

        private void WeaponAutoSwap()
        {
            // Scans from the last weapon down and takes the first one that is unlocked and has
            // ammo. For example, if weapons 4 and 3 are empty and weapon 2 has 30 bullets, weapon
            // 2 is chosen. If none is usable, the player falls back to no weapon.
            for (short wc = 4; wc >= 0; wc--)
            {
                if (WeaponsUnlocked[wc] && WeaponBullets[wc] > 0)
                {
                    ChangeWeapon(wc);
                    return;
                }
            }

            SetWeaponNone();
        }

        public void HandleNavigation()
        {
            GameControl.m_control.HideWeaponMenu();
        }

        public int GetWeaponId()
        {
            return SelectedWeapon;
        }

        public Sprite GetWeaponIcon()
        {
            return WeaponIcons[SelectedWeapon];
        }

        public Sprite GetBulletIcon()
        {
            return BulletIcons[SelectedWeapon];
        }

        public long GetWeaponBullets()
        {
            if (SelectedWeapon == GameConstants.WEAPON_NONE)
            {
                return 0;
            }

            return WeaponBullets[SelectedWeapon];
        }

        public long GetWeaponBullets(int weaponId)
        {
            return WeaponBullets[weaponId];
        }

        public void AddBullets(int value)
        {
            WeaponBullets[SelectedWeapon] += value;
        }

        public void AddBullets(int weaponId, int value)
        {
            WeaponBullets[weaponId] += value;
        }

        public void DecreaseBullet()
        {
            // Decrements first, then checks: at 1 bullet the count reaches 0 and the player swaps
            // to another weapon or to none.
            WeaponBullets[SelectedWeapon]--;
            if (WeaponBullets[SelectedWeapon] <= 0)
            {
                WeaponAutoSwap();
            }
        }

        public bool IsWeaponUnlocked(int id)
        {
            return WeaponsUnlocked[id];
        }

        public void UnlockWeapon(int id)
        {
            WeaponsUnlocked[id] = true;
        }

        public void ShowWeaponSelection()
        {
            SetHeader(GameConstants.SHOP_WEAPONS);
            PopulateWeapons();
            WeaponUI.SetActive(true);
        }

        public void HideWeaponSelection()
        {
            WeaponUI.SetActive(false);
        }

        private void SetHeader(int type)
        {
            // Needs a Panel/Header child with a Text component under WeaponUI; type indexes
            // Strings.ShopHeaders.
            WeaponUI.transform.Find("Panel").FindChild("Header").GetComponent<Text>().text = Strings.ShopHeaders[type];
        }

        #region World Shops
        private void PopulateWeapons()
        {
            // Clears entries left from earlier openings so the list is not duplicated.
            foreach (Transform child in WeaponScrollview.transform)
            {
                Object.Destroy(child.gameObject);
            }

            for (short wp = 0; wp < GameConstants.WEAPON_COUNT; wp++)
            {
                var canPlay = WeaponsUnlocked[wp];
                GameObject go = Instantiate(canPlay ? WeaponUnlockedEntry : WeaponLockedEntry);
                go.transform.SetParent(WeaponScrollview.transform, false);
                Transform header = go.transform.Find("Header");
                header.GetComponent<Text>().text = Strings.WeaponNames[wp];
                Transform icon = go.transform.Find("Icon");
                icon.GetComponent<Image>().sprite = WeaponIcons[wp];
                // A for loop has a single wp variable, so the lambda captures this per-iteration
                // copy; capturing wp would make every button select the value left after the loop
                // ends.
                var _wp = wp;
                if (canPlay)
                {   
                    Transform panel = go.transform.Find("Panel");
                    Transform bullets = panel.transform.Find("Bullets");
                    bullets.transform.Find("BCount").GetComponent<Text>().text = WeaponBullets[_wp].ToString();
                    bullets.transform.Find("Icon").GetComponent<Image>().sprite = BulletIcons[_wp];

                    // Unlocked weapons with no ammo still show their count but lose the Select
                    // button; locked entries get only a name and an icon.
                    if (WeaponBullets[_wp] > 0)
                    {
                        Button btnSelect = panel.transform.Find("Select").GetComponent<Button>();
                        btnSelect.onClick.AddListener(() =>
                        {
                            ChangeWeapon(_wp);
                        });
                    }
                    else
                    {
                        GameObject btnSelect = panel.transform.Find("Select").gameObject;
                        btnSelect.SetActive(false);
                    }
                }
            }
        }

        public void ChangeWeapon(short newWeapon)
        {
            // Assigned before SaveWeaponData so storage records the new choice.
            SelectedWeapon = newWeapon;
            SaveWeaponData();
            GameControl.m_control.UpdateWeaponUI();
            GameControl.m_control.HideWeaponMenu();
        }

        public void SetWeaponNone()
        {
            SelectedWeapon = GameConstants.WEAPON_NONE;
            SaveWeaponData();
            // The icon is reloaded from Resources on each call and pushed to the game UI in place
            // of a weapon icon.
            WeaponNoneIcon = Resources.Load<Sprite>(Strings.JumpFireIcon);
            GameControl.m_control.m_gameUi.SetWeaponIcon(WeaponNoneIcon);
            GameControl.m_control.m_gameUi.UpdateWeaponPanel();
        }
        #endregion
    }
}
