using System;
using Newtonsoft.Json;

namespace SellaNex.Data
{
    /// <summary>
    /// Websocket data structure for a specific module
    /// </summary>
    public struct WSData
    {
        public String DeviceEvent_Id;
        public UInt64 Device_Id;
        public Int32 Connection;
        [JsonProperty("EventDate")]
        String eventDateStr;
        [JsonIgnore]
        public DateTime EventDate
        {
            set
            {
                eventDateStr = value.ToCloudUTCTimeString();
            }
            get
            {
                // EventDate also calls .Value and throws when the date string is absent.
                return eventDateStr.FromCloudUTCTimeString().Value;
            }
        }
        [JsonProperty("Type")]
        public String TypeStr;
        [JsonIgnore]
        public WSDataType Type
        {
            get
            {
                // An unrecognized type string gives UNKNOWN; the wire value "UPDATE-AUDIOCHANGE"
                // uses a hyphen, but the enum member uses an underscore.
                switch (TypeStr)
                {
                    case "STD":
                        return WSDataType.STD;
                    case "USER":
                        return WSDataType.USER;
                    case "CLIENT":
                        return WSDataType.CLIENT;
                    case "UPDATE":
                        return WSDataType.UPDATE;
                    case "UPDATE-AUDIOCHANGE":
                        return WSDataType.UPDATE_AUDIOCHANGE;
                    case "NET":
                        return WSDataType.NET;
                    case "CALENDAR":
                        return WSDataType.CALENDAR;
                    case "ENROLL":
                        return WSDataType.ENROLL;
                    default:
                        return WSDataType.UNKNOWN; // unknown string
                }
            }
        }
        [JsonProperty("Category")]
        public String CategoryStr;
        [JsonIgnore]
        public WSDataCategory Category
        {
            get
            {
                // A category name the enum does not define maps to MAX_PANEL_EVENT_ID. A null
                // CategoryStr maps to the same fallback.
                if (CategoryStr == null || !Enum.IsDefined(typeof(WSDataCategory), CategoryStr))
                    return WSDataCategory.MAX_PANEL_EVENT_ID;    // unknown string
                // Enum.Parse is case-sensitive here, matching the IsDefined check above.
                return (WSDataCategory)Enum.Parse(typeof(WSDataCategory), CategoryStr);
            }
        }
        public bool IsRestore;
        public Int32 Class;
        public Int32 AreaMask;
        [JsonProperty("Payload")]
        public String UnprocessedPayload;
        [JsonIgnore]
        public WSPayload Payload
        {
            get
            {
                // Each read deserializes the JSON again, so callers reading several payload fields
                // pay the parse cost every time; an empty payload gives a default WSPayload.
                return (!String.IsNullOrEmpty(UnprocessedPayload) ? JsonConvert.DeserializeObject<WSPayload>(UnprocessedPayload) : new WSPayload());
            }
        }
        public WSInnerData InnerData
        {
            get
            {
                // Data is parsed on every access; malformed JSON throws here, so check
                // HasWSInnerData first.
                return (!String.IsNullOrEmpty(Data) ? JsonConvert.DeserializeObject<WSInnerData>(Data) : new WSInnerData());
            }
        }
        public bool HasWSInnerData
        {
            get
            {
                // Deserialization is attempted before the empty check, so for an empty Data the
                // result is false only if the deserializer accepts the empty input.
                try
                {
                    JsonConvert.DeserializeObject<WSInnerData>(Data);
                    return !String.IsNullOrEmpty(Data);
                }
                catch { return false; }
            }
        }
        public String Data;
        public String Info;
        public User InnerInfo_User
        {
            get
            {
                // Info is parsed as a User on each access; an empty Info gives a new empty User.
                return (!String.IsNullOrEmpty(Info) ? JsonConvert.DeserializeObject<User>(Info) : new User());
            }
        }

        /// <summary>
        /// Composes the unique identifier fot the panel
        /// </summary>
        public ulong PanelUId
        {
            // With message Data, the id comes from the inner panel, or UInt64.MaxValue when the
            // panel is absent. Otherwise the id is composed from Device_Id and the payload panel
            // index.
            get
            {
                // For SetBPanelData (from a message), Id needs to be the "External Unique Id", while from an alert, Id needs to be the "Panel Index"
                return (!String.IsNullOrEmpty(Data) ? InnerData.Panel?.UId ?? UInt64.MaxValue : SellaNexHelper.ComposePanelUId(Device_Id, Payload.Panel));
            }
        }
        /// <summary>
        /// Composes the unique identifier for the loop (Warning: this is not valid when message data has been returned)
        /// </summary>
        public ulong LoopUId_FromAlert
        {
            get
            {
                // Whenever Data is present, this and the other _FromAlert ids are 0, so 0 means
                // "not available from this message".
                return (!String.IsNullOrEmpty(Data) ? 0 : SellaNexHelper.ComposeLoopUId(Device_Id, Payload.Panel, Payload.Block));
            }
        }
        /// <summary>
        /// Composes the unique identifier for the point (Warning: this is not valid when message data has been returned)
        /// </summary>
        public ulong PointUId_FromAlert
        {
            get
            {
                // The point id is composed from the block converted to a loop type index, while
                // the loop id above uses the raw Block.
                return (!String.IsNullOrEmpty(Data) ? 0 : SellaNexHelper.ComposePointUId(Device_Id, Payload.Panel, Payload.BlockToLoopTypeIdx, Payload.Point));
            }
        }
        /// <summary>
        /// Composes the unique identifier for the zone (Warning: this is not valid when message data has been returned)
        /// </summary>
        public ulong ZoneUId_FromAlert
        {
            get
            {
                return (!String.IsNullOrEmpty(Data) ? 0 : SellaNexHelper.ComposeZoneUId(Device_Id, Payload.Panel, Payload.Zone));
            }
        }
        public ulong GroupUId_FromAlert
        {
            get
            {
                return (!String.IsNullOrEmpty(Data) ? 0 : SellaNexHelper.ComposeGroupUId(Device_Id, Payload.Panel, Payload.Point));
            }
        }
        public ulong TimerUId_FromAlert
        {
            get
            {
                return (!String.IsNullOrEmpty(Data) ? 0 : SellaNexHelper.ComposeTimerUId(Device_Id, Payload.Panel, Payload.Point));
            }
        }
        public ulong ExtinguisherUId_FromAlert
        {
            get
            {
                return (!String.IsNullOrEmpty(Data) ? 0 : SellaNexHelper.ComposeExtinguisherUId(Device_Id, Payload.Panel, Payload.Block));
            }
        }
        /// <summary>
        /// Composes the unique identifier for the audio group
        /// </summary>
        public ulong AudioGroupUId_FromAlert
        {
            get
            {
                return (!String.IsNullOrEmpty(Data) ? 0 : SellaNexHelper.ComposeAudioGroupUId(Device_Id, Payload.Panel, Payload.Point));
            }
        }
        /// <summary>
        /// Composes the unique identifier for the audio timer
        /// </summary>
        public ulong AudioTimerUId_FromAlert
        {
            get
            {
                return (!String.IsNullOrEmpty(Data) ? 0 : SellaNexHelper.ComposeAudioTimerUId(Device_Id, Payload.Panel, Payload.Point));
            }
        }
        /// <summary>
        /// Composes the unique identifier for the audio zone
        /// </summary>
        public ulong AudioZoneUId_FromAlert
        {
            get
            {
                // The audio zone id is composed from the device and the point only; the panel
                // index is not part of it.
                return (!String.IsNullOrEmpty(Data) ? 0 : SellaNexHelper.ComposeAudioZoneUId(Device_Id, Payload.Point));
            }
        }
        public ulong AudioAmpUId_FromAlert
        {
            get
            {
                return (!String.IsNullOrEmpty(Data) ? 0 : SellaNexHelper.ComposeAudioAmpUId(Device_Id, Payload.Panel, Payload.Point));
            }
        }
        public ulong AudioSourceUId_FromAlert
        {
            get
            {
                return (!String.IsNullOrEmpty(Data) ? 0 : SellaNexHelper.ComposeAudioSourceUId(Device_Id, Payload.Panel, Payload.Point));
            }
        }
        /// <summary>
        /// Category is in alarm range?
        /// </summary>
        public bool IsAlarmCategory
        {
            get
            {
                Int32 cat = (int)Category;
                // The alarm categories are 20 to 29, plus 44. Because 44 also falls in the warning
                // range 40 to 49, category 44 is both an alarm and a warning.
                return cat >= 20 && cat <= 29 || cat == 44;
            }
        }
        /// <summary>
        /// Category is in prealarm range?
        /// </summary>
        public bool IsPrealarmCategory
        {
            get
            {
                Int32 cat = (int)Category;
                // The prealarm categories are 30 to 39, plus 46. Category 46 also falls in the
                // warning range.
                return cat >= 30 && cat <= 39 || cat == 46;
            }
        }
        /// <summary>
        /// Category is in fault range?
        /// </summary>
        public bool IsFaultyCategory
        {
            get
            {
                Int32 cat = (int)Category;
                // The fault range runs from 60 to 139, with both ends included.
                return cat >= 60 && cat <= 139;
            }
        }
        /// <summary>
        /// Category is in warning range?
        /// </summary>
        public bool IsWarninglyCategory
        {
            get
            {
                Int32 cat = (int)Category;
                return cat >= 40 && cat <= 49;
            }
        }
        /// <summary>
        /// Category marks an audio play request?
        /// </summary>
        public bool IsAudioPlayRequested
        {
            get
            {
                Int32 cat = (int)Category;
                // Only categories 170 and 171 mark an audio play request.
                return cat >= 170 && cat <= 171;
            }
        }
    }
    /// <summary>
    /// Structure containing audio state data for a group of audio modules
    /// </summary>
    public struct WSInnerData
    {
        /// <summary>
        /// Panel data
        /// </summary>
        public WSPanel? Panel;
        /// <summary>
        /// Ids of zones affected by the event 
        /// </summary>
        public UInt64[] Zones;
        /// <summary>
        /// Ids of loops affected by the event 
        /// </summary>
        public UInt64[] Loops;
        /// <summary>
        /// Ids of points affected by the event 
        /// </summary>
        public UInt64[] Points;
        public UInt64[] Groups;
        public UInt64[] Timers;
        public UInt64[] Extinguishers;
        public UInt64[] Amps;
        public UInt64[] Sources;
        /// <summary>
        /// The index accessors throw if the array is null or i is out of range, and they return
        /// only the item id taken out of the composed id.
        /// </summary>
        public UInt32 ZoneIdAt(int i)
        {
            return SellaNexHelper.DecomposeZoneUId(Zones[i]).Item3;
        }
        public UInt32 LoopTypeIdxAt(int i)
        {
            return SellaNexHelper.DecomposeLoopUId(Loops[i]).Item3;
        }
        public UInt32 PointIdAt(int i)
        {
            return SellaNexHelper.DecomposePointUId(Points[i]).Item4;
        }
        public UInt32 GroupIdAt(int i)
        {
            return SellaNexHelper.DecomposeGroupUId(Groups[i]).Item3;
        }
        public UInt32 TimerIdAt(int i)
        {
            return SellaNexHelper.DecomposeTimerUId(Timers[i]).Item3;
        }
        public UInt32 ExtinguisherIdAt(int i)
        {
            return SellaNexHelper.DecomposeExtinguisherUId(Extinguishers[i]).Item3;
        }
        public UInt32 AmpIdAt(int i)
        {
            return SellaNexHelper.DecomposeAudioAmpUId(Amps[i]).Item3;
        }
        public UInt32 SourceIdAt(int i)
        {
            return SellaNexHelper.DecomposeAudioSourceUId(Sources[i]).Item3;
        }
    }
    public struct WSPanel
    {
        /// <summary>
        /// In JSON, Id holds the composed panel uid; the Id property here is only the index
        /// decomposed from it.
        /// </summary>
        [JsonProperty("Id")]
        public ulong UId;
        [JsonIgnore]
        public uint Id
        {
            get
            {
                return SellaNexHelper.DecomposePanelUId(UId).Item2;
            }
        }
        public int DiallerCallDisabled;
        public int DiallerFaults;
    }
}
