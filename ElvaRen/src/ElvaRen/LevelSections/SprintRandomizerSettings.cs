/*
 * Holds the two multipliers that SprintRandomizer applies to section weights, stored as a
 * ScriptableObject asset loaded from Resources. The field initializers are defaults, and values
 * read from the asset replace them. Unity_Serialize and Unity_Deserialize write and read the two
 * floats in the same order. The Invoke* methods expose Load and those hooks to native callers
 * through GC handles.
 */
using UnityEngine;

namespace ElvaRen.LevelSections
{
    public class SprintRandomizerSettings : ScriptableObject, IUnitySerializable
    {
        /// <summary>
        /// Multiplies a section's weight each time it is chosen; a value below 1 makes repeats less
        /// likely.
        /// </summary>
        public float SelectionChanceDecreaseOnSelection = 0.125f;
        /// <summary>
        /// Multiplies a below-base weight once per sprint build until it reaches the base
        /// probability again.
        /// </summary>
        public float SelectionChanceIncreaseBeforeSelection = 2f;

        public SprintRandomizerSettings() { }

        public static SprintRandomizerSettings Load()
        {
            // Resources.Load returns null when no asset of that name and type exists, and the
            // as-cast also yields null for a mismatched type.
            var settings = Resources.Load("SprintRandomizerSettings", typeof(SprintRandomizerSettings)) as SprintRandomizerSettings;
            return settings;
        }

        public override void Unity_Serialize()
        {
            // Written in declaration order; Unity_Deserialize reads them back in this same order.
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle((System.Single)this.SelectionChanceDecreaseOnSelection);
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle((System.Single)this.SelectionChanceIncreaseBeforeSelection);
        }

        public override void Unity_Deserialize()
        {
            this.SelectionChanceDecreaseOnSelection = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
            this.SelectionChanceIncreaseBeforeSelection = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
        }

        /// <summary>
        /// Empty because the class holds no object references to remap.
        /// </summary>
        public override void Unity_RemapPPtrs()
        {
        }

        protected internal SprintRandomizerSettings(System.UIntPtr dummy) : base(dummy) { }

        public static unsafe long InvokeLoad(long instance, long* args)
        {
            return WinRTBridge.GCHandledObjects.ObjectToGCHandle(SprintRandomizerSettings.Load());
        }

        public static unsafe long InvokeUnityDeserialize(long instance, long* args)
        {
            ((SprintRandomizerSettings)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
            return -1;
        }

        public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
        {
            ((SprintRandomizerSettings)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
            return -1;
        }

        public static unsafe long InvokeUnitySerialize(long instance, long* args)
        {
            ((SprintRandomizerSettings)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
            return -1;
        }

    }
}
