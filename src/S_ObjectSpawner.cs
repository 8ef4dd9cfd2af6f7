using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static pool of instances, keyed by prefab. An inactive instance is reused before a new one is made.
/// </summary>
public class S_ObjectSpawner<T> where T : Component
{
	static Dictionary<T, List<T>> pool = new Dictionary<T, List<T>>();

	public static T SpawnObject(T prefab, Vector3 position, Quaternion rotation)
	{
		List<T> instances;
		if (!pool.TryGetValue(prefab, out instances))
		{
			instances = new List<T>();
			pool[prefab] = instances;
		}
		T obj = instances.Find(o => !o.gameObject.activeSelf);
		if (obj == null)
		{
			obj = (T)Object.Instantiate(prefab, position, rotation);
			instances.Add(obj);
		}
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		obj.gameObject.SetActive(true);
		return obj;
	}

	/// Forgets every instance, as the scene that holds them ends.
	public static void ClearOutDictionary()
	{
		pool.Clear();
	}
}

/// <summary>
/// The same pool, keeping each instance's C component at hand.
/// </summary>
public class S_ObjectSpawner<T, C> where T : Component where C : Component
{
	static Dictionary<T, C> savedComps = new Dictionary<T, C>();

	public static T SpawnObject(T prefab, Vector3 position, Quaternion rotation)
	{
		T obj = S_ObjectSpawner<T>.SpawnObject(prefab, position, rotation);
		if (!savedComps.ContainsKey(obj))
		{
			savedComps[obj] = obj.GetComponent<C>();
		}
		return obj;
	}

	public static C GetSavedComp(T obj)
	{
		return savedComps[obj];
	}

	public static void ClearOutDictionary()
	{
		savedComps.Clear();
	}
}
