/*
 * Maps a numeric type id to a GCHandle-wrapped type-info object. That object reports the
 * CompilerIssues type and builds instances through its protected internal constructor, and any
 * unknown id yields IntPtr.Zero.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine.Internal.Types;

namespace UnityEngine.Internal
{
    public static class UnityTypeRegistry
    {
        public static IntPtr GetUnityType(Int32 id)
        {
            switch (id)
            {
                case 2497:
                    // Each call allocates a new handle, and the object stays reachable until
                    // whoever receives the IntPtr frees that handle.
                    return GCHandle.ToIntPtr(GCHandle.Alloc(new UnityEngine.Internal.Types.CompilerIssuesTypeInfo()));
                default:
                    return IntPtr.Zero;
            }
        }
    }

    namespace Types
    {
        public sealed class CompilerIssuesTypeInfo : UnityEngine.Internal.__n0b3ddcca6940037450863792
        {
            public override Type GetSystemType()
            {
                return typeof(InfrastructureWorkAround.CompilerIssues);
            }

            public override System.Object CreateInstance()
            {
                // UIntPtr.Zero only selects the protected internal overload, whose body ignores
                // the argument.
                return new InfrastructureWorkAround.CompilerIssues(UIntPtr.Zero);
            }
        }
    }
}
