namespace Torronor
{
	/// <summary>
	/// Which image of an ad an ItemAd slot shows.
	/// </summary>
	public enum DisplayTypeAd
	{
		Small,
		Big
	}
}
