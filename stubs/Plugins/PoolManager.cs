// Stand-in for the pool manager plug-in: real pooling of prefab instances, made inactive at Awake
// and handed out by Spawn and taken back by Despawn.
using System.Collections.Generic;
using UnityEngine;

public class PoolPrefab
{
	public string PrefabName;
	public GameObject Object;
}

public class PrefabPool
{
	public PoolPrefab Prefab = new PoolPrefab();
	public int Amount;
	public List<GameObject> instances = new List<GameObject>();
	public List<GameObject> free = new List<GameObject>();
}

public class PoolManager : MonoBehaviour
{
	public static PoolManager Instance;
	public List<PrefabPool> PrefabPoolCollection = new List<PrefabPool>();

	void Awake()
	{
		Instance = this;
		foreach (PrefabPool pool in PrefabPoolCollection)
			for (int i = 0; i < pool.Amount; i++)
			{
				GameObject go = (GameObject)Instantiate(pool.Prefab.Object);
				go.name += i;
				go.SetActive(false);
				pool.instances.Add(go);
				pool.free.Add(go);
			}
	}

	/// <summary>A free instance of the named pool, made active; null when none is free or the name is unknown.</summary>
	public static GameObject Spawn(string prefabName)
	{
		foreach (PrefabPool pool in Instance.PrefabPoolCollection)
			if (pool.Prefab.PrefabName == prefabName && pool.free.Count > 0)
			{
				GameObject go = pool.free[0];
				pool.free.RemoveAt(0);
				go.SetActive(true);
				return go;
			}
		return null;
	}

	/// <summary>Deactivates the object; one a pool holds is free again.</summary>
	public static void Despawn(GameObject go)
	{
		go.SetActive(false);
		foreach (PrefabPool pool in Instance.PrefabPoolCollection)
			if (pool.instances.Contains(go) && !pool.free.Contains(go)) pool.free.Add(go);
	}
}
