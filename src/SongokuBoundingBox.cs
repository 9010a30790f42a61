/*
 * A trigger hitbox: an entering collider tagged as an enemy gets Hurt called on its EnemyAI, or
 * else on its BossAI.
 */
using UnityEngine;

public class SongokuBoundingBox : MonoBehaviour 
{
	private void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag(Tags.ENEMY))
		{
			if (col.GetComponent(typeof(EnemyAI)))
			{
				col.GetComponent<EnemyAI>().Hurt();
			}
			else if (col.GetComponent(typeof(BossAI)))
			{
				col.GetComponent<BossAI>().Hurt();
			}
		}
	}
}
