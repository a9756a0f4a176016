/*
 * Process-wide holder of application state: a lazily created singleton owns the current solution,
 * the sensor list and the design, plus tuning values loaded from two INI files when it is built.
 * The constructor first makes sure the local settings file exists by copying a model file. It then
 * reads designer factors from the software settings, and language, zone diameter, accuracy and
 * flex flag from the local settings. If any step throws, values already read are kept, the rest
 * keep their field defaults, and language and zone diameter are reset and written back.
 * R_SolutionOLD carries a solution's identity and contact details.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using devDept.Geometry;
using Newtonsoft.Json;
using static PipeStudio.PipeEnum;

namespace PipeStudio
{
    public sealed class RAM_GlobaleOLD

    {
        readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        public Dictionary<String, String> Dictionary = new Dictionary<string, string>();
        public R_SolutionOLD Solution;
        public List<R_Sensor> Sensors;
        public R_Design Design;
 
        public R_Sensor CurrentSensor;
        public double i_time_cheat = 1.156;
        public double i_btime_cheat = 0.8329;
        public double i_pascal_cheat = -200;
        public double i_flow_cheat = 1.15;
        public SW_LANGUAGE i_language;
        public string i_pin = "00000";
        /// <summary>
        /// Stays null unless the A_DIA read succeeds.
        /// </summary>
        public double[] i_hole_sizes;
        public double i_zone_dia = 6.5;
        public bool i_flex_cheat = true;
        public int i_accuracy = 3;
        public bool i_elbow = false;
        public bool viewTable = false;
        /// <summary>
        /// Lazy defers construction, and so all INI reads, until Instance is first read; the
        /// constructor is public, so separate instances can still be created.
        /// </summary>
        private static readonly Lazy<RAM_GlobaleOLD> lazy =new Lazy<RAM_GlobaleOLD>(() =>{return new RAM_GlobaleOLD();});
        public static RAM_GlobaleOLD Instance { get { return lazy.Value;}}



        public RAM_GlobaleOLD() { 
            this.viewTable = false;
            
            this.Solution = new R_SolutionOLD();
            this.Sensors = new List<R_Sensor>();
            this.Design = new R_Design();

            try
            {
                // Only when the local settings file is missing: create its folder and seed it from
                // the model copy, so the SETTINGS reads below find a file.
                if (!System.IO.File.Exists(PipeStatic.FILE_LOCAL_SETTINGS_DIR))
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(PipeStatic.FILE_LOCAL_SETTINGS_DIR));
                    System.IO.File.Copy(PipeStatic.FILE_LOCAL_SETTINGS_MODEL_DIR, PipeStatic.FILE_LOCAL_SETTINGS_DIR);
                }
                this.i_time_cheat = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "DESIGNER", "TIME");
                this.i_btime_cheat = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "DESIGNER", "BTIME");
                this.i_hole_sizes = PipeFunction.GET_ARRAYDOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "DESIGNER", "A_DIA");
                this.i_pascal_cheat = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "DESIGNER", "PASCAL");
                this.i_flow_cheat = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "CURVE_MIN_FA100", "CHEAT");
                this.i_language = (SW_LANGUAGE)(int)PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_LOCAL_SETTINGS_DIR, "SETTINGS", "LANG");
                this.i_zone_dia = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_LOCAL_SETTINGS_DIR, "SETTINGS", "DIA");
                this.i_accuracy = PipeFunction.GET_INT_INIFILE(PipeStatic.FILE_LOCAL_SETTINGS_DIR, "SETTINGS", "ACCURACY");
                // The stored integer maps to true for any nonzero value and to false for 0.
                this.i_flex_cheat = Convert.ToBoolean(PipeFunction.GET_INT_INIFILE(PipeStatic.FILE_LOCAL_SETTINGS_DIR, "SETTINGS", "CHEAT_FLEX"));
                
            }
            catch (Exception e)
            {
                logger.Warn(e.Message);
                i_language = SW_LANGUAGE.EN;
                i_zone_dia = 6.0;
                // Only DIA and LANG are written; ToString on i_language writes the enum member
                // name, e.g. EN, not its number.
                IniParser e_sw = new IniParser(PipeStatic.FILE_LOCAL_SETTINGS_DIR, true);
                e_sw.AddSetting("SETTINGS", "DIA", this.i_zone_dia.ToString());
                e_sw.AddSetting("SETTINGS", "LANG", this.i_language.ToString());
                e_sw.SaveSettings();
            }
            

        }
      
    }



    public  class R_SolutionOLD
    {
        public Guid i_id;
        public string i_label;
        public string i_owner;
        public string i_email;
        public string i_tel;
        public string i_address;
        public string i_note;
        public DateTime i_data;

        readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public R_SolutionOLD()
        {
            // Each new solution gets a fresh Guid, a localized default label and the current time.
            this.i_id = Guid.NewGuid();
            i_label = PipeFunction.GET_String("_Nuova_Soluzione");
            i_data = DateTime.Now;
        }
        /// <summary>
        /// Keeps only the given id; label stays null and date stays DateTime.MinValue.
        /// </summary>
        public R_SolutionOLD(Guid id)
        {
            this.i_id = id;
        }



    }

}
