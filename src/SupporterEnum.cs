/// <summary>
/// Three supporter choices: Turle, Kame or Krilin.
/// </summary>
public enum SupporterEnum {
	Turle,
	Kame,
	Krilin
}
