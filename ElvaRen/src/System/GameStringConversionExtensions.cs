/*
 * Converts byte arrays to and from Base64 text through Convert.
 */
using System;

namespace System
{
    public static class GameStringConversionExtensions
    {
        public static string ToBase64(this byte[] bytes)
        {
            return Convert.ToBase64String(bytes);
        }

        public static byte[] FromBase64(this string text)
        {
            // Throws FormatException when the text isn't valid Base64.
            return Convert.FromBase64String(text);
        }
    }
}
