/*
 * Models a fire audio timer read from JSON, with a packed id, integer bypass and output flags and
 * an optional map reference. Each is surfaced as a typed property, and CurrentState combines the
 * flags into one state.
 */
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public class FireAudioTimer
    {
        [JsonProperty(nameof(Id))]
        public ulong UId;

        public string Name;

        [JsonProperty(nameof(Bypassed))]
        private int BypassedInt;

        [JsonProperty(nameof(OutputOn))]
        private int OutputOnInt;

        [JsonProperty(nameof(MapObj))]
        private string MapObjStr;

        /// <summary>
        /// Takes the sectorOrGroup part of the packed UId as decomposed by SellaNexHelper.
        /// </summary>
        [JsonIgnore]
        public uint Id => SellaNexHelper.DecomposeAudioTimerUId(UId).sectorOrGroup;

        [JsonIgnore]
        public bool Bypassed
        {
            get => BypassedInt != 0;
            set => BypassedInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public bool OutputOn
        {
            get => OutputOnInt != 0;
            set => OutputOnInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public MapObjId MapObj
        {
            get
            {
                if (string.IsNullOrEmpty(MapObjStr))
                    return null;

                // Needs two integers joined by a dot, e.g. "1.9" gives MapId 1 and ObjectId 9; the
                // string is parsed again each time MapObj or IsInMap is read.
                MapObjId mapObj = new MapObjId
                {
                    MapId = int.Parse(MapObjStr.Split('.')[0]),
                    ObjectId = int.Parse(MapObjStr.Split('.')[1])
                };
                return mapObj;
            }
        }

        public bool IsInMap => MapObj != null;

        public FireAudioItemState CurrentState
        {
            get
            {
                // An active output outranks bypass, so a bypassed timer with its output on shows
                // OUTPUT_ON.
                if (OutputOn)
                    return FireAudioItemState.OUTPUT_ON;

                if (Bypassed)
                    return FireAudioItemState.BYPASSED;

                return FireAudioItemState.STANDBY;
            }
        }

        public (ulong device, uint channel, uint sectorOrGroup) HierarchyIds => SellaNexHelper.DecomposeAudioTimerUId(UId);
    }
}
