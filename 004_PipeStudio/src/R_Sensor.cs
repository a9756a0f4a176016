/*
 * Holds the configuration of one sensor device together with its link to a pipe tree (i_tree_id),
 * and moves both between the editor and the device. The constructor fills defaults, some of them
 * read from the settings INI file. SET_Validate, GET_SensorMap and SET_SensorMap convert the
 * fields to and from the flat string map that ProgOptions.TransferPRG exchanges with the device,
 * while GET_Dictionary builds the runtime view. Each device call first picks a channel on the
 * static SerialCommunication from i_connectionKind, and most close the port when they finish, so
 * that shared channel is reconfigured on every call. The tree is stored on the device as UTF-16
 * JSON with a CRC in its header, and writes or imports are skipped when the CRCs match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NLog;
using Newtonsoft.Json;
using System.Net;
using System.Windows.Forms;
using System.Data;
using System.IO;
using Newtonsoft.Json.Linq;

namespace PipeStudio
{
    /// <summary>
    /// Json.NET persists the public fields and the two private [JsonProperty] fields of this class;
    /// members marked JsonIgnore are not kept by CloneMe or by saved files, and s_cloud_tzString is
    /// recomputed on each read.
    /// </summary>
    public class R_Sensor
    {
        /*Parametri elettrici Fa100*/
        public Guid i_tree_id;
        /// <summary>
        /// A new Guid is made for every constructed sensor and sent as "id". i_tree_id starts as
        /// Guid.Empty and is changed to the root ID of a tree imported by GET_ReadTree.
        /// </summary>
        public Guid i_id;
        public string s_label;
        /// <summary>
        /// Set only when the custom curve section is found in the settings file; otherwise both
        /// bounds keep their default of 0.
        /// </summary>
        public double i_m_detector_min;
        public double i_m_detector_max;
        public PipeEnum.NodeType i_type;
        /// <summary>
        /// The constructor always creates two detectors; Get_Class and Get_AllClass still guard
        /// against a shorter or null array, because a deserialized object can carry one.
        /// </summary>
        public R_Detector[] i_detectors;
        /// <summary>
        /// NAC outputs get IO ids 0 to 3 and relays continue from 4 to 9, so ids are unique across
        /// both arrays.
        /// </summary>
        public R_IO[] i_nac;
        public R_IO[] i_rele;
        /// <summary>
        /// Starts at 0 and is set to 1 by GET_ReadTree whenever a tree from the device is adopted.
        /// </summary>
        public int i_calc_status;
        /// <summary>
        /// All three curves stay null when the settings file has no curve label; the max and min
        /// curves are linear, with f_xx forced to 0.
        /// </summary>
        public U_CalcFunction i_curve;
        public U_CalcFunction i_max_curve;
        public U_CalcFunction i_min_curve;
        /// <summary>
        /// Four octets used to build the WiFi channel address in GET_Ping and GET_Version.
        /// GET_Dictionary replaces a null or shorter array with the default address before
        /// formatting it.
        /// </summary>
        public int[] i_ip;                                   //indirizzo IP del SENSORE
        /// <summary>
        /// Passed to SetCommunication as a ushort, so values outside 0 to 65535 wrap (70000 becomes
        /// 4464).
        /// </summary>
        public int i_port;                                   //indirizzo PORTA del SENSORE

        public string i_com;                                 //indirizzo COM del SENSORE
        /// <summary>
        /// Selects the target for the Cloud channel, and is sent in GET_Dictionary as an
        /// invariant-culture decimal string so it is never formatted in scientific notation.
        /// </summary>
        public ulong i_cloud_device_id;                      //Device ID del SENSORE
        /// <summary>
        /// Read only from older saved JSON. GetConnectionKind turns it into _connectionKind and
        /// then clears it.
        /// </summary>
        [JsonProperty("i_useCon")]
        private bool? _legacyUseCon;
        /// <summary>
        /// Nullable, so a JSON file without this key can be told apart from one that stores the
        /// first enum value.
        /// </summary>
        [JsonProperty("i_connectionKind")]
        private PipeEnum.ConnectionKind? _connectionKind;
        /// <summary>
        /// The getter is not a plain read: it can rewrite both backing fields while migrating the
        /// legacy flag. The setter assigns _connectionKind only, so a legacy value that is still
        /// pending overrides it on the next get.
        /// </summary>
        [JsonIgnore]
        public PipeEnum.ConnectionKind i_connectionKind
        {
            get
            {
                return GetConnectionKind();
            }
            set
            {
                _connectionKind = value;
            }
        }
        //Converte il vecchio flag USB/IP nel tipo di connessione
        private PipeEnum.ConnectionKind GetConnectionKind()
        {
            // Legacy true maps to UsbSerial and false to WifiIp. After the flag is cleared the
            // migration happens only once. SET_Validate fills _connectionKind without looking at
            // the legacy flag, but the legacy value still wins here on the next read.
            if (_legacyUseCon.HasValue)
            {
                _connectionKind = _legacyUseCon.Value ? PipeEnum.ConnectionKind.UsbSerial : PipeEnum.ConnectionKind.WifiIp;
                _legacyUseCon = null;
            }
            if (_connectionKind.HasValue)
            {
                return _connectionKind.Value;
            }
            // No stored kind of either form falls back to USB serial, the same default used by the
            // switch statements in GET_Ping and GET_Version.
            return PipeEnum.ConnectionKind.UsbSerial;
        }
        /// <summary>
        /// Set to true only when GET_ReadSensore finishes successfully; nothing in this class
        /// resets it.
        /// </summary>
        public bool i_is_read;                               //indica se parametri WRITE/READ
        public double i_T_temperature;                       //temperatura
        public double i_Pa_pressure;                         //pressione
        /// <summary>
        /// Filled from the DESIGNER section, A_RPM key, of the settings file.
        /// </summary>
        public double[] i_rpms;                              //velocità ventola
        public double[] i_c24open;
        public double[] i_c24closed;
        public double[] i_c20open;
        public double[] i_c20closed;
        public double[] i_c30open;
        public double[] i_c30closed;
        /// <summary>
        /// Sent as "tubedia" in GET_Dictionary; the default from the constructor is 21.
        /// </summary>
        public int i_current_DIA;
        /*Fine*/

        /*Parametri Header Firmware*/
        public string s_boot;
        public string s_frimware;
        public PipeEnum.HW_Hardware s_hardware;
        public PipeEnum.HW_Model s_model;
        /// <summary>
        /// Raised by one on each SET_WriteSensor and compared with the value on the device before
        /// writing, so a mismatch means the device was programmed from elsewhere.
        /// </summary>
        public uint s_programming_version;
        public uint s_header_size;
        /// <summary>
        /// Copied from the device header. Values of 2 or more make GET_SensorMap add the cloud
        /// keys.
        /// </summary>
        public uint s_header_schema_version;
        public PipeEnum.HW_Language s_language;
        /// <summary>
        /// Read and written through PipeFunction.DoubleToIntConverter instead of the default int
        /// handling. GET_SensorMap sends "2500" when the value is -1.
        /// </summary>
        [JsonConverter(typeof(PipeFunction.DoubleToIntConverter))]
        public int s_currentRPM;
        /// <summary>
        /// Written as "header.pin[0]" (user) and "header.pin[6]" (installer); SET_Validate puts the
        /// constructor defaults back when either is null.
        /// </summary>
        public string s_userPin;
        public string s_installerPin;
        public string s_serial;
        /// <summary>
        /// Kept between MIN_FAULTDL and MAX_FAULTDL by SET_Validate before every map export.
        /// </summary>
        public int s_mainsFaultDelay;
        /// <summary>
        /// Both daylight arrays must have at least 32 entries: the map loops index [0..31] directly
        /// and SET_SensorMap writes into the existing arrays in place.
        /// </summary>
        public DateTime[] s_daylight;
        public int[] s_daylight_offset;
        public bool s_enabled;
        public bool s_autoAlarmRestore;
        public bool s_buttonsTone;
        public bool s_eventsTone;
        public bool s_loop;
        public bool s_eth;
        public bool s_eth_modbus;
        public bool s_eth_coils;
        public int s_eth_port;
        public bool s_wifi;
        public string s_wifi_ipaddress;
        public string s_wifi_gateway;
        public string s_wifi_netmask;
        public string s_wifi_dns1;
        public string s_wifi_dns2;
        public string s_wifi_dhcpRangeStart;
        public string s_wifi_dhcpRangeEnd;
        public string s_wifi_ssid;
        public string s_wifi_password;
        public int s_wifi_listeningPort;
        /// <summary>
        /// This initializer is overridden by the constructor, which sets AccessPoint; it only
        /// applies when no constructor body runs to the end.
        /// </summary>
        public PipeEnum.HW_WifiMode s_wifi_mode = PipeEnum.HW_WifiMode.Station;
        public int s_wifi_channel;
        public PipeEnum.HW_WifiEncryption s_wifi_encryption;
        public int s_wifi_timezone;
        public bool s_wifi_sntpEnable;
        public bool s_wifi_hidden;
        public bool s_wifi_dhcpEnable;
        /// <summary>
        /// Excluded from JSON, so CloneMe copies and reloaded files always start with false.
        /// </summary>
        [JsonIgnore]
        public bool i_isLegacyTimezoneMode;
        public bool s_auxSupply;
        /// <summary>
        /// 32 bytes holding one notification nibble per event id. GET_Dictionary and GET_SensorMap
        /// both depend on this exact length.
        /// </summary>
        public byte[] s_cloud_eventMask;
        public PipeEnum.Area s_cloud_tzArea;
        public int s_cloud_tzRegion;
        /// <summary>
        /// Resolved on every read from the timezone repository using the area and region pair; an
        /// unknown pair yields an empty string, not null.
        /// </summary>
        [JsonIgnore]
        public string s_cloud_tzString
        {
            get
            {
                var entry = PipeStatic.TimezoneRepository.GetRegion(s_cloud_tzArea, s_cloud_tzRegion);
                return entry?.TzId ?? string.Empty;
            }
        }
        /// <summary>
        /// Kept between MIN_CLOUD_FAULTDL and MAX_CLOUD_FAULTDL by SET_Validate.
        /// </summary>
        public int s_cloud_faultDelay;
        public bool s_cloud_enable;
        public bool s_cloud_timeSync;
        /*Fine*/

        //Classe per visualizzare i messaggi
        private readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Clamp bounds used only by SET_Validate: 5 to 60 for the mains fault delay and 15 to
        /// 65535 for the cloud fault delay.
        /// </summary>
        private static readonly int MAX_FAULTDL = 60;
        private static readonly int MIN_FAULTDL = 5;
        private static readonly int MAX_CLOUD_FAULTDL = 65535;
        private static readonly int MIN_CLOUD_FAULTDL = 15;

        //Enumeratori e proprietà di stato visualizzazione grafica
        private enum VoltageLevel
        {
            /// <summary>
            /// Picks the coefficient set in GET_MinCurrent and GET_MaxCurrent; nothing outside this
            /// class sees it.
            /// </summary>
            V20 = 0,
            V24,
            V30
        }

        /// <summary>
        /// Everything sits in one try block, so an exception (for example from the settings file or
        /// the USB enumeration) is logged and leaves the later fields at their CLR defaults,
        /// including null arrays.
        /// </summary>
        public R_Sensor(PipeEnum.NodeType type = PipeEnum.NodeType.N_SENSOR)
        {
            try
            {
                s_label = "FA100";
                i_type = type;
                i_id = Guid.NewGuid();
                i_tree_id = Guid.Empty;
                i_calc_status = 0;
                i_T_temperature = 25;
                i_Pa_pressure = 1013.25;
                i_current_DIA = 21;
                i_is_read = false;
                s_currentRPM = 2500;
                s_language = PipeEnum.HW_Language.L_ENGLISH;
                s_programming_version = 0;
                s_serial = "0x00";
                //Default daylight do not shift the phase
                var legacyDaylight = IanaTimezoneService.BuildLegacyDaylightSchedule(PipeStatic.TimezoneRepository.GetDefaultRegion(), 32);
                s_daylight = legacyDaylight.Daylight;
                s_daylight_offset = legacyDaylight.DaylightOffset;

                // The header size and schema version start from the program constants and are
                // replaced by the device's values on every read or write.
                s_header_size = PipeStatic.HEADER_SIZE;
                s_header_schema_version = PipeStatic.SCHEME_VERSION;
                //Inizializza il Fa100
                i_detectors = new R_Detector[2];
                i_nac = new R_IO[4];
                i_rele = new R_IO[6];
                //Inizializza il detectors interno
                i_detectors[0] = new R_Detector(0, true);
                i_detectors[1] = new R_Detector(1, false);
                //Inizializza il nac interno
                i_nac[0] = new R_IO(0, PipeEnum.IOType.NAC, "");
                i_nac[1] = new R_IO(1, PipeEnum.IOType.NAC, "");
                i_nac[2] = new R_IO(2, PipeEnum.IOType.NAC, "");
                i_nac[3] = new R_IO(3, PipeEnum.IOType.NAC, "");
                //Inizializza il rele interno
                i_rele[0] = new R_IO(4, PipeEnum.IOType.RELE, "");
                i_rele[1] = new R_IO(5, PipeEnum.IOType.RELE, "");
                i_rele[2] = new R_IO(6, PipeEnum.IOType.RELE, "");
                i_rele[3] = new R_IO(7, PipeEnum.IOType.RELE, "");
                i_rele[4] = new R_IO(8, PipeEnum.IOType.RELE, "");
                i_rele[5] = new R_IO(9, PipeEnum.IOType.RELE, "");

                i_ip = new int[] { 192, 168, 4, 1 };
                i_port = 3060;

                //Seleziona di default COM0 per evitare errori
                var list = USB_Device_Infos.Enumerate_Devices();
                // Picks the first enumerated USB device's port, or the literal COM0 when the list
                // is null or empty.
                i_com = list != null && list.Count > 0 ? list[0].SerialPortName : "COM0";
                i_connectionKind = PipeEnum.ConnectionKind.UsbSerial;
                // Takes the fan speed list from the settings file and not from code.
                i_rpms = PipeFunction.GET_ARRAYDOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "DESIGNER", "A_RPM");

                s_userPin = "000000";
                s_installerPin = "111111";
                s_frimware = "0000";
                s_boot = "0000";
                s_hardware = PipeEnum.HW_Hardware.Rev0A;
                s_model = PipeEnum.HW_Model.Model0A;
                s_mainsFaultDelay = 60;
                s_enabled = true;
                s_autoAlarmRestore = true;
                s_buttonsTone = true;
                s_eventsTone = false;
                s_loop = false;
                s_eth = false;
                s_eth_modbus = false;
                s_eth_coils = false;
                s_eth_port = 502;
                s_wifi = false;
                s_wifi_ipaddress = "192.168.4.1";
                s_wifi_gateway = "192.168.4.1";
                s_wifi_netmask = "255.255.255.0";
                s_wifi_dns1 = "0.0.0.0";
                s_wifi_dns2 = "0.0.0.0";
                s_wifi_dhcpRangeStart = "192.168.4.2";
                s_wifi_dhcpRangeEnd = "192.168.4.101";
                s_wifi_ssid = "FA100_$";
                s_wifi_password = "";
                s_wifi_listeningPort = 3060;
                s_wifi_mode = PipeEnum.HW_WifiMode.AccessPoint;
                s_wifi_channel = 1;
                s_wifi_encryption = PipeEnum.HW_WifiEncryption.Open;
                s_wifi_timezone = 1;
                s_wifi_sntpEnable = true;
                s_wifi_hidden = false;
                s_wifi_dhcpEnable = true;
                s_auxSupply = false;

                //Default notifications for cloud events
                var events = (PipeEnum.RT_EVENTS_ID[])Enum.GetValues(typeof(PipeEnum.RT_EVENTS_ID));
                // One nibble per event id gives 32 bytes for 64 event ids, matching the mask
                // length checked in GET_Dictionary.
                s_cloud_eventMask = new byte[32]; // 16 * 2 bytes
                var cloudDefaultNotify = new HashSet<PipeEnum.RT_EVENTS_ID>
                {
                    PipeEnum.RT_EVENTS_ID.EV_INPUT_ACTIVATION,
                    PipeEnum.RT_EVENTS_ID.EV_OUTPUT_ACTIVATION,
                    PipeEnum.RT_EVENTS_ID.EV_REARM
                };
                // Every event value defined in RT_EVENTS_ID gets all three notification flags set
                // except the three listed in the set, which get all three cleared. The resulting
                // nibble is stored at the event's own id.
                foreach (var ev in events)
                {
                    bool notify = !cloudDefaultNotify.Contains(ev);
                    byte nibble = PipeFunction.SetNotifications(
                        (int)ev,
                        notify,
                        notify,
                        notify
                    );
                    PipeFunction.SetEventMaskNibble(s_cloud_eventMask, (int)ev, nibble);
                }

                s_cloud_tzArea = PipeEnum.Area.Europe;
                s_cloud_tzRegion = 25;
                s_cloud_faultDelay = 60;
                s_cloud_enable = false;
                s_cloud_timeSync = true;

                // A missing LABEL (null) skips the whole block, so the curves stay null and the
                // detector bounds stay 0, even though the comment above mentions a default table.
                U_CalcFunction curve = new U_CalcFunction();
                //Prova a leggere la curva personalizzata
                curve.LABEL = PipeFunction.GET_STR_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, PipeStatic.CURVE_LABEL + "FA100", "LABEL");
                //Se non legge alcuna configurazione allora carica la curva di DEFAULT dalla TABELLA
                if (curve.LABEL != null)
                {
                    curve.f_xx = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, PipeStatic.CURVE_LABEL + "FA100", "xx");
                    curve.f_x = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, PipeStatic.CURVE_LABEL + "FA100", "x");
                    curve.f_c = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, PipeStatic.CURVE_LABEL + "FA100", "c");
                    i_curve = curve;
                    // The max and min curves come from their own settings sections, with f_xx
                    // fixed at 0, so they are straight lines in rpm.
                    i_max_curve = new U_CalcFunction() { f_xx = 0d, f_x = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "CURVE_MAX_FA100", "x"), f_c = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "CURVE_MAX_FA100", "c") };
                    i_min_curve = new U_CalcFunction() { f_xx = 0d, f_x = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "CURVE_MIN_FA100", "x"), f_c = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "CURVE_MIN_FA100", "c") };
                    i_m_detector_min = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "SENS_FA100", "M_DETECTOR_MIN");
                    i_m_detector_max = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "SENS_FA100", "M_DETECTOR_MAX");
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged and the half-built object is still returned to the
                // caller.
                logger.Error(ex.Message);
            }
        }
        //Scopo: fare una copia fisica del dato e non il puntatore
        public R_Sensor CloneMe()
        {
            // Makes a deep copy by a JSON round trip with type names, so nested detectors, IO
            // objects and curves become new instances. JsonIgnore members are not copied.
            try
            {
                //stream della classe
                String stream = JsonConvert.SerializeObject(this, new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.All,
                    Culture = System.Globalization.CultureInfo.InvariantCulture,
                    MaxDepth = 2048,
                });
                //ritorno la copia fisica
                return JsonConvert.DeserializeObject<R_Sensor>(stream, new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.All,
                    Culture = System.Globalization.CultureInfo.InvariantCulture,
                    MaxDepth = 2048,
                });
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            // A failure in serialization or deserialization returns null, not a partial copy, so
            // callers must check the result.
            return null;
        }
        //Scopo: aggiustare le variabili per l'output al sensore
        public bool SET_Validate()
        {
            // Repairs fields in place before they are sent to the device and returns false only if
            // an exception occurs. GET_SensorMap calls it first for this reason.
            try
            {
                // Clamps to the 5 to 60 range: 3 becomes 5, 90 becomes 60 and 30 stays 30.
                s_mainsFaultDelay = Math.Max(MIN_FAULTDL, Math.Min(MAX_FAULTDL, s_mainsFaultDelay));
                //
                s_userPin = s_userPin == null ? "000000" : s_userPin;
                s_installerPin = s_installerPin == null ? "111111" : s_installerPin;
                //
                s_frimware = s_frimware == null ? "0000" : s_frimware;
                s_boot = s_boot == null ? "0000" : s_boot;
                //
                IPAddress IP;

                // Any text that IPAddress.TryParse rejects, including null, falls back to the
                // matching constructor default. A value it accepts, even in a short form, is kept
                // as typed.
                s_wifi_ipaddress = IPAddress.TryParse(s_wifi_ipaddress, out IP) == false ? "192.168.4.1" : s_wifi_ipaddress;
                s_wifi_gateway = IPAddress.TryParse(s_wifi_gateway, out IP) == false ? "192.168.4.1" : s_wifi_gateway;
                s_wifi_netmask = IPAddress.TryParse(s_wifi_netmask, out IP) == false ? "255.255.255.0" : s_wifi_netmask;
                s_wifi_dns1 = IPAddress.TryParse(s_wifi_dns1, out IP) == false ? "0.0.0.0" : s_wifi_dns1;
                s_wifi_dns2 = IPAddress.TryParse(s_wifi_dns2, out IP) == false ? "0.0.0.0" : s_wifi_dns2;
                s_wifi_dhcpRangeStart = IPAddress.TryParse(s_wifi_dhcpRangeStart, out IP) == false ? "192.168.4.2" : s_wifi_dhcpRangeStart;
                s_wifi_dhcpRangeEnd = IPAddress.TryParse(s_wifi_dhcpRangeEnd, out IP) == false ? "192.168.4.101" : s_wifi_dhcpRangeEnd;
                // The SSID is replaced when it is null or empty, while the password is replaced
                // only when null, because an empty password is valid.
                s_wifi_ssid = string.IsNullOrEmpty(s_wifi_ssid) == true ? "FA100_$" : s_wifi_ssid;
                s_wifi_password = s_wifi_password == null ? "" : s_wifi_password;
                //Modalità non impostata: usa Station
                if (s_wifi_mode == default(PipeEnum.HW_WifiMode))
                {
                    // The enum's zero value is treated as not set and turned into Station. This
                    // differs from the constructor, whose default is AccessPoint.
                    s_wifi_mode = PipeEnum.HW_WifiMode.Station;
                }

                // Clamps to the 15 to 65535 range: 0 becomes 15 and 70000 becomes 65535.
                s_cloud_faultDelay = Math.Max(MIN_CLOUD_FAULTDL, Math.Min(MAX_CLOUD_FAULTDL, s_cloud_faultDelay));

                // Writes the backing field directly, so a legacy flag that is still pending takes
                // effect again on the next read of i_connectionKind.
                if (_connectionKind == null)
                {
                    _connectionKind = PipeEnum.ConnectionKind.UsbSerial;
                }

                return true;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return false;
            }
        }
        //Scopo: creo RunTime - Ritorno un dizionario contenete le voci con i valori e gli stati
        public Dictionary<string, object> GET_Dictionary(string solution_GUID)
        {
            // Any exception is logged and the entries added so far are returned, so the caller can
            // receive a partial dictionary.
            var dic = new Dictionary<string, object>();
            try
            {
                // Timezone fields are normalized first, so the daylight arrays and cloud area and
                // region below show what would be written to the device.
                PipeStatic.SensorTimezoneHelper.NormalizeBeforeWrite(this);
                dic.Add("id", i_id);
                dic.Add("label", s_label);
                dic.Add("bootloader", s_boot);
                dic.Add("firmware", s_frimware);
                dic.Add("hardware", s_hardware);
                dic.Add("programming_version", s_programming_version);
                dic.Add("model", s_model);
                dic.Add("type", (int)i_type);
                dic.Add("status", i_calc_status);
                dic.Add("tubedia", i_current_DIA);
                dic.Add("rpm", s_currentRPM);
                dic.Add("solution", solution_GUID != null ? solution_GUID.ToString() : null);
                dic.Add("tree", i_tree_id.ToString());

                // A null or short address array is replaced on the object itself, not only in the
                // output, before the four octets are read.
                if (i_ip == null || i_ip.Length < 4)
                {
                    i_ip = new int[] { 192, 168, 4, 1 };
                }
                dic.Add("ip", string.Format("{0}.{1}.{2}.{3}", i_ip[0], i_ip[1], i_ip[2], i_ip[3]));
                // The numeric connection kind is sent together with a use_con boolean that is true
                // only for UsbSerial, the same meaning the legacy JSON flag had.
                dic.Add("connection_kind", (int)i_connectionKind);
                dic.Add("use_con", i_connectionKind == PipeEnum.ConnectionKind.UsbSerial);
                dic.Add("language", (int)s_language);
                dic.Add("user_pin", s_userPin);
                dic.Add("installer_pin", s_installerPin);
                dic.Add("mains_fault_delay", s_mainsFaultDelay);
                dic.Add("enabled", s_enabled);
                dic.Add("auto_alarm_restore", s_autoAlarmRestore);
                dic.Add("buttons_tone", s_buttonsTone);
                dic.Add("events_tone", s_eventsTone);
                dic.Add("aux_supply", s_auxSupply);
                dic.Add("wifi", s_wifi);
                dic.Add("wifimode", s_wifi_mode);
                dic.Add("loop", s_loop);
                dic.Add("wifi_ssid", s_wifi_ssid);
                dic.Add("wifi_psw", s_wifi_password);
                dic.Add("dhcp", s_wifi_dhcpEnable);
                dic.Add("ip_address", s_wifi_ipaddress);
                dic.Add("ip_gateway", s_wifi_gateway);
                dic.Add("ip_netmask", s_wifi_netmask);
                dic.Add("ip_dns1", s_wifi_dns1);
                dic.Add("ip_dns2", s_wifi_dns2);
                dic.Add("sntp", s_wifi_sntpEnable);
                dic.Add("time_zone", s_wifi_timezone);
                dic.Add("port", s_wifi_listeningPort);
                dic.Add("ip_dhcp_start", s_wifi_dhcpRangeStart);
                dic.Add("ip_dhcp_end", s_wifi_dhcpRangeEnd);
                dic.Add("encryption", s_wifi_encryption);
                // The hidden-network flag is stored under the key "ssid"; the SSID text itself
                // goes under "wifi_ssid".
                dic.Add("ssid", s_wifi_hidden);
                dic.Add("channel", s_wifi_channel);
                dic.Add("eth", s_eth);
                dic.Add("eth_modbus", s_eth_modbus);
                dic.Add("eth_coils", s_eth_coils);
                dic.Add("eth_port", s_eth_port);
                // The daylight arrays are embedded as JSON strings that carry type names, because
                // of TypeNameHandling.All, and not as nested objects.
                dic.Add("daylightSavingDateTime", JsonConvert.SerializeObject(s_daylight, new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.All,
                    Culture = System.Globalization.CultureInfo.InvariantCulture,
                    MaxDepth = 2048,
                }));
                dic.Add("daylightSavingOffset", JsonConvert.SerializeObject(s_daylight_offset, new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.All,
                    Culture = System.Globalization.CultureInfo.InvariantCulture,
                    MaxDepth = 2048,
                }));
                dic.Add("cloud_device_id", i_cloud_device_id.ToString(System.Globalization.CultureInfo.InvariantCulture));
                dic.Add("cloud_enable", s_cloud_enable);
                dic.Add("cloud_time_sync", s_cloud_timeSync);
                dic.Add("cloud_fault_delay", s_cloud_faultDelay);
                dic.Add("cloud_tz_area", (int)s_cloud_tzArea);
                dic.Add("cloud_tz_region", s_cloud_tzRegion);
                // A missing or wrongly sized mask is sent as 32 zero bytes, so the Base64 string
                // always has the same length of 44 characters.
                var mask = s_cloud_eventMask;
                if (mask == null || mask.Length != 32)
                {
                    mask = new byte[32];
                }
                dic.Add("cloud_event_mask", Convert.ToBase64String(mask));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

            return dic;
        }
        //Scopo: lettura classe rilevatore fumo / -1 ritorna quello più peggiore
        public PipeEnum.HW_DetClass Get_Class(int i = -1)
        {
            // With the default -1 it returns the lower of the two detector class values (the
            // worst, according to the comment above). With only one detector it returns that
            // detector's class, and any index out of range returns none.
            try
            {
                if (i_detectors == null || i_detectors.Length == 0)
                {
                    return PipeEnum.HW_DetClass.none;
                }
                if (i == -1)
                {
                    if (i_detectors.Length < 2) 
                    { 
                        return i_detectors[0].s_class; 
                    }
                    // Compares the enum values numerically, so the worse class is the one with the
                    // smaller value; on a tie the second detector's class is returned.
                    return i_detectors[0].s_class < i_detectors[1].s_class ? i_detectors[0].s_class : i_detectors[1].s_class;
                }
                if (i < 0 || i >= i_detectors.Length)
                {
                    return PipeEnum.HW_DetClass.none;
                }
                return i_detectors[i].s_class;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return PipeEnum.HW_DetClass.none;
        }
        //Scopo: lettura classi rilevatore fumo
        public PipeEnum.HW_DetClass[] Get_AllClass()
        {
            // Always returns two entries. A missing detector slot gets the value 255 cast to the
            // enum, and an exception leaves the remaining entries at the enum's zero value.
            PipeEnum.HW_DetClass[] array = new PipeEnum.HW_DetClass[2];
            try
            {
                array[0] = (PipeEnum.HW_DetClass)(i_detectors != null && i_detectors.Length > 0 ? i_detectors[0].s_class : (PipeEnum.HW_DetClass)255);
                array[1] = (PipeEnum.HW_DetClass)(i_detectors != null && i_detectors.Length > 1 ? i_detectors[1].s_class : (PipeEnum.HW_DetClass)255);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return array;
        }
        //Scopo: Controlla se la periferica è presente sulla rete
        public bool GET_Ping()
        {
            // Sends a version request to the controller and treats any positive result as the
            // device being present; the reply contents are thrown away.
            try
            {
                byte moduleId;
                byte[] hardwareInfo;
                byte[] cloud_devID;
                byte factoryMode;
                byte eventMaskMaxSize;

                // Closes any earlier channel before picking a new one, since SerialCommunication
                // keeps a single shared connection.
                SerialCommunication.ClosePort();
                switch (i_connectionKind)
                {
                    case PipeEnum.ConnectionKind.UsbSerial:
                        SerialCommunication.SetCommunication(SerialCommunication.CommChannel.CHANNEL_USB, i_com);
                        break;
                    case PipeEnum.ConnectionKind.WifiIp:
                        // The WiFi channel uses i_ip, formatted by GET_IP_FORMSTRING, and i_port.
                        // The Cloud channel uses only i_cloud_device_id, and any other kind falls
                        // back to USB like UsbSerial.
                        SerialCommunication.SetCommunication(SerialCommunication.CommChannel.CHANNEL_WIFI, "", PipeFunction.GET_IP_FORMSTRING(i_ip), (ushort)i_port);
                        break;
                    case PipeEnum.ConnectionKind.Cloud:
                        SerialCommunication.SetCommunication(SerialCommunication.CommChannel.CHANNEL_CLOUD, "", "", 0, i_cloud_device_id);
                        break;
                    default:
                        SerialCommunication.SetCommunication(SerialCommunication.CommChannel.CHANNEL_USB, i_com);
                        break;
                }
                return SerialCommunication.GetVersion(ComAddress.COM_ADDRESS_CONTROLLER, out moduleId, out hardwareInfo, out cloud_devID, out factoryMode, out eventMaskMaxSize) > 0 ? true : false;

            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }
            finally
            {
                // The port is closed on every path, including success, so later calls must select
                // and open the channel again.
                SerialCommunication.ClosePort();
            }
            return false;
        }
        //Scopo: Ritorna lo stato pin
        public bool GET_PIN_VALIDATION(string installer_pin)
        {
            try
            {
                // Returns false before sending the PIN when the device does not answer the version
                // request.
                if (!GET_Ping())
                {
                    return false;
                }
                //Autentica in modo passivo la password PIN electronic che sia autentica
                byte[] pin = Encoding.ASCII.GetBytes(installer_pin);
                // Sends the ASCII bytes of the PIN as operation 0 to the controller. Only a return
                // value of 2 counts as accepted, and any other value closes the port and returns
                // false.
                if (SerialCommunication.PerformOperation(ComAddress.COM_ADDRESS_CONTROLLER, 0, pin) != 2)
                {
                    SerialCommunication.ClosePort();
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }
            return false;
        }
        //Scopo: Legge la versione firmware ecc..
        public bool GET_Version()
        {
            // Reads boot and firmware strings, hardware and model over the channel chosen from
            // i_connectionKind, then the serial number from device memory. It returns true only
            // when both reads succeed, and always closes the port.
            try
            {
                byte[] boot;
                byte[] frimw;
                byte hardware;
                byte model;
                switch (i_connectionKind)
                {
                    case PipeEnum.ConnectionKind.UsbSerial:
                        SerialCommunication.SetCommunication(SerialCommunication.CommChannel.CHANNEL_USB, i_com);
                        break;
                    case PipeEnum.ConnectionKind.WifiIp:
                        SerialCommunication.SetCommunication(SerialCommunication.CommChannel.CHANNEL_WIFI, "", PipeFunction.GET_IP_FORMSTRING(i_ip), (ushort)i_port);
                        break;
                    case PipeEnum.ConnectionKind.Cloud:
                        SerialCommunication.SetCommunication(SerialCommunication.CommChannel.CHANNEL_CLOUD, "", "", 0, i_cloud_device_id);
                        break;
                    default:
                        SerialCommunication.SetCommunication(SerialCommunication.CommChannel.CHANNEL_USB, i_com);
                        break;
                }
                byte moduleId;
                // The boot, firmware, hardware and model fields are updated as soon as the version
                // read succeeds, even if the serial read below then fails.
                if (SerialCommunication.GetVersion(ComAddress.COM_ADDRESS_CONTROLLER, out moduleId, out boot, out frimw, out hardware, out model) > 0)
                {
                    s_boot = PipeFunction.ConvertByteArrayToString(boot);
                    s_frimware = PipeFunction.ConvertByteArrayToString(frimw);
                    s_hardware = (PipeEnum.HW_Hardware)Convert.ToInt32(hardware);
                    s_model = (PipeEnum.HW_Model)Convert.ToInt32(model);

                    byte[] uniqueID = new byte[12];
                    byte[] serialBytes = new byte[4];
                    // Reads 12 bytes from controller memory at 0x80000000 and goes on only if
                    // exactly 12 bytes come back; a short read leaves s_serial unchanged and
                    // returns false.
                    if (SerialCommunication.ReadMemory(ComAddress.COM_ADDRESS_CONTROLLER, ref uniqueID, 0, 0x80000000, (ushort)uniqueID.Length) == uniqueID.Length)
                    {
                        // Takes the first four bytes and reverses them, so on a little-endian
                        // machine the first byte becomes the most significant: 12 34 56 78 gives
                        // the text 12345678.
                        Array.Copy(uniqueID, 0, serialBytes, 0, serialBytes.Length);
                        Array.Reverse(serialBytes);
                        s_serial = BitConverter.ToUInt32(serialBytes, 0).ToString("X8");
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }
            finally
            {
                SerialCommunication.ClosePort();
            }
            return false;
        }
        //scrivi configurazione velocità del sensore
        public bool SET_WriteRPM()
        {
            // Convert.ToUInt16 throws on a negative or over-range RPM (for example -1), which is
            // caught and gives false before any device contact. A successful ping then sends the
            // speed, and a non-zero result means success.
            try
            {
                //Imposta la velocità
                ushort rpm = Convert.ToUInt16(s_currentRPM);
                if (!GET_Ping())
                {
                    return false;
                }
                return SerialCommunication.DebugSetFanSpeed(rpm) != 0;
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }
            finally
            {
                SerialCommunication.ClosePort();
            }
            return false;
        }
        #region MEMORY
        //Scopo : Scrivi su fa100 la soluzione
        public bool SET_WriteSolution(byte[] pin)
        {
            try
            {
                // Compares the tree's CRC with the one in the device header and writes only on a
                // difference, so writing the same layout twice does not rewrite device memory.
                ProgOptions prog = new ProgOptions();
                // A tree id that matches nothing, or Guid.Empty, yields null and takes the path
                // below that clears device memory.
                T_PipeTree tree = RAM_Globale.Instance.Solution.Design.GET_Tree_By_ID(i_tree_id);
                // Se l'albero è null, scriviamo un header vuoto per pulire la memoria
                if (tree == null)
                {
                    logger.Info("Tree list is empty. Writing empty header to trigger memory cleanup.");
                    // The empty label and zero-length payload make a header that describes no
                    // tree, which GET_ReadTree later reports as "no tree saved" with DataLength 0.
                    byte[] emptyHeader = prog.CreateHeaderPacket("", new byte[0]);
                    if (prog.WriteTreeToDevice(pin, emptyHeader, new byte[0]))
                    {
                        logger.Info("Empty header written successfully. Memory cleanup completed.");
                        return true;
                    }
                    else
                    {
                        logger.Error("Failed to write empty header.");
                        return false;
                    }
                }

                // Uses the same settings as GET_ReadTree, because that method has to deserialize
                // these exact bytes with type names.
                string stream = JsonConvert.SerializeObject(tree, new JsonSerializerSettings
                    {
                        TypeNameHandling = TypeNameHandling.All,
                        Culture = System.Globalization.CultureInfo.InvariantCulture,
                        MaxDepth = 2048,
                    });
                // Encoding.Unicode (UTF-16) makes two bytes per character; GET_ReadTree decodes
                // with the same encoding, so the two must stay in step.
                byte[] treeBytes = Encoding.Unicode.GetBytes(stream);
                // The CRC covers the whole serialized payload and is checked against the header
                // read back from the device just below.
                uint crc = Crc.Crc32(treeBytes, (uint)treeBytes.Length);
                byte[] newHeader = prog.CreateHeaderPacket(tree.i_json_version, treeBytes);
                byte[] header = new byte[64];
                // A failed header read or an unparsable header gives null, which forces a write.
                var devHeader = prog.ReadHeaderTreeFromDevice(ref header) ? prog.ParseHeaderPacket(header) : null;

                if (devHeader == null || devHeader.Crc != crc)
                {
                    logger.Info("New solution tree differs from device memory. Proceeding with write.");
                    logger.Info("Serialized JSON: " + stream);
                    if (prog.WriteTreeToDevice(pin, newHeader, treeBytes))
                    {
                        logger.Info("Solution written to device successfully.");
                        return true;
                    }
                    else
                    {
                        logger.Error("Failed to write solution to device.");
                        return false;
                    }
                }
                else
                {
                    // Matching CRCs count as success with no write, so the caller cannot tell a
                    // skipped write from a completed one.
                    logger.Info("Tree not written: identical solution already exists on the device.");
                    return true;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Exception occurred in SET_WriteSolution.");
                return false;
            }
        }
        //Scopo: Leggere la soluzione di fa100 e importarla nella soluzione corrente
        public bool GET_ReadTree(byte[] pin)
        {
            // Reads the header, then a payload of the length the header gives. It checks the
            // JSON's $type names, deserializes, and adopts the tree if there is no local one or
            // the user agrees. It returns false only on read, validation or exception failures.
            try
            {
                ProgOptions prog = new ProgOptions();

                // Step 1: Read the 64-byte header from the device
                byte[] headerBytes = null;
                // Passes a null buffer by ref, so ReadHeaderTreeFromDevice has to allocate it; a
                // null or empty result is treated the same as a failed read.
                if (!prog.ReadHeaderTreeFromDevice(ref headerBytes) || headerBytes == null || headerBytes.Length == 0)
                {
                    logger.Info("Impossibile leggere header o header nullo.");
                    return false;
                }

                // Step 2: Parse the header and check for valid tree length
                var parsedHeader = prog.ParseHeaderPacket(headerBytes);
                // DataLength 0 is the empty header written by SET_WriteSolution for a null tree;
                // it returns true and leaves the local tree alone.
                if (parsedHeader == null || parsedHeader.DataLength == 0)
                {
                    logger.Info("Header letto ma senza dati: nessun albero salvato sul dispositivo.");
                    return true; // Not an error - simply no tree data on device
                }

                // Step 3: Read the tree data from the device using the length found in header
                byte[] treeBytes = null;

                if (!prog.ReadTreeFromDevice(ref treeBytes, parsedHeader.DataLength) || treeBytes == null || treeBytes.Length == 0)
                {
                    logger.Warn("Nessun dato letto dal dispositivo o dati vuoti.");
                    return false;
                }

                // Step 4: Deserialize the tree from the byte array
                string stream = Encoding.Unicode.GetString(treeBytes);

                // Cuts off anything after the last closing brace, such as padding that came with
                // the read length. If the brace is missing or at index 0 the text is left as it
                // is.
                int endIdx = stream.LastIndexOf('}');
                if (endIdx > 0)
                {
                    stream = stream.Substring(0, endIdx + 1); // include '}' itself
                }

                //Verifica che i tipi indicati nel JSON siano quelli dell'albero
                JToken parsedTree;
                // The JSON is first parsed into a plain token tree, which creates no program
                // objects, so the $type names can be checked before the typed deserialization
                // below instantiates anything.
                using (var reader = new JsonTextReader(new StringReader(stream)) { MaxDepth = 2048 })
                {
                    parsedTree = JToken.ReadFrom(reader);
                }
                // Rejects the whole payload when any $type names a type that IsKnownTreeType does
                // not allow.
                if (!HasKnownTreeTypes(parsedTree))
                {
                    logger.Warn("Tipo non previsto nell'albero letto dal dispositivo.");
                    return false;
                }

                // Type names are honoured here (TypeNameHandling.All), which is why
                // HasKnownTreeTypes must run first.
                T_PipeTree newTree = JsonConvert.DeserializeObject<T_PipeTree>(stream, new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.All,
                    Culture = System.Globalization.CultureInfo.InvariantCulture,
                    MaxDepth = 2048,
                });

                // Sanity check on deserialized tree
                if (newTree == null || newTree.root == null || newTree.root.ID == Guid.Empty)
                {
                    logger.Warn("L'albero deserializzato è nullo o invalido.");
                    return false;
                }

                // Step 5: Compare and possibly import the tree
                uint newCrc = Crc.Crc32(Encoding.Unicode.GetBytes(stream), (uint)Encoding.Unicode.GetByteCount(stream));
                // The device tree's CRC is computed on the trimmed text, while the local tree is
                // re-serialized with the same settings, so identical trees give identical strings
                // and CRCs.
                T_PipeTree currentTree = RAM_Globale.Instance.Solution.Design.GET_Tree_By_ID(i_tree_id);

                if (currentTree == null)
                {
                    // Nessun albero attuale, importazione diretta
                    i_tree_id = newTree.root.ID;
                    // With no local tree the imported root ID becomes the sensor's tree link, and
                    // the tree is stored under that new id.
                    i_calc_status = 1;
                    RAM_Globale.Instance.Solution.Design.SET_Tree_By_ID(i_tree_id, newTree);
                    logger.Info("Albero importato con successo (nessun albero esistente).");
                    return true;
                }

                string currentJson = JsonConvert.SerializeObject(currentTree, new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.All,
                    Culture = System.Globalization.CultureInfo.InvariantCulture,
                    MaxDepth = 2048,
                });
                uint currentCrc = Crc.Crc32(Encoding.Unicode.GetBytes(currentJson), (uint)Encoding.Unicode.GetByteCount(currentJson));

                // Equal CRCs mean the device already holds this layout, so nothing is imported and
                // the calculation status is left unchanged.
                if (newCrc == currentCrc)
                {
                    logger.Info("Albero non importato: struttura identica già presente.");
                    return true;
                }

                // Ask the user to confirm the replacement
                string question = PipeFunction.GET_String("_Different pipe layout detected on FA100. Replace your local layout?");
                string s0 = PipeFunction.GET_String("_Replace");
                string s1 = PipeFunction.GET_String("_Skip");
                FormDialogQuestion dialog = new FormDialogQuestion(question, s0, s1);
                // A modal dialog runs here, so this method must be called on the UI thread.
                if (dialog.ShowDialog() == DialogResult.Yes)
                {
                    // The tree is stored under the old i_tree_id before the link is moved to the
                    // new root's id.
                    RAM_Globale.Instance.Solution.Design.SET_Tree_By_ID(i_tree_id, newTree);
                    i_tree_id = newTree.root.ID;
                    i_calc_status = 1;
                    logger.Info("Albero sostituito con nuova configurazione.");
                    return true;
                }
                else
                {
                    logger.Info("Importazione albero annullata dall'utente.");
                    // Skipping is still reported as success, so GET_ReadSensore goes on and marks
                    // the sensor as read.
                    return true;
                }
            }
            catch (Exception ex)
            {
                logger.Error("Errore durante la lettura dell'albero dal dispositivo: " + ex.Message);
                return false;
            }
        }
        //Scopo: controlla che ogni "$type" del JSON indichi un tipo dell'albero
        private static bool HasKnownTreeTypes(JToken token)
        {
            // Scalar tokens cannot contain "$type" properties, so a non-container root passes. For
            // containers, every property at any depth named "$type" is checked.
            var container = token as JContainer;
            if (container == null)
            {
                return true;
            }
            foreach (var property in container.DescendantsAndSelf().OfType<JProperty>())
            {
                // Type.GetType is called with throwOnError false, so a name that cannot be
                // resolved gives null, which IsKnownTreeType rejects.
                if (property.Name == "$type" && !IsKnownTreeType(Type.GetType((string)property.Value, false)))
                {
                    return false;
                }
            }
            return true;
        }
        //Scopo: tipi del programma, collezioni generiche, valori e stringhe
        private static bool IsKnownTreeType(Type type)
        {
            // Accepts arrays through their element type. It also accepts non-generic types from
            // this assembly or from T_PipeTree's, generic types from System.Collections.Generic or
            // Nullable<>, and non-generic value types and string. In every generic case each type
            // argument must pass too.
            if (type == null)
            {
                return false;
            }
            if (type.IsArray)
            {
                return IsKnownTreeType(type.GetElementType());
            }
            // Example: List<T_PipeTree> passes because List comes from System.Collections.Generic
            // and its argument is a program type. A generic type from another namespace fails even
            // when all its arguments are known.
            bool known = type.Assembly == typeof(R_Sensor).Assembly || type.Assembly == typeof(T_PipeTree).Assembly
                || (type.IsGenericType
                    ? (type.Namespace == "System.Collections.Generic" || type.GetGenericTypeDefinition() == typeof(Nullable<>))
                    : (type.IsValueType || type == typeof(string)));
            // Recursion into the generic arguments also covers nested forms such as
            // Dictionary<string, List<int>>.
            return known && (!type.IsGenericType || type.GetGenericArguments().All(IsKnownTreeType));
        }
        #endregion
        //Scopo: Scrivi su fa100 la periferica
        public bool SET_WriteSensor(string installer_pin)
        {
            // Reads the device's programming header, asks before overwriting a different
            // programming version, and writes this object's options with a raised version number.
            // On success it writes the tree, using the newly written installer PIN.
            try
            {
                ProgOptions prog = new ProgOptions();
                byte[] pin = Encoding.ASCII.GetBytes(installer_pin);
                ProgOptions.ProgrammingHeader header = prog.ReadProgrammingHeader();
                //
                if (header.ProgrammingVersion != this.s_programming_version)
                {
                    // Declining closes the port and returns false before anything is written; the
                    // version check is skipped when the device's version matches
                    // s_programming_version.
                    if (MessageBox.Show(PipeFunction.GET_String("_Different progamming found on machine, do you want overwrite it?"), System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        SerialCommunication.ClosePort();
                        return false;
                    }
                }
                // Raises the version by one (7 becomes 8); at uint.MaxValue it wraps to 1, not 0.
                // The new value is kept on this object so the next write sees matching versions.
                header.ProgrammingVersion = (header.ProgrammingVersion < uint.MaxValue ? (header.ProgrammingVersion + 1) : 1);
                this.s_programming_version = header.ProgrammingVersion;
                this.s_header_size = header.Size;
                this.s_header_schema_version = header.SchemeVersion;
                // TransferPRG has to run before WriteProgOptions, because it moves this object's
                // fields into the options that are written next.
                prog.TransferPRG(ProgOptions.Operation.WRITE, this);
                // The tree write gets the ASCII literal "1" in front of s_installerPin, because
                // the options just written have replaced the device PIN given by the caller.
                if (prog.WriteProgOptions(pin, this.s_header_schema_version, this.s_header_size))
                {
                    //Il dispositivo ha ora il PIN installatore appena scritto
                    return SET_WriteSolution(Encoding.ASCII.GetBytes("1" + this.s_installerPin));
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return false;
        }
        //Scopo: Leggi da fa100 la periferica
        public bool GET_ReadSensore(string installer_pin)
        {
            try
            {
                // GET_Version runs first and fills the boot, firmware, hardware, model and serial
                // fields, and confirms the link, before the programming header is read.
                byte[] pin = Encoding.ASCII.GetBytes(installer_pin);
                if (!GET_Version())
                {
                    return false;
                }
                ProgOptions prog = new ProgOptions();
                // The device's header values replace the local version, size and schema, which
                // then drive how ReadProgOptions reads the options.
                ProgOptions.ProgrammingHeader headerBase = prog.ReadProgrammingHeader();
                //     
                this.s_programming_version = headerBase.ProgrammingVersion;
                this.s_header_size = headerBase.Size;
                this.s_header_schema_version = headerBase.SchemeVersion;

                // TransferPRG with READ copies the options that were read into this object's
                // fields. The tree is then read only when the global i_read_layout flag is set,
                // and a failed tree read makes the whole call fail.
                if (prog.ReadProgOptions(pin, this.s_header_schema_version, this.s_header_size))
                {
                    prog.TransferPRG(ProgOptions.Operation.READ, this);
                    if (RAM_Globale.Instance.i_read_layout == false || GET_ReadTree(pin))
                    {
                        i_is_read = true;
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Error while reading configuration");
            }
            return false;
        }
        //Scopo: Preleva un dizionario devi valori
        public Dictionary<string, string> GET_SensorMap()
        {
            // Runs SET_Validate and the timezone normalization on this object before building the
            // map, so calling it changes the sensor. Any exception returns the entries added so
            // far.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            try
            {
                SET_Validate();
                PipeStatic.SensorTimezoneHelper.NormalizeBeforeWrite(this);
                // is read
                dic.Add("header.language", ((byte)s_language).ToString());
                dic.Add("header.size", s_header_size.ToString());
                dic.Add("header.schemeVersion", this.s_header_schema_version.ToString());
                dic.Add("header.programmingVersion", this.s_programming_version.ToString());
                dic.Add("header.pin[0]", s_userPin.ToString());
                dic.Add("header.pin[6]", s_installerPin.ToString());
                // A -1 RPM is sent as "2500"; booleans are sent as bool.ToString text, "True" or
                // "False".
                dic.Add("options.fanRPM", s_currentRPM == -1 ? "2500" : s_currentRPM.ToString());
                dic.Add("options.addFlags:ethEnabled", this.s_eth.ToString());
                dic.Add("wifi.flags:modbusEnable", this.s_eth_modbus.ToString());
                dic.Add("wifi.flags:modbusWriteCoils", this.s_eth_coils.ToString());
                dic.Add("wifi.modbusPort", this.s_eth_port.ToString());
                dic.Add("options.mainsFaultDelay", s_mainsFaultDelay.ToString());
                // Removes embedded NUL characters from the label, SSID and password and maps a
                // null label to an empty string.
                dic.Add("options.deviceLabel", (s_label ?? "").Replace("\0", ""));
                dic.Add("options.flags:autoAlarmRestore", s_autoAlarmRestore.ToString());
                dic.Add("options.flags:enabled", s_enabled.ToString());
                dic.Add("options.flags:buttonsTone", s_buttonsTone.ToString());
                dic.Add("options.flags:eventsTone", s_eventsTone.ToString());
                dic.Add("options.flags:loopEnabled", s_loop.ToString());
                dic.Add("options.flags:auxSupply", s_auxSupply.ToString());
                dic.Add("options.flags:wifiEnabled", s_wifi.ToString());
                dic.Add("wifi.ipaddress", s_wifi_ipaddress);
                dic.Add("wifi.gateway", s_wifi_gateway);
                dic.Add("wifi.netmask", s_wifi_netmask);
                dic.Add("wifi.dns1", s_wifi_dns1);
                dic.Add("wifi.dns2", s_wifi_dns2);
                dic.Add("wifi.dhcpRangeStart", s_wifi_dhcpRangeStart);
                dic.Add("wifi.dhcpRangeEnd", s_wifi_dhcpRangeEnd);
                dic.Add("wifi.ssid", (s_wifi_ssid ?? "").Replace("\0", ""));
                dic.Add("wifi.password", (s_wifi_password ?? "").Replace("\0", ""));
                dic.Add("wifi.listeningPort", s_wifi_listeningPort.ToString());
                dic.Add("wifi.mode", Convert.ToInt32(s_wifi_mode).ToString());
                dic.Add("wifi.channel", s_wifi_channel.ToString());
                dic.Add("wifi.encryption", Convert.ToInt32(s_wifi_encryption).ToString());
                dic.Add("wifi.timezone", s_wifi_timezone.ToString());
                dic.Add("wifi.flags:sntpEnable", s_wifi_sntpEnable.ToString());
                dic.Add("wifi.flags:hidden", s_wifi_hidden.ToString());
                dic.Add("wifi.flags:dhcpEnable", s_wifi_dhcpEnable.ToString());
                //
                for (var i = 0; i < 32; i++)
                {
                    // Needs at least 32 entries in each daylight array, otherwise the exception
                    // stops the map here. Key indices step by 4 for the date entries and by 2 for
                    // the offsets, so entry 3 is sent as daylightSavingDateTime[12] and
                    // daylightSavingOffset[6].
                    dic.Add("options.daylightSavingDateTime[" + (i * 4).ToString() + "]", this.s_daylight[i].ToString());
                    dic.Add("options.daylightSavingOffset[" + (i * 2).ToString() + "]", this.s_daylight_offset[i].ToString());
                }
                // Cloud keys are added only for schema version 2 or above, and they need a 32-byte
                // s_cloud_eventMask.
                if (s_header_schema_version >= 2)
                {
                    dic.Add("cloud.tzArea", Convert.ToInt32(s_cloud_tzArea).ToString());
                    dic.Add("cloud.tzRegion", s_cloud_tzRegion.ToString());
                    dic.Add("cloud.tzString", s_cloud_tzString);
                    dic.Add("cloud.faultDelay", s_cloud_faultDelay.ToString());
                    dic.Add("cloud.enabled", s_cloud_enable.ToString());
                    dic.Add("cloud.timeSync", s_cloud_timeSync.ToString());
                    for (var i=0; i < 32; ++i)
                    {
                        dic.Add("cloud.eventMask[" + (i).ToString() + "]", s_cloud_eventMask[i].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return dic;
        }
        //Scopo: Scarica un dizionario per le periferiche
        public void SET_SensorMap(Dictionary<string, string> dic)
        {
            try
            {
                // Stays false unless the cloud area and region are read and resolve to a known
                // region, and it tells NormalizeAfterRead whether the cloud timezone can be
                // trusted.
                bool hasResolvedCloudTz = false;
                //is read
                s_label = dic["options.deviceLabel"];
                // A missing key in this outer block throws KeyNotFoundException, which skips every
                // later assignment, including the timezone normalization at the end.
                s_language = (PipeEnum.HW_Language)Convert.ToInt32(dic["header.language"]);
                s_programming_version = Convert.ToUInt32(dic["header.programmingVersion"]);
                s_header_schema_version = Convert.ToUInt32(dic["header.schemeVersion"]);
                s_header_size = Convert.ToUInt32(dic["header.size"]);
                s_userPin = dic["header.pin[0]"];
                s_installerPin = dic["header.pin[6]"];
                s_currentRPM = Convert.ToInt32(dic["options.fanRPM"]);
                s_mainsFaultDelay = Convert.ToInt32(dic["options.mainsFaultDelay"]);
                s_enabled = Convert.ToBoolean(dic["options.flags:enabled"]);
                s_autoAlarmRestore = Convert.ToBoolean(dic["options.flags:autoAlarmRestore"]);
                s_buttonsTone = Convert.ToBoolean(dic["options.flags:buttonsTone"]);
                s_eventsTone = Convert.ToBoolean(dic["options.flags:eventsTone"]);
                s_loop = Convert.ToBoolean(dic["options.flags:loopEnabled"]);
                s_auxSupply = Convert.ToBoolean(dic["options.flags:auxSupply"]);
                // The Ethernet and Modbus keys are optional: if any one is missing, the remaining
                // assignments in this block are skipped and the earlier values are kept.
                try
                {
                    s_eth = Convert.ToBoolean(dic["options.addFlags:ethEnabled"]);
                    s_eth_modbus = Convert.ToBoolean(dic["wifi.flags:modbusEnable"]);
                    s_eth_coils = Convert.ToBoolean(dic["wifi.flags:modbusWriteCoils"]);
                    s_eth_port = Convert.ToInt32(dic["wifi.modbusPort"]);
                }
                catch (Exception ex)
                {
                    logger.Warn(ex.Message);
                    logger.Warn("Older firmware read");
                }
                s_wifi = Convert.ToBoolean(dic["options.flags:wifiEnabled"]);
                s_wifi_ipaddress = dic["wifi.ipaddress"];
                s_wifi_gateway = dic["wifi.gateway"];
                s_wifi_netmask = dic["wifi.netmask"];
                s_wifi_dns1 = dic["wifi.dns1"];
                s_wifi_dns2 = dic["wifi.dns2"];
                s_wifi_dhcpRangeStart = dic["wifi.dhcpRangeStart"];
                s_wifi_dhcpRangeEnd = dic["wifi.dhcpRangeEnd"];
                s_wifi_ssid = dic["wifi.ssid"];
                s_wifi_password = dic["wifi.password"];
                s_wifi_listeningPort = Convert.ToInt32(dic["wifi.listeningPort"]);
                s_wifi_mode = (PipeEnum.HW_WifiMode)Convert.ToInt32(dic["wifi.mode"]);
                s_wifi_channel = Convert.ToInt32(dic["wifi.channel"]);
                s_wifi_encryption = (PipeEnum.HW_WifiEncryption)Convert.ToInt32(dic["wifi.encryption"]);
                s_wifi_timezone = Convert.ToInt32(dic["wifi.timezone"]);
                s_wifi_sntpEnable = Convert.ToBoolean(dic["wifi.flags:sntpEnable"]);
                s_wifi_hidden = Convert.ToBoolean(dic["wifi.flags:hidden"]);
                s_wifi_dhcpEnable = Convert.ToBoolean(dic["wifi.flags:dhcpEnable"]);
                //
                for (var i = 0; i < 32; i++)
                {
                    // Writes into the existing arrays, so they must already hold 32 entries. The
                    // dates are parsed with Convert.ToDateTime in the current culture.
                    this.s_daylight[i] = Convert.ToDateTime(dic["options.daylightSavingDateTime[" + (i * 4).ToString() + "]"]);
                    this.s_daylight_offset[i] = Convert.ToInt32(dic["options.daylightSavingOffset[" + (i * 2).ToString() + "]"]);
                }
                // The cloud keys are also optional. A missing key stops this block part way
                // through, so some cloud fields can be updated and others not, and
                // hasResolvedCloudTz stays false unless the lookup came first and succeeded.
                try
                {
                    s_cloud_tzArea = (PipeEnum.Area)Convert.ToInt32(dic["cloud.tzArea"]);
                    s_cloud_tzRegion = Convert.ToInt32(dic["cloud.tzRegion"]);
                    var resolvedRegion = PipeStatic.TimezoneRepository.GetRegion(s_cloud_tzArea, s_cloud_tzRegion);
                    hasResolvedCloudTz = resolvedRegion != null;
                    s_cloud_faultDelay = Convert.ToInt32(dic["cloud.faultDelay"]);
                    s_cloud_enable = Convert.ToBoolean(dic["cloud.enabled"]);
                    s_cloud_timeSync = Convert.ToBoolean(dic["cloud.timeSync"]);
                    for (var i = 0; i < 32; ++i)
                    {
                        s_cloud_eventMask[i] = Convert.ToByte(dic["cloud.eventMask[" + (i).ToString() + "]"]);
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex.Message);
                    logger.Warn("Older firmware read");
                }

                // Runs after both optional blocks so that it sees whichever cloud and daylight
                // values were actually read.
                PipeStatic.SensorTimezoneHelper.NormalizeAfterRead(this, hasResolvedCloudTz);
            }
            catch (Exception ex)
            {
                // An error from a required key is only logged, so the caller cannot tell a partly
                // applied map from a complete one.
                logger.Error(ex.Message);
            }
        }
        //Scopo: Calcola il max minimo corrente
        private static double GET_MinCurrent(double rpm, VoltageLevel voltage)
        {
            // Returns a quadratic in rpm for the chosen voltage. At 2500 rpm: 146.5 at V24,
            // 173.375 at V20 and 121 at V30. An unknown enum value returns 0.
            try
            {
                switch (voltage)
                {
                    case VoltageLevel.V20:
                        return (0.0000293 * Math.Pow(rpm, 2) - 0.0915 * rpm + 219);
                    case VoltageLevel.V24:
                        return (0.0000232 * Math.Pow(rpm, 2) - 0.069 * rpm + 174);
                    case VoltageLevel.V30:
                        return (0.0000184 * Math.Pow(rpm, 2) - 0.0536 * rpm + 140);
                }
            }
            catch
            {
            }
            return 0;
        }
        //Scopo: Calcola il max massimo corrente
        private static double GET_MaxCurrent(double rpm, VoltageLevel voltage)
        {
            // Uses the same form with the upper coefficients. At 2500 rpm: 164.375 at V24, 193.25
            // at V20 and 132.625 at V30.
            try
            {
                switch (voltage)
                {
                    case VoltageLevel.V20:
                        return (0.0000454 * Math.Pow(rpm, 2) - 0.149 * rpm + 282);
                    case VoltageLevel.V24:
                        return (0.0000351 * Math.Pow(rpm, 2) - 0.106 * rpm + 210);
                    case VoltageLevel.V30:
                        return (0.0000275 * Math.Pow(rpm, 2) - 0.0809 * rpm + 163);
                }
            }
            catch
            {
            }
            return 0;
        }
        //Scopo: Get Label
        public string GET_CurrentLabelRPM(double rpm)
        {
            try
            {
                // Computes both bounds for all three voltages, so the label shows the full range
                // of the current formulas.
                double min20 = GET_MinCurrent(rpm, VoltageLevel.V20);
                double max20 = GET_MaxCurrent(rpm, VoltageLevel.V20);
                double min24 = GET_MinCurrent(rpm, VoltageLevel.V24);
                double max24 = GET_MaxCurrent(rpm, VoltageLevel.V24);
                double min30 = GET_MinCurrent(rpm, VoltageLevel.V30);
                double max30 = GET_MaxCurrent(rpm, VoltageLevel.V30);
                // Each bound is rounded with Math.Round, which rounds half to even, and turned
                // into text before formatting; the F2 specifiers then have no effect on those
                // strings. At 2500 rpm the lines read 173..193 (20V), 146..164 (24V, since 146.5
                // rounds to 146) and 121..133 (30V), each followed by the mA unit.
                return string.Format("{0}:\n{1:F2} {2} .. {3:F2} {2} (20V)\n{4:F2} {2} .. {5:F2} {2} (24V)\n{6:F2} {2} .. {7:F2} {2} (30V)", PipeFunction.GET_String("_Current consumption"), Math.Round(min20, 0).ToString("0"), PipeStatic.MeUnit.mA, Math.Round(max20, 0).ToString("0"), Math.Round(min24, 0).ToString("0"), Math.Round(max24, 0).ToString("0"), Math.Round(min30, 0).ToString("0"), Math.Round(max30, 0).ToString("0"));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return String.Empty;
        }
        //Scopo: Get Label
        public string GET_CurrentLabelDb(double rpm)
        {
            try
            {
                // Noise grows linearly with rpm: 24 + 0.006 × 2500 gives 39, shown as 39dB, with
                // no rounding of other inputs.
                return string.Format("{0}:\n{1}dB", PipeFunction.GET_String("_Current noise"), 24 + 0.006 * rpm);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return String.Empty;
        }
    }
}
