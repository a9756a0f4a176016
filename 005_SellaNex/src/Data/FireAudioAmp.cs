/*
 * Models one amplifier of a fire audio system as read from JSON. Integer flags, a packed
 * identifier and a map reference string are stored raw and turned into booleans, hierarchy ids and
 * a MapObjId when read. SellaNexHelper splits the packed UId into device, channel and amp parts,
 * and Id keeps only the amp part. CurrentState ranks the flags into one state.
 */
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public class FireAudioAmp
    {
        [JsonProperty(nameof(LocalEnabled))]
        private int LocalEnabledInt;

        [JsonProperty(nameof(Configured))]
        private int ConfiguredInt;

        /// <summary>
        /// The JSON "Id" holds the packed identifier; Id below is only the amp number extracted
        /// from it.
        /// </summary>
        [JsonProperty(nameof(Id))]
        public ulong UId;
        public string Name;
        public AudioSetting AudioSettings;
        public int ZoneId;

        [JsonProperty(nameof(FaultStatus))]
        private int FaultStatusInt;

        [JsonProperty(nameof(Bypassed))]
        private int BypassedInt;

        [JsonProperty(nameof(HasCamera))]
        private int HasCameraInt;

        [JsonProperty(nameof(MapObj))]
        private string MapObjStr;

        [JsonIgnore]
        public uint Id => SellaNexHelper.DecomposeAudioAmpUId(UId).amp;

        [JsonIgnore]
        public bool LocalEnabled
        {
            get => LocalEnabledInt != 0;
            set => LocalEnabledInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public bool Configured
        {
            get => ConfiguredInt != 0;
            set => ConfiguredInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public bool FaultStatus
        {
            get => FaultStatusInt != 0;
            set => FaultStatusInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public bool Bypassed
        {
            get => BypassedInt != 0;
            set => BypassedInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public bool HasCamera
        {
            get => HasCameraInt != 0;
            set => HasCameraInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public MapObjId MapObj
        {
            get
            {
                // A null or empty map string means the amp is not placed on a map.
                if (string.IsNullOrEmpty(MapObjStr))
                    return null;

                // Expects two integers joined by a dot: "3.17" gives MapId 3 and ObjectId 17. The
                // string is parsed again and a new object built on every read, including each
                // IsInMap check.
                MapObjId mapObj = new MapObjId
                {
                    MapId = int.Parse(MapObjStr.Split('.')[0]),
                    ObjectId = int.Parse(MapObjStr.Split('.')[1])
                };
                return mapObj;
            }
        }

        public bool IsInMap => MapObj != null;

        /// <summary>
        /// A negative ZoneId means the amp is assigned to no zone.
        /// </summary>
        public bool BelongsToAudioZone => ZoneId >= 0;

        public FireAudioItemState CurrentState
        {
            get
            {
                // Fault outranks bypass, so an amp that is both faulted and bypassed reports
                // FAULT.
                if (FaultStatus)
                    return FireAudioItemState.FAULT;

                if (Bypassed)
                    return FireAudioItemState.BYPASSED;

                return FireAudioItemState.STANDBY;
            }
        }

        public (ulong device, uint channel, uint amp) HierarchyIds => SellaNexHelper.DecomposeAudioAmpUId(UId);
    }
}
