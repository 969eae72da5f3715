/*
 * Starts loading the next scene through Scene.LoadNextScene as soon as this component starts.
 */
using UnityEngine;
namespace Jaltetec.Game {
	public class Loading : MonoBehaviour {
		
		void Start () {
			Scene.LoadNextScene();
		}
	}
}
