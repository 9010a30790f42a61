// Stand-in for Pool Manager (PathologicalGames.PoolManager, SpawnPool), not the real plug-in: a pool hands out
// copies of its prefabs, reusing despawned ones, and parks despawned copies inactive under itself.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		/// <summary>Every awake SpawnPool by its poolName.</summary>
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	/// <summary>The scene builder sets poolName (default: the object's name) and fills prefabs before Awake;
	/// Spawn(string) finds a prefab by its name.</summary>
	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public List<Transform> prefabs = new List<Transform>();

		class Copy { public Transform prefab, instance; }
		readonly List<Copy> copies = new List<Copy>();

		void Awake()
		{
			if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name;
			PoolManager.Pools[poolName] = this;
		}

		void OnDestroy()
		{
			SpawnPool p;
			if (PoolManager.Pools.TryGetValue(poolName, out p) && p == (object)this) PoolManager.Pools.Remove(poolName);
		}

		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
		{
			Transform prefab = prefabs.Find(p => p != null && p.name == prefabName);
			if (prefab == null) throw new KeyNotFoundException("SpawnPool " + poolName + " has no prefab " + prefabName);
			return Spawn(prefab, pos, rot);
		}

		/// <summary>A despawned copy of prefab if there is one, else a new one; placed and activated, so its
		/// OnEnable runs on every spawn.</summary>
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			copies.RemoveAll(c => c.instance == null);
			Copy copy = copies.Find(c => c.prefab == prefab && !c.instance.gameObject.activeSelf);
			if (copy == null)
			{
				GameObject go = Object.Instantiate(prefab.gameObject);
				go.name = prefab.name;
				copy = new Copy { prefab = prefab, instance = go.transform };
				copies.Add(copy);
			}
			Transform t = copy.instance;
			t.parent = transform;
			t.position = pos;
			t.rotation = rot;
			t.gameObject.SetActive(true);
			return t;
		}

		public void Despawn(Transform instance)
		{
			instance.gameObject.SetActive(false);
		}

		/// <summary>Despawns after delay seconds of scaled time, if it is still out by then.</summary>
		public void Despawn(Transform instance, float delay)
		{
			StartCoroutine(DespawnLater(instance, delay));
		}

		IEnumerator DespawnLater(Transform instance, float delay)
		{
			yield return new WaitForSeconds(delay);
			if (instance != null && instance.gameObject.activeSelf) Despawn(instance);
		}
	}
}
