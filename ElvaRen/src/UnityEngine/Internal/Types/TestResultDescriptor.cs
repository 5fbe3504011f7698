/*
 * Describes TestResult: each CreateInstance call gives a new TestResult from its parameterless
 * constructor, and GetSystemType gives its Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class TestResultDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new UnityTest.TestResult();
        }

        public override Type GetSystemType()
        {
            return typeof(UnityTest.TestResult);
        }
    }
}
