/*
 * Describes IntComparer: the Type comes from GetSystemType, and CreateInstance returns a new
 * IntComparer built without arguments on each call.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class IntComparerDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new UnityTest.IntComparer();
        }

        public override Type GetSystemType()
        {
            return typeof(UnityTest.IntComparer);
        }
    }
}
