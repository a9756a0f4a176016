/*
 * Maps a panel permission record from JSON: an Id, a Zones list and sixteen capability flags keyed
 * BYPASS, TEST, OUTPUT and so on. Each flag is a private nullable int filled by Newtonsoft.Json
 * through its JsonProperty name. A public bool marked JsonIgnore reads that int as true for any
 * nonzero value, and as false for zero, null or a missing key. Setting a bool stores exactly 1 or
 * 0, so a raw value such as 2 stays as read only until its property is written.
 */
using Newtonsoft.Json;

namespace SellaNex.Data
{
	public class FirePanelPermissions
	{
		/// <summary>
		/// Id has no JsonProperty, so it binds to a JSON key matching its own name.
		/// </summary>
		public ulong Id;
		[JsonProperty("BYPASS")]
		private int? CanBypassInt;
		[JsonProperty("TEST")]
		private int? CanTestInt;
		[JsonProperty("OUTPUT")]
		private int? CanOutputInt;
		[JsonProperty("DIALER")]
		private int? CanDialerInt;
		[JsonProperty("EXTINGUISHER")]
		private int? CanExtinguisherInt;
		[JsonProperty("TIMER_DISABLE")]
		private int? CanTimerDisableInt;
		[JsonProperty("TIMER_ACTIVATE")]
		private int? CanTimerActivateInt;
		[JsonProperty("GROUP_DISABLE")]
		private int? CanGroupDisableInt;
		[JsonProperty("GROUP_ACTIVATE")]
		private int? CanGroupActivateInt;
		[JsonProperty("AUDIOTIMER_DISABLE")]
		private int? CanAudioTimerDisableInt;
		[JsonProperty("AUDIOTIMER_ACTIVATE")]
		private int? CanAudioTimerActivateInt;
		[JsonProperty("AUDIOGROUP_DISABLE")]
		private int? CanAudioGroupDisableInt;
		[JsonProperty("AUDIOGROUP_ACTIVATE")]
		private int? CanAudioGroupActivateInt;
		[JsonProperty("AUDIOSOURCES")]
		private int? CanAudioSourcesInt;
		[JsonProperty("AUDIOIO")]
		private int? CanAudioIOInt;
		/// <summary>
		/// CanAllZones and Zones are independent; nothing in this class keeps them consistent, so
		/// CanAllZones can be true while Zones is non-empty.
		/// </summary>
		[JsonProperty("ALLZONES")]
		private int? CanAllZonesInt;
		/// <summary>
		/// Zones has no initializer, so it stays null until JSON or calling code supplies a list.
		/// </summary>
		public System.Collections.Generic.List<ulong> Zones;
		[JsonIgnore]
		public bool CanBypass {
			// Trace: with BYPASS absent the field is null, GetValueOrDefault gives 0, and
			// CanBypass is false; with BYPASS 3 it is true.
			get => CanBypassInt.GetValueOrDefault() != 0;
			set => CanBypassInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool CanTest {
			get => CanTestInt.GetValueOrDefault() != 0;
			set => CanTestInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool CanOutput {
			get => CanOutputInt.GetValueOrDefault() != 0;
			set => CanOutputInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool CanDialer {
			get => CanDialerInt.GetValueOrDefault() != 0;
			set => CanDialerInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool CanExtinguisher {
			get => CanExtinguisherInt.GetValueOrDefault() != 0;
			set => CanExtinguisherInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool CanTimerDisable {
			get => CanTimerDisableInt.GetValueOrDefault() != 0;
			set => CanTimerDisableInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool CanTimerActivate {
			get => CanTimerActivateInt.GetValueOrDefault() != 0;
			set => CanTimerActivateInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool CanGroupDisable
		{
			get => CanGroupDisableInt.GetValueOrDefault() != 0;
			set => CanGroupDisableInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool CanGroupActivate
		{
			get => CanGroupActivateInt.GetValueOrDefault() != 0;
			set => CanGroupActivateInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool CanAudioTimerDisable
		{
			get => CanAudioTimerDisableInt.GetValueOrDefault() != 0;
			set => CanAudioTimerDisableInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool CanAudioTimerActivate
		{
			get => CanAudioTimerActivateInt.GetValueOrDefault() != 0;
			set => CanAudioTimerActivateInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool CanAudioGroupDisable
		{
			get => CanAudioGroupDisableInt.GetValueOrDefault() != 0;
			set => CanAudioGroupDisableInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool CanAudioGroupActivate
		{
			get => CanAudioGroupActivateInt.GetValueOrDefault() != 0;
			set => CanAudioGroupActivateInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool CanAudioSources
		{
			get => CanAudioSourcesInt.GetValueOrDefault() != 0;
			set => CanAudioSourcesInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool CanAudioIO
		{
			get => CanAudioIOInt.GetValueOrDefault() != 0;
			set => CanAudioIOInt = value ? 1 : 0;
		}
		[JsonIgnore]
		public bool CanAllZones
		{
			get => CanAllZonesInt.GetValueOrDefault() != 0;
			set => CanAllZonesInt = value ? 1 : 0;
		}
	}
}
