/*
 * Describes a registered client. CreatedAt is serialized as the string field under the JSON name
 * CreatedAt and is converted to and from DateTime? on each access.
 */
using System;
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public struct RegisteredClientData
    {
        public UInt64 Id;
        public string ClientInfo;
        public string ClientName;
        [JsonProperty("CreatedAt")]
        string CreatedAtStr;
        [JsonIgnore]
        public DateTime? CreatedAt
        {
            set
            {
                CreatedAtStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return CreatedAtStr.FromCloudUTCTimeString();
            }
        }
    }
}
