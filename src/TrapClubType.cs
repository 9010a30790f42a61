/// <summary>
/// Two trap club modes: Move or RotateRopeMove.
/// </summary>
public enum TrapClubType {
	Move,
	RotateRopeMove
}
