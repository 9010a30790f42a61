/*
 * Pairs a status flag with an AdConfig payload as two public fields.
 */
namespace Torronor
{
	public class AdConfigData
	{
		public bool status;
		public AdConfig data;
	}

}
