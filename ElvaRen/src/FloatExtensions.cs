/*
 * Float helpers for squaring, parsing text that yields 0 instead of failing, and comparing values
 * within a tolerance.
 */
using UnityEngine;

public static class FloatExtensions
{
    public static float Squared(this float value)
    {
        return value * value;
    }

    /// <summary>
    /// Parses with the current culture; null or unparseable text returns 0, which looks the same as
    /// a real "0".
    /// </summary>
    public static float SafeParseFloat(this string value)
    {
        float retVal;
        if (float.TryParse(value, out retVal))
        {
            return retVal;
        }
        return 0;
    }

    public static float SafeParseFloat(this string value, System.Globalization.CultureInfo cultureInfo)
    {
        float retVal;
        // NumberStyles.Number accepts a sign, a decimal point and thousands separators but not
        // exponents such as "1e3".
        if (float.TryParse(value, System.Globalization.NumberStyles.Number, cultureInfo, out retVal))
        {
            return retVal;
        }
        return 0;
    }

    public static bool EqualsWithEpsilon(this float value, float otherValue, float epsilon)
    {
        return Mathf.Abs(value - otherValue) < epsilon;
    }

    public static bool GreaterThanWithEpsilon(this float value, float otherValue, float epsilon)
    {
        // True only when value exceeds otherValue by more than epsilon; e.g. 1.05 against 1.0 with
        // epsilon 0.1 gives false.
        return Mathf.Abs(value - otherValue) > epsilon && value > otherValue;
    }

    public static bool LessThanWithEpsilon(this float value, float otherValue, float epsilon)
    {
        return Mathf.Abs(value - otherValue) > epsilon && value < otherValue;
    }
}
