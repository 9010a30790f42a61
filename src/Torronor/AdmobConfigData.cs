/*
 * Response wrapper pairing a status flag with AdmobConfig data.
 */
using UnityEngine;

namespace Torronor
{
	public class AdmobConfigData
	{
		public bool status;
		public AdmobConfig data;

	}
}
