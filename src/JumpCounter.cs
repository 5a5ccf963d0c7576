using UnityEngine;

public class JumpCounter : MonoBehaviour 
{
    public int jumps = 0;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
