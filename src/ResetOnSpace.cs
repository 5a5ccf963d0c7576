using UnityEngine;

public class ResetOnSpace : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown("space"))
            Application.LoadLevel(Application.loadedLevel);
	}
}
