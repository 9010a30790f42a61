/*
 * Holds a single constant route path for HTTP requests.
 */
using UnityEngine;

namespace Torronor
{
	public class HTTPRoutes
	{
		public const string GET_FRIEND_LIST = "users/fblogin";
	}
}
