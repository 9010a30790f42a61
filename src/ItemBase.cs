using UnityEngine;
using Torronor;
using DG.Tweening;
#if UNITY_EDITOR
using UnityEditor;
#endif
public class ItemBase : MonoBehaviour
{
	[HideInInspector]
	public Transform itemTrans;

	protected Collider2D collider2D;
	protected Rigidbody2D rigid2D;
	//--------------------------------------------------------------------------------

	public virtual void Awake()
	{
		collider2D = GetComponent<Collider2D>();
		rigid2D = GetComponent<Rigidbody2D>();
		itemTrans = transform;
	}

	public virtual void OnCollisionEnter2D(Collision2D col)
	{

	}

	public virtual void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag(Tags.AREA_DEATH)) {
			Destroy(gameObject);
		}
	}

	public virtual void OnTriggerExit2D(Collider2D col)
	{
	}

	public void Drop()
	{
		DOTween.Sequence().AppendInterval(0.1f).AppendCallback(() =>
			{
				rigid2D.gravityScale = 1;
				rigid2D.isKinematic = false;
				collider2D.isTrigger = false;
				rigid2D.velocity = new Vector2(UnityEngine.Random.Range(-2.5f, 2.5f), 10);
				rigid2D.AddForce(new Vector2(UnityEngine.Random.Range(-10, 25), UnityEngine.Random.Range(150, 250)));
			});
	}
}
