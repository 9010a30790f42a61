namespace Torronor
{
	/// <summary>
	/// Screen orientation that decides which MoreGameItem prefab the list uses.
	/// </summary>
	public enum ScreenType
	{
		PORTRAIT,
		LANDSCAPE
	}
}
