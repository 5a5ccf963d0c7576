/*
 * Counts every collision the object takes and plays the bounce sound each time. Once the count
 * reaches maxBounces, it asks DestroyAfterDeathAnimation to kill the object.
 */
using UnityEngine;

public class DestroyAfterMaxBouncesComponent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}

    private float groundRayCastDistance;
    private int currentBounces;
    public int maxBounces;
    private AudioSource audioSource;
    public AudioClip bounceSound;

    void Awake()
    {
        groundRayCastDistance = this.GetComponent<CircleCollider2D>().radius * 1.5f;
        audioSource = this.GetComponent<AudioSource>();
    }

	// Update is called once per frame
	void Update () {
	    
	}

    void OnCollisionEnter2D(Collision2D col) {
        audioSource.clip = bounceSound;
        currentBounces++;
        audioSource.Play();
        // With maxBounces 3, the third collision calls kill, and so does any collision after it.
        if (currentBounces >= maxBounces) this.GetComponent<DestroyAfterDeathAnimation>().kill();
    }
}
