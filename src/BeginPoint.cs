using UnityEngine;
using DG.Tweening;
using Torronor;

/// <summary>
/// Point begin of level - tạo ra Player
/// </summary>

public class BeginPoint : MonoBase {

	/// <summary>
	/// Spawns the player at this point, then gives it to the camera and the controller.
	/// </summary>
	void Start(){
		Songoku song = PoolUtils.Spawn<Songoku>("SongokuPlayer", transform.position, Quaternion.identity);
		SingletonGame<SmoothFollow>.Instance.SetTarget(song.transform);
		SingletonGame<ControllerManager>.Instance.SetController(song);
	}
}
