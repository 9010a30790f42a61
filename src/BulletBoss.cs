/*
 * Boss projectiles that either fly straight (left, right or down) every physics step until
 * stopped, or take a DOTween linear path to a point just above the player captured at launch. Move
 * sets the speed and direction fields that the movement coroutine reads on each step. Only a hit
 * on an untagged collider ends the flight, with a random explosion effect.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Torronor;

public class BulletBoss : BulletBase
{
	private Vector3[] follows = new Vector3[2];

	/// <summary>
	/// Empty means horizontal flight, "down" means downward; any other value leaves the bullet
	/// still.
	/// </summary>
	string direction;

	public void Move(bool FlipFace, float speed)
	{
		Move(FlipFace, speed, string.Empty);
	}

	public void Move(bool FlipFace, float speed, string direction)
	{
		this.speed = speed;
		this.direction = direction;
		// Started by name, so StopCoroutine("BulletBossMove") can end it; Unity also stops it when
		// the GameObject is deactivated.
		StartCoroutine("BulletBossMove", FlipFace);
		if(FlipFace) 
		{
			FlipX(-1f);
		}
		else
		{
			FlipX(1f);
		}
	}

	IEnumerator BulletBossMove(bool FlipFace)
	{
		while(true)
		{
			// Waiting for the fixed step makes Time.deltaTime below equal the fixed timestep.
			yield return new WaitForFixedUpdate();

			if(direction == string.Empty)
			{
				if(FlipFace)
				{
					// FlipFace true moves right while FlipX(-1) mirrors the sprite.
					bulletTrans.Translate(Vector3.right * speed * Time.deltaTime);
				}
				else
				{
					bulletTrans.Translate(Vector3.left * speed * Time.deltaTime);
				}
			}		
			else if(direction == "down")
			{
				bulletTrans.Translate(Vector3.down * speed * Time.deltaTime);
			}
		}
	}

	/// <summary>
	/// speed becomes a duration: with speed 10 and a fixed timestep of 0.02, the path takes 10 * 5
	/// * 0.02 = 1 second, so a larger speed gives a slower bullet.
	/// </summary>
	public void MovePath(float speed)
	{
		this.speed = speed * 5;
		follows[0] = bulletTrans.position;
		// Target is taken once, so the path does not track later player movement.
		follows[1] = ControllerManager.GetSongoku().transform.position;
		follows[1].y += 0.4f;

		bulletTrans.DOPath(follows, this.speed * Time.fixedDeltaTime, PathType.Linear, PathMode.TopDown2D).OnComplete(() =>
		{
			bulletTrans.DOKill();
			DestroyBullet();
		}).SetLookAt(-1);
	}

	public override void OnTriggerEnter2D(Collider2D col)
	{
		if(col.CompareTag(Tags.UNTAGGED))
		{
			// Random.Range with ints excludes the upper bound, so any index of ExplosionArrs can
			// be chosen.
			PoolUtils.Spawn(Constants.ExplosionArrs[Random.Range(0, Constants.ExplosionArrs.Length)], bulletTrans.position, Quaternion.identity);
			DestroyBullet();
		}
	}
}
