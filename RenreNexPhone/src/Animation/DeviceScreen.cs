/*
 * Reads the display scale factor on the UI thread and maps it to a Stage. GetScreenClassAsync
 * first awaits EnsureDensityIsCached, then compares the cached _currentScaleFactor against 100,
 * 160 and 150.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace RenreNex.Phone.Animation
{
    public class DeviceScreen
    {
        private const int TimeoutInMilis = 3000;
        /// <summary>
        /// Written on the UI thread and read after the wait. If the dispatcher does not run within
        /// 3000 ms, it keeps its previous value, zero at first, which yields Stage.Stopped.
        /// </summary>
        private int _currentScaleFactor;

        public async Task<Stage> GetScreenClassAsync()
        {
            await EnsureDensityIsCached();

            if (IsZoomLevel100) return Stage.Initial;
            if (IsZoomLevel160) return Stage.Running;
            if (IsZoomLevel150) return Stage.Paused;
            return Stage.Stopped;
        }

        private bool IsZoomLevel100
        {
            get { return _currentScaleFactor == 100; }
        }

        private bool IsZoomLevel160
        {
            get { return _currentScaleFactor == 160; }
        }

        private bool IsZoomLevel150
        {
            get { return _currentScaleFactor == 150; }
        }

        private async Task EnsureDensityIsCached()
        {
            var scaleReady = new AutoResetEvent(false);

            // Application.Current.Host.Content.ScaleFactor has to be accessed
            // from the UI thead.
            Deployment.Current.Dispatcher.BeginInvoke(
                () =>
                {
                    try
                    {
                        _currentScaleFactor = Application.Current.Host.Content.ScaleFactor;
                    }
                    finally
                    {
                        // Set in finally so the waiting task is released even if reading the scale
                        // factor throws, instead of waiting out the full timeout.
                        scaleReady.Set();
                    }
                });

            // Block untill the UI thread sets the cache value.
            await Task.Run(() => scaleReady.WaitOne(TimeoutInMilis));
        }
    }
}
