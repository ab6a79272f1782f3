// Stand-in for the object pool extensions the game uses: Spawn reuses an inactive copy of a prefab or
// instantiates one; RecycleAll deactivates every spawned copy and moves it to the pool's holder.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolExtensions
{
	private static Dictionary<GameObject, List<GameObject>> s_Spawned = new Dictionary<GameObject, List<GameObject>>();
	private static GameObject s_PoolHolder;

	public static GameObject Spawn(this GameObject prefab, Transform parent)
	{
		List<GameObject> copies;
		if (!s_Spawned.TryGetValue(prefab, out copies))
		{
			copies = new List<GameObject>();
			s_Spawned[prefab] = copies;
		}
		copies.RemoveAll(copy => !copy);
		GameObject spawned = copies.Find(copy => !copy.activeSelf);
		if (spawned == null)
		{
			spawned = Object.Instantiate(prefab, parent);
			copies.Add(spawned);
		}
		spawned.transform.SetParent(parent);
		spawned.SetActive(true);
		return spawned;
	}

	public static void RecycleAll(this GameObject prefab)
	{
		List<GameObject> copies;
		if (s_Spawned.TryGetValue(prefab, out copies))
		{
			if (!s_PoolHolder)
			{
				s_PoolHolder = new GameObject("Pool");
				s_PoolHolder.SetActive(false);
			}
			foreach (GameObject copy in copies)
			{
				if (copy)
				{
					copy.SetActive(false);
					copy.transform.SetParent(s_PoolHolder.transform);
				}
			}
		}
	}
}
