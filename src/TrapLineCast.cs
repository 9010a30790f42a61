/*
 * Every 0.1 seconds, checks whether anything on layerMask crosses the line from pointBegin to
 * pointEnd. For the Drop type, the first hit makes the trap solid, gives it gravity and stops the
 * checks.
 */
using UnityEngine;
using System.Collections;

public class TrapLineCast : ItemBase {
	public Transform pointBegin;
	public Transform pointEnd;
	public LayerMask layerMask;
	public TrapLineCastType type;
	public bool debug;
	
	private void Start () {
		StartCoroutine("CastStart");
	}

	IEnumerator CastStart() {
		while (true) {
			yield return new WaitForSeconds(0.1f);
			// The line is rebuilt from the points' current positions on each check, so it follows
			// the points if they move.
			bool cast = Physics2D.Linecast(pointBegin.position, pointEnd.position, layerMask);
			if (debug) {
				Debug.DrawLine(pointBegin.position, pointEnd.position, Color.red);
			}
			if(cast) {
				Action();
			}
		}
	}

	void Action() {
		// Dieu khien bay rot
		if (type == TrapLineCastType.Drop) {
			collider2D.isTrigger = false;
			rigid2D.gravityScale = 1;

			// Dung code
			StopCoroutine("CastStart");
		}
	}
}
