/*
 * Returns ComparerBaseGeneric closed over two Vector4 arguments; only the Type lookup is
 * overridden in this descriptor.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class ComparerBaseVector4PairDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.ComparerBaseGeneric<Vector4, Vector4>);
        }
    }
}
