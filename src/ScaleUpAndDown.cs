using UnityEngine;

public class ScaleUpAndDown : MonoBehaviour {

    public float minScale;
    public float maxScale;
    public float scaleRate;

    private Vector3 originalScale;

    private float currentTrigAngle;
    private float scaleRange;

    // Use this for initialization
    void Start()
    {

    }

    // Use this for initialization
    void Awake()
    {
        originalScale = this.transform.localScale;
        currentTrigAngle = 0;
        scaleRange = maxScale - minScale;
    }

    // Update is called once per frame
    void Update()
    {
        transform.localScale = originalScale * (minScale + scaleRange * (Mathf.Sin(currentTrigAngle) + 1) / 2);
        currentTrigAngle += scaleRate;
    }
}
