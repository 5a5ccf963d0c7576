/*
 * Keeps one integer score per UI text. addPoint raises the indexed score and rewrites that text as
 * its prefix followed by the new value, so scorePrefixes must have an entry for every index used.
 */
using SimpleSerialComConsole;
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}

    public Text[] scoreTexts;
    public string[] scorePrefixes;
    private int[] scores;

    private void Awake()
    {
        scores = new int[scoreTexts.Length];
        for (int i = 0; i < scores.Length; i++)
        {
            scores[i] = 0;
        }
    }

    public void addPoint(int index)
    {
        var scoreText = scoreTexts[index];
        var scorePrefix = scorePrefixes[index];

        scoreText.text = scorePrefix + ++scores[index];
    }

	// Update is called once per frame
	void Update () {
	    
	}
}
