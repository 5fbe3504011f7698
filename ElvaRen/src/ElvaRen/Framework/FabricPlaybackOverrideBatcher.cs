/*
 * Runs a single Unity Update for every registered FabricPlaybackOverride and passes each the same
 * frame delta time; it serializes no state of its own.
 */
using Fabric;
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework;

namespace ElvaRen.Framework 
{
public class FabricPlaybackOverrideBatcher : BatchUpdater<FabricPlaybackOverrideBatcher, FabricPlaybackOverride> {

  void Update()
  {
    var deltaTime = Time.deltaTime;
    i = 0;
    // The count is read once before the loop, so entries added during this pass are first updated
    // next frame.
    count = batched.Count;
    while( i < count )
    {
      batched[i].BatchUpdate(deltaTime);
      i++;
    }
  }

  #region Unity_Serialize
  public override void Unity_Serialize()
  {
  }
  #endregion
  #region Unity_Deserialize
  public override void Unity_Deserialize()
  {
  }
  #endregion
  #region Unity_RemapPPtrs
  public override void Unity_RemapPPtrs()
  {
  }
  #endregion
}
}
