using UnityEngine;
using Torronor;

/// <summary>
/// End of a level: the hero touching it wins the level.
/// </summary>
public class CheckPoint : MonoBehaviour {

	public void Action() {
		SingletonGame<ControllerManager>.Instance.Win();
	}
}
