/*
 * Drives a hold-to-charge attack from the toaster's lever, polled in FixedUpdate. Pressing the
 * lever starts a charge, which locks facing and turns on the charge sound and sprite. Keeping it
 * held past TOTAL_TIME_TO_CHARGE_IN_SECONDS fires one projectile toward the facing side, while
 * enough lever-up steps cancel the charge instead. After a shot, the lever must be seen up before
 * another charge can start.
 */
using SimpleSerialComConsole;
using UnityEngine;

public class ChargedAttackComponent : MonoBehaviour
{
    public GameObject projectileType;

    CharacterFacingComponent mCharacterFacingComponent;

    private bool isCharging = false;

    private float chargedTime;

    public float TOTAL_TIME_TO_CHARGE_IN_SECONDS;

    /// <summary>
    /// Set false when a charge starts, and true again on a cancel or once the lever is seen up.
    /// </summary>
    private bool hasReleasedLeverSinceLastAttack;
    /// <summary>
    /// Counts lever-up physics steps in the current charge; it resets only when a charge starts, so
    /// separate short releases add up.
    /// </summary>
    private int numFramesLeverReleased;
    public int HowManyFramesToCancelCharge;

    private Animator mAnimator;

    private SpriteRenderer chargeAnimation;

    public Transform projectilePosition;

    public AudioClip chargingAttackClip;
    public AudioClip firingAttackClip;

    private AudioSource audioSource;

    // Use this for initialization
    void Start()
    {

    }

    void Awake()
    {
        isCharging = false;
        mCharacterFacingComponent = this.GetComponent<CharacterFacingComponent>();
        mAnimator = this.GetComponent<Animator>();
        numFramesLeverReleased = 0;
        hasReleasedLeverSinceLastAttack = true;
        mCharacterFacingComponent.unlockDirection();
        chargeAnimation = projectilePosition.gameObject.GetComponent<SpriteRenderer>();
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        mAnimator.SetBool("isCharging", isCharging);
    }


    void FixedUpdate()
    {
        if (isCharging)
        {
            if (!Toaster.Instance.getToaster().Lever) numFramesLeverReleased++;

            // With HowManyFramesToCancelCharge at 3, three lever-up steps in one charge cancel it
            // with no shot; at 0 or less, every charge is cancelled on the step after it starts.
            if (numFramesLeverReleased >= HowManyFramesToCancelCharge)
            {
                isCharging = false;
                audioSource.Stop();
                mCharacterFacingComponent.unlockDirection();
                chargedTime = 0;
                hasReleasedLeverSinceLastAttack = true;
                chargeAnimation.enabled = false;
            }
            else
            {
                chargedTime += Time.fixedDeltaTime;

                if (chargedTime > TOTAL_TIME_TO_CHARGE_IN_SECONDS)
                {
                    fireBeam();
                }
            }
        }
        else
        {
            if (hasReleasedLeverSinceLastAttack)
            {
                if (Toaster.Instance.getToaster().Lever)
                {
                    isCharging = true;
                    audioSource.clip = chargingAttackClip;
                    audioSource.Play();
                    chargeAnimation.enabled = true;
                    mCharacterFacingComponent.lockDirection();
                    chargedTime = 0;
                    numFramesLeverReleased = 0;
                    hasReleasedLeverSinceLastAttack = false;
                }
            }
            else

                if (!Toaster.Instance.getToaster().Lever)
                {
                    hasReleasedLeverSinceLastAttack = true;
                }
        }
    }

    /// <summary>
    /// Spawns the projectile at projectilePosition, launches it horizontally toward the current
    /// facing and stops it colliding with the shooter. It then ends the charge as a cancel does,
    /// but plays the firing sound. It leaves hasReleasedLeverSinceLastAttack false, so the lever
    /// has to go up before the next charge.
    /// </summary>
    void fireBeam()
    {
        var projectile = Instantiate(projectileType, projectilePosition.position, this.transform.rotation) as GameObject;
        var projectileActual = projectile.GetComponent<TestToasterProjectileScript>();
        projectileActual.onFire(new Vector2(mCharacterFacingComponent.getFacingRight() ? 1 : -1, 0));
        Physics2D.IgnoreCollision(this.collider2D, projectile.collider2D);
        chargedTime = 0;
        isCharging = false;
        audioSource.Stop();
        audioSource.clip = firingAttackClip;
        audioSource.Play();
        chargeAnimation.enabled = false;
        mCharacterFacingComponent.unlockDirection();
    }


}
