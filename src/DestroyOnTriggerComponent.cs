using UnityEngine;

public class DestroyOnTriggerComponent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void OnTriggerEnter2D(Collider2D other) {
        this.GetComponent<DestroyAfterDeathAnimation>().kill();
    }
}
