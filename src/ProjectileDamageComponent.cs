/*
 * Lets a projectile hurt any object tagged Player that it touches, by solid collision or by
 * trigger overlap. It takes damage from that object's HealthComponent and then kills the
 * projectile. Contacts with anything else do nothing here.
 */
using UnityEngine;

public class ProjectileDamageComponent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}

    public float damage;

	// Update is called once per frame
	void Update () {
	    
	}

    private void checkForPlayerHit(GameObject obj)
    {
        if (obj.tag == "Player")
        {
            var health = obj.GetComponent<HealthComponent>();
            health.modifyHealth(-1 * damage);

            GetComponent<DestroyAfterDeathAnimation>().kill();
        }
    }

    void OnCollisionEnter2D(Collision2D col) 
    {
        checkForPlayerHit(col.gameObject);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        checkForPlayerHit(col.gameObject);
    }
}
