// Stand-in for the Unity 4 engine's Windows Phone 8 bridge: object handles (WinRTBridge.GCHandledObjects), the
// app's call queue run by the player loop (UnityPlayer.UnityApp.BeginInvoke), the base of the generated type
// descriptors (UnityEngine.Internal) and the generated serialization members' reader, writer and remapper.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WinRTBridge
{
    public static class GCHandledObjects
    {
        /// <summary>A handle to the object for the native side (0 for null); the receiver frees it.</summary>
        public static long ObjectToGCHandle(object obj)
        {
            if (obj == null) return 0;
            return GCHandle.ToIntPtr(GCHandle.Alloc(obj)).ToInt64();
        }

        public static object GCHandleToObject(long handle)
        {
            if (handle == 0) return null;
            return GCHandle.FromIntPtr(new IntPtr(handle)).Target;
        }

        public static object GCHandleToPinnedArrayObject(long handle) { return GCHandleToObject(handle); }
    }
}

namespace UnityPlayer
{
    public static class UnityApp
    {
        static readonly ConcurrentQueue<Action> s_Queue = new ConcurrentQueue<Action>();

        /// <summary>Queues a call to run on the engine's thread at the start of the next frame.</summary>
        public static void BeginInvoke(Action callback)
        {
            if (callback != null) s_Queue.Enqueue(callback);
        }

        internal static void RunQueued()
        {
            int count = s_Queue.Count;
            Action callback;
            while (count-- > 0 && s_Queue.TryDequeue(out callback))
            {
                try { callback(); }
                catch (Exception e) { UnityEngine.Debug.LogException(e); }
            }
        }
    }
}

namespace System.Runtime.InteropServices
{
    /// <summary>The bridge's string marshalling for the generated native entry points.</summary>
    public static class PInvokeUtility
    {
        /// <summary>The managed copy of a native UTF-8, zero-terminated string (null for a null pointer).</summary>
        public static unsafe string Out_CSCharStringToCString_Onetime(sbyte* value)
        {
            return value == null ? null : Marshal.PtrToStringUTF8((IntPtr)value);
        }
    }
}

namespace UnityEngine
{
    /// <summary>What the phone build's generated members implement to copy an object's serialized fields.</summary>
    public interface IUnitySerializable
    {
        void Unity_Serialize();
        void Unity_Deserialize();
        void Unity_RemapPPtrs();
    }
}

namespace UnityEngine.Internal
{
    /// <summary>Describes one managed type to the bridge: its Type, and how to create one.</summary>
    public abstract class RuntimeTypeInfoBase
    {
        protected RuntimeTypeInfoBase() { }

        public virtual object CreateInstance() { return null; }

        public abstract Type GetSystemType();
    }

    /// <summary>The same base under the name the in-app-purchase plug-in's descriptors use.</summary>
    public abstract class TypeDescriptorBase : RuntimeTypeInfoBase
    {
    }

    /// <summary>The same base under the (hidden) name part 003's descriptor uses.</summary>
    public abstract class __n0b3ddcca6940037450863792 : RuntimeTypeInfoBase
    {
    }
}

namespace UnityEngine.Serialization
{
    /// <summary>The stream the generated Unity_Serialize members write into and Unity_Deserialize members read
    /// back from, in the same order.</summary>
    internal static class SerializedState
    {
        internal static readonly Queue<object> Values = new Queue<object>();
    }

    public sealed class SerializedStateWriter
    {
        public static readonly SerializedStateWriter Instance = new SerializedStateWriter();

        SerializedStateWriter() { }

        static void Write(object value) { lock (SerializedState.Values) SerializedState.Values.Enqueue(value); }

        public void WriteInt32(int value) { Write(value); }
        public void WriteSingle(float value) { Write(value); }
        public void WriteBoolean(bool value) { Write(value); }
        public void WriteString(string value) { Write(value); }
        public void WriteUnityEngineObject(object value) { Write(value); }
        public void WriteAnimationCurve(object value) { Write((AnimationCurve)value); }
        public void Align() { }
    }

    public sealed class SerializedStateReader
    {
        public static readonly SerializedStateReader Instance = new SerializedStateReader();

        SerializedStateReader() { }

        static object Read()
        {
            lock (SerializedState.Values)
            {
                if (SerializedState.Values.Count == 0) throw new InvalidOperationException("Nothing left to deserialize.");
                return SerializedState.Values.Dequeue();
            }
        }

        public int ReadInt32() { return (int)Read(); }
        public float ReadSingle() { return (float)Read(); }
        public bool ReadBoolean() { return (bool)Read(); }
        public string ReadString() { return (string)Read(); }
        public object ReadUnityEngineObject() { return Read(); }
        public object ReadAnimationCurve() { return (AnimationCurve)Read(); }
        public void Align() { }
    }

    /// <summary>Points references at the objects that replace them; the stand-in's Instantiate remaps the
    /// references itself, so outside it every object stands for itself.</summary>
    public sealed class PPtrRemapper
    {
        public static readonly PPtrRemapper Instance = new PPtrRemapper();

        PPtrRemapper() { }

        public object GetNewInstanceToReplaceOldInstance(object oldInstance) { return oldInstance; }
    }
}
