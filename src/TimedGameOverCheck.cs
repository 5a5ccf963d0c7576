/*
 * Runs a timed round. FixedUpdate counts currentTimeRemaining down from roundTimeInSeconds and
 * shows it on timerText as minutes and zero-padded seconds. It starts the timer's shake effect
 * once the whole seconds left fall to that effect's shake_duration. At zero, endGame compares the
 * two players' remaining lives to name a winner or a draw, shows the game-over object, and
 * destroys every object tagged Player or Projectile.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimedGameOverCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}

    public Text gameOverScreen;
    public GameObject gameOverObject;
    public float roundTimeInSeconds;
    public float currentTimeRemaining;

    public RespawnableComponent shoesLives;
    public RespawnableComponent toasterLives;

    private bool gameEnded;

    public Text timerText;

    private bool hasStartedTimerShake;
    private float whenToShake;

    private void endGame()
    {
        if (toasterLives.numLives != shoesLives.numLives)
        {
            // This runs only when lives differ, so the side with more lives left wins.
            gameOverScreen.text = toasterLives.numLives <= shoesLives.numLives ? "SHOES" : "TOASTER";
            gameOverScreen.text += " WINS!";
        }
        else
        {
            gameOverScreen.text = "DRAW!!!";
        }
        
        gameOverObject.SetActive(true);
        turnOffPlayers();
        cleanUpProjectiles();
        gameEnded = true;
        timerText.text = "0:00";
    }

    void Awake()
    {
        // Players are matched by exact object name, and a reference is assigned only when a match
        // is found.
        var players = GameObject.FindGameObjectsWithTag("Player");
        for (int i = 0; i < players.Length; i++)
        {
            if (players[i].name == "Toaster") toasterLives = players[i].GetComponent<RespawnableComponent>();
            if (players[i].name == "Shoes") shoesLives = players[i].GetComponent<RespawnableComponent>();
        }

        currentTimeRemaining = roundTimeInSeconds;
        gameEnded = false;
        hasStartedTimerShake = false;
        // With shake_duration 10, the effect starts when fewer than 11 seconds remain and runs
        // about 11 seconds, ending near the end of the round.
        whenToShake = this.timerText.GetComponent<SlowlyIncreaseShakeOverTime>().shake_duration;
    }

	// Update is called once per frame
	void Update () {
	    
	}

    void FixedUpdate()
    {
        if (!gameEnded)
        {
            currentTimeRemaining -= Time.fixedDeltaTime;

            if (!gameEnded && currentTimeRemaining <= 0)
            {
                endGame();
            }
            else
            {
                // Truncation means 75.9 seconds shows as 1:15.
                var displaySeconds = (int)currentTimeRemaining;
                var displayMinutes = displaySeconds / 60;
                displaySeconds = displaySeconds % 60;
                timerText.text = displayMinutes + ":" + (displaySeconds < 10 ? "0" : string.Empty) + displaySeconds;

                if (!hasStartedTimerShake && (int)currentTimeRemaining <= whenToShake)
                {
                    hasStartedTimerShake = true;
                    this.timerText.GetComponent<SlowlyIncreaseShakeOverTime>().Shake();
                }
            }
        }
    }

    /// <summary>
    /// This function destroys all players as soon as the game ends
    /// </summary>
    void turnOffPlayers()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");

        foreach (var player in players)
        {
            Destroy(player);
        }
    }

    /// <summary>
    /// This function destroys all projectiles as soon as the game ends
    /// </summary>
    void cleanUpProjectiles()
    {
        GameObject[] projectiles = GameObject.FindGameObjectsWithTag("Projectile");

        foreach (var proj in projectiles)
        {
            Destroy(proj);
        }
    }
}
