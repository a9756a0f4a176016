using System;

namespace SellaNex
{
    public enum ACROperation
    {
        COPY = 0,
        SET = 1,
        RESET = 2,
        RESET_ALL = 3
    };

    public enum APIRole
    {
        /// <summary>
        /// int.MinValue keeps UNDEFINED apart from every real role value. The role numbers are not
        /// contiguous.
        /// </summary>
        UNDEFINED = int.MinValue,
        USER = 1,
        INSTALLER = 2,
        DESIGNER = 33
    };

    public enum APIStatus
    {
        UNINITIALIZED = 0,
        OK = 1,
        ONLY_WS_FAULT = 2,
        ONLY_REST_FAULT = 3,
        REST_AND_WS_FAULT = 4
    };

    public enum CloudContext
    {
        INTRUSION = 0,
        FIRE = 1,
        AUDIO = 2,
        EVAC = 3
    };

    public enum Endpoint
    {
        REST = 0,
        DATA = 1,
        WEBSOCKET = 2,
        PUSH = 3,
        MY_TEST = 4
    };

    /// <summary>
    /// Codes from 0xFFFA to 0xFFFF are raised on the client side and never come from the service.
    /// All service codes stay at 128 or below, so the two groups cannot collide.
    /// </summary>
    public enum ErrorCode
    {
        /* ---- SDK ----

         * Not API related */

        UNIMPLEMENTED                = 0xFFFF,
        SDK_PRELIMINARYFAILED        = 0xFFFE,
        SDK_OPERATIONCANCELED        = 0xFFFD,
        SDK_HTTPREQUESTFAILED        = 0xFFFC,
        SDK_HTTPUNSUCCESSFUL         = 0xFFFB,
        SDK_JSONPARSINGFAILED        = 0xFFFA,


        /* ---- API ---- */

        // API Hq Errors
        NOERROR                   = 0,
        BADVERB                   = 1,
        BADMETHOD                 = 2,
        MISSINGPARAMETER          = 3,
        BADPARAMETER              = 4,
        NOTIMPLEMENTED            = 5,
        EXCEPTION                 = 6,
        SSLREQUIRED               = 7,
        PDOEXCEPTION              = 8,
        BADCONTENTTYPE            = 9,
        BADCONTENTLENGTH          = 10,
        BADURL                    = 11,
        BADCONTEXT                = 12,
        ERROR_PHP                 = 13,
        MAINTENANCE               = 14,
        FATAL_PHP                 = 15,

        // API Users
        NOUSER                    = 16,      // account does not exist
        AUTHFAILED                = 17,
        USERDISABLED              = 18,

        INVALIDTOKEN              = 19,      // User token is not a valid one
        NOUSERROLE                = 20,      // account is not a user (but admin or installer)
        NOINSTALLERROLE           = 21,      // account is not an installer (but admin and user)
        NOREQUESTEDRROLE          = 22,      // account doesn't have the requested role
        USERBINDERROR             = 23,      // User bind error
        USERUNBINDERROR           = 24,      // User unbind error
        TRANSFERADMINERROR        = 25,      // WHile transferring admin rights
        SETCONTROLLEDBYERROR      = 26,      // While activating a Controlled by relation
        TOKENEXPIRED              = 27,      // Token expired
        BADAPPID                  = 28,      // Invalid AppId
        INVALIDPUSHTOKEN          = 29,      // Invalid push token
        PUSHUSERNOTFOUND          = 30,      // Users to send push to were not found
        //Reserved for future use 31

        // API RPC
        RPCCONNERROR              = 32,      // Connection Error while proxying call to router
        RPCCONNCONFIG             = 33,      // Configuration Error while proxying call to router
        RPCCONNBADRESP            = 34,      // Device sent wrong response
        RPCEXCEPTION              = 35,      // General exception raised

        // API DEV
        DEVUNKNOWN                = 48,      // Device unknown (General error)
        DEVEXCEPTION              = 49,      // Exception (Runtime error)
        DEVPROGRAMMING            = 50,      // Device is in programming
        DEVBADCODE                = 51,      // Code is not allowed on this device (in terms of length for example)
        DEVCODEINSTALLER          = 52,      // Invalid installer code
        DEVCODEDISABLED           = 53,      // Code is disabled for the specific operation requested on device
        DEVCODETIMERDISABLED      = 54,      // Code is currently of no use cause of timers
        DEVCODENOAREAS            = 55,      // User code has no areas enabled
        DEVUNAUTHROLE             = 56,      // Device restricted operation to another role
        DEVBADVERSION             = 57,      // Device Version not compatible
        DEVCODEREQUIRED           = 58,      // Device requires a code for this operation
        DEVBADRESPONSE            = 59,      // Bad or cross response from device
        DEVBADMODEL               = 60,      // Cam Operation not supported by device
        DEVTOOMANYHANDLES         = 61,      // Device has exhausted all CAM handles
        DEVBADHANDLE              = 62,      // Handle supplied is not valid
        DEVCOBSERROR              = 63,      // THe device raised a COBS encode/decode error
        DEVCOMMANDASSERTION       = 64,      // Command assertion failed
        DEVCRC8ERROR              = 65,      // Crc8 check failed
        DEVCODEINDEXMISMATCH      = 66,      // Device codes are configured in a different order than what is expected by remote cloud service
        DEVCOMMANDDISABLED        = 67,      // Command is disabled
        DEVNOMAPS                 = 68,      // Device doesn't contain maps
        DEVMAPZIPERROR            = 69,      // Error while uploading maps (perhaps non-matching zips)
        DEVNOONVIF                = 70,      // Device doesn't support ONVIF
        DEVONVIFERROR             = 71,      // Error in ONVIF SetZoomFocus

        // API SLG
        SLGFTPBADCHANNEL          = 80,      // Bad channel used for ftp retrieval
        SLGFTPCONNERROR           = 81,      // Connection error while trying to connect ftp
        SLGFTPLOGINERROR          = 82,      // Login error in ftp
        SLGFTPSESSIONCLOSED       = 83,      // FTP session closed by the panel
        SLGFTPNOFILES             = 84,      // Nothing returned from panel
        SLGFTPZIPERROR            = 85,

        // API DEV - Storage delivery
        DEVSNAPSHOTERROR          = 90,      // shanpshot unsupported or compressed
        DEVCHUNKSIZEMISMATCH      = 91,      // Chunk size mismatch while uploading snapshot
        DEVBADPARAMETER           = 92,      // Bad parameter for a command

        DEVCOMMANDNACK            = 93,      // Command not supported from panel
        DEVUNSUPPORTEDMODEL       = 94,      // Not implemented/unsupported device

        DEVALREADYBOUNDTOSELF     = 95,      // The user is already bound to the device
        CONFIGFSERROR             = 96,      // Internal error while generating configuration files
        CONFIGQUOTAEXCEEDED       = 97,      // User cloud storage quota exceeded

        // Customer Service Server
        CSSBADSERIAL              = 112,     // Wrong device serial
        CSSDEVICEALREADYASSIGNED  = 113,     // Device is already assigned
        CSSDISTRIBUTORMISMATCH    = 114,     // Selected distributor doesn't match one returned by customer service
        CSSDISTRIBUTORNOTAVAIL    = 115,     // Distributor not available
        CSSCODENOTAVAIL           = 116,     // Code not available
        CSSACCOUNTNOTVERIFIED     = 117,     // Account not verified another service is the owner
        CSSACCOUNTSUSPENDED       = 118,     // Account suspended
        CSSBADCOUNTRY             = 119,     // Country not supported for http binding
        CSSMISSINGPROVINCE        = 120,     // Province missing

        // Account Service
        CUSTOMEREXISTS             = 128     // Customer already exists
    }

    /// <summary>
    /// Alarm level of a zone as the service sends it in AlarmStatus (the points use the same values).
    /// </summary>
    public enum FireAlarmStatus
    {
        ZONE_STATUS_EARLY_WARNING = 1,
        ZONE_STATUS_PRE_ALARM = 2,
        ZONE_STATUS_ALARM = 3
    }

    public enum FireItemState
    {
        STANDBY = 0,
        OUTPUT_ON = 1,
        TEST = 2,
        BYPASSED = 3,
        FAULT = 4,
        EARLY_WARNING = 5,
        PRE_ALARM = 6,
        ALARM = 7,
        EXT_EXTERNAL_STOP = 8,
        EXT_MANUAL_STOP = 9,
        EXT_MANUAL_BYPASSED = 10,
        EXT_AUTO_BYPASSED = 11,
        PRE_EXTINGUISH = 12,
        EXTINGUISH = 13,
        NIGHT = 14,

        /// <summary>
        /// 0xFF sits outside the contiguous 0–14 state range, so an out-of-range or unknown state
        /// can be tested with a single value.
        /// </summary>
        UNDEFINED = 0xFF
    };


    /// <summary>
    /// These are bit flags, so several statuses can be set at once. Bit 0x80 is not assigned.
    /// </summary>
    [Flags]
    public enum DeviceStatus : ushort
    {
        ALARM = 0x01,
        PRE_ALARM = 0x02,
        EARLY_WARNING = 0x04,
        FAULT = 0x08,
        BYPASSED = 0x10,
        SOUNDER_DISABLED = 0x20,
        SOUNDER_ACTIVE = 0x40,
        NIGHT_MODE = 0x100,
        SOUNDER_SILENCED = 0x200,
        INVESTIGATION = 0x400,
        BUZZER_SILENCED = 0x800
    };

    /// <summary>
    /// Real object kinds start at 0x80, which leaves subtype 0 free to mean a loop item in
    /// BlockToLoopTypeIdx. WHOLE_MODBUS is the only negative value.
    /// </summary>
    public enum FireItem
    {
        WHOLE_MODBUS = -1,

        TIMER = 0x80,
        ZONE = 0x81,
        GROUP = 0x82,
        LOOP = 0x83,
        POINT = 0x84,
        IFM4IO = 0x85,
        IFM4R = 0x86,
        PSU = 0x87,
        IFM16IO = 0x88,
        PANEL = 0x89,
        DIALER = 0x8A,
        EXTINCTION = 0x8B,
        T_POINT = 0x91,
        L_POINT = 0x92,

        AUDIO_TIMER = 0x96,
        AUDIO_ZONE = 0x97,
        AUDIO_SECTOR = 0x98,
        AUDIO_SOURCE = 0x99,
        AUDIO_AMP = 0x9A,
        AUDIO_FFT = 0x9B,

        AUDIO_NODE = 0xA0,
        AUDIO_FLASH_MEX = 0xA2,
        AUDIO_SD_CARD = 0xA3,

        UNDEFINED = 0xFF
    };

    /// <summary>
    /// Several names share a numeric value because each group of names only has meaning with its
    /// own operation. For example, EXCLUDE, ACTIVATE, START_TEST and PATTERN_1 are all 1. Parsing a
    /// number back into this enum therefore cannot tell which name was meant.
    /// </summary>
    public enum FireObjectValue
    {
        // Include & Exclude
        EXCLUDE = 1,
        INCLUDE = 0,

        // Activation & Inactivation
        INACTIVATE = 0,
        ACTIVATE = 1,

        // Activation with bypass and priority
        FORCE_INACTIVE = 2,
        FORCE_ACTIVE_UPTOEQ = 3,
        FORCE_INACTIVE_UPTOEQ = 4,

        // Start & End Test
        START_TEST = 1,
        END_TEST = 2,

        // Activation Patterns
        PATTERN_1 = 1,
        PATTERN_2 = 2,
        PATTERN_3 = 3,

        // Extinguishers Activation
        RELEASE = 15,

        // Call Types
        CALL_ALARM = 1,
        CALL_FAULT = 2,
        CALL_INFO = 4,
        CALL_ALARMFAULT = 3,
        CALL_FAULTINFO = 6,
        CALL_ALARMINFO = 5,
        CALL_ALL = 7
    };

    /// <summary>
    /// As with FireObjectValue, the numbers repeat between groups, so ACTIVATION and TEST are both
    /// 1. The meaning depends on the target object.
    /// </summary>
    public enum FireObjectOperation
    {
        // General Operations
        EXCLUSION = 0,
        ACTIVATION = 1,
        TEST = 1,
        LED_ACTIVATION = 2,
        PARENT_ZONE_EXCLUSION = 3,

        // Calls Operations
        STOP_CALLS = 0,
        CALLS_EXCLUSION = 1,

        // Extinguishers Operations
        EXTINCTION = 0,
        EXTINCTION_AUTO = 1,
        EXTINCTION_MANUAL = 2,
        EXTIONCTION_STOP_VALVE = 3
    };

    public enum FireTarget
    {
        FPMCPU = 160,
        FPAM = 150
    };

    public enum FireDeviceType
    {
        COMPACT = 100,
        MAX = 101,
        ULTRA = 102,
        MICRO = 103,

        REPEATER = 228,

        UNKNOWN = 0
    };

    /// <summary>
    /// The values are OR-combined into one request mask. Bits 0x200, 0x400, 0x4000 and
    /// 0x400000–0x800000 are unassigned.
    /// </summary>
    [Flags]
    public enum FireDeviceFilter
    {
        INFO_DEVICE = 0x00001,
        INFO_PANELS = 0x00002,
        INFO_ZONES = 0x00004,
        INFO_LOOPS = 0x00008,
        INFO_POINTS = 0x00010,
        INFO_GROUPS = 0x00020,
        INFO_TIMERS = 0x00040,
        INFO_EXTINGUISHERS = 0x00080,
        INFO_CAMERAS = 0x00100,
        INFO_COUNTERS = 0x00800,
        INFO_PRIVACY_REVISION = 0x01000,
        OBJECT_MODE = 0x02000,
        DEVICES_AS_ARRAY = 0x08000,

        INFO_AUDIO_ZONES = 0x10000,
        INFO_AUDIO_SECTORS = 0x20000,
        INFO_AUDIO_AMPS = 0x40000,
        INFO_AUDIO_SOURCES = 0x80000,
        INFO_AUDIO_GROUPS = 0x100000,
        INFO_AUDIO_TIMERS = 0x200000,

        USER_INFO = 0x1000000
    };

    /// <summary>
    /// These values match the FireDeviceFilter bits with the same names, so the shared bits mean
    /// the same thing in both masks.
    /// </summary>
    [Flags]
    public enum BaseDeviceFilter
    {
        INFO_DEVICE = 0x00001,
        INFO_PRIVACY_REVISION = 0x01000,
        OBJECT_MODE = 0x02000,
        DEVICES_AS_ARRAY = 0x08000,

        USER_INFO = 0x1000000
    };

    public enum FireEventGroup
    {
        ALL = -1,
        ALARM = 0,
        FAULT = 1,
        INFO = 2,
        SUPERVISORY = 3,
        TEST = 4,
        DISABLE = 5,
        GAS = 6,
        EARLYWARNING = 7,
        GENERIC = 8,
        EVAC = 9
    };

    public enum EventClass
    {
        ALL = -1,
        MISC = 0,
        ALARMS_SABOTAGE = 1,
        FAULTS = 2,
        CALENDAR = 3,
        CLOUD = 4,
        EVAC = 5
    };

    public enum EventType
    {
        CUSTOM = 256,
        TRAINING = 257,
        NONCOMPLIANCE = 258,
        EVACUATIONTEST = 259,
        CLOUDMAINTENANCE = 260
    };

    public enum FileType
    {
        PDF, 
        XLS
    };

    // API 
    public enum DeviceType
    {
        ANDROID,
        IOS
    };

    [Flags]
    public enum FireFunctionalities
    {
        RULES_CAM = 0x1,
        MAPS = 0x2,
        EMULATED_FTP_IMG = 0x4,
        STATUS_ICONS = 0x8
    };

    public enum FireAudioItemState
    {
        STANDBY,
        STAFF_ALERT,
        ALERT,
        EVACUATION,
        FAULT,
        BYPASSED,
        TEST,
        OUTPUT_ON,
        LIVE_VOICE,
        PAUSED,
        PLAYING
    };

    public enum AudioSettingsType
    {
        EMERGENCY,
        MUSIC,
        VOICE
    };

    public enum EmergencyLevel
    {
        EVACUATION,
        ALERT,
        STAFF_ALERT
    }

    public enum EmergencyResult
    {
        NACK = -1,
        OK = 0,
        /// <summary>
        /// ALREADY_AT_LEVEL takes the next implicit value, 1.
        /// </summary>
        ALREADY_AT_LEVEL
    }

    public struct AudioSetting
    {
        public VolEq Music, Voice, Emergency;
    };

    /// <summary>
    /// Sixteen single-bit flags fill the whole ushort, with OVER_RANGE at 0x8000. Adding another
    /// flag would need a wider underlying type.
    /// </summary>
    [Flags]
    public enum FSD_DetectorStatus : ushort
    {
        NONE                 = 0x0000,

        ALARM                = 0x0001,
        WARNING              = 0x0002,
        CUSTOM               = 0x0004,
        FAULT_NOT_PRESENT    = 0x0008,
        FAULT_NO_RESPONSE    = 0x0010,
        FAULT_OPTICS         = 0x0020,
        FAULT_CONTAMINATION  = 0x0040,
        INIT_OPTICS          = 0x0080,

        INIT_QUICK_COMPENSATION = 0x0100,
        FAULT_HIGH_FLOWRATE  = 0x0200,
        FAULT_LOW_FLOWRATE   = 0x0400,
        FAULT_FLOWMETER      = 0x0800,

        INIT_FLOWMETER       = 0x1000,
        HIGH_TEMPERATURE     = 0x2000,
        EXCLUDED             = 0x4000,
        OVER_RANGE           = 0x8000
    };

    [Flags]
    public enum FSD_GeneralStatus : ushort
    {
        NONE                         = 0x0000,

        CORRUPTED_DATA_PROGRAMMING   = 0x0001,
        FIRMWARE_UPDATE_FAULT        = 0x0002,
        PRIMARY_SUPPLY_FAULT         = 0x0004,
        AUXILIARY_SUPPLY_FAULT       = 0x0008,
        BLOWER_FAULT                 = 0x0010,
        LOOP_NOT_RESPONDING          = 0x0020,
        LOOP_ISOLATION_OPEN          = 0x0040,
        WIFI_MODULE_NOT_PRESENT      = 0x0080,
        WIFI_NOT_RESPONDING          = 0x0100,
        WIFI_NOT_CONNECTED           = 0x0200,
        INTERCONNECTION_FAULT        = 0x0400,

        /// <summary>
        /// When this bit is set, FSD_ServiceModeDetails says which sources requested service mode.
        /// More than one source can be set at once.
        /// </summary>
        SERVICE_MODE                 = 0x0800,  // bitmask indicating entity(ies) that put the FSD-651 device in service mode. Details defined by structure FSD_ServiceModeDetails

        DAYNIGHT_MODE                = 0x1000
    };

    [Flags]
    public enum FSD_ServiceModeDetails : byte
    {
        BY_INPUT                    = 0x01,
        BY_MENU                     = 0x02,
        BY_HOST                     = 0x04,
        BY_CLOUD                    = 0x08,

        BY_SWITCH                   = 0x10,

        UNUSED_A                    = 0x20,
        UNUSED_B                    = 0x40,
        UNUSED_C                    = 0x80
    };

    /// <summary>
    /// The low nibble holds detector 1 bypass sources and the high nibble holds detector 2, in the
    /// same order, so shifting a detector 1 mask left by 4 gives the matching detector 2 mask.
    /// </summary>
    [Flags]
    public enum FSD_DetectorsBypassDetails : byte
    {
        DET1_BY_INPUT               = 0x01,
        DET1_BY_MENU                = 0x02,
        DET1_BY_HOST                = 0x04,
        DET1_BY_CLOUD               = 0x08,

        DET2_BY_INPUT               = 0x10,
        DET2_BY_MENU                = 0x20,
        DET2_BY_HOST                = 0x40,
        DET2_BY_CLOUD               = 0x80
    };

    public enum FSD_DetectorClass
    {
        A,
        B,
        C
    };

    [Flags]
    public enum FSD_IORelayStatus : ushort
    {
        NONE                        = 0x0000,
        ACTIVE                      = 0x0001,
        INPUT_FAULT_SHORT           = 0x0002,
        INPUT_FAULT_OPEN            = 0x0004,

        OUTPUT_FAULT                = 0x0008,
        RESERVED                    = 0x0010,
        DIRECTION_OUTPUT            = 0x0020,
        POLARITY_NORMALLY_OPEN      = 0x0040,

        PULL_UP_NEGATIVE            = 0x0080
    };

    public enum FSD_Operation
    {
        VERIFY_PIN              = 0,
        PROGRAMMING_START       = 1,
        PROGRAMMING_END         = 2,
        START_FW_UPGRADE        = 3,
        REBOOT                  = 4,
        REFLASH_REBOOT          = 5,       /* Enter bootloader and start flashing (18A automatic upgrade version only) */

        SERVICE_MODE_ON         = 6,
        SERVICE_MODE_OFF        = 7,

        BYPASS_DETECTOR_1       = 8,
        INCLUDE_DETECTOR_1      = 9,
        BYPASS_DETECTOR_2       = 10,
        INCLUDE_DETECTOR_2      = 11,

        AUTOCALIBRATE_DETECTOR_1    = 12,
        AUTOCALIBRATE_DETECTOR_2    = 13,

        REMOTE_NONE             = 14,
        REMOTE_BACK             = 15,
        REMOTE_UP               = 16,
        REMOTE_DOWN             = 17,
        REMOTE_OK               = 18,

        FORCE_SEND_CURR_DATALOG_BLOCK   = 19,
        FORCE_SEND_DATALOG              = 20,
        STOP_SEND_DATALOG               = 21,

        RESET                   = 22
    };

    /// <summary>
    /// Error replies count down from 0xFF, while success replies start at 0x00. USER_PIN_OK and
    /// INSTALLER_PIN_OK only apply to VERIFY_PIN.
    /// </summary>
    public enum FSD_OperationResponseStatus
    {
        /* Valid for all operations */
        OK                  = 0x00,

        /* VERIFY_PIN only */
        USER_PIN_OK         = 0x01,
        INSTALLER_PIN_OK    = 0x02,

        SESSION_ALREADY_OPEN    = 0xFA,
        SESSION_ALREADY_CLOSED  = 0xFB,
        UPGRADE_SESSION_ALREADY_OPEN    = 0xFC,
        BUSY                    = 0xFD,
        NOT_SUPPORTED           = 0xFE,
        INVALID_PIN             = 0xFF
    };

    public enum FSD_IODirection
    {
        INPUT = 0,
        OUTPUT = 1
    }

    public enum FSD_IOPolarity
    {
        NORMALLY_CLOSED     = 0,
        NORMALLY_OPENED     = 1
    }

    public enum FSD_IOPullUp
    {
        POSITIVE_REFERENCE  = 0,
        NEGATIVE_REFERENCE  = 1
    }
}
