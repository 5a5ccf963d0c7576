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
    int framesSinceLastInput;

    void FixedUpdate()
    {
        var inputhandler = shoesUpdater;

        if (mJumpCounter.jumps < maxJumps)
        {
            if (inputhandler.shoes.LeftToe || inputhandler.shoes.RightToe)
            {
                if (framesSinceLastInput >= frameDelay)
                {
                    mRigidBody.velocity = new Vector2(0, 0);

                    var jumpDirection = new Vector2(inputhandler.shoes.LeftToe ? -66.6666f : 66.6666f, 200);

                    mCharacterFacingComponent.setFacingRight(inputhandler.shoes.LeftToe ? false : true);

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
            if (inputhandler.shoes.LeftToe || inputhandler.shoes.RightToe)
            {
                if (framesSinceLastInput >= frameDelay)
                {
                    mCharacterFacingComponent.setFacingRight(inputhandler.shoes.LeftToe ? false : true);
                    mRigidBody.velocity = new Vector2(
                        Mathf.Abs(mRigidBody.velocity.x) * (inputhandler.shoes.LeftToe ? -1 : 1),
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
