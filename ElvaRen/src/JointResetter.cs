/*
 * Snaps a physics-driven hierarchy back to a target pose. Awake sorts child rigidbodies into free
 * bodies, whose local pose is saved, and kinematic bodies that carry StickToTransform. Disable
 * freezes the free bodies and hides the stage objects. Reset only raises a flag, which LateUpdate
 * consumes to move the root onto the target, update the stickies, restore each saved pose and show
 * the stages again.
 */
using System.Collections.Generic;
using UnityEngine;

public class JointResetter : MonoBehaviour
{
    public JointResetter()
    {
    }

    protected internal JointResetter(System.UIntPtr dummy) : base(dummy)
    {
    }

    [System.Serializable]
    public class ResetterStage
    {
        public ResetterStage()
        {
        }

        protected internal ResetterStage(System.UIntPtr dummy)
        {
        }

        public List<Transform> transforms;
    }

    public GameObject[] stages;

    public Transform TargetOverride { get; set; }
    /// <summary>
    /// The first sticky's stickTo wins when it is set; otherwise TargetOverride is used, which may
    /// be null.
    /// </summary>
    private Transform target
    {
        get 
        {
            return (stickies.Count > 0 && stickies[0].stickTo) ? stickies[0].stickTo : TargetOverride;
        }
    }
    private List<Store> rigidbodies = new List<Store>();
    private List<StickToTransform> stickies = new List<StickToTransform>();
    private bool resetNextFrame = false;

    void Awake()
    {
        // The true argument includes inactive children; bodies added after Awake are never
        // tracked.
        foreach (var rb in GetComponentsInChildren<Rigidbody>(true))
        {
            if (!rb.isKinematic)
            {
                rigidbodies.Add(new Store(rb));
            }
            else
            {
                // kinematic -> needs to move to position immediately in LateUpdate
                var sticky = rb.GetComponent<StickToTransform>();
                if (sticky)
                {
                    stickies.Add(sticky);
                }
            }
        }
    }

    public void Disable()
    {
        for (int i = 0; i < rigidbodies.Count; i++)
        {
            // Only bodies that are still free are touched, and their velocities are zeroed while
            // they are still non-kinematic.
            var rb = rigidbodies[i].RigidBody;
            if (!rb.isKinematic)
            {
                rb.velocity = Vector3.zero;
                rb.rotation = rb.transform.rotation;
                rb.angularVelocity = Vector3.zero;
                rb.isKinematic = true;
            }
        }

        if (stages != null && stages.Length > 0)
        {
            // Stages are hidden last-to-first, the reverse of the order in which DoReset shows
            // them.
            for (int i = stages.Length - 1; i >= 0;i--)
            {
                var s = stages[i];
                s.SetActive(false);
            }
        }
    }

    /// <summary>
    /// When updating transform.position directly, you have to manually call Rigidbody.MovePosition for kinematic bodies.
    /// Doing that without resetting the kinematic flag, however, does not do the same reset.
    /// </summary>
    public void Reset()
    {
        // Several calls before the next LateUpdate collapse into a single reset.
        resetNextFrame = true;
    }

    void LateUpdate()
    {
        if (resetNextFrame)
        {
            // The flag is cleared even when DoReset then finds no target, so that reset is
            // dropped.
            resetNextFrame = false;
            DoReset();
        }
    }

    void DoReset()
    {
        if (target != null)
        {
            transform.position = target.position;
            transform.rotation = target.rotation;
            // Stickies run before the free bodies are restored, with the root already on the
            // target.
            for (int s = 0; s < stickies.Count; s++)
            {
                var sticky = stickies[s];
                sticky.DoUpdate();
            }
            for (int i = 0; i < rigidbodies.Count; i++)
            {
                Store s = rigidbodies[i];
                s.Reset();
            }
            if (stages != null && stages.Length > 0)
            {
                for (int i = 0; i < stages.Length; i++)
                {
                    var s = stages[i];
                    s.SetActive(true);
                }
            }
        }
    }

    private class Store
    {
        public Rigidbody RigidBody;
        public Vector3 Position;
        public Quaternion Rotation;

        public Store(Rigidbody body)
        {
            RigidBody = body;
            // These are local values, so Reset restores the pose relative to the parent wherever
            // the root has moved.
            Position = RigidBody.transform.localPosition;
            Rotation = RigidBody.transform.localRotation;
        }

        public void Reset()
        {
            RigidBody.transform.localPosition = Position;
            RigidBody.transform.localRotation = Rotation;
            RigidBody.isKinematic = false;
            RigidBody.velocity = Vector3.zero;
            // Syncs the body's own rotation with the transform just set, after physics has been
            // switched back on.
            RigidBody.rotation = RigidBody.transform.rotation;
            RigidBody.angularVelocity = Vector3.zero;
        }
    }
}
