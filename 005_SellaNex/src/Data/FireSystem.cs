/*
 * Describes one fire system: a FireControlPanelBase with its panels, cameras, audio zones and
 * sectors, plus connection, location and command capability data read from JSON. Nullable private
 * fields record whether a value was present at all. The public properties turn null into 0 or
 * false, while HasReadCfgError reads the raw nullables to tell a missing value from a zero.
 * Command capabilities come from bits of CmdFlags, and status and functionalities are 16-bit
 * fields cast to enums.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public class FireSystem : FireControlPanelBase
    {
        public string Address;
        [JsonProperty("BlockUserBinding")]
        private int? BlockUserBindingInt;
        /// <summary>
        /// Null or 0 reads false and any other value reads true; the setter stores 1 or 0.
        /// </summary>
        [JsonIgnore]
        public bool BlockUserBinding { get { return (BlockUserBindingInt ?? 0) == 0 ? false : true; } set { BlockUserBindingInt = value ? 1 : 0; } }
        [JsonProperty("CmdVersion")]
        private int? CmdVersionNullable;

        [JsonIgnore]
        public int CmdVersion { get { return CmdVersionNullable ?? 0; } set { CmdVersionNullable = value; } }

        public byte CmdFlags;
        /// <summary>
        /// HasMaps depends only on MapChecksum being nonzero.
        /// </summary>
        public bool HasMaps { get { return MapChecksum != 0; } }
        /// <summary>
        /// CmdFlags bits 0 to 6 mark reset, silence, exclude, test, dialer exclusion, extinguisher
        /// exclusion and activation, in that order; 0x05 gives CanReset and CanExclude.
        /// </summary>
        public bool CanReset { get { return (CmdFlags & 0x01) == 1; } }
        public bool CanSilence { get { return ((CmdFlags >> 1) & 0x01) == 1; } }
        public bool CanExclude { get { return ((CmdFlags >> 2) & 0x01) == 1; } }
        public bool CanTest { get { return ((CmdFlags >> 3) & 0x01) == 1; } }
        public bool CanExcludeDialer { get { return ((CmdFlags >> 4) & 0x01) == 1; } }
        public bool CanExcludeExtinguisher { get { return ((CmdFlags >> 5) & 0x01) == 1; } }
        public bool CanActivate { get { return ((CmdFlags >> 6) & 0x01) == 1; } }

        public int? ControlledBy;

        public string Distributor;

        [JsonProperty("Enabled")]
        private int? EnabledInt;
        [JsonIgnore]
        public bool Enabled { get { return (EnabledInt ?? 0) == 0 ? false : true; } set { EnabledInt = value ? 1 : 0; } }

        [JsonProperty("Favorite")]
        private int? FavoriteInt;
        [JsonIgnore]
        public bool Favorite { get { return (FavoriteInt ?? 0) == 0 ? false : true; } set { FavoriteInt = value ? 1 : 0; } }

        [JsonProperty("InstReqPending")]
        private int? InstReqPendingInt;
        [JsonIgnore]
        public bool InstReqPending { get { return (InstReqPendingInt ?? 0) == 0 ? false : true; } set { InstReqPendingInt = value ? 1 : 0; } }

        public string Language;

        [JsonProperty("LastCommunicationDate")]
        private string LastCommunicationDateStr;
        /// <summary>
        /// The date is kept as a string in the JSON and converted on every get and set by the
        /// FromCloudUTCTimeString and ToCloudUTCTimeString extensions.
        /// </summary>
        [JsonIgnore]
        public DateTime? LastCommunicationDate { get { return LastCommunicationDateStr.FromCloudUTCTimeString(); } set { LastCommunicationDateStr = value.ToCloudUTCTimeString(); } }

        [JsonProperty("LastReportDate")]
        private string LastReportDateStr;
        [JsonIgnore]
        public DateTime? LastReportDate { get { return LastReportDateStr.FromCloudUTCTimeString(); } set { LastReportDateStr = value.ToCloudUTCTimeString(); } }

        public double Lat;

        public double Lng;

        public string MaintEventDescription;

        [JsonProperty("PanelGwId")]
        private ulong? PanelGwIdNullable;
        /// <summary>
        /// Reads 0 when the id was absent; HasReadCfgError checks the nullable field instead, since
        /// 0 here cannot show absence.
        /// </summary>
        [JsonIgnore]
        public ulong PanelGwId { get { return PanelGwIdNullable ?? 0; } set { PanelGwIdNullable = value; } }

        [JsonProperty("PanelAudioGwId")]
        private ulong? PanelAudioGwIdNullable;
        [JsonIgnore]
        public ulong PanelAudioGwId { get { return PanelAudioGwIdNullable ?? 0; } set { PanelAudioGwIdNullable = value; } }

        public string PrimaryChannel;

        public string PrimaryIpAddress;

        public string SecondaryChannel;

        public string SecondaryIpAddress;

        public string Timezone;

        public ulong MapChecksum;

        /// <summary>
        /// Permissions and Cameras start non-null, unlike Panels, AudioZones and AudioSectors,
        /// which stay null if not filled.
        /// </summary>
        public FireSystemPermissions Permissions = new FireSystemPermissions();

        public FirePanel[] Panels;
        public List<FireCamera> Cameras = new List<FireCamera>();

        [JsonProperty("Status")]
        private UInt16 StatusInt;

        [JsonProperty("RemoteAudioSetting")]
        private int? RemoteAudioSettingInt;
        [JsonIgnore]
        public bool RemoteAudioSetting { get { return (RemoteAudioSettingInt ?? 0) == 0 ? false : true; } set { RemoteAudioSettingInt = value ? 1 : 0; } }

        [JsonProperty("Functionalities")]
        private UInt16 FunctionalitiesInt;

        /// <summary>
        /// Status and Functionalities store their enums in the 16-bit fields above and cast on each
        /// read and write.
        /// </summary>
        [JsonIgnore]
        public DeviceStatus Status { get { return (DeviceStatus)StatusInt; } set { StatusInt = (UInt16)value; } }

        [JsonIgnore]
        public FireFunctionalities Functionalities { get { return (FireFunctionalities)FunctionalitiesInt; } set { FunctionalitiesInt = (UInt16)value; } }
        
        /// <summary>
        /// True when neither gateway id was present or the command version was missing. Setting any
        /// of the three properties fills its nullable field, so a set value takes that part out of
        /// the test.
        /// </summary>
        public bool HasReadCfgError { get { return (PanelGwIdNullable == null && PanelAudioGwIdNullable == null) || CmdVersionNullable == null; } }
        /// <summary>
        /// Hornet and Idanet are not declared here and so come from the base class; either one
        /// makes the system a cluster.
        /// </summary>
        public bool IsCluster { get { return Hornet || Idanet; } }
        
        public FireAudioZone[] AudioZones;
        public FireAudioSector[] AudioSectors;
    }
}
