/// <summary>
/// The only line-cast trap mode is Drop.
/// </summary>
public enum TrapLineCastType {
	Drop
}
