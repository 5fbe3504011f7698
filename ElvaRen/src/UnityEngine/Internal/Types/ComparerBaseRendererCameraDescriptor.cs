/*
 * Returns ComparerBaseGeneric closed over Renderer and Camera, the one pairing among these
 * descriptors with two different type arguments.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class ComparerBaseRendererCameraDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UnityTest.ComparerBaseGeneric<Renderer, Camera>);
        }
    }
}
