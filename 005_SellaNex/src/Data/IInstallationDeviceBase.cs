/*
 * Defines the device records of an installation as Json.NET sees them. FireDeviceBase carries the
 * common fields, FireControlPanelBase adds nullable flags and a cluster id, FireSmokeDetectorBase
 * adds nothing, and IntrusionDevice stands alone with its own fields. Dates and flags are read
 * into private [JsonProperty] fields under their wire names. Public [JsonIgnore] properties turn
 * them into DateTime? through FromCloudUTCTimeString and ToCloudUTCTimeString, or into bool, where
 * nonzero is true and writing stores 1 or 0. Each wrapper converts on every access, so the private
 * field is the only state.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SellaNex.Data
{
    public class FireDeviceBase
    {
        public ulong Id;
        public string Name;
        public string AssignedName;
        public string ModelFamily;
        public string ModelNumber;
        public string SerialNumber;
        public int? NetworkStatus;
        [JsonProperty("EnrollDate")]
        private string EnrollDateStr;
        [JsonProperty("Master")]
        private int MasterInt;
        public ulong? CustomerId;
        /// <summary>
        /// These are six raw counters in a fixed order. The read-only properties below name each
        /// position, from counter_0 as TestCounter through counter_5 as EvacCounter.
        /// </summary>
        public uint counter_0, counter_1, counter_2, counter_3, counter_4, counter_5;

        /// <summary>
        /// This set-only alias stores a "DeviceId" key from the input into Id, so both "Id" and
        /// "DeviceId" fill the same field. With no getter, it is never written back out.
        /// </summary>
        [JsonProperty("DeviceId")]
        private ulong DeviceId
        {
            set { Id = value; }
        }

        /// <summary>
        /// A missing NetworkStatus is treated as 1, so a device with no status reads IsDead true
        /// and IsOnline false. Only status 4 is online, and other values such as 2 make both
        /// properties false.
        /// </summary>
        public bool IsOnline
        {
            get
            {
                return NetworkStatus.GetValueOrDefault(1) == 4;
            }
        }

        public bool IsDead
        {
            get
            {
                return NetworkStatus.GetValueOrDefault(1) == 1;
            }
        }

        [JsonIgnore]
        public DateTime? EnrollDate
        {
            get
            {
                return EnrollDateStr.FromCloudUTCTimeString();
            }
            set
            {
                EnrollDateStr = value.ToCloudUTCTimeString();
            }
        }

        [JsonIgnore]
        public bool Master
        {
            get
            {
                return MasterInt != 0;
            }
            set
            {
                MasterInt = value ? 1 : 0;
            }
        }

        /// <summary>
        /// These named getters have no [JsonIgnore], so Json.NET writes them alongside the
        /// counter_N fields on output. Being read-only, they are not filled on input.
        /// </summary>
        public uint TestCounter
        {
            get { return counter_0; }
        }
        public uint AlarmCounter
        {
            get { return counter_1; }
        }
        public uint FaultCounter
        {
            get { return counter_2; }
        }
        public uint MaintenanceCounter
        {
            get { return counter_3; }
        }
        public uint CloudCounter
        {
            get { return counter_4; }
        }
        public uint EvacCounter
        {
            get { return counter_5; }
        }
    }

    public class FireControlPanelBase : FireDeviceBase
    {
        /// <summary>
        /// The panel flags are nullable, so a missing key leaves null in the stored field rather
        /// than 0. The getters still read null as false through GetValueOrDefault.
        /// </summary>
        [JsonProperty("Hornet")]
        private int? HornetInt;
        [JsonProperty("Idanet")]
        private int? IdanetInt;
        public uint? ClusterId;

        [JsonIgnore]
        public bool Hornet
        {
            get { return HornetInt.GetValueOrDefault() != 0; }
            // Setting either flag always stores 1 or 0, so after any assignment the field is no
            // longer null.
            set { HornetInt = value ? 1 : 0; }
        }

        [JsonIgnore]
        public bool Idanet
        {
            get { return IdanetInt.GetValueOrDefault() != 0; }
            set { IdanetInt = value ? 1 : 0; }
        }
    }

    /// <summary>
    /// Adds no members. Installation uses it as the element type of its detector list FSD, kept
    /// apart from the panel list.
    /// </summary>
    public class FireSmokeDetectorBase : FireDeviceBase
    {

    }

    /// <summary>
    /// Unlike FireDeviceBase, this type maps only the "DeviceId" key to Id. NetworkStatus here is a
    /// plain int, so a missing status leaves 0 and there is no default of 1. Five flags and nine
    /// dates follow the same pattern of a private field behind a wrapper.
    /// </summary>
    public class IntrusionDevice
    {
        [JsonProperty("DeviceId")]
        public ulong Id;
        [JsonProperty("Compliant")]
        private int CompliantInt;
        public int TZOffset;
        public int ControlledBy;
        [JsonProperty("BlockUserBinding")]
        private int BlockUserBindingInt;
        [JsonProperty("InstReqPending")]
        private int InstReqPendingInt;
        [JsonProperty("Master")]
        private int MasterInt;
        [JsonProperty("Enabled")]
        private int EnabledInt;
        public int NetworkStatus;
        public ulong? CustomerId;
        /// <summary>
        /// Options and Faults are kept as raw ulong values with no typed wrapper.
        /// </summary>
        public ulong Options;
        public ulong Faults;
        public string Name;
        public string SerialNumber;
        public string ModelFamily;
        public string ModelNumber;
        public string FirmwareVersionMajor;
        public string FirmwareVersionMinor;
        public string Language;
        public string Distributor;
        public string CSS;
        [JsonProperty("EnrollDate")]
        private string EnrollDateStr;
        [JsonProperty("RefreshDate")]
        private string RefreshDateStr;
        public string Address;
        public string PrimaryChannel;
        public string PrimaryIPAddress;
        public string SecondaryChannel;
        public string SecondaryIPAddress;
        [JsonProperty("LastCommunicationDate")]
        private string LastCommunicationDateStr;
        /// <summary>
        /// Each event kind (alarm, fault, maintenance) has an optional id, a date, a local date and
        /// a description. The ids are nullable, so an absent event leaves them null.
        /// </summary>
        public uint? AlarmEventId;
        [JsonProperty("AlarmEventDate")]
        private string AlarmEventDateStr;
        [JsonProperty("AlarmEventLocalDate")]
        private string AlarmEventLocalDateStr;
        public string AlarmEventDescription;
        public uint? FaultEventId;
        [JsonProperty("FaultEventDate")]
        private string FaultEventDateStr;
        [JsonProperty("FaultEventLocalDate")]
        private string FaultEventLocalDateStr;
        public string FaultEventDescription;
        public uint? MaintEventId;
        [JsonProperty("MaintEventDate")]
        private string MaintEventDateStr;
        [JsonProperty("MaintEventLocalDate")]
        private string MaintEventLocalDateStr;
        public string MaintEventDescription;

        /// <summary>
        /// Any nonzero wire value, such as 2, reads true, but writing the property back stores 1. A
        /// read-then-write round trip can therefore change the serialized number.
        /// </summary>
        [JsonIgnore]
        public bool Compliant
        {
            get
            {
                return CompliantInt != 0;
            }
            set
            {
                CompliantInt = value ? 1 : 0;
            }
        }

        [JsonIgnore]
        public bool BlockUserBinding
        {
            get
            {
                return BlockUserBindingInt != 0;
            }
            set
            {
                BlockUserBindingInt = value ? 1 : 0;
            }
        }

        [JsonIgnore]
        public bool InstReqPending
        {
            get
            {
                return InstReqPendingInt != 0;
            }
            set
            {
                InstReqPendingInt = value ? 1 : 0;
            }
        }

        [JsonIgnore]
        public bool Master
        {
            get
            {
                return MasterInt != 0;
            }
            set
            {
                MasterInt = value ? 1 : 0;
            }
        }

        [JsonIgnore]
        public bool Enabled
        {
            get
            {
                return EnabledInt != 0;
            }
            set
            {
                EnabledInt = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Each date getter parses the stored string again on every read. The setter replaces the
        /// string, so the last assignment is what gets serialized.
        /// </summary>
        [JsonIgnore]
        public DateTime? EnrollDate
        {
            get
            {
                return EnrollDateStr.FromCloudUTCTimeString();
            }
            set
            {
                EnrollDateStr = value.ToCloudUTCTimeString();
            }
        }

        [JsonIgnore]
        public DateTime? RefreshDate
        {
            get
            {
                return RefreshDateStr.FromCloudUTCTimeString();
            }
            set
            {
                RefreshDateStr = value.ToCloudUTCTimeString();
            }
        }

        [JsonIgnore]
        public DateTime? LastCommunicationDate
        {
            get
            {
                return LastCommunicationDateStr.FromCloudUTCTimeString();
            }
            set
            {
                LastCommunicationDateStr = value.ToCloudUTCTimeString();
            }
        }

        [JsonIgnore]
        public DateTime? AlarmEventDate
        {
            get
            {
                return AlarmEventDateStr.FromCloudUTCTimeString();
            }
            set
            {
                AlarmEventDateStr = value.ToCloudUTCTimeString();
            }
        }

        [JsonIgnore]
        public DateTime? AlarmEventLocalDate
        {
            get
            {
                return AlarmEventLocalDateStr.FromCloudUTCTimeString();
            }
            set
            {
                AlarmEventLocalDateStr = value.ToCloudUTCTimeString();
            }
        }

        [JsonIgnore]
        public DateTime? FaultEventDate
        {
            get
            {
                return FaultEventDateStr.FromCloudUTCTimeString();
            }
            set
            {
                FaultEventDateStr = value.ToCloudUTCTimeString();
            }
        }

        [JsonIgnore]
        public DateTime? FaultEventLocalDate
        {
            get
            {
                return FaultEventLocalDateStr.FromCloudUTCTimeString();
            }
            set
            {
                FaultEventLocalDateStr = value.ToCloudUTCTimeString();
            }
        }

        [JsonIgnore]
        public DateTime? MaintEventDate
        {
            get
            {
                return MaintEventDateStr.FromCloudUTCTimeString();
            }
            set
            {
                MaintEventDateStr = value.ToCloudUTCTimeString();
            }
        }

        [JsonIgnore]
        public DateTime? MaintEventLocalDate
        {
            get
            {
                return MaintEventLocalDateStr.FromCloudUTCTimeString();
            }
            set
            {
                MaintEventLocalDateStr = value.ToCloudUTCTimeString();
            }
        }
    }
}
