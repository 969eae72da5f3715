using UnityEngine;

namespace Jaltetec.Game
{
    /// <summary>
    /// Class for enabling gravity tiles above this tile
    /// </summary>
	public class MineTile : MonoBehaviour {

		private GameObject topTile;
		// Use this for initialization
		void Awake () {
			// Requires a child named "Top"; without it Find returns null and .gameObject throws.
			topTile = transform.Find ("Top").gameObject;
		}
		
		/// <summary>
		/// A player landing on this tile triggers SetGravity on the child "Top"; a WeightTile
		/// landing here is told it has fallen.
		/// </summary>
		void OnCollisionEnter2D(Collision2D other){
			if (other.gameObject.CompareTag ("Player")) {
				topTile.SendMessage ("SetGravity");
			}
			if (other.gameObject.CompareTag ("WeightTile")) {
				other.gameObject.SendMessage ("HasFallen");
			}
		}
	}
}
