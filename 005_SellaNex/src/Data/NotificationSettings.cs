/*
 * Holds per-category notification switches as Json.NET maps them. Each category arrives as an int
 * under a lowercase key and is kept in a private field. A [JsonIgnore] bool property reads that
 * field as nonzero-is-true and writes 1 or 0.
 */
using Newtonsoft.Json;

namespace SellaNex.Data
{
    /// <summary>
    /// Thirteen categories are stored. A key absent from the input leaves its field at 0, so the
    /// matching property reads false.
    /// </summary>
    public class NotificationSettings
    {
        /// <summary>
        /// The lowercase JsonProperty strings are the keys written on output. Renaming a private
        /// field leaves the wire unchanged, but changing an attribute string does not.
        /// </summary>
        [JsonProperty("alarm")]
        private int AlarmInt;
        [JsonProperty("disable")]
        private int DisableInt;
        [JsonProperty("earlywarning")]
        private int EarlyWarningInt;
        [JsonProperty("fault")]
        private int FaultInt;
        [JsonProperty("generic")]
        private int GenericInt;
        [JsonProperty("management")]
        private int ManagementInt;
        [JsonProperty("supervisory")]
        private int SupervisoryInt;
        [JsonProperty("gas")]
        private int GasInt;
        [JsonProperty("info")]
        private int InfoInt;
        [JsonProperty("test")]
        private int TestInt;
        [JsonProperty("cloud")]
        private int CloudInt;
        [JsonProperty("calendar")]
        private int CalendarInt;
        /// <summary>
        /// A new category needs both a private int with its own JsonProperty key and a [JsonIgnore]
        /// bool wrapper. Without the attribute, Json.NET would neither read nor write the private
        /// field.
        /// </summary>
        [JsonProperty("evac")]
        private int EvacInt;

        /// <summary>
        /// Values other than 0 and 1 read true, so a stored 2 becomes 1 after a get-then-set round
        /// trip.
        /// </summary>
        [JsonIgnore]
        public bool Alarm
        {
            get
            {
                return AlarmInt != 0;
            }
            set
            {
                AlarmInt = value ? 1 : 0;
            }
        }
        /// <summary>
        /// Disable is an ordinary flag like the others. Nothing in this class makes it override the
        /// other switches.
        /// </summary>
        [JsonIgnore]
        public bool Disable
        {
            get
            {
                return DisableInt != 0;
            }
            set
            {
                DisableInt = value ? 1 : 0;
            }
        }
        [JsonIgnore]
        public bool EarlyWarning
        {
            get
            {
                return EarlyWarningInt != 0;
            }
            set
            {
                EarlyWarningInt = value ? 1 : 0;
            }
        }
        [JsonIgnore]
        public bool Fault
        {
            get
            {
                return FaultInt != 0;
            }
            set
            {
                FaultInt = value ? 1 : 0;
            }
        }
        [JsonIgnore]
        public bool Generic
        {
            get
            {
                return GenericInt != 0;
            }
            set
            {
                GenericInt = value ? 1 : 0;
            }
        }
        [JsonIgnore]
        public bool Management
        {
            get
            {
                return ManagementInt != 0;
            }
            set
            {
                ManagementInt = value ? 1 : 0;
            }
        }
        [JsonIgnore]
        public bool Supervisory
        {
            get
            {
                return SupervisoryInt != 0;
            }
            set
            {
                SupervisoryInt = value ? 1 : 0;
            }
        }
        [JsonIgnore]
        public bool Gas
        {
            get
            {
                return GasInt != 0;
            }
            set
            {
                GasInt = value ? 1 : 0;
            }
        }
        [JsonIgnore]
        public bool Info
        {
            get
            {
                return InfoInt != 0;
            }
            set
            {
                InfoInt = value ? 1 : 0;
            }
        }
        [JsonIgnore]
        public bool Test
        {
            get
            {
                return TestInt != 0;
            }
            set
            {
                TestInt = value ? 1 : 0;
            }
        }
        [JsonIgnore]
        public bool Cloud
        {
            get
            {
                return CloudInt != 0;
            }
            set
            {
                CloudInt = value ? 1 : 0;
            }
        }
        [JsonIgnore]
        public bool Calendar
        {
            get
            {
                return CalendarInt != 0;
            }
            set
            {
                CalendarInt = value ? 1 : 0;
            }
        }
        /// <summary>
        /// Evac, like every wrapper here, holds no state of its own. Its bool is recomputed from
        /// EvacInt on each read.
        /// </summary>
        [JsonIgnore]
        public bool Evac
        {
            get
            {
                return EvacInt != 0;
            }
            set
            {
                EvacInt = value ? 1 : 0;
            }
        }

    }
}
