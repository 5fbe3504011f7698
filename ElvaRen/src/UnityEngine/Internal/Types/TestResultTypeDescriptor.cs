/*
 * Returns the Type of ResultType nested in TestResult; CreateInstance is inherited unchanged from
 * the base.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class TestResultTypeDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.TestResult.ResultType);
        }
    }
}
