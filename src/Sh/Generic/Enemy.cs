/*
 * A stationary shooter with a health bar. Start records the length of the animator's Fire clip and
 * schedules Shoot, which reschedules itself every shootDelay seconds. When the player is within
 * radius horizontally, Shoot starts the Fire animation, and Update spawns the bullet once that
 * clip's length has passed. The radius test that gates firing also switches the animator on or
 * off. Facing is updated each physics step unless the enemy shoots vertically.
 */
using UnityEngine;
using Jaltetec.Game;

namespace Sh.Generic
{
    public class Enemy : MonoBehaviour
    {
        [SerializeField]
        private float Health;
        [SerializeField]
        private GameObject BulletPrefab;
        [SerializeField]
        private float shootDelay;
        [SerializeField]
        private float radius;
        [SerializeField]
        private Texture RedTexture;
        [SerializeField]
        private Texture GreenTexture;
        [SerializeField]
        private bool shootVertically;
        private GameObject m_player;
        private PlayerCharacter2D m_character;
        private Transform BulletShootPoint;
        private Animator m_Anim;
        private float fireAnimDuration;
        private float FireDelay;
        [SerializeField]
        private bool FacingRight = false;
        private float StartTime;
        /// <summary>
        /// True means no shot is pending. Starting true keeps Update from spawning a bullet before
        /// the first Shoot.
        /// </summary>
        private bool isFiring = true;
        private float initialHealth;
        Rect healthRect;
        Vector2 targetPos;

        void Awake()
        {
            BulletShootPoint = transform.Find("BulletShootPoint");
            m_Anim = GetComponent<Animator>();
            m_Anim.SetBool("Fire", false);
        }

        void Start()
        {
            m_player = GameObject.FindGameObjectWithTag("Player");
            if (m_player != null)
            {
                m_character = m_player.GetComponent<PlayerCharacter2D>();
            }
            if (m_character == null)
            {
                Debug.Log("Player couldn't found");
            }
            RuntimeAnimatorController ac = m_Anim.runtimeAnimatorController;
            // If no clip is named Fire, fireAnimDuration stays 0 and the bullet spawns on the
            // first Update after Shoot.
            for (int i = 0; i < ac.animationClips.Length; i++)
            {
                if (ac.animationClips[i].name == "Fire")
                {
                    fireAnimDuration = ac.animationClips[i].length;
                    break;
                }
            }
            initialHealth = Health;
            // The first Shoot runs at half the delay, then every full delay. With shootDelay 4, it
            // runs at 2, 6 and 10 seconds, and so on.
            Invoke("Shoot",shootDelay/2);
        }

        void Update()
        {
            FireDelay = Time.time - StartTime;
            // Waits out the Fire animation so the bullet appears at its end. isFiring is set
            // first, so each Shoot yields at most one bullet.
            if (!isFiring & FireDelay >= fireAnimDuration)
            {
                isFiring = true;
                SpawnBullet();
            }
        }

        void FixedUpdate()
        {
            if(!shootVertically)
                UpdateFace();
        }

        void DecreaseHealth(float factor)
        {
            Health -= factor;
            // Destroyed on any hit that leaves health at or below zero. No score is added here.
            if (Health <= 0)
            {
                Destroy(gameObject);
            }
        }

        void OnGUI()
        {
            if (!GameControl.m_control.CanAllowInputToPlayer())
                return;

            targetPos = Camera.main.WorldToScreenPoint(transform.position);
            // The same health bar as the melee enemies, but raised by an eighth of the screen
            // height.
            targetPos.y = Camera.main.pixelHeight - targetPos.y - Screen.height / 8;
            healthRect = new Rect((targetPos.x - Screen.width / 20), (targetPos.y), Screen.width / 10, Screen.height / 50);
            healthRect.width = (Screen.width / 10);
            GUI.DrawTexture(healthRect, RedTexture);
            float percent = Health / initialHealth;
            float width = percent * Screen.width / 10;
            healthRect.width = width;
            GUI.DrawTexture(healthRect, GreenTexture);
        }

        void Shoot()
        {
            if (CanFire())
            {
                isFiring = false;
                StartTime = Time.time;
                m_Anim.SetBool("Fire", true);
            }
            // Rescheduled whether or not the player was in range, so the check repeats every
            // shootDelay seconds.
            Invoke("Shoot", shootDelay);
        }

        bool CanFire()
        {
            // Only horizontal distance is tested here, so the player's height does not matter.
            bool inRadius=Mathf.Abs(transform.position.x - m_player.transform.position.x) <= radius;
            if (inRadius)
            {
                m_Anim.enabled = true;
            }
            else
            {
                m_Anim.enabled = false;
            }
            return inRadius;
        }

        void SpawnBullet()
        {
            m_Anim.SetBool("Fire", false);
            GameObject bullet = Instantiate(BulletPrefab);
            bullet.transform.position = BulletShootPoint.position;
            bullet.SetActive(true);
            // The bullet is set up by message names, so a component on it must define
            // SetEnemyBullet and Move or MoveVertical. Direction is 1 when facing right and -1
            // otherwise.
            bullet.SendMessage("SetEnemyBullet", false);
            if (shootVertically)
            {
                bullet.SendMessage("MoveVertical", FacingRight ? 1f : -1f);
            }
            else
            {
                bullet.SendMessage("Move", FacingRight ? 1f : -1f);
            }
        }


        void UpdateFace()
        {
            // Both branches apply the same rule. Whichever way the player faces, an in-range enemy
            // turns toward the player's side, and at equal x it keeps its facing.
            if (m_character.IsFacingRight() && CanFire())
            {
                if (m_player.transform.position.x < transform.position.x && FacingRight)
                    Flip();

                else if (m_player.transform.position.x > transform.position.x && !FacingRight)
                    Flip();
            }
            else if (!m_character.IsFacingRight() && CanFire())
            {
                if (m_player.transform.position.x < transform.position.x && FacingRight)
                    Flip();

                else if (m_player.transform.position.x > transform.position.x && !FacingRight)
                    Flip();
            }
        }

        void Flip()
        {
            FacingRight = !FacingRight;
            Vector3 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;
        }
    }
}
