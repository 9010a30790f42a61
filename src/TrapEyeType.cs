/// <summary>
/// Three trap eye modes: EyeMove, Move or RotateRopeMove.
/// </summary>
public enum TrapEyeType {
	EyeMove,
	Move,
	RotateRopeMove
}
