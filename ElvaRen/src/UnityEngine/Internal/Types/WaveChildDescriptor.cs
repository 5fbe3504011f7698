/*
 * Describes WaveChild: CreateInstance returns a new WaveChild on each call, and GetSystemType
 * returns its Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class WaveChildDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new WaveChild();
        }

        public override Type GetSystemType()
        {
            return typeof(WaveChild);
        }
    }
}
