/*
 * Jitters the object's world position around a saved rest point while shake intensity is above
 * zero, then snaps it back. Shake saves the rest point only when no shake is running, so a repeat
 * call mid-shake resets the intensity without moving the rest point.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
    
    private Vector3 originalPosition;
    
    public float shake_decay;
    public float shake_intensity;
    
    private float currentShakeDecay;
    private float currentShakeIntensity;

    // Use this for initialization
    void Start () {
	
	}

    void Awake()
    {
        currentShakeIntensity = 0;
        currentShakeDecay = shake_decay;
    }

	// Update is called once per frame
	void Update () {

        if (currentShakeIntensity > 0f)
        {
            transform.position = originalPosition + Random.insideUnitSphere * currentShakeIntensity;
            // Decay is subtracted per frame, not per second; intensity 0.5 with decay 0.05 lasts
            // ten frames.
            currentShakeIntensity -= currentShakeDecay;

            if (currentShakeIntensity <= 0f)
            {
                transform.position = originalPosition;
            }
        }
	}

    public void Shake()
    {
        if (currentShakeIntensity <= 0)
        {
            originalPosition = transform.position;
        }

        currentShakeDecay = shake_decay;
        currentShakeIntensity = shake_intensity;
    }
}
