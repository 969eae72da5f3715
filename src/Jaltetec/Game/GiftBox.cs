/*
 * A breakable box. When the player touches it while moving faster than 10 units per second, it
 * plays a break sound, hides itself, spawns an explosion and a gift prefab, and adds score. It
 * then schedules DestroyExplosion after destroyDelay seconds to remove both the explosion and
 * itself. The player's character and body are looked up once in Start and read later: the trigger
 * checks the body's speed and ThrowGift checks the character's facing.
 */
using UnityEngine;
using Sh.Generic;

namespace Jaltetec.Game
{
    public class GiftBox : MonoBehaviour
    {
        [SerializeField]
        private GameObject explosion;
        [SerializeField]
        private float ExplosionYOffset;
        [SerializeField]
        private float destroyDelay;
        [SerializeField]
        private GiftItemIndex itemIndex;
        [SerializeField]
        private GameObject[] GiftPrefabs;
        [SerializeField]
        private float giftDistance;

        private GameObject expl_current;
        private GameObject gift;
        PlayerCharacter2D m_Character;
        Rigidbody2D charRigidbody;

        void Start()
        {
            GameObject obj = GameObject.FindGameObjectWithTag("Player");
            if (obj != null)
            {
                m_Character = obj.GetComponent<PlayerCharacter2D>();
                charRigidbody = obj.GetComponent<Rigidbody2D>();
            }
            if (m_Character == null)
            {
                Debug.Log("Player not found");
            }
        }



        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Player"))
            {
                // Slower contact does nothing, so the player can walk into the box without
                // breaking it.
                if (charRigidbody.velocity.magnitude > 10)
                {
                    if (SingleSound._sound != null)
                        SingleSound._sound.PlaySound(SingleSound.SOUND_BREAK_GIFT);

                    gameObject.SetActive(false);
                    CreateExplosion();
                    GameControl.m_control.AddScore(GameConstants.SCORE_GIFTBOX);
                    Invoke("DestroyExplosion", destroyDelay);
                }
            }
        }

        void ThrowGift()
        {
            gift = Instantiate(GiftPrefabs[(int)itemIndex]);
            Vector3 pos = transform.position;
            // The gift is placed giftDistance from the box on the side the player faces. With
            // giftDistance 2 and the player facing left, a box at x 5 drops its gift at x 3.
            pos.x+= m_Character.IsFacingRight() ? giftDistance : -giftDistance;
            gift.transform.position = pos;
        }

        void CreateExplosion()
        {
            Vector3 pos = gameObject.transform.position;
            pos.y += ExplosionYOffset;
            expl_current = (GameObject)Instantiate(explosion, pos, gameObject.transform.rotation);
            expl_current.SetActive(true);
            ThrowGift();
            gameObject.SetActive(false);
        }

        void DestroyExplosion()
        {
            Destroy(expl_current);
            Destroy(gameObject);
        }
    }
}
