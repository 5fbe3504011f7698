/*
 * Returns ComparerBaseGeneric closed over two Transform arguments, the two-parameter counterpart
 * of the single-Transform descriptor.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class ComparerBaseTransformPairDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.ComparerBaseGeneric<Transform, Transform>);
        }
    }
}
