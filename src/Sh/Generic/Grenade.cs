/*
 * A thrown grenade. Move sets its horizontal velocity from a direction and adds a small push, and
 * touching a Platform-tagged object makes it explode. The explosion spawns an effect, then
 * destroys each object near the GroundCheck child that matches the ground layers and one of four
 * tags, adding score for each. The grenade is removed at once and the effect one second later.
 */
using UnityEngine;
using Jaltetec.Game;


namespace Sh.Generic
{
    public class Grenade : MonoBehaviour
    {
        public float GrenadeSpeed;
        public GameObject explosion;
        public float ExplosionYOffset;
        private GameObject expl_current;
        public float k_GroundedRadius = 3;
        public LayerMask m_WhatIsGround;
        private Transform m_GroundCheck;
        private Rigidbody2D mRigidbody2D;

        void Awake()
        {
            mRigidbody2D = GetComponent<Rigidbody2D>();   
        }

        void Start()
        {
            m_GroundCheck = transform.Find("GroundCheck");
        }

        void Move(float direction)
        {
            // A negative direction mirrors the sprite once. Direction -1 with GrenadeSpeed 5 gives
            // an x velocity of -5, and the current y velocity is kept.
            if (direction < 0)
            {//flip the grenade to left side
                Vector3 theScale = transform.localScale;
                theScale.x *= -1;
                transform.localScale = theScale;
            }
            mRigidbody2D.velocity = new Vector2(direction * GrenadeSpeed, mRigidbody2D.velocity.y);
            mRigidbody2D.AddRelativeForce(new Vector2(3, 3), ForceMode2D.Force);
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.tag == "Platform")
            {
                CreateExplosion();
                gameObject.SetActive(false);
                DestroyExplosion();
            }
        }

        void CreateExplosion()
        {
            Vector3 pos = gameObject.transform.position;
            pos.y += ExplosionYOffset;
            expl_current = (GameObject)Instantiate(explosion, pos, gameObject.transform.rotation);
            expl_current.SetActive(true);
            DestroyObjectsInSpan();
        }

        public void DestroyObjectsInSpan()
        {
            // Uses the GroundCheck child's position and k_GroundedRadius, so GroundCheck must
            // exist and m_WhatIsGround must include the layers of every target.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(m_GroundCheck.position, k_GroundedRadius,m_WhatIsGround);
            for (int i = 0; i < colliders.Length; i++)
            {
                // The grenade's own collider is skipped.
                if (colliders[i].gameObject != gameObject)
                {
                    if (colliders[i].gameObject.tag == Jaltetec.Game.Scene.TAG_OBSTACLE || colliders[i].gameObject.tag == "Explosable" || colliders[i].gameObject.tag == "Enemy" || colliders[i].gameObject.tag == "Bullet")
                    {
                        // Score is added per matching collider found, so three enemies caught in
                        // the blast add the grenade score three times.
                        GameControl.m_control.AddScore(GameConstants.SCORE_GRENADE);
                        Destroy(colliders[i].gameObject);
                    }
                }
            }
        }

        void DestroyExplosion()
        {
            // The effect gets one second to play before it is removed, while the grenade goes at
            // once.
            Destroy(expl_current, 1);
            Destroy(gameObject);
        }

    }
}
