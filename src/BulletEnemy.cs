/*
 * Enemy projectile that Action sets up for each shot according to EnemyShootType. Cannon shots are
 * launched once through the rigidbody. Straight and follow shots are moved by the Move coroutine
 * on each fixed step, and every shot is scheduled to despawn after 4 s.
 */
using UnityEngine;
using System.Collections;
using Torronor;

public class BulletEnemy : BulletBase
{
	private EnemyShootType shootType;
	private Vector3[] follows = new Vector3[2];
	private bool flipFace;
	private Transform enmTrans;
	private Vector3 direction;
	

	public void Action(EnemyShootType shootType, bool FlipFace, float bulletSpeed, Transform enmTrans)
	{
		this.speed = bulletSpeed;
		this.shootType = shootType;
		this.flipFace = FlipFace;
		this.enmTrans = enmTrans;

		if(shootType == EnemyShootType.ShootCannon)
		{
			CannonType();
			ShootCannon();
		}
		else if(shootType == EnemyShootType.ShootFollow)
		{
			FollowType();
			
			// The follow direction is fixed at firing from the enemy's x versus the player's x. It
			// is horizontal only and never re-aimed.
			if(enmTrans.position.x < ControllerManager.GetSongoku().transform.position.x)
			{
				direction = Vector3.right;
			}
			else
			{
				direction = Vector3.left;
			}
			PoolUtils.Despawn(bulletTrans, 4f);
			StartCoroutine("Move");
		}
		else if(shootType == EnemyShootType.ShootStraight)
		{
			StraightType();
			StartCoroutine("Move");
		}

		PoolUtils.Despawn(bulletTrans, 4f);
	}
	
	void ShootStraight()
	{
		// A true flipFace sends the bullet right, with the sprite mirrored through FlipX(-1).
		if(flipFace)
		{
			FlipX(-1f);
			bulletTrans.Translate(Vector3.right * speed * Time.deltaTime);
		}
		
		else
		{
			FlipX(1f);
			bulletTrans.Translate(Vector3.left * speed * Time.deltaTime);
		}
	}
	
	/// <summary>
	/// The launch velocity is speed across and 5 up, toward the facing side, with added spin
	/// torque.
	/// </summary>
	void ShootCannon()
	{
		if(flipFace)
		{
			FlipX(-1f);
			rigid2D.AddForce(new Vector2(5f, 40f));
			rigid2D.AddTorque (80f);
			rigid2D.velocity = new Vector2(speed, 5f);
		}
		
		else
		{
			FlipX(1f);
			rigid2D.AddForce(new Vector2(-5f, 40f));
			rigid2D.AddTorque (80f);
			rigid2D.velocity = new Vector2(-speed, 5f);
		}
	}
	
	void ShootFollow()
	{
		bulletTrans.Translate(direction * speed * Time.deltaTime);
	}
	
	
	IEnumerator Move ()
	{
		
		while (true) {
			yield return new WaitForFixedUpdate ();
			
			switch(shootType)
			{
				case EnemyShootType.ShootStraight:
					ShootStraight();
				break;
				case EnemyShootType.ShootFollow:
					ShootFollow();
				break;
			}
			
		}
	}
}
