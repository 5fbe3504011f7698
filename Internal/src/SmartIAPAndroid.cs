// Written from its callers (the plug-in's type descriptors): the plug-in's Android side.
using System;

public class SmartIAPAndroid
{
    public SmartIAPAndroid()
    {
    }

    protected internal SmartIAPAndroid(UIntPtr dummy)
    {
    }
}
