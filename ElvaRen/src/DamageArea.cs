/*
 * Damages objects that touch or enter it, when damageOnEnter is set, and damages again each
 * damageInterval while they stay. Each collider keeps its own timer in timersByCollider.
 * timeInAreaSinceDamage holds the value most recently written for any collider, and
 * damageTimerFraction reports it as a fraction of the interval.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageArea:LemmyDamager {

    public float damageInterval;
    public bool damageOnEnter = true;
    float timeInAreaSinceDamage = 0f;
    Dictionary<Collider, float> timersByCollider = new Dictionary<Collider, float>();

    public float damageTimerFraction { get { return timeInAreaSinceDamage / damageInterval; } }

    protected override void OnCollisionEnter(Collision collision) {
        if (!damageOnEnter) return;
        var data = new DamageData();
        BaseDamager.AverageContact(collision.contacts, ref data);
        // The averaged contact normal is reversed before it goes into the damage data.
        data.Normal = -data.Normal;
        data.ignoreNormalPush = this.ignoreNormalPush;
        data.extraPush = transform.TransformDirection(this.extraPushLocal);
        data.push = push;
        Damage(collision.gameObject, data);
    }

    protected override void OnTriggerEnter(Collider collider) {
        if (!damageOnEnter) return;
        DamageData data = new DamageData(gameObject, (collider.transform.position - transform.position).normalized, transform.TransformDirection(extraPushLocal), ignoreNormalPush);
        Damage(collider.gameObject, data);
    }

    protected virtual void OnTriggerStay(Collider collider) {
        float stored;
        // A collider not yet in the dictionary leaves stored at 0, so its timer starts fresh.
        timersByCollider.TryGetValue(collider, out stored);
        timeInAreaSinceDamage = stored + Time.deltaTime;
        if (timeInAreaSinceDamage > damageInterval) {
            // The overflow carries over: with interval 1, stored 0.98 and a 0.05 frame, the total
            // is 1.03, so damage fires and 0.03 is kept.
            timeInAreaSinceDamage = timeInAreaSinceDamage - damageInterval;
            DamageData data = new DamageData(gameObject, (collider.transform.position - transform.position).normalized, transform.TransformDirection(extraPushLocal), ignoreNormalPush);
            Damage(collider.gameObject, data);
        }
        timersByCollider[collider] = timeInAreaSinceDamage;
    }

    protected virtual void OnTriggerExit(Collider collider) {
        timersByCollider.Remove(collider);
        // The shared timer resets only when no collider remains, so damageTimerFraction drops to
        // zero then.
        if (timersByCollider.Count == 0) timeInAreaSinceDamage = 0f;
    }
}
