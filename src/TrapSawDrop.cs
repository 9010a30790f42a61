/*
 * When drop is set, checks every 0.05 seconds for anything on layerMask crossing the line from
 * pointBegin to pointEnd. The first hit makes the saw solid, gives it gravity and stops the
 * checks, and with usePhysic it also spins the saw with a torque.
 */
using UnityEngine;
using System.Collections;

public class TrapSawDrop : TrapBase {
	public bool drop;
	public bool usePhysic;
	public Transform pointBegin;
	public Transform pointEnd;
	public Transform pointLife;
	public LayerMask layerMask;
		
	void Start () {
		if(drop){
			StartCoroutine ("CastStart");
		}
	}

	IEnumerator CastStart() {
		while (true) {
			yield return new WaitForSeconds(0.05f);
			bool cast = Physics2D.Linecast(pointBegin.position, pointEnd.position, layerMask);
			if(cast) {
				Action();
			}
		}
	}

	void Action() {
		// Dieu khien bay rot
		collider2D.isTrigger = false;
		rigid2D.gravityScale = 1;

		// Dung code
		StopCoroutine("CastStart");

		if (usePhysic) {
			rigid2D.AddTorque (25);
		}
	}
}
