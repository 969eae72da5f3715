/*
 * A melee enemy that works like the dragon controller, with a few differences. canMove can pin it
 * in place, its vertical chase window is 1 unit, and it skips chasing on the step after an attack
 * flag. Its death sound plays only on the killing hit. It chases the player within range and hits
 * them every attackDelay seconds while they stay in its trigger. It takes one hit per fast entry
 * by the player and draws a health bar over itself while player input is allowed.
 */
using UnityEngine;
using Jaltetec.Game;

namespace Sh.Generic
{
    public class KnightController : MonoBehaviour
    {
        [SerializeField]
        private float Health;
        /// <summary>
        /// When false, FixedUpdate zeroes movement, so the knight neither walks nor turns, though
        /// it still attacks.
        /// </summary>
        [SerializeField]
        private bool canMove=true;
        [SerializeField]
        private float MaxSpeed;
        [SerializeField]
        private float attackDelay;
        [SerializeField]
        private float radius;
        [SerializeField]
        private float PlayerHealthDamage;
        [SerializeField]
        private float PlayerHitDamage;

        [SerializeField]
        private Texture RedTexture;
        [SerializeField]
        private Texture GreenTexture;

        private GameObject m_player;
        private Rigidbody2D charRigidbody;
        private Rigidbody2D m_Rigidbody;
        private Animator m_Anim;
        private float hMove;
        private bool facingRight = false;
        private bool attack = false;
        private float StartTime;

        /// <summary>
        /// Set while the player is inside the trigger. It blocks chasing and further damage from
        /// the player until the collider leaves.
        /// </summary>
        private bool isTriggered;
        private float initialHealth;
        Rect healthRect;
        Vector2 targetPos;
        private bool isColliding;

        void Awake()
        {
            m_Rigidbody = GetComponent<Rigidbody2D>();
            m_Anim = GetComponent<Animator>();
        }

        void Start()
        {
            m_player = GameObject.FindGameObjectWithTag("Player");
            charRigidbody = m_player.GetComponent<Rigidbody2D>();
            initialHealth = Health;
            // Kept off until the knight is visible, so off-screen knights skip animation.
            m_Anim.enabled = false;
        }

        void OnBecameVisible()
        {
            m_Anim.enabled = true;
            m_Anim.SetBool("Hidden", false);
        }

        void OnBecameInvisible()
        {
            m_Anim.enabled = false;
            m_Anim.SetBool("Hidden", true);
        }

        void OnGUI()
        {
            if (!GameControl.m_control.CanAllowInputToPlayer())
                return;

            targetPos = Camera.main.WorldToScreenPoint(transform.position);
            // GUI y runs from the top, so the screen y is flipped. It is then raised by a
            // twentieth of the screen height to place the bar just above the knight.
            targetPos.y = Camera.main.pixelHeight - targetPos.y - Screen.height / 20;
            healthRect = new Rect((targetPos.x - Screen.width / 20), (targetPos.y), Screen.width / 10, Screen.height / 50);
            healthRect.width = (Screen.width / 10);
            GUI.DrawTexture(healthRect, RedTexture);
            float percent = Health / initialHealth;
            // The green width is the share of starting health left. 30 of 40 health on a
            // 1000-pixel-wide screen fills 75 of the 100-pixel bar.
            float width = percent * Screen.width / 10;
            healthRect.width = width;
            GUI.DrawTexture(healthRect, GreenTexture);
        }

        void DecreaseHealth(float factor)
        {
            Health -= factor;
            // Scores, sounds and destroys only on the hit that crosses from positive to zero or
            // below. From 10, a hit of 10 leaves 0 and counts, but later hits do not.
            if (Health <= 0 && Health + factor > 0)
            {
                GameControl.m_control.AddScore(GameConstants.SCORE_KNIGHT);
                SingleSound._sound.PlaySound(SingleSound.SOUND_KNIGHT_DEATH);
                Destroy(gameObject);
            }
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Player"))
            {
                attack = true;

                // A player moving faster than 10 units per second deals PlayerHitDamage once per
                // entry. Slower contact only starts the attack timer.
                if (charRigidbody.velocity.magnitude > 10 && !isTriggered)
                {
                    DecreaseHealth(PlayerHitDamage);
                }
                isTriggered = true;
                StartTime = Time.time;
            }
        }

        void OnTriggerStay2D(Collider2D other)
        {
            if (other.CompareTag("Player"))
            {
                isColliding = true;
                // The first hit lands attackDelay seconds after entry, then one per attackDelay
                // while the player stays.
                if (Time.time - StartTime >= attackDelay)
                {
                    attack = true;
                    GameControl.m_control.DecreaseHealth(PlayerHealthDamage);
                    StartTime = Time.time;
                }
            }
        }


        void OnTriggerExit2D(Collider2D other)
        {
            isColliding = false;
            isTriggered = false;
            attack = false;
        }

        bool IsInRadius()
        {
            return Mathf.Abs(transform.position.x - m_player.transform.position.x) <= radius && (Mathf.Abs(transform.position.y - m_player.transform.position.y)<=1f);
        }

        void FixedUpdate()
        {
            // attack is cleared at the end of each step, so this check halts the knight only on
            // the step after an attack was flagged.
            if (IsInRadius() && !isTriggered && !attack)
            {
                if (m_player.transform.position.x < transform.position.x)
                {
                    // hMove changes by 0.111 per step and is clamped to ±1, so ten steps from rest
                    // reach MaxSpeed.
                    hMove -= 0.111f;
                    if (hMove < -1f)
                        hMove = -1f;
                }
                else
                {
                    hMove += 0.111f;
                    if (hMove > 1f)
                        hMove = 1f;
                }
            }
            else
            {
                hMove = 0;
            }

            if (isColliding || !canMove)
            {
                hMove = 0;
            }
            Move(hMove);
            m_Anim.SetBool("Attack", attack);
            attack = false;
        }

        void Move(float hMove)
        {
            m_Anim.SetFloat("hSpeed", Mathf.Abs(hMove));
            m_Rigidbody.velocity = new Vector2(hMove * MaxSpeed, m_Rigidbody.velocity.y);

            // Flipping follows the sign of hMove, so zero movement keeps the current facing.
            if (hMove > 0 && !facingRight)
            {
                Flip();
            }
            else if (hMove < 0 && facingRight)
            {
                Flip();
            }
        }

        void Flip()
        {
            facingRight = !facingRight;
            Vector3 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;
        }
    }
}
