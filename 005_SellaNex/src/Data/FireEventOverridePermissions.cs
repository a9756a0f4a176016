/*
 * Uses the same nullable-int pattern as FireEventFilterPermissions, limited to the ALARM, GAS and
 * EARLYWARNING keys; each bool is true only for a nonzero value.
 */
using Newtonsoft.Json;

namespace SellaNex.Data {
	public class FireEventOverridePermissions {
		[JsonProperty("ALARM")]
		private int? AlarmInt;
		[JsonProperty("GAS")]
		private int? GasInt;
		[JsonProperty("EARLYWARNING")]
		private int? EarlyWarningInt;

		[JsonIgnore]
		public bool Alarm {
			get => AlarmInt.GetValueOrDefault() != 0;
			set => AlarmInt = value ? 1 : 0;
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
	}
}
