namespace Torronor
{
	/// <summary>
	/// Payload of the admob config answer; nothing of it is read yet.
	/// </summary>
	public class AdmobConfig
	{
	}
}
