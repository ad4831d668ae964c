/*
 * Keeps a health value and shows it by scaling this object's x axis to health over startHealth,
 * showing the dialog once health drops to zero or below; Start loads the starting value from the
 * saved "hp" preference, defaulting to 1000.
 */
using UnityEngine;

public class HealthBarController : MonoBehaviour
{
    public GameObject dialog;
    private float health;
    public float startHealth = 1000;
    public float Health
    {
        get
        {
            return health;
        }
        set
        {
            // Assigning to Health subtracts the assigned amount from health.
            health -= value;
            OnHPChanged();
        }
    }
    public void IncreaseHealth(float health)
    {
        this.health += health;
        OnHPChanged();
    }
    public void SetHealth(float health)
    {
        this.health = health;
        OnHPChanged();
    }
    // Use this for initialization
    void Start()
    {
        startHealth = PlayerPrefs.GetFloat("hp", 1000);
        health = startHealth;
        OnHPChanged();
    }

    void OnHPChanged()
    {
        if (health <= 0)
        {
            health = 0;
            dialog.SetActive(true);
        }
        // For example, 250 health out of 1000 gives a scale of 0.25.
        float x = (health / startHealth);
        transform.localScale = new Vector3(x, 1, 1);
    }

    public void Reset()
    {
        health = startHealth;
        transform.localScale = new Vector3(1, 1, 1);
    }
}
