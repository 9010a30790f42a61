/*
 * Spins its transform around the z axis by speed degrees about every 0.02 seconds, starting from
 * its initial local rotation. Traps change the speed through UpdateSpeed.
 */
using UnityEngine;
using System.Collections;

public class Rotate : MonoBehaviour {
	public float speed;
	private Transform trans;
	private Vector3 rotation;

	private void Start () {
		trans = transform;
		rotation = trans.localRotation.eulerAngles;
		StartCoroutine ("RotateObj");
	}

	IEnumerator RotateObj() {
		while (true) {
			yield return new WaitForSeconds (0.02f);
			// A zero or negative speed pauses the spin but leaves the coroutine running, so a
			// later positive speed resumes it.
			if (speed > 0) {
				rotation.z += speed;
				trans.localRotation = Quaternion.Euler (rotation);
			}
		}
	}

	public void UpdateSpeed(float speed) {
		this.speed = speed;
	}
}
