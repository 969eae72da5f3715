/*
 * Moves a tile along x or along y once the player is within 10 units horizontally. The speed is
 * TileMoveDistance / TileMoveDuration units per second, and TileCollider flips the direction
 * through ChangeDirection. While the player touches the tile, it reports its axis, direction and
 * position to PlayerCharacter2D every contact frame and sends OnDynamicTileExit when contact ends.
 */
using UnityEngine;
using Sh.Generic;


namespace Jaltetec.Game{
	/// <summary>
	/// Class for moving dynamic tiles.
	/// </summary>
	public class TileMovement : MonoBehaviour {

	    public bool isHMove=true;
		private Vector3 currentPos;
		private Vector3 initialPos;
		/// <summary>
		/// Sign of travel: 1 or -1, multiplied into each step; ChangeDirection negates it.
		/// </summary>
		private short movingRight;
		private float deltaMovement;
		private bool canMove;

		private GameObject playerObject;
		private PlayerCharacter2D mCharacter;
		// Use this for initialization
		void Start () {
			playerObject = GameObject.FindGameObjectWithTag ("Player");
			// The player is found by tag once in Start, so a tagged Player must exist when this
			// runs.
			mCharacter = playerObject.transform.GetComponent<PlayerCharacter2D>();
			movingRight = 1;
			currentPos = transform.position;
			initialPos = transform.position;
		}
		void OnCollisionEnter2D(Collision2D other){
			if (other.gameObject.CompareTag ("Player")) {
				mCharacter.OnDynamicTile (isHMove, movingRight, transform.position);
			}
		}

		void OnCollisionStay2D(Collision2D other){
			if (other.gameObject.CompareTag ("Player")) {
				mCharacter.OnDynamicTile (isHMove, movingRight, transform.position);
			}
		}

		void OnCollisionExit2D(Collision2D other){
			if (other.gameObject.CompareTag ("Player")) {
				other.gameObject.SendMessage ("OnDynamicTileExit");
			}
		}

		void ChangeDirection(){
			movingRight=(short)(-1*movingRight);
		}

		bool IsInRadius(){
			
			// Only horizontal distance counts, even for tiles that move vertically.
			return (Mathf.Abs(transform.position.x-playerObject.transform.position.x)<=(10));
		}

		// Update is called once per frame
		void Update () {
			// canMove latches: once the player comes in range it stays true, so the tile keeps
			// moving even after the player leaves.
			if(!canMove && IsInRadius())
				canMove=true;

			if(canMove){
				// If TileMoveDistance were 4 and TileMoveDuration 2, a 0.02-second frame moves the
				// tile 0.02 * 4 / 2 = 0.04 units.
				deltaMovement = Time.deltaTime * GameConstants.TileMoveDistance / GameConstants.TileMoveDuration;
				if(isHMove){
					currentPos.x+=movingRight*deltaMovement;
				}else{
					currentPos.y+=movingRight*deltaMovement;
				}
				// Position comes from the tracked currentPos, so any other change to
				// transform.position is overwritten on the next frame.
				transform.position=currentPos;
			}
			
		}
	}
}
