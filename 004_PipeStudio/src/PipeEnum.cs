/*
 * Gathers the program's named constants as enums nested in one class, so code refers to them as
 * PipeEnum.NodeType, PipeEnum.Actions and so on without creating an instance. The first group
 * covers the editor: actions, directions, node kinds, dialogs and billing filters. The HW_ and RT_
 * groups describe device settings and logged events, and several of them use 0xFF as a "no value"
 * member. Many enums set numbers explicitly or declare aliases that share a number, so a member's
 * value comes from its initialiser and not always from its place in the list.
 */
using System;
using System.ComponentModel.Design;
using System.Data.SqlClient;
using System.Dynamic;
namespace PipeStudio {
    public class PipeEnum{
        public PipeEnum() {
        }
        public enum UserControl {ucImpianto, ucFA100, ucDesigner, ucBillingList};
        /// <summary>
        /// Numbering runs implicitly from NONE = 0 to MOVE_SENSOR = 9. COPY_SENSOR is pinned to 99
        /// and MOVE_HOLE restarts at 10, so the members after it continue 11, 12 and so on up to
        /// CALIBRATE_SCALE = 19. A member inserted before MOVE_SENSOR would push it to 10 and
        /// collide with MOVE_HOLE.
        /// </summary>
        public enum Actions {NONE, ADD_SENSOR, ADD_V_PIPE, ADD_PIPE, ADD_T, ADD_V_T, ADD_HOLE, ADD_CAP, ADD_FLEX, MOVE_SENSOR, COPY_SENSOR = 99, MOVE_HOLE = 10, MOVE_T, ADD_LINE, ADD_QUAD, ADD_CIRCLE, ERASE, ADD_TRAP, ADD_FILTER, PASTE_BRANCH, CALIBRATE_SCALE}
        /// <summary>
        /// Values are not in compass order: UP = 4, DOWN = 5, NORTH = 6 and FREE_XY = 7. NONE is an
        /// alias of none, so both names equal 0 and compare equal.
        /// </summary>
        public enum Directions { none, EAST, SOUTH, WEST,UP,NORTH = 6,DOWN = 5, FREE_XY = 7, NONE = none};
        public enum ClassWhy {HighSens, LowSens, LowTime, LowFlow, LowBalancing, HighFlow, HighDist, HighLen, HighHoleNum, ExLen };
        public enum FILTER { FABS, TRAP, CHAMBER };
        public enum TreeMeasureMode { Real, Compliance };
        public enum CalcType { Standard, Flow, Speed, MANUAL = Standard, AUTO_BALANCING = Flow, AUTO_EXCLUSIVE = Speed };
        /// <summary>
        /// Each member is a single bit of a byte, so flags combine with |; for example, Email |
        /// LogBook = 0x05. Each Odd member is its partner shifted four bits left (Email 0x01,
        /// EmailOdd 0x10), so the low nibble holds one set of four channels and the high nibble
        /// holds the other.
        /// </summary>
        [Flags]
        public enum CloudEventMask : byte { None  = 0x00,Email=0x01,PushNotification=0x02,LogBook=0x04,FutureUse=0x08,EmailOdd=0x10,PushNotificationOdd=0x20,LogBookOdd=0x40,FutureUseOdd=0x80};
        public enum AlertDialogType {ASK, ERROR, VERIFIED, Information = VERIFIED, Error = ERROR};
        public enum FiltersBilling{ALL, BYSENSOR, BYFLOOR, BYTREE};
        /// <summary>
        /// Values are explicit and grouped by hundreds: the base kinds are 0 to 4, then 100, the
        /// 200s, the 300s, pipes in the 400s, holes and caps in the 500s, filter and trap in the
        /// 600s, and the A_ members in the 700s and 800s. N_MAIN_PIPE and the 504 to 506 members
        /// are listed last but fall inside their groups' ranges.
        /// </summary>
        public enum NodeType {
            N_SENSOR = 0, N_PIPE = 1, N_FITTING = 2, N_ELBOW = 3, N_HOLE = 4, N_SENSOR_FA100 = 100,
            N_ELBOW_90 = 201, N_FITTING_T= 300, N_PVC_PIPE= 400, N_FLEX_PIPE=401,
            N_MANUAL_HOLE = 500,N_END_CAP=501,N_FLEX_CAP=502,N_TEST_CAP=503,N_FILTER=600,N_TRAP=601,
            A_CLIP=700,A_GLUE250=701,A_LABELS=702,A_JOINT=703,A_SENSOR_FAD100=704,
            A_SLIDING=705,A_TEL_JOINT=706,A_FILTER_25=707,A_FILTER_10=708,A_FILTER_50=709,
            A_ELBOW_45=801,A_GLUE500=805,A_OPENJOINT=806,A_CLEARTUBE=807,A_REDTUBE=808,
            A_3WVALVE=809,A_JOINT_M_F_1=810,A_JOINT_M_F_2=811,
            N_MAIN_PIPE=402,N_TEST_HOLE=504,N_0_HOLE=505,HOLE_TO_DESIGN=506
        };
        public enum Area { Africa, America, Antarctica, Asia, Atlantic, Australia, Etc, Europe, Indian, Pacific };
        public enum IOType { NAC, RELE };
        public enum ConnectionKind { Unknown, UsbSerial, WifiIp, Cloud, USB = UsbSerial, COM = WifiIp }

        #region HW_NAMESPACE
        public enum HW_Event {None = 0,
            AlwaysActive = 1,
		    Alarm = 2,
		    Warning = 3,
		    Faults = 4,
		    CustomEvent = 5,HighTemp = 6,
		    LoopRemoteOutput = 7,
		    DateChanged = 8,
		    RecognizedPin = 9,
		    WrongPin = 10
        }
        public enum HW_Action {
            Generic = 0,
            Rearm = 1,
            BuzzerMuting = 2,
            ServiceMode = 4,
            DetectorIsolation = 5,
            RelaySupervision = 6,
            ConventZoneSupervision = 7
        }
        public enum HW_Hardware {
            Rev0A = 0
        }

        public enum HW_Language {
            L_ENGLISH = 0,
            L_ITALIAN = 1,
            L_SPANISH = 2,
            L_FRENCH = 3,
            L_DUTCH = 4,
            L_CZECH = 5
        }
        public enum HW_Model {
            Model0A=0
        }

        public enum HW_Operator {
            AND = 0,
		OR = 1
        }
    
        public enum HW_Polarity {
            P_NC = 0,
            P_NO = 1
        }
        public enum HW_PullUp {
            v24 = 0,
            Ground = 1,
        }
        public enum HW_WifiEncryption {
            Open =0,
            WEP=1,
            WPA_PSK=2,
            WPA2_PSK=3,
            WPA_WPA2_PSK=4
        }

        public enum HW_WifiMode {
            Station = 1,
            AccessPoint = 2
        }
        #endregion

        #region RE_NAMESPACE

        public enum RT_EVENTS_CLS { Alarm,
            Fault, Generic, Debug };

        public enum RT_EVENTS_DETAIL { SHORT_CIRCUIT, OPEN_CIRCUIT,
            POWER_ON, BUTTON, WATCHDOG, SOFTWARE,
            HOST_USB, HOST_WIFI,
            INPUT_TERMINAL, LOCAL_MENU,
            LOOP, PROGRAMMING_TIMEOUT, HOST_ETH, CLOUD,
            NO_DETAILS = 0xFF };

        /// <summary>
        /// Apart from EV_NOEVENT = 0xFF, values are positional from EV_ALARM = 0 up to
        /// EV_FAULT_CLOUD = 37, so inserting or reordering a member renumbers every later one.
        /// </summary>
        public enum RT_EVENTS_ID { EV_ALARM = 0, EV_WARNING,
            EV_CUSTOM, EV_HIGH_TEMPERATURE,
            EV_FAULT_DETECTOR_NOT_PRESENT, EV_FAULT_DETECTOR_NO_RESPONSE,
            EV_FAULT_DETECTOR_OPTICS, EV_FAULT_DETECTOR_CONTAMINATION,
            EV_FAULT_DETECTOR_HIGH_FLOWRATE, EV_FAULT_DETECTOR_LOW_FLOWRATE,
            EV_FAULT_DETECTOR_FLOWMETER, EV_FAULT_PROGRAMMING, EV_FAULT_FW_UPDATE,
            EV_FAULT_PRI_SUPPLY, EV_FAULT_AUX_SUPPLY, EV_FAULT_FAN,
            EV_FAULT_LOOP_NO_RESPONSE, EV_FAULT_LOOP_ISOLATOR,
            EV_FAULT_WIFI_NOT_PRESENT, EV_FAULT_WIFI_NO_RESPONSE, EV_FAULT_WIFI_NOT_CONNECTED,
            EV_FAULT_INTERCONNECTION,
            EV_INPUT_ACTIVATION, EV_OUTPUT_ACTIVATION, EV_REMOTE_OUTPUT_ACTIVATION,
            EV_SYSTEM_RESTART, EV_REARM, EV_FACTORY,
            EV_SET_DATETIME, EV_PROGRAMMING, EV_FW_UPDATE,
            EV_RECOGNIZED_PIN, EV_WRONG_PIN,EV_DETECTOR_ISOLATED, EV_SERVICE_MODE,
            EV_FLOW_AUTOCAL, EV_FAILED_FLOW_AUTOCAL, EV_FAULT_CLOUD,
            EV_NOEVENT = 0xFF};

        public enum RT_EVENTS_WHO {
            DETECTOR1, DETECTOR2, 
            IO1, IO2, IO3, IO4,
            RELAY1, RELAY2, RELAY3, RELAY4, RELAY5, RELAY6,
            USER = 12, INSTALLER,
            CONTROLLER_CPU, LOOP_IF_CPU,NO_WHO = 0xFF };

        public enum RT_Series { S_IR,
            S_BLUE, S_CONTAM, S_FLOW = 4, S_TEMP, S_COUNT_ALL = 6,
            S_COUNT_ALARM, S_COUNT_WARNING, S_COUNT_CUSTOM,
            S_COUNT_FAULTS, S_THRESHOLD, S_TH_TEMP, S_TH_FLOW,
            S_TH_WARNING, S_TH_ALLARM, S_TH_CUSTOM };

        public enum HW_Supervision{
            S_DISABLED = 0,
            D_ENABLED = 1
         }

        public enum HW_DetClass {
            A=0,
            B=1,
            C=2,
            none = 255
        }

        public enum HW_Detector {
            Detector1 = 0,         Detector2 = 1, And = 2, Or = 3
        }

        /// <summary>
        /// HW_Detector members are indexes (Detector1 = 0, Detector2 = 1), but these are bits:
        /// Detector1 = 1, Detector2 = 2, and All = 3 equals Detector1 | Detector2. An index
        /// converts to its bit as 1 &lt;&lt; index.
        /// </summary>
        public enum HW_DetectorMask {
            None = 0,
            Detector1 = 1,
            Detector2 = 2,
            All = 3
        }

        public enum HW_Direction {
            D_INPUT = 0,
            D_OUTPUT = 1
        }

        public enum HW_Relay {
            Relay1 = 0, Relay2 = 1, Relay3 = 2, Relay4 = 3, Relay5 = 4, Relay6 = 5
        }

        public enum HW_LenClass {
            English = 0,Italian=1
        }

        /// <summary>
        /// Declaration order does not follow the numbers (DE = 4 is listed before ES = 2), and no
        /// member has 10 to 15, 26 to 31 or 42 to 47. The numbers also differ from HW_Language,
        /// where L_FRENCH is 3 while FR here is 8, so casting between the two enums by value gives
        /// a different language.
        /// </summary>
        public enum SW_LANGUAGE { EN = 0, IT = 1, DE = 4, ES = 2,FR = 8,PR = 3,CZ = 37, NL = 7, DA = 5 , 
            HR =6, EL = 9, FI =16, IS = 17, TR = 18 ,LT = 19, RS = 20, PL = 21, NO = 22, RO = 23, 
            RU = 24,EE = 25, HU = 32, LV = 33, SE = 34, BG = 35 , SI = 36, IR = 38 , ARB = 39, GE = 40, 
            MK = 41, EB = 48, AL = 49, SK = 50 };

        #endregion
    }

   }
