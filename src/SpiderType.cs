/// <summary>
/// Two spider modes: Action or DetectMove.
/// </summary>
public enum SpiderType {
	Action,
	DetectMove
}
