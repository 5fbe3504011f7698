/*
 * Declares a contract for types that expose a resource path, plus a static entry point that reads
 * that path through a handle.
 */
using System;

namespace ElvaRen.Framework
{
    public interface SingletonCreator
    {
        string ResourcePath { get; }
        public static unsafe long InvokeGetResourcePath(long instance, long* args) { return WinRTBridge.GCHandledObjects.ObjectToGCHandle((System.Object)((SingletonCreator)(WinRTBridge.GCHandledObjects.GCHandleToObject(instance))).ResourcePath); }
    }
}
