/*
 * Fires every listed cannon together in repeated volleys and destroys its GameObject on
 * OnEnemyDeath.
 */
using UnityEngine;

public class BurstShot:MonoBehaviour {

    public Transform turret;
    public float range = 100f;
    public float fireRate = 1f;
    public float timeOfLastShot = 0f;
    public BaseCannon[] cannons;
    void Start () {
        
	}

    void Update() {
        // fireRate is the interval in seconds; with fireRate 1, the first volley comes on the
        // first frame after Time.time passes 1.
        if (Time.time - timeOfLastShot > fireRate) {
            foreach (var c in cannons) {
                c.Fire();
            }
            timeOfLastShot = Time.time;
        }
    }

    void OnEnemyDeath() {
        Destroy(gameObject);
    }
}
