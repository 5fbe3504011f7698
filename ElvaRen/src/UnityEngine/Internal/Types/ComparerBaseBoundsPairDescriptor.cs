/*
 * Returns the Type of ComparerBaseGeneric closed over two Bounds values, and overrides nothing but
 * GetSystemType.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class ComparerBaseBoundsPairDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.ComparerBaseGeneric<Bounds, Bounds>);
        }
    }
}
