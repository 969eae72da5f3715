/*
 * Holds its Rigidbody2D weightless from Awake until SetGravity restores the stored gravity scale.
 * After that, a Player collision shows the resurrect screen unless HasFallen has cleared canExit.
 */
using UnityEngine;

namespace Jaltetec.Game
{
    public class WeightTile : MonoBehaviour
    {
        private Rigidbody2D topBody;
        private float gravityStore;
        private bool canExit = true;

        void Awake()
        {
            topBody = GetComponent<Rigidbody2D>();
            gravityStore = topBody.gravityScale;
            topBody.gravityScale = 0.0f;
        }

        void SetGravity()
        {
            topBody.gravityScale = gravityStore;
        }

        void HasFallen()
        {
            canExit = false;
		}

        // Bottom Layer
        void OnCollisionEnter2D(Collision2D other)
		{
			// A nonzero gravityScale marks that SetGravity has run, given a nonzero stored scale.
			if (other.gameObject.CompareTag("Player") && canExit && topBody.gravityScale != 0)
			{
                GameControl.m_control.ShowResurrect();
			}
		}
	}
}
