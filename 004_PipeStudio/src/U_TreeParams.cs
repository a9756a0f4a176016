/*
 * Loads the detection limits for one detector class from INI files when constructed. Classes A, B
 * and C read the same keys from their CLASS_A, CLASS_B or CLASS_C section of the class file. The
 * exception is TIME: a non-empty TIME in the local settings overrides the class time. Any other
 * class sets only balancing, time and sensitivity to 0. Whatever the class, the FA-100 sensor
 * thresholds then come from the software settings, and the extra length comes from the local
 * settings.
 */
using System;
using static PipeStudio.PipeEnum;

namespace PipeStudio
{
    public class U_TreeParams
    {
        public int MINHOLENUMBER;
        public int MAXHOLENUMBER;
        public int MINBALANCING;
        public int M_DETECTOR_MIN;
        public int T_ON_MAX;
        public int GAIN_LOW_MIN;
        public int GAIN_HIGH_MIN;
        public int ALARM_THR_MIN;
        public double SENS;
        public int MAXTIME;
        public int MAXDISTANCE;
        public int MAXTOTALLEN;
        public int MAXEXLEN;
        /// <summary>
        /// No exception is caught here: Convert.ToInt32 gives 0 for a null string but throws
        /// FormatException on text that is not an integer, which aborts construction.
        /// </summary>
        public U_TreeParams(HW_DetClass classe)
        {
            IniParser pal_a = new IniParser(PipeStatic.FILE_LOCAL_SETTINGS_DIR, true);
            IniParser iniparser = new IniParser(PipeStatic.FILE_CLASS_DIR, true);
            switch (classe)
            {
                case HW_DetClass.A:
                    this.MINBALANCING = Convert.ToInt32(iniparser.GetSetting("CLASS_A", "BALANCING"));
                    this.MINHOLENUMBER = Convert.ToInt32(iniparser.GetSetting("CLASS_A", "MINHOLES"));
                    this.MAXHOLENUMBER = Convert.ToInt32(iniparser.GetSetting("CLASS_A", "MAXHOLES"));
                    this.ALARM_THR_MIN = Convert.ToInt32(iniparser.GetSetting("CLASS_A", "ALARM_THR_MIN"));
                    // The local TIME wins when it is present, e.g. TIME=30 in the local settings
                    // gives MAXTIME 30 whatever the class file holds; an empty result falls back
                    // to the class section.
                    if(!string.IsNullOrEmpty( pal_a.GetSetting("SETTINGS", "TIME")))
                    {
                        this.MAXTIME = Convert.ToInt32(pal_a.GetSetting("SETTINGS", "TIME"));
                    }
                    else
                        this.MAXTIME = Convert.ToInt32(iniparser.GetSetting("CLASS_A", "TIME"));
                    this.MAXDISTANCE = Convert.ToInt32(iniparser.GetSetting("CLASS_A", "MAXDISTANCE"));
                    this.MAXTOTALLEN = Convert.ToInt32(iniparser.GetSetting("CLASS_A", "MAXTOTALLEN"));
                    // SENS is a double but is parsed as an integer, so a stored value such as 1.5
                    // throws instead of being read.
                    this.SENS = Convert.ToInt32(iniparser.GetSetting("CLASS_A", "SENS"));
                    break;
                case HW_DetClass.B:
                    this.MINBALANCING = Convert.ToInt32(iniparser.GetSetting("CLASS_B", "BALANCING"));
                    this.MINHOLENUMBER = Convert.ToInt32(iniparser.GetSetting("CLASS_B", "MINHOLES"));
                    this.MAXHOLENUMBER = Convert.ToInt32(iniparser.GetSetting("CLASS_B", "MAXHOLES"));
                    this.ALARM_THR_MIN = Convert.ToInt32(iniparser.GetSetting("CLASS_B", "ALARM_THR_MIN"));
                    this.MAXDISTANCE = Convert.ToInt32(iniparser.GetSetting("CLASS_B", "MAXDISTANCE"));
                    this.MAXTOTALLEN = Convert.ToInt32(iniparser.GetSetting("CLASS_B", "MAXTOTALLEN"));
                    if (!string.IsNullOrEmpty(pal_a.GetSetting("SETTINGS", "TIME")))
                    {
                        this.MAXTIME = Convert.ToInt32(pal_a.GetSetting("SETTINGS", "TIME"));
                    }
                    else
                        this.MAXTIME = Convert.ToInt32(iniparser.GetSetting("CLASS_B", "TIME"));
                    this.SENS = Convert.ToInt32(iniparser.GetSetting("CLASS_B", "SENS"));
                    break;
                case HW_DetClass.C:
                    this.MINBALANCING = Convert.ToInt32(iniparser.GetSetting("CLASS_C", "BALANCING"));
                    this.MINHOLENUMBER = Convert.ToInt32(iniparser.GetSetting("CLASS_C", "MINHOLES"));
                    this.MAXHOLENUMBER = Convert.ToInt32(iniparser.GetSetting("CLASS_C", "MAXHOLES"));
                    this.ALARM_THR_MIN = Convert.ToInt32(iniparser.GetSetting("CLASS_C", "ALARM_THR_MIN"));
                    this.MAXDISTANCE = Convert.ToInt32(iniparser.GetSetting("CLASS_C", "MAXDISTANCE"));
                    this.MAXTOTALLEN = Convert.ToInt32(iniparser.GetSetting("CLASS_C", "MAXTOTALLEN"));
                    if (!string.IsNullOrEmpty(pal_a.GetSetting("SETTINGS", "TIME")))
                    {
                        this.MAXTIME = Convert.ToInt32(pal_a.GetSetting("SETTINGS", "TIME"));
                    }
                    else
                        this.MAXTIME = Convert.ToInt32(iniparser.GetSetting("CLASS_C", "TIME"));
                    this.SENS = Convert.ToInt32(iniparser.GetSetting("CLASS_C", "SENS"));
                    break;
                // Hole counts, alarm threshold, distance and total length are not assigned for
                // this case and keep their default of 0.
                default:
                    this.MINBALANCING = 0;
                    this.MAXTIME = 0;
                    this.SENS = 0;
                    break;

            }
            //solo per FA-100
            iniparser = new IniParser(PipeStatic.FILE_SW_SETTINGS_DIR, true);
            this.M_DETECTOR_MIN = Convert.ToInt32(iniparser.GetSetting("SENS_FA100", "M_DETECTOR_MIN"));
            this.GAIN_HIGH_MIN = Convert.ToInt32(iniparser.GetSetting("SENS_FA100", "GAIN_HIGH_MIN"));
            this.GAIN_LOW_MIN = Convert.ToInt32(iniparser.GetSetting("SENS_FA100", "GAIN_LOW_MIN"));
            this.T_ON_MAX = Convert.ToInt32(iniparser.GetSetting("SENS_FA100", "T_ON_MAX"));

            // EX_LEN, like the FA-100 values above, is read for every class, including the default
            // case.
            iniparser = new IniParser(PipeStatic.FILE_LOCAL_SETTINGS_DIR, true);
            this.MAXEXLEN = Convert.ToInt32(iniparser.GetSetting("SETTINGS", "EX_LEN"));
        }
    }
}
