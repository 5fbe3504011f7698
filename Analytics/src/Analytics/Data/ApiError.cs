/*
 * Data-contract model for an API error, filled from the "type" and "message" keys.
 */
using System.Runtime.Serialization;

namespace Analytics.Data
{
    [DataContract]
    public class ApiError
    {

        [DataMember(Name = "type")]
        public string Type { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }

        /// <summary>
        /// Error type value that callers can compare against Type.
        /// </summary>
        public static string InvalidApiKey = "invalid_api_key";
    }
}
