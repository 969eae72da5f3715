/*
 * Trigger zone that makes any entering DynamicTile or Saw object reverse by sending it
 * ChangeDirection.
 */
using UnityEngine;

namespace Jaltetec.Game{
	public class TileCollider : MonoBehaviour {

	
		void OnTriggerEnter2D(Collider2D other){
			if(other.CompareTag("DynamicTile")){
				other.gameObject.SendMessage("ChangeDirection");
			}
			
			if(other.CompareTag("Saw")){
				other.gameObject.SendMessage("ChangeDirection");
			}
		}
	}
}
