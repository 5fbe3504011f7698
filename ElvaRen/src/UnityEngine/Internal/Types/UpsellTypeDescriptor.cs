/*
 * Returns the Type of UpsellType; no CreateInstance override is present here.
 */
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace UnityEngine.Internal.Types
{
    public sealed class UpsellTypeDescriptor : RuntimeTypeInfoBase
    {
        public override Type GetSystemType()
        {
            return typeof(UpsellType);
        }
    }
}
