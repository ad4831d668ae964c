/*
 * On each activation hides every listed object and shows one picked at random, so a reused piece
 * can look different.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnergyController : MonoBehaviour
{
	public List<GameObject> prefabs; 

	void OnEnable()
	{
		if (prefabs == null)
		{
			return;	
		}
		var index = Random.Range(0, prefabs.Count);
		foreach (var prefab in prefabs)
		{
			prefab.SetActive(false);
		}
		prefabs[index].SetActive(true);
	}
}
