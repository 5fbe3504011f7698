/*
 * Each frame, in edit mode too, sets the global shader vector _WorldWarp. It holds the wave curve
 * sampled at a 0 to 1 phase and scaled by height, then the range, the shader time and sin2Spd.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WorldVertexMotion : MonoBehaviour
{
    public AnimationCurve waveMotion = AnimationCurve.Linear(0f, 0f, 1f, 0f);
    public float waveHeight = 10f;
    public float range = 100f;
    public float speed = 1f;
    public bool showInEditmode;
    public bool shaderTimeInEditmode;
    public float sin2Spd = 4f;

    public float _time;

    void OnEnable()
    {
        _time = 0;
    }

    public void Update()
    {
        if (Application.isPlaying || this.showInEditmode)
        {
            // The phase advances only during play or when showInEditmode is set, and it wraps into
            // the 0 to 1 range.
            this._time += Time.deltaTime * this.speed;
            this._time = this._time % 1;
        }

        Vector4 v = Vector4.zero;
        v.x = this.waveMotion.Evaluate(this._time) * this.waveHeight;
        v.y = this.range;
        v.z = 0f;
        v.w = this.sin2Spd;
        // Outside play mode, z stays 0 unless shaderTimeInEditmode is set.
        if (Application.isPlaying || this.shaderTimeInEditmode)
            v.z = Time.time;
        Shader.SetGlobalVector("_WorldWarp", v);
    }
}
