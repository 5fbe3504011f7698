/*
 * Returns the Type of ITestRunnerCallback nested in IntegrationTestRunner; construction is left to
 * the inherited member.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class ITestRunnerCallbackDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.IntegrationTestRunner.ITestRunnerCallback);
        }
    }
}
