/// <summary>
/// Two platform movement modes: AutoMove or MoveDetectPlayer.
/// </summary>
public enum PlatformMoveType {
	AutoMove,
	MoveDetectPlayer
}
