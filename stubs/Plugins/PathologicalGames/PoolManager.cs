// Stands in for PathologicalGames' PoolManager: pools made on demand by name; spawning reuses a despawned instance of the prefab or clones it.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	/// <summary>The pools by name; a pool asked for and not there (or ended with its scene) is made in the active scene.</summary>
	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		public SpawnPool this[string poolName]
		{
			get
			{
				SpawnPool pool;
				if (!pools.TryGetValue(poolName, out pool) || pool == null)
				{
					pool = new GameObject(poolName + "Pool").AddComponent<SpawnPool>();
					pool.poolName = poolName;
					pools[poolName] = pool;
				}
				return pool;
			}
		}

		internal SpawnPool Owner(Transform instance)
		{
			foreach (SpawnPool pool in pools.Values)
				if (pool != null && pool.Owns(instance)) return pool;
			return null;
		}
	}

	/// <summary>
	/// A pool: instances live under its GameObject while despawned. A prefab asked for by name is one the pool has spawned
	/// before, else Resources "&lt;poolName&gt;/&lt;prefabName&gt;" (e.g. Effects/Explosion, Attacks/Chaos).
	/// </summary>
	public class SpawnPool : MonoBehaviour
	{
		public string poolName { get; internal set; }

		readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
		readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
		readonly HashSet<Transform> spawned = new HashSet<Transform>();
		readonly Dictionary<Transform, Stack<Transform>> despawned = new Dictionary<Transform, Stack<Transform>>();

		internal bool Owns(Transform instance) { return prefabOf.ContainsKey(instance); }

		public Transform Spawn(Transform prefab) { return Spawn(prefab, Vector3.zero, Quaternion.identity, null); }
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab, pos, rot, null); }
		public Transform Spawn(GameObject prefab) { return Spawn(prefab ? prefab.transform : null, Vector3.zero, Quaternion.identity, null); }
		public Transform Spawn(string prefabName) { return Spawn(Prefab(prefabName), Vector3.zero, Quaternion.identity, null); }
		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot) { return Spawn(Prefab(prefabName), pos, rot, null); }
		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot, Transform parent) { return Spawn(Prefab(prefabName), pos, rot, parent); }

		/// <summary>Places the instance under the parent (the pool when none) at the given position and rotation, and activates it.</summary>
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
		{
			if (prefab == null)
			{
				Debug.LogError("SpawnPool " + poolName + ": no prefab to spawn");
				return null;
			}
			if (!prefabs.ContainsKey(prefab.name)) prefabs[prefab.name] = prefab;

			Transform instance = null;
			Stack<Transform> waiting;
			if (despawned.TryGetValue(prefab, out waiting))
				while (instance == null && waiting.Count > 0) instance = waiting.Pop();
			if (instance == null)
			{
				instance = Instantiate(prefab, pos, rot);
				prefabOf[instance] = prefab;
			}

			instance.SetParent(parent != null ? parent : transform, true);
			instance.position = pos;
			instance.rotation = rot;
			spawned.Add(instance);
			instance.gameObject.SetActive(true);
			return instance;
		}

		Transform Prefab(string prefabName)
		{
			Transform prefab;
			if (prefabs.TryGetValue(prefabName, out prefab) && prefab != null) return prefab;
			GameObject loaded = Resources.Load<GameObject>(poolName + "/" + prefabName);
			if (loaded == null) return null;
			prefabs[prefabName] = loaded.transform;
			return loaded.transform;
		}

		/// <summary>
		/// Deactivates the instance and keeps it under the pool that spawned it for reuse; an instance no pool spawned is
		/// only deactivated and moved under this pool.
		/// </summary>
		public void Despawn(Transform instance)
		{
			if (instance == null) return;
			SpawnPool owner = Owns(instance) ? this : PoolManager.Pools.Owner(instance);
			if (owner == null)
			{
				instance.gameObject.SetActive(false);
				instance.SetParent(transform, true);
				return;
			}
			owner.Park(instance);
		}

		public void Despawn(Transform instance, float seconds)
		{
			StartCoroutine(DespawnAfter(instance, seconds));
		}

		IEnumerator DespawnAfter(Transform instance, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			if (instance != null) Despawn(instance);
		}

		void Park(Transform instance)
		{
			if (!spawned.Remove(instance)) return;
			instance.gameObject.SetActive(false);
			instance.SetParent(transform, true);
			Transform prefab = prefabOf[instance];
			Stack<Transform> waiting;
			if (!despawned.TryGetValue(prefab, out waiting)) despawned[prefab] = waiting = new Stack<Transform>();
			waiting.Push(instance);
		}
	}
}
