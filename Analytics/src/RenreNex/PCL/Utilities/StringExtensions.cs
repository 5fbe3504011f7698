using System.Linq;

namespace RenreNex.PCL.Utilities
{
    public static class StringExtensions
    {
        /// <summary>
        /// True when the text is not empty and holds only letters, digits and underscores.
        /// </summary>
        public static bool IsAlphanumericOrUnderscore(this string value)
        {
            return value.Length > 0 && value.All(c => char.IsLetterOrDigit(c) || c == '_');
        }
    }
}
