/*
 * Describes VersionWidget: CreateInstance returns a new VersionWidget on each call, and
 * GetSystemType returns its Type.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class VersionWidgetDescriptor : RuntimeTypeInfoBase
    {
        public override System.Object CreateInstance()
        {
            return new VersionWidget();
        }

        public override Type GetSystemType()
        {
            return typeof(VersionWidget);
        }
    }
}
