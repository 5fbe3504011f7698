/*
 * Sphere trigger that blends a camera controller in while Lemmy is inside. On enter, the holder is
 * registered with MainCamera at weight zero; each stay updates its weight from Lemmy's distance to
 * the centre; exit unregisters it.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class CamControllerField : MonoBehaviour {

    public BaseCameraController controller;
    public float weight = 10f;
    public AnimationCurve WeightCurve = AnimationCurve.Linear(0, 0, 1, 1);
    CamControllerHolder holder;
    SphereCollider c;

    void Awake() {
        holder = new CamControllerHolder(controller);
        holder.weight = 0f;
        c = GetComponent<SphereCollider>();
    }

    void TriggeredByLemmyStay(Collider collider) {
        var dist = (Lemmy.Instance.transform.position - transform.position).magnitude;
        // With radius 10, Lemmy 5 units away, the default linear curve and weight 10, the curve
        // gets 0.5 and the weight becomes 5, rising toward the centre.
        holder.weight = weight * WeightCurve.Evaluate(1f - dist / c.radius);
    }

    void TriggeredByLemmyExit(Collider collider) {
        RemoveCamController();
    }

    void TriggeredByLemmyEnter(Collider collider) {
        // Starts at zero so the controller has no pull until the first stay sets a distance-based
        // weight.
        holder.weight = 0f;
        MainCamera.Instance.AddCamControllerHolder(holder);
    }

    public void RemoveCamController() {
        MainCamera.Instance.RemoveCamControllerHolder(holder);
    }
}
