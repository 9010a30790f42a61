/*
 * Base for traps: caches the collider, rigidbody and transform in Awake for subclasses, and
 * destroys the trap when it touches the death area.
 */
using UnityEngine;

public class TrapBase : MonoBehaviour {
    public float timeStart;
    [HideInInspector]
	public Transform itemTrans;
	protected Collider2D collider2D;
	protected Rigidbody2D rigid2D;

	/// <summary>
	/// Subclass Start code reads these cached fields, so an override of Awake must call this one.
	/// </summary>
	public virtual void Awake() {
		collider2D = GetComponent<Collider2D> ();
		rigid2D = GetComponent<Rigidbody2D> ();
		itemTrans = transform;
	}
		
	/// <summary>
	/// Both the collision and the trigger handler check for the death area, so a trap is removed
	/// whether its collider is solid or a trigger.
	/// </summary>
	public virtual void OnCollisionEnter2D(Collision2D col){
		if(col.collider.CompareTag(Tags.AREA_DEATH)){
			Destroy(gameObject);
		}
	}

	public virtual void OnTriggerEnter2D(Collider2D col){
		if(col.CompareTag(Tags.AREA_DEATH)){
			Destroy(gameObject);
		}
	}

	public virtual void OnTriggerExit2D(Collider2D col){

	}
}
