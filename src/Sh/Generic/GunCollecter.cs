/*
 * A pickup that, when the Player enters its 2D trigger, unlocks its weapon, sets that weapon's
 * ammo to the ShopConstants starting count and switches to it. Update destroys the pickup as soon
 * as its weapon counts as unlocked, whether by this pickup or elsewhere, such as the shop.
 */
using UnityEngine;
using Jaltetec.Game;

namespace Sh.Generic
{
    public class GunCollecter : MonoBehaviour
    {
        public GunType gunType; //Type of GUN

        /// <summary>
        /// Any trigger entry sets this and an exit clears it, so staying inside the trigger runs
        /// the unlock only once.
        /// </summary>
        bool _triggered; //Is triggered or not

        // Update is called once per frame
        void Update()
        {
        
            if (GameControl.m_control.m_weapon.IsWeaponUnlocked((int)gunType))
            {
                Destroy(gameObject);
            }
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (_triggered)
            {
                return;
            }

            _triggered = true;
            //Unlock the GUN when player triggers it
            if (other.CompareTag("Player"))
            {
                GameControl.m_control.m_weapon.UnlockWeapon((int)gunType);
                GameControl.m_control.m_weapon.WeaponBullets[(int)gunType] = ShopConstants.WeaponBullets[(int)gunType];
                GameControl.m_control.m_weapon.ChangeWeapon((short)gunType);
            }
        }

        void OnTriggerExit2D(Collider2D other)
        {
            if (!_triggered)
            {
                return;
            }

            _triggered = false;
        }
    }
}
