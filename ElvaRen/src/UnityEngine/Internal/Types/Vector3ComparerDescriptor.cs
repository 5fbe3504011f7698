/*
 * Describes Vector3Comparer: each CreateInstance call constructs a new Vector3Comparer with no
 * arguments, and GetSystemType returns that same type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class Vector3ComparerDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new UnityTest.Vector3Comparer();
        }

        public override Type GetSystemType()
        {
            return typeof(UnityTest.Vector3Comparer);
        }
    }
}
