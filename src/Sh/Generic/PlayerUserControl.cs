/*
 * Turns on-screen button presses or input axes into character movement each physics step while
 * GameControl allows input. Fire becomes a shot, or a jump when no weapon is held.
 */
using UnityEngine;
using Jaltetec.Game;


namespace Sh.Generic
{
public class PlayerUserControl : MonoBehaviour
{
	private PlayerCharacter2D m_Character;
	private bool m_Jump;
	private bool walkLeft = false;
	private bool walkRight = false;
	private bool walkUp = false;
	private bool walkDown = false;
	private float hMove = 0;
	private float vMove = 0;
	
	private void Awake()
	{
		m_Character = GetComponent<PlayerCharacter2D>();
	}
	
	
	private void Update()
	{
	}
	
	
	private void FixedUpdate()
	{
		if( GameControl.m_control.CanAllowInputToPlayer() )
	{
		
		// A held button ramps its axis by 0.111 per step, clamped to ±1, so ten steps reach full
		// speed. Only the first held button in this order is applied.
		if( walkLeft ) {
			hMove -= 0.111f;
			if( hMove < -1.0f )
				hMove = -1.0f;
		}else if( walkRight ) {
			hMove += 0.111f;
			if( hMove > 1.0f )
				hMove = 1.0f;
		}else if( walkUp ) {
			vMove += 0.111f;
			if( vMove > 1.0f )
				vMove = 1.0f;
		}else if( walkDown ) {
			vMove -= 0.111f;
			if( vMove < -1.0f )
				vMove = -1.0f;
		}else {
			// With no button held, the input axes replace any ramped value directly.
			hMove = Input.GetAxis("Horizontal");
			vMove = Input.GetAxis("Vertical");
		}
			m_Character.Move(hMove, vMove, m_Jump);
			// Cleared after one Move call, so each JumpPlayer request gives at most one jump.
			m_Jump = false;
		}
	}
	
	public void MoveLeftDown(){
		walkLeft = true;
	}
	public void MoveLeftUp(){
		walkLeft = false;
	}
	public void MoveRightDown(){
		walkRight = true;
	}
	public void MoveRightUp(){
		walkRight = false;
	}
	public void MoveUpDown(){
		walkUp = true;
	}
	public void MoveUpUp(){
		walkUp = false;
	}
	public void MoveDownDown(){
		walkDown = true;
	}
	public void MoveDownUp(){
		walkDown = false;
	}

	public void JumpPlayer(){
		if( !m_Jump && GameControl.m_control.CanAllowInputToPlayer() )
			m_Jump = true;
	}
	
	public void Fire(){
		var id = GameControl.m_control.m_weapon.GetWeaponId();
		// A bullet is spent only when GameControl reports bullets left.
		if( id == GameConstants.WEAPON_NONE )
			JumpPlayer();
		else if( GameControl.m_control.HasBullets() )
		{
			GameControl.m_control.m_weapon.DecreaseBullet();
			m_Character.ShootBullet(id);
		}
	}
}
}
