/*
 * Describes TestRunnerCallbackList, nested in IntegrationTestRunner: CreateInstance constructs a
 * new TestRunnerCallbackList with no arguments on each call, and GetSystemType returns its Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class TestRunnerCallbackListDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new UnityTest.IntegrationTestRunner.TestRunnerCallbackList();
        }

        public override Type GetSystemType()
        {
            return typeof(UnityTest.IntegrationTestRunner.TestRunnerCallbackList);
        }
    }
}
