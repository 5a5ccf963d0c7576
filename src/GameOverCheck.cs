using UnityEngine;
using UnityEngine.UI;

public class GameOverCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}

    public HealthComponent[] healths;

    public Text gameOverScreen;
    public GameObject gameOverObject;

    // Update is called once per frame
	void Update () {
	}

    void FixedUpdate()
    {
        for (int i = 0; i < healths.Length; i++)
        {
            if (healths[i].getHealth() <= 0)
            {
                gameOverScreen.text = healths[i].gameObject.name == "Toaster" ? "SHOES" : "TOASTER";
                gameOverScreen.text += " WINS!";
                gameOverObject.SetActive(true);
                turnOffPlayers();
                cleanUpProjectiles();
                healths = new HealthComponent[0];
                break;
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
