/*
 * Moves the character sideways in each physics step from the shared toaster state's Left and Right
 * flags, turning it to face the way it moves and feeding the animator a speed value.
 */
using UnityEngine;
using SimpleSerialComConsole;

public class ToasterMovementScript : MonoBehaviour
{
    public float mHorizontalSpeed;
    private CharacterFacingComponent mCharacterFacingComponent;
    private Animator mAnimator;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    private void Awake()
    {
        mCharacterFacingComponent = GetComponent<CharacterFacingComponent>();
        mAnimator = GetComponent<Animator>();
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {
        float direction = 0.0f;
        ToasterState state = Toaster.Instance.getToaster();
        // If both Left and Right are set, Left wins.
        if (state.Left) {
            direction = -1.0f;
        } else if (state.Right) {
            direction = 1.0f;
        }

        if (direction != 0) {
            float horizontalVelocity = mHorizontalSpeed * direction;
            // For example, speed 5 with a fixedDeltaTime of 0.02 gives a step of 0.1 units.
            Vector2 newPosition = new Vector2(horizontalVelocity * Time.fixedDeltaTime, 0.0f);
            mCharacterFacingComponent.setFacingRight(direction > 0);
            // This shifts the transform directly rather than through physics velocity.
            transform.position += (Vector3)newPosition;   
        }
        // xVelocity only ever receives 0 or 1, not the actual speed.
        mAnimator.SetFloat("xVelocity",Mathf.Abs(direction));
    }
}
