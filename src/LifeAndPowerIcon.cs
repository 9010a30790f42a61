using UnityEngine;

/// <summary>
/// A HUD life or beam slot. Its first child is the filled icon: shown while the life or beam is
/// held, hidden when it is spent.
/// </summary>
public class LifeAndPowerIcon : MonoBehaviour {

	public void ActiveChild() {
		transform.GetChild(0).gameObject.SetActive(true);
	}

	public void DeactiveChild() {
		transform.GetChild(0).gameObject.SetActive(false);
	}
}
