/*
 * While the creature stays in this trigger, global physics gravity is replaced by the trigger's
 * rotated force; on exit, disable or before the creature spawns it is set to zero, not restored.
 * CurrentPush mirrors the value for other code.
 */
using UnityEngine;

using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;

[RequireComponent( typeof( Collider ) )]
public class PushLemmyTrigger : MonoBehaviour
{
    public Vector3 force;
    public static Vector3 CurrentPush = Vector3.zero;

    void Start()
    {
        ElvaRen.Framework.MessageSystem.Register<BeforeLemmySpawned>( OnBeforeLemmySpawned, gameObject ); 
    }

    void TriggeredByLemmyStay( Collider collider )
    {
        // The force is local; the rotation turns it into world space.
        CurrentPush = ( transform.rotation * force );
        Physics.gravity = CurrentPush;
    }

    void OnDisable()
    {
        CurrentPush = Vector3.zero;
        Physics.gravity = CurrentPush;
    }

    void OnBeforeLemmySpawned( BeforeLemmySpawned message )
    {
        CurrentPush = Vector3.zero;
        Physics.gravity = CurrentPush;
    }

    void TriggeredByLemmyExit()
    {
        CurrentPush = Vector3.zero;
        Physics.gravity = CurrentPush;
    }
}
