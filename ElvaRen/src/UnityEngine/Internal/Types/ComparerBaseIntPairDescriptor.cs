/*
 * Maps this descriptor to ComparerBaseGeneric with int as both type arguments, and overrides no
 * instance factory.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class ComparerBaseIntPairDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.ComparerBaseGeneric<System.Int32, System.Int32>);
        }
    }
}
