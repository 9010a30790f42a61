/*
 * JSON response shape: a status flag plus an ActiveAd carrying an action code.
 */
using UnityEngine;

namespace Torronor
{
	public class ActiveAdData
	{
		public bool status;
		public ActiveAd data;

	}

	public class ActiveAd
	{
		public int statusAction;
	}
}
