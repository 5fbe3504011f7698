/*
 * Describes TestRunner: CreateInstance returns a new TestRunner built without arguments on each
 * call, and GetSystemType returns its Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class TestRunnerDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new UnityTest.TestRunner();
        }

        public override Type GetSystemType()
        {
            return typeof(UnityTest.TestRunner);
        }
    }
}
