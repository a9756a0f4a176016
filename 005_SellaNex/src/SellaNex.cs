/*
 * Declares value types shared by the panel and cloud data: point kinds and directions, sounder and
 * tri-state values, keyboard event codes, report kinds, message formats and event categories. It
 * also declares two sequential-layout structs, one for audio levels and one for sound preferences.
 * Every enum here is int-based, so casting a number that no member names still succeeds and prints
 * as that bare number. WSDataCategory gives the same number to several pairs of names, so its
 * values should be compared by number, not by the text ToString returns.
 */
using System;
using System.Runtime.InteropServices;

//
// definizione delle strutture che sono parte del campo aDataType per lo stato
// del pannello, se il campo aData del DD_Buffer del pacchetto di stato e' 
// PanelStatus
//

namespace SellaNex
{
    
    //
    // valore di metrica Audio
    //
    [StructLayout (LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct VolEq
    {
        /// <summary>
        /// Sequential layout keeps these four Int32 fields in this order with no padding, 16 bytes
        /// in all, so reordering them changes the marshaled shape.
        /// </summary>
        public Int32 Volume;
        public Int32 Treble;
        public Int32 Mid;
        public Int32 Bass;
    }
    
    
    
    //
    // tipi di punto su pannello
    //
    public enum PointType
    {
        /// <summary>
        /// GENERIC is 0, so default(PointType) and a zero-filled field read as GENERIC, not
        /// UNDEFINED.
        /// </summary>
        GENERIC = 0x00,
        SENSOR = 0x01,
        INPUT_MODULE = 0x02,
        OUTPUT_MODULE = 0x03,
        IO_MODULE = 0x04,
        SIREN = 0x05,
        BUTTON = 0x06,
        /// <summary>
        /// The codes jump from BUTTON at 0x06 to INPUT at 0x14, so 0x07 to 0x13 have no name.
        /// </summary>
        INPUT = 0x14,
        OUTPUT = 0x15,
        SENSOR_IO = 0x16,
        LAMP = 0x17,
        GAS_DETECTOR = 0x18,
        PSU = 0x19,
        MIMIC = 0x1A,
        HUSH_BUTTON = 0x1B,
        FA100 = 0x1C,
        ARGUS_TRANSLATOR = 0x1D,
        /// <summary>
        /// RADIO_SENSOR to RADIO_BUTTON follow the order of SENSOR to BUTTON, each 0x1D above its
        /// wired counterpart: SENSOR 0x01 plus 0x1D gives RADIO_SENSOR 0x1E.
        /// </summary>
        RADIO_SENSOR = 0x1E,
        RADIO_INPUT = 0x1F,
        RADIO_OUTPUT = 0x20,
        RADIO_IO = 0x21,
        RADIO_SIREN = 0x22,
        RADIO_BUTTON = 0x23,
        /// <summary>
        /// The MODE_ members form a separate block from 0x3E8 (1000): input modes run from 0x3E8 to
        /// 0x3F1 and output modes from 0x3F2 to 0x3F8.
        /// </summary>
        MODE_INPUT_FIRE = 0x3E8,
        MODE_INPUT_GAS_CURRENT = 0x3E9,
        MODE_INPUT_SUPERVISION = 0x3EA,
        MODE_INPUT_MONITOR = 0x3EB,
        MODE_INPUT_GAS_RELE = 0x3EC,
        MODE_INPUT_DISABLE = 0x3ED,
        MODE_INPUT_COMMAND = 0x3EE,
        MODE_INPUT_SILENT = 0x3EF,
        MODE_INPUT_TX_ALARM = 0x3F0,
        MODE_INPUT_TX_FAULT = 0x3F1,
        MODE_OUTPUT_GENERIC = 0x3F2,
        MODE_OUTPUT_ALARM = 0x3F3,
        MODE_OUTPUT_FAULT = 0x3F4,
        MODE_OUTPUT_EXTINGUISH = 0x3F5,
        MODE_OUTPUT_COM_ALARM = 0x3F6,
        MODE_OUTPUT_COM_FAULT = 0x3F7,
        MODE_OUTPUT_RESET = 0x3F8,
        /// <summary>
        /// MODES_NUM is one past MODE_OUTPUT_RESET; 0x3F9 minus 0x3E8 gives 17, the number of MODE_
        /// members above it.
        /// </summary>
        MODES_NUM = 0x3F9,
        /// <summary>
        /// UNDEFINED is 0xFF (255), which lies between the radio block and the MODE_ block, so a
        /// range test against MODES_NUM also takes it in.
        /// </summary>
        UNDEFINED = 0x0FF
    }
    
    
    //
    // direzione di un punto su pannello
    //
    public enum PointIOType
    {
        NONE = 0,
        INPUT = 1,
        OUTPUT = 2,
        /// <summary>
        /// INPUT_OUTPUT is 3, the bitwise OR of INPUT (1) and OUTPUT (2), even though the enum has
        /// no Flags attribute.
        /// </summary>
        INPUT_OUTPUT = 3
    }
    
    
    // stato del buzzer sul pannello
    public enum SounderStatus
    {
        /// <summary>
        /// STANDBY is 0, so an unset SounderStatus reads as standby.
        /// </summary>
        STANDBY = 0,
        ACTIVE = 1,
        DISABLED = 2,
        FAULT = 3,
        SILENCED = 4
    }
    
    
    // test 3-state
    public enum Tristate
    {
        /// <summary>
        /// UNDEFINED is -1, so default(Tristate) and a zeroed field are FALSE; an unknown state has
        /// to be assigned UNDEFINED explicitly.
        /// </summary>
        UNDEFINED = -0x1,
        FALSE = 0x0,
        TRUE = 0x1
    }


    // tipi x eventi di bp a tastiera
    public enum SaveEventType
    {
        /// <summary>
        /// These four numbers match WSDataCategory SILENCE (214), SILENCE_RESTORE (215), REARM
        /// (231) and SILENCE_BUZZER (234), so a cast between the two enums keeps the number, though
        /// the names differ.
        /// </summary>
        SILENCE_SIREN = 214,
        RELEASE_SIREN = 215,
        RESET = 231,
        SILENCE_BUZZER = 234
    }


    //
    // report FA100
    //
    public enum ReportType
    {
        /// <summary>
        /// The values start at 0, so default(ReportType) is FA100_CUSTOM.
        /// </summary>
        FA100_CUSTOM = 0x00,
        FA100_COMMISSIONING = 0x01,
        FA100_MAINTENANCE = 0x02
    }

}

namespace SellaNex
{
    namespace Data
    {

        // formati di spedizione dati
        public enum WSDataType
        {
            /// <summary>
            /// ENROLL is 0, so default(WSDataType) is ENROLL, not UNKNOWN; UNKNOWN sits at 255, and
            /// 8 to 254 have no name.
            /// </summary>
            ENROLL = 0,
            USER = 1,
            NET = 2,
            STD = 3,
            CALENDAR = 4,
            CLIENT = 5,
            UPDATE = 6,
            UPDATE_AUDIOCHANGE = 7,
            UNKNOWN = 255
        }
        
        
        /// <summary>
        /// As in WSDataType, the first member is 0 and UNKNOWN is 255, so a zeroed value reads as
        /// ALERT.
        /// </summary>
        public enum WSResponseType
        {
            ALERT = 0,
            EVENT = 1,
            PONG = 2,
            UNKNOWN = 255
        }


        
        //
        // categorie di eventi
        //
        public enum WSDataCategory
        {
            /// <summary>
            /// EVACUATE_L2 at 0 is what default(WSDataCategory) gives; the next name is ALARM at
            /// 20, so 1 to 19 have no name.
            /// </summary>
            EVACUATE_L2 = 0,
            ALARM = 20,
            SMOKE_ALARM = 22,
            HEAT_ALARM = 24,
            EXITING_OUT_ACTIVATION = 26,
            PREALARM = 30,
            SMOKE_PREALARM = 32,
            HEAT_PREALARM = 34,
            /// <summary>
            /// Each *_EVENT_LIMIT value lies just below the next run of categories:
            /// ALARM_EVENT_LIMIT 39 sits between HEAT_PREALARM 34 and ALERT 40, so a test of &lt;=
            /// 39 takes in EVACUATE_L2 through HEAT_PREALARM.
            /// </summary>
            ALARM_EVENT_LIMIT = 39,
            ALERT = 40,
            EARLY_WARNING_EVENT_LIMIT = 43,
            GAS_ALARM = 44,
            GAS_PREALARM = 46,
            GAS_ALERT = 48,
            GAS_EVENT_LIMIT = 49,
            SUPERVISORY = 50,
            SUPERVISORY_EVENT_LIMIT = 59,
            MISSING = 60,
            FAULT = 62,
            LOOP_SHORT_IN = 64,
            LOOP_SHORT_OUT = 66,
            LOOP_OPEN = 68,
            DOUBLE = 70,
            LOOP_SHORT = 72,
            DIRTY = 74,
            CUSTOMER = 76,
            SHORT_INPUT = 78,
            OPEN_INPUT = 80,
            SHORT_OUTPUT = 82,
            OPEN_OUTPUT = 84,
            POWER = 86,
            TAMPER = 88,
            JAMMING = 90,
            MAINTENANCE = 92,
            OVERHEAT = 94,
            OVERLOAD = 96,
            BATT_INEFFIC = 98,
            BATT_LOW = 100,
            BATT_MISSING = 102,
            NTC_FAULT = 104,
            CHAMBER = 106,
            TOPOLOGY = 108,
            MAINS_FAULT = 110,
            GND_FAULT = 112,
            PRG_FAULT = 114,
            CPU_FAULT = 116,
            WRONG_TYPE = 118,
            MISSING_CONFIRMATION = 120,
            NO_CONFIRMATION = 121,
            /// <summary>
            /// From SHORT_LINE_A (122) to MICROPHONE_FAULT_RESTORE (139), each fault is even and
            /// its *_RESTORE partner is the next odd number, for example FAN_FAULT 136 and
            /// FAN_FAULT_RESTORE 137.
            /// </summary>
            SHORT_LINE_A = 122,
            SHORT_LINE_A_RESTORE = 123,
            SHORT_LINE_B = 124,
            SHORT_LINE_B_RESTORE = 125,
            SHORT_LINE_BACKUP = 126,
            SHORT_LINE_BACKUP_RESTORE = 127,
            IMPEDANCE_FAULT = 128,
            IMPEDANCE_FAULT_RESTORE = 129,
            LOW_VOLTAGE = 130,
            LOW_VOLTAGE_RESTORE = 131,
            CHANNEL_A_PROTECTION = 132,
            CHANNEL_A_PROTECTION_RESTORE = 133,
            CHANNEL_B_PROTECTION = 134,
            CHANNEL_B_PROTECTION_RESTORE = 135,
            FAN_FAULT = 136,
            FAN_FAULT_RESTORE = 137,
            MICROPHONE_FAULT = 138,
            MICROPHONE_FAULT_RESTORE = 139,
            MONITOR = 140,
            INFO_EVENT_LIMIT = 147,
            DISABLE_SMOKE = 148,
            DISABLE = 150,
            DISABLE_EVENT_LIMIT = 151,
            TEST = 152,
            TEST_EVENT_LIMIT = 153,
            /// <summary>
            /// TEST_EVENT_LIMIT and ACTIVE_EVENT_LIMIT are both 153, so parsing either name gives
            /// the same value and ToString of 153 may return either name.
            /// </summary>
            ACTIVE_EVENT_LIMIT = 153,
            /// <summary>
            /// Audio categories 160 to 165 use the same even/odd pairing, each alert at an even
            /// number and its *_RESTORE one above it.
            /// </summary>
            AUDIO_EVACUATION = 160,
            AUDIO_EVACUATION_RESTORE = 161,
            AUDIO_ALERT = 162,
            AUDIO_ALERT_RESTORE = 163,
            AUDIO_STAFF_ALERT = 164,
            AUDIO_STAFF_ALERT_RESTORE = 165,
            AUDIO_PLAY = 170,
            AUDIO_PLAY_REQUEST = 171,
            EMERGENCY = 172,
            LIVE_VOICE_REQUEST = 173,
            CALL_ACCEPTED = 174,
            HANG_UP_CALL = 175,
            FFT_TO_SPEAKERS = 176,
            /// <summary>
            /// FFT_TO_SPEAKERS is 176 and FFT_CALLING jumps to 204, leaving 177 to 203 unnamed.
            /// </summary>
            FFT_CALLING = 204,
            FFT_CALLING_RESTORE = 205,
            FFT_TALKING = 206,
            FFT_TALKING_RESTORE = 207,
            FFT_BUSY = 208,
            FFT_BUSY_RESTORE = 209,
            SILENCE_ALARM = 210,
            /// <summary>
            /// SILENCE_ALARM_REST and SILENCE_FAULT_REST use the shorter REST suffix, so a search
            /// for _RESTORE misses 211 and 213.
            /// </summary>
            SILENCE_ALARM_REST = 211,
            SILENCE_FAULT = 212,
            SILENCE_FAULT_REST = 213,
            SILENCE = 214,
            SILENCE_RESTORE = 215,
            PTT_ACTIVATION = 216,
            PTT_ACTIVATION_RESTORE = 217,
            /// <summary>
            /// ACTIVE_IN (220) and ACTIVE_OUT (222) pair with INPUT_ACTIVATION_RESTORE and
            /// OUTPUT_ACTIVATION_RESTORE; the INPUT_ACTIVATION and OUTPUT_ACTIVATION members
            /// further down are 318 and 319, not 220 and 222.
            /// </summary>
            ACTIVE_IN = 220,
            INPUT_ACTIVATION_RESTORE = 221,
            ACTIVE_OUT = 222,
            OUTPUT_ACTIVATION_RESTORE = 223,
            GUARDED = 224,
            /// <summary>
            /// SPOT_LIMIT and HW_RESET both equal 230, so once stored the two cannot be told apart,
            /// and ToString of 230 may return either name.
            /// </summary>
            SPOT_LIMIT = 230,
            HW_RESET = 230,
            REARM = 231,
            TEST_START = 232,
            VERIFY_START = 233,
            SILENCE_BUZZER = 234,
            INVESTIGATE = 235,
            FACTORY = 236,
            EVACUATE_L1 = 237,
            ENTERING_PROG = 238,
            EXITING_PROG = 239,
            DIAL_TEST = 240,
            SET_DATETIME = 241,
            CODE_ENTERED = 242,
            INFO = 243,
            OUTPUT_ACT_TEST = 244,
            ALERT_REQUEST = 245,
            EVAC_REQUEST = 246,
            /// <summary>
            /// MORE_EVENT 252 and DEBUG 254 leave 253 unnamed.
            /// </summary>
            MORE_EVENT = 252,
            DEBUG = 254,
            /// <summary>
            /// MAX_PANEL_EVENT_ID shares 255 with UNKNOWN, so an UNKNOWN value passes a test of
            /// &lt;= MAX_PANEL_EVENT_ID and may print as either name.
            /// </summary>
            MAX_PANEL_EVENT_ID = 255,
            /// <summary>
            /// The CLOUD_ block starts at 256, the first value above MAX_PANEL_EVENT_ID, and ends
            /// at 260; 261 to 270 are unnamed.
            /// </summary>
            CLOUD_CUSTOM = 256,
            CLOUD_FORMAZIONE = 257,
            CLOUD_NONCONFORMITA = 258,
            CLOUD_ESERCITAZ_EVAC = 259,
            CLOUD_MANUTENZIONE = 260,
            /// <summary>
            /// MAX_CLOUD_EVENT_ID and MAX_EVENT_ID share 271, while BIND and each member after it,
            /// up to FA100Operation at 331, lie above that value.
            /// </summary>
            MAX_CLOUD_EVENT_ID = 271,
            MAX_EVENT_ID = 271,
            BIND = 272,
            UNBIND = 273,
            DISENROLL = 274,
            ENROLL = 275,
            XFERADMIN = 276,
            BLOCKBINDING = 277,
            CHANGECONTROL = 278,
            REQUESTCONTROL = 279,
            DISABLED = 280,
            DEAD = 281,
            UNREACH = 282,
            TEMPUNREACH = 283,
            OK = 284,
            CHANGE = 285,
            RELOAD = 286,
            STATUS = 287,
            CALENDAR = 288,
            EVSTATUS = 289,
            NOTIFY = 290,
            BINDUSER = 291,
            UNBINDUSER = 292,
            BINDINSTALLER = 293,
            UNBINDINSTALLER = 294,
            CLOCKERR = 295,
            AUDIOCHANGE = 296,
            WARNING = 297,
            CUSTOM = 298,
            /// <summary>
            /// From HIGH_TEMPERATURE at 299 to FA100Operation at 331, the values rise by one with
            /// no gaps.
            /// </summary>
            HIGH_TEMPERATURE = 299,
            FAULT_DETECTOR_NOT_PRESENT = 300,
            FAULT_DETECTOR_NO_RESPONSE = 301,
            FAULT_DETECTOR_OPTICS = 302,
            FAULT_DETECTOR_CONTAMINATION = 303,
            FAULT_DETECTOR_HIGH_FLOWRATE = 304,
            FAULT_DETECTOR_LOW_FLOWRATE = 305,
            FAULT_DETECTOR_FLOWMETER = 306,
            FAULT_PROGRAMMING = 307,
            FAULT_FW_UPDATE = 308,
            FAULT_PRI_SUPPLY = 309,
            FAULT_AUX_SUPPLY = 310,
            FAULT_FAN = 311,
            FAULT_LOOP_NO_RESPONSE = 312,
            FAULT_LOOP_ISOLATOR = 313,
            FAULT_WIFI_NOT_PRESENT = 314,
            FAULT_WIFI_NO_RESPONSE = 315,
            FAULT_WIFI_NOT_CONNECTED = 316,
            FAULT_INTERCONNECTION = 317,
            INPUT_ACTIVATION = 318,
            OUTPUT_ACTIVATION = 319,
            REMOTE_OUTPUT_ACTIVATION = 320,
            SYSTEM_RESTART = 321,
            PROGRAMMING = 322,
            FW_UPDATE = 323,
            RECOGNIZED_PIN = 324,
            WRONG_PIN = 325,
            DETECTOR_EXCLUDED = 326,
            SERVICE_MODE = 327,
            FLOW_AUTOCAL = 328,
            FAILED_FLOW_AUTOCAL = 329,
            FAULT_CLOUD = 330,
            FA100Operation = 331,
            /// <summary>
            /// UNKNOWN is declared last but is 255, so by number it falls between DEBUG and
            /// CLOUD_CUSTOM, not at the end of the range.
            /// </summary>
            UNKNOWN = 255
        }
        
        
        /// <summary>
        /// With Flags, report kinds combine by bit: PV | FA100 is 5, and UNKNOWN (0) means no bit
        /// is set.
        /// </summary>
        [Flags]
        public enum TestReportTypes
        {
            /// <summary>
            /// Because UNKNOWN is 0, HasFlag(TestReportTypes.UNKNOWN) returns true for every value,
            /// so testing for it needs == UNKNOWN.
            /// </summary>
            UNKNOWN = 0,
            PV = 1,
            STIPA = 2,
            FA100 = 4
        }


        //
        // tipi di immagini
        //
        public enum ImageType
        {
            /// <summary>
            /// THUMBNAIL is 0 and is therefore default(ImageType).
            /// </summary>
            THUMBNAIL = 0,
            FULL = 1
        }
        
        
        // ripetizione di un calendario
        public enum CalendarRepeatInterval
        {
            /// <summary>
            /// NO_REPEAT is 0, so a default or zeroed interval means no repetition.
            /// </summary>
            NO_REPEAT =  0,       // no repeat, use RecDateTime
            DAILY =      1,       // use RecDateDay or RecDateMonth
            WEEKDAY =    2,       // use RecDateDay or RecDateMonth
            WEEKLY =     3,       // use RecDateDay or RecDateMonth
            MONTHLY =    4,       // use RecDateDay or RecDateMonth
            YEARLY =     5        // use RecDateDay or RecDateMonth
        }
        
        
        //
        // preferenze audio
        //
        [StructLayout (LayoutKind.Sequential, CharSet = CharSet.Ansi)] 
        public struct SoundPref
        {
            /// <summary>
            /// Sequential layout with CharSet.Ansi keeps the field order and marshals Sound, Type
            /// and Category as ANSI strings when the struct is passed to native code.
            /// </summary>
            public String Sound;
            public UInt64 Device;
            public String Type;
            public String Category;
            /// <summary>
            /// Class is nullable, so a missing class stays null and is not confused with 0.
            /// </summary>
            public Int32? Class;
        }
    }
}
