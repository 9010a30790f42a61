// Stand-in for HOTween's path component (Holoville.HOTween.Path.HOPath), not the real library: it only holds
// the path's points, which the game hands to DOTween's DOPath (mostly as offsets with SetRelative).
using UnityEngine;

namespace Holoville.HOTween.Path
{
	public class HOPath : MonoBehaviour
	{
		public Vector3[] Points = new Vector3[0];
	}
}
