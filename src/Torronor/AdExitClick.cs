/*
 * Sends a click on this object to the ad manager's PutClickInExitGame.
 */
using UnityEngine;

namespace Torronor
{
	public class AdExitClick : MonoBehaviour 
	{
		void OnClick()
		{
			SingletonGame<TorronorAdManager>.Instance.PutClickInExitGame();
		}
	}
}
