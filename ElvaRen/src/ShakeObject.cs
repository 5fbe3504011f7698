/*
 * Shakes the object's local rotation for a limited time: StartShake saves the resting rotation and
 * a noise offset, Update tilts the forward axis by two Perlin noise samples scaled by curves, and
 * EndShake restores the saved rotation.
 */
using UnityEngine;

public class ShakeObject : MonoBehaviour
{
    private float timeSinceShakeStart = -1; // <0 is non-shaking
    private Quaternion originalLocalRotation;

    Perlin perlin;
    float perlinArg;

    public float frequency = 13f;
    public float amplitude = 0.1f;
    public float shakeDuration = 0.75f;
    public AnimationCurve amplitudeCurve;
    public AnimationCurve frequencyCurve;

    /// <summary>
    /// Incremented in each Start, so every instance gets its own noise seed.
    /// </summary>
    static int seed = 0;
    void Start()
    {
        perlin = new Perlin(seed++);
    }

    void Update()
    {
        if (timeSinceShakeStart >= 0)
        {
            timeSinceShakeStart += Time.deltaTime;
            // With the default 0.75 seconds, 0.375 seconds in gives t = 0.5.
            float t = timeSinceShakeStart / shakeDuration;
            if (t >= 1)
            {
                EndShake();
            }
            else
            {
                Vector3 forward = originalLocalRotation * Vector3.forward;
                Vector3 right = originalLocalRotation * Vector3.right;
                Vector3 up = originalLocalRotation * Vector3.up;

                float f = frequencyCurve.Evaluate(t) * frequency;

                // Right and up offsets come from noise at arguments 796 apart, scaled by amplitude
                // times the curve at t.
                Vector3 newForward = forward
                            + (right * perlin.Noise(perlinArg + t * f)
                                + up * perlin.Noise(perlinArg + t * f + 796))
                            * amplitudeCurve.Evaluate(t) * amplitude;

                // Keeping the saved up axis holds roll steady while forward wobbles.
                transform.localRotation = Quaternion.LookRotation(newForward, up);
            }
        }
    }

    public void StartShake()
    {
        if (timeSinceShakeStart >= 0) EndShake(); // if a shake is already in progress - end it
        timeSinceShakeStart = 0; // this is the start of a shake
        originalLocalRotation = transform.localRotation;
        // Starting from real time gives each shake a different stretch of noise.
        perlinArg = Time.realtimeSinceStartup;
    }

    // cancel a shake and jump straight to non-shaken state
    public void EndShake()
    {
        timeSinceShakeStart = -1;
        transform.localRotation = originalLocalRotation;
    }
}
