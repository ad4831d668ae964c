using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The bike: rides forward at speed, steers by the phone's tilt, and takes the obstacles and
/// bonuses it runs into.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public static bool isX2;
	public static bool isMagneetWork;

	public float speed = 10;
	public float damage = 100;
	public float bonusTime = 5;
	public int bonusEnergy = 5;
	public float bonusHealth = 200;
	// Indexed by the "moto" the store saved.
	public List<Sprite> sprites;
	public HealthBarController healthBar;
	public CameraShake cameraShake;
	public DecorationGenerator decorationGenerator;
	public Vector2 changeSpeed;

	private float mStartX;

	void Start()
	{
		isX2 = false;
		isMagneetWork = false;
		mStartX = transform.position.x;
		GetComponent<SpriteRenderer>().sprite = sprites[PlayerPrefs.GetInt("moto", 0)];
	}

	void Update()
	{
		changeSpeed = new Vector2(Input.acceleration.x * speed, speed);
		transform.Translate(changeSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Back to the start line; y is kept.
	/// </summary>
	public void ResetPos()
	{
		transform.position = new Vector3(mStartX, transform.position.y, transform.position.z);
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "obstacle")
		{
			healthBar.Health = damage;
			cameraShake.enabled = true;
		}

		if (collision.gameObject.tag == "bonus")
		{
			GameObject bonus = collision.gameObject;
			switch (bonus.name)
			{
				case "redEnergyBonus":
					GameManager.GetInstance().RedEnergy = bonusEnergy;
					break;
				case "greenEnergyBonus":
					GameManager.GetInstance().GreenEnergy = bonusEnergy;
					break;
				case "blueEnergyBonus":
					GameManager.GetInstance().BlueEnergy = bonusEnergy;
					break;
				case "healthBonus":
					healthBar.IncreaseHealth(bonusHealth);
					break;
				default:
					StartCoroutine(BonusAction(bonus.name));
					break;
			}
			decorationGenerator.RemoveBonus(bonus);
		}
	}

	/// <summary>
	/// magnetBonus, x2Bonus, speedBonus and freezeBonus last bonusTime seconds.
	/// </summary>
	IEnumerator BonusAction(string bonus)
	{
		SetBonus(bonus, true);
		yield return new WaitForSeconds(bonusTime);
		SetBonus(bonus, false);
	}

	private void SetBonus(string bonus, bool on)
	{
		switch (bonus)
		{
			case "magnetBonus":
				isMagneetWork = on;
				break;
			case "x2Bonus":
				isX2 = on;
				break;
			case "speedBonus":
				speed = on ? speed * 2 : speed / 2;
				break;
			case "freezeBonus":
				speed = on ? speed / 2 : speed * 2;
				break;
		}
	}
}
