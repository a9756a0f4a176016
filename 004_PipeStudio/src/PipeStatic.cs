/*
 * Collects the application's shared constants and lookup tables in one place. These cover cloud
 * and INI names, numeric limits, folder and file paths built from the user's Documents folder and
 * the application base directory, layer-name helpers, and enum-to-text or enum-to-bitmap
 * dictionaries filled through PipeFunction.GET_String and Properties.Resources. The PipeStatic
 * fields are static and initialized in declaration order, so each path or table reads only fields
 * declared above it and captures their values once. The nested TimezoneRepository uses its own
 * static constructor to build per-area lists and an (area, index) lookup of tz regions, each with
 * a fixed minute offset that RegionEntry turns into a whole-hour Wi-Fi timezone clamped to
 * -11..13. SensorTimezoneHelper uses those lookups to keep an R_Sensor's cloud area, cloud region
 * and Wi-Fi hour consistent after reading and before writing, falling back to the Etc area when
 * the cloud region is unknown.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

using System.Drawing;
using System.Windows.Forms;
using NodaTime;
using NodaTime.TimeZones;

namespace PipeStudio
{
    /// <summary>
    /// The class holds only static members but is not itself static. Its static field initializers
    /// run once, top to bottom, no later than the first access to a static field. A field that read
    /// one declared further down would see null, and string concatenation would then give just its
    /// own suffix. An exception from any initializer, such as a failing GET_String call or resource
    /// load, surfaces as a TypeInitializationException on that first access.
    /// </summary>
    public class PipeStatic
    {
        /// <summary>Cloud REST API</summary>
        public const string CLOUD_REST_URL = "https://api.devicehub.example";
        /// <summary>Cloud WebSocket service</summary>
        public const string CLOUD_WS_URL   = "wss://ws.devicehub.example/events";
        /// <summary>
        /// The CLOUD_*_URL and INI_* values are const, so the compiler copies them into every
        /// assembly that references them. A changed value reaches those assemblies only after they
        /// are rebuilt.
        /// </summary>
        public const string CLOUD_DATA_URL = "https://data.devicehub.example";
        public const string CLOUD_PUSH_URL = "https://push.devicehub.example/api";
        /// <summary>
        /// INI_SECTION_SETTINGS is a section name and the INI_KEY_* and INI_*_TOKEN strings are key
        /// names. Nothing in this class reads or writes an INI file with them.
        /// </summary>
        public const string INI_SECTION_SETTINGS = "SETTINGS";
        public const string INI_KEY_TOKEN = "TOKEN";
        /// <summary>
        /// The four token names REST, WS, DATA and PUSH mirror the four CLOUD_*_URL constants
        /// above, one name per endpoint constant.
        /// </summary>
        public const string INI_REST_TOKEN = "REST";
        public const string INI_WS_TOKEN = "WS";
        public const string INI_DATA_TOKEN = "DATA";
        public const string INI_PUSH_TOKEN = "PUSH";
        public const string INI_KEY_USER = "USER";
        public const string IniEncryptionKey = "INI_ENCRYPTION_KEY_PLACEHOLDER";

        /// <summary>
        /// JsonStart and JsonNow are plain mutable statics with no initializer. Any reader must
        /// expect null until some caller assigns them.
        /// </summary>
        public static string JsonStart;
        public static string JsonNow;

        /// <summary>
        /// From here on, most values are public static fields rather than const or readonly. A
        /// reassignment anywhere changes them for every later reader. Values already derived from
        /// them at initialization keep the old text, such as the paths, CLOUD_APP_ID and the
        /// managed-layer set.
        /// </summary>
        public static uint SCHEME_VERSION = 2;

        public static int PIPE_SIZE = 3; // 3 mm inner diameter of pipes
        public static uint HEADER_SIZE = 1412; // 1412 bytes inside header

        // used for IO in sensor tab
        public static double MAX_VOLT_G_IO = 2.2;
        public static double MAX_VOLT_24_IO = 30;
        /// <summary>
        /// MIN_OHM_IO and MAX_OHM_IO together give the range 10 to 10001.
        /// </summary>
        public static double MAX_OHM_IO = 10001;
        public static double MIN_OHM_IO = 10;

        // Max features
        public static int MAX_NUM_FLOOR = 100;
        /// <summary>
        /// MAX_NUM_DETECTOR is 2. This matches the two single-detector entries in DetectorString
        /// and the DETECTOR1/DETECTOR2 entries in EventWho.
        /// </summary>
        public static int MAX_NUM_DETECTOR = 2;
        public static int MAX_NUM_HOLES = 2;

        // Default temperature threshold
        public static int DEFAULT_T_TIME = 85;

        public static double TEST_CAP_SIZE = 10;

        // Label for Pipe and Curve geom
        public static string TUBE_LABEL = "TUBE_";
        public static string CURVE_LABEL = "CURVE_";

        /// <summary>
        /// SW_VERSION feeds CLOUD_APP_ID, which is built once during type initialization.
        /// Reassigning SW_VERSION later leaves CLOUD_APP_ID with the old version text.
        /// </summary>
        public static string SW_VERSION = "1.3.0.4";

        /// <summary>
        /// SpecialFolder.Personal resolves to the user's Documents folder. GetFolderPath returns it
        /// without a trailing separator, which is why FOLDER_DOC_DIR starts its suffix with a
        /// backslash.
        /// </summary>
        public static string PATH_MYDOCUMENTS = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        /// <summary>
        /// This is the roaming application-data folder. None of the paths in this class is built
        /// from PATH_APPDATA.
        /// </summary>
        public static string PATH_APPDATA = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        /// <summary>
        /// Every folder path from here on ends with a backslash, so file names are appended with no
        /// separator of their own. For example, FOLDER_DB plus "pipe.db" gives
        /// &lt;Documents&gt;\...\DB\pipe.db. These are only strings; nothing here creates the
        /// directories.
        /// </summary>
        public static string FOLDER_DOC_DIR =  PATH_MYDOCUMENTS+@"\FAStudio\"; //documents\FAStudio
        public static string FOLDER_DB = FOLDER_DOC_DIR+@"DB\"; // documents\FAStudio\DB
        public static string MODEL_DB = FOLDER_DOC_DIR + @"model\"; // documents\FAStudio\model
        public static string LOG_DOC_DIR =  FOLDER_DOC_DIR+@"log\";//documents\FAStudio\log
        public static string FOLDER_SHOTS = FOLDER_DOC_DIR + @"shots\";//documents\FAStudio\shots
        public static string FOLDER_UPDATE = FOLDER_DOC_DIR + @"update\";//documents\FAStudio\update
        public static string FOLDER_HISTORY = FOLDER_DOC_DIR + @"history\";//documents\FAStudio\history
        public static string FOLDER_CONFIG = FOLDER_DOC_DIR + @"config\";//documents\FAStudio\config
        /// <summary>
        /// Unlike the other Documents subfolders, this folder name contains a space.
        /// </summary>
        public static string FOLDER_DB_DWGS = FOLDER_DOC_DIR + @"DWG SAVED\";//documents\FAStudio\DWG

        /// <summary>
        /// FOLDER_TEMP_IMPORT, FOLDER_TEMP_EXPORT and FOLDER_DESIGNER_DWGS are all built on
        /// FOLDER_TEMP, so all three live inside it on disk.
        /// </summary>
        public static string FOLDER_TEMP = FOLDER_DOC_DIR + @"TEMP\"; //documents\FAStudio\TEMP
        public static string FOLDER_TEMP_IMPORT = FOLDER_TEMP + @"IMPORT\"; // documents\FAStudio\Temp\Import
        public static string FOLDER_TEMP_EXPORT = FOLDER_TEMP + @"EXPORT\"; // documents\FAStudio\Temp\Export

        public static string FOLDER_DESIGNER_DWGS = FOLDER_TEMP + @"DWG\";

        public static string FILE_DB = FOLDER_DB + @"pipe.db";
        /// <summary>
        /// This has the same file name as FILE_BILLING_DIR further down, but sits under the
        /// Documents model folder rather than the application's model folder. The two paths are
        /// independent strings.
        /// </summary>
        public static string FILE_CURRENT_BILLING_DIR = MODEL_DB + @"BillingList.xls";
        /// <summary>
        /// This pairs with FILE_SHOTS_DIR in the same way: same document name, with the Documents
        /// model folder as root instead of the install folder.
        /// </summary>
        public static string FILE_CURRENT_SHOTS_DIR = MODEL_DB + @"Progettazione.doc";
        public static string FILE_LOCAL_HISTORY = FOLDER_HISTORY + @"history.txt"; // documents\FAStudio\history
        /// <summary>
        /// This settings.ini is in the Documents config folder. FILE_LOCAL_SETTINGS_MODEL_DIR names
        /// a file with the same name in the application's model folder, so the file name alone does
        /// not tell the two apart.
        /// </summary>
        public static string FILE_LOCAL_SETTINGS_DIR = FOLDER_CONFIG + @"settings.ini";

        // IMPORTANTE: serve per capire dove stiamo lavorando
        public static string FOLDER_WORKING_DIR =  AppDomain.CurrentDomain.BaseDirectory; 

        // Il percorso è dinamico X calcolarlo
        // Localization file CPP format
        public static string FOLDER_LANGUAGE_DIR = FOLDER_WORKING_DIR + @"language\"; 
        /// <summary>
        /// The install-relative paths append to FOLDER_WORKING_DIR without a leading backslash,
        /// because AppDomain.BaseDirectory normally already ends with one.
        /// </summary>
        public static string FOLDER_FONTS_DIR = FOLDER_WORKING_DIR + @"fonts\"; // Text3D Font
        public static string FOLDER_CONFIG_DIR = FOLDER_WORKING_DIR + @"config\";
        public static string FOLDER_MODEL_DIR = FOLDER_WORKING_DIR + @"model\"; // Billing + Shots
        public static string FILE_BILLING_DIR = FOLDER_MODEL_DIR + @"BillingList.xls";
        public static string FILE_SHOTS_DIR = FOLDER_MODEL_DIR + @"Progettazione.doc";
        public static string FILE_CLASS_DIR = FOLDER_CONFIG_DIR + @"54-20.ini"; // Calc table
        public static string FILE_CURVE_DIR = FOLDER_CONFIG_DIR + @"curve.ini"; // Geom table
        public static string FILE_CATALOG_DIR = FOLDER_CONFIG_DIR + @"catalog.ini"; 
        /// <summary>
        /// general.ini lives in the install config folder (FOLDER_CONFIG_DIR), whereas
        /// FOLDER_CONFIG is the Documents config folder. The two field names differ only by the
        /// _DIR suffix, so check which root is meant before using either.
        /// </summary>
        public static string FILE_SW_SETTINGS_DIR = FOLDER_CONFIG_DIR + @"general.ini";
        public static string FILE_LOCAL_SETTINGS_MODEL_DIR = FOLDER_MODEL_DIR + @"settings.ini";
        public static string FILE_CHANGELOG = FOLDER_WORKING_DIR + @"Changelog.txt";
        /// <summary>
        /// FILE_UPDATE and FILE_UPDATE_SOURCE name the same INI file, one local under FOLDER_UPDATE
        /// and one at the remote folder. FILE_UPDATE_SOURCE spells out the full remote address
        /// instead of appending to FOLDER_UPDATE_SOURCE, so a new file name has to be written into
        /// both strings.
        /// </summary>
        public static string FILE_UPDATE = FOLDER_UPDATE + @"update_1_0_0_1.ini";
        public static string FILE_UPDATE_SOURCE = @"https://data.devicehub.example/software/fa_studio/update/update_1_0_0_1.ini";
        public static string FOLDER_UPDATE_SOURCE = @"https://data.devicehub.example/software/fa_studio/update/";

        public static string CLOUD_APP_NAME = "PipeStudio";
        // Stampa nel log e negli header http
        public static string CLOUD_APP_ID = "PipeStudio " + SW_VERSION;
        
        // Versione app cloud
        public static string CLOUD_APP_VERSION = "1.0.0";

        // URL da aprire nel browser in system.diagnostic - registrazione - reset password - cancella utente
        public static string CLOUD_TOS_URL = "https://my.devicehub.example/terms";
        public static string CLOUD_PRIVACYPOLICY_URL = "https://my.devicehub.example/privacy-policy";
        public static string REGISTRATION_URL = "https://my.devicehub.example/choose-profile";
        public static string FORGOT_PASSWORD_URL = "https://my.devicehub.example/forgot-password";
        public static string DELETE_ACCOUNT_URL = "https://my.devicehub.example/security";
        /// <summary>
        /// Layer names of the model entities.
        /// - LAYER_2D_EDITOR : standard editor geometry, labels and frame
        /// - LAYER_MAP       : imported background/device map
        /// </summary>
        public static string LAYER_MAP = "map";          // Imported DWG destination and 2D-editor background map
        public static string LAYER_SENSOR = "sensor";    // single-device markers
        public static string LAYER_STRUCT = "struct";    // tube segments + curve pipes + captrap wireframe
        public static string LAYER_HOLE = "hole";        // hole polylines + nozzles
        public static string LAYER_LABEL = "label";      // hole numbers (3D text)
        public static string LAYER_LENGTH = "length";    // side length text + rectangles
        public static string LAYER_DIA = "dia";          // diagram mode lines + labels
        public static string LAYER_NUMBER = "number";    // diagram mode holes + captions
        public static string LAYER_ZONE = "zone";        // zones + infill
        public static string LAYER_2D_EDITOR = "2d_editor"; // standard SHEET entities
        public static string LAYER_FRAME = "frame";      // paper frame border on sheet

        /// <summary>
        /// This is a case-insensitive membership test, so "Sensor" and "SENSOR" both count. Null or
        /// whitespace returns false before the set is consulted. Imported names such as
        /// "dwg|sensor" are never in the set, so they also return false.
        /// </summary>
        public static bool IsSoftwareManagedLayer(string layerName)
        {
            return !string.IsNullOrWhiteSpace(layerName) && SoftwareManagedLayers.Contains(layerName);
        }

        /// <summary>
        /// Imported layers get this prefix in front of their source name, which keeps them apart
        /// from the fixed layer names. For example, a source layer called "sensor" becomes
        /// "dwg|sensor": IsImportedLayer accepts it and IsSoftwareManagedLayer rejects it.
        /// </summary>
        public const string IMPORTED_LAYER_PREFIX = "dwg|";
        /// <summary>
        /// This is the argument given to PipeFunction.GET_String by GetImportedLayerDisplayName,
        /// not the text shown directly.
        /// </summary>
        public const string EMPTY_IMPORTED_LAYER_LABEL = "_Unnamed layer";

        /// <summary>
        /// A null source name is treated as empty, so the result for null is just the prefix
        /// "dwg|", which IsImportedLayer still reports as imported. The source name is not trimmed,
        /// lower-cased or otherwise normalized.
        /// </summary>
        public static string GetImportedLayerInternalName(string sourceLayerName)
        {
            return IMPORTED_LAYER_PREFIX + (sourceLayerName ?? string.Empty);
        }

        public static bool IsImportedLayer(string layerName)
        {
            // The whitespace check runs first, so null never reaches StartsWith. The prefix is
            // matched with OrdinalIgnoreCase, so "DWG|Walls" also counts as imported.
            return !string.IsNullOrWhiteSpace(layerName) &&
                   layerName.StartsWith(IMPORTED_LAYER_PREFIX, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A map layer is either the fixed map layer name in any casing, or any imported layer.
        /// This means every layer brought in with the prefix is treated as map content. Null gives
        /// false, because string.Equals with one null side is false and IsImportedLayer rejects
        /// null.
        /// </summary>
        public static bool IsMapLayer(string layerName)
        {
            return string.Equals(layerName, LAYER_MAP, StringComparison.OrdinalIgnoreCase) ||
                   IsImportedLayer(layerName);
        }

        /// <summary>
        /// A non-blank name comes back unchanged with its prefix, so "dwg|Walls" is returned as is.
        /// Only a null, empty or whitespace name is replaced, by the GET_String result for
        /// EMPTY_IMPORTED_LAYER_LABEL. That result is fetched on every call rather than cached.
        /// </summary>
        public static string GetImportedLayerDisplayName(string layerName)
        {
            if (!string.IsNullOrWhiteSpace(layerName))
            {
                return layerName;
            }

            return PipeFunction.GET_String(EMPTY_IMPORTED_LAYER_LABEL);
        }

        /// <summary>
        /// The set is built from the current LAYER_* values when the class initializes. It must
        /// therefore stay below their declarations, and it does not follow later reassignment of
        /// those public fields. All eleven LAYER_* names are listed, and the OrdinalIgnoreCase
        /// comparer makes lookups case-insensitive.
        /// </summary>
        private static readonly HashSet<string> SoftwareManagedLayers = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            LAYER_MAP,
            LAYER_SENSOR,
            LAYER_STRUCT,
            LAYER_HOLE,
            LAYER_LABEL,
            LAYER_LENGTH,
            LAYER_DIA,
            LAYER_NUMBER,
            LAYER_ZONE,
            LAYER_2D_EDITOR,
            LAYER_FRAME
        };

        /// <summary>
        /// Help manual for each software language
        /// </summary>
        public static Dictionary<PipeEnum.SW_LANGUAGE, string> Help_file = new Dictionary<PipeEnum.SW_LANGUAGE, string>()
        {
            {PipeEnum.SW_LANGUAGE.EN, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.IT, FOLDER_WORKING_DIR + @"\manuals\FA100_html_IT\Default.htm"},
            {PipeEnum.SW_LANGUAGE.ES, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.PR, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.DE, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.DA, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.HR, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.NL, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.FR, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.EL, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.FI, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.IS, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.TR, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.LT, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.RS, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.PL, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.NO, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.RO, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.RU, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.EE, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.HU, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.LV, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.SE, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.BG, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.SI, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.CZ, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.IR, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.ARB, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.GE, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.MK, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.EB, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.AL, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"},
            {PipeEnum.SW_LANGUAGE.SK, FOLDER_WORKING_DIR + @"\manuals\FA100_html_EN\Default.htm"}
        };

        /// <summary>
        /// Used for image popup descriptions in sensor settings
        /// </summary>
        public static Dictionary<PipeEnum.HW_Action, string> ActionString = new Dictionary<PipeEnum.HW_Action, string>()
        {
            {PipeEnum.HW_Action.Generic, PipeFunction.GET_String("_generic")},
            {PipeEnum.HW_Action.Rearm, PipeFunction.GET_String("_rearm")},
            {PipeEnum.HW_Action.BuzzerMuting, PipeFunction.GET_String("_buzzer muting")},
            {PipeEnum.HW_Action.ServiceMode, PipeFunction.GET_String("_service mode")},
            {PipeEnum.HW_Action.DetectorIsolation, PipeFunction.GET_String("_detector isolation")},
            {PipeEnum.HW_Action.RelaySupervision, PipeFunction.GET_String("_relay supervision")},
            {PipeEnum.HW_Action.ConventZoneSupervision, PipeFunction.GET_String("_convent. zone supervision")}
        };

        /// <summary>
        /// Each value is the result of PipeFunction.GET_String, computed once at type
        /// initialization and then stored. This differs from GetImportedLayerDisplayName, which
        /// calls GET_String on every use. The same holds for every GET_String-filled dictionary in
        /// this class.
        /// </summary>
        public static Dictionary<PipeEnum.HW_Relay, string> RelayString = new Dictionary<PipeEnum.HW_Relay, string>()
        {
            {PipeEnum.HW_Relay.Relay1, PipeFunction.GET_String("_relay1")},
            {PipeEnum.HW_Relay.Relay2, PipeFunction.GET_String("_relay2")},
            {PipeEnum.HW_Relay.Relay3, PipeFunction.GET_String("_relay3")},
            {PipeEnum.HW_Relay.Relay4, PipeFunction.GET_String("_relay4")},
            {PipeEnum.HW_Relay.Relay5, PipeFunction.GET_String("_relay5")},
            {PipeEnum.HW_Relay.Relay6, PipeFunction.GET_String("_relay6")}
        };

        /// <summary>
        /// Reading a HW_Event that has no entry through the indexer throws KeyNotFoundException,
        /// whereas TryGetValue returns false. None has its own entry, so the empty choice can be
        /// looked up like any other.
        /// </summary>
        public static Dictionary<PipeEnum.HW_Event, string> EventString = new Dictionary<PipeEnum.HW_Event, string>()
        {
            {PipeEnum.HW_Event.None, PipeFunction.GET_String("_none")},
            {PipeEnum.HW_Event.AlwaysActive, PipeFunction.GET_String("_always active")},
            {PipeEnum.HW_Event.Alarm, PipeFunction.GET_String("_alarm")},
            {PipeEnum.HW_Event.Warning, PipeFunction.GET_String("_warning")},
            {PipeEnum.HW_Event.Faults, PipeFunction.GET_String("_faults")},
            {PipeEnum.HW_Event.CustomEvent, PipeFunction.GET_String("_custom event")},
            {PipeEnum.HW_Event.HighTemp, PipeFunction.GET_String("_high temp")},
            {PipeEnum.HW_Event.LoopRemoteOutput, PipeFunction.GET_String("_loop_remote_output")},
            {PipeEnum.HW_Event.DateChanged, PipeFunction.GET_String("_date changed")},
            {PipeEnum.HW_Event.RecognizedPin, PipeFunction.GET_String("_recognized pin")},
            {PipeEnum.HW_Event.WrongPin, PipeFunction.GET_String("_wrong pin")}
        };

        /// <summary>
        /// The language names are literals in their own language and are not passed through
        /// GET_String. The key set here is the same as Help_file's: that table sends IT to its own
        /// manual and every other language, EN included, to the EN manual.
        /// </summary>
        public static Dictionary<PipeEnum.SW_LANGUAGE, string> LanguageString = new Dictionary<PipeEnum.SW_LANGUAGE, string>()
        {
            {PipeEnum.SW_LANGUAGE.EN, "English"},
            {PipeEnum.SW_LANGUAGE.IT, "Italiano"},
            {PipeEnum.SW_LANGUAGE.DE, "Deutsch"},
            {PipeEnum.SW_LANGUAGE.FR, "Français"},
            {PipeEnum.SW_LANGUAGE.ES, "Español"},
            {PipeEnum.SW_LANGUAGE.PR, "Português"},
            {PipeEnum.SW_LANGUAGE.NL, "Nederlands"},
            {PipeEnum.SW_LANGUAGE.CZ, "český"},
            {PipeEnum.SW_LANGUAGE.DA, "Dansk"},
            {PipeEnum.SW_LANGUAGE.HR, "Hrvatski"},
            {PipeEnum.SW_LANGUAGE.EL, "Ελληνικά"},
            {PipeEnum.SW_LANGUAGE.FI, "Suomalainen"},
            {PipeEnum.SW_LANGUAGE.IS, "Islenskur"},
            {PipeEnum.SW_LANGUAGE.TR, "Türkçe"},
            {PipeEnum.SW_LANGUAGE.LT, "Lietuvių"},
            {PipeEnum.SW_LANGUAGE.RS, "Српски"},
            {PipeEnum.SW_LANGUAGE.PL, "Polski"},
            {PipeEnum.SW_LANGUAGE.NO, "Norsk"},
            {PipeEnum.SW_LANGUAGE.RO, "Română"},
            {PipeEnum.SW_LANGUAGE.RU, "Русский"},
            {PipeEnum.SW_LANGUAGE.EE, "Eesti keel"},
            {PipeEnum.SW_LANGUAGE.HU, "Magyar"},
            {PipeEnum.SW_LANGUAGE.LV, "Latviski"},
            {PipeEnum.SW_LANGUAGE.SE, "Zviedru"},
            {PipeEnum.SW_LANGUAGE.BG, "български"},
            {PipeEnum.SW_LANGUAGE.SI, "Sloveno"},
            {PipeEnum.SW_LANGUAGE.IR, "ایران"},
            {PipeEnum.SW_LANGUAGE.ARB, "عربي"},
            {PipeEnum.SW_LANGUAGE.GE, "الجورجية"},
            {PipeEnum.SW_LANGUAGE.MK, "македонски"},
            {PipeEnum.SW_LANGUAGE.EB, "יְהוּדִי"},
            {PipeEnum.SW_LANGUAGE.AL, "shqiptare"},
            {PipeEnum.SW_LANGUAGE.SK, "slovenský"}
        };

        /// <summary>
        /// NO_WHO is the only key whose value is a literal rather than a GET_String result.
        /// </summary>
        public static Dictionary<PipeEnum.RT_EVENTS_WHO, string> EventWho = new Dictionary<PipeEnum.RT_EVENTS_WHO, string>()
        {
            {PipeEnum.RT_EVENTS_WHO.DETECTOR1, PipeFunction.GET_String("Detector 1")},
            {PipeEnum.RT_EVENTS_WHO.DETECTOR2, PipeFunction.GET_String("Detector 2")},
            {PipeEnum.RT_EVENTS_WHO.IO1, PipeFunction.GET_String("I/O 1")},
            {PipeEnum.RT_EVENTS_WHO.IO2, PipeFunction.GET_String("I/O 2")},
            {PipeEnum.RT_EVENTS_WHO.IO3, PipeFunction.GET_String("I/O 3")},
            {PipeEnum.RT_EVENTS_WHO.IO4, PipeFunction.GET_String("I/O 4")},
            {PipeEnum.RT_EVENTS_WHO.RELAY1, PipeFunction.GET_String("Relay 1")},
            {PipeEnum.RT_EVENTS_WHO.RELAY2, PipeFunction.GET_String("Relay 2")},
            {PipeEnum.RT_EVENTS_WHO.RELAY3, PipeFunction.GET_String("Relay 3")},
            {PipeEnum.RT_EVENTS_WHO.RELAY4, PipeFunction.GET_String("Relay 4")},
            {PipeEnum.RT_EVENTS_WHO.RELAY5, PipeFunction.GET_String("Relay 5")},
            {PipeEnum.RT_EVENTS_WHO.RELAY6, PipeFunction.GET_String("Relay 6")},
            {PipeEnum.RT_EVENTS_WHO.USER, PipeFunction.GET_String("User")},
            {PipeEnum.RT_EVENTS_WHO.INSTALLER, PipeFunction.GET_String("Installer")},
            {PipeEnum.RT_EVENTS_WHO.CONTROLLER_CPU, PipeFunction.GET_String("Main CPU")},
            {PipeEnum.RT_EVENTS_WHO.LOOP_IF_CPU, PipeFunction.GET_String("Loop interface CPU")},
            {PipeEnum.RT_EVENTS_WHO.NO_WHO, ""}
        };

        /// <summary>
        /// These are long descriptions, one per RT_EVENTS_ID. LoggerTrueString and
        /// LoggerFalseString below carry the same event keys in the same order, so an id found in
        /// one of the three tables can be read from the other two without KeyNotFoundException.
        /// </summary>
        public static Dictionary<PipeEnum.RT_EVENTS_ID, string> LoggerString = new Dictionary<PipeEnum.RT_EVENTS_ID, string>()
        {
            {PipeEnum.RT_EVENTS_ID.EV_ALARM, PipeFunction.GET_String("Alarm: measured obscuration exceeds the alarm threshold")},
            {PipeEnum.RT_EVENTS_ID.EV_WARNING, PipeFunction.GET_String("Warning: measured obscuration exceeds the warning threshold")},
            {PipeEnum.RT_EVENTS_ID.EV_CUSTOM, PipeFunction.GET_String("Custom event: measured obscuration exceeds the custom threshold")},
            {PipeEnum.RT_EVENTS_ID.EV_HIGH_TEMPERATURE, PipeFunction.GET_String("The air temperature is over the programmed threshold")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_NOT_PRESENT, PipeFunction.GET_String("The detector is not plugged in the slot")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_NO_RESPONSE, PipeFunction.GET_String("No response or fail response received from detector")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_OPTICS, PipeFunction.GET_String("Backlevel fault")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_CONTAMINATION, PipeFunction.GET_String("The detector is in contamination fault")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_HIGH_FLOWRATE, PipeFunction.GET_String("Flow rate is high (pipe breakage)")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_LOW_FLOWRATE, PipeFunction.GET_String("Flow rate is low (pipe blockage)")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_FLOWMETER, PipeFunction.GET_String("Flowmeter is in fault")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_PROGRAMMING, PipeFunction.GET_String("Programming data are corrupted")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_FW_UPDATE, PipeFunction.GET_String("Firmware update failted")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_PRI_SUPPLY, PipeFunction.GET_String("Primary supply is absent")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_AUX_SUPPLY, PipeFunction.GET_String("Auxiliary supply is absent")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_FAN, PipeFunction.GET_String("Blower is not running at the specified speed")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_LOOP_NO_RESPONSE, PipeFunction.GET_String("Communication fail on the addressable loop")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_LOOP_ISOLATOR, PipeFunction.GET_String("Loop isolator is open")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_WIFI_NOT_PRESENT, PipeFunction.GET_String("WiFi module is not plugged in the slot")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_WIFI_NO_RESPONSE, PipeFunction.GET_String("WiFi module is not responding")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_WIFI_NOT_CONNECTED, PipeFunction.GET_String("WiFi is not connected")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_INTERCONNECTION, PipeFunction.GET_String("Interconnection fault")},
            {PipeEnum.RT_EVENTS_ID.EV_INPUT_ACTIVATION, PipeFunction.GET_String("An Input terminal is activated / restored")},
            {PipeEnum.RT_EVENTS_ID.EV_OUTPUT_ACTIVATION, PipeFunction.GET_String("An output terminal / relay is activated / restored")},
            {PipeEnum.RT_EVENTS_ID.EV_REMOTE_OUTPUT_ACTIVATION, PipeFunction.GET_String("A remote output is activate via addressable loop")},
            {PipeEnum.RT_EVENTS_ID.EV_SYSTEM_RESTART, PipeFunction.GET_String("System restart")},
            {PipeEnum.RT_EVENTS_ID.EV_REARM, PipeFunction.GET_String("Rearming single detector o entire device")},
            {PipeEnum.RT_EVENTS_ID.EV_FACTORY, PipeFunction.GET_String("Restore factory default")},
            {PipeEnum.RT_EVENTS_ID.EV_SET_DATETIME, PipeFunction.GET_String("Changed date / time")},
            {PipeEnum.RT_EVENTS_ID.EV_PROGRAMMING, PipeFunction.GET_String("Enter/exit programming")},
            {PipeEnum.RT_EVENTS_ID.EV_FW_UPDATE, PipeFunction.GET_String("Fimrware update")},
            {PipeEnum.RT_EVENTS_ID.EV_RECOGNIZED_PIN, PipeFunction.GET_String("User PIN entered")},
            {PipeEnum.RT_EVENTS_ID.EV_WRONG_PIN, PipeFunction.GET_String("Wrong user PIN")},
            {PipeEnum.RT_EVENTS_ID.EV_DETECTOR_ISOLATED, PipeFunction.GET_String("Detector isolated (disabled)")},
            {PipeEnum.RT_EVENTS_ID.EV_SERVICE_MODE, PipeFunction.GET_String("Service mode (maintenance)  ")},
            {PipeEnum.RT_EVENTS_ID.EV_FLOW_AUTOCAL, PipeFunction.GET_String("Flowmeter auto-calibration")},
            {PipeEnum.RT_EVENTS_ID.EV_FAILED_FLOW_AUTOCAL, PipeFunction.GET_String("Flowmeter auto-calibration failed")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_CLOUD, PipeFunction.GET_String("Cloud connection fault")},
            {PipeEnum.RT_EVENTS_ID.EV_NOEVENT, PipeFunction.GET_String("")}
        };

        /// <summary>
        /// These are short texts for the active side of each event, such as "Alarm".
        /// EV_REMOTE_OUTPUT_ACTIVATION has no text of its own and shows "N/D" here as well as in
        /// LoggerFalseString.
        /// </summary>
        public static Dictionary<PipeEnum.RT_EVENTS_ID, string> LoggerTrueString = new Dictionary<PipeEnum.RT_EVENTS_ID, string>()
        {
            {PipeEnum.RT_EVENTS_ID.EV_ALARM, PipeFunction.GET_String("Alarm")},
            {PipeEnum.RT_EVENTS_ID.EV_WARNING, PipeFunction.GET_String("Warning")},
            {PipeEnum.RT_EVENTS_ID.EV_CUSTOM, PipeFunction.GET_String("Smoke is above custom threshold")},
            {PipeEnum.RT_EVENTS_ID.EV_HIGH_TEMPERATURE, PipeFunction.GET_String("Temperature is above threshold")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_NOT_PRESENT, PipeFunction.GET_String("Detector absent")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_NO_RESPONSE, PipeFunction.GET_String("Detector does not respond")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_OPTICS, PipeFunction.GET_String("Detector optics fault")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_CONTAMINATION, PipeFunction.GET_String("Detector contamination fault")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_HIGH_FLOWRATE, PipeFunction.GET_String("High airflow rate")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_LOW_FLOWRATE, PipeFunction.GET_String("Low airflow rate")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_FLOWMETER, PipeFunction.GET_String("Flowmeter fault")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_PROGRAMMING, PipeFunction.GET_String("Programming data is corrupted")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_FW_UPDATE, PipeFunction.GET_String("Firmware update failed")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_PRI_SUPPLY, PipeFunction.GET_String("No primary power supply")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_AUX_SUPPLY, PipeFunction.GET_String("No auxiliary power supply")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_FAN, PipeFunction.GET_String("Blower fault")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_LOOP_NO_RESPONSE, PipeFunction.GET_String("Addressable loop fault")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_LOOP_ISOLATOR, PipeFunction.GET_String("Loop isolator open")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_WIFI_NOT_PRESENT, PipeFunction.GET_String("WiFi module absent")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_WIFI_NO_RESPONSE, PipeFunction.GET_String("WiFi module does not respond")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_WIFI_NOT_CONNECTED, PipeFunction.GET_String("WiFi is not connected")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_INTERCONNECTION, PipeFunction.GET_String("Interconnection fault")},
            {PipeEnum.RT_EVENTS_ID.EV_INPUT_ACTIVATION, PipeFunction.GET_String("Input terminal activation")},
            {PipeEnum.RT_EVENTS_ID.EV_OUTPUT_ACTIVATION, PipeFunction.GET_String("Output terminal activation")},
            {PipeEnum.RT_EVENTS_ID.EV_REMOTE_OUTPUT_ACTIVATION, PipeFunction.GET_String("N/D")},
            {PipeEnum.RT_EVENTS_ID.EV_SYSTEM_RESTART, PipeFunction.GET_String("System restart")},
            {PipeEnum.RT_EVENTS_ID.EV_REARM, PipeFunction.GET_String("Rearm")},
            {PipeEnum.RT_EVENTS_ID.EV_FACTORY, PipeFunction.GET_String("Restore factory defaults")},
            {PipeEnum.RT_EVENTS_ID.EV_SET_DATETIME, PipeFunction.GET_String("Changed date/time")},
            {PipeEnum.RT_EVENTS_ID.EV_PROGRAMMING, PipeFunction.GET_String("Enter programming")},
            {PipeEnum.RT_EVENTS_ID.EV_FW_UPDATE, PipeFunction.GET_String("Start firmware update")},
            {PipeEnum.RT_EVENTS_ID.EV_RECOGNIZED_PIN, PipeFunction.GET_String("Entered PIN code")},
            {PipeEnum.RT_EVENTS_ID.EV_WRONG_PIN, PipeFunction.GET_String("Entered wrong PIN code")},
            {PipeEnum.RT_EVENTS_ID.EV_DETECTOR_ISOLATED, PipeFunction.GET_String("Detector excluded")},
            {PipeEnum.RT_EVENTS_ID.EV_SERVICE_MODE, PipeFunction.GET_String("Service mode")},
            {PipeEnum.RT_EVENTS_ID.EV_FLOW_AUTOCAL, PipeFunction.GET_String("Flowmeter auto-calibration")},
            {PipeEnum.RT_EVENTS_ID.EV_FAILED_FLOW_AUTOCAL, PipeFunction.GET_String("Flowmeter auto-calibration failed")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_CLOUD, PipeFunction.GET_String("Cloud connection fault")},
            {PipeEnum.RT_EVENTS_ID.EV_NOEVENT, PipeFunction.GET_String("")}
        };

        /// <summary>
        /// These are the restore texts, such as "Alarm restore". Eight events map to "N/D" rather
        /// than being left out: the firmware-update fault, remote output, system restart, rearm,
        /// factory restore, date change and both PIN events. FLOW_AUTOCAL, FAILED_FLOW_AUTOCAL and
        /// FAULT_CLOUD repeat their active-side text unchanged.
        /// </summary>
        public static Dictionary<PipeEnum.RT_EVENTS_ID, string> LoggerFalseString = new Dictionary<PipeEnum.RT_EVENTS_ID, string>()
        {
            {PipeEnum.RT_EVENTS_ID.EV_ALARM, PipeFunction.GET_String("Alarm restore")},
            {PipeEnum.RT_EVENTS_ID.EV_WARNING, PipeFunction.GET_String("Warning restore")},
            {PipeEnum.RT_EVENTS_ID.EV_CUSTOM, PipeFunction.GET_String("Smoke is below custom threshold")},
            {PipeEnum.RT_EVENTS_ID.EV_HIGH_TEMPERATURE, PipeFunction.GET_String("Temperature is below threshold")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_NOT_PRESENT, PipeFunction.GET_String("Detector present")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_NO_RESPONSE, PipeFunction.GET_String("Detector responds")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_OPTICS, PipeFunction.GET_String("Detector optics fault restore")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_CONTAMINATION, PipeFunction.GET_String("Contamination fault restore")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_HIGH_FLOWRATE, PipeFunction.GET_String("High airflow rate restore")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_LOW_FLOWRATE, PipeFunction.GET_String("Low airflow rate restore")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_DETECTOR_FLOWMETER, PipeFunction.GET_String("Flowmeter fault restore")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_PROGRAMMING, PipeFunction.GET_String("Programming data restore")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_FW_UPDATE, PipeFunction.GET_String("N/D")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_PRI_SUPPLY, PipeFunction.GET_String("Primary power supply restore")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_AUX_SUPPLY, PipeFunction.GET_String("Auxiliary power supply restore")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_FAN, PipeFunction.GET_String("Blower fault restore")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_LOOP_NO_RESPONSE, PipeFunction.GET_String("Addressable loop fault restore")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_LOOP_ISOLATOR, PipeFunction.GET_String("Loop isolator closed")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_WIFI_NOT_PRESENT, PipeFunction.GET_String("WiFi module present")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_WIFI_NO_RESPONSE, PipeFunction.GET_String("WiFi module responds")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_WIFI_NOT_CONNECTED, PipeFunction.GET_String("WiFi is connected")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_INTERCONNECTION, PipeFunction.GET_String("Interconnection fault restore")},
            {PipeEnum.RT_EVENTS_ID.EV_INPUT_ACTIVATION, PipeFunction.GET_String("Input terminal restore")},
            {PipeEnum.RT_EVENTS_ID.EV_OUTPUT_ACTIVATION, PipeFunction.GET_String("Output terminal restore")},
            {PipeEnum.RT_EVENTS_ID.EV_REMOTE_OUTPUT_ACTIVATION, PipeFunction.GET_String("N/D")},
            {PipeEnum.RT_EVENTS_ID.EV_SYSTEM_RESTART, PipeFunction.GET_String("N/D")},
            {PipeEnum.RT_EVENTS_ID.EV_REARM, PipeFunction.GET_String("N/D")},
            {PipeEnum.RT_EVENTS_ID.EV_FACTORY, PipeFunction.GET_String("N/D")},
            {PipeEnum.RT_EVENTS_ID.EV_SET_DATETIME, PipeFunction.GET_String("N/D")},
            {PipeEnum.RT_EVENTS_ID.EV_PROGRAMMING, PipeFunction.GET_String("Exit programming")},
            {PipeEnum.RT_EVENTS_ID.EV_FW_UPDATE, PipeFunction.GET_String("End firmware update")},
            {PipeEnum.RT_EVENTS_ID.EV_RECOGNIZED_PIN, PipeFunction.GET_String("N/D")},
            {PipeEnum.RT_EVENTS_ID.EV_WRONG_PIN, PipeFunction.GET_String("N/D")},
            {PipeEnum.RT_EVENTS_ID.EV_DETECTOR_ISOLATED, PipeFunction.GET_String("Detector not excluded")},
            {PipeEnum.RT_EVENTS_ID.EV_SERVICE_MODE, PipeFunction.GET_String("Run mode")},
            {PipeEnum.RT_EVENTS_ID.EV_FLOW_AUTOCAL, PipeFunction.GET_String("Flowmeter auto-calibration")},
            {PipeEnum.RT_EVENTS_ID.EV_FAILED_FLOW_AUTOCAL, PipeFunction.GET_String("Flowmeter auto-calibration failed")},
            {PipeEnum.RT_EVENTS_ID.EV_FAULT_CLOUD, PipeFunction.GET_String("Cloud connection fault")},
            {PipeEnum.RT_EVENTS_ID.EV_NOEVENT, PipeFunction.GET_String("")}
        };

        /// <summary>
        /// There are four choices: each detector alone, plus the two combined choices And and Or.
        /// HW_Operator's AND/OR in OperatorString is a separate enum with its own table.
        /// </summary>
        public static Dictionary<PipeEnum.HW_Detector, string> DetectorString = new Dictionary<PipeEnum.HW_Detector, string>()
        {
            {PipeEnum.HW_Detector.Detector1, PipeFunction.GET_String("_detector1")},
            {PipeEnum.HW_Detector.Detector2, PipeFunction.GET_String("_detector2")},
            {PipeEnum.HW_Detector.And, PipeFunction.GET_String("_detector 1 and detector 2")},
            {PipeEnum.HW_Detector.Or, PipeFunction.GET_String("_detector 1 or detector 2")}
        };

        public static Dictionary<PipeEnum.HW_Operator, string> OperatorString = new Dictionary<PipeEnum.HW_Operator, string>()
        {
            {PipeEnum.HW_Operator.AND, PipeFunction.GET_String("_and")},
            {PipeEnum.HW_Operator.OR, PipeFunction.GET_String("_or")}
        };

        /// <summary>
        /// HW_Language has only six members, far fewer than SW_LANGUAGE. Its GET_String arguments
        /// are Italian words, as in SupervisionString, CalcTypeString and WhyString, unlike the
        /// English arguments of most other tables.
        /// </summary>
        public static Dictionary<PipeEnum.HW_Language, string> LanString = new Dictionary<PipeEnum.HW_Language, string>()
        {
            {PipeEnum.HW_Language.L_ENGLISH, PipeFunction.GET_String("_Inglese")},
            {PipeEnum.HW_Language.L_ITALIAN, PipeFunction.GET_String("_Italiano")},
            {PipeEnum.HW_Language.L_SPANISH, PipeFunction.GET_String("_Spagnolo")},
            {PipeEnum.HW_Language.L_FRENCH, PipeFunction.GET_String("_Francese")},
            {PipeEnum.HW_Language.L_DUTCH, PipeFunction.GET_String("_Olandese")},
            {PipeEnum.HW_Language.L_CZECH, PipeFunction.GET_String("_Ceco")}
        };

        public static Dictionary<PipeEnum.HW_WifiMode, string> WifiModeString = new Dictionary<PipeEnum.HW_WifiMode, string>()
        {
            {PipeEnum.HW_WifiMode.Station, PipeFunction.GET_String("_Station")},
            {PipeEnum.HW_WifiMode.AccessPoint, PipeFunction.GET_String("_AccessPoint")}
        };

        /// <summary>
        /// There are five encryption choices. Their GET_String arguments are the plain mode names,
        /// without the leading underscore most other arguments have.
        /// </summary>
        public static Dictionary<PipeEnum.HW_WifiEncryption, string> WifiEncryptionString = new Dictionary<PipeEnum.HW_WifiEncryption, string>()
        {
            {PipeEnum.HW_WifiEncryption.Open, PipeFunction.GET_String("OPEN")},
            {PipeEnum.HW_WifiEncryption.WEP, PipeFunction.GET_String("WEP")},
            {PipeEnum.HW_WifiEncryption.WPA_PSK, PipeFunction.GET_String("WPA PSK")},
            {PipeEnum.HW_WifiEncryption.WPA_WPA2_PSK, PipeFunction.GET_String("WPA WPA2 PSK")},
            {PipeEnum.HW_WifiEncryption.WPA2_PSK, PipeFunction.GET_String("WPA2 PSK")}
        };

        public static Dictionary<PipeEnum.HW_Direction, string> DirectionString = new Dictionary<PipeEnum.HW_Direction, string>()
        {
            {PipeEnum.HW_Direction.D_INPUT, PipeFunction.GET_String("_input")},
            {PipeEnum.HW_Direction.D_OUTPUT, PipeFunction.GET_String("_output")}
        };

        public static Dictionary<PipeEnum.HW_PullUp, string> PullupString = new Dictionary<PipeEnum.HW_PullUp, string>()
        {
            {PipeEnum.HW_PullUp.Ground, PipeFunction.GET_String("_ground")},
            {PipeEnum.HW_PullUp.v24, PipeFunction.GET_String("_24v")}
        };

        public static Dictionary<PipeEnum.HW_Polarity, string> PolarityString = new Dictionary<PipeEnum.HW_Polarity, string>()
        {
            {PipeEnum.HW_Polarity.P_NC, PipeFunction.GET_String("_NC")},
            {PipeEnum.HW_Polarity.P_NO, PipeFunction.GET_String("_NO")}
        };

        public static Dictionary<PipeEnum.HW_Supervision, string> SupervisionString = new Dictionary<PipeEnum.HW_Supervision, string>()
        {
            {PipeEnum.HW_Supervision.S_DISABLED, PipeFunction.GET_String("_Disabilitato")},
            {PipeEnum.HW_Supervision.D_ENABLED, PipeFunction.GET_String("_Abilitato")}
        };

        /// <summary>
        /// ModelString and HardwareString each have a single entry. Any HW_Model other than
        /// Model0A, or any HW_Hardware other than Rev0A, has no label and throws on indexer lookup.
        /// </summary>
        public static Dictionary<PipeEnum.HW_Model, string> ModelString = new Dictionary<PipeEnum.HW_Model, string>()
        {
            {PipeEnum.HW_Model.Model0A, PipeFunction.GET_String("Model 0A")}
        };

        public static Dictionary<PipeEnum.HW_Hardware, string> HardwareString = new Dictionary<PipeEnum.HW_Hardware, string>()
        {
            {PipeEnum.HW_Hardware.Rev0A, PipeFunction.GET_String("Rev. 0A")}
        };

        /// <summary>
        /// There are three calculation modes, Standard, Flow and Speed. Each is labelled through
        /// GET_String with an Italian argument.
        /// </summary>
        public static Dictionary<PipeEnum.CalcType, string> CalcTypeString = new Dictionary<PipeEnum.CalcType, string>()
        {
            {PipeEnum.CalcType.Standard, PipeFunction.GET_String("_Calcolo portata")},
            {PipeEnum.CalcType.Flow, PipeFunction.GET_String("_Ottimizza flusso")},
            {PipeEnum.CalcType.Speed, PipeFunction.GET_String("_Ottimizza tempo")}
        };

        /// <summary>
        /// These are plain literals, not GET_String results. The none member shows as "NO-CLASS".
        /// </summary>
        public static Dictionary<PipeEnum.HW_DetClass, string> SenClassClassString = new Dictionary<PipeEnum.HW_DetClass, string>()
        {
            {PipeEnum.HW_DetClass.A, "A"},
            {PipeEnum.HW_DetClass.B, "B"},
            {PipeEnum.HW_DetClass.C, "C"},
            {PipeEnum.HW_DetClass.none, "NO-CLASS"},
        };

        /// <summary>
        /// Ten ClassWhy reasons map to four coloured icons. Red: HighSens, LowSens, HighFlow and
        /// HighHoleNum. Orange: ExLen and LowTime. Yellow: LowFlow, HighDist and HighLen. Lime:
        /// LowBalancing. The Bitmap values are read from Properties.Resources during type
        /// initialization.
        /// </summary>
        public static Dictionary<PipeEnum.ClassWhy, Bitmap> WhyBitmap = new Dictionary<PipeEnum.ClassWhy, Bitmap>()
        {
            {PipeEnum.ClassWhy.HighSens, Properties.Resources.calc_hole_dust_red},
            {PipeEnum.ClassWhy.LowSens, Properties.Resources.calc_hole_dust_red},
            {PipeEnum.ClassWhy.HighFlow, Properties.Resources.calc_hole_dust_red},
            {PipeEnum.ClassWhy.ExLen, Properties.Resources.calc_hole_dust_orange},
            {PipeEnum.ClassWhy.HighHoleNum, Properties.Resources.calc_hole_dust_red},
            {PipeEnum.ClassWhy.LowTime, Properties.Resources.calc_hole_dust_orange},
            {PipeEnum.ClassWhy.LowFlow, Properties.Resources.calc_hole_dust_yellow},
            {PipeEnum.ClassWhy.HighDist, Properties.Resources.calc_hole_dust_yellow},
            {PipeEnum.ClassWhy.HighLen, Properties.Resources.calc_hole_dust_yellow},
            {PipeEnum.ClassWhy.LowBalancing, Properties.Resources.calc_hole_dust_lime}
        };

        /// <summary>
        /// This has the same ten ClassWhy keys as WhyBitmap in a different order; dictionary order
        /// does not affect lookups. A reason added to one table and not the other throws on indexer
        /// lookup in the table that lacks it.
        /// </summary>
        public static Dictionary<PipeEnum.ClassWhy, string> WhyString = new Dictionary<PipeEnum.ClassWhy, string>()
        {
            {PipeEnum.ClassWhy.HighSens, PipeFunction.GET_String("_Sensibilità troppo alta")},
            {PipeEnum.ClassWhy.LowSens, PipeFunction.GET_String("_Sensibilità troppo bassa")},
            {PipeEnum.ClassWhy.HighHoleNum, PipeFunction.GET_String("_Numero fori troppo alto")},
            {PipeEnum.ClassWhy.ExLen, PipeFunction.GET_String("_Scarico troppo lungo")},
            {PipeEnum.ClassWhy.HighFlow, PipeFunction.GET_String("_Flusso troppo alto")},
            {PipeEnum.ClassWhy.LowTime, PipeFunction.GET_String("_Tempo di transito troppo alto")},
            {PipeEnum.ClassWhy.LowBalancing, PipeFunction.GET_String("_Bilanciamento troppo basso")},
            {PipeEnum.ClassWhy.HighDist, PipeFunction.GET_String("_Distanza troppo alta")},
            {PipeEnum.ClassWhy.HighLen, PipeFunction.GET_String("_Lunghezza totale troppo alta")},
            {PipeEnum.ClassWhy.LowFlow, PipeFunction.GET_String("_Portata totale troppo bassa")}

        };

        /// <summary>
        /// Each NodeType maps to a resource image. N_FLEX_PIPE and A_REDTUBE share one image, and
        /// DicSt_Prodotti also gives them the same text. N_MANUAL_HOLE uses the only resource here
        /// without the cat_ prefix.
        /// </summary>
        public static Dictionary<PipeEnum.NodeType, Bitmap> DicIm_Prodotti = new Dictionary<PipeEnum.NodeType, Bitmap>
        {
            {PipeEnum.NodeType.N_SENSOR_FA100, Properties.Resources.cat_FA100},
            {PipeEnum.NodeType.N_ELBOW_90, Properties.Resources.cat_SABE300250RS},
            {PipeEnum.NodeType.N_FITTING_T, Properties.Resources.cat_SATE400250RS},
            {PipeEnum.NodeType.N_PVC_PIPE, Properties.Resources.cat_TUBOABS0250M},
            {PipeEnum.NodeType.N_FLEX_PIPE, Properties.Resources.cat_MPE1008025M_R}, //tubo rosso bobina
            {PipeEnum.NodeType.N_MANUAL_HOLE, Properties.Resources.C_Hole},
            {PipeEnum.NodeType.N_END_CAP, Properties.Resources.cat_SACA700250RS},
            {PipeEnum.NodeType.N_TEST_CAP, Properties.Resources.cat_TP025C},
            {PipeEnum.NodeType.N_FLEX_CAP, Properties.Resources.cat_CAPKIT2510SR},
            {PipeEnum.NodeType.N_FILTER, Properties.Resources.cat_504F075ABS},
            {PipeEnum.NodeType.N_TRAP, Properties.Resources.cat_WT025},
            {PipeEnum.NodeType.A_CLIP, Properties.Resources.cat_STS25REDK},
            {PipeEnum.NodeType.A_GLUE250, Properties.Resources.cat_SGLUEN0250},
            {PipeEnum.NodeType.A_LABELS, Properties.Resources.cat_LABEL23X10},
            {PipeEnum.NodeType.A_JOINT, Properties.Resources.cat_SASO100250RS},
            {PipeEnum.NodeType.A_SENSOR_FAD100, Properties.Resources.cat_FAD100},
            {PipeEnum.NodeType.A_ELBOW_45, Properties.Resources.cat_SAEY500250RS},
            {PipeEnum.NodeType.A_GLUE500, Properties.Resources.cat_SGLUEN0500},
            {PipeEnum.NodeType.A_OPENJOINT, Properties.Resources.cat_SAUN800250RS},
            {PipeEnum.NodeType.A_CLEARTUBE, Properties.Resources.cat_17250019050},
            {PipeEnum.NodeType.A_REDTUBE, Properties.Resources.cat_MPE1008025M_R},
            {PipeEnum.NodeType.A_3WVALVE, Properties.Resources.cat_2510025},
            {PipeEnum.NodeType.A_JOINT_M_F_1, Properties.Resources.cat_AAD12025CRS},
            {PipeEnum.NodeType.A_JOINT_M_F_2, Properties.Resources.cat_ASO15025CRS},
            {PipeEnum.NodeType.A_SLIDING, Properties.Resources.cat_MS025},
            {PipeEnum.NodeType.A_TEL_JOINT, Properties.Resources.cat_GC025},
            {PipeEnum.NodeType.A_FILTER_25, Properties.Resources.cat_4134ABS},
            {PipeEnum.NodeType.A_FILTER_10, Properties.Resources.cat_4136ABS},
            {PipeEnum.NodeType.A_FILTER_50, Properties.Resources.cat_4084ABS}
        };

        /// <summary>
        /// This has the same 29 NodeType keys as DicIm_Prodotti, in the same order. The texts are
        /// stored raw with their leading underscore and are not run through GET_String here, unlike
        /// most label tables in this class. N_MANUAL_HOLE has an empty text, and A_GLUE250 and
        /// A_GLUE500 share one text. Every type in AccessoryList has an entry both here and in
        /// DicIm_Prodotti.
        /// </summary>
        public static Dictionary<PipeEnum.NodeType, string> DicSt_Prodotti = new Dictionary<PipeEnum.NodeType, string>
        {
            {PipeEnum.NodeType.N_SENSOR_FA100, "_Sensor"},
            {PipeEnum.NodeType.N_ELBOW_90, "_90° bend"},
            {PipeEnum.NodeType.N_FITTING_T, "_T-piece"},
            {PipeEnum.NodeType.N_PVC_PIPE, "_Pipe"},
            {PipeEnum.NodeType.N_FLEX_PIPE, "_Capillaries pipe"},
            {PipeEnum.NodeType.N_MANUAL_HOLE, ""},
            {PipeEnum.NodeType.N_END_CAP, "_End cap"},
            {PipeEnum.NodeType.N_TEST_CAP, "_Test cap"},
            {PipeEnum.NodeType.N_FLEX_CAP, "_Capillary Kit"},
            {PipeEnum.NodeType.N_FILTER, "_Filter RL5 cart."},
            {PipeEnum.NodeType.N_TRAP, "_Condensate trap"},
            {PipeEnum.NodeType.A_CLIP, "_Hose clip"},
            {PipeEnum.NodeType.A_GLUE250, "_Sealing glue"},
            {PipeEnum.NodeType.A_LABELS, "_Hole labels"},
            {PipeEnum.NodeType.A_JOINT, "_Coupling sleeve"},
            {PipeEnum.NodeType.A_SENSOR_FAD100, "_Detector"},
            {PipeEnum.NodeType.A_ELBOW_45, "_45° Elbow"},
            {PipeEnum.NodeType.A_GLUE500, "_Sealing glue"},
            {PipeEnum.NodeType.A_OPENJOINT, "_Openable joint"},
            {PipeEnum.NodeType.A_CLEARTUBE, "_Flexible Pipe"},
            {PipeEnum.NodeType.A_REDTUBE, "_Capillaries pipe"},
            {PipeEnum.NodeType.A_3WVALVE, "_3-way valve"},
            {PipeEnum.NodeType.A_JOINT_M_F_1, "_M/F fitting"},
            {PipeEnum.NodeType.A_JOINT_M_F_2, "_Sleeve fitting"},
            {PipeEnum.NodeType.A_SLIDING, "_Sliding Sleeve"},
            {PipeEnum.NodeType.A_TEL_JOINT, "_Telescopic Joint"},
            {PipeEnum.NodeType.A_FILTER_25, "_Filter cartridge 25 um"},
            {PipeEnum.NodeType.A_FILTER_10, "_Filter cartridge 10 um"},
            {PipeEnum.NodeType.A_FILTER_50, "_Filter cartridge 50 um"}
        };

        /// <summary>
        /// List of accessory types for view single accessory info
        /// </summary>
        public static List<PipeEnum.NodeType> AccessoryList = new List<PipeEnum.NodeType>
        {
            PipeEnum.NodeType.A_ELBOW_45,
            PipeEnum.NodeType.A_GLUE500,
            PipeEnum.NodeType.A_3WVALVE,
            PipeEnum.NodeType.A_JOINT_M_F_1,
            PipeEnum.NodeType.A_CLEARTUBE,
            PipeEnum.NodeType.A_OPENJOINT,
            PipeEnum.NodeType.A_SLIDING,
            PipeEnum.NodeType.A_TEL_JOINT,
            PipeEnum.NodeType.A_FILTER_25,
            PipeEnum.NodeType.A_FILTER_10,
            PipeEnum.NodeType.A_FILTER_50
        };

        /// <summary>
        /// Method of measures
        /// </summary>
        public static class MeUnit
        {
            /// <summary>
            /// The unit strings are appended straight after a number. Most carry a leading space,
            /// so 12.5 followed by FLOW reads "12.5 l/min". mA and Voltage have no space, so they
            /// give "20mA" or "24V".
            /// </summary>
            public static string FLOW = " l/min";
            public static string SPEED = " m/s";
            public static string FTIME = " s";
            public static string HSENS = " %obs/m";
            public static string HSENSDB = " dB/m";
            public static string PLEN = " m";
            public static string HDIA = " mm";
            public static string PERC = " %";
            public static string RPM = " rpm";
            public static string mA = "mA";
            public static string Voltage = "V";
        }

        /// <summary>
        /// Keys to listen, and to scan coordinates
        /// </summary>
        public static readonly IDictionary<Keys, int> NumericKeys = new Dictionary<Keys, int>
    {
        {Keys.D0, 0},
        {Keys.D1, 1},
        {Keys.D2, 2},
        {Keys.D3, 3},
        {Keys.D4, 4},
        {Keys.D5, 5},
        {Keys.D6, 6},
        {Keys.D7, 7},
        {Keys.D8, 8},
        {Keys.D9, 9},
        {Keys.NumPad0, 0},
        {Keys.NumPad1, 1},
        {Keys.NumPad2, 2},
        {Keys.NumPad3, 3},
        {Keys.NumPad4, 4},
        {Keys.NumPad5, 5},
        {Keys.NumPad6, 6},
        {Keys.NumPad7, 7},
        {Keys.NumPad8, 8},
        {Keys.NumPad9, 9}
    };

	    /// <summary>
	    /// One selectable timezone region. Instances come from TimezoneRepository's table, and the
	    /// same object is returned by every lookup that finds it. Because the properties have
	    /// public setters, editing an entry changes it for all later callers.
	    /// </summary>
	    public sealed class RegionEntry
	    {
	        /// <summary>
	        /// This is a position within its area's list, not a global id: 25 is Rome in Europe but
	        /// GMT-8 in Etc. Only the pair (area, RegionIndex) identifies a region.
	        /// </summary>
	        public int RegionIndex { get; set; }
	        public string RegionLabel { get; set; }
	        /// <summary>
	        /// This IANA tz id is what GetDateTimeZone hands to NodaTime's Tzdb provider.
	        /// </summary>
	        public string TzId { get; set; }
	        /// <summary>
	        /// The fixed UTC offset in minutes from the table, positive east of Greenwich (Rome is
	        /// 60). It is not recalculated from the tz data for any particular date.
	        /// </summary>
	        public int? WifiTimezoneMin { get; set; }
	        /// <summary>
	        /// The whole-hour form of WifiTimezoneMin, recomputed on every get. It is null only
	        /// when no minute value is set.
	        /// </summary>
	        public int? WifiTimezone
	        {
	            get
	            {
	                if (!WifiTimezoneMin.HasValue)
	                {
	                    return null;
	                }

	                // The limits are -660 and 780 minutes, that is -11 h and +13 h, the same hour
	                // range SensorTimezoneHelper clamps to. Kiritimati's 840 becomes 780, and the
	                // -720 of Etc/GMT+12 becomes -660.
	                const int minWifiTimezoneMin = -11 * 60;
	                const int maxWifiTimezoneMin = 13 * 60;
	                // The clamp is applied in minutes before dividing. For example, -700 minutes
	                // becomes -660 and then -11, instead of -11.67 rounding to -12.
	                int clampedMinutes = Math.Max(minWifiTimezoneMin, Math.Min(maxWifiTimezoneMin, WifiTimezoneMin.Value));
	                // Math.Round(double, 0) rounds halves to the even neighbour. Kolkata 330 gives
	                // 5.5, which rounds to 6; Kabul 270 gives 4.5, which rounds to 4. St_Johns
	                // -210 gives -3.5, which rounds to -4; Lord_Howe 630 gives 10.5, which rounds
	                // to 10. Kathmandu 345 gives 5.75 and rounds to 6 in the ordinary way.
	                return (int)Math.Round(clampedMinutes / 60.0, 0);
	            }
	        }

	        /// <summary>
	        /// This returns only the label, such as "Rome" or "Argentina/Cordoba", without the area
	        /// name. Anything that formats a RegionEntry through ToString shows just that label.
	        /// </summary>
	        public override string ToString()
	        {
	            return RegionLabel;
	        }
        }

        /// <summary>
        /// Each row copies the Etc row that has the same RegionIndex and TzId in the repository
        /// table. It adds a legacy display name and ScheduleTzId, which GetLegacyScheduleTzId
        /// substitutes for the Etc id.
        /// </summary>
        public sealed class LegacyEtcTimezoneEntry
        {
            /// <summary>
            /// This uses the same numbering as the Etc rows of the repository table. It is the key
            /// of LegacyEtcTimezoneByRegionIndex, so it must be unique.
            /// </summary>
            public int RegionIndex { get; set; }
            public string RegionLabel { get; set; }
            /// <summary>
            /// This is the key of LegacyEtcTimezoneByTzId, which compares ignoring case, so it must
            /// be unique regardless of casing.
            /// </summary>
            public string TzId { get; set; }
            public string LegacyWindowsLabel { get; set; }
            /// <summary>
            /// Most rows hold a geographic zone here. GMT and UTC both use Etc/UTC, and GMT+12
            /// keeps Etc/GMT+12 itself.
            /// </summary>
            public string ScheduleTzId { get; set; }
            /// <summary>
            /// This gives the legacy name followed by the Etc label in brackets. For example,
            /// RegionIndex 1 gives "UTC-01 [GMT+1]" and RegionIndex 25 gives "China Standard Time
            /// [GMT-8]".
            /// </summary>
            public string DisplayLabel => string.Format("{0} [{1}]", LegacyWindowsLabel, RegionLabel);

            /// <summary>
            /// Lists of these entries therefore show DisplayLabel, for example "UTC [UTC]" for
            /// index 27.
            /// </summary>
            public override string ToString()
            {
                return DisplayLabel;
            }
        }

        /// <summary>
        /// Its field initializers and static constructor run once, when the class is first used.
        /// This happens separately from PipeStatic's own initialization.
        /// </summary>
        public static class TimezoneRepository
        {
            /// <summary>
            /// DefaultArea and DefaultRegionIndex resolve to Rome only if PipeEnum.Area.Europe has
            /// the integer value 7, which the Europe rows use as their area number. Otherwise
            /// GetDefaultRegion returns null.
            /// </summary>
            public const PipeEnum.Area DefaultArea = PipeEnum.Area.Europe;
            public const int DefaultRegionIndex = 25; // Europe/Rome

            /// <summary>
            /// This is filled and then sorted by RegionIndex in the static constructor. An area
            /// with no rows has no key at all, which TryGetEtcRegionFromWifiTimezone checks for.
            /// readonly fixes only the reference; the dictionary and its lists remain mutable.
            /// </summary>
            public static readonly Dictionary<PipeEnum.Area, List<RegionEntry>> RegionsByArea = new Dictionary<PipeEnum.Area, List<RegionEntry>>();
            /// <summary>
            /// This is a direct (area, RegionIndex) index over the same RegionEntry objects held in
            /// RegionsByArea. The element names in the tuple type are labels only and play no part
            /// in key equality.
            /// </summary>
            public static readonly Dictionary<(PipeEnum.Area Area, int RegionIndex), RegionEntry> RegionByKey = new Dictionary<(PipeEnum.Area Area, int RegionIndex), RegionEntry>();
            /// <summary>
            /// The order and RegionIndex numbering follow the Etc rows of AllEntries. So for any
            /// Etc region, lookup by its RegionIndex and lookup by its TzId reach the same legacy
            /// row.
            /// </summary>
            private static readonly LegacyEtcTimezoneEntry[] LegacyEtcTimezoneEntries =
            {
                new LegacyEtcTimezoneEntry { RegionIndex = 0, RegionLabel = "GMT", TzId = "Etc/GMT", LegacyWindowsLabel = "UTC", ScheduleTzId = "Etc/UTC" },
                new LegacyEtcTimezoneEntry { RegionIndex = 1, RegionLabel = "GMT+1", TzId = "Etc/GMT+1", LegacyWindowsLabel = "UTC-01", ScheduleTzId = "Atlantic/Cape_Verde" },
                new LegacyEtcTimezoneEntry { RegionIndex = 2, RegionLabel = "GMT+10", TzId = "Etc/GMT+10", LegacyWindowsLabel = "Hawaiian Standard Time", ScheduleTzId = "Pacific/Honolulu" },
                new LegacyEtcTimezoneEntry { RegionIndex = 3, RegionLabel = "GMT+11", TzId = "Etc/GMT+11", LegacyWindowsLabel = "UTC-11", ScheduleTzId = "Pacific/Pago_Pago" },
                new LegacyEtcTimezoneEntry { RegionIndex = 4, RegionLabel = "GMT+12", TzId = "Etc/GMT+12", LegacyWindowsLabel = "Dateline Standard Time", ScheduleTzId = "Etc/GMT+12" },
                new LegacyEtcTimezoneEntry { RegionIndex = 5, RegionLabel = "GMT+2", TzId = "Etc/GMT+2", LegacyWindowsLabel = "UTC-02", ScheduleTzId = "America/Noronha" },
                new LegacyEtcTimezoneEntry { RegionIndex = 6, RegionLabel = "GMT+3", TzId = "Etc/GMT+3", LegacyWindowsLabel = "SA Eastern Standard Time", ScheduleTzId = "America/Cayenne" },
                new LegacyEtcTimezoneEntry { RegionIndex = 7, RegionLabel = "GMT+4", TzId = "Etc/GMT+4", LegacyWindowsLabel = "SA Western Standard Time", ScheduleTzId = "America/La_Paz" },
                new LegacyEtcTimezoneEntry { RegionIndex = 8, RegionLabel = "GMT+5", TzId = "Etc/GMT+5", LegacyWindowsLabel = "SA Pacific Standard Time", ScheduleTzId = "America/Bogota" },
                new LegacyEtcTimezoneEntry { RegionIndex = 9, RegionLabel = "GMT+6", TzId = "Etc/GMT+6", LegacyWindowsLabel = "Central America Standard Time", ScheduleTzId = "America/Guatemala" },
                new LegacyEtcTimezoneEntry { RegionIndex = 10, RegionLabel = "GMT+7", TzId = "Etc/GMT+7", LegacyWindowsLabel = "US Mountain Standard Time", ScheduleTzId = "America/Phoenix" },
                new LegacyEtcTimezoneEntry { RegionIndex = 11, RegionLabel = "GMT+8", TzId = "Etc/GMT+8", LegacyWindowsLabel = "Pacific Standard Time (Mexico)", ScheduleTzId = "America/Tijuana" },
                new LegacyEtcTimezoneEntry { RegionIndex = 12, RegionLabel = "GMT+9", TzId = "Etc/GMT+9", LegacyWindowsLabel = "Alaskan Standard Time", ScheduleTzId = "America/Anchorage" },
                new LegacyEtcTimezoneEntry { RegionIndex = 13, RegionLabel = "GMT-1", TzId = "Etc/GMT-1", LegacyWindowsLabel = "W. Central Africa Standard Time", ScheduleTzId = "Africa/Lagos" },
                new LegacyEtcTimezoneEntry { RegionIndex = 14, RegionLabel = "GMT-10", TzId = "Etc/GMT-10", LegacyWindowsLabel = "West Pacific Standard Time", ScheduleTzId = "Pacific/Port_Moresby" },
                new LegacyEtcTimezoneEntry { RegionIndex = 15, RegionLabel = "GMT-11", TzId = "Etc/GMT-11", LegacyWindowsLabel = "Central Pacific Standard Time", ScheduleTzId = "Pacific/Guadalcanal" },
                new LegacyEtcTimezoneEntry { RegionIndex = 16, RegionLabel = "GMT-12", TzId = "Etc/GMT-12", LegacyWindowsLabel = "UTC+12", ScheduleTzId = "Pacific/Tarawa" },
                new LegacyEtcTimezoneEntry { RegionIndex = 17, RegionLabel = "GMT-13", TzId = "Etc/GMT-13", LegacyWindowsLabel = "UTC+13", ScheduleTzId = "Pacific/Apia" },
                new LegacyEtcTimezoneEntry { RegionIndex = 18, RegionLabel = "GMT-14", TzId = "Etc/GMT-14", LegacyWindowsLabel = "Line Islands Standard Time", ScheduleTzId = "Pacific/Kiritimati" },
                new LegacyEtcTimezoneEntry { RegionIndex = 19, RegionLabel = "GMT-2", TzId = "Etc/GMT-2", LegacyWindowsLabel = "South Africa Standard Time", ScheduleTzId = "Africa/Johannesburg" },
                new LegacyEtcTimezoneEntry { RegionIndex = 20, RegionLabel = "GMT-3", TzId = "Etc/GMT-3", LegacyWindowsLabel = "E. Africa Standard Time", ScheduleTzId = "Africa/Nairobi" },
                new LegacyEtcTimezoneEntry { RegionIndex = 21, RegionLabel = "GMT-4", TzId = "Etc/GMT-4", LegacyWindowsLabel = "Arabian Standard Time", ScheduleTzId = "Asia/Dubai" },
                new LegacyEtcTimezoneEntry { RegionIndex = 22, RegionLabel = "GMT-5", TzId = "Etc/GMT-5", LegacyWindowsLabel = "West Asia Standard Time", ScheduleTzId = "Asia/Karachi" },
                new LegacyEtcTimezoneEntry { RegionIndex = 23, RegionLabel = "GMT-6", TzId = "Etc/GMT-6", LegacyWindowsLabel = "Central Asia Standard Time", ScheduleTzId = "Asia/Dhaka" },
                new LegacyEtcTimezoneEntry { RegionIndex = 24, RegionLabel = "GMT-7", TzId = "Etc/GMT-7", LegacyWindowsLabel = "SE Asia Standard Time", ScheduleTzId = "Asia/Bangkok" },
                new LegacyEtcTimezoneEntry { RegionIndex = 25, RegionLabel = "GMT-8", TzId = "Etc/GMT-8", LegacyWindowsLabel = "China Standard Time", ScheduleTzId = "Asia/Shanghai" },
                new LegacyEtcTimezoneEntry { RegionIndex = 26, RegionLabel = "GMT-9", TzId = "Etc/GMT-9", LegacyWindowsLabel = "Tokyo Standard Time", ScheduleTzId = "Asia/Tokyo" },
                new LegacyEtcTimezoneEntry { RegionIndex = 27, RegionLabel = "UTC", TzId = "Etc/UTC", LegacyWindowsLabel = "UTC", ScheduleTzId = "Etc/UTC" }
            };
            /// <summary>
            /// ToDictionary throws on a duplicate RegionIndex, and the next line throws on a TzId
            /// repeated in any casing. Either would make the whole TimezoneRepository type fail to
            /// initialize.
            /// </summary>
            private static readonly Dictionary<int, LegacyEtcTimezoneEntry> LegacyEtcTimezoneByRegionIndex = LegacyEtcTimezoneEntries.ToDictionary(e => e.RegionIndex);
            private static readonly Dictionary<string, LegacyEtcTimezoneEntry> LegacyEtcTimezoneByTzId = LegacyEtcTimezoneEntries.ToDictionary(e => e.TzId, StringComparer.OrdinalIgnoreCase);
            /// <summary>
            /// Each raw row holds: area number, area name (not used when building entries),
            /// RegionIndex, label, tz id, and offset in minutes. The field is readonly, so only the
            /// static constructor can assign it.
            /// </summary>
            private static readonly (int, string, int, string, string, int)[] AllEntries;

            /// <summary>
            /// Field initializers run before this body, so RegionsByArea and RegionByKey already
            /// exist as empty dictionaries when the loop fills them.
            /// </summary>
            static TimezoneRepository()
            {
                // Within each area the RegionIndex values run 0, 1, 2 and onward without gaps.
                // Sensors store (area, index) pairs, so renumbering an existing row changes which
                // region those stored pairs mean.
                AllEntries = new[]
                {
                    (0, "Africa", 0, "Abidjan", "Africa/Abidjan", 0),
                    (0, "Africa", 1, "Algiers", "Africa/Algiers", 60),
                    (0, "Africa", 2, "Bissau", "Africa/Bissau", 0),
                    (0, "Africa", 3, "Cairo", "Africa/Cairo", 120),
                    (0, "Africa", 4, "Casablanca", "Africa/Casablanca", 60),
                    (0, "Africa", 5, "Ceuta", "Africa/Ceuta", 60),
                    (0, "Africa", 6, "El_Aaiun", "Africa/El_Aaiun", 60),
                    (0, "Africa", 7, "Johannesburg", "Africa/Johannesburg", 120),
                    (0, "Africa", 8, "Juba", "Africa/Juba", 120),
                    (0, "Africa", 9, "Khartoum", "Africa/Khartoum", 120),
                    (0, "Africa", 10, "Lagos", "Africa/Lagos", 60),
                    (0, "Africa", 11, "Maputo", "Africa/Maputo", 120),
                    (0, "Africa", 12, "Monrovia", "Africa/Monrovia", 0),
                    (0, "Africa", 13, "Nairobi", "Africa/Nairobi", 180),
                    (0, "Africa", 14, "Ndjamena", "Africa/Ndjamena", 60),
                    (0, "Africa", 15, "Sao_Tome", "Africa/Sao_Tome", 0),
                    (0, "Africa", 16, "Tripoli", "Africa/Tripoli", 120),
                    (0, "Africa", 17, "Tunis", "Africa/Tunis", 60),
                    (0, "Africa", 18, "Windhoek", "Africa/Windhoek", 120),
                    (1, "America", 0, "Adak", "America/Adak", -600),
                    (1, "America", 1, "Anchorage", "America/Anchorage", -540),
                    (1, "America", 2, "Araguaina", "America/Araguaina", -180),
                    (1, "America", 3, "Argentina/Buenos_Aires", "America/Argentina/Buenos_Aires", -180),
                    (1, "America", 4, "Argentina/Catamarca", "America/Argentina/Catamarca", -180),
                    (1, "America", 5, "Argentina/Cordoba", "America/Argentina/Cordoba", -180),
                    (1, "America", 6, "Argentina/Jujuy", "America/Argentina/Jujuy", -180),
                    (1, "America", 7, "Argentina/La_Rioja", "America/Argentina/La_Rioja", -180),
                    (1, "America", 8, "Argentina/Mendoza", "America/Argentina/Mendoza", -180),
                    (1, "America", 9, "Argentina/Rio_Gallegos", "America/Argentina/Rio_Gallegos", -180),
                    (1, "America", 10, "Argentina/Salta", "America/Argentina/Salta", -180),
                    (1, "America", 11, "Argentina/San_Juan", "America/Argentina/San_Juan", -180),
                    (1, "America", 12, "Argentina/San_Luis", "America/Argentina/San_Luis", -180),
                    (1, "America", 13, "Argentina/Tucuman", "America/Argentina/Tucuman", -180),
                    (1, "America", 14, "Argentina/Ushuaia", "America/Argentina/Ushuaia", -180),
                    (1, "America", 15, "Asuncion", "America/Asuncion", -180),
                    (1, "America", 16, "Bahia", "America/Bahia", -180),
                    (1, "America", 17, "Bahia_Banderas", "America/Bahia_Banderas", -360),
                    (1, "America", 18, "Barbados", "America/Barbados", -240),
                    (1, "America", 19, "Belem", "America/Belem", -180),
                    (1, "America", 20, "Belize", "America/Belize", -360),
                    (1, "America", 21, "Boa_Vista", "America/Boa_Vista", -240),
                    (1, "America", 22, "Bogota", "America/Bogota", -300),
                    (1, "America", 23, "Boise", "America/Boise", -420),
                    (1, "America", 24, "Cambridge_Bay", "America/Cambridge_Bay", -420),
                    (1, "America", 25, "Campo_Grande", "America/Campo_Grande", -240),
                    (1, "America", 26, "Cancun", "America/Cancun", -300),
                    (1, "America", 27, "Caracas", "America/Caracas", -240),
                    (1, "America", 28, "Cayenne", "America/Cayenne", -180),
                    (1, "America", 29, "Chicago", "America/Chicago", -360),
                    (1, "America", 30, "Chihuahua", "America/Chihuahua", -360),
                    (1, "America", 31, "Ciudad_Juarez", "America/Ciudad_Juarez", -420),
                    (1, "America", 32, "Costa_Rica", "America/Costa_Rica", -360),
                    (1, "America", 33, "Coyhaique", "America/Coyhaique", -180),
                    (1, "America", 34, "Cuiaba", "America/Cuiaba", -240),
                    (1, "America", 35, "Danmarkshavn", "America/Danmarkshavn", 0),
                    (1, "America", 36, "Dawson", "America/Dawson", -420),
                    (1, "America", 37, "Dawson_Creek", "America/Dawson_Creek", -420),
                    (1, "America", 38, "Denver", "America/Denver", -420),
                    (1, "America", 39, "Detroit", "America/Detroit", -300),
                    (1, "America", 40, "Edmonton", "America/Edmonton", -420),
                    (1, "America", 41, "Eirunepe", "America/Eirunepe", -300),
                    (1, "America", 42, "El_Salvador", "America/El_Salvador", -360),
                    (1, "America", 43, "Fort_Nelson", "America/Fort_Nelson", -420),
                    (1, "America", 44, "Fortaleza", "America/Fortaleza", -180),
                    (1, "America", 45, "Glace_Bay", "America/Glace_Bay", -240),
                    (1, "America", 46, "Goose_Bay", "America/Goose_Bay", -240),
                    (1, "America", 47, "Grand_Turk", "America/Grand_Turk", -300),
                    (1, "America", 48, "Guatemala", "America/Guatemala", -360),
                    (1, "America", 49, "Guayaquil", "America/Guayaquil", -300),
                    (1, "America", 50, "Guyana", "America/Guyana", -240),
                    (1, "America", 51, "Halifax", "America/Halifax", -240),
                    (1, "America", 52, "Havana", "America/Havana", -300),
                    (1, "America", 53, "Hermosillo", "America/Hermosillo", -420),
                    (1, "America", 54, "Indiana/Indianapolis", "America/Indiana/Indianapolis", -300),
                    (1, "America", 55, "Indiana/Knox", "America/Indiana/Knox", -360),
                    (1, "America", 56, "Indiana/Marengo", "America/Indiana/Marengo", -300),
                    (1, "America", 57, "Indiana/Petersburg", "America/Indiana/Petersburg", -300),
                    (1, "America", 58, "Indiana/Tell_City", "America/Indiana/Tell_City", -360),
                    (1, "America", 59, "Indiana/Vevay", "America/Indiana/Vevay", -300),
                    (1, "America", 60, "Indiana/Vincennes", "America/Indiana/Vincennes", -300),
                    (1, "America", 61, "Indiana/Winamac", "America/Indiana/Winamac", -300),
                    (1, "America", 62, "Inuvik", "America/Inuvik", -420),
                    (1, "America", 63, "Iqaluit", "America/Iqaluit", -300),
                    (1, "America", 64, "Jamaica", "America/Jamaica", -300),
                    (1, "America", 65, "Juneau", "America/Juneau", -540),
                    (1, "America", 66, "Kentucky/Louisville", "America/Kentucky/Louisville", -300),
                    (1, "America", 67, "Kentucky/Monticello", "America/Kentucky/Monticello", -300),
                    (1, "America", 68, "La_Paz", "America/La_Paz", -240),
                    (1, "America", 69, "Lima", "America/Lima", -300),
                    (1, "America", 70, "Los_Angeles", "America/Los_Angeles", -480),
                    (1, "America", 71, "Maceio", "America/Maceio", -180),
                    (1, "America", 72, "Managua", "America/Managua", -360),
                    (1, "America", 73, "Manaus", "America/Manaus", -240),
                    (1, "America", 74, "Martinique", "America/Martinique", -240),
                    (1, "America", 75, "Matamoros", "America/Matamoros", -360),
                    (1, "America", 76, "Mazatlan", "America/Mazatlan", -420),
                    (1, "America", 77, "Menominee", "America/Menominee", -360),
                    (1, "America", 78, "Merida", "America/Merida", -360),
                    (1, "America", 79, "Metlakatla", "America/Metlakatla", -540),
                    (1, "America", 80, "Mexico_City", "America/Mexico_City", -360),
                    (1, "America", 81, "Miquelon", "America/Miquelon", -180),
                    (1, "America", 82, "Moncton", "America/Moncton", -240),
                    (1, "America", 83, "Monterrey", "America/Monterrey", -360),
                    (1, "America", 84, "Montevideo", "America/Montevideo", -180),
                    (1, "America", 85, "New_York", "America/New_York", -300),
                    (1, "America", 86, "Nome", "America/Nome", -540),
                    (1, "America", 87, "Noronha", "America/Noronha", -120),
                    (1, "America", 88, "North_Dakota/Beulah", "America/North_Dakota/Beulah", -360),
                    (1, "America", 89, "North_Dakota/Center", "America/North_Dakota/Center", -360),
                    (1, "America", 90, "North_Dakota/New_Salem", "America/North_Dakota/New_Salem", -360),
                    (1, "America", 91, "Nuuk", "America/Nuuk", -120),
                    (1, "America", 92, "Ojinaga", "America/Ojinaga", -360),
                    (1, "America", 93, "Panama", "America/Panama", -300),
                    (1, "America", 94, "Paramaribo", "America/Paramaribo", -180),
                    (1, "America", 95, "Phoenix", "America/Phoenix", -420),
                    (1, "America", 96, "Port-au-Prince", "America/Port-au-Prince", -300),
                    (1, "America", 97, "Porto_Velho", "America/Porto_Velho", -240),
                    (1, "America", 98, "Puerto_Rico", "America/Puerto_Rico", -240),
                    (1, "America", 99, "Punta_Arenas", "America/Punta_Arenas", -180),
                    (1, "America", 100, "Rankin_Inlet", "America/Rankin_Inlet", -360),
                    (1, "America", 101, "Recife", "America/Recife", -180),
                    (1, "America", 102, "Regina", "America/Regina", -360),
                    (1, "America", 103, "Resolute", "America/Resolute", -360),
                    (1, "America", 104, "Rio_Branco", "America/Rio_Branco", -300),
                    (1, "America", 105, "Santarem", "America/Santarem", -180),
                    (1, "America", 106, "Santiago", "America/Santiago", -240),
                    (1, "America", 107, "Santo_Domingo", "America/Santo_Domingo", -240),
                    (1, "America", 108, "Sao_Paulo", "America/Sao_Paulo", -180),
                    (1, "America", 109, "Scoresbysund", "America/Scoresbysund", -120),
                    (1, "America", 110, "Sitka", "America/Sitka", -540),
                    (1, "America", 111, "St_Johns", "America/St_Johns", -210),
                    (1, "America", 112, "Swift_Current", "America/Swift_Current", -360),
                    (1, "America", 113, "Tegucigalpa", "America/Tegucigalpa", -360),
                    (1, "America", 114, "Thule", "America/Thule", -240),
                    (1, "America", 115, "Tijuana", "America/Tijuana", -480),
                    (1, "America", 116, "Toronto", "America/Toronto", -300),
                    (1, "America", 117, "Vancouver", "America/Vancouver", -480),
                    (1, "America", 118, "Whitehorse", "America/Whitehorse", -420),
                    (1, "America", 119, "Winnipeg", "America/Winnipeg", -360),
                    (1, "America", 120, "Yakutat", "America/Yakutat", -540),
                    (2, "Antarctica", 0, "Casey", "Antarctica/Casey", 480),
                    (2, "Antarctica", 1, "Davis", "Antarctica/Davis", 420),
                    (2, "Antarctica", 2, "Macquarie", "Antarctica/Macquarie", 600),
                    (2, "Antarctica", 3, "Mawson", "Antarctica/Mawson", 300),
                    (2, "Antarctica", 4, "Palmer", "Antarctica/Palmer", -180),
                    (2, "Antarctica", 5, "Rothera", "Antarctica/Rothera", -180),
                    (2, "Antarctica", 6, "Troll", "Antarctica/Troll", 0),
                    (2, "Antarctica", 7, "Vostok", "Antarctica/Vostok", 300),
                    (3, "Asia", 0, "Almaty", "Asia/Almaty", 300),
                    (3, "Asia", 1, "Amman", "Asia/Amman", 180),
                    (3, "Asia", 2, "Anadyr", "Asia/Anadyr", 720),
                    (3, "Asia", 3, "Aqtau", "Asia/Aqtau", 300),
                    (3, "Asia", 4, "Aqtobe", "Asia/Aqtobe", 300),
                    (3, "Asia", 5, "Ashgabat", "Asia/Ashgabat", 300),
                    (3, "Asia", 6, "Atyrau", "Asia/Atyrau", 300),
                    (3, "Asia", 7, "Baghdad", "Asia/Baghdad", 180),
                    (3, "Asia", 8, "Baku", "Asia/Baku", 240),
                    (3, "Asia", 9, "Bangkok", "Asia/Bangkok", 420),
                    (3, "Asia", 10, "Barnaul", "Asia/Barnaul", 420),
                    (3, "Asia", 11, "Beirut", "Asia/Beirut", 120),
                    (3, "Asia", 12, "Bishkek", "Asia/Bishkek", 360),
                    (3, "Asia", 13, "Chita", "Asia/Chita", 540),
                    (3, "Asia", 14, "Colombo", "Asia/Colombo", 330),
                    (3, "Asia", 15, "Damascus", "Asia/Damascus", 180),
                    (3, "Asia", 16, "Dhaka", "Asia/Dhaka", 360),
                    (3, "Asia", 17, "Dili", "Asia/Dili", 540),
                    (3, "Asia", 18, "Dubai", "Asia/Dubai", 240),
                    (3, "Asia", 19, "Dushanbe", "Asia/Dushanbe", 300),
                    (3, "Asia", 20, "Famagusta", "Asia/Famagusta", 120),
                    (3, "Asia", 21, "Gaza", "Asia/Gaza", 120),
                    (3, "Asia", 22, "Hebron", "Asia/Hebron", 120),
                    (3, "Asia", 23, "Ho_Chi_Minh", "Asia/Ho_Chi_Minh", 420),
                    (3, "Asia", 24, "Hong_Kong", "Asia/Hong_Kong", 480),
                    (3, "Asia", 25, "Hovd", "Asia/Hovd", 420),
                    (3, "Asia", 26, "Irkutsk", "Asia/Irkutsk", 480),
                    (3, "Asia", 27, "Jakarta", "Asia/Jakarta", 420),
                    (3, "Asia", 28, "Jayapura", "Asia/Jayapura", 540),
                    (3, "Asia", 29, "Jerusalem", "Asia/Jerusalem", 120),
                    (3, "Asia", 30, "Kabul", "Asia/Kabul", 270),
                    (3, "Asia", 31, "Kamchatka", "Asia/Kamchatka", 720),
                    (3, "Asia", 32, "Karachi", "Asia/Karachi", 300),
                    (3, "Asia", 33, "Kathmandu", "Asia/Kathmandu", 345),
                    (3, "Asia", 34, "Khandyga", "Asia/Khandyga", 540),
                    (3, "Asia", 35, "Kolkata", "Asia/Kolkata", 330),
                    (3, "Asia", 36, "Krasnoyarsk", "Asia/Krasnoyarsk", 420),
                    (3, "Asia", 37, "Kuching", "Asia/Kuching", 480),
                    (3, "Asia", 38, "Macau", "Asia/Macau", 480),
                    (3, "Asia", 39, "Magadan", "Asia/Magadan", 660),
                    (3, "Asia", 40, "Makassar", "Asia/Makassar", 480),
                    (3, "Asia", 41, "Manila", "Asia/Manila", 480),
                    (3, "Asia", 42, "Nicosia", "Asia/Nicosia", 120),
                    (3, "Asia", 43, "Novokuznetsk", "Asia/Novokuznetsk", 420),
                    (3, "Asia", 44, "Novosibirsk", "Asia/Novosibirsk", 420),
                    (3, "Asia", 45, "Omsk", "Asia/Omsk", 360),
                    (3, "Asia", 46, "Oral", "Asia/Oral", 300),
                    (3, "Asia", 47, "Pontianak", "Asia/Pontianak", 420),
                    (3, "Asia", 48, "Pyongyang", "Asia/Pyongyang", 540),
                    (3, "Asia", 49, "Qatar", "Asia/Qatar", 180),
                    (3, "Asia", 50, "Qostanay", "Asia/Qostanay", 300),
                    (3, "Asia", 51, "Qyzylorda", "Asia/Qyzylorda", 300),
                    (3, "Asia", 52, "Riyadh", "Asia/Riyadh", 180),
                    (3, "Asia", 53, "Sakhalin", "Asia/Sakhalin", 660),
                    (3, "Asia", 54, "Samarkand", "Asia/Samarkand", 300),
                    (3, "Asia", 55, "Seoul", "Asia/Seoul", 540),
                    (3, "Asia", 56, "Shanghai", "Asia/Shanghai", 480),
                    (3, "Asia", 57, "Singapore", "Asia/Singapore", 480),
                    (3, "Asia", 58, "Srednekolymsk", "Asia/Srednekolymsk", 660),
                    (3, "Asia", 59, "Taipei", "Asia/Taipei", 480),
                    (3, "Asia", 60, "Tashkent", "Asia/Tashkent", 300),
                    (3, "Asia", 61, "Tbilisi", "Asia/Tbilisi", 240),
                    (3, "Asia", 62, "Tehran", "Asia/Tehran", 210),
                    (3, "Asia", 63, "Thimphu", "Asia/Thimphu", 360),
                    (3, "Asia", 64, "Tokyo", "Asia/Tokyo", 540),
                    (3, "Asia", 65, "Tomsk", "Asia/Tomsk", 420),
                    (3, "Asia", 66, "Ulaanbaatar", "Asia/Ulaanbaatar", 480),
                    (3, "Asia", 67, "Urumqi", "Asia/Urumqi", 360),
                    (3, "Asia", 68, "Ust-Nera", "Asia/Ust-Nera", 600),
                    (3, "Asia", 69, "Vladivostok", "Asia/Vladivostok", 600),
                    (3, "Asia", 70, "Yakutsk", "Asia/Yakutsk", 540),
                    (3, "Asia", 71, "Yangon", "Asia/Yangon", 390),
                    (3, "Asia", 72, "Yekaterinburg", "Asia/Yekaterinburg", 300),
                    (3, "Asia", 73, "Yerevan", "Asia/Yerevan", 240),
                    (4, "Atlantic", 0, "Azores", "Atlantic/Azores", -60),
                    (4, "Atlantic", 1, "Bermuda", "Atlantic/Bermuda", -240),
                    (4, "Atlantic", 2, "Canary", "Atlantic/Canary", 0),
                    (4, "Atlantic", 3, "Cape_Verde", "Atlantic/Cape_Verde", -60),
                    (4, "Atlantic", 4, "Faroe", "Atlantic/Faroe", 0),
                    (4, "Atlantic", 5, "Madeira", "Atlantic/Madeira", 0),
                    (4, "Atlantic", 6, "South_Georgia", "Atlantic/South_Georgia", -120),
                    (4, "Atlantic", 7, "Stanley", "Atlantic/Stanley", -180),
                    (5, "Australia", 0, "Adelaide", "Australia/Adelaide", 570),
                    (5, "Australia", 1, "Brisbane", "Australia/Brisbane", 600),
                    (5, "Australia", 2, "Broken_Hill", "Australia/Broken_Hill", 570),
                    (5, "Australia", 3, "Darwin", "Australia/Darwin", 570),
                    (5, "Australia", 4, "Eucla", "Australia/Eucla", 525),
                    (5, "Australia", 5, "Hobart", "Australia/Hobart", 600),
                    (5, "Australia", 6, "Lindeman", "Australia/Lindeman", 600),
                    (5, "Australia", 7, "Lord_Howe", "Australia/Lord_Howe", 630),
                    (5, "Australia", 8, "Melbourne", "Australia/Melbourne", 600),
                    (5, "Australia", 9, "Perth", "Australia/Perth", 480),
                    (5, "Australia", 10, "Sydney", "Australia/Sydney", 600),
                    (6, "Etc", 0, "GMT", "Etc/GMT", 0),
                    (6, "Etc", 1, "GMT+1", "Etc/GMT+1", -60),
                    (6, "Etc", 2, "GMT+10", "Etc/GMT+10", -600),
                    (6, "Etc", 3, "GMT+11", "Etc/GMT+11", -660),
                    (6, "Etc", 4, "GMT+12", "Etc/GMT+12", -720),
                    (6, "Etc", 5, "GMT+2", "Etc/GMT+2", -120),
                    (6, "Etc", 6, "GMT+3", "Etc/GMT+3", -180),
                    (6, "Etc", 7, "GMT+4", "Etc/GMT+4", -240),
                    (6, "Etc", 8, "GMT+5", "Etc/GMT+5", -300),
                    (6, "Etc", 9, "GMT+6", "Etc/GMT+6", -360),
                    (6, "Etc", 10, "GMT+7", "Etc/GMT+7", -420),
                    (6, "Etc", 11, "GMT+8", "Etc/GMT+8", -480),
                    (6, "Etc", 12, "GMT+9", "Etc/GMT+9", -540),
                    (6, "Etc", 13, "GMT-1", "Etc/GMT-1", 60),
                    (6, "Etc", 14, "GMT-10", "Etc/GMT-10", 600),
                    (6, "Etc", 15, "GMT-11", "Etc/GMT-11", 660),
                    (6, "Etc", 16, "GMT-12", "Etc/GMT-12", 720),
                    (6, "Etc", 17, "GMT-13", "Etc/GMT-13", 780),
                    (6, "Etc", 18, "GMT-14", "Etc/GMT-14", 840),
                    (6, "Etc", 19, "GMT-2", "Etc/GMT-2", 120),
                    (6, "Etc", 20, "GMT-3", "Etc/GMT-3", 180),
                    (6, "Etc", 21, "GMT-4", "Etc/GMT-4", 240),
                    (6, "Etc", 22, "GMT-5", "Etc/GMT-5", 300),
                    (6, "Etc", 23, "GMT-6", "Etc/GMT-6", 360),
                    (6, "Etc", 24, "GMT-7", "Etc/GMT-7", 420),
                    (6, "Etc", 25, "GMT-8", "Etc/GMT-8", 480),
                    (6, "Etc", 26, "GMT-9", "Etc/GMT-9", 540),
                    (6, "Etc", 27, "UTC", "Etc/UTC", 0),
                    (7, "Europe", 0, "Andorra", "Europe/Andorra", 60),
                    (7, "Europe", 1, "Astrakhan", "Europe/Astrakhan", 240),
                    (7, "Europe", 2, "Athens", "Europe/Athens", 120),
                    (7, "Europe", 3, "Belgrade", "Europe/Belgrade", 60),
                    (7, "Europe", 4, "Berlin", "Europe/Berlin", 60),
                    (7, "Europe", 5, "Brussels", "Europe/Brussels", 60),
                    (7, "Europe", 6, "Bucharest", "Europe/Bucharest", 120),
                    (7, "Europe", 7, "Budapest", "Europe/Budapest", 60),
                    (7, "Europe", 8, "Chisinau", "Europe/Chisinau", 120),
                    (7, "Europe", 9, "Dublin", "Europe/Dublin", 60),
                    (7, "Europe", 10, "Gibraltar", "Europe/Gibraltar", 60),
                    (7, "Europe", 11, "Helsinki", "Europe/Helsinki", 120),
                    (7, "Europe", 12, "Istanbul", "Europe/Istanbul", 180),
                    (7, "Europe", 13, "Kaliningrad", "Europe/Kaliningrad", 120),
                    (7, "Europe", 14, "Kirov", "Europe/Kirov", 180),
                    (7, "Europe", 15, "Kyiv", "Europe/Kyiv", 120),
                    (7, "Europe", 16, "Lisbon", "Europe/Lisbon", 0),
                    (7, "Europe", 17, "London", "Europe/London", 0),
                    (7, "Europe", 18, "Madrid", "Europe/Madrid", 60),
                    (7, "Europe", 19, "Malta", "Europe/Malta", 60),
                    (7, "Europe", 20, "Minsk", "Europe/Minsk", 180),
                    (7, "Europe", 21, "Moscow", "Europe/Moscow", 180),
                    (7, "Europe", 22, "Paris", "Europe/Paris", 60),
                    (7, "Europe", 23, "Prague", "Europe/Prague", 60),
                    (7, "Europe", 24, "Riga", "Europe/Riga", 120),
                    (7, "Europe", 25, "Rome", "Europe/Rome", 60),
                    (7, "Europe", 26, "Samara", "Europe/Samara", 240),
                    (7, "Europe", 27, "Saratov", "Europe/Saratov", 240),
                    (7, "Europe", 28, "Simferopol", "Europe/Simferopol", 180),
                    (7, "Europe", 29, "Sofia", "Europe/Sofia", 120),
                    (7, "Europe", 30, "Tallinn", "Europe/Tallinn", 120),
                    (7, "Europe", 31, "Tirane", "Europe/Tirane", 60),
                    (7, "Europe", 32, "Ulyanovsk", "Europe/Ulyanovsk", 240),
                    (7, "Europe", 33, "Vienna", "Europe/Vienna", 60),
                    (7, "Europe", 34, "Vilnius", "Europe/Vilnius", 120),
                    (7, "Europe", 35, "Volgograd", "Europe/Volgograd", 180),
                    (7, "Europe", 36, "Warsaw", "Europe/Warsaw", 60),
                    (7, "Europe", 37, "Zurich", "Europe/Zurich", 60),
                    (8, "Indian", 0, "Chagos", "Indian/Chagos", 360),
                    (8, "Indian", 1, "Maldives", "Indian/Maldives", 300),
                    (8, "Indian", 2, "Mauritius", "Indian/Mauritius", 240),
                    (9, "Pacific", 0, "Apia", "Pacific/Apia", 780),
                    (9, "Pacific", 1, "Auckland", "Pacific/Auckland", 720),
                    (9, "Pacific", 2, "Bougainville", "Pacific/Bougainville", 660),
                    (9, "Pacific", 3, "Chatham", "Pacific/Chatham", 765),
                    (9, "Pacific", 4, "Easter", "Pacific/Easter", -360),
                    (9, "Pacific", 5, "Efate", "Pacific/Efate", 660),
                    (9, "Pacific", 6, "Fakaofo", "Pacific/Fakaofo", 780),
                    (9, "Pacific", 7, "Fiji", "Pacific/Fiji", 720),
                    (9, "Pacific", 8, "Galapagos", "Pacific/Galapagos", -360),
                    (9, "Pacific", 9, "Gambier", "Pacific/Gambier", -540),
                    (9, "Pacific", 10, "Guadalcanal", "Pacific/Guadalcanal", 660),
                    (9, "Pacific", 11, "Guam", "Pacific/Guam", 600),
                    (9, "Pacific", 12, "Honolulu", "Pacific/Honolulu", -600),
                    (9, "Pacific", 13, "Kanton", "Pacific/Kanton", 780),
                    (9, "Pacific", 14, "Kiritimati", "Pacific/Kiritimati", 840),
                    (9, "Pacific", 15, "Kosrae", "Pacific/Kosrae", 660),
                    (9, "Pacific", 16, "Kwajalein", "Pacific/Kwajalein", 720),
                    (9, "Pacific", 17, "Marquesas", "Pacific/Marquesas", -570),
                    (9, "Pacific", 18, "Nauru", "Pacific/Nauru", 720),
                    (9, "Pacific", 19, "Niue", "Pacific/Niue", -660),
                    (9, "Pacific", 20, "Norfolk", "Pacific/Norfolk", 660),
                    (9, "Pacific", 21, "Noumea", "Pacific/Noumea", 660),
                    (9, "Pacific", 22, "Pago_Pago", "Pacific/Pago_Pago", -660),
                    (9, "Pacific", 23, "Palau", "Pacific/Palau", 540),
                    (9, "Pacific", 24, "Pitcairn", "Pacific/Pitcairn", -480),
                    (9, "Pacific", 25, "Port_Moresby", "Pacific/Port_Moresby", 600),
                    (9, "Pacific", 26, "Rarotonga", "Pacific/Rarotonga", -600),
                    (9, "Pacific", 27, "Tahiti", "Pacific/Tahiti", -600),
                    (9, "Pacific", 28, "Tarawa", "Pacific/Tarawa", 720),
                    (9, "Pacific", 29, "Tongatapu", "Pacific/Tongatapu", 780),
                };

                // Each tuple is deconstructed and the area name is discarded. The name is never
                // compared with the area number, so a row's area comes from the number alone.
                foreach (var (areaValue, _, regionIndex, regionLabel, tzId, wifiTimezoneMin) in AllEntries)
                {
                    // The cast does not check that the number names a defined enum member. The
                    // grouping relies on PipeEnum.Area's values matching the numbers 0 to 9 used
                    // in the rows.
                    var area = (PipeEnum.Area)areaValue;
                    // The first row of each area creates that area's list.
                    if (!RegionsByArea.TryGetValue(area, out var areaRegions))
                    {
                        areaRegions = new List<RegionEntry>();
                        RegionsByArea[area] = areaRegions;
                    }

                    // There is one RegionEntry per row, and the same instance goes into both the
                    // area list and RegionByKey.
                    var regionEntry = new RegionEntry
                    {
                        RegionIndex = regionIndex,
                        RegionLabel = regionLabel,
                        TzId = tzId,
                        WifiTimezoneMin = wifiTimezoneMin
                    };

                    areaRegions.Add(regionEntry);
                    // This uses indexer assignment, so a repeated (area, index) pair would not
                    // throw as Add would. Both entries would stay in the area list, but
                    // RegionByKey would keep only the later one.
                    RegionByKey[(area, regionIndex)] = regionEntry;
                }

                // The keys are copied with ToList before the loop, because each iteration writes
                // back into RegionsByArea. The table is already in index order, so the sort
                // changes nothing unless rows are added out of order. OrderBy is stable, so equal
                // indices keep their table order.
                foreach (var area in RegionsByArea.Keys.ToList())
                {
                    RegionsByArea[area] = RegionsByArea[area]
                        .OrderBy(e => e.RegionIndex)
                        .ToList();
                }
            }

            /// <summary>
            /// An unknown pair returns null rather than throwing. For example, GetRegion(Europe,
            /// 38) returns null because the Europe rows stop at 37.
            /// </summary>
            public static RegionEntry GetRegion(PipeEnum.Area area, int regionIndex)
            {
                return RegionByKey.TryGetValue((area, regionIndex), out var entry) ? entry : null;
            }

            /// <summary>
            /// With the shipped table this is Rome. It is null if the enum mapping described at
            /// DefaultArea does not hold.
            /// </summary>
            public static RegionEntry GetDefaultRegion()
            {
                return GetRegion(DefaultArea, DefaultRegionIndex);
            }

            /// <summary>
            /// Null propagates: an unknown pair gives a null region, which the overload below turns
            /// into a null zone.
            /// </summary>
            public static DateTimeZone GetDateTimeZone(PipeEnum.Area area, int regionIndex)
            {
                return GetDateTimeZone(GetRegion(area, regionIndex));
            }

            public static DateTimeZone GetDateTimeZone(RegionEntry region)
            {
                // A null region or a blank TzId returns null before NodaTime is consulted.
                if (region == null || string.IsNullOrWhiteSpace(region.TzId))
                {
                    return null;
                }

                // GetZoneOrNull returns null instead of throwing when the id is not in the
                // provider's tz data. Callers therefore get null in three cases: an unknown key, a
                // blank id, or an id that Tzdb does not know.
                return DateTimeZoneProviders.Tzdb.GetZoneOrNull(region.TzId);
            }

            public static IReadOnlyList<LegacyEtcTimezoneEntry> GetLegacyEtcTimezones()
            {
                // This returns the backing array itself, typed as IReadOnlyList, in RegionIndex
                // order 0 to 27. No copy is made per call.
                return LegacyEtcTimezoneEntries;
            }

            public static LegacyEtcTimezoneEntry GetLegacyEtcTimezone(int regionIndex)
            {
                // This looks up by the shared Etc numbering. For example, 13 gives the GMT-1 row,
                // whose ScheduleTzId is Africa/Lagos. Any number outside 0 to 27 gives null.
                return LegacyEtcTimezoneByRegionIndex.TryGetValue(regionIndex, out var entry) ? entry : null;
            }

            public static LegacyEtcTimezoneEntry GetLegacyEtcTimezone(string tzId)
            {
                if (string.IsNullOrWhiteSpace(tzId))
                {
                    return null;
                }

                // The match ignores case because the dictionary was built with OrdinalIgnoreCase,
                // so "etc/gmt-1" finds the Etc/GMT-1 row. A non-Etc id such as Europe/Rome gives
                // null.
                return LegacyEtcTimezoneByTzId.TryGetValue(tzId, out var entry) ? entry : null;
            }

            public static string GetLegacyScheduleTzId(RegionEntry region)
            {
                // A null region passes null through, and the overload below returns it unchanged.
                return GetLegacyScheduleTzId(region?.TzId);
            }

            /// <summary>
            /// An Etc id is swapped for its ScheduleTzId and every other id is left unchanged.
            /// "Etc/GMT-9" becomes "Asia/Tokyo" and "etc/utc" becomes "Etc/UTC", while
            /// "Europe/Rome" stays "Europe/Rome".
            /// </summary>
            public static string GetLegacyScheduleTzId(string tzId)
            {
                if (string.IsNullOrWhiteSpace(tzId))
                {
                    // Null or whitespace is returned exactly as given, not replaced.
                    return tzId;
                }

                return GetLegacyEtcTimezone(tzId)?.ScheduleTzId ?? tzId;
            }

            /// <summary>
            /// The out value is 0 on failure, so callers must check the return value rather than
            /// the number. 0 is also the genuine result for GMT, London or Abidjan. For example,
            /// Europe region 25 (Rome, 60 minutes) gives 1.
            /// </summary>
            public static bool TryGetWifiTimezone(PipeEnum.Area area, int regionIndex, out int wifiTimezone)
            {
                // This is assigned first so the out parameter has a value on every return path, as
                // C# requires.
                wifiTimezone = 0;
                var region = GetRegion(area, regionIndex);
                // This fails when the pair is unknown or the entry has no minutes. Rows built from
                // the table always have minutes, so for them only an unknown pair fails, unless
                // WifiTimezoneMin is later set to null through its setter.
                if (region?.WifiTimezone == null)
                {
                    return false;
                }

                wifiTimezone = region.WifiTimezone.Value;
                return true;
            }

            /// <summary>
            /// This is a reverse lookup restricted to the Etc area. It returns the first matching
            /// row in RegionIndex order.
            /// </summary>
            public static bool TryGetEtcRegionFromWifiTimezone(int wifiTimezone, out RegionEntry region)
            {
                region = null;
                // This returns false when no table row's area number converts to
                // PipeEnum.Area.Etc, leaving region null.
                if (!RegionsByArea.TryGetValue(PipeEnum.Area.Etc, out var areaRegions))
                {
                    return false;
                }

                // Several Etc rows share an hour after rounding and clamping, so the first one
                // wins. An hour of 0 picks GMT (index 0) over UTC (27), -11 picks GMT+11 (3) over
                // GMT+12 (4), and 13 picks GMT-13 (17) over GMT-14 (18). Rows whose WifiTimezone
                // is null never match.
                region = areaRegions.FirstOrDefault(r => r.WifiTimezone == wifiTimezone);
                return region != null;
            }
        }

	        /// <summary>
	        /// Both methods change the sensor in place and return nothing. A known cloud region
	        /// decides the Wi-Fi hour; otherwise the clamped Wi-Fi hour decides the Etc region.
	        /// </summary>
	        public static class SensorTimezoneHelper
	        {
	            /// <summary>
	            /// This is the same -11 to 13 hour range as RegionEntry.WifiTimezone, so hours
	            /// coming from the repository pass ClampWifiTimezone unchanged. Only values already
	            /// stored on the sensor can actually be clamped.
	            /// </summary>
	            private const int LegacyWifiTimezoneMin = -11;
	            private const int LegacyWifiTimezoneMax = 13;
	
	            /// <summary>
	            /// Normalizes sensor timezone data after reading from DB.
	            /// - cloud timezone present and known -> cloud timezone
	            /// - otherwise -> Etc/Wi-Fi timezone
	            /// </summary>
	            public static void NormalizeAfterRead(R_Sensor sensor, bool hasCloudTimezone)
	            {
	                // A null sensor is ignored without throwing.
	                if (sensor == null)
	                {
	                    return;
	                }
	
	                // The cloud fields are trusted only when the caller says they exist and the
	                // stored (area, region) pair is in the table. When hasCloudTimezone is false,
	                // GetRegion is never called. For example, Asia region 35 (Kolkata, 330
	                // minutes) sets the mode flag to false and the Wi-Fi hour to 6.
	                if (hasCloudTimezone && TimezoneRepository.GetRegion(sensor.s_cloud_tzArea, sensor.s_cloud_tzRegion) != null)
	                {
	                    sensor.i_isLegacyTimezoneMode = false;
	                    // If no hour can be derived, s_wifi_timezone keeps the value read for the
	                    // sensor.
	                    if (TimezoneRepository.TryGetWifiTimezone(sensor.s_cloud_tzArea, sensor.s_cloud_tzRegion, out var wifiTimezone))
	                    {
	                        sensor.s_wifi_timezone = ClampWifiTimezone(wifiTimezone);
	                    }
	                    return;
	                }
	
	                // On the fallback path the Wi-Fi hour is the source of truth, and the cloud
	                // fields are rewritten to match it.
	                sensor.i_isLegacyTimezoneMode = true;
	                sensor.s_wifi_timezone = ClampWifiTimezone(sensor.s_wifi_timezone);
	                // The area is set to Etc before the region lookup. If that lookup failed, the
	                // old s_cloud_tzRegion would stay beside the new area.
	                sensor.s_cloud_tzArea = PipeEnum.Area.Etc;
	
	                // After clamping, every hour from -11 to 13 has an Etc row, so this succeeds
	                // whenever the Etc area is populated. A stored 15 becomes 13 and region 17
	                // (GMT-13); a stored -1 gives region 1 (GMT+1).
	                if (TimezoneRepository.TryGetEtcRegionFromWifiTimezone(sensor.s_wifi_timezone, out var etcRegion))
	                {
	                    sensor.s_cloud_tzRegion = etcRegion.RegionIndex;
	                }
	            }
	
	            /// <summary>
	            /// Normalizes timezone fields before writing to DB.
	            /// Keeps stored values coherent with hybrid mode derived from zone area.
	            /// </summary>
	            public static void NormalizeBeforeWrite(R_Sensor sensor)
	            {
	                if (sensor == null)
	                {
	                    // A null sensor is ignored here as well.
	                    return;
	                }
	
	                // There is no hasCloudTimezone check here, and i_isLegacyTimezoneMode is left
	                // as it is. Any known (area, region) pair, Etc pairs included, decides the
	                // Wi-Fi hour. For example, Etc region 13 (GMT-1, 60 minutes) writes hour 1.
	                if (TimezoneRepository.GetRegion(sensor.s_cloud_tzArea, sensor.s_cloud_tzRegion) != null)
	                {
	                    if (TimezoneRepository.TryGetWifiTimezone(sensor.s_cloud_tzArea, sensor.s_cloud_tzRegion, out var wifiTimezone))
	                    {
	                        sensor.s_wifi_timezone = ClampWifiTimezone(wifiTimezone);
	                    }
	                    return;
	                }
	
	                // For an unknown pair, such as Europe 99, the clamped Wi-Fi hour decides. The
	                // area becomes Etc, and the region becomes the first Etc row with that hour.
	                sensor.s_wifi_timezone = ClampWifiTimezone(sensor.s_wifi_timezone);
	                sensor.s_cloud_tzArea = PipeEnum.Area.Etc;
	
	                if (TimezoneRepository.TryGetEtcRegionFromWifiTimezone(sensor.s_wifi_timezone, out var etcRegion))
	                {
	                    sensor.s_cloud_tzRegion = etcRegion.RegionIndex;
	                }
	            }
	
	            /// <summary>
	            /// This pins the hour to the range -11 to 13: -15 becomes -11, 20 becomes 13, and 5
	            /// stays 5.
	            /// </summary>
	            private static int ClampWifiTimezone(int wifiTimezone)
	            {
	                if (wifiTimezone < LegacyWifiTimezoneMin)
	                {
	                    return LegacyWifiTimezoneMin;
	                }
	                if (wifiTimezone > LegacyWifiTimezoneMax)
	                {
	                    return LegacyWifiTimezoneMax;
	                }
	                return wifiTimezone;
	            }
	        }
	    }
	}
