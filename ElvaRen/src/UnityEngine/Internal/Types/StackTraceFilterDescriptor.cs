/*
 * Describes StackTraceFilter: CreateInstance returns a freshly constructed StackTraceFilter each
 * call, and GetSystemType returns the same type it constructs.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class StackTraceFilterDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new UnityTest.StackTraceFilter();
        }

        public override Type GetSystemType()
        {
            return typeof(UnityTest.StackTraceFilter);
        }
    }
}
