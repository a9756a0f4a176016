/*
 * Models a fire audio group read from JSON, with a packed id split by SellaNexHelper, an integer
 * bypass flag, an alarm level and an optional map reference. CurrentState folds these into one
 * state.
 */
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public class FireAudioGroup
    {
        [JsonProperty(nameof(Id))]
        public ulong UId;

        public string Name;

        [JsonProperty(nameof(Bypassed))]
        private int BypassedInt;

        public int AlarmStatus;

        [JsonProperty(nameof(MapObj))]
        private string MapObjStr;

        /// <summary>
        /// Keeps only the sectorOrGroup part of the packed UId.
        /// </summary>
        [JsonIgnore]
        public uint Id => SellaNexHelper.DecomposeAudioGroupUId(UId).sectorOrGroup;

        [JsonIgnore]
        public bool Bypassed
        {
            get => BypassedInt != 0;
            set => BypassedInt = value ? 1 : 0;
        }

        [JsonIgnore]
        public MapObjId MapObj
        {
            get
            {
                if (string.IsNullOrEmpty(MapObjStr))
                    return null;

                // Parses two integers joined by a dot, such as "2.5", into MapId 2 and ObjectId 5,
                // doing so again on each read.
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
                // Alarm levels 3, 2 and 1 outrank bypass; any other AlarmStatus, such as 0, falls
                // through to the bypass check.
                if (AlarmStatus == 3)
                    return FireAudioItemState.EVACUATION;

                if (AlarmStatus == 2)
                    return FireAudioItemState.ALERT;

                if (AlarmStatus == 1)
                    return FireAudioItemState.STAFF_ALERT;

                if (Bypassed)
                    return FireAudioItemState.BYPASSED;

                return FireAudioItemState.STANDBY;
            }
        }

        public (ulong device, uint channel, uint sectorOrGroup) HierarchyIds => SellaNexHelper.DecomposeAudioGroupUId(UId);
    }
}
