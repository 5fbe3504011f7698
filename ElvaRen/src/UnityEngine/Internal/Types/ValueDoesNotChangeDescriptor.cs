/*
 * Describes UnityTest.ValueDoesNotChange: CreateInstance returns a new instance made with no
 * arguments on each call, and GetSystemType returns the matching Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class ValueDoesNotChangeDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new UnityTest.ValueDoesNotChange();
        }

        public override Type GetSystemType()
        {
            return typeof(UnityTest.ValueDoesNotChange);
        }
    }
}
