/*
 * Describes UnityTest.StringComparer: CreateInstance builds a new one with no arguments on each
 * call, and GetSystemType returns its Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class StringComparerDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new UnityTest.StringComparer();
        }

        public override Type GetSystemType()
        {
            return typeof(UnityTest.StringComparer);
        }
    }
}
