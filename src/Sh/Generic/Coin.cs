/*
 * A collectible coin. Its Animator runs only while a camera sees it. The first trigger entry by an
 * object tagged Player plays the collect sound, credits one coin and the coin score to
 * GameControl, and destroys the coin.
 */
using UnityEngine;
using Jaltetec.Game;

namespace Sh.Generic
{
public class Coin : MonoBehaviour {

	private	bool _triggered = false;
	public float CoinSpeed;
	private Vector3 CoinPosition;
	private float StartTime;
	private float JourneyLength;
	private bool IsCollected;
	private Transform endPoint;
	private Transform startPoint;
	private Animator mAnim;
	private float Animspeed = 40.0f;

	
	// Use this for initialization
	void Start ()
	{
		mAnim = GetComponent<Animator>();
		// Stays off until OnBecameVisible turns it on, so off-screen coins do not animate.
		mAnim.enabled=false;
	}
	void OnBecameVisible() {
		mAnim.enabled=true;
		mAnim.SetBool("Rotate",true);
	}
	void OnBecameInvisible() {
		mAnim.enabled=false;
		mAnim.SetBool("Rotate",false);
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		// Ignores repeat entries until OnTriggerExit2D clears the flag.
		if (_triggered)
			return;
		_triggered = true;
		if (collider.tag == "Player")
		{
			if( SingleSound._sound != null )
				SingleSound._sound.PlaySound(SingleSound.SOUND_COLLECT_COIN);
			
			GameControl.m_control.AddCoins(1, false);
			GameControl.m_control.AddScore(GameConstants.SCORE_COINS);
			Destroy(gameObject);
		}
	}
	void OnTriggerExit2D(Collider2D collider)
	{
		if (!_triggered)
			return;
		_triggered = false;
	}
}
}
