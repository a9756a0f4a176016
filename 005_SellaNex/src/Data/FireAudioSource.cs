/*
 * Models a fire audio source read from JSON. Four integer flags are exposed as booleans,
 * SellaNexHelper splits the packed UId, and CurrentState ranks fault, bypass and playing into one
 * state.
 */
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public class FireAudioSource
    {
        /// <summary>
        /// The JSON "Id" is the packed identifier; Id below extracts only the source number.
        /// </summary>
        [JsonProperty(nameof(Id))]
        public ulong UId;

        [JsonProperty(nameof(FaultStatus))]
        private int FaultStatusInt;

        [JsonProperty(nameof(Bypassed))]
        private int BypassedInt;

        [JsonProperty(nameof(Hidden))]
        private int HiddenInt;

        [JsonProperty(nameof(Playing))]
        private int PlayingInt;

        public string Name;

        public VolEq AudioSettings;

        public uint[] Zones;

        [JsonIgnore]
        public uint Id => SellaNexHelper.DecomposeAudioSourceUId(UId).source;

        [JsonIgnore]
        public bool FaultStatus
        {
            // Any nonzero JSON value reads as true; writing stores 1 or 0.
            get => FaultStatusInt != 0;
            set => FaultStatusInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public bool Bypassed
        {
            get => BypassedInt != 0;
            set => BypassedInt = value ? 1 : 0;
        }

        /// <summary>
        /// Hidden has no effect on CurrentState.
        /// </summary>
        [JsonIgnore]
        public bool Hidden
        {
            get => HiddenInt != 0;
            set => HiddenInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public bool Playing
        {
            get => PlayingInt != 0;
            set => PlayingInt = value ? 1 : 0;
        }

        public FireAudioItemState CurrentState
        {
            get
            {
                // Flags are checked in the order fault, bypass, playing, so a playing source that
                // is also bypassed reports BYPASSED.
                if (FaultStatus)
                    return FireAudioItemState.FAULT;

                if (Bypassed)
                    return FireAudioItemState.BYPASSED;

                if (Playing)
                    return FireAudioItemState.PLAYING;

                return FireAudioItemState.STANDBY;
            }
        }

        public (ulong device, uint channel, uint source) HierarchyIds => SellaNexHelper.DecomposeAudioSourceUId(UId);
    }
}
