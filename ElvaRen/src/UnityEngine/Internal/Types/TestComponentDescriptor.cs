/*
 * Describes TestComponent: GetSystemType returns its Type, and CreateInstance constructs a new
 * TestComponent with the parameterless constructor each time.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class TestComponentDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new UnityTest.TestComponent();
        }

        public override Type GetSystemType()
        {
            return typeof(UnityTest.TestComponent);
        }
    }
}
