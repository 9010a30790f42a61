/*
 * Collects a coin when the player touches it, flying it to the coin counter before adding one coin
 * and destroying it.
 */
using UnityEngine;
using DG.Tweening;
using Torronor;

public class Coin : ItemBase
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
			SoundManager.Instance.PlaySound("eat_coin");
			// Reparenting under SmoothFollow.Instance.trans makes the local-space tween below aim
			// at the coin panel's local position.
			itemTrans.parent = SmoothFollow.Instance.trans;
			itemTrans.DOLocalMove(ControllerManager.Instance.txtCoin.transform.parent.localPosition, 0.4f).OnComplete(() =>
			{
				ControllerManager.Instance.ShakePanelCoin();
				ControllerManager.Instance.UpdateCoin(1);
				Destroy(gameObject);
			});
			// The star spawns right away at the touch point while the coin is still moving.
			PoolUtils.Spawn("[Effect]Star", itemTrans.position, Quaternion.identity);
		}
	}
}
