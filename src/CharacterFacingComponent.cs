/*
 * Holds a left or right facing flag that other components set, and mirrors the object each frame
 * through its x scale. While locked, setFacingRight calls are ignored, not queued.
 */
using UnityEngine;

public class CharacterFacingComponent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}

    private bool isFacingRight = true;
    private bool isLocked = false;

    public bool getFacingRight()
    {
        return isFacingRight;
    }

    public void setFacingRight(bool value)
    {
        if (!isLocked)
        {
            isFacingRight = value;
        }
    }

    public void lockDirection()
    {
        isLocked = true;
    }

    public void unlockDirection()
    {
        isLocked = false;
    }

	// Update is called once per frame
	void Update () {
	    // Replaces the whole local scale every frame, so any other scaling of this object is
	    // undone.
	    var scale = new Vector3(isFacingRight ? 1 : -1, 1, 1);
        this.transform.localScale = scale;
	}
}
