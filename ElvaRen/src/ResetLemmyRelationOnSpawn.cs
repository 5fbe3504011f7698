/*
 * Keeps this object's pose fixed relative to the creature across spawns. When level preload
 * finishes it records its position and rotation in the creature's local frame, then unregisters
 * that handler so the snapshot is taken once; each LemmySpawned message reapplies the stored pose
 * around the creature's new transform.
 */
using UnityEngine;

using ElvaRen.Messages;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;

public class ResetLemmyRelationOnSpawn : MonoBehaviour
{
    public Vector3 lemmyRelativePos;
    public Quaternion lemmyRelativeRotation;

    private void Start()
    {
        ElvaRen.Framework.MessageSystem.Register<LemmySpawned>( LemmySpawned, gameObject );
        ElvaRen.Framework.MessageSystem.Register<LevelPreloadDone>( LevelPreloadDone, gameObject );
    }
    void OnDestroy()
    {
        ElvaRen.Framework.MessageSystem.UnRegister<LemmySpawned>( LemmySpawned );
        ElvaRen.Framework.MessageSystem.UnRegister<LevelPreloadDone>( LevelPreloadDone );
    }

    private void LevelPreloadDone( LevelPreloadDone message )
    {
        // InverseTransformPoint folds in the creature's scale, so TransformPoint in LemmySpawned
        // maps it back to the same world point.
        lemmyRelativePos = Lemmy.Instance.transform.InverseTransformPoint( transform.position );
        // Stored so the creature's rotation multiplied by this rotation gives back the
        // original world rotation.
        lemmyRelativeRotation = Quaternion.Inverse( Lemmy.Instance.transform.rotation ) * transform.rotation;

        ElvaRen.Framework.MessageSystem.UnRegister<LevelPreloadDone>( LevelPreloadDone );
    }

    private void LemmySpawned( LemmySpawned message )
    {
        transform.position = Lemmy.Instance.transform.TransformPoint( lemmyRelativePos );
        transform.rotation = Lemmy.Instance.transform.rotation * lemmyRelativeRotation;
    }
}
