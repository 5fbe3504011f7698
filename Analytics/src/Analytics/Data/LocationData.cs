/*
 * Holds an optional position as a data contract with five nullable numbers: latitude, longitude,
 * altitude and two accuracy values, each written under a snake_case member name.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Analytics.Data
{
    [DataContract]
    public class LocationData
    {
        #region Accessors
        /// <summary>
        /// The default of double? is null, so EmitDefaultValue = false drops only unset values; a
        /// latitude of 0.0 is not the default and is still written.
        /// </summary>
        private double? _latitude;
        [DataMember(Name = "latitude", EmitDefaultValue = false)]
        public double? Latitude
        {
            get { return _latitude; }
            set { _latitude = value; }
        }

        private double? _longitude;
        [DataMember(Name = "longitude", EmitDefaultValue = false)]
        public double? Longitude
        {
            get { return _longitude; }
            set { _longitude = value; }
        }

        private double? _altitude;
        [DataMember(Name = "altitude", EmitDefaultValue = false)]
        public double? Altitude
        {
            get { return _altitude; }
            set { _altitude = value; }
        }

        /// <summary>
        /// Accuracy for the latitude/longitude pair, kept apart from AltAccuracy so that either one
        /// can be set without the other.
        /// </summary>
        private double? _ll_accuracy;
        [DataMember(Name = "ll_accuracy", EmitDefaultValue = false)]
        public double? LlAccuracy
        {
            get { return _ll_accuracy; }
            set { _ll_accuracy = value; }
        }

        private double? _alt_accuracy;
        [DataMember(Name = "alt_accuracy", EmitDefaultValue = false)]
        public double? AltAccuracy
        {
            get { return _alt_accuracy; }
            set { _alt_accuracy = value; }
        }
        #endregion
    }
}
