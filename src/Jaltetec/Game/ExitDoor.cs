/*
 * Level exit that ends the game with success when the player enters it, reachable through the
 * static _exit set in Awake. EnableTrigger only works after Start has cached the collider.
 * _triggered blocks repeated GameOver calls until something leaves the trigger.
 */
using UnityEngine;

namespace Jaltetec.Game {
	public class ExitDoor : MonoBehaviour {
		#region Variable Declaration
		public static ExitDoor _exit;
		private BoxCollider2D exitCollider;
		private bool _triggered;
		#endregion
		
		#region Unity Functions
		void Awake () {
			_exit = this;
			_triggered = false;
		}
		void Start () {
			exitCollider = GetComponent <BoxCollider2D> ();
		}
		public void EnableTrigger () {
			exitCollider.isTrigger = true;
		}
		#endregion
		
		#region Handle Events
		void OnTriggerEnter2D (Collider2D other) {
			if (_triggered || other.tag != "Player")
				return;
			// Set before GameOver so another overlap in the same frame returns early.
			_triggered = true;
			if (other.tag == "Player") {
				GameControl.m_control.GameOver (true);
			}
		}
		void OnTriggerExit2D (Collider2D other) {
			if (!_triggered)
				return;
			_triggered = false;
		}
		#endregion
	}
}
