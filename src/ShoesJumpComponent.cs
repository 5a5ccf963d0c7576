/*
 * Turns shoe toe presses into jumps. While jumps remain, a press zeroes the body's velocity and
 * pushes it up and diagonally toward the pressed side. With none left, a press only turns facing
 * and horizontal motion toward that side in mid-air. A press counts only after frameDelay physics
 * steps since the last accepted one. CharacterIsGroundedComponent zeroes the shared JumpCounter on
 * landing.
 */
using UnityEngine;

using SimpleSerialComConsole;
using Debug = UnityEngine.Debug;

public class ShoesJumpComponent : MonoBehaviour {

    private JumpCounter mJumpCounter;
    private CharacterIsGroundedComponent mCharacterIsGroundedComponent;
    private CharacterFacingComponent mCharacterFacingComponent;
    private Rigidbody2D mRigidBody;

    public float jumpForce;
    public int maxJumps;

    private ShoesUpdater shoesUpdater;

    // Use this for initialization
    void Start()
    {

    }

    // Use this for initialization
    void Awake()
    {
        mJumpCounter = this.GetComponent<JumpCounter>();
        mRigidBody = this.GetComponent<Rigidbody2D>();
        mCharacterIsGroundedComponent = this.GetComponent<CharacterIsGroundedComponent>();
        mCharacterFacingComponent = this.GetComponent<CharacterFacingComponent>();
        shoesUpdater = this.GetComponent<ShoesUpdater>();

        framesSinceLastInput = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public int frameDelay;
    /// <summary>
    /// Rises on every step without an accepted press, including steps with no press, and resets
    /// only when a press is accepted.
    /// </summary>
    int framesSinceLastInput;

    void FixedUpdate()
    {
        if (mJumpCounter.jumps < maxJumps)
        {
            if (shoesUpdater.shoes.LeftToe || shoesUpdater.shoes.RightToe)
            {
                if (framesSinceLastInput >= frameDelay)
                {
                    // Zeroing velocity first means a mid-air jump is not weakened by the current
                    // fall speed.
                    mRigidBody.velocity = new Vector2(0, 0);

                    // The ratio 66.6666 to 200 is 1 to 3, so after normalising the push is about
                    // 18 degrees off vertical. The left toe wins when both are pressed.
                    var jumpDirection = new Vector2(shoesUpdater.shoes.LeftToe ? -66.6666f : 66.6666f, 200);

                    mCharacterFacingComponent.setFacingRight(shoesUpdater.shoes.LeftToe ? false : true);

                    jumpDirection.Normalize();
                    jumpDirection *= jumpForce;
                    mRigidBody.AddForce(jumpDirection);
                    mCharacterIsGroundedComponent.isOnGround = false;
                    mJumpCounter.jumps++;
                    framesSinceLastInput = 0;
                }
                else
                {
                    framesSinceLastInput++;
                }
            }
            else
            {
                framesSinceLastInput++;
            }
        }
        else
        {
            if (shoesUpdater.shoes.LeftToe || shoesUpdater.shoes.RightToe)
            {
                if (framesSinceLastInput >= frameDelay)
                {
                    mCharacterFacingComponent.setFacingRight(shoesUpdater.shoes.LeftToe ? false : true);
                    // Keeps speed and vertical motion, but points horizontal motion toward the
                    // pressed side.
                    mRigidBody.velocity = new Vector2(
                        Mathf.Abs(mRigidBody.velocity.x) * (shoesUpdater.shoes.LeftToe ? -1 : 1),
                        mRigidBody.velocity.y
                    );
                    framesSinceLastInput = 0;
                }
                else
                {
                    framesSinceLastInput++;
                }
            }
            else
            {
                framesSinceLastInput++;
            }
        }
    }
}
