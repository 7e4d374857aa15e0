// Working replacement for the object-pool extensions the game calls (Spawn, Recycle), on Object.Instantiate and Object.Destroy: nothing is pooled.
using UnityEngine;

public static class ObjectPoolExtensions
{
	/// <summary>A copy of the prefab at the given place, made active as a pooled object is when it is taken out. Null for no prefab.</summary>
	public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation)
	{
		if (!prefab) return null;
		var obj = Object.Instantiate(prefab);
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		obj.SetActive(true);
		return obj;
	}

	public static void Recycle(this GameObject obj) { if (obj) Object.Destroy(obj); }
}
