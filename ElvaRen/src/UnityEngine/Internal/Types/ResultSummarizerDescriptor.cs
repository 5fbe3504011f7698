/*
 * Describes ResultSummarizer: CreateInstance builds a new one with no arguments per call, and
 * GetSystemType returns the matching Type for it.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class ResultSummarizerDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new UnityTest.ResultSummarizer();
        }

        public override Type GetSystemType()
        {
            return typeof(UnityTest.ResultSummarizer);
        }
    }
}
