/*
 * Describes Vector2Comparer: each CreateInstance call constructs a new Vector2Comparer with no
 * arguments, and GetSystemType returns that same type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class Vector2ComparerDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new UnityTest.Vector2Comparer();
        }

        public override Type GetSystemType()
        {
            return typeof(UnityTest.Vector2Comparer);
        }
    }
}
