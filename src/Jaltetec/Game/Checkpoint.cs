/*
 * Trigger checkpoint. Every time the player enters, it tells GameControl to make pointId the
 * respawn point. The sound and save popup play only on the first entry.
 */
using UnityEngine;
using Sh.Generic;

namespace Jaltetec.Game {
	public class Checkpoint : MonoBehaviour {
		#region Variable Declaration
		[SerializeField]
		private short pointId;
		private bool isReached;
		#endregion
		
		#region Unity Functions
		void OnTriggerEnter2D (Collider2D other) {
			if (other.CompareTag ("Player")) {
				GameControl.m_control.CheckpointReached (pointId);
				if (!isReached) {
					SingleSound._sound.PlaySound (SingleSound.SOUND_CHECKPOINT);
					GameControl.m_control.m_gameUi.ShowPopupMessage (Strings.STR_SAVE);
				}
				isReached = true;
			}
		}
		#endregion
	}
}
