/*
 * Returns the Type of VectorComparerBase closed over Vector3, with no CreateInstance override in
 * this descriptor.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class VectorComparerBaseVector3Descriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.VectorComparerBase<Vector3>);
        }
    }
}
