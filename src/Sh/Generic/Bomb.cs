/*
 * Single-use hazard. When the Player enters its trigger, it hides itself and spawns a copy of the
 * explosion prefab ExplosionYOffset above it. It then plays the explosion sound if a SingleSound
 * exists and damages the player through GameControl. After destroyDelay seconds it destroys the
 * explosion and itself.
 */
using UnityEngine;
using UnityEngine.UI;
using Jaltetec.Game;

namespace Sh.Generic
{
    public class Bomb : MonoBehaviour
    {
        public float healthDamage;
        public GameObject explosion;
        private GameObject expl_current;
        public float ExplosionYOffset;
        public float destroyDelay;

        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Player"))
            {
                // An inactive object gets no further trigger callbacks, so the bomb hits only
                // once.
                gameObject.SetActive(false);
                CreateExplosion();

                if (SingleSound._sound != null)
                {
                    SingleSound._sound.PlaySound(SingleSound.SOUND_EXPLOSION);
                }

                GameControl.m_control.DecreaseHealth(healthDamage);
                Invoke("DestroyExplosion", destroyDelay);
            }
        }

        void CreateExplosion()
        {
            Vector3 pos = gameObject.transform.position;
            pos.y += ExplosionYOffset;

            expl_current = (GameObject)Instantiate(this.explosion, pos, gameObject.transform.rotation);
            expl_current.SetActive(true);
        }

        void DestroyExplosion()
        {
            Destroy(expl_current);
            Destroy(gameObject);
        }
    }
}
