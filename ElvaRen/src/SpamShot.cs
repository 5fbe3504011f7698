/*
 * Fires every cannon together in bursts. Within a burst, volleys come at most once per burstRate
 * seconds. After burstSize volleys, fireRate seconds must pass before the next burst; for example,
 * 5 volleys come about 0.2 s apart, then there is a pause of over 1 s. OnEnemyDeath destroys the
 * object.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

public class SpamShot : MonoBehaviour
{
    public float range = 100.0f;
    public Transform turret; //set in inspector
    public BaseCannon[] cannons;
    
    public float fireRate = 1f;
    public int burstSize = 5;
    public float burstRate = 0.2f;
    public float timeOfLastShot = 0.0f;
    float timeOfLastBurst = 0.0f;
    public int numShotsFired = 0;

    void Start()
    {
    }

    void Update()
    {
        if( Time.time - timeOfLastBurst > burstRate )
        {
            if( Time.time - timeOfLastShot > fireRate )
            {
                foreach( var c in cannons )
                {
                    c.Fire();
                }

                timeOfLastBurst = Time.time;
                numShotsFired += 1;

                if( numShotsFired >= burstSize )
                {
                    numShotsFired = 0;
                    // Setting timeOfLastShot only here makes fireRate the gap between bursts, not
                    // between volleys.
                    timeOfLastShot = timeOfLastBurst;
                }
            }
        }
    }

    void OnEnemyDeath()
    {
        Destroy( gameObject );
    }

}
