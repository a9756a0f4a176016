/*
 * Models a fire panel and its optional FPAM unit read from JSON, with zones, loops, groups,
 * timers, extinguishers and audio parts as child arrays. Raw integers sit in private serialized
 * fields and are exposed as booleans, enums and bit flags. The FPAM fields are nullable, so a
 * panel without one still loads, and their properties read missing values as 0. SellaNexHelper
 * splits the packed UId into Id and HierarchyIds.
 */
using System;
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public class FirePanel
    {
        [JsonProperty("Id")]
        public UInt64 UId;

        /// <summary>
        /// Id is the second part of the decomposed UId, recomputed on each read.
        /// </summary>
        [JsonIgnore]
        public UInt32 Id { get { return SellaNexHelper.DecomposePanelUId(UId).Item2; } }

        public string Name;
        public Int32 Type;
        /// <summary>
        /// Type doubles as a FireDeviceType code; any positive value counts as HasFPMCPU, while
        /// zero or a negative value does not.
        /// </summary>
        public bool HasFPMCPU { get { return Type > 0; } }
        public FireDeviceType FireDeviceType { get { return (FireDeviceType)Type; } }

        public Int32 Model;

        [JsonProperty("Offline")]
        private Int32 OfflineInt;
        /// <summary>
        /// Nonzero reads as true; setting writes 1 or 0.
        /// </summary>
        [JsonIgnore]
        public bool Offline { get { return OfflineInt == 0 ? false : true; } set { OfflineInt = value ? 1 : 0; } }
        public UInt32 DataCRC;
        public Int32 CmdVersion;
        public Int32 PrgMapVersion;
        public Int32 RtMapVersion;
        public Int32 StructVersion;
        public string Firma;
        public Int32 DiallerCallDisabled;
        /// <summary>
        /// DiallerCallDisabled is a bit set: bit 0 for alarm calls, bit 1 for fault calls and bit 2
        /// for other calls. Each setter ORs in or masks out only its own bit, so a value of 5 reads
        /// alarm and other calls as disabled, and clearing alarm calls then leaves 4.
        /// </summary>
        public bool AlarmCallsDisabled { get { return (DiallerCallDisabled & 0x0001) == 1; } set { DiallerCallDisabled = value ? DiallerCallDisabled | 0x0001 : DiallerCallDisabled & ~0x0001; } }
        public bool FaultCallsDisabled { get { return (DiallerCallDisabled & 0x0002) == 2; } set { DiallerCallDisabled = value ? DiallerCallDisabled | 0x0002 : DiallerCallDisabled & ~0x0002; } }
        public bool OtherCallsDisabled { get { return (DiallerCallDisabled & 0x0004) == 4; } set { DiallerCallDisabled = value ? DiallerCallDisabled | 0x0004 : DiallerCallDisabled & ~0x0004; } }

        public Int32 DiallerFaults;
        /// <summary>
        /// The mask 0xEA3F covers bits 0 to 5, 9, 11, 13, 14 and 15. These are the GSM, PSTN and
        /// GPRS faults, bits 3 to 5 with no property here, the failed alarm and fault calls, the
        /// SMS fault, the full queue and the supervision failure. The made and ok bits 0x0040,
        /// 0x0080, 0x0100, 0x0400 and 0x1000 are left out, so 0x0140 gives false while 0x0200 gives
        /// true.
        /// </summary>
        public bool DiallerHasFaults { get { return (DiallerFaults & 0xEA3F) != 0; } }
        /// <summary>
        /// As with the call flags, each of these setters changes only its own bit of DiallerFaults
        /// and keeps the rest.
        /// </summary>
        public bool FaultGSM { get { return (DiallerFaults & 0x0001) == 1; } set { DiallerFaults = value ? DiallerFaults | 0x0001 : DiallerFaults & ~0x0001; } }
        public bool FaultPSTN { get { return (DiallerFaults & 0x0002) == 2; } set { DiallerFaults = value ? DiallerFaults | 0x0002 : DiallerFaults & ~0x0002; } }
        public bool FaultGPRS { get { return (DiallerFaults & 0x0004) == 4; } set { DiallerFaults = value ? DiallerFaults | 0x0004 : DiallerFaults & ~0x0004; } }
        public bool AlarmCallMade { get { return (DiallerFaults & 0x0040) == 0x0040; } set { DiallerFaults = value ? DiallerFaults | 0x0040 : DiallerFaults & ~0x0040; } }
        public bool FaultCallMade { get { return (DiallerFaults & 0x0080) == 0x0080; } set { DiallerFaults = value ? DiallerFaults | 0x0080 : DiallerFaults & ~0x0080; } }
        public bool AlarmCallOk { get { return (DiallerFaults & 0x0100) == 0x0100; } set { DiallerFaults = value ? DiallerFaults | 0x0100 : DiallerFaults & ~0x0100; } }
        public bool AlarmCallFail { get { return (DiallerFaults & 0x0200) == 0x0200; } set { DiallerFaults = value ? DiallerFaults | 0x0200 : DiallerFaults & ~0x0200; } }
        public bool FaultCallOk { get { return (DiallerFaults & 0x0400) == 0x0400; } set { DiallerFaults = value ? DiallerFaults | 0x0400 : DiallerFaults & ~0x0400; } }
        public bool FaultCallFail { get { return (DiallerFaults & 0x0800) == 0x0800; } set { DiallerFaults = value ? DiallerFaults | 0x0800 : DiallerFaults & ~0x0800; } }
        public bool SmsOk { get { return (DiallerFaults & 0x1000) == 0x1000; } set { DiallerFaults = value ? DiallerFaults | 0x1000 : DiallerFaults & ~0x1000; } }
        public bool SmsFault { get { return (DiallerFaults & 0x2000) == 0x2000; } set { DiallerFaults = value ? DiallerFaults | 0x2000 : DiallerFaults & ~0x2000; } }
        public bool TelQueueFull { get { return (DiallerFaults & 0x4000) == 0x4000; } set { DiallerFaults = value ? DiallerFaults | 0x4000 : DiallerFaults & ~0x4000; } }
        public bool SupervisionFail { get { return (DiallerFaults & 0x8000) == 0x8000; } set { DiallerFaults = value ? DiallerFaults | 0x8000 : DiallerFaults & ~0x8000; } }

        public string FpamName;

        /// <summary>
        /// A FpamType missing from the JSON leaves this field null, which reads as 0, so HasFPAM is
        /// false; any set stores a non-null value.
        /// </summary>
        [JsonProperty("FpamType")]
        private Int32? FpamTypeNilInt;
        [JsonIgnore]
        public Int32 FpamType { get { return FpamTypeNilInt ?? 0; } set { FpamTypeNilInt = value; } }
        public bool HasFPAM { get { return FpamType > 0; } }
        public FireDeviceType FireFpamDeviceType { get { return (FireDeviceType)FpamType; } }

        [JsonProperty("FpamModel")]
        private Int32? FpamModelNilInt;
        [JsonIgnore]
        public Int32 FpamModel { get { return FpamModelNilInt ?? 0; } set { FpamModelNilInt = value; } }

        [JsonProperty("FpamOffline")]
        private Int32? FpamOfflineNilInt;
        /// <summary>
        /// Null and 0 both read as false; a set always stores 1 or 0.
        /// </summary>
        [JsonIgnore]
        public bool FpamOffline { get { return (FpamOfflineNilInt ?? 0) == 0 ? false : true; } set { FpamOfflineNilInt = value ? 1 : 0; } }

        [JsonProperty("FpamDataCRC")]
        private UInt32? FpamDataCRCNilUInt;
        [JsonIgnore]
        public UInt32 FpamDataCRC { get { return FpamDataCRCNilUInt ?? 0; } set { FpamDataCRCNilUInt = value; } }

        [JsonProperty("FpamCmdVersion")]
        private Int32? FpamCmdVersionNilInt;
        [JsonIgnore]
        public Int32 FpamCmdVersion { get { return FpamCmdVersionNilInt ?? 0; } set { FpamCmdVersionNilInt = value; } }

        [JsonProperty("FpamPrgMapVersion")]
        private Int32? FpamPrgMapVersionNilInt;
        [JsonIgnore]
        public Int32 FpamPrgMapVersion { get { return FpamPrgMapVersionNilInt ?? 0; } set { FpamPrgMapVersionNilInt = value; } }

        [JsonProperty("FpamRtMapVersion")]
        private Int32? FpamRtMapVersionNilInt;
        [JsonIgnore]
        public Int32 FpamRtMapVersion { get { return FpamRtMapVersionNilInt ?? 0; } set { FpamRtMapVersionNilInt = value; } }

        [JsonProperty("FpamStructVersion")]
        private Int32? FpamStructVersionNilInt;
        [JsonIgnore]
        public Int32 FpamStructVersion { get { return FpamStructVersionNilInt ?? 0; } set { FpamStructVersionNilInt = value; } }

        public string FpamFirma;
        
        /// <summary>
        /// Casts the serialized 16-bit StatusInt, declared below, to PanelStatus on read and back
        /// on write.
        /// </summary>
        [JsonIgnore]
        public PanelStatus Status { get { return (PanelStatus)StatusInt; } set { StatusInt = (UInt16)value; } }

        /// <summary>
        /// Net is a serialized byte in which bit 0 marks Idanet and bit 1 marks Hornet, so a value
        /// of 3 sets both.
        /// </summary>
        public bool Idanet { get { return ((Net & 0x01) == 1); } }
        public bool Hornet { get { return ((Net & 0x02) == 2); } }

        [JsonProperty("Status")]
        private UInt16 StatusInt;
        
        [JsonProperty("Net")]
        private System.Byte Net;

        /// <summary>
        /// A "2.5" string gives MapId 2 and ObjectId 5; null or empty gives null.
        /// </summary>
        [JsonIgnore]
        public MapObjId MapObj { get { if (!String.IsNullOrEmpty(MapObjStr)) return new MapObjId { MapId = Int32.Parse(MapObjStr.Split('.')[0]), ObjectId = Int32.Parse(MapObjStr.Split('.')[1]) }; return null; } }

        [JsonProperty("MapObj")]
        private string MapObjStr;

        /// <summary>
        /// These child arrays have no initializer, so they stay null when absent from the JSON.
        /// </summary>
        public FireZone[] Zones;
        public FireLoop[] Loops;
        public FireGroup[] Groups;
        public FireTimer[] Timers;
        public FireExtinguisher[] Extinguishers;
        public FireAudioGroup[] AudioGroups;
        public FireAudioTimer[] AudioTimers;
        public FireAudioAmp[] AudioAmps;
        public FireAudioSource[] AudioSources;

        /// <summary>
        /// Same decomposition as Id, returned whole: the first part is 64-bit and the second part
        /// is Id.
        /// </summary>
        public (UInt64, UInt32) HierarchyIds { get { return SellaNexHelper.DecomposePanelUId(UId); } }
    }
}
