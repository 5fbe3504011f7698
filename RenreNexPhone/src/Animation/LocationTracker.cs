/*
 * Keeps the most recent geolocation reading for callers of GetLastLocation. The constructor starts
 * an initial position request and subscribes to PositionChanged, and each event starts a fresh
 * request whose result overwrites _lastReading.
 */
using System;
using System.Threading.Tasks;
using Windows.Devices.Geolocation;
using Analytics.Data;

namespace RenreNex.Phone.Animation
{
    public class LocationTracker : IRequestRunner
    {
        private LocationData _lastReading;
        private Geolocator _geolocator;

        public LocationTracker()
        {
            try
            {
                _geolocator = new Geolocator();
                // MovementThreshold is in meters, so PositionChanged fires only after a move of
                // about a kilometre.
                _geolocator.MovementThreshold = 1000d;
                _geolocator.PositionChanged += OnPositionChanged;
                // The OnlyOnFaulted continuation observes a failed request so its exception is
                // discarded, and _lastReading stays null until some request succeeds.
                UpdatePositionAsync().ContinueWith(t => { }, TaskContinuationOptions.OnlyOnFaulted);
            }
            catch (Exception)
            {
            }
        }

        private async Task UpdatePositionAsync()
        {
            Geoposition position = await _geolocator.GetGeopositionAsync();
            var reading = new LocationData
            {
                Latitude = position.Coordinate.Latitude,
                Longitude = position.Coordinate.Longitude,
                LlAccuracy = position.Coordinate.Accuracy,
                Altitude = position.Coordinate.Altitude,
                AltAccuracy = position.Coordinate.AltitudeAccuracy
            };
            _lastReading = reading;
        }

        private void OnPositionChanged(Geolocator sender, PositionChangedEventArgs args)
        {
            UpdatePositionAsync().ContinueWith(t => { }, TaskContinuationOptions.OnlyOnFaulted);
        }

        public LocationData GetLastLocation()
        {
            return _lastReading;
        }
    }
}
