/*
 * Handles a character's death and return. onDeath, called from HealthComponent, disables the
 * object's other behaviours and renderers, freezes its body, spends a life, spawns a death effect,
 * scores for the opponent, shakes the camera and plays a sound. FixedUpdate then counts down
 * respawnTime, and spawn restores health, moves the character to a random spawn point and turns
 * everything back on.
 */
using System;
using UnityEngine;

public class RespawnableComponent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}

    public int numLives;
    public Transform[] spawnPoints;
    private HealthComponent mHealth;
    public float respawnTime;
    private float timeUntilRespawn;
    private bool isRespawning;

    public ScoreManager scoreManager;
    /// <summary>
    /// Index of the score in ScoreManager that rises when this character dies.
    /// </summary>
    public int enemyScoreIndex;

    public GameObject deathObject;
    public CameraShake cameraShake;

    public AudioClip deathClip;
    public AudioClip respawnClip;
    private AudioSource audioSource;

	// Update is called once per frame
	void Update () {
	    
	}

    void Awake()
    {
        mHealth = this.GetComponent<HealthComponent>();
        isRespawning = false;
        audioSource = this.GetComponent<AudioSource>();
    }

    public void onDeath()
    {
        var behaviours = this.GetComponents<Behaviour>();
        for (int i = 0; i < behaviours.Length; i++)
        {
            // Skipping this component keeps its own FixedUpdate running the respawn countdown.
            if (behaviours[i] != this)
            {
                behaviours[i].enabled = false;
            }
        }

        // Renderers are not Behaviours, so they are hidden in a second pass.
        var renderers = this.GetComponents<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].enabled = false;
        }

        rigidbody2D.isKinematic = true;
        isRespawning = true;
        timeUntilRespawn = respawnTime;
        numLives--;

        var deathAnimation = Instantiate(deathObject, this.transform.position, this.transform.rotation) as GameObject;
        // Copying local scale carries over the mirrored x scale, so the death effect faces the
        // same way.
        deathAnimation.transform.localScale = this.transform.localScale;


        scoreManager.addPoint(enemyScoreIndex);
        cameraShake.Shake();

        audioSource.clip = deathClip;
        // The AudioSource was just disabled by the behaviour loop, so it is re-enabled before
        // playing.
        audioSource.enabled = true;
        audioSource.Play();
    }

    void FixedUpdate()
    {
        if (isRespawning)
        {
            timeUntilRespawn -= Time.fixedDeltaTime;
            if (timeUntilRespawn <= 0)
            {
                spawn();
            }
        }
    }

    public void spawn()
    {
        mHealth.setHealth(100);
        // The integer Random.Range excludes its upper bound, so every index is valid; an empty
        // spawnPoints array makes the indexing fail.
        int spawnInt = UnityEngine.Random.Range(0, spawnPoints.Length);
        var position = new Vector3(spawnPoints[spawnInt].transform.position.x, spawnPoints[spawnInt].transform.position.y, spawnPoints[spawnInt].transform.position.z);
        this.transform.position = position;

        var behaviours = this.GetComponents<Behaviour>();
        for (int i = 0; i < behaviours.Length; i++)
        {
            if (behaviours[i] != this)
            {
                behaviours[i].enabled = true;
            }
        }

        var renderers = this.GetComponents<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].enabled = true;
        }

        rigidbody2D.isKinematic = false;
        isRespawning = false;

        audioSource.clip = respawnClip;
        audioSource.Play();
    }
}
