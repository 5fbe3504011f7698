/*
 * Plays an electric-damage material clip when a LemmyDamage message names this GameObject as the
 * aggressor. Start registers the handler with the message system, and the Unity_ methods store and
 * restore the two object references in a fixed order.
 */
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using UnityEngine;
using UnityEngine.Serialization;

public class TentacleTakeDamageReaction : MonoBehaviour, IUnitySerializable
{
    public Animation materialAnimation;
    public AnimationClip electricDamageMaterialAnim;

    public TentacleTakeDamageReaction()
    {
    }

    private void Start()
    {
        // Falls back to the Animation component from this object's animation property when none
        // was assigned.
        if (materialAnimation == null)
        {
            materialAnimation = animation;
        }
        
        // Registration is tied to this gameObject; LemmyDamaged runs for each LemmyDamage
        // delivered here and does its own filtering.
        ElvaRen.Framework.MessageSystem.Register<LemmyDamage>(LemmyDamaged, this.gameObject);    
    }

    public void LemmyDamaged(LemmyDamage message)
    {
        // The clip plays only when the damage's agressor is this exact GameObject and a clip is
        // assigned; it is started by name on materialAnimation.
        if(message.Damage.agressor==this.gameObject && electricDamageMaterialAnim!=null)
            materialAnimation.Play(electricDamageMaterialAnim.name);
    }
  
    
    // IUnitySerializable implementation
   public override void Unity_Serialize() {
         UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject((object) this.materialAnimation);
         UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject((object) this.electricDamageMaterialAnim);
      }
   
      /// <summary>
      /// Reads the Animation first and then the clip, matching the write order in Unity_Serialize.
      /// </summary>
      public override void Unity_Deserialize() {
         this.materialAnimation = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.Animation;
         this.electricDamageMaterialAnim = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.AnimationClip;
      }
   
      /// <summary>
      /// Null references are skipped; the others are replaced by their remapped instances.
      /// </summary>
      public override void Unity_RemapPPtrs() {
         if( (object)this.materialAnimation != null ) {
            this.materialAnimation = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object) this.materialAnimation) as UnityEngine.Animation;
         }
         if( (object)this.electricDamageMaterialAnim != null ) {
            this.electricDamageMaterialAnim = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object) this.electricDamageMaterialAnim) as UnityEngine.AnimationClip;
         }
      }
   
      protected internal TentacleTakeDamageReaction(System.UIntPtr dummy) : base(dummy) {}
   
      // BEGIN WINRT
   
   public static unsafe long InvokeLemmyDamaged(long instance, long* args) {
      ((TentacleTakeDamageReaction)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).LemmyDamaged((ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyDamage)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
      return unchecked((long)-1);
   }

   /// <summary>
   /// Resolves the component from its handle and calls Start; the -1 return marks a call with no
   /// result.
   /// </summary>
   public static unsafe long InvokeStart(long instance, long* args) {
      ((TentacleTakeDamageReaction)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
      return unchecked((long)-1);
   }

   public static unsafe long InvokeUnityDeserialize(long instance, long* args) {
   ((TentacleTakeDamageReaction)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
      return unchecked((long)-1);
   }

   public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args) {
   ((TentacleTakeDamageReaction)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
      return unchecked((long)-1);
   }

   public static unsafe long InvokeUnitySerialize(long instance, long* args) {
   ((TentacleTakeDamageReaction)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
      return unchecked((long)-1);
   }
   
   // END WINRT
}
