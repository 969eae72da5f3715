/*
 * Trigger that opens the resurrect menu through GameControl whenever a Player-tagged collider
 * enters.
 */
using UnityEngine;

namespace Jaltetec.Game {
	public class ExitZone : MonoBehaviour {
		#region Unity Functions
		void OnTriggerEnter2D (Collider2D other) {
			if (other.CompareTag ("Player")) {
				GameControl.m_control.ShowResurrect ();
			}
		}
		#endregion
	}
}
