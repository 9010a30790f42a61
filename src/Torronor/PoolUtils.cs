using UnityEngine;
using PathologicalGames;

namespace Torronor
{
	/// <summary>
	/// Thin wrappers over the single PoolManager pool named by POOL_KEY; that pool must exist
	/// before any call.
	/// </summary>
	public static class PoolUtils
	{
		public const string POOL_KEY = "Pools";

		#region Spawn Pool
		/// <summary>
		/// Spawn the specified transform, position and rotation.
		/// </summary>
		/// <param name="transform">Transform.</param>
		/// <param name="position">Position.</param>
		/// <param name="rotation">Rotation.</param>
		public static T Spawn<T>(Transform transform, Vector3 position, Quaternion rotation) where T : Component
		{
			// Returns null when the spawned object has no T component, so callers must check for
			// it.
			return PoolManager.Pools[POOL_KEY].Spawn(transform, position, rotation).GetComponent<T>();
		}

		public static T Spawn<T>(string prefapName, Vector3 position, Quaternion rotation) where T : Component
		{
			return PoolManager.Pools[POOL_KEY].Spawn(prefapName, position, rotation).GetComponent<T>();
		}

		public static Transform Spawn(string prefapName, Vector3 position, Quaternion rotation)
		{
			return PoolManager.Pools[POOL_KEY].Spawn(prefapName, position, rotation);
		}

		public static Transform Spawn(Transform transform, Vector3 position, Quaternion rotation)
		{
			return PoolManager.Pools[POOL_KEY].Spawn(transform, position, rotation);
		}
		#endregion

		#region Despawn Pool
		/// <summary>
		/// Despawn the specified transform.
		/// </summary>
		/// <param name="transform">Transform.</param>
		public static void Despawn(Transform transform)
		{
			// An inactive object is skipped; this check avoids despawning an instance that may
			// already be back in the pool.
			if (transform.gameObject.activeSelf)
			{
				PoolManager.Pools[POOL_KEY].Despawn(transform);
			}
		}

		/// <summary>
		/// Despawn the specified transform and time.
		/// </summary>
		/// <param name="transform">Transform.</param>
		/// <param name="time">Time.</param>
		public static void Despawn(Transform transform, float time)
		{
			// The delay is handed to the pool, and the active check happens only now, not when the
			// delay ends.
			if (transform.gameObject.activeSelf)
			{
				PoolManager.Pools[POOL_KEY].Despawn(transform, time);
			}
		}
		#endregion
	}
}
