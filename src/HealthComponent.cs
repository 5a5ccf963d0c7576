/*
 * Stores hit points starting at 100 and tells the RespawnableComponent when health goes from above
 * zero to zero or below. setHealth works through modifyHealth as a difference, so raising health
 * back to 100 after a death does not report another death.
 */
using UnityEngine;

public class HealthComponent : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	    
	}

    private float health;
    private RespawnableComponent mRespawnable;

    void Awake()
    {
        health = 100;
        mRespawnable = GetComponent<RespawnableComponent>();
    }

    public float getHealth()
    {
        return health;
    }

    public void modifyHealth(float modValue)
    {
        bool isAlive = health > 0 ? true : false;
        health += modValue;
        if (health <= 0)
        {
            if (isAlive)
            {
                isAlive = false;
                mRespawnable.onDeath();
            }
        }
    }

    public void setHealth(float value)
    {
        modifyHealth(value - health);
    }

	// Update is called once per frame
	void Update () {
	    
	}
}
