/*
 * Models fire-panel items and protocol constants as plain classes that Newtonsoft.Json reads and
 * writes. Most flags travel in JSON as integers held in private fields under fixed key names.
 * Public bool or enum wrappers read those integers as nonzero-is-true and write them back as 0 or
 * 1. Each item keeps one 64-bit unique id, and SellaNexHelper unpacks its panel-relative id and
 * parent ids on every read, so nothing derived is cached. Points, groups, timers and extinguishers
 * each fold their raw status fields into one FireItemState through a fixed priority chain, and
 * parse their map placement from a "map.object" string on demand.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SellaNex.Data
{
    /// <summary>
    /// Funzione associata a comandi e stati verso/da i punti del sistema
    /// </summary>
    /// 
    public enum FireStates
    {
        /// <summary>
        /// No member has an explicit value, so each takes its position counted from zero; inserting
        /// a member in the middle renumbers every member after it.
        /// </summary>
        comandoGenericoOn,
        comandoGenericoOff,
        comandoGenericoToggle,
        comandoGenericoPulse,
        comandoGenericoGet,
        comandoResetSystem,

        comandoEstintore,
        comandoEstintoreReservationRequest,
        comandoEstintoreReservationForce,
        comandoEstintoreReservationRelease,

        stateEstintore,

        statePointActive,
        statePointOn,
        statePointDisabled,
        statePointZoneDisabled,
        statePointLedOn,
        statePointAlarm,
        statePointFault,
        statePointRealtimeValue,

        stateMPActive,
        stateMPOn,
        stateMPDisabled,
        stateMPTest,
        stateMPAlarm,
        stateMPPrealarm,
        stateMPEarlyWarning,
        stateMPShortInput,
        stateMPOpenInput,
        stateMPShortOutput,
        stateMPOpenOutput,
        stateMPOvercurrent,
        stateMPMissing,
        stateMPSupervisory,
        stateMPFault,
        stateMPRealtimeValue,

        stateGroupStandby,
        stateGroupAlarm,
        stateGroupPreAlarm,
        stateGroupEarly,
        stateGroupBypassed,

        stateCounters,
        stateActiveevents,

        eventStreamQuery,

        eventStreamStatePoint,
        eventStreamStateMicroPoint,
        eventStreamGroup,
        eventStreamTimer,
        eventStreamExtinguisher,

        comandoTimer,

        /// <summary>
        /// As the last member with no explicit value, it equals the number of members before it, so
        /// it can size tables indexed by this enum; new functions must go above it to keep that
        /// true.
        /// </summary>
        NFireStates
    }


    public enum SellaNexSbytes
    {
        /// <summary>
        /// Every member but the last has an explicit byte value, so reordering lines changes
        /// nothing, but editing a value changes what is matched.
        /// </summary>
        NULL                    = 0x00,

        COMAND_RESPONSE_ACK_OK  = 0x30,
        COMAND_RESPONSE_ACK_NAK = 0x31,

        PING = 0x08,

        INIVIEW_QUERY           = 0x10,
        QUERY_ZONE              = 0x11,
        QUERY_GROUP             = 0x12,
        QUERY_POINT             = 0x13,
        QUERY_TIMER             = 0x14,
        QUERY_EXTINGUISHER      = 0x15,

        QUERY_POINT_SCALE       = 0x16,
        QUERY_POINT_REALTIME    = 0x17,

        /// <summary>
        /// Has no explicit value and follows QUERY_POINT_REALTIME = 0x17, so it takes 0x18; adding
        /// a member after QUERY_POINT_REALTIME would move it.
        /// </summary>
        NFIRE_STATES,                
    }

    /// <summary>
    /// Informazioni identificative di un punto in una mappa
    /// </summary>
    public class MapObjId
    {
        /// <summary>
        /// Set only by the MapObj getters below, from the text before the first dot of the stored
        /// "map.object" string.
        /// </summary>
        public Int32 MapId;
        /// <summary>
        /// Taken from the text between the first and second dot; any further dot-separated parts
        /// are dropped.
        /// </summary>
        public Int32 ObjectId;
    }

    /// <summary>
    /// Its unique id packs the panel, the parent loop or zone and the relative id, and the computed
    /// properties below unpack it through SellaNexHelper each time they are read.
    /// </summary>
    public class FirePoint
    {
        /// <summary>
        /// Identificativo univoco del punto
        /// </summary>
        [JsonProperty("Id")]
        public ulong UId;

        /// <summary>
        /// Identificativo del punto nel contesto della zona/loop di appartenenza
        /// </summary>
        [JsonIgnore]
        public UInt32 Id { get { return SellaNexHelper.DecomposePointUId(UId).pointRelativeId; } }

        /// <summary>
        /// Nome del punto
        /// </summary>
        public string Name;

        /// <summary>
        /// Tipo del punto
        /// </summary>
        [JsonIgnore]
        public PointType Type { get { return (PointType)TypeInt; } set { TypeInt = (int)value; } }
        /// <summary>
        /// Raw enum number under the "Type" key; Type casts it without a range check, so an unknown
        /// number yields an unnamed PointType, which IOType sends to its default branch.
        /// </summary>
        [JsonProperty("Type")] private int TypeInt;

        /// <summary>
        /// Identificativo di zona
        /// </summary>
        public Int32 ZoneId;

        /// <summary>
        /// Scala di misura del punto
        /// </summary>
        public Int32 Scale;

        /// <summary>
        /// Dati di configurazione del punto
        /// </summary>
        public FirePointConfig Config;

        /// <summary>
        /// Informazioni indicanti la presenza di una camera associata
        /// </summary>
        [JsonIgnore]
        public bool HasCamera { get { return HasCameraInt != 0; } set { HasCameraInt = value ? 1 : 0; } }
        /// <summary>
        /// Any nonzero integer reads as true through HasCamera, and setting the property writes
        /// back 1 or 0, so a stored 2 becomes 1 after a round trip.
        /// </summary>
        [JsonProperty("HasCamera")] private int HasCameraInt;
        [JsonIgnore]
        public bool OutputOn { get {return OutputOnInt != 0; } set {OutputOnInt = value ? 1 : 0; } }
        /// <summary>
        /// Read as nonzero-is-true; CurrentState reports OUTPUT_ON only when no alarm level, fault
        /// or bypass outranks it.
        /// </summary>
        [JsonProperty("OutputOn")] private int OutputOnInt;
        /// <summary>
        /// Alarm level read by CurrentState: 3 alarm, 2 pre-alarm, 1 early warning; any other
        /// value, 0 included, falls through to the fault, bypass and output flags.
        /// </summary>
        public Int32 AlarmStatus;
        [JsonIgnore]
        public bool FaultStatus { get { return FaultStatusInt != 0; } set { FaultStatusInt = value ? 1 : 0; } }
        /// <summary>
        /// Checked by CurrentState right after the three alarm levels, so a fault outranks bypass
        /// and output.
        /// </summary>
        [JsonProperty("FaultStatus")] private int FaultStatusInt;
        [JsonIgnore]
        public bool Bypassed { get { return BypassedInt != 0; } set { BypassedInt = value ? 1 : 0; } }
        /// <summary>
        /// Checked after the fault flag and before the output flag in CurrentState.
        /// </summary>
        [JsonProperty("Bypassed")] private int BypassedInt;

        /// <summary>
        /// Informazioni identificativo del punto in una mappa
        /// </summary>
        [JsonIgnore]
        public MapObjId MapObj
        {
            // Parses MapObjStr on every read and returns a new instance each time, so changes made
            // to the returned object are not kept.
            get {

                // Null or empty means the point is not placed on a map, which also makes IsInMap
                // false.
                if (!string.IsNullOrEmpty(MapObjStr))
                {
                    MapObjId v = new MapObjId();
                    // With "4.12", Split gives "4" and "12", so MapId is 4 and ObjectId is 12. A
                    // string with no dot makes index 1 throw IndexOutOfRangeException, and a
                    // non-numeric part makes Int32.Parse throw FormatException; both surface from
                    // MapObj and from IsInMap.
                    v.MapId = Int32.Parse(MapObjStr.Split('.')[0]);
                    v.ObjectId = Int32.Parse(MapObjStr.Split('.')[1]);
                    return v;
                }
                return null;
            }
        }
        /// <summary>
        /// Filled only from JSON; no member of this class writes it.
        /// </summary>
        [JsonProperty("MapObj")] private string MapObjStr;

        /// <summary>
        /// Flag di presenza del punto su una mappa
        /// </summary>
        public bool IsInMap { get { return MapObj != null; } }

        /// <summary>
        /// Raggruppamento del punto
        /// </summary>
        [JsonIgnore]
        public TypeGroupType TypeGroup { get { return TypeGroupInt < 0 ? TypeGroupType.NONE : (TypeGroupType)TypeGroupInt; } set { TypeGroupInt = (int)value; } }
        /// <summary>
        /// A negative stored value reads back as TypeGroupType.NONE, which BelongsToZone needs; the
        /// setter stores the enum value unchanged.
        /// </summary>
        [JsonProperty("TypeGroup")] private int TypeGroupInt;
        /// <summary>
        /// Flag di appartenenza alla zona
        /// </summary>
         public bool BelongsToZone { get { return ZoneId >= 0 && TypeGroup == TypeGroupType.NONE; } }

        /// <summary>
        /// Flag di appartenenza ad un raggruppamento di tipo In 
        /// </summary>
        public bool IsTerminal { get { return TypeGroup == TypeGroupType.INPUT || TypeGroup == TypeGroupType.OUTPUT; } }

        /// <summary>
        /// Identificativo dell'item collegato al punto
        /// </summary>
        public ulong? LinkedItemId;

        /// <summary>
        /// Tipo dell'item collegato al punto
        /// </summary>
        [JsonIgnore]
        public LinkedItemType? LinkedItemType { get { return (LinkedItemType?)LinkedItemTypeNullableInt; } set { LinkedItemTypeNullableInt = (int?)value; } }
        /// <summary>
        /// Nullable so that an absent or null "LinkedItemType" key reads as a null LinkedItemType
        /// rather than as the enum's zero value.
        /// </summary>
        [JsonProperty("LinkedItemType")] private int? LinkedItemTypeNullableInt;

        /// <summary>
        /// Identificativi relativi agli item "parent" di loop/zona
        /// </summary>
        public (ulong panelId, uint fireItemType, uint fireItemRelativeIdx, uint pointRelativeId) HierarchyIds { get { return SellaNexHelper.DecomposePointUId(UId); } }
        /// <summary>
        /// Indirizzo del punto all'interno del loop di appartenenza
        /// </summary>
        public uint Address
        {
            get {
                // Points in an INPUT or OUTPUT group (IsTerminal) skip the loop decomposition and
                // return their relative id alone.
                if (!IsTerminal)
                {
                    var decomp = SellaNexHelper.DecomposePointUId(UId);
                    // The relative parent index itself packs the loop type and loop index, so it
                    // needs a second decomposition.
                    var loopInfo = SellaNexHelper.DecomposeLoopTypeIdx(decomp.fireItemRelativeIdx);
                    // Loop index goes in the high part and point id in the low byte: loopIdx 2 and
                    // pointRelativeId 5 give (2 << 8) + 5 = 517.
                    uint address = (loopInfo.loopIdx << 8) + decomp.pointRelativeId;
                    return address;
                }
                return SellaNexHelper.DecomposePointUId(UId).pointRelativeId;
            }
        }

        /// <summary>
        /// Type part of the parent index; ParentItemType reads 0 as FireItem.LOOP and casts any
        /// other value directly to FireItem.
        /// </summary>
        uint parentLoopType => SellaNexHelper.DecomposeLoopTypeIdx(SellaNexHelper.DecomposePointUId(UId).fireItemRelativeIdx).ift;
        
        /// <summary>
        /// Tipo del padre
        /// </summary>
        public FireItem ParentItemType => parentLoopType == 0 ? FireItem.LOOP : (FireItem)parentLoopType;

        /// <summary>
        /// Stato corrente dell'item
        /// </summary>
        public FireItemState CurrentState
        {
            // Checks run in priority order and the first match wins: AlarmStatus 2 with
            // FaultStatus set reports PRE_ALARM, and FaultStatus with Bypassed set reports FAULT.
            get
            {
                if (AlarmStatus == 3 /*ALARM*/) return FireItemState.ALARM;
                else if (AlarmStatus == 2 /*WARNING*/) return FireItemState.PRE_ALARM;
                else if (AlarmStatus == 1 /*SUPERVISORY*/) return FireItemState.EARLY_WARNING;
                else if (FaultStatus) return FireItemState.FAULT;
                else if (Bypassed) return FireItemState.BYPASSED;
                else if (OutputOn) return FireItemState.OUTPUT_ON;
                // Reached only when AlarmStatus is not 1, 2 or 3 and none of the fault, bypass or
                // output flags is set.
                return FireItemState.STANDBY;
            }
        }

        /// <summary>
        /// Modalità solo in input o solo in output
        /// </summary>
        public PointIOType IOType
        {
            get
            {
                // Maps each known PointType to a direction; both device kinds and mode values
                // appear, so a mode type classifies the same way as the matching device.
                switch (Type)
                {
                    case PointType.OUTPUT_MODULE:
                    case PointType.OUTPUT:
                    case PointType.SIREN:
                    case PointType.LAMP:
                    case PointType.RADIO_SIREN:
                    case PointType.RADIO_OUTPUT:
                    case PointType.MODE_OUTPUT_GENERIC:
                    case PointType.MODE_OUTPUT_ALARM:
                    case PointType.MODE_OUTPUT_FAULT:
                    case PointType.MODE_OUTPUT_EXTINGUISH:
                    case PointType.MODE_OUTPUT_COM_ALARM:
                    case PointType.MODE_OUTPUT_COM_FAULT:
                    case PointType.MODE_OUTPUT_RESET:
                        return PointIOType.OUTPUT;
                    case PointType.INPUT_MODULE:
                    case PointType.INPUT:
                    case PointType.SENSOR:
                    case PointType.BUTTON:
                    case PointType.GAS_DETECTOR:
                    case PointType.HUSH_BUTTON:
                    case PointType.FA100:
                    case PointType.RADIO_SENSOR:
                    case PointType.RADIO_INPUT:
                    case PointType.RADIO_BUTTON:
                    case PointType.MODE_INPUT_FIRE:
                    case PointType.MODE_INPUT_GAS_CURRENT:
                    case PointType.MODE_INPUT_SUPERVISION:
                    case PointType.MODE_INPUT_MONITOR:
                    case PointType.MODE_INPUT_GAS_RELE:
                    case PointType.MODE_INPUT_DISABLE:
                    case PointType.MODE_INPUT_COMMAND:
                    case PointType.MODE_INPUT_SILENT:
                    case PointType.MODE_INPUT_TX_ALARM:
                    case PointType.MODE_INPUT_TX_FAULT:
                        return PointIOType.INPUT;
                    case PointType.IO_MODULE:
                    case PointType.SENSOR_IO:
                    case PointType.RADIO_IO:
                    case PointType.GENERIC:
                        return PointIOType.INPUT_OUTPUT;
                    // These types report NONE, counting as neither input nor output.
                    case PointType.PSU:
                    case PointType.MIMIC:
                    case PointType.ARGUS_TRANSLATOR:
                    case PointType.MODES_NUM:
                    case PointType.UNDEFINED:
                        return PointIOType.NONE;
                    // Any PointType not listed, including numbers cast from unknown JSON values,
                    // counts as both input and output.
                    default:
                        return PointIOType.INPUT_OUTPUT;
                }
            }
        }
    }

    /// <summary>
    /// Rappresentazione del raggruppamento associato ad un punto
    /// </summary>
    public class FireGroup
    {
        /// <summary>
        /// Identificativo univoco del gruppo
        /// </summary>
        [JsonProperty("Id")]
        public ulong UId;

        /// <summary>
        /// Identificativo del gruppo nel contesto del pannello di appartenenza
        /// </summary>
        [JsonIgnore]
        public UInt32 Id { get { return SellaNexHelper.DecomposeGroupUId(UId).relativeId; } }

        /// <summary>
        /// Nome del gruppo
        /// </summary>
        public string Name;

        /// <summary>
        /// Informazioni di miscellanea
        /// </summary>
        [JsonIgnore]
        public bool Bypassed { get { return BypassedInt != 0; } set { BypassedInt = value ? 1 : 0; } }
        /// <summary>
        /// Read as nonzero-is-true; CurrentState reports BYPASSED only when AlarmStatus is not 1, 2
        /// or 3.
        /// </summary>
        [JsonProperty("Bypassed")] private int BypassedInt;
        /// <summary>
        /// Same levels as FirePoint.AlarmStatus; groups carry no fault or output flags, so any
        /// other value ends in BYPASSED or STANDBY.
        /// </summary>
        public Int32 AlarmStatus;

        /// <summary>
        /// Informazioni identificativo del gruppo in una mappa
        /// </summary>
        [JsonIgnore]
        public MapObjId MapObj
        {
            // Same "map.object" parsing as FirePoint.MapObj, with the same exceptions on a string
            // lacking a dot or holding non-numeric parts.
            get
            {
                if (!string.IsNullOrEmpty(MapObjStr))
                {
                    MapObjId v = new MapObjId();
                    v.MapId = Int32.Parse(MapObjStr.Split('.')[0]);
                    v.ObjectId = Int32.Parse(MapObjStr.Split('.')[1]);
                    return v;
                }
                return null;
            }
        }

        [JsonProperty("MapObj")] private string MapObjStr;

        /// <summary>
        /// Flag di presenza del gruppo su una mappa
        /// </summary>
        public bool IsInMap { get { return MapObj != null; } }

        /// <summary>
        /// Identificativi relativi all'item zona "parent"
        /// </summary>
        public (ulong panelId, uint zoneId, uint groupRelativeId) HierarchyIds { get { return SellaNexHelper.DecomposeGroupUId(UId); } }

        /// <summary>
        /// Stato corrente del gruppo
        /// </summary>
        public FireItemState CurrentState
        {
            get
            {
                // First match wins: AlarmStatus 3 with Bypassed set still reports ALARM.
                if (AlarmStatus == 3 /*ALARM*/) return FireItemState.ALARM;
                else if (AlarmStatus == 2 /*WARNING*/) return FireItemState.PRE_ALARM;
                else if (AlarmStatus == 1 /*SUPERVISORY*/) return FireItemState.EARLY_WARNING;
                else if (Bypassed) return FireItemState.BYPASSED; 
                return FireItemState.STANDBY;
            }
        }
    }

    /// <summary>
    /// Rappresentazione del timer associato ad un punto
    /// </summary>
    public class FireTimer
    {
        /// <summary>
        /// Identificativo univoco del timer
        /// </summary>
        [JsonProperty("Id")]
        public ulong UId;
        /// <summary>
        /// Identificativo del timer nel contesto del pannello di appartenenza
        /// </summary>
        [JsonIgnore]
        public UInt32 Id { get { return SellaNexHelper.DecomposeTimerUId(UId).relativeId; } }
        /// <summary>
        /// Nome del timer
        /// </summary>
        public string Name;

        /// <summary>
        /// Informazioni di miscellanea
        /// </summary>
        [JsonIgnore]
        public bool Bypassed { get { return BypassedInt != 0; } set { BypassedInt = value ? 1 : 0; } }
        /// <summary>
        /// Read as nonzero-is-true; ranks below OutputOn in CurrentState.
        /// </summary>
        [JsonProperty("Bypassed")] private int BypassedInt;
        [JsonIgnore]
        public bool OutputOn { get { return OutputOnInt != 0; } set { OutputOnInt = value ? 1 : 0; } }
        /// <summary>
        /// Any nonzero value reads as true; the setter stores 1 or 0.
        /// </summary>
        [JsonProperty("OutputOn")] private int OutputOnInt;

        /// <summary>
        /// Informazioni identificativo del timer in una mappa
        /// </summary>
        [JsonIgnore]
        public MapObjId MapObj
        {
            // Same "map.object" parsing as FirePoint.MapObj, returning null when the string is
            // null or empty.
            get
            {
                if (!string.IsNullOrEmpty(MapObjStr))
                {
                    MapObjId v = new MapObjId();
                    v.MapId = Int32.Parse(MapObjStr.Split('.')[0]);
                    v.ObjectId = Int32.Parse(MapObjStr.Split('.')[1]);
                    return v;
                }
                return null;
            }
        }
        [JsonProperty("MapObj")] private string MapObjStr;

        /// <summary>
        /// Flag di presenza del timer su una mappa
        /// </summary>
        public bool IsInMap { get { return MapObj != null; } }

        /// <summary>
        /// Identificativi relativi all'item zona "parent"
        /// </summary>
        public (ulong panelId, uint zoneId, uint timerRelativeId) HierarchyIds { get { return SellaNexHelper.DecomposeTimerUId(UId); } }

        /// <summary>
        /// Stato corrente del timer
        /// </summary>
        public FireItemState CurrentState
        {
            get
            {
                // Output outranks bypass: a timer with both flags set reports OUTPUT_ON.
                if (OutputOn) return FireItemState.OUTPUT_ON;
                else if (Bypassed) return FireItemState.BYPASSED;
                return FireItemState.STANDBY;
            }
        }
    }

    /// <summary>
    /// Rappresentazione dell'estinguente associato ad un punto
    /// </summary>
    public class FireExtinguisher
    {
        /// <summary>
        /// Identificativo univoco dell'estintore
        /// </summary>
        [JsonProperty("Id")]
        public ulong UId;

        /// <summary>
        /// Identificativo dell'estintore nel contesto del pannello di appartenenza
        /// </summary>
        [JsonIgnore]
        public UInt32 Id { get { return SellaNexHelper.DecomposeExtinguisherUId(UId).relativeId; } }

        /// <summary>
        /// Nome dell'estintore
        /// </summary>
        public string Name;

        /// <summary>
        /// Flags di stato
        /// </summary>
        public bool ExtinguisherDisabled {
            // Each flag property below owns one bit of Status, from bit 0 here to bit 7; its
            // getter tests that bit alone.
            get { return ((Status & (1 << 0)) == (1 << 0)); }
            // The setter ORs its bit in or ANDs it out and leaves the other bits untouched:
            // setting true on Status 0x08 gives 0x09, and setting false brings it back to 0x08.
            set { Status = value ? (Status | (1 << 0)) : (Status & ~(1 << 0)); }
        }
        public bool AutoExtinguisherDisabled
        {
            get { return ((Status & (1 << 1)) == (1 << 1)); }
            set { Status = value ? (Status | (1 << 1)) : (Status & ~(1 << 1)); }
        }
        public bool ManualExtinguisherDisabled
        {
            get { return ((Status & (1 << 2)) == (1 << 2)); }
            set { Status = value ? (Status | (1 << 2)) : (Status & ~(1 << 2)); }
        }
        public bool Extinguish
        {
            get { return ((Status & (1 << 3)) == (1 << 3)); }
            set { Status = value ? (Status | (1 << 3)) : (Status & ~(1 << 3)); }
        }
        public bool PreExtinguish
        {
            get { return ((Status & (1 << 4)) == (1 << 4)); }
            set { Status = value ? (Status | (1 << 4)) : (Status & ~(1 << 4)); }
        }
        public bool ManualStop
        {
            get { return ((Status & (1 << 5)) == (1 << 5)); }
            set { Status = value ? (Status | (1 << 5)) : (Status & ~(1 << 5)); }
        }
        public bool ExternalStop
        {
            get { return ((Status & (1 << 6)) == (1 << 6)); }
            set { Status = value ? (Status | (1 << 6)) : (Status & ~(1 << 6)); }
        }
        public bool Fault
        {
            // Bit 7 is the highest bit these properties use; higher bits of Status are kept but
            // never read here.
            get { return ((Status & (1 << 7)) == (1 << 7)); }
            set { Status = value ? (Status | (1 << 7)) : (Status & ~(1 << 7)); }
        }

        /// <summary>
        /// Holds all eight flags. The bool properties carry no JsonIgnore, so Newtonsoft writes
        /// them too, and when reading, each one present in the JSON sets or clears its bit in
        /// whatever Status holds at that moment.
        /// </summary>
        public Int32 Status;

        /// <summary>
        /// Informazioni identificativo dell'estintore in una mappa
        /// </summary>
        [JsonIgnore]
        public MapObjId MapObj
        {
            // Same "map.object" parsing as FirePoint.MapObj, with the same exceptions on a
            // malformed string.
            get {
                    if (!string.IsNullOrEmpty(MapObjStr))
                    {
                     MapObjId v = new MapObjId();
                        v.MapId = Int32.Parse(MapObjStr.Split('.')[0]);
                        v.ObjectId = Int32.Parse(MapObjStr.Split('.')[1]);
                        return v;
                    }
                    return null;
                }
        }
        [JsonProperty("MapObj")] private string MapObjStr;

        /// <summary>
        /// Flag di presenza dell'estintore su una mappa
        /// </summary>
        public bool IsInMap { get { return MapObj != null; } }

        /// <summary>
        /// Identificativi relativi all'item zona "parent"
        /// </summary>
        public (ulong panelId, uint zoneId, uint extinguisherRelativeId) HierarchyIds { get { return SellaNexHelper.DecomposeExtinguisherUId(UId); } }

        /// <summary>
        /// Stato corrente dell'estintore
        /// </summary>
        public FireItemState CurrentState
        {
            get
            {
                // First match wins: Status 0x09 (disabled and extinguishing) reports EXTINGUISH,
                // and Status 0x81 (disabled with fault) reports FAULT.
                if (Extinguish) return FireItemState.EXTINGUISH;
                else if (PreExtinguish) return FireItemState.PRE_EXTINGUISH;
                else if (Fault) return FireItemState.FAULT;
                else if (ExtinguisherDisabled) return FireItemState.BYPASSED;
                else if (AutoExtinguisherDisabled) return FireItemState.EXT_AUTO_BYPASSED;
                else if (ManualExtinguisherDisabled) return FireItemState.EXT_MANUAL_BYPASSED;
                else if (ManualStop) return FireItemState.EXT_MANUAL_STOP;
                else if (ExternalStop) return FireItemState.EXT_EXTERNAL_STOP;
                return FireItemState.STANDBY;
            }
        }
    }
    public class FireCounters
    {
        /// <summary>
        /// Nullable, so a missing key leaves it null rather than 0.
        /// </summary>
        public UInt32? DeviceId;
        public UInt32 counter_0;
        public UInt32 counter_1;
        public UInt32 counter_2;
        public UInt32 counter_3;
        public UInt32 counter_4;
        public UInt32 counter_5;
        /// <summary>
        /// Named views over the positional counters: counter_0 to counter_5 map in order to test,
        /// alarm, fault, maintenance, cloud and evac, and only the counter_ fields hold data.
        /// </summary>
        public UInt32 TestCounter { get { return counter_0; } }
        public UInt32 AlarmCounter { get { return counter_1; } }
        public UInt32 FaultCounter { get { return counter_2; } }
        public UInt32 MaintenanceCounter { get { return counter_3; } }
        public UInt32 CloudCounter { get { return counter_4; } }
        public UInt32 EvacCounter { get { return counter_5; } }
    }

    public class FirePointScale
    {
        public Int32 scale;
        public float factor;
        public Int32 digits;
        public string unit;
    }
    public class FirePointRealTime
    {

        public Int32 PAV;

        public  bool Active;

        public  bool On;

        public  bool Disabled;

        public  bool ZoneDisabled;

        public  bool LEDOn;

        public  bool Alarm;

        public  bool EarlyWarning;
        
        public  bool Fault;
        
        public  Int32 Dirt;
    }

    public class FireMicroPointRealTime
    {
        public Int32 PAV;

        public Int32 SAV;

        public Int32 GasV;

        public Int32 TWA1;

        public Int32 TWA2;

        public Int32 TWA3;

        public bool Active;

        public bool On;

        public bool Disabled;

        public bool Test;

        public bool Alarm;

        public bool Prealarm;

        public bool EarlyWarning;

        public bool ShortInput;

        public bool OpenInput;

        public bool ShortOutput;

        public bool OpenOutput;

        public bool OverCurrent;

        public bool Missing;

        public bool Supervisory;
        
        /// <summary>
        /// Derived from the seven short, open, overcurrent, missing and supervisory flags only;
        /// Alarm, Prealarm, EarlyWarning and Test do not count, so an alarming micro point with
        /// none of those flags reports Fault false.
        /// </summary>
        public bool Fault => (ShortInput || OpenInput || ShortOutput || OpenOutput || OverCurrent || Missing || Supervisory);
            
    }

    public class ActiveEvents
    {
        public UInt32 Alarms;
        public UInt32 Fault;
        public UInt32 Info;
        public UInt32 Supervisory;
        public UInt32 Test;
        public UInt32 Disable;
        public UInt32 Gas;
        public UInt32 EarlyWarning;
        public UInt32 Generic;
        public UInt32 Evac;
    }

    public class FirePointConfig
    {
        public Int32 Gas;
        public Int32 MaxV;
        public Int32 MinV;
        public Int32 TWA1;
        public Int32 TWA2;                
        public Int32 TWA3;        
        public Int32 ThrH;        
        public Int32 ThrL;        
        public Int32 ThrM;
        [JsonIgnore]
        public string Unit
        {
            get
            {
                // Only MODE_INPUT_GAS_CURRENT consults UnitInt; every other mode reports "OHM"
                // whatever UnitInt holds.
                switch (Mode)
                {
                    case PointType.MODE_INPUT_GAS_CURRENT:
                        switch (UnitInt)
                        {
                            // Gas unit codes 0, 1 and 2 name the unit, and any other number yields
                            // "-".
                            case 0: return "LIE";
                            case 1: return "PPM";
                            case 2: return "VOL";
                            default: return "-";
                        }
                    default:
                        return "OHM";
                }
            }
        }

        /// <summary>
        /// Raw unit code from JSON, read only by Unit.
        /// </summary>
        [JsonProperty("Unit")]
        private Int32 UnitInt;

        /// <summary>
        /// Stored offset by 1000: a JSON ModeInt of 3 reads as (PointType)1003, and setting Mode
        /// subtracts 1000 back, so the stored number and the enum value always differ by exactly
        /// 1000.
        /// </summary>
        [JsonProperty("Mode")]
        private Int32 ModeInt;
        [JsonIgnore]
        public PointType Mode { get { return (PointType)(ModeInt + 1000); } set { ModeInt = (Int32)value - 1000; } }
    }

    /// <summary>
    /// Visibilità degli eventi per associazione
    /// </summary>
    public class FireSystemPermissions
    {
        [JsonIgnore]
        public bool CanSilence { get { return CanSilenceInt.GetValueOrDefault() != 0; } set { CanSilenceInt = value ? 1 : 0; } }
        /// <summary>
        /// Nullable so a missing key stays null; GetValueOrDefault then reads it as 0, giving
        /// false. Setters always store 0 or 1, so every permission set through its property gets
        /// written out.
        /// </summary>
        [JsonProperty("SILENCE")] int? CanSilenceInt;

        [JsonIgnore]
        public bool CanRelease { get {return CanReleaseInt.GetValueOrDefault() != 0; } set { CanReleaseInt = value ? 1 : 0; } }
        [JsonProperty("RELEASE")] int? CanReleaseInt;
        [JsonIgnore]
        public bool CanRearm { get { return CanRearmInt.GetValueOrDefault() != 0; } set { CanRearmInt = value ? 1 : 0; } }
        [JsonProperty("REARM")] int? CanRearmInt;
        [JsonIgnore]
        public bool CanBuzzer { get { return CanBuzzerInt.GetValueOrDefault() != 0; } set { CanBuzzerInt = value ? 1 : 0; } }
        [JsonProperty("BUZZER")] int? CanBuzzerInt;
        [JsonIgnore]
        public bool CanCams { get { return CanCamsInt.GetValueOrDefault() != 0; } set { CanCamsInt = value ? 1 : 0; } }
        [JsonProperty("CAMS")] int? CanCamsInt;
        [JsonIgnore]
        public bool CanSetCoil { get { return CanSetCoilInt.GetValueOrDefault() != 0; } set { CanSetCoilInt = value ? 1 : 0; } }
        [JsonProperty("SETCOIL")] int? CanSetCoilInt;
        [JsonIgnore]
        public bool CanAllPanelsRead { get { return CanAllPanelsReadInt.GetValueOrDefault() != 0; } set { CanAllPanelsReadInt = value ? 1 : 0; } }
        [JsonProperty("ALLPANELS_R")] int? CanAllPanelsReadInt;
        [JsonIgnore]
        public bool CanAllPanelsWrite { get { return CanAllPanelsWriteInt.GetValueOrDefault() != 0; } set { CanAllPanelsWriteInt = value ? 1 : 0; } }
        [JsonProperty("ALLPANELS_W")] int? CanAllPanelsWriteInt;
        [JsonIgnore]
        public bool CanAllAudioZones { get { return CanAllAudioZonesInt.GetValueOrDefault() != 0; } set { CanAllAudioZonesInt = value ? 1 : 0; } }
        [JsonProperty("ALLAUDIOZONES")] int? CanAllAudioZonesInt;
        [JsonIgnore]
        public bool CanBypassAudio { get { return CanBypassAudioInt.GetValueOrDefault() != 0; } set { CanBypassAudioInt = value ? 1 : 0; } }
        [JsonProperty("BYPASSAUDIO")] int? CanBypassAudioInt;
        /// <summary>
        /// Left null when the JSON has no such key, unlike Panels and AudioZones, which start as
        /// empty lists; a missing "Panels" or "AudioZones" key therefore leaves an empty list.
        /// </summary>
        public FireEventFilterPermissions EventFilter;
        public FireEventOverridePermissions EventOverride;
        /// <summary>
        /// Lista dei pannelli sui quali l'associazione è attiva
        /// </summary>
        public List<FirePanelPermissions> Panels = new List<FirePanelPermissions>();

        /// <summary>
        /// Lista degli ID delle zone audio sulle quali l'associazione è attiva
        /// </summary>
        public List<ulong> AudioZones = new List<ulong>();
    }



}
