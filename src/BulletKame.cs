/*
 * Player kame projectile that also serves as a detection target. When a BossAI's target tracker
 * detects or loses it, the boss is told through OnDetectedPlayer or OnNotDetectedPlayer, which
 * lets it dodge. Move sets direction and speed, starts travel on each fixed step and schedules a
 * despawn after 1.5 s.
 */
using UnityEngine;
using System.Collections;
using Torronor;

public class BulletKame : BulletBase {

	private float direction;
	private PathologicalGames.Targetable target;

	void Start()
	{
		target = GetComponentInChildren<PathologicalGames.Targetable>();

		target.AddOnDetectedDelegate(OnDetected);
		target.AddOnNotDetectedDelegate(OnNotDetected);
	}
	
	void OnNotDetected(PathologicalGames.TargetTracker source)
	{
		if(source.gameObject.GetComponent(typeof(BossAI)))
		{
			source.gameObject.GetComponent<BossAI>().OnNotDetectedPlayer(gameObject);
		}
	}
	
	void OnDetected(PathologicalGames.TargetTracker source)
	{
		if(source.gameObject.GetComponent(typeof(BossAI)))
		{
			
			source.gameObject.GetComponent<BossAI>().OnDetectedPlayer(gameObject);
		}
	}

	/// <summary>
	/// A negative flipFace moves the bullet left; zero or positive moves it right.
	/// </summary>
	public void Move(float flipFace, float bulletSpeed)
	{
		speed = bulletSpeed;
		direction = flipFace;
		if(flipFace < 0f)
		{
			FlipX(-1f);
		}
		else
		{
			FlipX(1f);
		}
				
		StartCoroutine("BulletMove");

		PoolUtils.Despawn(bulletTrans, 1.5f);
	}
	
	IEnumerator BulletMove ()
	{

		while (true) {
			yield return new WaitForFixedUpdate ();
			if(direction < 0f)
			{
				bulletTrans.Translate (Vector3.left * speed * Time.fixedDeltaTime);
			}
			else
			{
				bulletTrans.Translate (Vector3.right * speed * Time.fixedDeltaTime);
			}
		}
	}

	/// <summary>
	/// Left empty, so this bullet does not react to trigger contacts itself.
	/// </summary>
	public override void OnTriggerEnter2D (Collider2D col)
	{
	
	}
}
