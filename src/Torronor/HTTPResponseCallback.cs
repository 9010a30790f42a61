/*
 * Holds the raw JSON text returned by an HTTP call.
 */
namespace Torronor
{
	public class HTTPResponseCallback
	{
		public string json;
	}
}
