/*
 * Describes VersionDisplay: CreateInstance returns a new VersionDisplay built without arguments,
 * and GetSystemType returns its Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class VersionDisplayDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new VersionDisplay();
        }

        public override Type GetSystemType()
        {
            return typeof(VersionDisplay);
        }
    }
}
