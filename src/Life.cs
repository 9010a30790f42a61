/*
 * Grants one life when the player touches it, with sound, star effect and destruction run in the
 * callback passed to UpdateLife.
 */
using UnityEngine;
using DG.Tweening;
using Torronor;

public class Life : ItemBase
{
	public bool isTrigger = true;
	// Use this for initialization
	void Start()
	{
		if (isTrigger) {

		}
	}

	public override void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag(Tags.PLAYER))
		{
			ControllerManager.Instance.UpdateLife(1, () =>
				{
					SoundManager.Instance.PlaySound("eat_life");
					PoolUtils.Spawn("[Effect]Star", itemTrans.position, Quaternion.identity);
					Destroy(gameObject);
				});
		}
	}

}
