/*
 * Ad settings; ItemAd waits timeChange seconds between ad rotations.
 */
using UnityEngine;

namespace Torronor
{
	public class AdConfig  
	{
		public int timeChange;
		public string displayType;
	}
}
