/*
 * A hazard that damages the player on contact and, when canMove is set, slides vertically at a
 * constant speed. Damage goes through GameControl on the first frame of overlap. It is applied
 * again on every physics step that the player stays inside the trigger.
 */
using UnityEngine;
using Jaltetec;
using Game = Jaltetec.Game;

namespace Sh
{
    namespace Generic
    {
        public class SawControl : MonoBehaviour
        {
            [SerializeField]
            private float HealthDamage;
            [SerializeField]
            private bool canMove;
            Vector3 currentPos;
            Vector3 initialPos;
            short movingUp;
            float deltaMovement;

            void Start()
            {
                movingUp = 1;
                currentPos = transform.position;

                initialPos = transform.position;
            }

            //change direction of movement
            void ChangeDirection()
            {
                // Flips the vertical direction sign between 1 and -1.
                movingUp = (short)(-1 * movingUp);
            }

            void Update()
            {
                if (canMove)
                {
                    // Speed is TileMoveDistance per TileMoveDuration; multiplying by frame time
                    // keeps the distance per second the same at any frame rate.
                    deltaMovement = Time.deltaTime * Game.GameConstants.TileMoveDistance / Game.GameConstants.TileMoveDuration;
                    // currentPos is the tracked position, so any other change to
                    // transform.position is overwritten on the next frame.
                    currentPos.y += movingUp * deltaMovement;
                    transform.position = currentPos;
                }
            }

            void OnTriggerEnter2D(Collider2D other)
            {
                if (other.CompareTag("Player"))
                {
                    Game.GameControl.m_control.DecreaseHealth(HealthDamage);
                }
            }

            void OnTriggerStay2D(Collider2D other)
            {
                if (other.CompareTag("Player"))
                {
                    Game.GameControl.m_control.DecreaseHealth(HealthDamage);
                }
            }
        }
    }
}
