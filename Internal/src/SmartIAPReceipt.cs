/*
 * Holds one purchase receipt as public fields; strings default to empty and purchaseTime stays
 * null until assigned.
 */
using System;

public class SmartIAPReceipt
{
    public String sku = String.Empty;
    public DateTime? purchaseTime;
    public String orderId = String.Empty;
    public String purchaseToken = String.Empty;
    public String purchaseState = String.Empty;
    public String packageName = String.Empty;
    public String originalJson = String.Empty;
    public String developerPayload = String.Empty;
    public String data = String.Empty;

    public SmartIAPReceipt()
    {
    }

    /// <summary>
    /// Ignores its argument, so the result matches the parameterless constructor.
    /// </summary>
    protected internal SmartIAPReceipt(UIntPtr dummy)
    {
    }
}
