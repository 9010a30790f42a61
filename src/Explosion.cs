/*
 * Pooled explosion effect that replays its sprite animation each time it is enabled and returns
 * itself to the pool after timeDestroy seconds.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour
{
	tk2dSpriteAnimator anim;
	Transform trans;

	public float timeDestroy = 0.8f;

	void Awake()
	{
		trans = transform;
		anim = GetComponent<tk2dSpriteAnimator>();
	}

	void OnEnable()
	{
		StartCoroutine("DestroyExplosion");
		if (anim != null)
		{
			anim.StopAndResetFrame();
			anim.Play();
		}
	}

	void OnDisable()
	{
		// Cancels a pending despawn if the object is disabled first.
		StopAllCoroutines();
	}

	IEnumerator DestroyExplosion()
	{
		yield return new WaitForSeconds(timeDestroy);
		Torronor.PoolUtils.Despawn(trans);
	}
}
