/*
 * Returns ComparerBaseGeneric closed over a pair of Vector3 values, the two-argument form of the
 * Vector3 descriptor.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class ComparerBaseVector3PairDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.ComparerBaseGeneric<Vector3, Vector3>);
        }
    }
}
