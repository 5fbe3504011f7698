/*
 * Describes WorldVertexMotion: CreateInstance returns a new WorldVertexMotion built without
 * arguments, and GetSystemType returns its Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class WorldVertexMotionDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new WorldVertexMotion();
        }

        public override Type GetSystemType()
        {
            return typeof(WorldVertexMotion);
        }
    }
}
