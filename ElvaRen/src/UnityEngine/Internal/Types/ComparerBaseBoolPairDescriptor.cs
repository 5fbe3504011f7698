/*
 * Returns the Type of ComparerBaseGeneric closed over two bools; GetSystemType is the only member
 * overridden here.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class ComparerBaseBoolPairDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.ComparerBaseGeneric<System.Boolean, System.Boolean>);
        }
    }
}
