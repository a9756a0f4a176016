/*
 * Models a detector system as exchanged in JSON. FireSmokeSystem extends FireSmokeDetectorBase
 * with firmware, LAN, connection-time, live status and programming data, and the other classes
 * here are its nested parts. Raw JSON values sit in private int or string fields named through
 * JsonProperty. Public properties marked JsonIgnore convert them on each access: to bool (nonzero
 * is true), to an enum, to a DateTime through the cloud time-string helpers, or to a stream. Every
 * dotted JsonProperty name, such as "Config.Programming" or "flags.enabled", sits in a class
 * carrying JsonForNestedPathConverter; keep that pairing when moving such a field.
 */
using System;
using SellaNex.Data;
using Newtonsoft.Json;

namespace SellaNex.Data {
	[JsonConverter(typeof(JsonForNestedPathConverter))]
	public class FireSmokeSystem : FireSmokeDetectorBase {
		public string FwVersion;
		public string Language;
		public string Timezone;
		public uint? ConfigChecksum;
		public uint? LayoutChecksum;
		[JsonProperty("LANConnected")]
		private int _lanConnectedInt;
		public string LANIPAddress;
		/// <summary>
		/// ConnDateStr and DisconnDateStr keep the raw strings; ConnDate and DisconnDate parse or
		/// format them on every access, with nothing cached.
		/// </summary>
		[JsonProperty("ConnDate")]
		private string ConnDateStr;
		[JsonProperty("DisconnDate")]
		private string DisconnDateStr;
		public FSDStatus Status;
		[JsonProperty("Config.Programming")]
		public FSDSystemProgramming Programming;
		/// <summary>
		/// Two detector slots exist from construction. This matches the two-entry arrays in
		/// FSDSystemProgramming and FSDStatus and the Detector1Status and Detector2Status fields.
		/// </summary>
		public FSDDetectorInfo[] Detectors = new FSDDetectorInfo[2] {
			new FSDDetectorInfo(),
			new FSDDetectorInfo()
		};

		[JsonIgnore]
		public bool LANConnected {
			get => _lanConnectedInt != 0;
			set => _lanConnectedInt = value ? 1 : 0;
		}

		[JsonIgnore]
		public System.DateTime? ConnDate {
			get => ConnDateStr.FromCloudUTCTimeString();
			set => ConnDateStr = value.ToCloudUTCTimeString();
		}

		[JsonIgnore]
		public System.DateTime? DisconnDate {
			get => DisconnDateStr.FromCloudUTCTimeString();
			set => DisconnDateStr = value.ToCloudUTCTimeString();
		}
	}

	/// <summary>
	/// Identity data for one detector; UId is read from the JSON key "Id", and Enabled is true for
	/// any nonzero "Enabled" value.
	/// </summary>
	public class FSDDetectorInfo {
		[JsonProperty("Id")]
		public ulong UId;
		[JsonProperty("Enabled")]
		private int _enabledInt;
		public int LogicalAddress;
		public string PhysicalAddress;
		public string FwVersion;
		public string SerialNumber;
		public ulong? DevicePointId;
		[JsonIgnore]
		public bool Enabled {
			get => _enabledInt != 0;
			set => _enabledInt = value ? 1 : 0;
		}
	}

	/// <summary>
	/// Holds the programming block that FireSmokeSystem reads from "Config.Programming"; its keys
	/// are lowercase, unlike the system-level keys.
	/// </summary>
	public class FSDSystemProgramming {
		[JsonProperty("options")]
		public FSDSystemProgrammingOptions Options;
		[JsonProperty("header")]
		public FSDSystemProgrammingHeader Header;
		[JsonProperty("detector")]
		public FSDSystemProgrammingDetector[] Detectors = new FSDSystemProgrammingDetector[2] {
			new FSDSystemProgrammingDetector(),
			new FSDSystemProgrammingDetector()
		};
	}

	[JsonConverter(typeof(JsonForNestedPathConverter))]
	public class FSDSystemProgrammingOptions {
		[JsonProperty("fanRPM")]
		public int FanRPM;
		[JsonProperty("flags.auxSupply")]
		private int AuxSupplyInt;
		[JsonIgnore]
		public bool AuxSupply {
			get => AuxSupplyInt != 0;
			set => AuxSupplyInt = value ? 1 : 0;
		}
	}

	public class FSDSystemProgrammingHeader {
		/// <summary>
		/// PINs starts with two entries, so both indexes exist before any JSON is read.
		/// </summary>
		[JsonProperty("pin")]
		public string[] PINs = new[] { "", "" };
	}

	[JsonConverter(typeof(JsonForNestedPathConverter))]
	public class FSDSystemProgrammingDetector {
		[JsonProperty("flags.enabled")]
		private int _enabledInt;
		[JsonProperty("detectorLabel")]
		public string Label;
		[JsonProperty("customLabel")]
		public string CustomThresholdLabel;
		[JsonProperty("nomFlow")]
		public int NominalFlow;
		[JsonProperty("customThr")]
		public int CustomThreshold;
		[JsonProperty("warningThr")]
		public int WarningThreshold;
		[JsonProperty("lowFlowThr")]
		public int LowFlowThreshold;
		[JsonProperty("highFlowThr")]
		public int HighFlowThreshold;
		[JsonProperty("mDetector")]
		public int Sensitivity;
		/// <summary>
		/// Stored as ushort; the (ushort) cast in the Class setter keeps only enum numbers 0 to
		/// 65535 unchanged.
		/// </summary>
		[JsonProperty("class")]
		private ushort ClassInt;

		[JsonIgnore]
		public bool Enabled
		{
			get => _enabledInt != 0;
			set => _enabledInt = value ? 1 : 0;
		}

		[JsonIgnore]
		public FSD_DetectorClass Class
		{
			get => (FSD_DetectorClass)ClassInt;
			set => ClassInt = (ushort)value;
		}
	}

	/// <summary>
	/// Live readings for one detector; the raw "Status" int is exposed as FSD_DetectorStatus after
	/// narrowing.
	/// </summary>
	public class FSDDetectorRTStatus {
		[JsonProperty("Status")]
		private int _statusInt;
		public int AlarmThr;
		public int ScvPercent;
		public int BlueRatio;
		public int ContamPercent;
		public float Temperature;
		public float Flow;

		[JsonIgnore]
		public FSD_DetectorStatus Status {
			// Narrowed to the low 16 bits before the enum cast in the default unchecked context,
			// so a JSON 70000 reads as enum value 4464.
			get => (FSD_DetectorStatus)(ushort)_statusInt;
			set => _statusInt = (ushort)value;
		}
	}

	/// <summary>
	/// Snapshot of system status. Each private int holds a raw JSON code, and the matching property
	/// narrows it before casting to its enum: to byte for service mode and bypass details, to
	/// ushort for all the others. ADC levels, power readings, fan speed and per-detector readings
	/// are public fields taken as they are.
	/// </summary>
	public class FSDStatus {
		[JsonProperty("GeneralStatus")]
		private int _generalStatusInt;
		[JsonProperty("ServiceMode")]
		private int _serviceModeDetailInt;
		[JsonProperty("BypassDetails")]
		private int _detectorsBypassDetail;
		[JsonProperty("Detector1Status")]
		private int _detector1StatusInt;
		[JsonProperty("Detector2Status")]
		private int _detector2StatusInt;
		[JsonProperty("IO1Status")]
		private int _io1StatusInt;
		[JsonProperty("IO2Status")]
		private int _io2StatusInt;
		[JsonProperty("IO3Status")]
		private int _io3StatusInt;
		[JsonProperty("IO4Status")]
		private int _io4StatusInt;
		[JsonProperty("Relay1Status")]
		private int _relay1StatusInt;
		[JsonProperty("Relay2Status")]
		private int _relay2StatusInt;
		[JsonProperty("Relay3Status")]
		private int _relay3StatusInt;
		[JsonProperty("Relay4Status")]
		private int _relay4StatusInt;
		[JsonProperty("Relay5Status")]
		private int _relay5StatusInt;
		[JsonProperty("Relay6Status")]
		private int _relay6StatusInt;
		public int IO1ADCLevel;
		public int IO2ADCLevel;
		public int IO3ADCLevel;
		public int IO4ADCLevel;
		public double ADCLevelPrimaryPower;
		public double ADCLevelBackupPower;
		public int FanRPM;
		public FSDDetectorRTStatus[] Detectors = new FSDDetectorRTStatus[2] {
			new FSDDetectorRTStatus(),
			new FSDDetectorRTStatus()
		};

		[JsonIgnore]
		public FSD_GeneralStatus GeneralStatus
		{
			get => (FSD_GeneralStatus)(ushort)_generalStatusInt;
			set => _generalStatusInt = (ushort)value;
		}

		[JsonIgnore]
		public FSD_ServiceModeDetails ServiceModeDetails
		{
			// Only the low 8 bits count here: a JSON 300 reads as 44, and the setter narrows the
			// same way.
			get => (FSD_ServiceModeDetails)(byte)_serviceModeDetailInt;
			set => _serviceModeDetailInt = (byte)value;
		}

		[JsonIgnore]
		public FSD_DetectorsBypassDetails DetectorsBypassDetails
		{
			get => (FSD_DetectorsBypassDetails)(byte)_detectorsBypassDetail;
			set => _detectorsBypassDetail = (byte)value;
		}

		[JsonIgnore]
		public FSD_DetectorStatus Detector1Status
		{
			get => (FSD_DetectorStatus)(ushort)_detector1StatusInt;
			set => _detector1StatusInt = (ushort)value;
		}

		[JsonIgnore]
		public FSD_DetectorStatus Detector2Status
		{
			get => (FSD_DetectorStatus)(ushort)_detector2StatusInt;
			set => _detector2StatusInt = (ushort)value;
		}

		[JsonIgnore]
		public FSD_IORelayStatus IO1Status
		{
			get => (FSD_IORelayStatus)(ushort)_io1StatusInt;
			set => _io1StatusInt = (ushort)value;
		}

		[JsonIgnore]
		public FSD_IORelayStatus IO2Status
		{
			get => (FSD_IORelayStatus)(ushort)_io2StatusInt;
			set => _io2StatusInt = (ushort)value;
		}

		[JsonIgnore]
		public FSD_IORelayStatus IO3Status
		{
			get => (FSD_IORelayStatus)(ushort)_io3StatusInt;
			set => _io3StatusInt = (ushort)value;
		}

		[JsonIgnore]
		public FSD_IORelayStatus IO4Status
		{
			get => (FSD_IORelayStatus)(ushort)_io4StatusInt;
			set => _io4StatusInt = (ushort)value;
		}

		[JsonIgnore]
		public FSD_IORelayStatus Relay1Status
		{
			get => (FSD_IORelayStatus)(ushort)_relay1StatusInt;
			set => _relay1StatusInt = (ushort)value;
		}

		[JsonIgnore]
		public FSD_IORelayStatus Relay2Status
		{
			get => (FSD_IORelayStatus)(ushort)_relay2StatusInt;
			set => _relay2StatusInt = (ushort)value;
		}

		[JsonIgnore]
		public FSD_IORelayStatus Relay3Status
		{
			get => (FSD_IORelayStatus)(ushort)_relay3StatusInt;
			set => _relay3StatusInt = (ushort)value;
		}

		[JsonIgnore]
		public FSD_IORelayStatus Relay4Status
		{
			get => (FSD_IORelayStatus)(ushort)_relay4StatusInt;
			set => _relay4StatusInt = (ushort)value;
		}

		[JsonIgnore]
		public FSD_IORelayStatus Relay5Status
		{
			get => (FSD_IORelayStatus)(ushort)_relay5StatusInt;
			set => _relay5StatusInt = (ushort)value;
		}

		[JsonIgnore]
		public FSD_IORelayStatus Relay6Status
		{
			get => (FSD_IORelayStatus)(ushort)_relay6StatusInt;
			set => _relay6StatusInt = (ushort)value;
		}
	}

	/// <summary>
	/// One chunk of a data log: block and event counts, LastId and DataLen as sent, plus the
	/// payload kept as a Base64 string.
	/// </summary>
	public class FSDDatalogChunk
	{
		public uint NumBlocks;
		public uint NumEvents;
		public string LastId;
		public ulong DataLen;
		[JsonProperty("Data")]
		private string _dataStr;
		[JsonIgnore]
		public System.IO.Stream Data => _dataStr.Base64ToStream();
	}
}
