using UnityEngine;

[RequireComponent(typeof (Camera))]
public class RendermodeSwitch : MonoBehaviour {
    private float accum = 0; // FPS accumulated over the interval
    private float frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    private float fps; // Current FPS
    private float updateInterval = 0.5f; //Update interval in seconds

    /// <summary>
    /// Stays zero until the first interval has ended.
    /// </summary>
    public float FPS {
        get { return fps; }
    }

    // Use this for initialization
    void Start () {
        timeleft = updateInterval;
    }
	
	// Update is called once per frame
	void Update () {
        timeleft -= Time.deltaTime;
        // Each frame adds its timescale-scaled rate, and the sum is averaged over the frame count
        // when the interval ends.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - start new interval
        if (timeleft <= 0.0) {
            //Calculate FPS
            fps = accum / frames;
            timeleft = updateInterval;
            accum = 0f;
            frames = 0f;
        }
    }
}
