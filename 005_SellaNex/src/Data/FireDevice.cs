/*
 * Describes a fire panel device read from JSON. Identity, model, location, network channel and
 * gateway fields are plain members, while six flags arrive as integers and two dates as strings,
 * each wrapped by a typed property. The type carries an Obsolete mark pointing to FireSystem.
 */
using Newtonsoft.Json;
using System;

namespace SellaNex.Data
{
    [Obsolete("Use FireSystem instead")]
    public class FireDevice
    {
        /// <summary>
        /// Each private ...Int field holds the JSON integer for the flag of the same name; the flag
        /// reads true for any nonzero value and writes back 1 or 0.
        /// </summary>
        [JsonProperty(nameof(Compliant))]
        private int CompliantInt;
        [JsonProperty(nameof(Hornet))]
        private int HornetInt;
        [JsonProperty(nameof(BlockUserBinding))]
        private int BlockUserBindingInt;
        [JsonProperty(nameof(InstReqPending))]
        private int InstReqPendingInt;
        [JsonProperty(nameof(Master))]
        private int MasterInt;
        [JsonProperty(nameof(Enabled))]
        private int EnabledInt;
        /// <summary>
        /// Dates are kept as cloud UTC strings and converted by ExtensionMethods on every get and
        /// set.
        /// </summary>
        [JsonProperty(nameof(EnrollDate))]
        private string EnrollDateStr;
        [JsonProperty(nameof(LastCommunicationDate))]
        private string LastCommunicationDateStr;

        public ulong Id;
        public string Name;
        public string SerialNumber;
        public string ModelFamily;
        public string ModelNumber;
        /// <summary>
        /// Nullable members such as PanelGateway, Lat and Lng stay null when the JSON omits them or
        /// sends null.
        /// </summary>
        public uint? PanelGateway;
        public string PanelGatewayName;
        public string Language;
        public string Timezone;
        public string CmdVersion;
        public int ControlledBy;
        public string Address;
        public float? Lat;
        public float? Lng;
        public int NetworkStatus;
        public string PrimaryChannel;
        public string PrimaryIPAddress;
        public string SecondaryChannel;
        public string SecondaryIPAddress;

        [JsonIgnore]
        public bool Compliant
        {
            get => CompliantInt != 0;
            set => CompliantInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public bool Hornet
        {
            get => HornetInt != 0;
            set => HornetInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public bool BlockUserBinding
        {
            get => BlockUserBindingInt != 0;
            set => BlockUserBindingInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public bool InstReqPending
        {
            get => InstReqPendingInt != 0;
            set => InstReqPendingInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public bool Master
        {
            get => MasterInt != 0;
            set => MasterInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public bool Enabled
        {
            get => EnabledInt != 0;
            set => EnabledInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public DateTime? EnrollDate
        {
            // The string is converted again on each read, so repeated reads repeat the parse.
            get => ExtensionMethods.FromCloudUTCTimeString(EnrollDateStr);
            set => EnrollDateStr = ExtensionMethods.ToCloudUTCTimeString(value);
        }

        [JsonIgnore]
        public DateTime? LastCommunicationDate
        {
            get => ExtensionMethods.FromCloudUTCTimeString(LastCommunicationDateStr);
            set => LastCommunicationDateStr = ExtensionMethods.ToCloudUTCTimeString(value);
        }
    }
}
