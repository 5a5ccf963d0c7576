/*
 * Plays a two-phase effect on a UI text. After Shake, the text grows linearly for shake_duration
 * plus one second. Once half of shake_duration remains, it also shakes around its rest position,
 * with intensity rising each frame. When the shake ends, position and scale snap back and the Text
 * is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlowlyIncreaseShakeOverTime : MonoBehaviour {

    private Vector3 originalPosition;

    //How long you change duration
    public float shake_increase;
    public float shake_duration;

    //How much you change scale - we're just doing linear for now
    public float scale_increase;

    private float currentShakeDuration;
    private float currentShakeIntensity;

    private float currentScaleDuration;


    // Use this for initialization
    void Start()
    {

    }

    void Awake()
    {
        // -2 marks both timers idle, since each phase runs only while its timer is above -1.
        currentShakeDuration = -2;
        currentShakeIntensity = 0;
        currentScaleDuration = -2;
    }

    // Update is called once per frame
    void Update()
    {

        if (currentScaleDuration > -1)
        {
            transform.localScale = new Vector3(transform.localScale.x + scale_increase * Time.deltaTime, transform.localScale.y + scale_increase * Time.deltaTime, transform.localScale.z + scale_increase * Time.deltaTime);
            currentScaleDuration -= Time.deltaTime;

            if (currentScaleDuration <= shake_duration * 0.5f)
            {
                // From the halfway point, the shake timer is overwritten with the scale timer each
                // frame, so the two phases end close together.
                currentShakeDuration = currentScaleDuration;
            }
        }


        if (currentShakeDuration > -1)
        {
            transform.localPosition = originalPosition + Random.insideUnitSphere * currentShakeIntensity;
            currentShakeDuration -= Time.deltaTime;
            // Intensity rises per frame, not per second, so the shake grows faster at higher frame
            // rates.
            currentShakeIntensity += shake_increase;

            if (currentShakeDuration <= -1)
            {
                transform.localPosition = originalPosition;
                // Scale returns to exactly 1, not to the scale held before the effect.
                transform.localScale = new Vector3(1, 1, 1);
                GetComponent<Text>().enabled = false;
            }
        }
    }

    public void Shake()
    {
        // The rest position is saved only when no intensity has built up.
        if (currentShakeIntensity <= 0)
        {
            originalPosition = transform.localPosition;
        }

        currentScaleDuration = shake_duration;
        currentShakeIntensity = 0;
        transform.localPosition = originalPosition;
    }
}
