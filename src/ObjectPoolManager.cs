using UnityEngine;
using System.Collections.Generic;

public static class ObjectPoolManager {
	
	// the instances handed back, by the prefab they were made from
	private static Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>();
	// the prefab of each instance the pool made
	private static Dictionary<GameObject, GameObject> prefabs = new Dictionary<GameObject, GameObject>();
	
	// create pooled -------------------------------------------------------------
	public static GameObject CreatePooled(GameObject prefab, Vector3 position, Quaternion rotation) {
		List<GameObject> free;
		if(!pooled.TryGetValue(prefab, out free)) {
			free = pooled[prefab] = new List<GameObject>();
		}
		// an instance destroyed meanwhile, as by a level load, compares as null
		free.RemoveAll(instance => instance == null);
		GameObject go;
		if(free.Count > 0) {
			go = free[0];
			free.RemoveAt(0);
			go.transform.position = position;
		} else {
			go = (GameObject)Object.Instantiate(prefab, position, rotation);
			prefabs[go] = prefab;
		}
		go.SetActiveRecursively(true);
		return go;
	}
	
	// destroy pooled -------------------------------------------------------------
	public static void DestroyPooled(GameObject go) {
		GameObject prefab;
		if(prefabs.TryGetValue(go, out prefab)) {
			go.SetActiveRecursively(false);
			pooled[prefab].Add(go);
		} else {
			Object.Destroy(go);
		}
	}
}
