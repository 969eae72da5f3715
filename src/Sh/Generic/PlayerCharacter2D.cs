/*
 * 2D platformer controller. FixedUpdate sets m_Grounded from an overlap circle at the GroundCheck
 * child and feeds the animator. Move, called with input, then applies running, facing, ladder
 * climbing, jumps and riding on moving tiles, scrolls the background through BGCamera._bg and
 * repositions the camera, so ground state comes from the latest physics step. It also fires bullet
 * prefabs loaded from Strings.BulletPrefabs, plays weapon and jump sounds, places the player at
 * checkpoints and shows the shield. Awake requires GroundCheck, ShootPoint and Shield children.
 */
using UnityEngine;
using Sh.Generic;
using Jaltetec.Game;

namespace Sh.Generic
{
	public class PlayerCharacter2D : MonoBehaviour
	{
		[SerializeField]
        private bool AllowDoubleJump;

		[SerializeField]
        private float maxSpeed;

        [SerializeField]
		private int jumpForce;

        [SerializeField]
		private bool m_AirControl;

        [SerializeField]
		private LayerMask m_WhatIsGround;

        [SerializeField]
        private Transform MainCamera;

        [SerializeField]
        private float CamDistance;

        [SerializeField]
        private Transform[] checkpoints;

        private Rigidbody2D mRigidbody2D;
        private Animator mAnim;


        /// <summary>
        /// Radius of the ground-probe circle around GroundCheck, in world units.
        /// </summary>
        const float k_GroundedRadius = 0.2f;
		private Transform m_GroundCheck;
		private bool m_Grounded;
		private Vector3 CameraCurrentPos;
        private bool FacingRight = true;
        private Transform BulletShootPoint;
        private GameObject[] BulletPrefabs;

        private bool doubleJump;
        private bool m_ladder;
        private float gravityStore;
		private bool isOnDynamicTile;
		private int dynamicTileDirection = 1;
		private bool isHmove;
        private short tileFace = 1;
        private Vector3 dynamicTilePosition = Vector3.zero;
        private GameObject ShieldObject;
        private Vector2 PlayerVelocity;
        private Vector3 newCamPos;
        /// <summary>
        /// Vertical camera catch-up moves CameraDelta units over CamUpdateDuration seconds, which
        /// is 10 units per second.
        /// </summary>
        private float CameraDelta = 6.0f;
        private float CamUpdateDuration = 0.6f;
        private bool canUpdateCam = false;
        private float hMoveForBG;
        private Vector3 prevPos;

        void Awake()
        {
			m_GroundCheck = transform.Find("GroundCheck");
			mRigidbody2D = GetComponent<Rigidbody2D>();
			mAnim = GetComponent<Animator>();
            BulletShootPoint = transform.Find("ShootPoint");
            ShieldObject = transform.Find("Shield").gameObject;
            // Original gravity, restored after ladders and vertical tiles set it to 0.
            gravityStore = mRigidbody2D.gravityScale;
		}

        void Start()
        {
            InitBullets();
            UpdateCamera();
            prevPos = transform.position;
        }

        public void SetPosition(int cpId)
        {
            // Copies only x and y and keeps z; cpId must be a valid index into checkpoints.
            Vector3 pos = transform.position;
            pos.x = checkpoints[cpId].position.x;
            pos.y = checkpoints[cpId].position.y;
            transform.position = pos;
        }

        private void InitBullets()
        {
            // Indexes line up with the type passed to ShootBullet.
            BulletPrefabs = new GameObject[Strings.BulletPrefabs.Length];
            for (int x = 0; x < Strings.BulletPrefabs.Length; x++)
            {
                BulletPrefabs[x] = Resources.Load<GameObject>(Strings.BulletPrefabs[x]);
            }
        }

        public void UpdateShieldGraphic()
        {
            if (GameControl.m_control.shieldEnabled)
            {
                ShieldObject.SetActive(true);
            }
            else
            {
                ShieldObject.SetActive(false);
            }
        }

        private void UpdateCamera()
        {
            // X always follows the player at CamDistance, while y starts at the camera's current
            // height.
            CameraCurrentPos = MainCamera.position;
            CameraCurrentPos.x = transform.position.x + CamDistance;
            float CamYDiff = transform.position.y - CameraCurrentPos.y;
            
            // A vertical gap over 5 units starts a transition toward a target CameraDelta above or
            // below; for example, player y 10 and camera y 3 give a gap of 7 and a target of 9.
            // Otherwise, including during a transition, the camera jumps to the new x at its old
            // y.
            if (Mathf.Abs(CamYDiff) > 5f && !canUpdateCam)
             {
                 canUpdateCam = true;
                 newCamPos = CameraCurrentPos;
                 if (CamYDiff > 0)
                 {
                     newCamPos.y += CameraDelta;
                 }
                 else
                 {
                     newCamPos.y -= CameraDelta;
                 }
             }
             else
             {
                 MainCamera.position = CameraCurrentPos;
             }
             
             if (canUpdateCam)
             {
                 // With deltaTime 0.02 the step is 0.02*6/0.6 = 0.2, so 6 units take 30 calls.
                 // Direction follows the sign of the current gap, and the transition ends once y
                 // reaches or passes the target.
                 float updateStep = (Time.deltaTime * CameraDelta) / CamUpdateDuration;
                 if (CamYDiff > 0)
                 {
                     CameraCurrentPos.y += updateStep;
                     MainCamera.position = CameraCurrentPos;
                     
                     if (CameraCurrentPos.y >= newCamPos.y)
                     {
                         canUpdateCam = false;
                     }
                 }
                 else
                 {
                     CameraCurrentPos.y -= updateStep;
                     MainCamera.position = CameraCurrentPos;
                     
                     if (CameraCurrentPos.y <= newCamPos.y)
                     {
                         canUpdateCam = false;
                     }
                 }
             }
        }

        void SetLadder(bool ladder)
        {
            m_ladder = ladder;
        }

        public bool IsFacingRight()
        {
            return FacingRight;
        }

        public void PunchOrKick()
        {
            Debug.Log("Punch or kick");
        }

        public void SwordHit()
        {
            Debug.Log("Calling sword hit");
        }

		void OnDynamicTileExit()
		{
			isOnDynamicTile = false;
		}


		public void OnDynamicTile(bool HoriMove, short tileDirection, Vector3 tilePosition)
		{
			isHmove = HoriMove;
			dynamicTileDirection = tileDirection;
			isOnDynamicTile = true;
			dynamicTilePosition = tilePosition;
		}

        public void ShootBullet(int type)
        {
            var bullet = Instantiate(BulletPrefabs[type]);
            bullet.transform.position = BulletShootPoint.position;
            bullet.SetActive(true);
            // Bullet.Move gets +1 or -1 by facing, so the shot travels the way the player looks.
            bullet.SendMessage("Move", FacingRight ? 1.0f : -1.0f);
            PlaySound(type);
        }

        public void PlaySound(int type)
        {
            if (SingleSound._sound != null)
            {
                int sound_index = SingleSound.SOUND_SHOOT1;
                // Weapon ids map to shot sounds and WEAPON_NONE maps to the jump sound; any other
                // type keeps SOUND_SHOOT1.
                switch (type)
                {
                    case GameConstants.WEAPON_NONE: sound_index = SingleSound.SOUND_JUMP; break;
                    case GameConstants.WEAPON_BOW: sound_index = SingleSound.SOUND_SHOOT1; break;
                    case GameConstants.WEAPON_PISTOL: sound_index = SingleSound.SOUND_SHOOT2; break;
                    case GameConstants.WEAPON_MACHINE: sound_index = SingleSound.SOUND_SHOOT3; break;
                    case GameConstants.WEAPON_TELESCOPIC: sound_index = SingleSound.SOUND_SHOOT4; break;
                    case GameConstants.WEAPON_LAUNCHER: sound_index = SingleSound.SOUND_SHOOT5; break;
                }
                SingleSound._sound.PlaySound(sound_index);
            }
        }

        void FixedUpdate()
		{
			m_Grounded = false;
			Collider2D[] colliders = Physics2D.OverlapCircleAll(m_GroundCheck.position, k_GroundedRadius, m_WhatIsGround);
			for (int i = 0; i < colliders.Length; i++)
			{
				// Excludes the player's own collider, in case it is on a ground layer.
				if (colliders[i].gameObject != gameObject)
					m_Grounded = true;
			}

            mAnim.SetBool("Ground", m_Grounded);
			mAnim.SetFloat("vSpeed", mRigidbody2D.velocity.y);

            // Touching ground re-arms the air jump.
            if (m_Grounded && AllowDoubleJump)
            {
                doubleJump = false;
            }

            PlayerVelocity = mRigidbody2D.velocity;
		}

		public void Move(float hMove, float vMove, bool jump)
		{
			if (m_Grounded || m_AirControl)
			{
				// Riding a tile replaces normal running. A horizontal tile pins x 1.5 units right
				// of the tile and scrolls the background its way. A vertical tile turns gravity
				// off and moves y by tileFace * deltaTime * TileMoveDistance / TileMoveDuration
				// each call.
				if (isOnDynamicTile)
				{
					mAnim.SetFloat("Speed", 0);
					Vector3 newPos = transform.position;
					if (isHmove)
					{
						BGCamera._bg.Go(dynamicTileDirection);
						newPos.x = dynamicTilePosition.x + 1.5f;
					}
					else
					{
						mRigidbody2D.gravityScale = 0f;
						newPos.y += (tileFace * ((Time.deltaTime * GameConstants.TileMoveDistance) / GameConstants.TileMoveDuration));
					}

					transform.position = newPos;
				}
				else 
				{
                    // The background scrolls only when x changed by more than 0.1 since the last
                    // Move, so pressing into a wall does not scroll it.
                    if (Mathf.Abs(prevPos.x - transform.position.x) > 0.1f)
                    {
                        if (hMove > 0)
                        {
                            BGCamera._bg.Go(1);
                        }
                        else if (hMove < 0)
                        {
                            BGCamera._bg.Go(-1);
                        }
                    }

					mRigidbody2D.gravityScale = gravityStore;
                    mAnim.SetFloat("Speed", Mathf.Abs(hMove));
					mRigidbody2D.velocity = new Vector2(hMove * maxSpeed, mRigidbody2D.velocity.y);
				}

				if (hMove > 0 && !FacingRight)
				{
					Flip();
				}
				else if (hMove < 0 && FacingRight)
				{
					Flip();
				}

                // Updated only in this branch, so the 0.1 check compares against the last grounded
                // or air-controlled call.
                prevPos = transform.position;
			}
			
			// Ladders override gravity and take vertical speed from vMove. Elsewhere gravity comes
			// back, except on a vertical tile, which keeps it at 0.
			if (m_ladder)
			{
				mRigidbody2D.gravityScale = 0f;
				mRigidbody2D.velocity = new Vector2(mRigidbody2D.velocity.x, maxSpeed * vMove);
			}
			else if (!isOnDynamicTile || isHmove)
			{
				mRigidbody2D.gravityScale = gravityStore;
			}

            if (AllowDoubleJump)
            {
                if (m_Grounded || !doubleJump)
                {
                    if (jump)
                    {
                        mAnim.SetBool("Ground", false);
                        // Zeroing vertical speed before the force makes each jump the same height
                        // whether falling or rising; a jump started in the air uses up doubleJump.
                        mRigidbody2D.velocity = new Vector2(mRigidbody2D.velocity.x, 0);
                        mRigidbody2D.AddForce(new Vector2(0, jumpForce));
                        //can we multiple jumps before touching ground
                        if (!m_Grounded)
                        {
                            doubleJump = true;
                        }
                    }
                }
            }
            else
            {
                // Needs both the physics probe and the animator's Ground flag; clearing both
                // blocks another jump until the next FixedUpdate finds ground.
                if (m_Grounded && jump && mAnim.GetBool("Ground"))
                {
                    PlaySound(GameConstants.WEAPON_NONE);
                    m_Grounded = false;
                    mAnim.SetBool("Ground", false);
                    mRigidbody2D.AddForce(new Vector2(0, jumpForce));
                }
            }
            
            UpdateCamera();
		}

		private void Flip()
		{
			// Negating the x scale also mirrors children, so ShootPoint moves to the new front
			// side.
			FacingRight = !FacingRight;

			Vector3 theScale = transform.localScale;
			theScale.x *= -1;
			transform.localScale = theScale;
		}
	}
}
