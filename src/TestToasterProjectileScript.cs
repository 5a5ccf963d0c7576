using UnityEngine;

public class TestToasterProjectileScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}



    // Use this for initialization
    void Awake()
    {

    }

    public float speed;
	// Update is called once per frame
	void Update () {
	    
	}

    public void onFire(Vector2 direction)
    {
        GetComponent<Rigidbody2D>().velocity = direction.normalized * speed;
    }
}
