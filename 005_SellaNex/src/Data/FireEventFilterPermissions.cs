/*
 * Maps a JSON object of per-event-type flags onto bool properties. Each flag is a private nullable
 * int that Newtonsoft.Json fills through its JsonProperty key. The matching public bool is marked
 * JsonIgnore, so only the int key appears in JSON. A getter returns true for any nonzero value,
 * and false for zero or for a key that was missing or null. A setter stores exactly 1 or 0, so a
 * raw value such as 2 stays as read only until its property is written.
 */
using Newtonsoft.Json;

namespace SellaNex.Data {
	public class FireEventFilterPermissions {
		/// <summary>
		/// Null here means the key was absent or null in the JSON; GetValueOrDefault turns that
		/// into 0, so the property reads false.
		/// </summary>
		[JsonProperty("ALARM")]
		private int? AlarmInt;
		[JsonProperty("FAULT")]
		private int? FaultInt;
		[JsonProperty("INFO")]
		private int? InfoInt;
		[JsonProperty("SUPERVISORY")]
		private int? SupervisoryInt;
		[JsonProperty("TEST")]
		private int? TestInt;
		[JsonProperty("DISABLE")]
		private int? DisableInt;
		[JsonProperty("GAS")]
		private int? GasInt;
		[JsonProperty("EARLYWARNING")]
		private int? EarlyWarningInt;
		[JsonProperty("GENERIC")]
		private int? GenericInt;
		[JsonProperty("EVAC")]
		private int? EvacInt;
		[JsonProperty("COMMAND")]
		private int? CommandInt;
		[JsonProperty("EXTRACLUSTER")]
		private int? ExtraClusterInt;

		[JsonIgnore]
		public bool Alarm {
			get => AlarmInt.GetValueOrDefault() != 0;
			set => AlarmInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool Fault {
			get => FaultInt.GetValueOrDefault() != 0;
			set => FaultInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool Monitor {
			// Monitor is backed by the "INFO" key; no "MONITOR" key is read or written.
			get => InfoInt.GetValueOrDefault() != 0;
			set => InfoInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool Supervisory {
			get => SupervisoryInt.GetValueOrDefault() != 0;
			set => SupervisoryInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool Test {
			get => TestInt.GetValueOrDefault() != 0;
			set => TestInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool Disable {
			get => DisableInt.GetValueOrDefault() != 0;
			set => DisableInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool Gas {
			get => GasInt.GetValueOrDefault() != 0;
			set => GasInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool EarlyWarning {
			get => EarlyWarningInt.GetValueOrDefault() != 0;
			set => EarlyWarningInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool Generic {
			get => GenericInt.GetValueOrDefault() != 0;
			set => GenericInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool Evac {
			get => EvacInt.GetValueOrDefault() != 0;
			set => EvacInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool Command {
			get => CommandInt.GetValueOrDefault() != 0;
			set => CommandInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool ExtraCluster {
			get => ExtraClusterInt.GetValueOrDefault() != 0;
			set => ExtraClusterInt = value ? 1 : 0;
		}
	}
}
