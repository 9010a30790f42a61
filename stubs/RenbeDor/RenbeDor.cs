// Stand-in for the RenbeDor Facebook SDK (plain stand-in, service not rebuilt): prints what it is asked.
using UnityEngine;

namespace RenbeDor
{
	/// <summary>
	/// The SDK's scene object: found in the scene or created (kept across loads). FBScript and
	/// BFNotification are added to its gameObject.
	/// </summary>
	public class RenbeDorMain : MonoBehaviour
	{
		static RenbeDorMain _instance;

		public static RenbeDorMain Instance
		{
			get
			{
				if (_instance == null)
					_instance = FindObjectOfType<RenbeDorMain>();
				if (_instance == null)
				{
					GameObject go = new GameObject("RenbeDorMain");
					_instance = go.AddComponent<RenbeDorMain>();
					DontDestroyOnLoad(go);
				}
				return _instance;
			}
		}

		public void Init()
		{
			Engine.Log("RenbeDor Init");
		}
	}

	public class RenbeDorFB
	{
		public static readonly RenbeDorFB Instance = new RenbeDorFB();

		public void InviteFB()
		{
			Engine.Log("RenbeDor InviteFB");
		}

		public void PostFeed(string message, string name, string description, string link, string picture)
		{
			Engine.Log("RenbeDor PostFeed message='" + message + "' name='" + name + "' description='" + description
				+ "' link='" + link + "' picture='" + picture + "'");
		}

		public void ShareScreenShot(string message, Texture2D screenshot)
		{
			Engine.Log("RenbeDor ShareScreenShot message='" + message + "' screenshot " + screenshot.width + "x" + screenshot.height);
		}
	}

	public static class BF
	{
		public static void InviteFB()
		{
			RenbeDorFB.Instance.InviteFB();
		}
	}
}
