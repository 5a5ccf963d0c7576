/*
 * Fires a basic projectile from the shoe back sensors. Once frameCooldown physics steps have
 * passed since the last shot, pressing either back sensor spawns a projectile at the character. It
 * flies right if RightBack is pressed and left otherwise, ignores the shooter's collider, and
 * triggers the shoot animation.
 */
using SimpleSerialComConsole;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class StandardAttackComponent : MonoBehaviour
{

    public GameObject projectileType;

    private CharacterFacingComponent mCharacterFacingComponent;

    private Animator mAnimator;

    public int frameCooldown;
    private int framesSinceLastAttack;

    private ShoesUpdater shoesUpdater;

    // Use this for initialization
    void Start()
    {

    }

    // Use this for initialization
    void Awake()
    {
        mCharacterFacingComponent = this.GetComponent<CharacterFacingComponent>();
        mAnimator = this.GetComponent<Animator>();
        framesSinceLastAttack = 0;
        shoesUpdater = this.GetComponent<ShoesUpdater>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        // The counter keeps rising while idle, so after a pause the first press fires at once.
        // With frameCooldown 10, the next shot can come on the eleventh step after the last.
        if (framesSinceLastAttack >= frameCooldown)
        {
            if (shoesUpdater.shoes.LeftBack || shoesUpdater.shoes.RightBack)
            {
                var projectile = Instantiate(projectileType, this.transform.position, this.transform.rotation) as GameObject;
                var projectileActual = projectile.GetComponent<TestToasterProjectileScript>();
                projectileActual.onFire(new Vector2(shoesUpdater.shoes.RightBack ? 1 : -1, 0));
                Physics2D.IgnoreCollision(this.collider2D, projectile.collider2D);
                mAnimator.SetTrigger("shoot");
                framesSinceLastAttack = 0;
            }
            else
            {
                framesSinceLastAttack++;
            }
        }
        else
        {
            framesSinceLastAttack++;
        }
    }
}
