/*
 * Holds a one-time password with its issue and expiry times. Both times are kept as strings under
 * the JSON names ts and expire, and the nullable DateTime properties convert through the cloud UTC
 * string helpers on every access.
 */
using System;
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public struct OTPData
    {
        public string OTP;
        [JsonProperty("ts")]
        string tsStr;
        [JsonIgnore]
        public DateTime? Timestamp
        {
            set
            {
                tsStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return tsStr.FromCloudUTCTimeString();
            }
        }
        [JsonProperty("expire")]
        string expireStr;
        [JsonIgnore]
        public DateTime? Expire
        {
            set
            {
                expireStr = value.ToCloudUTCTimeString();
            }
            get
            {
                return expireStr.FromCloudUTCTimeString();
            }
        }
    }
}
