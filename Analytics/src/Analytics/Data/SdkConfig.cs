/*
 * Server-supplied SDK settings: the "flush" integer and the "free_ui" flag.
 */
using System.Runtime.Serialization;

namespace Analytics.Data
{
    [DataContract]
    public class SdkConfig
    {
        [DataMember(Name = "flush")]
        public int Flush { get; set; }

        [DataMember(Name = "free_ui")]
        public bool FreeUi { get; set; }
    }
}
