/*
 * Carries one configuration record for Json.NET. Its timestamps are kept as strings and its three
 * flags as ints, in private JsonProperty fields. JsonIgnore wrappers convert these on every get
 * and set.
 */
using System;
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public struct Configuration
    {
        //Base properties
        public ulong Id;

        [JsonProperty("CreatedAt")] private string CreatedAtStr;
        [JsonProperty("ModifiedAt")] private string ModifiedAtStr;
        public string Path;
        public string Name;
        public string Info;
        public uint DataLength;
        [JsonProperty("Shared")] private int SharedInt;

        //Other properties
        public ulong DeviceId;
        [JsonProperty("Drive")] private int DriveInt;

        /// <summary>
        /// This field is read and written under the JSON key UserVisible, not under its own name or
        /// its wrapper's name.
        /// </summary>
        [JsonProperty("UserVisible")] private int IsVisibleBySupervisorsInt;

        //Getters and Setters

        //See JsonPropertyAttribute for each:
        [JsonIgnore]
        public DateTime? CreatedAt
        {
            // The date is parsed again from the stored string on each read.
            get => CreatedAtStr.FromCloudUTCTimeString();
            set => CreatedAtStr = value.ToCloudUTCTimeString();
        }

        [JsonIgnore]
        public DateTime? ModifiedAt
        {
            get => ModifiedAtStr.FromCloudUTCTimeString();
            set => ModifiedAtStr = value.ToCloudUTCTimeString();
        }

        [JsonIgnore]
        public bool Shared
        {
            // Non-zero means true, so a stored 5 reads as true. The setter only ever writes 1 or
            // 0.
            get => SharedInt != 0;
            set => SharedInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public bool Drive
        {
            get => DriveInt != 0;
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
