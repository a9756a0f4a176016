/*
 * Holds one fire loop read from JSON. Integer flags and a dotted map reference are kept in private
 * serialized fields and exposed through typed properties. SellaNexHelper splits the packed UId
 * into the ids and the address, and CurrentState folds the fault and bypass flags into one
 * FireItemState.
 */
using System;
using Newtonsoft.Json;

namespace SellaNex.Data
{
    public class FireLoop
    {
        [JsonProperty("Id")]
        public UInt64 UId;

        /// <summary>
        /// Id is the third part of the decomposed UId and is recomputed on every read; it is not
        /// serialized, since UId already carries it.
        /// </summary>
        [JsonIgnore]
        public uint Id { get { return SellaNexHelper.DecomposeLoopUId(UId).Item3; } }
        public string Name;
        public Int32 Type;
        public Int32 Protocol;

        [JsonProperty("FaultStatus")]
        private Int32 FaultStatusInt;
        /// <summary>
        /// Any nonzero stored value reads as true, while the setter writes only 1 or 0, so a stored
        /// 2 comes back as 1 after a set.
        /// </summary>
        [JsonIgnore]
        public bool FaultStatus { get { return FaultStatusInt == 0 ? false : true; } set { FaultStatusInt = value ? 1 : 0; } }

        [JsonProperty("Bypassed")]
        private Int32 BypassedInt;
        [JsonIgnore]
        public bool Bypassed { get { return BypassedInt == 0 ? false : true; } set { BypassedInt = value ? 1 : 0; } }

        [JsonProperty("MapObj")]
        private string MapObjStr;
        /// <summary>
        /// A string such as "4.17" gives MapId 4 and ObjectId 17, and a new object is built on each
        /// read; a null or empty string gives null, which makes IsInMap false.
        /// </summary>
        [JsonIgnore]
        public MapObjId MapObj { get { if (!String.IsNullOrEmpty(MapObjStr)) return new MapObjId { MapId = Int32.Parse(MapObjStr.Split('.')[0]), ObjectId = Int32.Parse(MapObjStr.Split('.')[1]) }; return null; } }

        public bool IsInMap { get { return MapObj != null; } }

        public FirePoint[] Points;

        [JsonProperty("FPAM")]
        private Int32 FPAMInt;
        [JsonIgnore]
        public bool FPAM { get { return FPAMInt == 0 ? false : true; } set { FPAMInt = value ? 1 : 0; } }

        public (UInt64, UInt32, UInt32) HierarchyIds { get { return SellaNexHelper.DecomposeLoopUId(UId); } }
        public (UInt32, UInt32) LoopTypeIdx { get { return SellaNexHelper.DecomposeLoopTypeIdx(SellaNexHelper.DecomposeLoopUId(UId).Item3); } }

        /// <summary>
        /// The second part of LoopTypeIdx shifted left eight bits: an index of 3 gives 768.
        /// </summary>
        public UInt32 Address { get { return LoopTypeIdx.Item2 << 8; } }

        /// <summary>
        /// Fault is checked before bypass, so a loop that is both faulted and bypassed reports
        /// FAULT.
        /// </summary>
        public FireItemState CurrentState
        {
            get
            {
                if (FaultStatus)
                    return FireItemState.FAULT;
                if (Bypassed)
                    return FireItemState.BYPASSED;
                return FireItemState.STANDBY;
            }
        }
    }
}
