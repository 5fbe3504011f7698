using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class RealTimeParticles : MonoBehaviour
{

    private float time = 0;
    /// <summary>
    /// time when the particle color are cutted and they are animate what rest of time have
    /// </summary>
    public float cutEmissionTime = -1;

    bool simulate = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Once the duration is reached, stepping stops for good; nothing here sets simulate back
        // to true.
        if (!simulate) return;

        // Advance time
        time += TimeUtils.deltaTimeIgnoreTimescale;

        // Simulate the system for the time step, however system simulation
        // caps itself at the normal Unity Time.deltaTime value. So subtracting
        // that ensures the simulation is only done on time consistent with
        // Unity Time.deltaTime. The simulate call will fold the actual extra
        // time it needs to do into its next frame.
        particleSystem.Simulate(Mathf.Clamp01(TimeUtils.deltaTimeIgnoreTimescale - Time.deltaTime), true, false);

        // Emission is re-enabled every frame; the cut below only zeroes the rate.
        particleSystem.enableEmission = true;

        if (particleSystem.time >= particleSystem.duration) simulate = false;

        // -1 means no cut; otherwise emission stops once unscaled time since the first Update
        // reaches cutEmissionTime.
        if (cutEmissionTime != -1
            && time >= cutEmissionTime)
        {
            particleSystem.emissionRate = 0;
        }
    }
}
