/*
 * Offsets the local position and Euler rotation from the values captured in Start by each axis
 * amplitude times sin(pi·t/period). SineMoveAndRotateBatcher drives it through BatchUpdate. An
 * axis with zero amplitude keeps whatever offset the transform already has.
 */
using ElvaRen.Framework;
using UnityEngine;

public class SineMoveAndRotate : BatchedBehavior<ElvaRen.Tentacles2Touch.SineMoveAndRotateBatcher, SineMoveAndRotate>
{
    public Vector3 MoveXYZ;     // Max movement
    public Vector3 RotateXYZ;   // Max rotatation

    public float period = 5.0f; // The time it takes to make a full back and forth period.

    public bool useRealDeltaTime = false;

    protected override void OnEnable() { base.OnEnable(); }
    protected override void OnDisable() { base.OnDisable(); }
    protected override void OnDestroy() { base.OnDestroy(); }


    private Vector3 origPos;

    private Vector3 origRot;

    private float elapsedTime;

    void Start()
    {
        origPos = transform.localPosition;
        origRot = transform.localRotation.eulerAngles;
    }

    public void BatchUpdate(float deltaTime)
    {
        // A zero or negative period returns before time accumulates and before it is used as a
        // divisor.
        if (period <= 0.0f)
        {            
            return;
        }
        elapsedTime += deltaTime;
        // Vectors with all-zero amplitudes skip their calculation and leave the transform
        // untouched.
        if (MoveXYZ.sqrMagnitude > 0.0f)
        {
            CalculateNewPos(elapsedTime);        
        }
        if (RotateXYZ.sqrMagnitude > 0.0f)
        {
            CalculateNewRot(elapsedTime);
        }        
    }

    void CalculateNewPos(float time)
    {        
        // Starting from the current offset keeps axes with zero amplitude at whatever other code
        // set.
        Vector3 pos = (transform.localPosition - origPos);
        if (MoveXYZ.x != 0.0f)
        {
            // With a period of 5, a time of 2.5 gives sin(pi/2) = 1, the full amplitude. A time of
            // 5 gives 0 again, and a time of 7.5 gives the negative amplitude.
            pos.x = (MoveXYZ.x * Mathf.Sin((time * Mathf.PI) / period));
        }
        if (MoveXYZ.y != 0.0f)
        {
            pos.y = (MoveXYZ.y * Mathf.Sin((time * Mathf.PI) / period));
        }
        if (MoveXYZ.z != 0.0f)
        {
            pos.z = (MoveXYZ.z * Mathf.Sin((time * Mathf.PI) / period));
        }
        pos += origPos;
        transform.localPosition = pos;
    }

    void CalculateNewRot(float time)
    {        
        // The Euler angles are read back from the quaternion, so the offsets kept for
        // zero-amplitude axes are measured in that readback.
        Vector3 rot = (transform.localRotation.eulerAngles - origRot);
        if (RotateXYZ.x != 0.0f)
        {
            rot.x = (RotateXYZ.x * Mathf.Sin((time * Mathf.PI) / period));
        }
        if (RotateXYZ.y != 0.0f)
        {
            rot.y = (RotateXYZ.y * Mathf.Sin((time * Mathf.PI) / period));
        }
        if (RotateXYZ.z != 0.0f)
        {
            rot.z = (RotateXYZ.z * Mathf.Sin((time * Mathf.PI) / period));
        }
        rot += origRot;
        transform.localRotation = Quaternion.Euler(rot);
    }
}
