// Written from its callers (the plug-in's type descriptors): the plug-in's iOS side.
using System;

public class SmartIAPIOS
{
    public SmartIAPIOS()
    {
    }

    protected internal SmartIAPIOS(UIntPtr dummy)
    {
    }
}
