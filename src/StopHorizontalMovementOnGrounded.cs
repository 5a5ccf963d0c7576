/*
 * Removes horizontal velocity on every physics step that CharacterIsGroundedComponent reports the
 * character grounded, so it stops sliding on landing while vertical motion is untouched.
 */
using UnityEngine;

public class StopHorizontalMovementOnGrounded : MonoBehaviour {

    private CharacterIsGroundedComponent mGrounded;
    private Rigidbody2D mRigidBody;

	// Use this for initialization
	void Start () {
	    
	}

    void Awake()
    {
        mGrounded = this.GetComponent<CharacterIsGroundedComponent>();
        mRigidBody = this.GetComponent<Rigidbody2D>();
    }
	
	// Update is called once per frame
	void Update () {
	    
	}

    void FixedUpdate()
    {
        if (mGrounded.isOnGround)
        {
            mRigidBody.velocity = new Vector2(0, mRigidBody.velocity.y);
        }
    }
}
