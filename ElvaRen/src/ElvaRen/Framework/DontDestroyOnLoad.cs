using UnityEngine;

namespace ElvaRen.Framework
{
    /// <summary>
    /// If attached to an object, Unity will not destroy that gameobject when loading new scenes.
    /// This component merely removes boilerplate code being in all game objects that shouldn't be destroyed.
    /// This will not work on subobjects, the gameObject attached must be a root gameobject (can have children).
    /// </summary>
    public class DontDestroyOnLoad : MonoBehaviour
    {
        public DontDestroyOnLoad()
        {
        }

        private void Awake()
        {
            // Runs in Awake, so it takes effect as soon as the component wakes up, before the
            // first scene change.
            Object.DontDestroyOnLoad(gameObject);
        }

        #region Serializable

        public override void Unity_Serialize()
        {
        }

        public override void Unity_Deserialize()
        {
        }

        public override void Unity_RemapPPtrs()
        {
        }

        #endregion Serializable
        protected internal DontDestroyOnLoad(System.UIntPtr dummy) : base(dummy) { }
        public static unsafe long InvokeAwake(long instance, long* args) { ((DontDestroyOnLoad)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Awake();return -1; }
        public static unsafe long InvokeUnityDeserialize(long instance, long* args) { ((DontDestroyOnLoad)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Deserialize();return -1; }
        public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args) { ((DontDestroyOnLoad)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_RemapPPtrs();return -1; }
        public static unsafe long InvokeUnitySerialize(long instance, long* args) { ((DontDestroyOnLoad)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Serialize();return -1; }
    }
}
