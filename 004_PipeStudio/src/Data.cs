/*
 * Holds two editable configuration records, a detector and an I/O point, whose settings live in
 * public fields that callers read and write directly. Each record can deep-copy itself through a
 * JSON round trip, clamp its numeric settings into fixed ranges, and export itself as an object
 * dictionary that carries caller-supplied sensor and solution identifiers. Each record also
 * converts to and from a string map whose dotted keys are shared by its Get and Set pair. For the
 * detector, GET_Map clamps before it exports, while SET_Map stores whatever it parses. Most
 * methods catch exceptions and log the message instead of throwing.
 */
using System;
using System.Collections.Generic;
using NLog;
using Newtonsoft.Json;

namespace PipeStudio
{

    public class R_Detector
    {
        /// <summary>
        /// Inclusive bounds used by SET_Validate, one MIN/MAX pair per numeric setting; for example
        /// s_holes is kept in 1..51 and s_mdetector in 235..20000.
        /// </summary>
        private static readonly int MAX_MDETECTOR = 20000;
        private static readonly int MIN_MDETECTOR = 235;
        private static readonly int MAX_DHOLES = 51;
        private static readonly int MIN_DHOLES = 1;
        private static readonly int MAX_ADELAY = 60;
        private static readonly int MIN_ADELAY = 15;
        private static readonly int MAX_WARNINGTH = 100;
        private static readonly int MIN_WARNINGTH = 20;
        private static readonly int MAX_CUSTOMTH = 150;
        private static readonly int MIN_CUSTOMTH = 20;
        private static readonly int MAX_LOGGERTH = 150;
        private static readonly int MIN_LOGGERTH = 20;
        private static readonly int MAX_NOMFLOW = 18000;
        private static readonly int MIN_NOMFLOW = 1;
        private static readonly int MAX_PIPEDIA = 30;
        private static readonly int MIN_PIPEDIA = 15;
        private static readonly int MAX_HIGHFLTH = 99;
        private static readonly int MIN_HIGHFLTH = 1;
        /// <summary>
        /// For the low-flow threshold the pair runs the other way: SET_Validate keeps s_lowFlowThr
        /// in -99..-1, so MAX holds the more negative bound and MIN the one nearest zero.
        /// </summary>
        private static readonly int MAX_LOWFLTH = -99;
        private static readonly int MIN_LOWFLTH = -1;
        private static readonly int MAX_TEMPTH = 60;
        private static readonly int MIN_TEMPTH = -20;
        
        /// <summary>
        /// These limits are public instance fields rather than private statics, so CloneMe's JSON
        /// copy carries them along with the settings.
        /// </summary>
        public int MIN_TEMPERATURE = -64;
        public int MAX_TEMPERATURE = 64;

        public int MAX_SPEED = 255;
        public double MAX_SPEED_REAL = 6.375;
        public int MAX_IR = 255;
        public int MIN_IR;

        /// <summary>
        /// Every s_ field except s_serial is written by GET_Map and read back by SET_Map; the i_
        /// fields stay out of that map, though GET_Dictionary includes id and position.
        /// </summary>
        public Guid i_id;
        public bool i_copyHoleFromDesign;
        public bool i_copyFlowFromDesign;
        public int i_position;
        public string s_label;
        public string s_serial;
        public bool s_enabled;
        public int s_mdetector;
        public PipeEnum.HW_DetClass s_class;
        public int s_holes;
        public int s_alarmDelay;
        /// <summary>
        /// Stored in hundredths: GET_RealFlow multiplies by 0.01, so the default 5000 reads as
        /// 50.0.
        /// </summary>
        public int s_nomFlow;
        public int s_warningThr;
        public int s_customThr;
        public string s_customLabel;
        public int s_dataloggerThr;
        public int s_highFlowThr;
        public int s_lowFlowThr;
        public int s_temperatureThr;
        public int s_dia;
        /// <summary>
        /// Private, so the JSON copy in CloneMe does not serialize it; each instance gets the class
        /// logger from its field initializer.
        /// </summary>
        private readonly Logger logger = LogManager.GetCurrentClassLogger();

        // Constructor
        public R_Detector() {}
        /// <summary>
        /// Builds a detector with default settings for slot index; the label is one-based, so index
        /// 0 gives "DETECTOR 1". Every default lies inside the SET_Validate ranges, so validating a
        /// fresh detector changes no value.
        /// </summary>
        public R_Detector(int index, bool enabled = true)
        {
            this.i_id = Guid.NewGuid();
            this.i_copyHoleFromDesign = false;
            this.i_copyFlowFromDesign = false;
            this.i_position = index;
            this.s_label = ("DETECTOR " + (index + 1));
            this.s_serial = ("0x000000");
            this.s_customLabel = ("CUSTOM");
            this.s_enabled = enabled;
            this.s_mdetector = 667;
            this.s_class = PipeEnum.HW_DetClass.C;
            this.s_holes = 15;
            this.s_alarmDelay = 15;
            this.s_warningThr = 70;
            this.s_customThr = 150;
            this.s_dataloggerThr = 70;
            this.s_nomFlow = 5000;
            this.s_dia = 21;
            this.s_highFlowThr = 15;
            this.s_lowFlowThr = -15;
            this.s_temperatureThr = 60;
        }

        /// <summary>
        /// Makes a deep copy by serializing the public fields to JSON with type names and
        /// deserializing into a new R_Detector. Json.NET builds the copy through the empty
        /// constructor, so the defaults from the indexed constructor are not applied first.
        /// </summary>
        public R_Detector CloneMe()
        {
            try
            {
                var serialize = JsonConvert.SerializeObject(this,
                new JsonSerializerSettings()
                {
                    TypeNameHandling = TypeNameHandling.All,
                    MaxDepth = 2048
                });
                return JsonConvert.DeserializeObject<R_Detector>(serialize,
                    new JsonSerializerSettings()
                    {
                        TypeNameHandling = TypeNameHandling.All,
                        MaxDepth = 2048
                    });
            }
            catch (Exception e)
            {
                // On any serialization failure the message is logged and null is returned, so
                // callers must handle a null copy.
                logger.Error(e.Message);
            }
            return null;
        }



        /// <summary>
        /// Clamps each numeric setting in place, upper bound first and then lower; for example
        /// s_holes 0 becomes 1 and 80 becomes 51. A snapshot is taken first with CloneMe. Label,
        /// serial, class, enabled flag and custom label are never touched.
        /// </summary>
        public bool SET_Validate()
        {
            try
            {
                var old = this.CloneMe();

                this.s_mdetector = (this.s_mdetector > MAX_MDETECTOR) ? MAX_MDETECTOR : this.s_mdetector;
                this.s_mdetector = (this.s_mdetector < MIN_MDETECTOR) ? MIN_MDETECTOR : this.s_mdetector;

                this.s_holes = (this.s_holes > MAX_DHOLES) ? MAX_DHOLES : this.s_holes;
                this.s_holes = (this.s_holes < MIN_DHOLES) ? MIN_DHOLES : this.s_holes;

                this.s_alarmDelay = (this.s_alarmDelay > MAX_ADELAY) ? MAX_ADELAY : this.s_alarmDelay;
                this.s_alarmDelay = (this.s_alarmDelay < MIN_ADELAY) ? MIN_ADELAY : this.s_alarmDelay;

                this.s_warningThr = (this.s_warningThr > MAX_WARNINGTH) ? MAX_WARNINGTH : this.s_warningThr;
                this.s_warningThr = (this.s_warningThr < MIN_WARNINGTH) ? MIN_WARNINGTH : this.s_warningThr;

                this.s_customThr = (this.s_customThr > MAX_CUSTOMTH) ? MAX_CUSTOMTH : this.s_customThr;
                this.s_customThr = (this.s_customThr < MIN_CUSTOMTH) ? MIN_CUSTOMTH : this.s_customThr;

                this.s_dataloggerThr = (this.s_dataloggerThr > MAX_LOGGERTH) ? MAX_LOGGERTH : this.s_dataloggerThr;
                this.s_dataloggerThr = (this.s_dataloggerThr < MIN_LOGGERTH) ? MIN_LOGGERTH : this.s_dataloggerThr;

                this.s_nomFlow = (this.s_nomFlow > MAX_NOMFLOW) ? MAX_NOMFLOW : this.s_nomFlow;
                this.s_nomFlow = (this.s_nomFlow < MIN_NOMFLOW) ? MIN_NOMFLOW : this.s_nomFlow;

                this.s_dia = (this.s_dia > MAX_PIPEDIA) ? MAX_PIPEDIA : this.s_dia;
                this.s_dia = (this.s_dia < MIN_PIPEDIA) ? MIN_PIPEDIA : this.s_dia;

                this.s_highFlowThr = (this.s_highFlowThr > MAX_HIGHFLTH) ? MAX_HIGHFLTH : this.s_highFlowThr;
                this.s_highFlowThr = (this.s_highFlowThr < MIN_HIGHFLTH) ? MIN_HIGHFLTH : this.s_highFlowThr;

                // The comparisons are mirrored because the range is negative: -120 becomes -99 and
                // 5 becomes -1.
                this.s_lowFlowThr = (this.s_lowFlowThr < MAX_LOWFLTH) ? MAX_LOWFLTH : this.s_lowFlowThr;
                this.s_lowFlowThr = (this.s_lowFlowThr > MIN_LOWFLTH) ? MIN_LOWFLTH : this.s_lowFlowThr;

                this.s_temperatureThr = (this.s_temperatureThr > MAX_TEMPTH) ? MAX_TEMPTH : this.s_temperatureThr;
                this.s_temperatureThr = (this.s_temperatureThr < MIN_TEMPTH) ? MIN_TEMPTH : this.s_temperatureThr;

                return this == old;
            }
            catch (Exception e)
            {
                // Any exception during clamping ends the method with false; fields clamped before
                // the failure keep their new values.
                logger.Error(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Builds a name-to-value dictionary of every setting plus the two identifiers supplied by
        /// the caller. Only class is cast to its integer value. Keys differ from those of GET_Map,
        /// for example "nom_flow" here and "detector.nomFlow" there, and no clamping is applied
        /// first.
        /// </summary>
        public Dictionary<string, object> GET_Dictionary(string sensor_GUID, string solution_GUID)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();

            try
            {
                dic.Add("id", i_id);
                dic.Add("label", this.s_label);
                dic.Add("serial", this.s_serial);
                dic.Add("enabled", this.s_enabled);
                dic.Add("mdetector", this.s_mdetector);
                dic.Add("position", this.i_position);
                dic.Add("class", (int)this.s_class);
                dic.Add("holes", this.s_holes);
                dic.Add("nom_flow", this.s_nomFlow);
                dic.Add("alarm_delay", this.s_alarmDelay);
                dic.Add("warning_thr", this.s_warningThr);
                dic.Add("custom_thr", this.s_customThr);
                dic.Add("clabel", this.s_customLabel);
                dic.Add("logger_thr", this.s_dataloggerThr);
                dic.Add("high_speed_thr", this.s_highFlowThr);
                dic.Add("low_speed_thr", this.s_lowFlowThr);
                dic.Add("dia", this.s_dia);
                dic.Add("temperature_thr", this.s_temperatureThr);
                dic.Add("sensor", sensor_GUID);
                dic.Add("solution", solution_GUID);
            }
            catch (Exception e)
            {
                // If an Add throws, the entries added before it are still returned.
                logger.Error(e.Message);
            }

            return dic;
        }
        
        /// <summary>
        /// Nominal flow minus the low-flow percentage, then scaled by 0.01. Abs makes the sign of
        /// s_lowFlowThr irrelevant. With nomFlow 5000 and lowFlowThr -15: 5000/100.0 * -15 = -750,
        /// abs 750, 5000 - 750 = 4250, result 42.5.
        /// </summary>
        public double GET_MinFlow()
        {
            return (this.s_nomFlow - Math.Abs(this.s_nomFlow / 100.0 * this.s_lowFlowThr)) * 0.01;
        }

        /// <summary>
        /// Nominal flow plus the high-flow percentage, scaled by 0.01; with nomFlow 5000 and
        /// highFlowThr 15: 5000 + 750 = 5750, result 57.5.
        /// </summary>
        public double GET_MaxFlow()
        {
            return (this.s_nomFlow + this.s_nomFlow / 100.0 * this.s_highFlowThr) * 0.01;
        }

        public double GET_RealFlow()
        {
            return (this.s_nomFlow) * 0.01;
        }

        /// <summary>
        /// Inverse of GET_RealFlow: rounds to two decimals and stores hundredths, so 42.567 becomes
        /// 42.57 and then 4257. Convert.ToInt32 rounds to the nearest integer, which absorbs the
        /// tiny error of the multiply. Values beyond the int range throw OverflowException, which
        /// nothing here catches.
        /// </summary>
        public void SET_RealFlow(double speed)
        {
            this.s_nomFlow = (Convert.ToInt32(Math.Round(speed, 2) * 100));
        }

        public Dictionary<string, string> GET_Map()
        {
            // Clamps first so every exported number is inside its range; the returned flag is not
            // used.
            SET_Validate();
            Dictionary<string, string> dic = new Dictionary<string, string>();
            try
            {
                dic.Add("detector.flags:enabled", this.s_enabled.ToString());
                dic.Add("detector.pipeDiameter", this.s_dia.ToString());
                // NUL characters are removed from both labels before export.
                dic.Add("detector.detectorLabel", this.s_label.ToString().Replace("\0", ""));
                dic.Add("detector.mDetector", this.s_mdetector.ToString());
                // Written as "0x0" followed by the decimal value of the sbyte cast; value 3 gives
                // "0x03". SET_Map strips "0x" and parses the remaining digits as decimal, so the
                // two round-trip, including values of 10 or more ("0x012" reads back as 12).
                dic.Add("detector.class", "0x0" + ((sbyte)this.s_class).ToString());
                dic.Add("detector.holes", this.s_holes.ToString());
                dic.Add("detector.nomFlow", this.s_nomFlow.ToString());
                dic.Add("detector.alarmDelay", this.s_alarmDelay.ToString());
                dic.Add("detector.warningThr", this.s_warningThr.ToString());
                dic.Add("detector.customThr", this.s_customThr.ToString());
                dic.Add("detector.customLabel", this.s_customLabel.ToString().Replace("\0", ""));
                dic.Add("detector.dataloggerThr", this.s_dataloggerThr.ToString());
                dic.Add("detector.highFlowThr", this.s_highFlowThr.ToString());
                dic.Add("detector.lowFlowThr", this.s_lowFlowThr.ToString());
                dic.Add("detector.temperatureThr", this.s_temperatureThr.ToString());
            }
            catch(Exception e)
            {
                logger.Error(e.Message);
            }
            return dic;
        }

        public void SET_Map(Dictionary<string, string> dic)
        {
            try
            {
                // Keys are read in this order. A missing key throws KeyNotFoundException and
                // non-numeric text throws FormatException; either is logged, fields assigned
                // earlier keep their new values and later ones keep their old values. Nothing is
                // clamped on the way in.
                this.s_label = dic["detector.detectorLabel"];
                // Only the exact text "True", the form bool.ToString writes in GET_Map, enables
                // the detector; any other text disables it.
                this.s_enabled = (dic["detector.flags:enabled"] == "True");
                this.s_dia = Convert.ToInt32(dic["detector.pipeDiameter"]);
                this.s_mdetector = Convert.ToInt32(dic["detector.mDetector"]);
                this.s_class = (PipeEnum.HW_DetClass)Convert.ToInt32((dic["detector.class"]).Replace("0x", ""));
                this.s_holes = Convert.ToInt32(dic["detector.holes"]);
                this.s_nomFlow = Convert.ToInt32(dic["detector.nomFlow"]);
                this.s_alarmDelay = Convert.ToInt32(dic["detector.alarmDelay"]);
                this.s_warningThr = Convert.ToInt32(dic["detector.warningThr"]);
                this.s_customThr = Convert.ToInt32(dic["detector.customThr"]);
                this.s_customLabel = dic["detector.customLabel"];
                this.s_dataloggerThr = Convert.ToInt32(dic["detector.dataloggerThr"]);
                this.s_highFlowThr = Convert.ToInt32(dic["detector.highFlowThr"]);
                this.s_lowFlowThr = Convert.ToInt32(dic["detector.lowFlowThr"]);
                this.s_temperatureThr = Convert.ToInt32(dic["detector.temperatureThr"]);
            }
            catch(Exception e)
            {
                logger.Error(e.Message);
            }
        }
    }
    public class R_IO
    {
        /// <summary>
        /// Bounds for s_monostableDuration, the only field SET_Validate clamps on this class.
        /// </summary>
        private static readonly int MAX_MONO = 65535;
        private static readonly int MIN_MONO = 0;

        public Guid i_id;
        public PipeEnum.IOType i_type;
        public int i_position;
        public string s_label;
        public PipeEnum.HW_Direction s_direction;
        public PipeEnum.HW_PullUp s_pullup;
        public PipeEnum.HW_Polarity s_polarity;
        public Boolean s_supervision;
        public Boolean s_activation;
        public Boolean s_restore;
        public int s_monostableDuration;
        public int s_threshold1;
        public int s_threshold2;
        public int s_threshold3;
        public PipeEnum.HW_Action s_action;
        public PipeEnum.HW_DetectorMask s_detectorMask;
        public PipeEnum.HW_Relay s_relay;
        public PipeEnum.HW_Event s_event;
        public PipeEnum.HW_Detector s_detector;
        public PipeEnum.HW_Operator s_operator;
        public UInt32 s_inputMask;
        public UInt32 s_fault_mask;
        private readonly Logger logger = LogManager.GetCurrentClassLogger();

        // Constructor
        public R_IO(int index, PipeEnum.IOType type, String label = "")
        {
            // Defaults depend on type. NAC entries become inputs with three analogue thresholds
            // and a one-based "I/O n" label. RELE entries become outputs whose label and event
            // follow the index. Any other type leaves every field except i_id at its default,
            // including i_position 0.
            try
            {
                this.i_id = Guid.NewGuid();
                switch (type)
                {
                    case PipeEnum.IOType.NAC: // NAC
                        this.s_label = ("I/O " + (index + 1));
                        this.i_position = index;
                        this.i_type = type;
                        this.s_direction = PipeEnum.HW_Direction.D_INPUT; // INPUT
                        this.s_pullup = PipeEnum.HW_PullUp.Ground;
                        this.s_polarity = PipeEnum.HW_Polarity.P_NO; // NO
                        this.s_supervision = false;
                        this.s_activation = true;
                        this.s_restore = true;
                        this.s_monostableDuration = 0;
                        this.s_threshold1 = 15000;
                        this.s_threshold2 = 26000;
                        this.s_threshold3 = 44000;
                        this.s_action = PipeEnum.HW_Action.Generic; // Generic
                        this.s_detectorMask = PipeEnum.HW_DetectorMask.Detector1; // 1
                        this.s_relay = PipeEnum.HW_Relay.Relay1; // 1
                        this.s_event = PipeEnum.HW_Event.None; // Nenhum
                        this.s_detector = PipeEnum.HW_Detector.Detector1; // 1
                        this.s_operator = PipeEnum.HW_Operator.AND; // AND
                        this.s_inputMask = 0; // INPUTS (ONLY IF AND/OR CONDITION USED)
                        this.s_fault_mask = 0;
                        break;

                    case PipeEnum.IOType.RELE: // RELE
                        this.i_position = index;
                        this.i_type = type;
                        this.s_direction = PipeEnum.HW_Direction.D_OUTPUT; // OUTPUT
                        this.s_pullup = PipeEnum.HW_PullUp.v24;
                        this.s_polarity = PipeEnum.HW_Polarity.P_NO; // NO
                        this.s_supervision = false;
                        this.s_activation = true;
                        this.s_restore = true;
                        this.s_monostableDuration = 0;
                        this.s_threshold1 = 0;
                        this.s_threshold2 = 0;
                        this.s_threshold3 = 0;
                        this.s_action = PipeEnum.HW_Action.Generic; // Generic
                        this.s_detectorMask = PipeEnum.HW_DetectorMask.None; // Não aplicado
                        this.s_relay = PipeEnum.HW_Relay.Relay1; // 1
                        this.s_operator = PipeEnum.HW_Operator.AND; // AND
                        this.s_inputMask = 0; // INPUT MASK (Not used)
                        this.s_fault_mask = 0;

                        // Relay indices 4 to 9 are bound to fixed events: 4, 5 and 6 give faults,
                        // alarm and warning for Detector1, and 7, 8 and 9 the same for Detector2.
                        // Only the two faults entries get a nonzero fault mask.
                        switch (index)
                        {
                            case 4:
                                s_label = ("FAULTS " + 1);
                                s_event = PipeEnum.HW_Event.Faults;
                                s_detector = PipeEnum.HW_Detector.Detector1;
                                s_fault_mask = 0x00FFFFFF;
                                break;
                            case 5:
                                s_label = ("ALARM " + 1);
                                s_event = PipeEnum.HW_Event.Alarm;
                                s_detector = PipeEnum.HW_Detector.Detector1;
                                break;
                            case 6:
                                s_label = ("WARNING " + 1);
                                s_event = PipeEnum.HW_Event.Warning;
                                s_detector = PipeEnum.HW_Detector.Detector1;
                                break;
                            case 7:
                                s_label = ("FAULTS " + 2);
                                s_event = PipeEnum.HW_Event.Faults;
                                s_detector = PipeEnum.HW_Detector.Detector2;
                                s_fault_mask = 0xFF00FFFF;
                                break;
                            case 8:
                                s_label = ("ALARM " + 2);
                                s_event = PipeEnum.HW_Event.Alarm;
                                s_detector = PipeEnum.HW_Detector.Detector2;
                                break;
                            case 9:
                                s_label = ("WARNING " + 2);
                                s_event = PipeEnum.HW_Event.Warning;
                                s_detector = PipeEnum.HW_Detector.Detector2;
                                break;
                            default:
                                // Uses the raw index, not index + 1, followed by the caller's
                                // label: index 3 with label "X" gives "RELAY 3: X". s_detector
                                // keeps its default here.
                                s_label = ("RELAY " + index + ": " + label);
                                s_event = PipeEnum.HW_Event.None; // Nenhum
                                break;
                        }

                        break;
                }
            }
            catch (Exception e)
            {
                // A failure leaves the fields assigned so far and the rest at their defaults; the
                // object is still constructed.
                logger.Error(e.Message);
            }
        }
        /// <summary>
        /// Empty constructor through which Json.NET creates the copy in CloneMe.
        /// </summary>
        public R_IO() { }

        /// <summary>
        /// Same JSON round-trip deep copy as R_Detector.CloneMe; returns null after logging if
        /// serialization fails.
        /// </summary>
        public R_IO CloneMe()
        {
            try
            {
                var serialize = JsonConvert.SerializeObject(this,
                new JsonSerializerSettings()
                {
                    TypeNameHandling = TypeNameHandling.All,
                    MaxDepth = 2048
                });
                return JsonConvert.DeserializeObject<R_IO>(serialize,
                    new JsonSerializerSettings()
                    {
                        TypeNameHandling = TypeNameHandling.All,
                        MaxDepth = 2048
                    });
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
            return null;
        }

        /// <summary>
        /// Clamps s_monostableDuration to 0..65535, so -5 becomes 0 and 70000 becomes 65535; a
        /// snapshot is taken first with CloneMe.
        /// </summary>
        public bool SET_Validate()
        {
            try
            {
                var old = this.CloneMe();
                this.s_monostableDuration = (this.s_monostableDuration > MAX_MONO) ? MAX_MONO : this.s_monostableDuration;
                this.s_monostableDuration = (this.s_monostableDuration < MIN_MONO) ? MIN_MONO : this.s_monostableDuration;
                return this == old;
            }
            catch(Exception e)
            {
                logger.Error(e.Message);
                return false;
            }
        }

        /// <summary>
        /// The parameter order here is solution then sensor, the reverse of
        /// R_Detector.GET_Dictionary. Enum fields are stored as enum values, not cast to int.
        /// </summary>
        public Dictionary<string, object> GET_Dictionary(string solution_GUID, string sensor_GUID)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();

            try
            {
                dic.Add("id", i_id);
                dic.Add("label", this.s_label);
                dic.Add("direction", this.s_direction);
                dic.Add("pullup", this.s_pullup);
                dic.Add("polarity", this.s_polarity);
                dic.Add("supervision", this.s_supervision);
                dic.Add("activation", this.s_activation);
                dic.Add("restore", this.s_restore);
                dic.Add("monostable_duration", this.s_monostableDuration);
                dic.Add("position", this.i_position);
                dic.Add("thr1", this.s_threshold1);
                dic.Add("thr2", this.s_threshold2);
                dic.Add("thr3", this.s_threshold3);
                dic.Add("sensor", sensor_GUID);
                dic.Add("solution", solution_GUID);
                dic.Add("action", this.s_action);
                dic.Add("detectorMask", this.s_detectorMask);
                dic.Add("relay", this.s_relay);
                dic.Add("faultMask", this.s_fault_mask);
                dic.Add("event", this.s_event);
                dic.Add("detector", this.s_detector);
                dic.Add("operator", this.s_operator);
                dic.Add("inputMask", this.s_inputMask);
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }

            return dic;
        }
        /// <summary>
        /// Converts the settings to the string map read by SET_IOMap. Nothing is clamped first.
        /// </summary>
        public Dictionary<string, string> GET_IOMap()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            try
            {
                // Only slots 0, 2 and 4 of the thresholds key are written, and SET_IOMap reads the
                // same three keys.
                dic.Add("tbio.thresholds[0]", this.s_threshold1.ToString());
                dic.Add("tbio.thresholds[2]", this.s_threshold2.ToString());
                dic.Add("tbio.thresholds[4]", this.s_threshold3.ToString());
                dic.Add("tbio.monostableDuration", this.s_monostableDuration.ToString());
                // Direction, pull-up and polarity go enum → int → bool, so zero becomes "False"
                // and any nonzero value "True". SET_IOMap maps these back to 0 or 1, so only enum
                // values 0 and 1 survive the round trip.
                dic.Add("tbio.attribs:direction", Convert.ToBoolean(Convert.ToInt32(this.s_direction)).ToString());
                dic.Add("tbio.attribs:pullup", Convert.ToBoolean(Convert.ToInt32(this.s_pullup)).ToString());
                dic.Add("tbio.attribs:polarity", Convert.ToBoolean(Convert.ToInt32(this.s_polarity)).ToString());
                dic.Add("tbio.attribs:supervision", this.s_supervision.ToString());
                dic.Add("tbio.attribs:onActivation", this.s_activation.ToString());
                dic.Add("tbio.attribs:onRestore", this.s_restore.ToString());
                dic.Add("tbio.in.action", Convert.ToInt32(this.s_action).ToString());
                dic.Add("tbio.in.relay", Convert.ToInt32(this.s_relay).ToString());
                dic.Add("tbio.in.detectorMask", Convert.ToInt32(this.s_detectorMask).ToString());
                // Written as "0x" plus eight uppercase hex digits, so 0x00FFFFFF gives
                // "0x00FFFFFF".
                dic.Add("tbio.out.faultMask", "0x" + this.s_fault_mask.ToString("X08"));
                dic.Add("tbio.out.event", Convert.ToInt32(this.s_event).ToString());
                dic.Add("tbio.out.detector", Convert.ToInt32(this.s_detector).ToString());
                dic.Add("tbio.out.operator", Convert.ToInt32(this.s_operator).ToString());
                // Convert.ToInt32 on the UInt32 throws OverflowException above int.MaxValue; that
                // is caught, and the label entry after it is then missing from the returned map.
                dic.Add("tbio.out.inputMask", Convert.ToInt32(this.s_inputMask).ToString());
                dic.Add("tbio.label", this.s_label.ToString().Replace("\0", ""));
            }
            catch(Exception e)
            {
                logger.Error(e.Message);
            }

            return dic;
        }
        /// <summary>
        /// Reads the map written by GET_IOMap. A missing key or unparsable text throws and is
        /// logged, leaving earlier fields updated and later ones unchanged. Nothing is clamped.
        /// </summary>
        public void SET_IOMap(Dictionary<string, string> dic)
        {
            try
            {
                this.s_threshold1 = Convert.ToInt32(dic["tbio.thresholds[0]"]);
                this.s_threshold2 = Convert.ToInt32(dic["tbio.thresholds[2]"]);
                this.s_threshold3 = Convert.ToInt32(dic["tbio.thresholds[4]"]);
                this.s_monostableDuration = Convert.ToInt32(dic["tbio.monostableDuration"]);
                this.s_action = (PipeEnum.HW_Action)Convert.ToByte(dic["tbio.in.action"]);
                this.s_relay = (PipeEnum.HW_Relay)Convert.ToByte(dic["tbio.in.relay"]);
                this.s_detectorMask = (PipeEnum.HW_DetectorMask)Convert.ToByte(dic["tbio.in.detectorMask"]);
                this.s_action = (PipeEnum.HW_Action)Convert.ToByte(dic["tbio.in.action"]);
                this.s_event = (PipeEnum.HW_Event)Convert.ToByte(dic["tbio.out.event"]);
                this.s_detector = (PipeEnum.HW_Detector)Convert.ToByte(dic["tbio.out.detector"]);
                this.s_operator = (PipeEnum.HW_Operator)Convert.ToByte(dic["tbio.out.operator"]);
                // Convert.ToUInt32 with base 16 accepts the "0x" prefix, so the GET_IOMap form
                // parses directly.
                this.s_fault_mask = Convert.ToUInt32(dic["tbio.out.faultMask"], 16);
                // Parsed as a byte, so only text 0..255 is accepted; larger values throw and the
                // attribute and label fields after it keep their old values.
                this.s_inputMask = Convert.ToByte(dic["tbio.out.inputMask"]);
                // Parses "True" or "False", then converts to byte 1 or 0 before the enum cast.
                this.s_direction = (PipeEnum.HW_Direction)Convert.ToByte(Convert.ToBoolean(dic["tbio.attribs:direction"]));
                this.s_pullup = (PipeEnum.HW_PullUp)Convert.ToByte(Convert.ToBoolean(dic["tbio.attribs:pullup"]));
                this.s_polarity = (PipeEnum.HW_Polarity)Convert.ToByte(Convert.ToBoolean(dic["tbio.attribs:polarity"]));
                this.s_supervision = Convert.ToBoolean(dic["tbio.attribs:supervision"]);
                this.s_activation = Convert.ToBoolean(dic["tbio.attribs:onActivation"]);
                this.s_restore = Convert.ToBoolean(dic["tbio.attribs:onRestore"]);
                // NUL characters are stripped, matching the export side.
                this.s_label = dic["tbio.label"].ToString().Replace("\0","");
            }
            catch(Exception e)
            {
                logger.Error(e.Message);
            }
        }
    }
}
