/*
 * Holds one fire zone read from JSON: flags stored as integers behind boolean properties, a dotted
 * map reference, its points, and the UId decomposed by SellaNexHelper. CurrentState reduces the
 * alarm code and the flags to one FireItemState by a fixed priority.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public class FireZone
    {
        [JsonProperty("Id")]
        public UInt64 UId;

        /// <summary>
        /// Id is the third part of the decomposed UId, recomputed on each read.
        /// </summary>
        [JsonIgnore]
        public UInt32 Id { get { return SellaNexHelper.DecomposeZoneUId(UId).Item3; } }
        public string Name;
        
        /// <summary>
        /// Kept as a raw integer and compared with FireAlarmStatus codes in CurrentState.
        /// </summary>
        public Int32 AlarmStatus;

        [JsonProperty("FaultStatus")]
        private Int32 FaultStatusInt;
        /// <summary>
        /// Nonzero reads as true; the setter writes 1 or 0, as for the other flags below.
        /// </summary>
        [JsonIgnore]
        public bool FaultStatus { get { return FaultStatusInt == 0 ? false : true; } set { FaultStatusInt = value ? 1 : 0; } }

        [JsonProperty("Bypassed")]
        private Int32 BypassedInt;
        [JsonIgnore]
        public bool Bypassed { get { return BypassedInt == 0 ? false : true; } set { BypassedInt = value ? 1 : 0; } }

        [JsonProperty("Test")]
        private Int32 TestInt;
        [JsonIgnore]
        public bool Test { get { return TestInt == 0 ? false : true; } set { TestInt = value ? 1 : 0; } }

        [JsonProperty("HasCamera")]
        private Int32 HasCameraInt;
        [JsonIgnore]
        public bool HasCamera { get { return HasCameraInt == 0 ? false : true; } set { HasCameraInt = value ? 1 : 0; } }


        [JsonProperty("MapObj")]
        private string MapObjStr;

        /// <summary>
        /// A "1.20" string gives MapId 1 and ObjectId 20; null or empty gives null, so IsInMap is
        /// false.
        /// </summary>
        [JsonIgnore]
        public MapObjId MapObj { get { if (!String.IsNullOrEmpty(MapObjStr)) return new MapObjId { MapId = Int32.Parse(MapObjStr.Split('.')[0]), ObjectId = Int32.Parse(MapObjStr.Split('.')[1]) }; return null; } }

        public bool IsInMap { get { return MapObj != null; } }
                
        /// <summary>
        /// Starts as an empty list, so it is non-null even if never filled.
        /// </summary>
        public List<FirePoint> Points = new List<FirePoint>();
         
        public (UInt64, UInt32, UInt32) HierarchyIds { get { return SellaNexHelper.DecomposeZoneUId(UId); } }

        /// <summary>
        /// Alarm codes win over flags, in the order alarm, pre-alarm, early warning, then fault,
        /// bypass and test. A zone in alarm that is also bypassed reports ALARM, and one with no
        /// matching code and no flag reports STANDBY.
        /// </summary>
        public FireItemState CurrentState
        {
            get
            {
                if (AlarmStatus == (int)FireAlarmStatus.ZONE_STATUS_ALARM)
                    return FireItemState.ALARM;
                else if (AlarmStatus == (int)FireAlarmStatus.ZONE_STATUS_PRE_ALARM)
                    return FireItemState.PRE_ALARM;
                else if (AlarmStatus == (int)FireAlarmStatus.ZONE_STATUS_EARLY_WARNING)
                    return FireItemState.EARLY_WARNING;
                else if (FaultStatus)
                    return FireItemState.FAULT;
                else if (Bypassed)
                    return FireItemState.BYPASSED;
                else if (Test)
                    return FireItemState.TEST;
                else
                    return FireItemState.STANDBY;
            }
        }
    }
}
