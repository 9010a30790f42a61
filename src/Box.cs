using UnityEngine;
using DG.Tweening;
using Torronor;

public class Box : ItemBase {
	public string prefix;

	[Header("Phần thưởng khi đập vỡ bình")]
	public int rewardCoin;
	public int rewardBeam;
	public int rewardLife;
	private bool broken;

	/// <summary>
	/// Breaks the box: sound, dust, four flying shards, the reward drops, then the box is
	/// destroyed. It breaks once, even when two hits arrive before the destroy.
	/// </summary>
	public void Action () {
		if (broken)
			return;
		broken = true;
		SoundManager.Instance.PlaySound("break");
		PoolUtils.Spawn("[Effect]Dust" + Random.Range(1, 3), itemTrans.position, Quaternion.identity);
		for(int i = 0; i < 4; i++){
			// Shards are rotated 0, 30, 60 and 90 degrees, and each goes back to the pool after 2
			// seconds.
			Transform obj = PoolUtils.Spawn("[BreakBox]", itemTrans.position, Quaternion.Euler(new Vector3(0, 0, i*30)));
			// Integer Random.Range excludes the max, so the sprite is always prefix_1 or prefix_2.
			int posSprite = Random.Range(1, 3);
			obj.GetComponent<tk2dSprite>().SetSprite(prefix + "_" + posSprite);
			Rigidbody2D rig = obj.GetComponent<Rigidbody2D>();
			rig.AddForce(new Vector2(Random.Range(-50, 100), Random.Range(250, 350)));
			rig.AddTorque(30);
			rig.velocity = new Vector2(0, 3);
			DOTween.Sequence().AppendInterval(0.05f).AppendCallback(()=>{
				Destroy(gameObject);
			});
			PoolUtils.Despawn(obj, 2f);
		}
		// Risk bonus
		if(rewardCoin > 0){
			// One pickup spawns per reward point; zero or negative spawns nothing.
			for(int i = 0; i < rewardCoin; i++){
				Coin co = PoolUtils.Spawn<Coin>("[CoinsBox]", itemTrans.position, Quaternion.identity);
				co.Drop();
			}
		}
		if(rewardBeam > 0){
			for(int i = 0; i < rewardBeam; i++){
				Beam bm = PoolUtils.Spawn<Beam>("[BeamBox]", itemTrans.position, Quaternion.identity);
				bm.Drop();
			}
		}
		if(rewardLife > 0){
			for(int i = 0; i < rewardLife;i++){
				Life lf = PoolUtils.Spawn<Life>("[LifeBox]", itemTrans.position, Quaternion.identity);
				lf.Drop();
			}
		}
		//Destroy box
		Destroy (gameObject);
	}
	public override void OnTriggerEnter2D (Collider2D col)
	{
		if(col.CompareTag(Tags.BOX_FIGHTING) || col.CompareTag(Tags.BULLET_PLAYER)){
			SingletonGame<SmoothFollow>.Instance.ShakeCamera(0.15f);
			// Check là đạn - nếu là đạn thì xem đó là bullet xem đạn đó có destroy đc ko ( Một số đạn ko đc destroy khi va chạm = box)
			Action();
			// The box breaks first; only BulletKame hits are removed here, other colliders keep
			// going.
			if(col.GetComponent(typeof(BulletKame))){
				col.GetComponent<BulletKame>().DestroyBullet();
			}
		}
	}
}
