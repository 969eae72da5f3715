/*
 * A chasing enemy with a health bar. FixedUpdate ramps its horizontal speed toward the player
 * while the player is within radius horizontally and 2 units vertically, and stops it once the
 * player is inside its trigger. While the player stays inside, it bites every biteDelay seconds
 * and lowers the player's health. A player who enters at a speed above 10 damages the dragon once
 * per entry instead. The triggers set the attack flag, which each physics step passes to the
 * animator and then clears.
 */
using UnityEngine;
using Jaltetec.Game;

namespace Sh.Generic{
    public class DragonControl : MonoBehaviour {
        [SerializeField]
        private float Health;
        [SerializeField]
        private float MaxSpeed;
        [SerializeField]
        private float biteDelay;
        [SerializeField]
        private float radius;
        [SerializeField]
        private float HealthDamage;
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
        /// <summary>
        /// Starts false, so the unflipped sprite counts as facing left. Flip keeps this flag and
        /// the sign of the x scale in step.
        /// </summary>
        private bool facingRight = false;
        private bool attack = false;
        private float StartTime;

        /// <summary>
        /// Set when the player enters and cleared on exit. While it is set, the dragon neither
        /// chases nor takes another hit from the player.
        /// </summary>
        private bool isTriggered;
        private bool isColliding;
        private float initialHealth;
        Rect healthRect;
        Vector2 targetPos;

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
            // Kept off until OnBecameVisible, so an off-screen dragon does not animate.
            m_Anim.enabled=false;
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
            // WorldToScreenPoint measures y from the bottom and GUI from the top, so y is flipped.
            // It is then raised by a twelfth of the screen height to sit above the dragon.
            targetPos.y = Camera.main.pixelHeight - targetPos.y - Screen.height / 12;
            // The bar is a tenth of the screen wide and centred on the dragon. On a
            // 1280-pixel-wide screen it is 128 pixels wide and starts 64 pixels to the dragon's
            // left.
            healthRect = new Rect((targetPos.x - Screen.width / 20), (targetPos.y), Screen.width / 10, Screen.height / 50);
            healthRect.width = (Screen.width / 10);
            GUI.DrawTexture(healthRect, RedTexture);
            float percent = Health / initialHealth;
            // The green width is the fraction of starting health left. At half health on that
            // screen, it covers 64 of the 128 red pixels.
            float width = percent * Screen.width / 10;
            healthRect.width = width;
            GUI.DrawTexture(healthRect, GreenTexture);
        }

        void DecreaseHealth(float factor)
        {
            Health -= factor;
            SingleSound._sound.PlaySound(SingleSound.SOUND_KNIGHT_DEATH);
            // The sound plays on every hit. Only the hit that takes health from above zero to zero
            // or below scores and destroys. From 5, a hit of 8 leaves -3 and triggers it, but a
            // further hit from -3 does not.
            if (Health <= 0 && Health + factor > 0)
            {
                GameControl.m_control.AddScore(GameConstants.SCORE_DRAGON);
                Destroy(gameObject);    
            }
        }
        public bool IsDragonAttacking()
        {
            return attack;
        }
        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Player"))
            {
                if (charRigidbody.velocity.magnitude > 10 && !isTriggered)
                {
                    DecreaseHealth(PlayerHitDamage);
                }
                isTriggered = true;
                attack = true;
                StartTime = Time.time;
            }
        }

        void OnTriggerStay2D(Collider2D other)
        {
            // Only the player staying in the trigger stops movement.
            if (other.CompareTag("Player"))
            {
                isColliding = true;
                // StartTime was set on entry, so the first bite comes biteDelay seconds after the
                // player arrives, then one bite per biteDelay.
                if (Time.time - StartTime >= biteDelay)
                {
                    attack = true;
                    GameControl.m_control.DecreaseHealth(HealthDamage);
                    StartTime = Time.time;
                }
            }
        }


        void OnTriggerExit2D(Collider2D other)
        {
            // These flags reset when any collider leaves the trigger.
            isColliding = false;
            isTriggered = false;
            attack = false;
        }

        bool IsInRadius()
        {
            return Mathf.Abs(transform.position.x - m_player.transform.position.x) <= radius && (Mathf.Abs(transform.position.y - m_player.transform.position.y) <= 2f);
        }

        void FixedUpdate()
        {
            if (IsInRadius() && !isTriggered)
            {
                if (m_player.transform.position.x < transform.position.x)
                {
                    // Speed ramps by 0.111 per physics step and is clamped at 1. From rest, 9
                    // steps give 0.999 and the 10th reaches full speed.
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

            if (isColliding)
            {
                hMove = 0;
            }
            Move(hMove);
            m_Anim.SetBool("Attack", attack);
            // Cleared after being passed on, so Attack stays true only for the step after an entry
            // or bite.
            attack = false;
        }

        void Move(float hMove)
        {
            m_Anim.SetFloat("hSpeed", Mathf.Abs(hMove));
            m_Rigidbody.velocity = new Vector2(hMove * MaxSpeed, m_Rigidbody.velocity.y);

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
