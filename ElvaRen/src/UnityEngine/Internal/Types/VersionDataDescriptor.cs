/*
 * Describes VersionData: CreateInstance returns a new VersionData on each call, and GetSystemType
 * returns its Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class VersionDataDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new VersionData();
        }

        public override Type GetSystemType()
        {
            return typeof(VersionData);
        }
    }
}
