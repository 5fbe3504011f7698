// Written from its callers (the plug-in's type descriptors): what a completed purchase reports.
using System;

public class SmartIAPPurchaseInfo
{
    public SmartIAPPurchaseInfo()
    {
    }

    protected internal SmartIAPPurchaseInfo(UIntPtr dummy)
    {
    }
}
