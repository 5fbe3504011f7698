/*
 * Static display helpers for price text, parentheses, truncation, rounding to halves and turning
 * an https scheme into http.
 */
using System;
using System.Text.RegularExpressions;

namespace RenreNex.PCL.Utilities
{
    public class Formatter
    {
        public static string FormatPrice(Decimal price)
        {
            // Zero shows as Free; any other value uses the current culture's currency format.
            return (price == 0) ? "Free" : string.Format("{0:C}", price);
        }

        public static string SurroundWithParentheses(string input)
        {
            return string.Format("({0})", input);
        }

        public static string TruncateAndWarn(string input, int maxLength)
        {
            if (input == null)
            {
                return input;
            }
            if (input.Length > maxLength)
            {
                // This is reached only when the length exceeds maxLength, so a negative limit
                // returns the input unchanged instead of reaching Substring.
                if (maxLength < 0)
                {
                    // this shouldn't happen unless maxLength is set incorrectly
                    return input;
                }
                var truncatedString = input.Substring(0, maxLength);
                return truncatedString;
            }
            return input;
        }

        public static double RoundToNearestMultipleOfOneHalf(double input)
        {
            // Doubling, rounding, then halving: 1.25 becomes 2.5, rounds away from zero to 3, and
            // gives 1.5.
            return Math.Round(input * 2, MidpointRounding.AwayFromZero) / 2;
        }

        public static string HttpsToHttp(string url)
        {
            return url == null ? null : Regex.Replace(url, "^https:", "http:", RegexOptions.IgnoreCase);
        }
    }
}
