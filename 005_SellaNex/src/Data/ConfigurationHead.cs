/*
 * Has the same serialized fields as Configuration, minus Id and plus a private Url field.
 * Timestamps stay strings, and Shared, Drive and UserVisible stay ints. JsonIgnore wrappers
 * convert them on every access.
 */
using System;
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public struct ConfigurationHead
    {
        //Base properties
        [JsonProperty("CreatedAt")] private string CreatedAtStr;

        [JsonProperty("ModifiedAt")] private string ModifiedAtStr;

        public string Path;
        public string Name;
        public string Info;
        public uint DataLength;

        [JsonProperty("Shared")] private int SharedInt;

        //Other properties
        public ulong DeviceId;
        private string Url;

        [JsonProperty("Drive")] private int DriveInt;

        /// <summary>
        /// The wire key is UserVisible. The IsVisibleBySupervisors wrapper reads it only as zero
        /// versus non-zero.
        /// </summary>
        [JsonProperty("UserVisible")] private int IsVisibleBySupervisorsInt;

        //Getters and Setters

        //See JsonPropertyAttribute for each:
        [JsonIgnore]
        public DateTime? CreatedAt
        {
            get => CreatedAtStr.FromCloudUTCTimeString();
            set => CreatedAtStr = value.ToCloudUTCTimeString();
        }

        [JsonIgnore]
        public DateTime? ModifiedAt
        {
            get => ModifiedAtStr.FromCloudUTCTimeString();
            // Assigning a value replaces the stored string, so the next read parses what this
            // setter produced.
            set => ModifiedAtStr = value.ToCloudUTCTimeString();
        }

        [JsonIgnore]
        public bool Shared
        {
            get => SharedInt != 0;
            set => SharedInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public bool Drive
        {
            get => DriveInt != 0;
            // A stored 0 reads false and anything else reads true. Assigning writes back exactly 1
            // or 0.
            set => DriveInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public bool IsVisibleBySupervisors
        {
            get => IsVisibleBySupervisorsInt != 0;
            set => IsVisibleBySupervisorsInt = value ? 1 : 0;
        }
    }
}
