/*
 * Makes the character jump in each physics step when the shared toaster state reports Bagel and
 * the grounded component says the character is on the ground.
 */
using UnityEngine;
using SimpleSerialComConsole;

public class ToasterJumpComponent : MonoBehaviour
{
    private CharacterIsGroundedComponent mCharacterIsGroundedComponent;
    private Rigidbody2D mRigidBody;
    public float jumpForce;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    private void Awake()
    {
        mCharacterIsGroundedComponent = GetComponent<CharacterIsGroundedComponent>();
        mRigidBody = GetComponent<Rigidbody2D>();
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate() {
        ToasterState state = Toaster.Instance.getToaster();
        if (state.Bagel && mCharacterIsGroundedComponent.isOnGround) {
            mRigidBody.AddForce(new Vector2(0, jumpForce));
            // Clearing the flag at once stops the next physics steps from adding the force again
            // while Bagel stays set, until something marks the character grounded again.
            mCharacterIsGroundedComponent.isOnGround = false;
        }
    }
}
