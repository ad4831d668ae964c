// Stand-in for the outside script ObjectPool: keeps inactive copies of the scene's prefabs, by
// name, for reuse.
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
	public static ObjectPool instance;

	public List<GameObject> objectPrefabs;
	public int amountToBuffer = 3;

	private Dictionary<string, List<GameObject>> mPooled;

	void Awake()
	{
		instance = this;
		mPooled = new Dictionary<string, List<GameObject>>();
		foreach (var prefab in objectPrefabs)
		{
			mPooled[prefab.name] = new List<GameObject>();
			for (int i = 0; i < amountToBuffer; i++)
			{
				PoolObject((GameObject)Instantiate(prefab));
			}
		}
	}

	/// <summary>
	/// Takes a pooled copy of that name, or a new one unless onlyPooled; null when there is none.
	/// </summary>
	public GameObject GetObjectForType(string objectType, bool onlyPooled)
	{
		List<GameObject> pooled;
		if (!mPooled.TryGetValue(objectType, out pooled))
		{
			return null;
		}
		GameObject obj;
		if (pooled.Count > 0)
		{
			obj = pooled[pooled.Count - 1];
			pooled.RemoveAt(pooled.Count - 1);
		}
		else if (!onlyPooled)
		{
			obj = (GameObject)Instantiate(objectPrefabs.Find(prefab => prefab.name == objectType));
		}
		else
		{
			return null;
		}
		obj.transform.parent = null;
		obj.SetActive(true);
		return obj;
	}

	public void PoolObject(GameObject obj)
	{
		obj.SetActive(false);
		obj.transform.parent = transform;
		mPooled[obj.name].Add(obj);
	}
}
