/*
 * Marks a pickup spot with three force flags and draws a green sphere of radius 4 there in the
 * Scene view.
 */
using UnityEngine;


public class EggAndHammerPickupPosition : MonoBehaviour
{
    public bool forceEggHere;
    public bool forceHammerHere;
    public bool forceReviveTokenHere;


    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(transform.position, 4.0f);
    }
}
