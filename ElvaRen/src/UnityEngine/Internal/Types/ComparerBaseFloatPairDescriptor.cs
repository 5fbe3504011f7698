/*
 * Returns the Type of ComparerBaseGeneric closed over two floats; creating instances is left to
 * the inherited CreateInstance.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class ComparerBaseFloatPairDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.ComparerBaseGeneric<System.Single, System.Single>);
        }
    }
}
