/*
 * Holds one report record as Json.NET maps it. The dates and the read-only flag stay in private
 * fields in their wire form (strings and an int). [JsonIgnore] properties convert them to
 * DateTime? and bool on each get and set, so each value is serialized once, under its wire name.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SellaNex.Data
{
    public class GenericReport
    {
        public ulong Id;
        [JsonProperty("CreatedAt")]
        private string CreatedAtStr;
        public ulong UserId;
        [JsonProperty("Type")]
        private string Type;
        [JsonProperty("SubType")]
        private string SubType;
        public ulong? LinkedItemId;
        [JsonProperty("CreationDate")]
        private string CreationDateStr;
        [JsonProperty("Readonly")]
        private int ReadonlyInt;
        public string Name;
        public string Description;
        public JObject Data;

        [JsonIgnore]
        public DateTime? CreatedAt
        {
            get
            {
                return CreatedAtStr.FromCloudUTCTimeString();
            }
            set
            {
                CreatedAtStr = value.ToCloudUTCTimeString();
            }
        }

        public ReportType ReportType
        {
            // This value is derived on every read from the private Type and SubType strings.
            // Nothing stores it, and it has no setter.
            get => (Type, SubType).ToReportType();
        }

        [JsonIgnore]
        public DateTime? CreationDate
        {
            get
            {
                return CreationDateStr.FromCloudUTCTimeString();
            }
            set
            {
                CreationDateStr = value.ToCloudUTCTimeString();
            }
        }

        [JsonIgnore]
        public bool Readonly
        {
            get
            {
                return ReadonlyInt != 0;
            }
            set
            {
                ReadonlyInt = value ? 1 : 0;
            }
        }
    }
}
