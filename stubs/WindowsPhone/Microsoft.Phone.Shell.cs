// Stands in for Microsoft.Phone.Shell on Windows Phone 8: the system tray, the application bar, the app's live
// tile and toasts. Tiles and toasts print what they would show.
using System;
using System.Collections.Generic;

namespace Microsoft.Phone.Shell
{
    public static class SystemTray
    {
        /// <summary>The game's page runs full screen, so the tray is hidden unless the app shows it.</summary>
        public static bool IsVisible { get; set; }
    }

    public enum ApplicationBarMode
    {
        Default,
        Minimized,
    }

    public interface IApplicationBar
    {
        bool IsVisible { get; set; }
        ApplicationBarMode Mode { get; set; }
        double MiniSize { get; }
        double DefaultSize { get; }
    }

    public abstract class ShellTileData
    {
        public string Title { get; set; }

        internal abstract string Describe();
    }

    public class FlipTileData : ShellTileData
    {
        public string BackTitle { get; set; }
        public string BackContent { get; set; }
        public string WideBackContent { get; set; }

        internal override string Describe()
        {
            return "title \"" + Title + "\", back title \"" + BackTitle + "\", back \"" + BackContent + "\", wide back \"" + WideBackContent + "\"";
        }
    }

    public sealed class ShellTile
    {
        // The app's primary tile is always listed first, pinned or not.
        private static readonly List<ShellTile> activeTiles = new List<ShellTile> { new ShellTile() };

        public static IEnumerable<ShellTile> ActiveTiles { get { return activeTiles; } }

        /// <summary>What the tile shows now (null until first updated).</summary>
        internal ShellTileData Data { get; private set; }

        public void Update(ShellTileData data)
        {
            Data = data;
            WindowsPhone.Screen.Show("live tile: " + data.Describe());
        }
    }

    public class ShellToast
    {
        private static readonly List<ShellToast> shown = new List<ShellToast>();

        public string Title { get; set; }
        public string Content { get; set; }

        /// <summary>The toasts shown so far, oldest first.</summary>
        internal static List<ShellToast> Shown
        {
            get { lock (shown) return new List<ShellToast>(shown); }
        }

        public void Show()
        {
            lock (shown)
                shown.Add(this);
            WindowsPhone.Screen.Show("toast: " + Title + " - " + Content);
        }
    }
}
