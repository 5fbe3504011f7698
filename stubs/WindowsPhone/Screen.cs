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
        internal static void Show(string what)
        {
            Console.WriteLine("[phone] " + what);
        }
    }
}
