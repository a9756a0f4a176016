/*
 * Models a fire audio zone read from JSON: integer flags, alarm and play levels, a packed id, a
 * map reference string, and a list of amplifiers that callers fill. CurrentState merges alarm,
 * playback, fault and bypass into one state with a fixed precedence. Id and HierarchyIds come from
 * SellaNexHelper decomposing UId.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SellaNex.Data
{
    public class FireAudioZone
    {
        [JsonProperty(nameof(Id))]
        public ulong UId;

        [JsonProperty(nameof(FaultStatus))]
        private int FaultStatusInt;

        [JsonProperty(nameof(Bypassed))]
        private int BypassedInt;

        [JsonProperty(nameof(HasCamera))]
        private int HasCameraInt;

        [JsonProperty(nameof(MapObj))]
        private string MapObjStr;

        public string Name;

        public int AlarmStatus;

        public int PlayStatus;

        /// <summary>
        /// The list exists from construction and the field cannot be reassigned, so amps are added
        /// to this same instance.
        /// </summary>
        public readonly List<FireAudioAmp> Amps = new List<FireAudioAmp>();

        [JsonIgnore]
        public uint Id => SellaNexHelper.DecomposeAudioZoneUId(UId).zone;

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

        public FireAudioItemState CurrentState
        {
            get
            {
                // Precedence runs alarm levels 3 to 1, then play levels 3 to 1, then fault, then
                // bypass; e.g. PlayStatus 2 with FaultStatus set reports PAUSED, not FAULT.
                if (AlarmStatus == 3)
                    return FireAudioItemState.EVACUATION;

                if (AlarmStatus == 2)
                    return FireAudioItemState.ALERT;

                if (AlarmStatus == 1)
                    return FireAudioItemState.STAFF_ALERT;

                if (PlayStatus == 3)
                    return FireAudioItemState.PLAYING;

                if (PlayStatus == 2)
                    return FireAudioItemState.PAUSED;

                if (PlayStatus == 1)
                    return FireAudioItemState.LIVE_VOICE;

                if (FaultStatus)
                    return FireAudioItemState.FAULT;

                if (Bypassed)
                    return FireAudioItemState.BYPASSED;

                return FireAudioItemState.STANDBY;
            }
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
                // A null or empty string means the zone has no map placement.
                if (string.IsNullOrEmpty(MapObjStr))
                    return null;

                // Splits two integers joined by a dot, so "4.12" yields MapId 4 and ObjectId 12.
                MapObjId mapObj = new MapObjId
                {
                    MapId = int.Parse(MapObjStr.Split('.')[0]),
                    ObjectId = int.Parse(MapObjStr.Split('.')[1])
                };
                return mapObj;
            }
        }

        public bool IsInMap => MapObj != null;

        public (ulong device, uint channel) HierarchyIds => SellaNexHelper.DecomposeAudioZoneUId(UId);
    }
}
