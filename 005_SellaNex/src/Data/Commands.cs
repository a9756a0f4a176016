/*
 * Holds two permission sets bound to JSON by upper-case keys: one filters events by category, one
 * selects alarm and fault override. Each flag is an int? field starting at 0, with a bool wrapper
 * that reads nonzero as true and writes 0 or 1; FireSystemPermissions holds one instance of each.
 */
using Newtonsoft.Json;

namespace SellaNex.Data
{
    /// <summary>
    /// Filtri trasmissione eventi
    /// </summary>
    public class FireEventFilterPermissions
    {
        [JsonIgnore]
        public bool AllEvents { get { return AllEventsInt != 0; } set { AllEventsInt = value ? 1 : 0; } }
        /// <summary>
        /// Starts at 0, so a missing "ALL" key reads false. The getter compares the nullable
        /// directly, and in C# null != 0 is true, so an explicit JSON null reads as true, unlike
        /// FireSystemPermissions, which uses GetValueOrDefault.
        /// </summary>
        [JsonProperty("ALL")] int? AllEventsInt = 0;

        [JsonIgnore]
        public bool AlarmEvents { get { return AlarmEventsInt != 0; } set { AlarmEventsInt = value ? 1 : 0; } }
        [JsonProperty("ALARM")] int? AlarmEventsInt = 0;

        [JsonIgnore]
        public bool FaultEvents { get { return FaultEventsInt != 0; } set { FaultEventsInt = value ? 1 : 0; } }
        [JsonProperty("FAULT")] int? FaultEventsInt = 0;

        [JsonIgnore]
        public bool TestEvents { get { return TestEventsInt != 0; } set { TestEventsInt = value ? 1 : 0; } }
        [JsonProperty("TEST")] int? TestEventsInt = 0;

        [JsonIgnore]
        public bool DisableEvents { get { return DisableEventsInt != 0; } set { DisableEventsInt = value ? 1 : 0; } }
        [JsonProperty("DISABLE")] int? DisableEventsInt = 0;

        [JsonIgnore]
        public bool SupervisionEvents { get { return SupervisionEventsInt != 0; } set { SupervisionEventsInt = value ? 1 : 0; } }
        [JsonProperty("SUPER")] int? SupervisionEventsInt = 0;

        [JsonIgnore]
        public bool GasEvents { get { return GasEventsInt != 0; } set { GasEventsInt = value ? 1 : 0; } }
        [JsonProperty("GAS")] int? GasEventsInt = 0;

        [JsonIgnore]
        public bool EarlyWarningEvents { get { return EarlyWarningEventsInt != 0; } set { EarlyWarningEventsInt = value ? 1 : 0; } }
        [JsonProperty("EARLY")] int? EarlyWarningEventsInt = 0;

        [JsonIgnore]
        public bool InfoEvents { get { return InfoEventsInt != 0; } set { InfoEventsInt = value ? 1 : 0; } }
        [JsonProperty("INFO")] int? InfoEventsInt = 0;
    }

    /// <summary>
    /// Filtri riscrittura eventi
    /// </summary>
    public class FireEventOverridePermissions
    {
        [JsonIgnore]
        public bool AlarmEvents { get { return AlarmEventsInt != 0; } set { AlarmEventsInt = value ? 1 : 0; } }
        /// <summary>
        /// Same int? pattern as the event filter: a missing key reads false, while an explicit JSON
        /// null reads true.
        /// </summary>
        [JsonProperty("OAlarm")] int? AlarmEventsInt = 0;

        [JsonIgnore]
        public bool FaultEvents { get { return FaultEventsInt != 0; } set { FaultEventsInt = value ? 1 : 0; } }
        [JsonProperty("OFault")] int? FaultEventsInt = 0;
    }
}
