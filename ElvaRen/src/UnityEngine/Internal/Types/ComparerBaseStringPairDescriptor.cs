/*
 * Returns the Type of ComparerBaseGeneric over two strings; only GetSystemType is overridden, so
 * CreateInstance is inherited unchanged.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class ComparerBaseStringPairDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.ComparerBaseGeneric<System.String, System.String>);
        }
    }
}
