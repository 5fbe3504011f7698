/*
 * Exercises the engine bridge from managed code: the header helper called both directly and
 * through its native entry, which reads a block of 64-bit arguments; the two type registries,
 * which hand back GC handles to type descriptors by id; and the player loop's component lifecycle
 * and coroutine timing. The tests share static engine state, so the Engine collection keeps them
 * from running in parallel with the other tests in it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;
using InfrastructureWorkAround;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

// Parts 003 and 007 (the engine bridge's glue) and the engine stand-in's player loop.
[Collection("Engine")]
public class EngineTests
{
    // The header helper the game's service requests use.
    [Fact]
    public void AddHeaderSetsTheHeaderAndASecondValueReplacesTheFirst()
    {
#pragma warning disable SYSLIB0014 // HttpWebRequest is what the game's requests are
        // Creating the request only builds the object and sends nothing, so the loopback address
        // is never contacted.
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1/");
#pragma warning restore SYSLIB0014
        CompilerIssues.AddHeader(request, "Authorization", "first");
        CompilerIssues.AddHeader(request, "Authorization", "second");
        // The Headers indexer would give "first,second" if the value had been appended, so seeing
        // only "second" shows the helper sets the header.
        Assert.Equal("second", request.Headers["Authorization"]);
    }

    // The header helper, through the bridge's native entry: a request handle and two UTF-16 strings.
    [Fact]
    public unsafe void AddHeaderFromNativeReadsTheRequestHandleAndStrings()
    {
#pragma warning disable SYSLIB0014
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1/");
#pragma warning restore SYSLIB0014
        // Both strings are copied to unmanaged memory as null-terminated UTF-16, the form the
        // native entry reads its string arguments in.
        IntPtr header = Marshal.StringToHGlobalUni("X-Token"), value = Marshal.StringToHGlobalUni("abc");
        // Three 64-bit slots hold the arguments in the order the entry reads them: a GC handle for
        // the request, then the header pointer, then the value pointer.
        long* args = stackalloc long[3];
        args[0] = WinRTBridge.GCHandledObjects.ObjectToGCHandle(request);
        args[1] = header.ToInt64();
        args[2] = value.ToInt64();
        try
        {
            // The entry must both return -1 and have applied the header to the request behind the
            // handle.
            Assert.Equal(-1, CompilerIssues.AddHeaderFromNative(0, args));
            Assert.Equal("abc", request.Headers["X-Token"]);
        }
        finally
        {
            // The GC handle and both unmanaged buffers are released even when an assertion throws,
            // since none of them is reclaimed by the garbage collector on its own.
            GCHandle.FromIntPtr(new IntPtr(args[0])).Free();
            Marshal.FreeHGlobal(header);
            Marshal.FreeHGlobal(value);
        }
    }

    // Part 003's registry.
    [Fact]
    public void TypeRegistryGivesTheCompilerIssuesDescriptorAndZeroForAnUnknownId()
    {
        // The registry returns a GC handle as a pointer; the test takes ownership of it and frees
        // it once the descriptor has been read.
        GCHandle handle = GCHandle.FromIntPtr(UnityTypeRegistry.GetUnityType(2497));
        RuntimeTypeInfoBase descriptor = (RuntimeTypeInfoBase)handle.Target;
        handle.Free();
        Assert.Equal(typeof(CompilerIssues), descriptor.GetSystemType());
        Assert.IsType<CompilerIssues>(descriptor.CreateInstance());
        // The id just past the registered one gives IntPtr.Zero instead of a handle.
        Assert.Equal(IntPtr.Zero, UnityTypeRegistry.GetUnityType(2498));
    }

    // Part 007's registry, ids 2861..2886, one type each.
    [Fact]
    public void TypeHandleProviderDescribesEachIdsOwnType()
    {
        // Collecting every id's type catches two ids that map to the same type.
        HashSet<Type> types = new HashSet<Type>();
        // Both bounds are inclusive, so 2861 through 2886 is 26 ids, and 2887, just past the
        // range, is checked to give zero.
        for (int id = 2861; id <= 2886; id++)
        {
            nint pointer = UnityTypeHandleProvider.GetUnityType(id);
            Assert.NotEqual(0, (long)pointer);
            GCHandle handle = GCHandle.FromIntPtr(pointer);
            TypeDescriptorBase descriptor = (TypeDescriptorBase)handle.Target;
            handle.Free();
            Type type = descriptor.GetSystemType();
            Assert.True(types.Add(type), "id " + id + " repeats " + type);
            object instance = descriptor.CreateInstance();
            // A descriptor may return null from CreateInstance, so only a non-null instance is
            // type-checked.
            if (instance != null) Assert.IsType(type, instance);
        }
        Assert.Equal(0, (long)UnityTypeHandleProvider.GetUnityType(2887));
    }

    /// <summary>
    /// Logs each lifecycle callback the loop makes and flags when its coroutine gets past its wait.
    /// </summary>
    class LifeCycleProbe : MonoBehaviour
    {
        public readonly List<string> calls = new List<string>();
        public bool waited;

        void Awake() { calls.Add("Awake"); }

        void Start()
        {
            calls.Add("Start");
            // The coroutine starts in Start, so its 0.5 second wait is counted from the first
            // frame, not from AddComponent.
            StartCoroutine(Wait());
        }

        void Update() { calls.Add("Update"); }

        IEnumerator Wait()
        {
            yield return new WaitForSeconds(0.5f);
            waited = true;
        }
    }

    // The player loop: Awake on AddComponent, Start before the first Update, a coroutine resumed after its wait.
    [Fact]
    public void PlayerLoopRunsAwakeStartUpdateAndFinishesAWaitingCoroutine()
    {
        GameObject go = new GameObject("probe");
        LifeCycleProbe probe = go.AddComponent<LifeCycleProbe>();
        // Awake runs inside AddComponent, before any frame, so Start has not run yet.
        Assert.Equal(new[] { "Awake" }, probe.calls);
        PlayerLoop.RunFrames(2);
        // Start runs once, before the first Update, and each of the two frames adds one Update.
        Assert.Equal(new[] { "Awake", "Start", "Update", "Update" }, probe.calls.GetRange(0, 4));
        Assert.False(probe.waited);
        // Two steps of 0.3 seconds add 0.6 seconds, more than the 0.5 second wait, so the
        // coroutine has resumed by the end of the second step.
        PlayerLoop.Step(0.3f);
        PlayerLoop.Step(0.3f);
        Assert.True(probe.waited);
        // DestroyImmediate removes the probe at once, so later tests on the shared engine don't
        // see it.
        UnityEngine.Object.DestroyImmediate(go);
    }
}
