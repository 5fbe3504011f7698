// Stands in for Windows.Devices.Geolocation (WinRT) on Windows Phone 8: the phone's location service. The
// stand-in phone has no location fix: asking for a position fails and no position change is ever raised.
using System;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace Windows.Devices.Geolocation
{
    public sealed class Geolocator
    {
        public double MovementThreshold { get; set; }

        public event TypedEventHandler<Geolocator, PositionChangedEventArgs> PositionChanged;

        public Task<Geoposition> GetGeopositionAsync()
        {
            return Task.FromException<Geoposition>(new InvalidOperationException("No location fix."));
        }
    }

    public sealed class Geoposition
    {
        public Geocoordinate Coordinate { get; private set; }
    }

    public sealed class Geocoordinate
    {
        public double Latitude { get; private set; }
        public double Longitude { get; private set; }
        public double Accuracy { get; private set; }
        public double? Altitude { get; private set; }
        public double? AltitudeAccuracy { get; private set; }
    }

    public sealed class PositionChangedEventArgs
    {
        public Geoposition Position { get; private set; }
    }
}
