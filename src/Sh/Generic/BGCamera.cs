/*
 * Scrolls the renderer's material texture sideways for a moving background. Start publishes the
 * instance in _bg so PlayerCharacter2D can call Go, which shifts the offset by movementSpeed in
 * the sign of move and leaves it unchanged for 0.
 */
using UnityEngine;
using Sh.Generic;

namespace Sh.Generic
{
    public class BGCamera : MonoBehaviour
    {
        public static BGCamera _bg;

        [SerializeField]
		private float movementSpeed = 0.005f;

		protected float _uvOffset = 0;
		private Renderer rend;

		void Start()
        {
			_bg = this;
			rend = GetComponent<Renderer>();
		}

		public void Go(int move)
		{
			if (move > 0)
			{
				_uvOffset += movementSpeed;
				// Keeps the offset within -1..1; for example, 0.998 + 0.005 = 1.003 wraps to
				// 0.003.
				if (_uvOffset > 1)
                {
                    _uvOffset--;
                }
			}
            else if (move < 0)
			{
				_uvOffset -= movementSpeed;
				if (_uvOffset < -1)
                {
                    _uvOffset ++;
                }
			}

            rend.material.mainTextureOffset = new Vector2(_uvOffset, 0);
		}
	}
}
