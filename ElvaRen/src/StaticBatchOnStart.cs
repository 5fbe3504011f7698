using UnityEngine;

public class StaticBatchOnStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Combines this object's children once at start, so later moves of them won't apply.
        StaticBatchingUtility.Combine(this.gameObject);
	}
}
