/*
 * Returns ComparerBaseGeneric with the single type argument Vector4, and leaves construction to
 * the inherited CreateInstance.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class ComparerBaseVector4Descriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.ComparerBaseGeneric<Vector4>);
        }
    }
}
