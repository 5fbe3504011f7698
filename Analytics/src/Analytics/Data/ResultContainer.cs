/*
 * Wraps the "error" object of an API response result.
 */
using System.Runtime.Serialization;

namespace Analytics.Data
{
    [DataContract]
    public class ResultContainer
    {
        [DataMember(Name = "error")]
        public ApiError Error { get; set; }
    }
}
