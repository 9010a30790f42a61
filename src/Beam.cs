/*
 * Handles the player touching a beam pickup: the player is switched to Saiyan form if not already,
 * then the beam count rises by one.
 */
using UnityEngine;
using DG.Tweening;
using Torronor;

public class Beam : ItemBase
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
			if (!ControllerManager.GetSongoku().IsSaiyan()) {
				ControllerManager.GetSongoku().ToSaiyan();
			}
			// The pickup is destroyed only inside this callback, after the boss-level limit
			// update, sound and star effect.
			ControllerManager.Instance.UpdateBeam(1, () =>
				{
					if (LevelManager.Instance.levelBoss) {
						LevelManager.Instance.UpdateLimitBeam();
					}
					SoundManager.Instance.PlaySound("eat_kame");
					PoolUtils.Spawn("[Effect]Star", itemTrans.position, Quaternion.identity);
					Destroy(gameObject);
				});
		}
	}
}
