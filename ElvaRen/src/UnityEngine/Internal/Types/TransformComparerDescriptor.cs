/*
 * Describes TransformComparer: each CreateInstance call constructs a new TransformComparer with no
 * arguments, and GetSystemType returns that same type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class TransformComparerDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new UnityTest.TransformComparer();
        }

        public override Type GetSystemType()
        {
            return typeof(UnityTest.TransformComparer);
        }
    }
}
