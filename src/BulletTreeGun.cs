/*
 * Falling projectile: Move sets rigidbody and collider physics from AttackType, then BulletMove
 * translates it down at speed on each fixed step, and the pool despawns it after 2 s.
 */
using UnityEngine;
using System.Collections;
using Torronor;

public class BulletTreeGun : BulletBase {
	
	public void Move(GameObject tree, float speed, AttackType attackType)
	{
		this.speed = speed;
		if(attackType == AttackType.Chop)
		{
			rigid2D.isKinematic = true;
			rigid2D.gravityScale = 0f;
			collider2D.isTrigger = true;

			StartCoroutine("BulletMove");
		}
		else if(attackType == AttackType.Physic)
		{
			rigid2D.isKinematic = false;
			rigid2D.gravityScale = 1f;
			collider2D.isTrigger = false;
			
			StartCoroutine("BulletMove");
		}
		else if(attackType == AttackType.PhysicBulletMultiDirection)
		{
			rigid2D.isKinematic = false;
			rigid2D.gravityScale = 1f;
			collider2D.isTrigger = false;
			
			StartCoroutine("BulletMove");
		}
		else if(attackType == AttackType.PhysicBulletRotation)
		{
			// PhysicBulletRotation keeps whatever body settings the object already had. Any other
			// type starts no movement but is still despawned.
			StartCoroutine("BulletMove");
		}
		PoolUtils.Despawn(bulletTrans, 2f);		
	}
	
	IEnumerator BulletMove ()
	{

		while (true) {
			yield return new WaitForFixedUpdate ();
			bulletTrans.Translate (Vector3.down * speed * Time.fixedDeltaTime);				
		}
	}
}
