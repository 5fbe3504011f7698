/*
 * Every frame, in edit and play mode, draws a 30-unit forward ray and writes this object's forward
 * direction and fixed ripple settings to the target's shared material.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DebugLemmyCurrentsDir : MonoBehaviour
{
    public Transform target;

    private void Update()
    {
        Debug.DrawRay(transform.position, transform.forward * 30);
        target.renderer.sharedMaterial.SetVector("_ForceDir", transform.forward);
        target.renderer.sharedMaterial.SetFloat("_ForceAmt", 0.1f);
        target.renderer.sharedMaterial.SetFloat("_RippleWaveLen", 5);
        target.renderer.sharedMaterial.SetFloat("_RippleWaveSpd", 24);
    }
}
