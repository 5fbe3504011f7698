/*
 * Returns the one-argument ComparerBaseGeneric closed over Vector3; GetSystemType is the only
 * member this descriptor overrides.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class ComparerBaseVector3Descriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.ComparerBaseGeneric<Vector3>);
        }
    }
}
