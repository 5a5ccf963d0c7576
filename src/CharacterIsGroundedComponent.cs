/*
 * Decides each physics step whether the character stands on something by casting two short rays
 * straight down from the left and right edges of its box collider. It resets the shared jump
 * counter on landing and passes the result to the animator each frame. Other components read and
 * write isOnGround directly.
 */
using UnityEngine;

public class CharacterIsGroundedComponent : MonoBehaviour {

    public bool isOnGround = false;

    private float groundRayCastDistance;

    private JumpCounter mJumpCounter;

	// Use this for initialization
	void Start () {
	    
	}

    private Animator mAnimator;
    private float colliderHalfWidth;
    private Rigidbody2D mRigidBody;

	// Use this for initialization
	void Awake () 
    {
        var collider = this.GetComponent<BoxCollider2D>();
        // A box 2 units tall gives rays 1.5 units long, starting at the transform's position.
        groundRayCastDistance = collider.size.y * 0.75F;
        mJumpCounter = this.GetComponent<JumpCounter>();
        mAnimator = this.GetComponent<Animator>();
        colliderHalfWidth = collider.size.x * 0.5F;
        mRigidBody = this.GetComponent<Rigidbody2D>();
    }

	// Update is called once per frame
	void Update () {
	    mAnimator.SetBool("isGrounded", isOnGround);
	}

    void FixedUpdate()
    {
        var rayLeftStart = new Vector2(this.transform.position.x - colliderHalfWidth, this.transform.position.y);
        var rayRightStart = new Vector2(this.transform.position.x + colliderHalfWidth, this.transform.position.y);
        var rayLeftResult = Physics2D.Raycast(rayLeftStart, -Vector2.up, groundRayCastDistance);
        var rayRightResult = Physics2D.Raycast(rayRightStart, -Vector2.up, groundRayCastDistance);

        // Requiring non-upward velocity keeps the jump count from resetting in the first steps of
        // a jump, while the rays still reach the floor.
        if ((rayLeftResult.collider || rayRightResult.collider) && mRigidBody.velocity.y <= 0)
        {
            isOnGround = true;
            mJumpCounter.jumps = 0;
        }
        else
        {
            isOnGround = false;
        }
    }
}
