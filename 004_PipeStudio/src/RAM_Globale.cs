/*
 * Holds one shared object for the whole process with the open solution, the current sensor, the
 * translation table and the numeric and switch settings. The constructor first gives it an empty
 * R_Solution, then overwrites field defaults with values read from the software settings file and
 * the local settings file. The local file is seeded from its model file when it does not yet
 * exist. RiempiTraduction has to run after i_language is final, since it fills Dictionary from the
 * XML file chosen by that language. The sensor helpers scan Solution.Sensors in list order, skip
 * null entries, and log and swallow any exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using static PipeStudio.PipeEnum;

namespace PipeStudio
{
    public sealed class RAM_Globale
    {

        #region PATTERN SINGLETON
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds the instance once, on the first read of
        /// Instance, even when several threads read it at the same time; the constructor's file
        /// reads and any settings write-back happen at that moment.
        /// </summary>
        private static readonly Lazy<RAM_Globale> lazy = new Lazy<RAM_Globale>(() => new RAM_Globale());
        public static RAM_Globale Instance { get { return lazy.Value; } }

        #endregion
       
        #region VARIABILI	

        //PROGETTO
        public R_Solution Solution;
        public R_Sensor CurrentSensor;
        //TRADUZIONI
        public Dictionary<string, string> Dictionary = new Dictionary<string, string>();
        //IMPOSTAZIONI
        public SW_LANGUAGE i_language;
        /// <summary>
        /// These initial values survive only when the constructor's try block throws before
        /// reaching their read; otherwise each read overwrites them with no check, unlike ACCURACY.
        /// </summary>
        public double i_time_cheat = 1.156;
        public double i_btime_cheat = 0.8329;
        /// <summary>
        /// Stays null until the constructor reads A_DIA without an exception.
        /// </summary>
        public double[] i_hole_sizes;
        public double i_pascal_cheat = -200;
        public double i_flow_cheat = 1.15;
        public string i_pin = "00000";
        public string i_cloud_user { get; internal set; }
        public string i_cloud_password { get; internal set; }
        public double i_zone_dia = 6.5;

        public bool i_flex_cheat = true;
        public bool i_elbow;
        public bool i_read_layout = true;
        public bool viewTable;
        public int i_accuracy = 3;

        //VARIABILI LOCALI
        private readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        #endregion

        /// <summary>
        /// The constructor is public, so creating an instance other than through Instance repeats
        /// every file read and, on failure, the settings write-back.
        /// </summary>
        public RAM_Globale()
        {
            viewTable = false;
            // Solution is set before the try, so it is not null after construction even when
            // reading the settings fails.
            Solution = new R_Solution();
            //LEGGO PARAMETRI SALVATI
            try
            {
                //CREO IL FILE SE ANCORA NON ESITE
                if (!File.Exists(PipeStatic.FILE_LOCAL_SETTINGS_DIR))
                {
                    // The parent folder is created first because File.Copy does not create it. The
                    // copy runs only when the local file is missing, so existing local settings
                    // are never replaced by the model.
                    Directory.CreateDirectory(Path.GetDirectoryName(PipeStatic.FILE_LOCAL_SETTINGS_DIR));
                    File.Copy(PipeStatic.FILE_LOCAL_SETTINGS_MODEL_DIR, PipeStatic.FILE_LOCAL_SETTINGS_DIR);
                }

                // From here to PASCAL the values come from the software settings file under
                // DESIGNER, the flow factor under CURVE_MIN_FA100, and from LANG on from the local
                // file. A throw in any read skips the remaining reads, so fields read earlier keep
                // their new values and later fields keep their initial values.
                i_time_cheat = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "DESIGNER", "TIME");
                i_btime_cheat = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "DESIGNER", "BTIME");
                i_hole_sizes = PipeFunction.GET_ARRAYDOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "DESIGNER", "A_DIA");

                i_pascal_cheat = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "DESIGNER", "PASCAL");
                i_flow_cheat = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_SW_SETTINGS_DIR, "CURVE_MIN_FA100", "CHEAT");
                i_language = PipeFunction.GET_ENUM_INIFILE<SW_LANGUAGE>(PipeStatic.FILE_LOCAL_SETTINGS_DIR, "SETTINGS", "LANG", SW_LANGUAGE.EN);
                i_zone_dia = PipeFunction.GET_DOUBLE_INIFILE(PipeStatic.FILE_LOCAL_SETTINGS_DIR, "SETTINGS", "DIA");
                // A missing ACCURACY reads as 0, below the least depth 1 of the form and the
                // calculator, so the initial value stays.
                int accuracy = PipeFunction.GET_INT_INIFILE(PipeStatic.FILE_LOCAL_SETTINGS_DIR, "SETTINGS", "ACCURACY");
                if (accuracy > 0) i_accuracy = accuracy;
                // Convert.ToBoolean maps 0 to false and any other integer to true, so a 0 here
                // replaces the initial true of i_flex_cheat and i_read_layout.
                i_flex_cheat = Convert.ToBoolean(PipeFunction.GET_INT_INIFILE(PipeStatic.FILE_LOCAL_SETTINGS_DIR, "SETTINGS", "CHEAT_FLEX"));
                i_read_layout = Convert.ToBoolean(PipeFunction.GET_INT_INIFILE(PipeStatic.FILE_LOCAL_SETTINGS_DIR, "SETTINGS", "READ_LAYOUT"));
                // UPDATE, when set, is the folder URL that replaces the update server named in
                // PipeStatic; the file name of FILE_UPDATE_SOURCE stays.
                string update = PipeFunction.GET_STR_INIFILE(PipeStatic.FILE_LOCAL_SETTINGS_DIR, "SETTINGS", "UPDATE");
                if (!String.IsNullOrEmpty(update))
                {
                    // FILE_UPDATE_SOURCE has to be rebuilt before FOLDER_UPDATE_SOURCE changes,
                    // because Substring cuts at the old folder's length. For example, folder
                    // "old/" (4 chars) and file "old/setup.exe" with UPDATE "new/" give
                    // "setup.exe" after the cut, then "new/setup.exe".
                    PipeStatic.FILE_UPDATE_SOURCE = update + PipeStatic.FILE_UPDATE_SOURCE.Substring(PipeStatic.FOLDER_UPDATE_SOURCE.Length);
                    PipeStatic.FOLDER_UPDATE_SOURCE = update;
                }
            }
            catch (Exception e)
            {
                logger.Warn(e.Message);
                // On any failure language and zone diameter are reset, to EN and 6, and written
                // back with the accuracy so the next start finds them; the diameter here is 6,
                // not the field's initial 6.5.
                i_language = SW_LANGUAGE.EN;
                i_zone_dia = 6;
                // The constructor writes settings back only here; a successful read saves nothing.
                IniParser pars = new IniParser(PipeStatic.FILE_LOCAL_SETTINGS_DIR, true);
                pars.AddSetting("SETTINGS", "DIA", i_zone_dia.ToString());
                pars.AddSetting("SETTINGS", "LANG", i_language.ToString());
                pars.AddSetting("SETTINGS", "ACCURACY", i_accuracy.ToString());
                pars.SaveSettings();
            }

        }

        #region LINGUE
        /// <summary>
        /// Rebuilds Dictionary from the language XML file for the current i_language, mapping each
        /// child element's name attribute to its text attribute.
        /// </summary>
        public void RiempiTraduction()
        {
            try
            {
                XElement xelement = null;
                // Clearing comes first, so a failed load leaves the table empty rather than
                // holding the previous language's entries.
                Dictionary.Clear();
                // Each language selects its own file in FOLDER_LANGUAGE_DIR. A value with no case
                // leaves xelement null, so the loop below throws, the outer catch logs it, and
                // Dictionary stays empty.
                switch (i_language)
                {
                    case SW_LANGUAGE.EN:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "en.xml");
                        break;
                    case SW_LANGUAGE.IT:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "it.xml");
                        break;
                    case SW_LANGUAGE.ES:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "es.xml");
                        break;
                    case SW_LANGUAGE.PR:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "pr.xml");
                        break;
                    case SW_LANGUAGE.DE:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "de.xml");
                        break;
                    case SW_LANGUAGE.DA:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "da.xml");
                        break;
                    case SW_LANGUAGE.HR:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "hr.xml");
                        break;
                    case SW_LANGUAGE.NL:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "nl.xml");
                        break;
                    case SW_LANGUAGE.FR:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "fr.xml");
                        break;
                    case SW_LANGUAGE.EL:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "el.xml");
                        break;
                    case SW_LANGUAGE.FI:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "fi.xml");
                        break;
                    case SW_LANGUAGE.IS:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "is.xml");
                        break;
                    case SW_LANGUAGE.TR:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "tr.xml");
                        break;
                    case SW_LANGUAGE.LT:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "lt.xml");
                        break;
                    case SW_LANGUAGE.RS:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "rs.xml");
                        break;
                    case SW_LANGUAGE.PL:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "pl.xml");
                        break;
                    case SW_LANGUAGE.NO:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "no.xml");
                        break;
                    case SW_LANGUAGE.RO:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "ro.xml");
                        break;
                    case SW_LANGUAGE.RU:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "ru.xml");
                        break;
                    case SW_LANGUAGE.EE:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "ee.xml");
                        break;
                    case SW_LANGUAGE.HU:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "hu.xml");
                        break;
                    case SW_LANGUAGE.LV:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "lv.xml");
                        break;
                    case SW_LANGUAGE.SE:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "se.xml");
                        break;
                    case SW_LANGUAGE.BG:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "bg.xml");
                        break;
                    case SW_LANGUAGE.SI:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "si.xml");
                        break;
                    case SW_LANGUAGE.CZ:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "cz.xml");
                        break;
                    case SW_LANGUAGE.IR:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "ir.xml");
                        break;
                    case SW_LANGUAGE.ARB:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "arb.xml");
                        break;
                    case SW_LANGUAGE.GE:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "ge.xml");
                        break;
                    case SW_LANGUAGE.MK:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "mk.xml");
                        break;
                    case SW_LANGUAGE.EB:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "eb.xml");
                        break;
                    case SW_LANGUAGE.AL:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "al.xml");
                        break;
                    case SW_LANGUAGE.SK:
                        xelement = XElement.Load(PipeStatic.FOLDER_LANGUAGE_DIR + "sk.xml");
                        break;
                }
                // Only the root's direct child elements are read; deeper nesting is not scanned.
                foreach (XElement descendant in xelement.Elements())
                {
                    // An element missing either attribute throws on .Value before Add runs, so the
                    // inner catch skips just that element and the loop continues.
                    try
                    {
                        // The first occurrence of a name wins. For example, two elements named
                        // "_ok" keep the first text, and the second is only logged at Debug level.
                        if (!Dictionary.ContainsKey(descendant.Attribute("name").Value))
                        {
                            Dictionary.Add(descendant.Attribute("name").Value, descendant.Attribute("text").Value);
                        }
                        else
                        {
                            logger.Debug("Exists: " + descendant);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

       
      

       
        #endregion

        #region DEFINISCO I NODI
        /// <summary>
        /// Counts the non-null entries of Solution.Sensors. For example, a list of [sensor, null,
        /// sensor] gives 2.
        /// </summary>
        public int GET_Sensor_Number()
        {
            int value = 0;

            try
            {
                // A null Solution or Sensors list makes the loop throw; the catch logs it and the
                // count so far, 0, is returned.
                foreach (R_Sensor sensor in Solution.Sensors)
                {
                    if(sensor != null)
                    {
                        value++;
                    }
                }

            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }

            return value;
        }

        /// <summary>
        /// Returns the first non-null sensor whose i_tree_id equals guid, or null when none matches
        /// or the scan throws. Passing Guid.Empty gives the same result as GET_Sensor_Free.
        /// </summary>
        public R_Sensor GET_Sensor_by_GUID(Guid guid)
        {
            try
            {
                foreach (R_Sensor sensor in Solution.Sensors)
                {
                    if (sensor != null)
                    {
                        if (sensor.i_tree_id == guid)
                            return sensor;
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }

            return null;
        }

        /// <summary>
        /// Returns the first non-null sensor whose i_tree_id is Guid.Empty, the value this method
        /// treats as free, or null when there is none.
        /// </summary>
        public R_Sensor GET_Sensor_Free()
        {
            try
            {
                foreach (R_Sensor sensor in Solution.Sensors)
                {
                    if (sensor != null)
                    {
                        if (sensor.i_tree_id == Guid.Empty)
                            return sensor;
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
            return null;
        }


        /// <summary>
        /// Replaces Solution with a new R_Solution that has a new id, today's date and empty
        /// Sensors. CurrentSensor is left as it is.
        /// </summary>
        public void SET_CleanSolution()
        {
            try
            {
                Solution = new R_Solution();
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Appends a new sensor of the given type to the end of Solution.Sensors; a failure is only
        /// logged, and nothing is returned to the caller.
        /// </summary>
        public void SET_NewSensor(NodeType type)
        {
            try
            {
                R_Sensor sensor = new R_Sensor(type);
                Solution.Sensors.Add(sensor);
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }
        #endregion
    }
}
