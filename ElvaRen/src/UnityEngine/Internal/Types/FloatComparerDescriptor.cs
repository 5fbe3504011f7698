/*
 * Pairs FloatComparer's Type with a factory: each CreateInstance call builds a new FloatComparer
 * through its parameterless constructor, and GetSystemType returns the matching Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class FloatComparerDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new UnityTest.FloatComparer();
        }

        public override Type GetSystemType()
        {
            return typeof(UnityTest.FloatComparer);
        }
    }
}
