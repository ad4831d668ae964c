using UnityEngine;

public class CameraShake : MonoBehaviour {
	
	public Transform camTransform;
	
	public float shake;
	
	// Amplitude of the shake. A larger value shakes the camera harder.
	public float shakeAmount = 0.2f;
	public float decreaseFactor = 1.0f;
	
	float step;
	float end = 1.0f;
	
	Vector2 originalPos;

	/// <summary>
	/// Each enable resets shake to 1 and records the camera position.
	/// </summary>
	private void OnEnable()
	{
		shake = 1f;
		originalPos = camTransform.position;
	}
	
	void Update()
	{
		// Skipped while time is paused. Only x changes, to originalPos.x plus the noise; y and z
		// stay. Once shake has run down, x goes back to originalPos.x and the shake switches off.
		if(Time.deltaTime != 0)
		{
			Vector3 delta = new Vector3(originalPos.x + Random.insideUnitSphere.x * shakeAmount - camTransform.position.x,0,0);
			shake -= Time.deltaTime * decreaseFactor;
			if(shake <= 0)
			{
				delta.x = originalPos.x - camTransform.position.x;
				enabled = false;
			}
			camTransform.position += delta;
		}
	}
}
