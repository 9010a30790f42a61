/*
 * Spins the linked Rotate component at rotateSpeed; a zero or negative value leaves it still.
 */
using UnityEngine;

public class TrapRotation : TrapBase {
	public float rotateSpeed;
	public Rotate rotate;

	void Start () {
		rotate.UpdateSpeed (rotateSpeed);
	}
}
