/*
 * Gives the object a random whole-degree z rotation from 0 to 359, once at Start.
 */
using UnityEngine;

public class WoodGameObject : MonoBehaviour
{
	private void Start()
	{
		transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
	}
}
