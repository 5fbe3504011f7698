using System;
using UnityEngine;

namespace ElvaRen.Framework
{
    /// <summary>
    /// Simple piece of logic for triggering a callback when the containing object is destroyed from the scene.
    /// Notice, will not be triggered if the code stops play mode entirely (stop play mode crashes coroutines), only when a object
    /// is destroy is during play mode this callback fires.
    /// </summary>
    public class CallbackOnDestroyed : MonoBehaviour
    {
        public CallbackOnDestroyed()
        {
        }

        /// <summary>
        /// Called at most once; it is cleared after it runs.
        /// </summary>
        public Action DestroyedCallback { get; set; }

        private void OnDestroy()
        {
            // With no callback set, destroying the object does nothing.
            if (DestroyedCallback != null)
            {
                DestroyedCallback();
                // Clearing drops the reference so whatever the delegate holds is not kept alive by
                // this component.
                DestroyedCallback = null;
            }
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
        protected internal CallbackOnDestroyed(System.UIntPtr dummy) : base(dummy) { }
        public static unsafe long InvokeGetDestroyedCallback(long instance, long* args) { return WinRTBridge.GCHandledObjects.ObjectToGCHandle((System.Object)((CallbackOnDestroyed)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).DestroyedCallback); }
        public static unsafe long InvokeOnDestroy(long instance, long* args) { ((CallbackOnDestroyed)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).OnDestroy();return -1; }
        public static unsafe long InvokeSetDestroyedCallback(long instance, long* args) { ((CallbackOnDestroyed)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).DestroyedCallback = (System.Action )(WinRTBridge.GCHandledObjects.GCHandleToObject(*(args+0)));return -1; }
        public static unsafe long InvokeUnityDeserialize(long instance, long* args) { ((CallbackOnDestroyed)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Deserialize();return -1; }
        public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args) { ((CallbackOnDestroyed)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_RemapPPtrs();return -1; }
        public static unsafe long InvokeUnitySerialize(long instance, long* args) { ((CallbackOnDestroyed)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).Unity_Serialize();return -1; }
    }
}
