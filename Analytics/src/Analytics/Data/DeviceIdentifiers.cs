/*
 * Holds two device identifier strings as a data contract; each is written under a snake_case
 * member name, and EmitDefaultValue = false leaves out an identifier that is null.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Analytics.Data
{
    [DataContract]
    public class DeviceIdentifiers
    {
        #region Accessors
        private string _android_id;
        [DataMember(Name = "android_id", EmitDefaultValue = false)]
        public string AndroidId
        {
            get { return _android_id; }
            set { _android_id = value; }
        }

        private string _serial;
        [DataMember(Name = "serial", EmitDefaultValue = false)]
        public string Serial
        {
            get { return _serial; }
            set { _serial = value; }
        }
        #endregion

        public DeviceIdentifiers()
        {

        }
    }
}
