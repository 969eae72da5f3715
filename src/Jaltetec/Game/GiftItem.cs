/*
 * A pickup that reacts to the player's touch by playing a collect sound and adding the gift-item
 * score. It then applies an effect chosen by its own tag: health, coins or one extra life,
 * destroying itself after each.
 */
using UnityEngine;
using Sh.Generic;


namespace Jaltetec.Game
{
    public class GiftItem : MonoBehaviour
    {
        public float healthIncreament;
        public int coinsIncreament;

        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Player"))
            {
                if (SingleSound._sound != null)
                {
                    SingleSound._sound.PlaySound(SingleSound.SOUND_COLLECT_GIFT);
                }
                GameControl.m_control.AddScore(GameConstants.SCORE_GIFTITEM);
                // The tag of this pickup, not of the player, picks the effect. With any other tag,
                // only the score is added and the object stays in the scene.
                switch (gameObject.tag)
                {
                    case "Health":
                        GameControl.m_control.IncreaseHealth(healthIncreament);
                        Destroy(gameObject);
                        break;
                    case "GiftCoins":
                        GameControl.m_control.AddCoins(coinsIncreament, true);
                        Destroy(gameObject);
                        break;
                    case "GiftLifes":
                        GameControl.m_control.AddLives(1);
                        Destroy(gameObject);
                        break;
                }
                

            }
        }
    }
}
