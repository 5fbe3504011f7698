/*
 * Describes IsRenderedByCamera: GetSystemType gives its Type, and CreateInstance returns a new
 * IsRenderedByCamera made with no arguments on each call.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class IsRenderedByCameraDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new UnityTest.IsRenderedByCamera();
        }

        public override Type GetSystemType()
        {
            return typeof(UnityTest.IsRenderedByCamera);
        }
    }
}
