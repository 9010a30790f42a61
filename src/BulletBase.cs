/*
 * Base behaviour for pooled 2D bullets. Awake caches the transform, starting scale, collider and
 * rigidbody that every other method relies on. StraightType, FollowType and CannonType switch the
 * body between trigger-based kinematic flight and solid, gravity-driven flight. Facing is set
 * through the x scale, and the collision handlers return the bullet to the pool through PoolUtils.
 * Subclasses override the virtual hooks to change what a hit does.
 */
using UnityEngine;
using Torronor;
using DG.Tweening;
using UnityEngine.Serialization;

public class BulletBase : MonoBehaviour
{
	[HideInInspector]
	public Transform bulletTrans;

	[HideInInspector]
	public float speed;

	protected Collider2D collider2D;
	protected Rigidbody2D rigid2D;
	/// <summary>
	/// Scale captured in Awake; FlipX rebuilds the whole localScale from it, not just x.
	/// </summary>
	Vector3 currentScale;

	void Awake()
	{
		bulletTrans = transform;
		currentScale = bulletTrans.localScale;
		collider2D  = GetComponent<Collider2D>();
		rigid2D = GetComponent<Rigidbody2D>();
	}

	public void StraightType()
	{
		collider2D.isTrigger = true;
		rigid2D.gravityScale = 0;
		rigid2D.isKinematic = true;
	}

	/// <summary>
	/// Makes the bullet solid and gravity-driven, so hits arrive through OnCollisionEnter2D instead
	/// of the trigger handlers.
	/// </summary>
	public void CannonType()
	{
		collider2D.isTrigger = false;
		rigid2D.gravityScale = 1f;
		rigid2D.isKinematic = false;
	}

	/// <summary>
	/// Same physics settings as StraightType.
	/// </summary>
	public void FollowType()
	{
		collider2D.isTrigger = true;
		rigid2D.gravityScale = 0;
		rigid2D.isKinematic = true;
	}

	public virtual void OnEnable(){}
	public virtual void OnDisable(){}

	/// <summary>
	/// Toggles facing: a scale x of 2 becomes -2, and calling it again gives 2 back.
	/// </summary>
	public void FlipFace()
	{
		Vector3 scale = bulletTrans.localScale;
		scale.x *= -1;
		bulletTrans.localScale = scale;
	}

	/// <summary>
	/// Sets an absolute facing (1 or -1 from BulletBoss), so repeated calls give the same result,
	/// unlike FlipFace.
	/// </summary>
	public void FlipX(float value)
	{
		currentScale.x = value;
		bulletTrans.localScale = currentScale;
	}

	public void DestroyBullet()
	{
		PoolUtils.Despawn(bulletTrans);
	}

	public void DestroyBullet(float time)
	{
		PoolUtils.Despawn(bulletTrans, time);
	}

	public virtual void OnCollisionEnter2D(Collision2D col)
	{
		// A solid hit on untagged geometry or a death area leaves a dust effect before the bullet
		// is despawned.
		if(col.collider.CompareTag(Tags.UNTAGGED)|| col.collider.CompareTag(Tags.AREA_DEATH))
		{
			PoolUtils.Spawn("[Effect]Dust2", bulletTrans.position, Quaternion.identity);
			DestroyBullet();
		}
	}

	public virtual void OnTriggerEnter2D (Collider2D col)  
	{
		// Trigger hits also despawn on player bullets, but spawn no effect.
		if(col.CompareTag(Tags.UNTAGGED) ||
			col.CompareTag(Tags.BULLET_PLAYER) ||
			col.CompareTag(Tags.AREA_DEATH))
		{
			DestroyBullet();
		}
	}

	/// <summary>
	/// <para>This function is called when the Collider2D other leaves the trigger.</para>
	/// </summary>
	public virtual void OnTriggerExit2D (Collider2D col) {}
}
