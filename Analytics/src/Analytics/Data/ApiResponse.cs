/*
 * Top-level API response model: "extras" carries config, acks, feed and slideup data, and "result"
 * carries any error.
 */
using System.Runtime.Serialization;

namespace Analytics.Data
{
    [DataContract]
    public class ApiResponse
    {
        public ApiResponse()
        {
        }

        [DataMember(Name = "extras")]
        public ResponseExtras Extras { get; set; }

        [DataMember(Name = "result")]
        public ResultContainer Result { get; set; }
    }
}
