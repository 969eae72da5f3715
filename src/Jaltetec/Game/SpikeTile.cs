/*
 * Hazard tile that flashes red on a timer: red for colorChangeDuration, then back to its original
 * color for colorChangeInterval, starting after startDelay. Only while red does touching the
 * player call DecreaseHealth. It does so on contact and again on every stay callback, so damage
 * keeps adding up for as long as the player stays on it.
 */
using UnityEngine;

namespace Jaltetec.Game{
	public class SpikeTile : MonoBehaviour {
		[SerializeField]
		private float startDelay;

		[SerializeField]
		private float colorChangeInterval;

		[SerializeField]
		private float colorChangeDuration;

		[SerializeField]
		private float healthDamage;

		private SpriteRenderer rend;

		private Color startColor;

		private bool isColorChanged;

		void Awake(){
			rend = GetComponent<SpriteRenderer> ();
			// The original color is cached in Awake, before Start schedules the first toggle, so
			// ChangeColor can restore it.
			startColor = rend.color;	

		
		}
		// Use this for initialization
		void Start () {
			isColorChanged = false;
			Invoke ("ChangeColor", startDelay);
		}

		void ChangeColor(){
			isColorChanged=!isColorChanged;			
			if(isColorChanged)
				rend.color=Color.red;
			else
				rend.color=startColor;
			Invoke("ChangeColor",isColorChanged?colorChangeDuration:colorChangeInterval);
		}

		void OnCollisionEnter2D(Collision2D other){

			if(other.gameObject.CompareTag("Player") && isColorChanged){
				GameControl.m_control.DecreaseHealth(healthDamage);
			}
		}

		void OnCollisionStay2D(Collision2D other){
			if(other.gameObject.CompareTag("Player") && isColorChanged){
				GameControl.m_control.DecreaseHealth(healthDamage);
			}
		}
	}
}
