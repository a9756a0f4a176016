/*
 * Holds one calendar event in the form Json.NET reads and writes. Dates and flags are kept as
 * private string and int fields, named on the wire by JsonProperty. Public JsonIgnore properties
 * convert those fields to DateTime?, bool and CalendarRepeatInterval on every access. Nothing is
 * cached, so each getter re-parses the stored value and each setter overwrites it at once.
 */
using System;
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public struct CalendarEvent
    {
        //Base properties
        public ulong? Id;

        /// <summary>
        /// The attribute puts this private field in JSON under the key CreatedAt. The CreatedAt
        /// wrapper below is JsonIgnore, so the key is written only once.
        /// </summary>
        [JsonProperty("CreatedAt")] private string CreatedAtStr;

        [JsonProperty("ModifiedAt")] private string ModifiedAtStr;

        //Other properties
        public ulong DeviceId;

        [JsonProperty("AllDay")] private int AllDayInt;
        [JsonProperty("StartDate")] private string StartDateStr;
        [JsonProperty("EndDate")] private string EndDateStr;
        [JsonProperty("RepeatInterval")] private int RepeatIntervalInt;
        public int Notification;
        public string Title;
        public string Description;
        public string TextColor;
        public string BackgroundColor;
        public string BorderColor;
        [JsonProperty("AttachReport")] private int AttachReportInt;
        public string Timezone;
        public ulong AdminId;
        public ulong OwnerId;

        [JsonProperty("Shared")] private int SharedInt;

        //Getters and Setters
        public ulong CalendarEventId
        {
            // A null Id, as in a default struct, reads as 0. Setting any value, 0 included, makes
            // Id non-null.
            get => Id ?? 0;
            set => Id = value;
        }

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
            set => ModifiedAtStr = value.ToCloudUTCTimeString();
        }

        [JsonIgnore]
        public bool AllDay
        {
            // Any non-zero stored value reads as true, so 2 gives true. Writing back stores
            // exactly 1 or 0.
            get => AllDayInt != 0;
            set => AllDayInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public DateTime? StartDate
        {
            get => StartDateStr.FromCloudUTCTimeString();
            set => StartDateStr = value.ToCloudUTCTimeString();
        }

        [JsonIgnore]
        public DateTime? EndDate
        {
            get => EndDateStr.FromCloudUTCTimeString();
            set => EndDateStr = value.ToCloudUTCTimeString();
        }

        [JsonIgnore]
        public CalendarRepeatInterval RepeatInterval
        {
            // This is a plain cast, so a stored number that the enum does not define passes
            // through unchecked.
            get => (CalendarRepeatInterval) RepeatIntervalInt;
            set => RepeatIntervalInt = (int) value;
        }

        [JsonIgnore]
        public bool AttachReport
        {
            get => AttachReportInt != 0;
            set => AttachReportInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public bool Shared
        {
            get => SharedInt != 0;
            set => SharedInt = value ? 1 : 0;
        }
    }
}
