// Stands in for the phone's screen and shell surfaces (tiles, toasts, dialogs, launched tasks): what they
// would show is printed to the console.
using System;
using System.Runtime.CompilerServices;

// The test project alone may reach the store's test hook and what the tiles and toasts show.
[assembly: InternalsVisibleTo("Tests")]

namespace WindowsPhone
{
    internal static class Screen
    {
        /// <summary>What was shown last.</summary>
        internal static string Last { get; private set; }

        internal static void Show(string what)
        {
            Last = what;
            Console.WriteLine("[phone] " + what);
        }
    }
}
