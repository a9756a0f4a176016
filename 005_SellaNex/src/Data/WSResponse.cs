/*
 * Wraps one websocket push message made of a type tag, a timestamp and the event data. The tag and
 * the timestamp are stored as strings under their JSON names.
 */
using System;
using Newtonsoft.Json;

namespace SellaNex.Data
{
    /// <summary>
    /// Websocket response structure for a WSPush message
    /// </summary>
    public struct WSResponse
    {
        [JsonProperty("Type")]
        String typeStr;
        [JsonIgnore]
        public WSResponseType Type
        {
            // Stores the enum name, so only ALERT, EVENT and PONG read back as themselves. Any
            // other string, or null, reads as UNKNOWN.
            set
            {
                typeStr = value.ToString();
            }
            get
            {
                switch (typeStr)
                {
                    case "ALERT":
                        return WSResponseType.ALERT;
                    case "EVENT":
                        return WSResponseType.EVENT;
                    case "PONG":
                        return WSResponseType.PONG;
                    default:
                        return WSResponseType.UNKNOWN;
                }
            }
        }
        [JsonProperty("ts")]
        String ts;
        [JsonIgnore]
        public DateTime Timestamp
        {
            set
            {
                ts = value.ToCloudUTCTimeString();
            }
            // Needs ts to convert to a date, because .Value on an empty result throws
            // InvalidOperationException.
            get
            {
                return ts.FromCloudUTCTimeString().Value;
            }
        }
        /// <summary>
        /// Actual data, sorted by data category
        /// </summary>
        public WSData Data;
    }
}
