// The FSD platform addresses
public enum FSD_Address : byte
{
    CPU = 0xD9,
    DETECTOR_1 = 0xD1,
    DETECTOR_2 = 0xD2
}

// Command type
public enum FSD_CommandType : byte
{
    NO_COMMAND                      =   0,
    GET_VERSION                     =   1,
    READ_MEMORY                     =   2,
    WRITE_MEMORY                    =   3,
    PERFORM_OPERATION               =   4,
    GET_EVENT_LOG_INFO              =   5,
    SET_DATETIME                    =   6,
    READ_REAL_TIME_STATUS           =   7,
    READ_DEVICE_STATUS              =   8,
    GET_LOOP_IF_VERSION             =   9,
    GET_LOOP_IF_CURRENT_ADDRESS     =   10,
    GET_CLOUD_OTP                   =   11,
    GET_CLOUD_DIGEST                =   12,
    SET_FAN_SPEED                   =   13,
    REAL_TIME_FOR_CLOUD             =   14,
    /// <summary>
    /// Detector command codes begin at 32. The other families begin at 64 for the loop interface,
    /// 96 for debug and 112 for restart, which leaves gaps between the groups.
    /// </summary>
    READ_DETECTOR_RT_DATA           =   32,
    READ_DETECTOR_ATE_PARAMS        =   33,
    WRITE_DETECTOR_ATE_PARAMS       =   34,
    READ_DETECTOR_SETTINGS          =   35,
    WRITE_DETECTOR_SETTINGS         =   36,
    READ_DETECTOR_DATALOG           =   37,
    RESTART_DETECTOR_DATALOG        =   38,
    LOOP_IF_POLL                    =   64,
    LOOP_IF_VERSION                 =   65,
    LOOP_IF_CURRENT_ADDRESS         =   66,
    LOOP_IF_GET_LOGICAL_ADDRESS     =   67,
    LOOP_IF_EXTRA_DATA_FROM_PANEL   =   68,
    LOOP_IF_PROGRAMMING_DATA        =   69,
    LOOP_IF_GET_PHYSICAL_ADDRESS    =   70,
    DEBUG_SET_FAN_SPEED             =   96,
    DEBUG_SET_RELAYS                =   97,
    DEBUG_READ_RAW_DATA             =   98,
    DEBUG_DETECTORS_ON_OFF          =   99,
    RESTART                         =  112,
    RUN_BOOTLOADER                  =  113
};

namespace SellaNex.Data
{
    /// <summary>
    /// Describes one addressed object. The Block number is sorted into device families by fixed,
    /// non-overlapping ranges, and Point and Zone refine that family into a specific item.
    /// </summary>
    public struct WSPayload
    {
        public uint Block;
        public uint Cluster;
        public uint Panel;
        public uint Point;
        public uint Zone;

        public bool EVAC;
        public bool FSD;

        public bool External;
        public int Group;
        public ulong ObjectId;
        public int ObjectType;

        /// <summary>
        /// Block is unsigned, so this one bound covers every loop block from 0 to 15.
        /// </summary>
        public bool IsLoopAddress { get { return Block <= 15; } }
        public bool IsIFM4IOAddress { get { return Block >= 32 && Block <= 47; } }
        public bool IsPSUAddress { get { return Block >= 64 && Block <= 67; } }
        public bool IsExtinguisherAddress { get { return Block >= 96 && Block <= 119; } }
        public bool IsIFM4RAddress { get { return Block >= 128 && Block <= 143; } }
        public bool IsFPMLEDAddress { get { return Block >= 160 && Block <= 166; } }
        public bool IsIFM16IOAddress { get { return Block >= 168 && Block <= 171; } }
        public bool IsIFMNETAddress { get { return Block == 196; } }
        public bool IsIFMDIALAddress { get { return Block == 197; } }
        public bool IsIFMLANAddress { get { return Block == 198; } }
        public bool IsPanelAddress { get { return Block >= 200 && Block <= 214; } }
        public bool IsActionAddress { get { return Block == 240; } }
        public bool IsTimerAddress { get { return Block == 241; } }
        public bool IsGroupAddress { get { return Block == 242; } }
        public bool IsZoneAddress { get { return Block == 244; } }
        public bool IsEquationAddress { get { return Block == 245; } }

        /// <summary>
        /// These two checks overlap the loop range. A payload with FSD set and Block 0 also reports
        /// IsLoopAddress as true.
        /// </summary>
        public bool IsFA100Detector1 { get { return FSD && Block == 0; } }
        public bool IsFA100Detector2 { get { return FSD && Block == 1; } }
        /// <summary>
        /// A value of 0xFFFF in both Point and Zone marks the loop itself rather than one point on
        /// it. If only one of the two is 0xFFFF, the payload still counts as a single point.
        /// </summary>
        public bool IsEntireLoop { get { return Point == 0xFFFF && Zone == 0xFFFF; } }

        /// <summary>
        /// Panel points 35 to 37 are the whole call-status range. The three checks below each take
        /// one value from this range.
        /// </summary>
        public bool IsCallStatus { get { return IsPanelAddress && (Point >= 35 && Point <= 37); } }
        public bool IsAlarmDialer { get { return IsPanelAddress && Point == 35; } }
        public bool IsFaultDialer { get { return IsPanelAddress && Point == 36; } }
        public bool IsInfoDialer  { get { return IsPanelAddress && Point == 37; } }

        public bool IsDialerPSTN { get { return IsIFMDIALAddress && Point == 0; } }
        public bool IsDialerGSM { get { return IsIFMDIALAddress && Point == 1; } }
        public bool IsDialerSupervision { get { return IsIFMDIALAddress && Point == 2; } }

        public bool IsExtinguisher { get { return IsExtinguisherAddress && Point == 0; } }
        public bool IsManualExtinguisher { get { return IsExtinguisherAddress && Point == 2; } }
        public bool IsAutoExtinguisher { get { return IsExtinguisherAddress && Point == 3; } }

        /// <summary>
        /// The EVAC flag picks which of two tables is used, and the two tables share only the group
        /// block, 242. Some blocks are matched by neither table, such as panel blocks 200 to 214,
        /// FPM LED, network, LAN, action and equation blocks, so they fall through to UNDEFINED.
        /// </summary>
        public FireItem BlockItemType
        {
            get
            {
                if (!EVAC)
                {
                    // The loop range is split by IsEntireLoop. For example, Block 5 with Point
                    // 0xFFFF and Zone 0xFFFF gives LOOP, while Block 5 with Point 3 gives POINT.
                    if (IsLoopAddress && IsEntireLoop) return FireItem.LOOP;
                    if (IsLoopAddress && !IsEntireLoop) return FireItem.POINT;

                    if (IsIFM4IOAddress) return FireItem.IFM4IO;
                    if (IsExtinguisherAddress) return FireItem.EXTINCTION;

                    if (IsPSUAddress) return FireItem.PSU;

                    if (IsIFM4RAddress) return FireItem.IFM4R;

                    if (IsIFM16IOAddress) return FireItem.IFM16IO;

                    if (IsIFMDIALAddress) return FireItem.DIALER;

                    if (IsTimerAddress) return FireItem.TIMER;
                    if (IsGroupAddress) return FireItem.GROUP;

                    if (IsZoneAddress) return FireItem.ZONE;
                }
                else
                {
                    // When EVAC is set, only these five fixed block numbers are recognised. Any
                    // loop, IFM or zone block gives UNDEFINED here.
                    if (IsGroupAddress) return FireItem.GROUP;
                    if (Block == 220)   return FireItem.AUDIO_TIMER;
                    if (Block == 222)   return FireItem.AUDIO_ZONE; 
                    if (Block == 223)   return FireItem.AUDIO_SOURCE;
                    if (Block == 226)   return FireItem.AUDIO_AMP;
                }

                // This is reached by any block that is not matched in the chosen branch, for
                // example Block 205 when EVAC is clear, or Block 242 being the only match in the
                // 240s when EVAC is set.
                return FireItem.UNDEFINED;
            }
        }

        /// <summary>
        /// Packs the object kind and its index within that family through
        /// SellaNexHelper.ComposeLoopTypeIdx. Loop items and undefined blocks pass subtype 0 with
        /// the raw Block number. For example, Block 5 gives (0, 5), and Block 34 gives (IFM4IO, 2).
        /// </summary>
        public uint BlockToLoopTypeIdx
        {
            get
            {
                uint subtype, subindex;

                FireItem type = BlockItemType; // Local copy needed as BlockItemType access isn't constant time
                // These three results keep the raw Block number, so LOOP and POINT on the same
                // loop produce the same value. UNDEFINED blocks such as 205 also pass through
                // unchanged.
                if (type == FireItem.POINT || type == FireItem.LOOP || type == FireItem.UNDEFINED)
                {
                    subtype = 0;
                    subindex = Block;
                }
                else
                {
                    // The FireItem value itself becomes the subtype. For example, PSU gives 0x87.
                    subtype = (uint)type;
                    switch (type)
                    {
                        // Each subtraction takes away the start of that family's Block range.
                        // BlockItemType only returns these types when Block is inside the range,
                        // so the result starts at 0. For example, Block 66 gives PSU index 2, and
                        // Block 119 gives extinguisher index 23.
                        case FireItem.IFM4IO:      subindex = Block - 32; break;
                        case FireItem.PSU:         subindex = Block - 64; break;
                        case FireItem.EXTINCTION:  subindex = Block - 96; break;
                        case FireItem.IFM4R:       subindex = Block - 128; break;
                        case FireItem.IFM16IO:     subindex = Block - 168; break;
                        case FireItem.L_POINT:     subindex = Block - 188; break;
                        case FireItem.T_POINT:     subindex = Block - 189; break;

                        // DIALER, TIMER, GROUP, ZONE and the audio types each occupy a single
                        // block number. They all get subindex 0, so for these the subtype alone
                        // tells the objects apart.
                        default:
                            subindex = 0; break;
                    }
                }

                return SellaNexHelper.ComposeLoopTypeIdx(subtype, subindex);
            }
        }
    }
}
