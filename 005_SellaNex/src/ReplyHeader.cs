using Newtonsoft.Json;
using System;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace SellaNex
{
    /// <summary>
    /// Common reply header from the control panel
    /// </summary>
    public struct ReplyHeader
    {
        [JsonProperty("Status")]
        public uint Status { readonly get; private set; }
        [JsonIgnore]
        public ErrorCode StatusCode => (ErrorCode)(Status & 0xffff);
        [JsonIgnore]
        public bool Successful => this.StatusCode == ErrorCode.NOERROR;
        [JsonProperty("ErrMsg")]
        public string ErrMsg { readonly get; private set;  }
        [JsonProperty("ts")] 
        private string ts;
        [JsonIgnore]
        public DateTime Timestamp 
        { 
            get
            { 
                // Throws if ts is missing or malformed; RoundtripKind keeps the UTC marker so
                // ToLocalTime converts correctly.
                return DateTime.Parse(this.ts, null, DateTimeStyles.RoundtripKind).ToLocalTime();
            }
            set 
            {
                ts = value.ToCloudUTCTimeString();
            }
        }

        /// <summary>
        /// Construct a header from the specified REST API method call result
        /// </summary>
        /// <param name="jobject">Result of API call</param>
        /// <returns>Parsed reply header</returns>
        public static ReplyHeader ConstructReplyHeader(JObject jobject) 
        {
            // Round-trips through JSON text so the attributes above drive mapping, including the
            // private ts field.
            string s = jobject.ToString(Formatting.None);
            return JsonConvert.DeserializeObject<ReplyHeader>(s);
        }

        /// <summary>
        /// Lets a header be tested directly in a condition, true only when the code is NOERROR.
        /// </summary>
        public static implicit operator bool(ReplyHeader header) => header.Successful;
    }
}
