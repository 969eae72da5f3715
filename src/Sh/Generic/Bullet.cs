/*
 * Projectile whose motion is started by name through SendMessage, as PlayerCharacter2D.ShootBullet
 * does with Move. On a trigger it is destroyed by Platform, GameStart or GameEnd colliders and
 * damages the Player through GameControl. Only when isPlayerBullet holds does it damage Enemy,
 * Knight or Dragon targets via a DecreaseHealth message, and Enemy hits also add score. It is
 * destroyed once no camera renders it.
 */
using UnityEngine;
using Jaltetec.Game;

namespace Sh.Generic
{
    public class Bullet : MonoBehaviour
    {
        [SerializeField]
        private float BulletSpeed;

        [SerializeField]
        private float HealthDamage;

        private Rigidbody2D mRigidbody2D;

        private bool _triggered;
        private bool isPlayerBullet = true;

        void Awake()
        {
            mRigidbody2D = GetComponent<Rigidbody2D>();
        }

        void SetEnemyBullet()
        {
            isPlayerBullet = false;
        }

        void Move(float direction)
        {
            // Mirroring the x scale turns the sprite for leftward travel. Velocity keeps its y
            // part: direction -1 with BulletSpeed 10 gives (-10, y).
            if (direction < 0)
            {
                Vector3 theScale = transform.localScale;
		        theScale.x *= -1;
		        transform.localScale = theScale;
            }

            mRigidbody2D.velocity = new Vector2(direction * BulletSpeed, mRigidbody2D.velocity.y);
        }

        void MoveVertical(float direction)
        {
            Vector3 eRot = transform.rotation.eulerAngles;
            if (direction > 0)
            {
                // Bullets slower than GameConstants.PISTOL_BULLET_SPEED get the opposite angle to
                // faster ones for the same direction; up is 90 for slow bullets and 270 for fast
                // ones.
                eRot.z = BulletSpeed < GameConstants.PISTOL_BULLET_SPEED ? 90 : 270;
            }
            else
            {
                eRot.z = BulletSpeed < GameConstants.PISTOL_BULLET_SPEED ? 270 : 90;
            }
            transform.rotation = Quaternion.Euler(eRot);
            mRigidbody2D.velocity = new Vector2(mRigidbody2D.velocity.x, direction * BulletSpeed);
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            _triggered = true;
            if (other.gameObject.tag == "Platform" ||
                other.gameObject.tag == "GameStart" ||
                other.gameObject.tag == "GameEnd")
            {
                Destroy(gameObject);
            }

            // Any bullet touching the Player damages it, whatever isPlayerBullet says.
            if (other.CompareTag("Player"))
            {
                //Decrease player health;
                GameControl.m_control.DecreaseHealth(HealthDamage);
                Destroy(gameObject);
            }

            if (other.CompareTag("Enemy") && isPlayerBullet)
            {
                //Update player score;
                GameControl.m_control.AddScore(GameConstants.SCORE_ENEMY);
                // Damage is delivered by message name, so the target needs a DecreaseHealth(float)
                // receiver.
                other.gameObject.SendMessage("DecreaseHealth", HealthDamage);
                Destroy(gameObject);
            }

            if (other.CompareTag("Knight") && isPlayerBullet)
            {
                other.gameObject.SendMessage("DecreaseHealth", HealthDamage);
                Destroy(gameObject);
            }

            if (other.CompareTag("Dragon") && isPlayerBullet)
            {
                other.gameObject.SendMessage("DecreaseHealth", HealthDamage);
                Destroy(gameObject);
            }
        }

        private void OnTriggerExit2D(Collider2D collider)
        {
            if (!_triggered) return;
            _triggered = false;
        }

        void OnBecameInvisible()
        {
            Destroy(this.gameObject);
        }
    }
}
