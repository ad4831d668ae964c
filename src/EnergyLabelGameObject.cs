/*
 * Shows the sum of GameManager's red, green and blue energy on this object's TextMesh, refreshed
 * every frame.
 */
using UnityEngine;

public class EnergyLabelGameObject : MonoBehaviour
{
	private TextMesh mLabel;

	private void Start()
	{
		mLabel = GetComponent<TextMesh>();
	}

	private void Update()
	{
		mLabel.text = (GameManager.GetInstance().RedEnergy + GameManager.GetInstance().GreenEnergy + GameManager.GetInstance().BlueEnergy).ToString();
	}
}
