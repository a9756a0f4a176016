/*
 * Holds one event reported by a fire device, as read from JSON. Raw fields for the dates,
 * category, class, group, object type and several flags are kept private and exposed through typed
 * properties. The address fields Cluster, Panel, Block, Point and Zone are nullable. The Is...
 * predicates classify an event's address by comparing Block and Point against fixed ranges.
 */
using Newtonsoft.Json;
using System;

namespace SellaNex.Data
{
    public class FireDeviceEvent
    {
        [JsonProperty(nameof(EventDate))]
        private string EventDateStr;

        [JsonProperty(nameof(EventLocalDate))]
        private string EventLocalDateStr;

        public string Id;
        public ulong DeviceId;
        public string Type;

        [JsonProperty(nameof(Category))]
        private string CategoryStr;

        public string Description;

        [JsonProperty(nameof(Class))]
        private int ClassInt;

        [JsonProperty(nameof(Register))]
        private int RegisterInt;

        [JsonProperty(nameof(Group))]
        private int GroupInt;

        public string Data;

        [JsonProperty(nameof(External))]
        private int ExternalInt;

        public uint? Cluster;
        public uint? Panel;
        public string PanelName;
        public uint? Block;
        public string BlockName;
        public uint? Point;
        public string PointName;
        public uint? Zone;
        public string ZoneName;

        /// <summary>
        /// A null in JSON maps to FireItem.UNDEFINED, and UNDEFINED is written back as null.
        /// </summary>
        [JsonProperty(nameof(ObjectType))]
        private int? ObjectTypeInt;

        public ulong? ObjectId;
        /// <summary>
        /// HasNotes and Signed are read as JSON booleans directly, unlike the integer-backed flags.
        /// </summary>
        public bool HasNotes;
        public bool Signed;
        public string DeviceName;
        public string AlertCategory;
        public string CustomerCompany;
        public string CustomerFirstname;
        public string CustomerLastname;
        public string CustomerPhone;
        public string CustomerMobile;

        [JsonProperty(nameof(Evac))]
        private int EvacInt;

        public int[] AudioZones;

        [JsonIgnore]
        public DateTime? EventDate
        {
            get => ExtensionMethods.FromCloudUTCTimeString(EventDateStr);
            set => EventDateStr = ExtensionMethods.ToCloudUTCTimeString(value);
        }

        [JsonIgnore]
        public DateTime? EventLocalDate
        {
            get => ExtensionMethods.FromCloudUTCTimeString(EventLocalDateStr);
            set => EventLocalDateStr = ExtensionMethods.ToCloudUTCTimeString(value);
        }

        [JsonIgnore]
        public WSDataCategory Category
        {
            // Parses the name ignoring case; null, empty or unparsable text yields
            // MAX_PANEL_EVENT_ID, which the setter turns back into null. Enum.TryParse also
            // accepts numeric strings, so "7" parses even without a matching name.
            get => !string.IsNullOrEmpty(CategoryStr) && Enum.TryParse(CategoryStr, true, out WSDataCategory value)
                ? value
                : WSDataCategory.MAX_PANEL_EVENT_ID;

            set => CategoryStr = value != WSDataCategory.MAX_PANEL_EVENT_ID ? value.ToString() : null;
        }

        [JsonIgnore]
        public EventClass Class
        {
            // A plain cast, so integers with no matching EventClass member pass through unchecked.
            get => (EventClass)ClassInt;
            set => ClassInt = (int)value;
        }

        [JsonIgnore]
        public bool Register
        {
            get => RegisterInt != 0;
            set => RegisterInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public FireEventGroup Group
        {
            get => (FireEventGroup)GroupInt;
            set => GroupInt = (int)value;
        }

        [JsonIgnore]
        public bool External
        {
            get => ExternalInt != 0;
            set => ExternalInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public FireItem ObjectType
        {
            get => ObjectTypeInt.HasValue ? (FireItem)ObjectTypeInt.Value : FireItem.UNDEFINED;
            set => ObjectTypeInt = value != FireItem.UNDEFINED ? (int)value : (int?)null;
        }

        [JsonIgnore]
        public bool Evac
        {
            get => EvacInt != 0;
            set => EvacInt = value ? 1 : 0;
        }

        /// <summary>
        /// Block is nullable, so with no Block every address predicate below is false; a Block of 5
        /// counts as a loop address.
        /// </summary>
        public bool IsLoopAddress => Block <= 15;
        public bool IsZoneAddress => Block == 244;
        public bool IsTimerAddress => Block == 241;
        public bool IsGroupAddress => Block == 242;
        public bool IsPanelAddress => Block >= 200 && Block <= 214;
        public bool IsExtinguisherAddress => Block >= 96 && Block <= 119;
        /// <summary>
        /// Both Point and Zone must equal 0xFFFF (65535); a null in either makes this false.
        /// </summary>
        public bool IsEntireLoop => Point == 0xFFFF && Zone == 0xFFFF;
        /// <summary>
        /// Dialer checks need a Block in the panel range 200 to 214 and a Point from 35 to 37; e.g.
        /// Block 201 with Point 36 is a fault dialer.
        /// </summary>
        public bool IsDialer => IsPanelAddress && Point >= 35 && Point <= 37;
        public bool IsAlarmDialer => IsPanelAddress && Point == 35;
        public bool IsFaultDialer => IsPanelAddress && Point == 36;
        public bool IsInfoDialer => IsPanelAddress && Point == 37;
        /// <summary>
        /// Within Block 96 to 119, Points 0, 2 and 3 select the plain, manual and automatic
        /// extinguisher; Point 1 matches none of them.
        /// </summary>
        public bool IsExtinguisher => IsExtinguisherAddress && Point == 0;
        public bool IsManualExtinguisher => IsExtinguisherAddress && Point == 2;
        public bool IsAutoExtinguisher => IsExtinguisherAddress && Point == 3;
    }
}
