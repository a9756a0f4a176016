using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.IO.Compression;
using System.IO.Ports;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml.Linq;
using devDept.Geometry;
using Newtonsoft.Json;
using NLog;
using static System.TimeZoneInfo;

namespace PipeStudio
{
    public class PipeFunction 
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// These are the keys GET_String has already reported as missing; access is guarded by
        /// locking the set itself.
        /// </summary>
        private static readonly HashSet<string> _missingKeys = new HashSet<string>();
        /// <summary>
        /// GET_String takes this lock while it fills an empty dictionary.
        /// </summary>
        private static readonly object _dictGate = new object();
        /// <summary>
        /// This array is shared by ToTempFolder, DeleteTempFolder, the import and export routines
        /// and ImportSolutions. [0] is the temp root that DeleteTempFolder removes; [1] is the
        /// folder inside it that holds the solution content. Each ToTempFolder call overwrites
        /// both, so only one import or export can use them at a time.
        /// </summary>
        private static string[] paths = new string[2];

        /// <summary>
        /// Dedicated JSON converter for number conversions.
        /// Converts numeric values from JSON files to integer type.
        /// </summary>
        public class DoubleToIntConverter : JsonConverter<int>
        {
            /// <summary>
            /// Writes the integer value to the JSON writer.
            /// </summary>
            public override void WriteJson(JsonWriter writer, int value, JsonSerializer serializer)
            {
                writer.WriteValue(value);
            }

            /// <summary>
            /// Reads a numeric value from the JSON reader and converts it to integer.
            /// </summary>
            public override int ReadJson(JsonReader reader, Type objectType, int existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                // Conversion from double (or other numeric type) to integer
                return Convert.ToInt32(reader.Value);
            }
        }

        /// <summary>
        /// Calculates the JSON serialization of the solution and updates PipeStatic.
        /// Used to track changes in the solution state.
        /// </summary>
        /// <param name="Start">If true, saves JSON as the starting state (JsonStart); otherwise, as the current state (JsonNow)</param>
        public static void CalculateJSONStart(bool Start)
        {
            // TypeNameHandling.All writes a "$type" on every object; the import reads with the
            // same settings and checks those names. NeedToBeSaved compares this text, so any
            // change that alters the serialized output counts as unsaved.
            string json = JsonConvert.SerializeObject(
                RAM_Globale.Instance.Solution,
                new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.All,
                    Culture = System.Globalization.CultureInfo.InvariantCulture,
                    MaxDepth = 2048
                }
            );

            if (Start)
                PipeStatic.JsonStart = json;
            else
                PipeStatic.JsonNow = json;
        }

        /// <summary>
        /// Checks if the current solution differs from the initial saved state.
        /// Returns true if there are unsaved changes in the solution.
        /// </summary>
        /// <returns>True if the solution has unsaved changes, false otherwise</returns>
        public static bool NeedToBeSaved()
        {
            try
            {
                PipeConn conn = new PipeConn();

                // Update the current JSON state
                CalculateJSONStart(false);

                // Compare with the initial state to determine if there are changes
                if (PipeStatic.JsonNow != PipeStatic.JsonStart)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                // Log error and assume changes are present for safety
                LogManager.GetCurrentClassLogger().Error(ex.Message);
                return true;
            }
        }

        public static List<IanaTimezoneTransition> GetUpcomingTimezoneTransitions(string tzId, int maxTransitions = 32)
        {
            return IanaTimezoneService.GetUpcomingTransitions(tzId, maxTransitions);
        }

        public static List<IanaTimezoneTransition> GetUpcomingTimezoneTransitions(ComboBox cmbTimeZone, int maxTransitions = 32)
        {
            // No ComboBox or no selection gives an empty list without any lookup.
            if (cmbTimeZone?.SelectedValue == null)
                return new List<IanaTimezoneTransition>();

            return GetUpcomingTimezoneTransitions(cmbTimeZone.SelectedValue.ToString(), maxTransitions);
        }

        /// <summary>
        /// Loads adjustment rules from the local time zone.
        /// Retrieves the rules for up to 16 years starting from the reference year.
        /// </summary>
        /// <param name="year">Reference year for filtering rules</param>
        /// <returns>List of timezone adjustment rules</returns>
        public static List<AdjustmentRule> GetTimeZoneList(int year)
        {
            TimeZoneInfo tzi = null;
            try
            {
                // The local zone is looked up again by its id; if the lookup throws, an empty list
                // is returned.
                tzi = TimeZoneInfo.FindSystemTimeZoneById(TimeZoneInfo.Local.Id);
            }
            catch (Exception)
            {
                // Local timezone not found, return empty list
            }

            return GetTimeZoneList(tzi, year);
        }

        /// <summary>
        /// Populates a ComboBox with all available system time zones.
        /// </summary>
        /// <param name="cb">ComboBox to populate with timezones</param>
        /// <param name="select">If true, adds a "Select" item at the beginning of the list</param>
        public static void RiempiTimeZone(ComboBox cb, bool select)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add();
            DataColumn dc1 = new DataColumn("Indice", typeof(string));
            DataColumn dc2 = new DataColumn("Descrizione", typeof(string));
            ds.Tables[0].Columns.Add(dc1);
            ds.Tables[0].Columns.Add(dc2);

            // Add "select" option if requested
            if (select)
            {
                // Indice is a string column, so this 0 is stored as "0", and the placeholder's
                // SelectedValue is "0".
                object[] r = { 0, GET_String("_Seleziona") };
                ds.Tables[0].Rows.Add(r);
            }

            // Populate timezone list from system
            foreach (TimeZoneInfo tzi in TimeZoneInfo.GetSystemTimeZones())
            {
                object[] r = { tzi.Id, tzi.DisplayName };
                ds.Tables[0].Rows.Add(r);
            }

            cb.DataSource = ds.Tables[0];
            cb.DisplayMember = "Descrizione";
            cb.ValueMember = "Indice";
        }

        /// <summary>
        /// Calculates the exact date for a floating transition rule.
        /// Converts a TransitionTime (week/day/month) to a concrete DateTime with year context.
        /// </summary>
        /// <param name="transitionTime">Transition rule (month, week, day of week, time)</param>
        /// <param name="year">Year for which to calculate the date</param>
        /// <returns>The calculated DateTime for the transition</returns>
        public static DateTime GetFloatingDateRuleDate(TransitionTime transitionTime, int year)
        {
            // Only Month, Week, DayOfWeek and TimeOfDay are read, so this is meant for floating
            // rules (IsFixedDateRule false). Week 5 stands for the last occurrence: the day of a
            // fifth occurrence is computed and moved back a week when it falls past the end of the
            // month.
            var c = System.Globalization.CultureInfo.CurrentCulture.Calendar;
            // This is the day of the month on which the requested week starts: week 1 gives 1,
            // week 2 gives 8, week 5 gives 29.
            int startDayOfWeek = (transitionTime.Week * 7) - 6;
            int firstDayOfWeek = (int)c.GetDayOfWeek(new DateTime(year, transitionTime.Month, 1));
            int targetDayOfWeek = (int)transitionTime.DayOfWeek;
            int dayOfWeek;

            // Worked, last Sunday of October 2024: Oct 1 is a Tuesday (2) and the target is Sunday
            // (0), so 29 + (7 - 2) + 0 = 34; 34 is more than 31, giving 27 October. Last Sunday of
            // March 2024: Mar 1 is a Friday (5), so 29 + 2 + 0 = 31, which fits.
            if (firstDayOfWeek <= targetDayOfWeek)
                dayOfWeek = startDayOfWeek + (targetDayOfWeek - firstDayOfWeek);
            else
                dayOfWeek = startDayOfWeek + ((7 - firstDayOfWeek) + targetDayOfWeek);

            if (dayOfWeek > c.GetDaysInMonth(year, transitionTime.Month))
                dayOfWeek -= 7;

            // Milliseconds of TimeOfDay are dropped, and the result has DateTimeKind.Unspecified.
            return new DateTime(year, transitionTime.Month, dayOfWeek, transitionTime.TimeOfDay.Hour, transitionTime.TimeOfDay.Minute, transitionTime.TimeOfDay.Second);
        }

        /// <summary>
        /// Loads adjustment rules from the time zone currently selected in a ComboBox.
        /// </summary>
        /// <param name="cmbTimeZone">ComboBox containing the selected timezone</param>
        /// <param name="year">Reference year for filtering rules</param>
        /// <returns>List of timezone adjustment rules</returns>
        public static List<AdjustmentRule> GetTimeZoneList(ComboBox cmbTimeZone, int year)
        {
            TimeZoneInfo tzi = null;

            try
            {
                // The "Select" row from RiempiTimeZone has the value "0", which is not a zone id.
                // The lookup throws, tzi stays null, and the result is an empty list.
                if (cmbTimeZone?.SelectedValue != null)
                {
                    tzi = TimeZoneInfo.FindSystemTimeZoneById(cmbTimeZone.SelectedValue.ToString());
                }
            }
            catch (Exception)
            {
                // Selected timezone not found, return empty list
            }

            return GetTimeZoneList(tzi, year);
        }

        /// <summary>
        /// Extracts adjustment rules from a TimeZoneInfo object.
        /// Filters rules starting from the specified year, progressing forwards.
        /// </summary>
        /// <param name="tzi">TimeZoneInfo object (can be null)</param>
        /// <param name="year">Reference year for filtering</param>
        /// <returns>List of relevant timezone adjustment rules</returns>
        private static List<AdjustmentRule> GetTimeZoneList(TimeZoneInfo tzi, int year)
        {
            List<AdjustmentRule> provList = new List<AdjustmentRule>();

            if (tzi == null)
                return provList;

            try
            {
                // There is one lookup per year, from year to year + 15, and FirstOrDefault takes
                // the first matching rule in GetAdjustmentRules order.
                AdjustmentRule[] a = tzi.GetAdjustmentRules();
                // Extract rules for the specified year and the following ones
                for (int i = 0; i < 16; i++)
                {
                    // A rule spanning several years is added once for each year it covers, and
                    // years with no rule add nothing. List positions therefore do not map to year
                    // offsets.
                    var x = a.FirstOrDefault(rule => rule.DateStart.Year <= (year + i) && rule.DateEnd.Year >= (year + i));

                    // Add found rule if present
                    if (x != null)
                        provList.Add(x);
                }
            }
            catch (Exception)
            {
                // Ignore errors during rule extraction
            }

            return provList;
        }

        /// <summary>
        /// Creates a ZIP file containing the specified file.
        /// Compresses the file using the optimal compression level.
        /// </summary>
        /// <param name="filePath">Path of the file to compress</param>
        /// <param name="zipPath">Destination path of the generated ZIP file</param>
        public static void CreateZipFromFile(string filePath, string zipPath)
        {
            // The existence check comes before the FileStream, so a missing source leaves any
            // existing zip untouched; the exception is only logged.
            try
            {
                // Check if the source file exists
                if (!File.Exists(filePath))
                    throw new FileNotFoundException("Il file specificato non esiste.", filePath);

                // Create the ZIP file and add the file to the archive
                using (FileStream zipStream = new FileStream(zipPath, FileMode.Create))
                {
                    // FileMode.Create has already emptied any zip at zipPath. The entry goes at
                    // the archive root under the file's name only, so the source folder is not
                    // stored.
                    using (System.IO.Compression.ZipArchive archive = new System.IO.Compression.ZipArchive(zipStream, System.IO.Compression.ZipArchiveMode.Create))
                    {
                        // Add the file to the archive root with optimal compression
                        archive.CreateEntryFromFile(filePath, Path.GetFileName(filePath), System.IO.Compression.CompressionLevel.Optimal);
                    }
                }

                Console.WriteLine("File compresso con successo!");
            }
            catch (Exception ex)
            {
                // Handle compression errors
                LogManager.GetCurrentClassLogger().Error(ex.Message);
            }
        }

        /// <summary>
        /// Initializes the application handling command line arguments.
        /// Loads a solution file if specified on the command line.
        /// </summary>
        /// <returns>True if the solution was loaded successfully, false otherwise</returns>
        public static Boolean Startup()
        {
            try
            {
                // args[0] is the executable path, so args[1] is the first user argument. The
                // extension test is case-sensitive, so ".IPS" is not loaded.
                string[] args = Environment.GetCommandLineArgs();

                // Check if an argument (solution file) exists and if it's valid
                if (args.Length > 1 && File.Exists(args[1]))
                {
                    string path = args[1];

                    // Verify the file is an Ips file and can be opened
                    if (Path.GetExtension(path) == ".ips")
                    {
                        // FileMode.Open without sharing fails if another process holds the file.
                        // The exception ends in the catch and Startup returns false.
                        FileStream test = File.Open(path, FileMode.Open);
                        if (test != null)
                        {
                            test.Close();
                            // Import and load the solution file
                            return ImportSolution(path, true, true);
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Retrieves a string value from the INI file.
        /// </summary>
        /// <param name="path">Full path to the INI file</param>
        /// <param name="section">INI section containing the key</param>
        /// <param name="key">Key to read from the INI file</param>
        /// <returns>String value of the key, or empty if not found</returns>
        public static string GET_STR_INIFILE(string path, string section, string key)
        {
            IniParser ini = new IniParser(path, true);
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            string ret = "";

            try
            {
                ret = ini.GetSetting(section, key);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// Retrieves a double value from the INI file.
        /// Tries invariant culture first, then current culture.
        /// </summary>
        /// <param name="path">Full path to the INI file</param>
        /// <param name="section">INI section containing the key</param>
        /// <param name="key">Key to read from the INI file</param>
        /// <returns>Double value of the key, or 0.0 if not found or not parseable</returns>
        public static double GET_DOUBLE_INIFILE(string path, string section, string key)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            // A missing key, unparseable text and any failure all give 0.0.
            double ret = 0.0;

            try
            {
                string raw = GET_STR_INIFILE(path, section, key);
                if (String.IsNullOrWhiteSpace(raw))
                    return 0.0;

                raw = raw.Trim();

                // Invariant culture is tried first, so "1.5" reads as 1.5 on any machine.
                // NumberStyles.Float has no thousands separator, so "1,5" fails here and parses as
                // 1.5 under a comma-decimal current culture.
                if (double.TryParse(raw, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double parsedInv))
                    return parsedInv;

                if (double.TryParse(raw, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out double parsedCur))
                    return parsedCur;

                // Last resort: normalize decimal separator and retry both cultures.
                if (raw.Contains(",") && !raw.Contains("."))
                    raw = raw.Replace(',', '.');
                else if (raw.Contains(".") && !raw.Contains(","))
                    raw = raw.Replace('.', ',');

                // This is reached when neither culture accepted the raw text. For example, "1,5"
                // on a dot-decimal machine was rewritten to "1.5" and parses here. Text with both
                // separators, such as "1.234,5", is not rewritten; it ends as 0 with the error
                // logged.
                if (double.TryParse(raw, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double parsedInvNorm))
                    return parsedInvNorm;

                if (double.TryParse(raw, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out double parsedCurNorm))
                    return parsedCurNorm;

                logger.Error("GET_DOUBLE_INIFILE: valore non numerico. [" + section + ":" + key + "]='" + raw + "' in '" + path + "'");
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// A blank or missing key returns defaultValue without logging; only text that is neither a
        /// number nor a member name is logged.
        /// </summary>
        public static TEnum GET_ENUM_INIFILE<TEnum>(string path, string section, string key, TEnum defaultValue) where TEnum : struct
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            string raw = GET_STR_INIFILE(path, section, key);

            if (String.IsNullOrWhiteSpace(raw))
                return defaultValue;

            raw = raw.Trim();

            // Supports legacy numeric INI values as well as named enum values.
            if (int.TryParse(raw, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out int numericInv) ||
                int.TryParse(raw, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.CurrentCulture, out numericInv))
            {
                // Enum.ToObject does not check for a defined member, so "7" gives (TEnum)7 even if
                // no member has that value. It throws ArgumentException if TEnum is not an enum.
                return (TEnum)Enum.ToObject(typeof(TEnum), numericInv);
            }

            // The match is case-insensitive. For a flags enum a comma list such as "A, B" also
            // parses.
            if (Enum.TryParse<TEnum>(raw, true, out TEnum parsedEnum))
                return parsedEnum;

            logger.Error("GET_ENUM_INIFILE: valore non valido. [" + section + ":" + key + "]='" + raw + "' in '" + path + "'");
            return defaultValue;
        }

        /// <summary>
        /// Retrieves an integer value from the INI file.
        /// Converts the string value to integer using invariant culture.
        /// </summary>
        /// <param name="path">Full path to the INI file</param>
        /// <param name="section">INI section containing the key</param>
        /// <param name="key">Key to read from the INI file</param>
        /// <returns>Integer value of the key, or 0 if not found or conversion failed</returns>
        public static int GET_INT_INIFILE(string path, string section, string key)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            int ret = 0;

            string s = GET_STR_INIFILE(path, section, key);
            try
            {
                // The empty text from a missing key throws FormatException, which is logged, and 0
                // is returned. Decimal text such as "1.5" fails the same way.
                ret = Convert.ToInt32(s, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// Retrieves an array of strings from the INI file with pipe (|) separation.
        /// Splits the string retrieved from GET_STR_INIFILE using the pipe separator.
        /// </summary>
        /// <param name="path">Full path to the INI file</param>
        /// <param name="section">INI section containing the key</param>
        /// <param name="key">Key to read from the INI file</param>
        /// <returns>String array derived from the pipe-separated value, or null in case of error</returns>
        public static string[] GET_ARRAYSTR_INIFILE(string path, string section, string key)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();

            try
            {
                string ss = GET_STR_INIFILE(path, section, key);
                // Split never returns an empty array. A missing key gives [""], and "1|2|" gives
                // three items, the last one empty.
                string[] a = ss.Split(('|'));
                return a;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Retrieves an array of doubles from the INI file.
        /// First retrieves an array of strings from the INI file, then converts each string to a double.
        /// Uses invariant culture for all conversions to ensure consistency.
        /// </summary>
        /// <param name="path">Full path to the INI file</param>
        /// <param name="section">INI section containing the key</param>
        /// <param name="key">Key to read from the INI file</param>
        /// <returns>Array of doubles, or null in case of error</returns>
        public static double[] GET_ARRAYDOUBLE_INIFILE(string path, string section, string key)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();

            try
            {
                // Get array of strings from INI file
                string[] ss = GET_ARRAYSTR_INIFILE(path, section, key);
                double[] d = new double[ss.Length];

                // Convert each string to double using invariant culture
                for (int i = 0; i < ss.Length; i++)
                {
                    // One item that cannot be converted makes the whole result null. That includes
                    // the empty item from a missing key or from a trailing '|'.
                    d[i] = Convert.ToDouble(ss[i], System.Globalization.CultureInfo.InvariantCulture);
                }

                return d;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Removes from the specified file all lines starting at the given index.
        /// </summary>
        /// <param name="Line"></param>
        /// <param name="Path"></param>
        public static void File_DeleteLine(int Line, string Path)
        {
            var resultStringBuilder = new System.Text.StringBuilder();

            using (var reader = new StreamReader(Path))
            {
                for (var i = 0; !reader.EndOfStream; i++)
                {
                    if (i < Line)
                    {
                        using (var lineWriter = new StringWriter(resultStringBuilder))
                        {
                            lineWriter.WriteLine(reader.ReadLine());
                        }
                    }
                    else
                    {
                        //SKIPS LINE TO BE DELETED 
                        reader.ReadLine();
                    }

                }
            }

            // The writer opens only after the reader is disposed. Opening it on the same path
            // while the reader was still open would fail with a sharing violation.
            using (StreamWriter writer = new StreamWriter(Path))
            {
                writer.Write(resultStringBuilder.ToString());
            }
        }
        // Supported hash algorithm cache for file hashing
        public static class Algorithms
        {
            /// <summary>
            /// These instances are created once and shared by every caller. GetHashFromFile returns
            /// uppercase hex without dashes: 32 characters for MD5, 40 for SHA1 and 64 for SHA256.
            /// </summary>
            public static readonly HashAlgorithm MD5 = new MD5CryptoServiceProvider();
            public static readonly HashAlgorithm SHA1 = new SHA1Managed();
            public static readonly HashAlgorithm SHA256 = new SHA256Managed();
            public static readonly HashAlgorithm SHA384 = new SHA384Managed();
            public static readonly HashAlgorithm SHA512 = new SHA512Managed();
            public static readonly HashAlgorithm RIPEMD160 = new RIPEMD160Managed();
        }

        /// <summary>
        /// Computes the cryptographic hash of a file.
        /// Configurable with different hash algorithms (MD5, SHA1, SHA256, etc.).
        /// </summary>
        /// <param name="fileName">Full path of the file to hash</param>
        /// <param name="algorithm">Hash algorithm to use</param>
        /// <returns>Hash of the file formatted as a hexadecimal string</returns>
        public static string GetHashFromFile(string fileName, HashAlgorithm algorithm)
        {
            // Open file with optimized buffer for large files
            using (var stream = new BufferedStream(File.OpenRead(fileName), 100000))
            {
                // Compute hash and format as hex string (without dashes)
                return BitConverter.ToString(algorithm.ComputeHash(stream)).Replace("-", String.Empty);
            }
        }

        /// <summary>
        /// Downloads a file from an HTTP/HTTPS server and saves it locally.
        /// Uses HttpClient with 5:30 timeout and 500MB buffer.
        /// </summary>
        /// <param name="ftpSourceFilePath">HTTP/HTTPS URL of the file to download</param>
        /// <param name="localDestinationFilePath">Local path where to save the file</param>
        /// <returns>True if the download was successful, false on failure</returns>
        private static Boolean DownloadFile(string ftpSourceFilePath, string localDestinationFilePath)
        {
            bool result = false;
            try
            {
                // Configure HttpClient with timeout and buffer settings
                HttpClient Client = new HttpClient();
                // TimeSpan(0, 5, 30) is hours, minutes and seconds, giving 330 seconds for the
                // whole request.
                Client.Timeout = new TimeSpan(0, 5, 30);
                // GetAsync buffers the whole body, so a response over 500,000,000 bytes throws,
                // ends in the catch, and returns false.
                Client.MaxResponseContentBufferSize = 500000000;
                Uri Uri = new Uri(String.Format(ftpSourceFilePath));

                // Execute GET request and wait for completion
                var response = Client.GetAsync(Uri);
                while (!response.IsCompleted) { }
                // A server's error page (404 and the like) is no file.
                response.Result.EnsureSuccessStatusCode();

                // Read response stream
                var buffer = response.Result.Content.ReadAsStreamAsync();
                while (!buffer.IsCompleted) { }

                // Convert stream to byte array
                var l = new byte[buffer.Result.Length];
                buffer.Result.Read(l, 0, Convert.ToInt32(buffer.Result.Length));

                // Delete existing file if present
                if (File.Exists(localDestinationFilePath))
                {
                    File.Delete(localDestinationFilePath);
                }

                File.Delete(localDestinationFilePath);

                // Write file to disk
                BinaryWriter writer = new BinaryWriter(new FileStream(localDestinationFilePath, FileMode.Create));
                writer.Write(l);
                writer.Close();

                result = true;
            }
            catch (Exception err)
            {
                // Failures go to the console, not to NLog; the caller only sees false.
                Console.WriteLine(err.Message);
            }
            return result;
        }

        /// <summary>
        /// Extracts files from a ZIP archive to a specified directory.
        /// </summary>
        /// <param name="file">Full path of the ZIP file to extract</param>
        /// <param name="unZipTo">Destination folder for extraction</param>
        /// <returns>True if extraction was successful, false in case of error</returns>
        public static Boolean Unzip(string file, string unZipTo)
        {
            // ExtractToDirectory throws if a file it would write already exists, which is why
            // GET_SW_Update_File deletes the target folder first. Any failure, including a damaged
            // archive, returns false with nothing logged.
            try
            {
                // Extract ZIP to destination directory
                System.IO.Compression.ZipFile.ExtractToDirectory(file, unZipTo);
            }
            catch (Exception)
            {
                return false;
            }
            return true;  // Extraction completed successfully
        }

        /// <summary>
        /// Retrieves the last available version of the software from the remote update file.
        /// Downloads the update INI file and adds the local installation path.
        /// </summary>
        /// <returns>Version of the software available for update</returns>
        public static string GET_SW_Update_Version()
        {
            // Download INI file containing update info; without it the file left by an earlier
            // check (or none) would give a stale or empty version, so the check fails instead.
            if (!DownloadFile(PipeStatic.FILE_UPDATE_SOURCE, PipeStatic.FILE_UPDATE))
                throw new IOException("Update check failed: " + PipeStatic.FILE_UPDATE_SOURCE);

            // Open INI file, add installation path, and save
            IniParser ini = new IniParser(PipeStatic.FILE_UPDATE, true);
            // The download replaces this file on every check, so the install path is written again
            // each time before the version is read.
            ini.AddSetting("VERSION", "INSTALL_PATH", AppDomain.CurrentDomain.BaseDirectory + "\\");
            ini.SaveSettings();

            return GET_STR_INIFILE(PipeStatic.FILE_UPDATE, "VERSION", "LAST");
        }

        /// <summary>
        /// Downloads and extracts the update package related to the last software version.
        /// Verifies if the file already exists before downloading, and extracts it to the specified folder.
        /// </summary>
        /// <returns>Version file name (e.g., FA_UP_9_0_66) if extraction is successful, empty string otherwise</returns>
        public static string GET_SW_Update_File()
        {
            // Initialize logger for error management
            NLog.Logger logger = LogManager.GetCurrentClassLogger();

            // A failed version download throws out of GET_SW_Update_Version and ends in the catch
            // here as "". Version "9.0.66" gives "FA_UP_9_0_66", and that one name is used for the
            // remote zip, the local zip and the extraction folder.
            try
            {
                // Generate version file name by replacing dots with underscores
                string fileNAME = "FA_UP_" + GET_SW_Update_Version().Replace('.', '_');

                // Build remote source path and local destination paths
                string ftpSourceFilePath = PipeStatic.FOLDER_UPDATE_SOURCE + fileNAME + ".zip";
                // A local zip that already exists is used as it is, without downloading again. The
                // folder constants must end with separators, since the names are concatenated.
                string localDestinationFilePath = PipeStatic.FOLDER_UPDATE + fileNAME + ".zip";
                string localDestinationFolderPath = PipeStatic.FOLDER_UPDATE + fileNAME;

                // Download ZIP file if it doesn't already exist locally
                if (!File.Exists(localDestinationFilePath))
                {
                    // Check if download was successful
                    if (!DownloadFile(ftpSourceFilePath, localDestinationFilePath))
                    {
                        // Download failed, return empty string
                        return "";
                    }
                }

                // Delete destination folder if it already exists (clean up before extraction)
                if (Directory.Exists(localDestinationFolderPath))
                {
                    Directory.Delete(localDestinationFolderPath, true);  // true = recursive delete
                }

                // Attempt ZIP extraction
                if (Unzip(localDestinationFilePath, localDestinationFolderPath))
                {
                    // Extraction successful, return file name (e.g, FA_UP_9_0_66)
                    return fileNAME;
                }
                else
                {
                    // Extraction failed, return empty string
                    return "";
                }
            }
            catch (Exception ex)
            {
                // Log unexpected errors
                logger.Warn(ex);
                return "";
            }
        }

        /// <summary>
        /// Checks if a node (component) in the pipe tree is valid.
        /// Validations are performed based on node type and distance from the parent.
        /// </summary>
        /// <param name="tree">Pipe tree in which to validate the node</param>
        /// <param name="node">Node to validate</param>
        /// <returns>True if the node is valid, false otherwise</returns>
        public static bool GET_Node_Validation(T_PipeTree tree, T_PipeNode node)
        {
            // Node types other than these four always pass.
            switch (node.TYPE)
            {
                // MANUAL_HOLE and T_FITTING nodes require minimum distance from parent
                case PipeEnum.NodeType.N_MANUAL_HOLE:
                    // pn_Manual is the parent, and node.next must have an element 0. Below, the
                    // 0.1 m threshold is chosen by the type of the parent's parent, and for the
                    // next segment by the node after next, not by the neighbours themselves.
                    T_PipeNode pn_Manual = tree.GET_Parent_Node(node.ID);
                    T_PipeNode pn_NEXT = node.next[0];

                    // If parent and next node exist, verify minimum distance
                    if (pn_Manual != null && pn_NEXT != null)
                    {
                        // If parent is a hole, minimum distance is 0.1 m, otherwise 0.25 m
                        double DISTANCE_Manual = tree.GET_Parent_Node(pn_Manual.ID) is T_Hole ? 0.1 : 0.25;

                        // If child is a hole, minimum distance is 0.1 m, otherwise 0.25 m
                        double DISTANCE_NEXT = pn_NEXT.next[0] is T_Hole ? 0.1 : 0.25;

                        pn_Manual.GET_NODE_LENGTH(0);
                        pn_NEXT.GET_NODE_LENGTH(0);

                        // Conditions must be met: no FILTER or TRAP in subtree and distances must be respected
                        return tree.GET_Node_Preorder_List(node).FindAll(x => x.TYPE == PipeEnum.NodeType.N_FILTER || x.TYPE == PipeEnum.NodeType.N_TRAP).Count == 0 &&
                               pn_Manual.GET_NODE_LENGTH(0) >= DISTANCE_Manual && pn_NEXT.GET_NODE_LENGTH(0) >= DISTANCE_NEXT;
                    }

                    // If no parent or child, verify no FILTER or TRAP in subtree
                    else
                    {
                        return tree.GET_Node_Preorder_List(node).FindAll(x => x.TYPE == PipeEnum.NodeType.N_FILTER || x.TYPE == PipeEnum.NodeType.N_TRAP).Count == 0;
                    }

                // T_FITTING nodes require minimum distance from parent
                case PipeEnum.NodeType.N_FITTING_T:
                    // The subtree rule is the same as for the manual hole, with a flat 0.25 m for
                    // both neighbouring segments; lengths equal to the limit pass.
                    pn_Manual = tree.GET_Parent_Node(node.ID);
                    pn_NEXT = node.next[0];

                    // If parent and child exist, verify minimum distance of 0.25 m
                    if (pn_Manual != null && pn_NEXT != null)
                    {
                        return tree.GET_Node_Preorder_List(node).FindAll(x => x.TYPE == PipeEnum.NodeType.N_FILTER || x.TYPE == PipeEnum.NodeType.N_TRAP).Count == 0 &&
                               pn_Manual.GET_NODE_LENGTH(0) >= 0.25 && pn_NEXT.GET_NODE_LENGTH(0) >= 0.25;
                    }

                    // If no parent or child, verify no FILTER or TRAP in subtree
                    else
                    {
                        return tree.GET_Node_Preorder_List(node).FindAll(x => x.TYPE == PipeEnum.NodeType.N_FILTER || x.TYPE == PipeEnum.NodeType.N_TRAP).Count == 0;
                    }

                // CAP and TEST_CAP nodes can be configured only once
                case PipeEnum.NodeType.N_END_CAP:
                // The count adds same-type ancestors to the node's preorder list, and a total
                // above 1 fails. The 2 limit is measured from the root in Real mode and is strict,
                // so a distance of exactly 2 fails.
                case PipeEnum.NodeType.N_TEST_CAP:
                    // No manual hole or T fitting among the parents, distance from root below 2 m, at most one cap of the same type in parents and subtree
                    return tree.GET_Parent_List(node).FindAll(x => x.TYPE == PipeEnum.NodeType.N_MANUAL_HOLE || x.TYPE == PipeEnum.NodeType.N_FITTING_T).Count == 0 &&
                                                          tree.GET_Distance_Node_To_Node(tree.root, node, PipeEnum.TreeMeasureMode.Real) < 2 &&
                                                          !(tree.GET_Parent_List(node).FindAll(x => x.TYPE == node.TYPE).Count + tree.GET_Node_Preorder_List(node).FindAll(x => x.TYPE == node.TYPE).Count > 1);

                // Other nodes are always valid
                default:
                    return true;
            }
        }

        /// <summary>
        /// Retrieves the translation of a key from the current dictionary.
        /// </summary>
        /// <param name="key">Key to translate.</param>
        /// <returns>Translated string if present in dictionary, otherwise returns the original key.</returns>
        public static string GET_String(string key)
        {
            // Null, empty or whitespace keys are returned as they are, without a lookup.
            if (String.IsNullOrWhiteSpace(key))
                return key;

            try
            {
                var dictionary = RAM_Globale.Instance.Dictionary;
                // This is a double check. The unlocked test keeps the usual path lock-free, and
                // the repeat under _dictGate lets only one thread call RiempiTraduction while the
                // dictionary is empty. A dictionary that is still empty after filling is refilled
                // on every call.
                if (dictionary == null || dictionary.Count == 0)
                {
                    lock (_dictGate)
                    {
                        dictionary = RAM_Globale.Instance.Dictionary;
                        if (dictionary == null || dictionary.Count == 0)
                        {
                            RAM_Globale.Instance.RiempiTraduction();
                            dictionary = RAM_Globale.Instance.Dictionary;
                        }
                    }
                }

                if (dictionary != null && dictionary.TryGetValue(key, out var direct) && !string.IsNullOrWhiteSpace(direct))
                    return direct;

                // Worked: "_Nome:" with only "_Nome" in the dictionary returns that translation
                // plus ":". A blank translation counts as missing.
                if (key.EndsWith(":"))
                {
                    var withoutColon = key.Substring(0, key.Length - 1);
                    if (dictionary != null && dictionary.TryGetValue(withoutColon, out var translatedWithoutColon) && !string.IsNullOrWhiteSpace(translatedWithoutColon))
                        return translatedWithoutColon + ":";
                }

                // HashSet.Add returns false for a key already seen, so each missing key is logged
                // once per process. The lock is needed because HashSet allows no concurrent
                // writers.
                lock (_missingKeys)
                {
                    if (_missingKeys.Add(key))
                        _logger.Warn(key + " => NOT EXIST IN DICTIONARY");
                }

                return key;
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, key + " => GET_String failed");
                return key;
            }
        }

        /// <summary>
        /// Retrieves all the controls of the specified control recursively.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public static List<Control> GET_AllControls(Control control)
        {
            var controls = control.Controls.Cast<Control>();

            // The order is each direct child's whole subtree first, then the direct children
            // themselves after all subtrees. The recursion goes as deep as the controls are
            // nested.
            return controls.SelectMany(ctrl => GET_AllControls(ctrl)).Concat(controls).ToList();
        }

        /// <summary>
        /// Sets the translation for a specific control.
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="trad"></param>
        /// <returns></returns>
        public static int SET_TraductionToControl(Control ctrl, Dictionary<string, string> trad)
        {
            Logger logger = LogManager.GetCurrentClassLogger();
            int ret = 0;
            try
            {
                // The current text is the lookup key and is replaced by its translation. Running
                // this twice therefore looks up the translated text the second time; a text that
                // is not a key is logged once as missing and left unchanged.
                if (ctrl.Text != "")
                    ctrl.Text = GET_String(ctrl.Text);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// Apply traduction to all the controls of the interface.
        /// </summary>
        /// <param name="ctrls"></param>
        /// <param name="trad"></param>
        /// <returns></returns>
        public static int SET_TraductionToControlList(List<Control> ctrls, Dictionary<string, string> trad)
        {
            Logger logger = LogManager.GetCurrentClassLogger();
            int ret = 0;

            foreach (Control ctrl in ctrls)
            {
                try
                {
                    ret += SET_TraductionToControl(ctrl, trad);
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                }
            }
            return ret;
        }

        /// <summary>
        /// Sets translations for ContextMenuStrip items.
        /// Iterates through menu items and applies translations for keys starting with "_".
        /// </summary>
        /// <param name="cmb">ContextMenuStrip containing the items to translate</param>
        /// <param name="trad">Dictionary of translations</param>
        /// <returns>Always returns 0</returns>
        public static int SET_TraductionToControl(ContextMenuStrip cmb, Dictionary<string, string> trad)
        {
            Logger logger = LogManager.GetCurrentClassLogger();
            int ret = 0;

            // Iterates items without nested submenus
            foreach (ToolStripItem item in cmb.Items)
            {
                try
                {
                    string s = item.Text;

                    // Only translates if the string is non-empty
                    if (!String.IsNullOrWhiteSpace(s))
                    {
                        // Only translates keys starting with "_" if present in the dictionary
                        if (s[0].ToString() == "_" && trad.ContainsKey(s))
                            item.Text = trad[s];
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex.Message);
                }
            }

            return ret;
        }

        /// <summary>
        /// Formats a version string by converting each character into the version number format.
        /// Inserts dots between each character to create a standard format (e.g. "821" -> "8.2.1").
        /// </summary>
        /// <param name="version">Firmware version as a numeric string (e.g. "821" for version 8.2.1)</param>
        /// <returns>String formatted as a version number (e.g. "8.2.1")</returns>
        public static string GET_FirmwareFromString(string version)
        {
            string v = "";
            string s = version;

            // Iterates through each character and adds it separated by dots
            for (int i = 0; i < s.Length; ++i)
                v += s[i] + ".";

            // Removes the final dot (trailing character)
            return v.Substring(0, v.Length - 1);
        }

        /// <summary>
        /// Calculates the number of packages needed based on component length and packaging type.
        /// Different component types have different packaging sizes (measured in meters or pieces).
        /// </summary>
        /// <param name="type">Component type (NodeType)</param>
        /// <param name="I_Component_Length">Component length in meters (or pieces depending on type)</param>
        /// <param name="pack_size">Number of components per package</param>
        /// <returns>Number of packages needed (0 if type is HOLE)</returns>
        public static int GET_Pack(PipeEnum.NodeType type, double I_Component_Length, int pack_size)
        {
            // pack_size must not be 0, because integer division by zero throws
            // DivideByZeroException. Every linear case is a ceiling division: length 25 with
            // pack_size 10 gives 2 + 1 = 3, and 20 gives 2. The whole part is truncated, but the
            // remainder test uses the full double, so 20.5 gives 2 + 1 = 3.
            int pack = 0;
            switch (type)
            {
                // PVC pipe: divides total length by (pack_size * 3) to calculate packages
                case PipeEnum.NodeType.N_PVC_PIPE:
                    // PVC counts pack_size * 3 per package. Length 10 with pack_size 2 gives 10 /
                    // 6 = 1, remainder 4, so 2 packages.
                    pack = (((int)I_Component_Length) / (pack_size * 3)) + (((I_Component_Length % (pack_size * 3)) > 0) ? 1 : 0);
                    break;

                // Flexible pipe: divides total length by pack_size
                case PipeEnum.NodeType.N_FLEX_PIPE:
                    pack = (((int)I_Component_Length) / pack_size) + (((I_Component_Length % pack_size) > 0) ? 1 : 0);
                    break;

                // Flexible cap: direct conversion to integer
                case PipeEnum.NodeType.N_FLEX_CAP:
                    // Here the length is taken as a piece count, and fractions are truncated.
                    pack = (int)I_Component_Length;
                    break;

                // FA100 sensor: direct conversion to integer
                case PipeEnum.NodeType.N_SENSOR_FA100:
                    pack = (int)I_Component_Length;
                    break;

                // 45 degree elbow: linear packing
                case PipeEnum.NodeType.A_ELBOW_45:
                    pack = (((int)I_Component_Length) / pack_size) + (((I_Component_Length % pack_size) > 0) ? 1 : 0);
                    break;

                // 90 degree elbow: linear packing
                case PipeEnum.NodeType.N_ELBOW_90:
                    pack = (((int)I_Component_Length) / pack_size) + (((I_Component_Length % pack_size) > 0) ? 1 : 0);
                    break;

                // T fitting: linear packing
                case PipeEnum.NodeType.N_FITTING_T:
                    pack = (((int)I_Component_Length) / pack_size) + (((I_Component_Length % pack_size) > 0) ? 1 : 0);
                    break;

                // End cap: linear packing
                case PipeEnum.NodeType.N_END_CAP:
                    pack = (((int)I_Component_Length) / pack_size) + (((I_Component_Length % pack_size) > 0) ? 1 : 0);
                    break;

                // Test cap: linear packing
                case PipeEnum.NodeType.N_TEST_CAP:
                    pack = (((int)I_Component_Length) / pack_size) + (((I_Component_Length % pack_size) > 0) ? 1 : 0);
                    break;

                // Clip: linear packing
                case PipeEnum.NodeType.A_CLIP:
                    pack = (((int)I_Component_Length) / pack_size) + (((I_Component_Length % pack_size) > 0) ? 1 : 0);
                    break;

                // Joint: linear packing
                case PipeEnum.NodeType.A_JOINT:
                    pack = (((int)I_Component_Length) / pack_size) + (((I_Component_Length % pack_size) > 0) ? 1 : 0);
                    break;

                // Label: maximum 1 package
                case PipeEnum.NodeType.A_LABELS:
                    // This gives 1 when the truncated length is below pack_size and 0 otherwise.
                    // With pack_size 10, length 5 gives 1 and length 12 gives 0.
                    pack = ((int)I_Component_Length) / pack_size < 1 ? 1 : 0;
                    break;

                // Hole: no package associated
                case PipeEnum.NodeType.N_MANUAL_HOLE:
                    break;

                // Other types: linear packing
                default:
                    pack = (((int)I_Component_Length) / pack_size) + (((I_Component_Length % pack_size) > 0) ? 1 : 0);
                    break;
            }

            return pack;
        }

        /// <summary>
        /// Converts a 16-bit unsigned integer into a boolean array.
        /// Each bit in the number corresponds to an element in the boolean array.
        /// </summary>
        /// <param name="b">16-bit unsigned integer to convert</param>
        /// <returns>Boolean array of size 16 representing the bits of the number</returns>
        public static bool[] ConvertByteToBoolArray(UInt16 b)
        {
            // Index 0 is the least significant bit, so 0x0005 gives [true, false, true, false,
            // ...].
            bool[] result = new bool[16];

            // Iterates through 16 bits and sets the corresponding boolean value
            for (int i = 0; i < 16; i++)
            {
                result[i] = (b & (1 << i)) != 0;
            }
            return result;
        }

        /// <summary>
        /// Counts the number of bits set to 0 in the first 8 bits of a 16-bit integer.
        /// </summary>
        /// <param name="b">16-bit unsigned integer</param>
        /// <returns>Number of bits set to 0 out of the first 8 bits</returns>
        public static int CountByteTrue(UInt16 b)
        {
            // Only bits 0 to 7 are read, and zeros are counted: 0x00F0 gives 4, 0xFF00 gives 8,
            // and 0x00FF gives 0.
            int result = 0;

            // Iterates through the first 8 bits
            for (int i = 0; i < 8; i++)
            {
                result = ((b & (1 << i)) == 0) ? result + 1 : result;
            }

            return result;
        }

        /// <summary>
        /// Converts an ADC value to actual voltage depending on the hardware configuration.
        /// Calculation changes based on I/O type and pullup.
        /// </summary>
        /// <param name="ADC">ADC digital value from the hardware</param>
        /// <param name="isIO">True if the value comes from an I/O signal, false if from the ADC sensor</param>
        /// <param name="pullup">I/O pullup type (24V or Ground)</param>
        /// <returns>Voltage value in volts</returns>
        public static double GetVoltFromADC(double ADC, Boolean isIO, PipeEnum.HW_PullUp pullup)
        {
            // I/O pulled up to 24V: the ADC is read through a divider (9.15 ratio)
            if (isIO && pullup == PipeEnum.HW_PullUp.v24)
            {
                // Worked: ADC 65535 gives about 30.2 V, ADC 32768 about 15.1 V, and ADC 0 gives 0
                // V.
                return (((ADC * 5.035477225909819E-05)) * 9.15);
            }
            // I/O pulled to ground: connection through resistance
            else if (isIO && pullup == PipeEnum.HW_PullUp.Ground)
            {
                // This is linear with an offset. ADC 10922.505 gives 0 V and ADC 30185.832 gives
                // 1.0 V; readings below the offset give negative volts.
                return ((ADC - 10922.505) / 19263.327);
            }
            // ADC sensor: direct conversion with 3.3V reference and 133/15 divider
            else
            {
                // Worked: ADC 65535 gives 3.3 * 133 / 15, about 29.26 V; ADC 32768 gives about
                // 14.63 V.
                return (((ADC * 3.3 * ((133))) / 15) / ((65535)));
            }
        }

        /// <summary>
        /// Converts an ADC value to an Ohm resistance using the ADC-Ohm formula.
        /// Calculates resistance based on hardware calibration curves.
        /// </summary>
        /// <param name="adc">ADC digital value</param>
        /// <returns>Resistance in Ohms (0 if the result is anomalous)</returns>
        public static int GetOhmFromADC(double adc)
        {
            // This is the inverse of GetADCFromOhm. With x = adc / DIVISORE - 0.56, solving x =
            // 2.24 * R / (R + 4080) for R gives the return line. Worked: R 4080 gives ADC 33363,
            // then x is about 1.12, then R is about 4080.
            double DIVISORE = 19859.09090909091;

            double x = (adc / DIVISORE) - 0.56;

            // x reaches 2.24 only as R grows without limit, at an ADC of about 55605; there the
            // formula divides by zero, so 0 is returned. Readings above about 55605 or below about
            // 11121 give a negative result. Results outside the Int32 range make Convert.ToInt32
            // throw OverflowException.
            if (Math.Abs((x - 2.24)) < 1e-09)
            {
                return 0;
            }
            return Convert.ToInt32(-4080 * x / (x - 2.24));
        }

        /// <summary>
        /// Converts a voltage value from the sensor to an ADC value.
        /// This method is particularly used to send setup parameters to the FA300 and 500 sensors.
        /// </summary>
        /// <param name="volt">Voltage value in volts</param>
        /// <returns>Corresponding ADC value</returns>
        public static int GetADCFromVolt(double volt)
        {
            // Worked: 1.0 V gives (0.97 + 0.55) * 19859.09, about 30185.8, which becomes 30186.
            // Convert.ToInt32 rounds to nearest, with halves to even.
            return Convert.ToInt32((((0.97 * volt) + 0.55) * 19859.09090909091));
        }

        /// <summary>
        /// Converts an Ohm resistance value to an ADC value.
        /// This method is particularly used to send setup parameters to the FA300 and 500 sensors.
        /// </summary>
        /// <param name="R">Resistance value in Ohms</param>
        /// <returns>Corresponding ADC value</returns>
        public static int GetADCFromOhm(double R)
        {
            double DIVISORE = 19859.09090909091;

            // Worked: R 0 gives 0.56 * 19859.09, about 11121; R 4080 gives 1.68 * 19859.09, about
            // 33363. As R grows the value approaches 2.8 * DIVISORE, about 55605, without reaching
            // it.
            return Convert.ToInt32((((R * 2.24) / (R + 4080)) + 0.56) * DIVISORE);
        }

        /// <summary>
        /// Populates a ComboBox with the available events from the HW_Event enumeration.
        /// Includes both value and localized display label of each event.
        /// </summary>
        /// <param name="cb">ComboBox to populate</param>
        public static void RiempiComboEvent(ComboBox cb)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            DataSet ds = new DataSet();
            ds.Tables.Add();
            DataColumn dc1 = new DataColumn("Indice", typeof(Enum));
            DataColumn dc2 = new DataColumn("Label", typeof(string));
            ds.Tables[0].Columns.Add(dc1);
            ds.Tables[0].Columns.Add(dc2);

            try
            {
                int i = 0;
                foreach (PipeEnum.HW_Event r in Enum.GetValues(typeof(PipeEnum.HW_Event)))
                {
                    // A value missing from EventString throws KeyNotFoundException. Rows added
                    // before it stay, and the rest are left out.
                    object[] righe = { r, PipeStatic.EventString[r] };
                    ds.Tables[0].Rows.Add(righe);
                    i++;
                }
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }

            cb.DataSource = ds.Tables[0];
            // This sits outside the try, so if no row was added, SelectedIndex = 0 throws
            // ArgumentOutOfRangeException. The same holds for every RiempiCombo method built this
            // way.
            cb.SelectedIndex = 0;
            cb.DisplayMember = "Label";
            cb.ValueMember = "Indice";
        }

        /// <summary>
        /// Populates a ComboBox with the available languages for translation.
        /// Includes both value and localized language label.
        /// </summary>
        /// <param name="cb">ComboBox to populate</param>
        public static void RiempiComboSWLanguages(ComboBox cb)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            DataSet ds = new DataSet();
            ds.Tables.Add();
            DataColumn dc1 = new DataColumn("Indice", typeof(Enum));
            DataColumn dc2 = new DataColumn("Label", typeof(string));
            ds.Tables[0].Columns.Add(dc1);
            ds.Tables[0].Columns.Add(dc2);

            try
            {
                int i = 0;
                foreach (PipeEnum.SW_LANGUAGE r in Enum.GetValues(typeof(PipeEnum.SW_LANGUAGE)))
                {
                    object[] righe = { r, PipeStatic.LanguageString[r] };
                    ds.Tables[0].Rows.Add(righe);
                    i++;
                }
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }

            cb.DataSource = ds.Tables[0];
            cb.SelectedIndex = 0;
            cb.DisplayMember = "Label";
            cb.ValueMember = "Indice";
        }

        /// <summary>
        /// Populates a ComboBox with reference options (pull-up).
        /// Includes available references for I/O configuration.
        /// </summary>
        /// <param name="cb">ComboBox to populate</param>
        public static void RiempiComboReference(ComboBox cb)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            DataSet ds = new DataSet();
            ds.Tables.Add();
            DataColumn dc1 = new DataColumn("Indice", typeof(Enum));
            DataColumn dc2 = new DataColumn("Label", typeof(string));
            ds.Tables[0].Columns.Add(dc1);
            ds.Tables[0].Columns.Add(dc2);

            try
            {
                int i = 0;
                foreach (PipeEnum.HW_PullUp r in Enum.GetValues(typeof(PipeEnum.HW_PullUp)))
                {
                    object[] righe = { r, PipeStatic.PullupString[r] };
                    ds.Tables[0].Rows.Add(righe);
                    i++;
                }
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }

            cb.DataSource = ds.Tables[0];
            cb.SelectedIndex = 0;
            cb.DisplayMember = "Label";
            cb.ValueMember = "Indice";
        }

        /// <summary>
        /// Populates a ComboBox with available detector models.
        /// </summary>
        /// <param name="cb">ComboBox to populate</param>
        public static void RiempiComboDetector(ComboBox cb)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            DataSet ds = new DataSet();
            ds.Tables.Add();
            DataColumn dc1 = new DataColumn("Indice", typeof(Enum));
            DataColumn dc2 = new DataColumn("Label", typeof(string));
            ds.Tables[0].Columns.Add(dc1);
            ds.Tables[0].Columns.Add(dc2);

            try
            {
                int i = 0;
                foreach (PipeEnum.HW_Detector r in Enum.GetValues(typeof(PipeEnum.HW_Detector)))
                {
                    object[] righe = { r, PipeStatic.DetectorString[r] };
                    ds.Tables[0].Rows.Add(righe);
                    i++;
                }
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }

            cb.DataSource = ds.Tables[0];
            cb.SelectedIndex = 0;
            cb.DisplayMember = "Label";
            cb.ValueMember = "Indice";
        }

        /// <summary>
        /// Populates a ComboBox with available relay options for a sensor.
        /// Includes the configured relays for the specific sensor.
        /// </summary>
        /// <param name="cb">ComboBox to populate</param>
        /// <param name="sens">Sensor from which to obtain configured relays</param>
        public static void RiempiComboRelay(ComboBox cb, R_Sensor sens)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            DataSet ds = new DataSet();
            ds.Tables.Add();
            DataColumn dc1 = new DataColumn("Indice", typeof(Enum));
            DataColumn dc2 = new DataColumn("Label", typeof(string));
            ds.Tables[0].Columns.Add(dc1);
            ds.Tables[0].Columns.Add(dc2);

            try
            {
                int i = 0;
                // i walks sens.i_rele in enum order, so i_rele needs at least as many entries as
                // HW_Relay has values. A shorter list, or a null sens, throws, and the remaining
                // relays are left out.
                foreach (PipeEnum.HW_Relay r in Enum.GetValues(typeof(PipeEnum.HW_Relay)))
                {
                    // Uses the sensor's relay label, not necessarily the enum name
                    object[] righe = { r, sens.i_rele[i].s_label };
                    ds.Tables[0].Rows.Add(righe);
                    i++;
                }
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }

            cb.DataSource = ds.Tables[0];
            cb.SelectedIndex = 0;
            cb.DisplayMember = "Label";
            cb.ValueMember = "Indice";
        }

        /// <summary>
        /// Populates a ComboBox with available logical operators.
        /// </summary>
        /// <param name="cb">ComboBox to populate</param>
        public static void RiempiComboOperator(ComboBox cb)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            DataSet ds = new DataSet();
            ds.Tables.Add();
            DataColumn dc1 = new DataColumn("Indice", typeof(Enum));
            DataColumn dc2 = new DataColumn("Label", typeof(string));
            ds.Tables[0].Columns.Add(dc1);
            ds.Tables[0].Columns.Add(dc2);

            try
            {
                int i = 0;
                foreach (PipeEnum.HW_Operator r in Enum.GetValues(typeof(PipeEnum.HW_Operator)))
                {
                    object[] righe = { r, PipeStatic.OperatorString[r] };
                    ds.Tables[0].Rows.Add(righe);
                    i++;
                }
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }

            cb.DataSource = ds.Tables[0];
            cb.SelectedIndex = 0;
            cb.DisplayMember = "Label";
            cb.ValueMember = "Indice";
        }

        /// <summary>
        /// Calculates the balance percentage required for a given pipe configuration.
        /// Based on the number of holes, sensor sensitivity, and detector class.
        /// </summary>
        /// <param name="holes">Number of tested holes</param>
        /// <param name="t_class">Detector class (A, B, or C)</param>
        /// <returns>Balancing percentage required (rounded to 1 decimal digit)</returns>
        public static double GET_BALANCE(int holes, PipeEnum.HW_DetClass t_class)
        {
            // Zero or one hole, or more than MAXHOLENUMBER, keeps MINBALANCING.
            U_TreeParams tp_i_temp = new U_TreeParams(t_class);
            double balancing = tp_i_temp.MINBALANCING;

            // If holes are valid, calculate dynamic balancing percentage
            if (holes > 1 && holes <= tp_i_temp.MAXHOLENUMBER)
            {
                // 100 * (holes - 1) is computed in integers before the double division. Worked: if
                // SENS divided by the bracketed term times 100000 is 11, three holes give 200 / 10
                // = 20.0. That ratio must stay above 1: at exactly 1 the divisor is zero and the
                // result is infinite; below 1 the result is negative and the minimum applies.
                balancing = (100 * (holes - 1) / (tp_i_temp.SENS / (((double)tp_i_temp.ALARM_THR_MIN / (double)(tp_i_temp.GAIN_HIGH_MIN * tp_i_temp.T_ON_MAX)) * 100000) - 1));

                // If calculated value is below the minimum, use the minimum threshold
                if (balancing < tp_i_temp.MINBALANCING)
                {
                    balancing = tp_i_temp.MINBALANCING;
                }
            }

            return Math.Round(balancing, 1);
        }

        /// <summary>
        /// Compares two configurations of a pipe tree by assessing balancing and maximum time.
        /// Finds the best configuration considering time constraints and flow limits.
        /// </summary>
        /// <param name="tree1">First configuration to compare (new)</param>
        /// <param name="tree2">Second configuration to compare (reference)</param>
        /// <param name="deviation">Array of maximum acceptable deviation for balancing</param>
        /// <param name="time">Array of maximum acceptable times for each branch</param>
        /// <returns>The best configuration according to the optimization criteria</returns>
        public static C_PipeCalcTree CompareTree(C_PipeCalcTree tree1, C_PipeCalcTree tree2, double[] deviation, double[] time)
        {
            // tree1 replaces tree2 only if both of its closeness values exceed their deviation and
            // its summed relative time excess is smaller. Relative time excess is (i_max_time -
            // time) / i_max_time per branch; for example, a max time of 80 against a limit of 60
            // gives 0.25. Ties, and NaN from a zero i_max_time, keep tree2.
            string debugInfo =
                "NUOVO.closeness: " + tree1.i_closeness[0].ToString("N2") + " | " + tree1.i_closeness[1].ToString("N2") +
                "\nRIFERIMENTO.closeness: " + tree2.i_closeness[0].ToString("N2") + "| " + tree2.i_closeness[1].ToString("N2") +
                "\nNUOVO.time: " + tree1.i_max_time[0].ToString("N2") + " | " + tree1.i_max_time[1].ToString("N2") +
                "\nRIFERIMENTO.time: " + tree2.i_max_time[0].ToString("N2") + " | " + tree2.i_max_time[1].ToString("N2");

            // Selects the configuration with time constraint satisfied and best balance
            if (tree1.i_closeness[0] > deviation[0] && tree1.i_closeness[1] > deviation[1] && (((tree1.i_max_time[0] - time[0]) / tree1.i_max_time[0]) + ((tree1.i_max_time[1] - time[1]) / tree1.i_max_time[1])) * 100 < (((tree2.i_max_time[0] - time[0]) / tree2.i_max_time[0]) + ((tree2.i_max_time[1] - time[1]) / tree2.i_max_time[1])) * 100)
                return tree1;
            else
                return tree2;
        }

        /// <summary>
        /// Compares two configurations of a pipe tree using single deviation and time values.
        /// Can consider the sum of both branches or a specific branch.
        /// </summary>
        /// <param name="tree1">First configuration to compare (new)</param>
        /// <param name="tree2">Second configuration to compare (reference)</param>
        /// <param name="deviation">Maximum acceptable deviation for balancing</param>
        /// <param name="time">Maximum acceptable time</param>
        /// <param name="index">Branch index for comparison (-1 for comparison of both branches)</param>
        /// <returns>The best configuration according to the optimization criteria</returns>
        public static C_PipeCalcTree CompareTree(C_PipeCalcTree tree1, C_PipeCalcTree tree2, double deviation, double time, int index = -1)
        {
            // Compares both branches if no index is specified
            if (index == -1)
            {
                // Selects the configuration with best sum of balances defining the optimal balance
                if ((tree1.i_closeness[0] - deviation) + (tree1.i_closeness[1] - deviation) > (tree2.i_closeness[0] - deviation) + (tree2.i_closeness[1] - deviation) && (((tree1.i_max_time[0] - time) / tree1.i_max_time[0]) + ((tree1.i_max_time[1] - time) / tree1.i_max_time[1])) * 100 < (((tree2.i_max_time[0] - time) / tree2.i_max_time[0]) + ((tree2.i_max_time[1] - time) / tree2.i_max_time[1])) * 100)
                    return tree1;
                else
                    return tree2;
            }
            // Compares a specific branch
            else
            {
                // Selects the configuration with best balance and respected time for the branch
                if (tree1.i_closeness[index] - deviation > tree2.i_closeness[index] - deviation && (tree1.i_max_time[index] - time) / tree1.i_max_time[index] * 100 < (tree2.i_max_time[index] - time) / tree2.i_max_time[index] * 100)
                    return tree1;
                else
                    return tree2;
            }
        }

        public static void RiempiComboArea(ComboBox cbCloudArea)
        {
            var logger = NLog.LogManager.GetCurrentClassLogger();

            var dataSet = new DataSet();
            dataSet.Tables.Add();

            // The column is typed PipeEnum.Area, so SelectedValue returns the enum itself, and
            // assigning PipeEnum.Area.Europe below matches its row.
            var colArea = new DataColumn("Indice", typeof(PipeEnum.Area));
            var colLabel = new DataColumn("Label", typeof(string));

            dataSet.Tables[0].Columns.Add(colArea);
            dataSet.Tables[0].Columns.Add(colLabel);

            try
            {
                foreach (PipeEnum.Area area in Enum.GetValues(typeof(PipeEnum.Area)))
                {
                    var r = dataSet.Tables[0].NewRow();
                    r["Indice"] = area;
                    r["Label"] = area.ToString();
                    dataSet.Tables[0].Rows.Add(r);
                }
            }
            catch (Exception ex)
            {
                logger.Warn(ex, ex.Message);
            }

            cbCloudArea.DataSource = dataSet.Tables[0];
            cbCloudArea.DisplayMember = "Label";
            cbCloudArea.ValueMember = "Indice";

            // Default selection: Europe
            if (cbCloudArea.Items.Count > 0)
                cbCloudArea.SelectedValue = PipeEnum.Area.Europe;
        }

        public static void RiempiComboRegion(ComboBox cbCloudRegion, PipeEnum.Area area)
        {
            var logger = NLog.LogManager.GetCurrentClassLogger();

            var dataSet = new DataSet();
            dataSet.Tables.Add();

            // Colonne necessarie al ComboBox + TzId
            dataSet.Tables[0].Columns.Add(new DataColumn("Indice", typeof(int)));
            dataSet.Tables[0].Columns.Add(new DataColumn("Label", typeof(string)));
            // TzId is bound to neither DisplayMember nor ValueMember. It is read from the selected
            // DataRowView, while SelectedValue gives RegionIndex.
            dataSet.Tables[0].Columns.Add(new DataColumn("TzId", typeof(string)));

            try
            {
                // An area missing from RegionsByArea leaves the table empty and nothing selected.
                if (PipeStatic.TimezoneRepository.RegionsByArea.TryGetValue(area, out var list))
                {
                    foreach (var entry in list)
                    {
                        var row = dataSet.Tables[0].NewRow();
                        row["Indice"] = entry.RegionIndex;
                        row["Label"] = entry.RegionLabel;
                        row["TzId"] = entry.TzId;
                        dataSet.Tables[0].Rows.Add(row);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Warn(ex, ex.Message);
            }

            // BeginUpdate holds repainting during the rebind. The finally makes sure EndUpdate
            // still runs if binding throws.
            cbCloudRegion.BeginUpdate();
            try
            {
                cbCloudRegion.DropDownStyle = ComboBoxStyle.DropDownList;

                cbCloudRegion.DataSource = dataSet.Tables[0];
                cbCloudRegion.DisplayMember = "Label";
                cbCloudRegion.ValueMember = "Indice";

                if (cbCloudRegion.Items.Count > 0)
                    cbCloudRegion.SelectedIndex = 0;
            }
            finally
            {
                cbCloudRegion.EndUpdate();
            }
        }

        public static byte SetNotifications(int eventId,
                                            bool email, bool push, bool logbook)
        {
            PipeEnum.CloudEventMask bits =
                PipeEnum.CloudEventMask.None;

            // A negative id leaves a remainder of -1, so it counts as even.
            bool isOdd = (eventId % 2) == 1;

            //--- campi “standard”
            if (!isOdd)
            {
                if (email) bits |= PipeEnum.CloudEventMask.Email;
                if (push) bits |= PipeEnum.CloudEventMask.PushNotification;
                if (logbook) bits |= PipeEnum.CloudEventMask.LogBook;
            }
            else
            {
                //--- campi “ODD”
                if (email) bits |= PipeEnum.CloudEventMask.EmailOdd;
                if (push) bits |= PipeEnum.CloudEventMask.PushNotificationOdd;
                if (logbook) bits |= PipeEnum.CloudEventMask.LogBookOdd;
            }

            // The value is already positioned for SetEventMaskNibble, so odd events land in the
            // high nibble with no shift needed.
            return (byte)bits;
        }

        public static void GetNotifications(byte mask, int eventId,
                                   out bool email, out bool push, out bool logbook)
        {
            // These literals must stay equal to CloudEventMask Email, PushNotification and LogBook
            // and their Odd forms used by SetNotifications, or the two methods stop
            // round-tripping. Worked: 80 for event 3 reads as email and logbook (16 | 64).
            bool isOdd = (eventId % 2) == 1;

            if (!isOdd)
            {
                email = (mask & 1) != 0;
                push = (mask & 2) != 0;
                logbook = (mask & 4) != 0;
            }
            else
            {
                email = (mask & 16) != 0;
                push = (mask & 32) != 0;
                logbook = (mask & 64) != 0;
            }
        }

        public static void SetEventMaskNibble(byte[] arr, int eventId, byte maskNibblePositioned)
        {
            // Two events share a byte: ids 2k and 2k+1 both use arr[k], the even one in the low
            // nibble and the odd one in the high nibble. Worked: event 5 goes to the high nibble
            // of arr[2]. The mask must already sit in its nibble, as SetNotifications returns it;
            // only those 4 bits are taken and the other event's nibble is kept. arr needs at least
            // eventId / 2 + 1 bytes.
            int idx = eventId >> 1;                                // /2
            // 0xFF marks an unknown event and leaves arr unchanged.
            if (eventId == 0xFF) return;                  // unknown

            if ((eventId & 1) == 0)                                // event pari
                arr[idx] = (byte)((arr[idx] & 0xF0) | (maskNibblePositioned & 0x0F));  // low nibble
            else                                                   // event dispari
                arr[idx] = (byte)((arr[idx] & 0x0F) | (maskNibblePositioned & 0xF0));  // high nibble
        }

        /// <summary>
        /// Populates a ComboBox with available actions (HW_Action).
        /// Includes all actions that can be configured on the device.
        /// </summary>
        /// <param name="cb">ComboBox to populate</param>
        public static void RiempiComboAction(ComboBox cb)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            DataSet ds = new DataSet();
            ds.Tables.Add();
            DataColumn dc1 = new DataColumn("Indice", typeof(Enum));
            DataColumn dc2 = new DataColumn("Label", typeof(string));
            ds.Tables[0].Columns.Add(dc1);
            ds.Tables[0].Columns.Add(dc2);

            try
            {
                int i = 0;
                foreach (PipeEnum.HW_Action r in Enum.GetValues(typeof(PipeEnum.HW_Action)))
                {
                    object[] righe = { r, PipeStatic.ActionString[r] };
                    ds.Tables[0].Rows.Add(righe);
                    i++;
                }
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }

            cb.DataSource = ds.Tables[0];
            cb.SelectedIndex = 0;
            cb.DisplayMember = "Label";
            cb.ValueMember = "Indice";
        }

        /// <summary>
        /// Populates a ComboBox with available detector classes.
        /// Excludes the last class of the enumeration.
        /// </summary>
        /// <param name="cb">ComboBox to populate</param>
        public static void RiempiComboClass(ComboBox cb)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            DataSet ds = new DataSet();
            ds.Tables.Add();
            DataColumn dc1 = new DataColumn("Indice", typeof(Enum));
            DataColumn dc2 = new DataColumn("Label", typeof(string));
            ds.Tables[0].Columns.Add(dc1);
            ds.Tables[0].Columns.Add(dc2);

            try
            {
                int i = 0;
                // Excludes the last item of PipeEnum.HW_DetClass from the list
                foreach (PipeEnum.HW_DetClass r in Enum.GetValues(typeof(PipeEnum.HW_DetClass)))
                {
                    // Enum.GetValues sorts by underlying value, so the value skipped is the one
                    // with the largest value, not the last declared.
                    if (i == Enum.GetValues(typeof(PipeEnum.HW_DetClass)).Length - 1) break;

                    object[] righe = { r, PipeStatic.SenClassClassString[r] };
                    ds.Tables[0].Rows.Add(righe);
                    i++;
                }
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }

            cb.DataSource = ds.Tables[0];
            cb.SelectedIndex = 0;
            cb.DisplayMember = "Label";
            cb.ValueMember = "Indice";
        }

        /// <summary>
        /// Populates a ComboBox with available directions.
        /// </summary>
        /// <param name="cb">ComboBox to populate</param>
        public static void RiempiComboDirection(ComboBox cb)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            DataSet ds = new DataSet();
            ds.Tables.Add();
            DataColumn dc1 = new DataColumn("Indice", typeof(Enum));
            DataColumn dc2 = new DataColumn("Label", typeof(string));
            ds.Tables[0].Columns.Add(dc1);
            ds.Tables[0].Columns.Add(dc2);

            try
            {
                int i = 0;
                foreach (PipeEnum.HW_Direction r in Enum.GetValues(typeof(PipeEnum.HW_Direction)))
                {
                    object[] righe = { r, PipeStatic.DirectionString[r] };
                    ds.Tables[0].Rows.Add(righe);
                    i++;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

            cb.DataSource = ds.Tables[0];
            cb.SelectedIndex = 0;
            cb.DisplayMember = "Label";
            cb.ValueMember = "Indice";
        }

        /// <summary>
        /// Populates a ComboBox with available output polarities.
        /// </summary>
        /// <param name="cb">ComboBox to populate</param>
        public static void RiempiComboPolarity(ComboBox cb)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            DataSet ds = new DataSet();
            ds.Tables.Add();
            DataColumn dc1 = new DataColumn("Indice", typeof(Enum));
            DataColumn dc2 = new DataColumn("Label", typeof(string));
            ds.Tables[0].Columns.Add(dc1);
            ds.Tables[0].Columns.Add(dc2);

            try
            {
                int i = 0;
                foreach (PipeEnum.HW_Polarity r in Enum.GetValues(typeof(PipeEnum.HW_Polarity)))
                {
                    object[] righe = { r, PipeStatic.PolarityString[r] };
                    ds.Tables[0].Rows.Add(righe);
                    i++;
                }
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }

            cb.DataSource = ds.Tables[0];
            cb.SelectedIndex = 0;
            cb.DisplayMember = "Label";
            cb.ValueMember = "Indice";
        }

        /// <summary>
        /// Populates a ComboBox with available info-user languages in the hardware.
        /// </summary>
        /// <param name="cb">ComboBox to populate</param>
        public static void RiempiComboLanguage(ComboBox cb)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            DataSet ds = new DataSet();
            ds.Tables.Add();
            DataColumn dc1 = new DataColumn("Indice", typeof(Enum));
            DataColumn dc2 = new DataColumn("Label", typeof(string));
            ds.Tables[0].Columns.Add(dc1);
            ds.Tables[0].Columns.Add(dc2);

            try
            {
                foreach (PipeEnum.HW_Language r in Enum.GetValues(typeof(PipeEnum.HW_Language)))
                {
                    object[] righe = { r, PipeStatic.LanString[r] };
                    ds.Tables[0].Rows.Add(righe);
                }
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }

            cb.DataSource = ds.Tables[0];
            cb.SelectedIndex = 0;
            cb.DisplayMember = "Label";
            cb.ValueMember = "Indice";
        }

        /// <summary>
        /// Populates a ComboBox with available WiFi modes.
        /// </summary>
        /// <param name="cb">ComboBox to populate</param>
        public static void RiempiComboWiFiMode(ComboBox cb)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            DataSet ds = new DataSet();
            ds.Tables.Add();
            DataColumn dc1 = new DataColumn("Indice", typeof(Enum));
            DataColumn dc2 = new DataColumn("Label", typeof(string));
            ds.Tables[0].Columns.Add(dc1);
            ds.Tables[0].Columns.Add(dc2);

            try
            {
                foreach (PipeEnum.HW_WifiMode r in Enum.GetValues(typeof(PipeEnum.HW_WifiMode)))
                {
                    object[] righe = { r, PipeStatic.WifiModeString[r] };
                    ds.Tables[0].Rows.Add(righe);
                }
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }

            cb.DataSource = ds.Tables[0];
            cb.SelectedIndex = 0;
            cb.DisplayMember = "Label";
            cb.ValueMember = "Indice";
        }

        /// <summary>
        /// Populates a ComboBox with available WiFi encryption methods.
        /// </summary>
        /// <param name="cb">ComboBox to populate</param>
        public static void RiempiComboWifiEncriptation(ComboBox cb)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            DataSet ds = new DataSet();
            ds.Tables.Add();
            DataColumn dc1 = new DataColumn("Indice", typeof(Enum));
            DataColumn dc2 = new DataColumn("Label", typeof(string));
            ds.Tables[0].Columns.Add(dc1);
            ds.Tables[0].Columns.Add(dc2);

            try
            {
                foreach (PipeEnum.HW_WifiEncryption r in Enum.GetValues(typeof(PipeEnum.HW_WifiEncryption)))
                {
                    object[] righe = { r, PipeStatic.WifiEncryptionString[r] };
                    ds.Tables[0].Rows.Add(righe);
                }
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }

            cb.DataSource = ds.Tables[0];
            cb.SelectedIndex = 0;
            cb.DisplayMember = "Label";
            cb.ValueMember = "Indice";
        }

        /// <summary>
        /// Populates a ComboBox with available curves related to a specific sensor.
        /// Takes curves measured in RPM from the sensor.
        /// </summary>
        /// <param name="sensor">Sensor to analyze (can be null)</param>
        /// <param name="cb">ComboBox to populate</param>
        public static void RiempiComboCurve(R_Sensor sensor, ComboBox cb)
        {
            // A null sensor leaves the ComboBox as it was.
            NLog.Logger logger = LogManager.GetCurrentClassLogger();

            // Exits without populating if the sensor is null
            if (sensor == null)
                return;

            DataSet ds = new DataSet();
            ds.Tables.Add();
            DataColumn dc1 = new DataColumn("Indice", typeof(string));
            DataColumn dc2 = new DataColumn("Label", typeof(string));
            ds.Tables[0].Columns.Add(dc1);
            ds.Tables[0].Columns.Add(dc2);

            try
            {
                int i = 0;
                foreach (double r in sensor.i_rpms)
                {
                    // ToString uses the current culture, so the stored value uses that culture's
                    // decimal separator, and anything parsing SelectedValue must use the same
                    // culture.
                    object[] righe = { r.ToString(), r.ToString() };
                    ds.Tables[0].Rows.Add(righe);
                    i++;
                }
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }

            cb.DataSource = ds.Tables[0];
            cb.SelectedIndex = 0;
            cb.DisplayMember = "Label";
            cb.ValueMember = "Indice";
        }

        /// <summary>
        /// Populates a ComboBox with available COM ports on the system.
        /// If USB devices are not detected, uses standard serial ports.
        /// </summary>
        /// <param name="cb">ComboBox to populate</param>
        public static void RiempiComboCom(ComboBox cb)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add();
            DataColumn dc1 = new DataColumn("N°", typeof(string));
            DataColumn dc2 = new DataColumn("Descrizione", typeof(string));
            ds.Tables[0].Columns.Add(dc1);
            ds.Tables[0].Columns.Add(dc2);

            {
                object[] righe = { -1, "" };
                ds.Tables[0].Rows.Add(righe);
            }


            // Items cannot be changed while DataSource is set, so it is cleared first to keep
            // Items.Clear from throwing ArgumentException.
            cb.DataSource = null;
            cb.Items.Clear();

            // Attempts to detect USB devices connected to the system
            List<USB_Device_Infos> usbDevices = USB_Device_Infos.Enumerate_Devices();

            // If no USB devices are detected, uses standard serial ports
            if (usbDevices.Count == 0)
            {
                // Serial ports are listed only when no USB device is found. When there are
                // devices, only their SerialPortName values appear.
                List<string> serialPorts = SerialPort.GetPortNames().ToList();
                foreach (string s in serialPorts)
                {
                    cb.Items.Add(s);
                }
            }
            else
            {
                // Populates the ComboBox with USB serial port names
                foreach (USB_Device_Infos r in usbDevices)
                {
                    cb.Items.Add(r.SerialPortName);
                }
            }

            // Selects the first available port
            if (cb.Items.Count > 0)
                cb.SelectedIndex = 0;
        }

        /// <summary>
        /// Creates the working database by creating all necessary tables.
        /// Removes DWG files that are no longer referenced in the database.
        /// </summary>
        public static void CreateWorkingDB()
        {
            try
            {
                // Creates the connection and ensures all tables exist
                PipeConn myCONN = new PipeConn();
                // The tables must exist before GET_DwgList queries them.
                myCONN.CREATE_AllTables();

                // Cleans orphaned DWG files (not present in the database)
                List<Guid> lid = myCONN.GET_DwgList();

                // Scans the DB DWG folder and removes files not in the database
                DirectoryInfo d = new DirectoryInfo(PipeStatic.FOLDER_DB_DWGS);
                foreach (FileInfo f in d.EnumerateFiles())
                {
                    // Every file in the folder is expected to be named by a GUID. Any other name
                    // throws FormatException, and the outer catch ends the scan, leaving the files
                    // after it in place.
                    Guid g = Guid.Parse(Path.GetFileNameWithoutExtension(f.Name));
                    if(!lid.Contains(g))
                        f.Delete();
                }
            }
            catch
            {
                // Error handling silenced for stable startup
            }
        }

        /// <summary>
        /// Generates an INSERT SQL command for a specific table using values from a dictionary.
        /// </summary>
        /// <param name="table">Name of the table in which to insert data</param>
        /// <param name="savedata">Dictionary containing field names (key) and values (value)</param>
        /// <returns>Complete SQL command INSERT INTO ... VALUES(...)</returns>
        public static string GET_CREATE(string table, Dictionary<string, object> savedata)
        {
            // Initializes command as INSERT INTO table_name (
            string cmd = "INSERT INTO " + table + " (";

            // Adds column names followed by comma
            foreach (KeyValuePair<string, object> data in savedata)
            {
                // Keys are pasted into the SQL text as column names; only values go through @
                // parameters, which SET_PARAMETERS fills from the same dictionary. Both loops
                // enumerate the same unchanged dictionary, so columns and parameters line up.
                // Worked: {a, b} on t gives "INSERT INTO t (a, b) VALUES (@a, @b);". The
                // dictionary needs at least one entry, because each trim removes two characters.
                cmd += data.Key.ToString() + ", ";
            }
            cmd = cmd.Substring(0, cmd.Length - 2);  // Removes last comma and space
            cmd += ") VALUES (";

            // Adds value parameters prefixed with @ (@key_name)
            foreach (KeyValuePair<string, object> data in savedata)
            {
                cmd += "@" + data.Key.ToString() + ", ";
            }
            cmd = cmd.Substring(0, cmd.Length - 2);  // Removes last comma and space
            cmd += ");";

            return cmd;
        }

        /// <summary>
        /// Generates an INSERT SQL command for a table using values from a dictionary.
        /// Alternative method with same functionality as GET_CREATE.
        /// </summary>
        /// <param name="table">Name of the table in which to insert data</param>
        /// <param name="savedata">Dictionary containing field names (key) and values (value)</param>
        /// <returns>Complete SQL command INSERT INTO ... VALUES(...)</returns>
        public static string GET_INSERT(string table, Dictionary<string, object> savedata)
        {
            // Initializes command as INSERT INTO table_name (
            string cmd = "INSERT INTO " + table + " (";

            // Adds column names followed by comma
            foreach (KeyValuePair<string, object> data in savedata)
            {
                // For the same input this gives the same text as GET_CREATE.
                cmd += data.Key.ToString() + ", ";
            }
            cmd = cmd.Substring(0, cmd.Length - 2);  // Removes last comma and space
            cmd += ") VALUES (";

            // Adds value parameters prefixed with @ (@key_name)
            foreach (KeyValuePair<string, object> data in savedata)
            {
                cmd += "@" + data.Key.ToString() + ", ";
            }
            cmd = cmd.Substring(0, cmd.Length - 2);  // Removes last comma and space
            cmd += ");";

            return cmd;
        }

        /// <summary>
        /// Converts an IP address (array of integers) into a dotted string.
        /// </summary>
        public static string GET_IP_FORMSTRING(int[] ip)
        {
            string str = "";
            foreach(int t in  ip.ToList())
                str += t.ToString() + ".";

            return str.Substring(0, str.Count() - 1);
        }

        /// <summary>
        /// Generates an UPDATE SQL command for a table using values from a dictionary.
        /// Excludes the "id" field from the update and uses it as search criterion.
        /// </summary>
        /// <param name="table">Name of the table to update</param>
        /// <param name="savedata">Dictionary containing field names (key) and values (value), must include "id"</param>
        /// <returns>Complete SQL command UPDATE ... SET ... WHERE id = @id</returns>
        public static string GET_UPDATE(string table, Dictionary<string, object> savedata)
        {
            // Inizializza il comando con UPDATE table_name SET 
            string cmd = "UPDATE " + table + " SET ";

            // Aggiunge coppie field = @field separate da virgola, escludendo id
            foreach (KeyValuePair<string, object> data in savedata)
            {
                // "id" is matched case-sensitively and becomes the WHERE key. savedata must
                // therefore hold it, plus at least one other field, or the trim below cuts into
                // "SET".
                if (data.Key.ToString() == "id")
                    continue;
                else
                    cmd += data.Key.ToString() + " = @" + data.Key.ToString() + " , ";
            }
            // The separator is " , " and only ", " is cut, which leaves the space before WHERE.
            // Worked: {id, a, b} on t gives "UPDATE t SET a = @a , b = @b WHERE id = @id;".
            cmd = cmd.Substring(0, cmd.Length - 2);  // Rimuove ultima virgola e spazio
            cmd += "WHERE id = @id;";  // Aggiunge condizione WHERE per id

            return cmd;
        }

        /// <summary>
        /// Imposta i parametri del comando che verranno utilizzati per la query sql.
        /// La funzione genera i parametri typizzati in base al loro tipo, passato nel dictionary <string,object>.
        /// </summary>
        /// <param name="cmd">SqlielteCommand utilizzato per eseguire la query</param>
        /// <param name="savedata">Dizionario <string,object> contenente il campo e il valore da impostare</param>
        public static void SET_PARAMETERS(ref SQLiteCommand cmd, Dictionary<string, object> savedata)
        {
            foreach (KeyValuePair<string, object> data in savedata)
            {
                // A null value is bound as a String parameter whose Value is null.
                if (data.Value == null) 
                {
                    cmd.Parameters.Add("@" + data.Key, System.Data.DbType.String);
                    cmd.Parameters["@" + data.Key].Value = null;
                    continue;
                }
                switch (Type.GetTypeCode(data.Value.GetType()))
                {
                    case TypeCode.String:
                        cmd.Parameters.Add("@" + data.Key, System.Data.DbType.String);
                        cmd.Parameters["@" + data.Key].Value = data.Value.ToString();
                        break;
                    case TypeCode.Double:
                        cmd.Parameters.Add("@" + data.Key, System.Data.DbType.Double);
                        cmd.Parameters["@" + data.Key].Value = data.Value;
                        break;
                    case TypeCode.DateTime:
                        cmd.Parameters.Add("@" + data.Key, System.Data.DbType.Date);
                        cmd.Parameters["@" + data.Key].Value = data.Value;
                        break;
                    case TypeCode.Int32:
                        cmd.Parameters.Add("@" + data.Key, System.Data.DbType.Int32);
                        cmd.Parameters["@" + data.Key].Value = data.Value;
                        break;
                    case TypeCode.Boolean:
                        cmd.Parameters.Add("@" + data.Key, System.Data.DbType.Boolean);
                        cmd.Parameters["@" + data.Key].Value = data.Value;
                        break;
                    // Types without a case of their own, such as Guid, enums, Int64, Single and
                    // Decimal, are bound as their ToString text. An enum goes in by name; Single
                    // and Decimal use the current culture's decimal separator.
                    default:
                        cmd.Parameters.Add("@" + data.Key, System.Data.DbType.String);
                        cmd.Parameters["@" + data.Key].Value = data.Value.ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// Creates all the working folders needed for the application.
        /// Removes the legacy DWG folder, sets the Temp folder as hidden, and copies support files.
        /// </summary>
        public static void CreateWorkingFolders()
        {
            try
            {
                // List of working folders to create
                List<string> rootPath = new List<string>()
                   {
                         PipeStatic.FOLDER_DOC_DIR,
                         PipeStatic.FOLDER_TEMP,
                         PipeStatic.FOLDER_TEMP_IMPORT,
                         PipeStatic.FOLDER_TEMP_EXPORT,
                         PipeStatic.FOLDER_DESIGNER_DWGS,
                         PipeStatic.FOLDER_DB,
                         PipeStatic.FOLDER_DB_DWGS,
                         PipeStatic.MODEL_DB,
                         PipeStatic.LOG_DOC_DIR,
                         PipeStatic.FOLDER_SHOTS,
                         PipeStatic.FOLDER_UPDATE,
                         PipeStatic.FOLDER_HISTORY,
                   };

                // Deletes the DWG folder if it exists (cleanup of legacy data)
                if (Directory.Exists(rootPath[0] + "DWG"))
                {
                    // rootPath[0] + "DWG" relies on FOLDER_DOC_DIR ending with a separator.
                    DeleteDirectory(rootPath[0] + "DWG");
                }

                // Creates all working folders
                foreach (string path in rootPath.ToList())
                {
                    // CreateDirectory does nothing for a folder that already exists.
                    DirectoryInfo di = Directory.CreateDirectory(path);
                    // Sets Temp folder as hidden
                    if (path == PipeStatic.FOLDER_TEMP)
                    {
                        // The attributes are set again on every start, replacing any others the
                        // folder had.
                        di.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
                    }
                }

                // Copies local settings file if it doesn't exist
                if (!File.Exists(PipeStatic.FILE_LOCAL_SETTINGS_DIR))
                {
                    // Each file is copied only when the target is missing, so edited copies
                    // survive restarts. A failure at any step skips the steps after it without
                    // notice.
                    Directory.CreateDirectory(Path.GetDirectoryName(PipeStatic.FILE_LOCAL_SETTINGS_DIR));
                    File.Copy(PipeStatic.FILE_LOCAL_SETTINGS_MODEL_DIR, PipeStatic.FILE_LOCAL_SETTINGS_DIR);
                }

                // Copies billing file if it doesn't exist
                if (!File.Exists(PipeStatic.FILE_CURRENT_BILLING_DIR))
                {
                    File.Copy(PipeStatic.FILE_BILLING_DIR, PipeStatic.FILE_CURRENT_BILLING_DIR);
                }

                // Copies shots file if it doesn't exist
                if (!File.Exists(PipeStatic.FILE_CURRENT_SHOTS_DIR))
                {
                    File.Copy(PipeStatic.FILE_SHOTS_DIR, PipeStatic.FILE_CURRENT_SHOTS_DIR);
                }
            }
            catch
            {
                // Creation error handling silenced
            }
        }

        /// <summary>
        /// Deletes all files from the working folders.
        /// Clears: DESIGNER_DWGS, TEMP_IMPORT, and TEMP_EXPORT.
        /// </summary>
        public static void ClearWorkingFolders()
        {
            // Initializes logging for error tracking
            NLog.Logger logger = LogManager.GetCurrentClassLogger();

            try
            {
                // List of folders to be cleaned
                List<string> folderToClear = new List<string>();
                // A missing folder throws DirectoryNotFoundException at GetFiles; the catch logs
                // it, and the folders after it are not cleared.
                folderToClear.Add(PipeStatic.FOLDER_DESIGNER_DWGS);
                folderToClear.Add(PipeStatic.FOLDER_TEMP_IMPORT);
                folderToClear.Add(PipeStatic.FOLDER_TEMP_EXPORT);

                // Iterates through each folder
                foreach (var folder in folderToClear)
                {
                    // Deletes all files from the folder
                    foreach (var file in Directory.GetFiles(folder))
                    {
                        File.Delete(file);
                    }

                    // Deletes all subdirectories from the folder
                    foreach (var directory in Directory.GetDirectories(folder))
                    {
                        // DeleteDirectory resets read-only attributes before deleting, which
                        // Directory.Delete(path, true) does not do.
                        DeleteDirectory(directory);
                    }
                }
            }
            catch (Exception ex)
            {
                // Calls error management
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Deletes all files from the designer DWG folder.
        /// Creates a connection and cleans all designer DWG files.
        /// </summary>
        public static void ClearDB()
        {
            try
            {
                // Creates the database connection
                PipeConn myConn = new PipeConn();
                // List of folders to clean
                List<DirectoryInfo> folderToClear = new List<DirectoryInfo>();
                // Only the designer DWG folder is emptied; the folder itself is kept.
                folderToClear.Add(new DirectoryInfo(PipeStatic.FOLDER_DESIGNER_DWGS));

                // Iterates through each folder
                foreach (var folder in folderToClear)
                {
                    // Deletes all files
                    foreach (var file in folder.EnumerateFiles())
                    {
                        file.Delete();
                    }

                    // Deletes all subdirectories
                    foreach (var directory in folder.EnumerateDirectories())
                    {
                        directory.Delete(true);
                    }
                }
            }
            catch 
            {
                // Cleanup error handling silenced
            }
        }

        /// <summary>
        /// Calculates the Z direction (vertical) between two 3D points.
        /// </summary>
        /// <param name="start">Starting point of the segment.</param>
        /// <param name="end">Ending point of the segment.</param>
        /// <returns>PipeEnum.Directions.DOWN if start is above end, PipeEnum.Directions.UP otherwise.</returns>
        public static PipeEnum.Directions GetZDirection(Point3D start, Point3D end)
        {
            // Equal heights count as UP.
            return start.Z - end.Z <= 0 ? PipeEnum.Directions.UP : PipeEnum.Directions.DOWN;
        }

        /// <summary>
        /// Calculates the XY direction (horizontal) between two 3D points.
        /// Compares the X and Y differences to determine the dominant direction.
        /// </summary>
        /// <param name="start">Starting point of the segment.</param>
        /// <param name="end">Ending point of the segment.</param>
        /// <returns>NORTH, SOUTH, EAST, or WEST direction depending on which difference is larger.</returns>
        public static PipeEnum.Directions GetXYDirection(Point3D start, Point3D end)
        {
            // If no end point is present, returns East by default
            if (end == null)
                return PipeEnum.Directions.EAST;

            // Calculates the difference between X and Y coordinates
            double diffX = Math.Abs(start.X - end.X);
            // When |dx| equals |dy| the Y axis decides, so identical points give NORTH. start must
            // not be null.
            double diffY = Math.Abs(start.Y - end.Y);

            // If the difference in X is greater, returns the horizontal direction
            if (diffX > diffY)
                return start.X - end.X <= 0 ? PipeEnum.Directions.EAST : PipeEnum.Directions.WEST;
            // Otherwise, returns the vertical direction
            else
                return start.Y - end.Y <= 0 ? PipeEnum.Directions.NORTH : PipeEnum.Directions.SOUTH;
        }

        /// <summary>
        /// Verifies if two directions are opposite to each other.
        /// Evaluates among East-West, Up-Down, and North-South pairs.
        /// </summary>
        /// <param name="dir1">First direction.</param>
        /// <param name="dir2">Second direction.</param>
        /// <returns>True if directions are opposite, false otherwise.</returns>
        public static bool GET_isOpposite(PipeEnum.Directions dir1, PipeEnum.Directions dir2)
        {
            // A direction cannot be opposite to itself
            if (dir1 == dir2) return false;

            // Checks for opposite direction pairs
            switch (dir1)
            {
                case PipeEnum.Directions.EAST:
                    return dir2 == PipeEnum.Directions.WEST;
                case PipeEnum.Directions.WEST:
                    return dir2 == PipeEnum.Directions.EAST;
                case PipeEnum.Directions.UP:
                    return dir2 == PipeEnum.Directions.DOWN;
                case PipeEnum.Directions.DOWN:
                    return dir2 == PipeEnum.Directions.UP;
                case PipeEnum.Directions.NORTH:
                    return dir2 == PipeEnum.Directions.SOUTH;
                case PipeEnum.Directions.SOUTH:
                    return dir2 == PipeEnum.Directions.NORTH;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Converts a byte array to a concatenated string.
        /// </summary>
        /// <param name="input">The byte array to convert.</param>
        /// <param name="split">The separator to use between values (optional).</param>
        /// <returns>String containing all values, each followed by the chosen separator.</returns>
        public static string ConvertByteArrayToString(byte[] input,string split = "")
        {
            // Every value, the last one included, is followed by split: {1, 20} with "-" gives
            // "1-20-". With the default empty split the numbers run together, so {1, 20} and {12,
            // 0} both give "120".
            string ret = "";
            foreach (byte b in input)
                ret += b.ToString()+split;

            return ret;
        }

        /// <summary>
        /// Converts altitude to atmospheric pressure in HPa (Hectopascals).
        /// Formula: P = 1013.25 - 0.1 * altitude.
        /// </summary>
        /// <param name="h">Altitude in meters.</param>
        /// <returns>Atmospheric pressure in HPa.</returns>
        public static double ConvertAltitudeToHPA(int h)
        {
            // This is linear: 1000 m gives 913.25 hPa.
            return 1013.25 - 0.1 * h;
        }

        /// <summary>
        /// Converts atmospheric pressure in HPa to altitude.
        /// Inverse of the function ConvertAltitudeToHPA.
        /// </summary>
        /// <param name="hpa">Atmospheric pressure in Hectopascals.</param>
        /// <returns>Altitude in meters.</returns>
        public static double ConvertHPAToAltitude(double hpa)
        {
            // This is the exact inverse: 913.25 gives 1000.
            return (1013.25 - hpa) / 0.1;
        }

        /// <summary>
        /// Converts fluid velocity from m/s to flow rate in l/min through a circular section.
        /// Uses default hose diameter of 21mm (diametro=0.021 m).
        /// </summary>
        /// <param name="speed">Fluid velocity in m/s.</param>
        /// <param name="dia">Hose diameter in meters (default 0.021 m).</param>
        /// <returns>Flow rate in l/min.</returns>
        public static double ConvertSpeedToFlow(double speed, double dia = 0.021)
        {
            // Here dia is in metres, while ConvertFlowToSpeed takes millimetres. Worked: 1 m/s
            // through 0.021 m gives pi * 0.0105^2, about 3.4636e-4 m^2, times 1000 times 60, about
            // 20.78 l/min.
            return Math.Round(speed * Math.PI * Math.Pow(dia / 2, 2) * 1000 /*l/1000 /m^3*/ * 60 /*s*/, 2);
        }

        /// <summary>
        /// Converts flow rate in l/min to fluid velocity in m/s through a circular section.
        /// Uses default hose diameter of 21mm (diameter=21).
        /// </summary>
        /// <param name="flow">Flow rate in l/min.</param>
        /// <param name="dia">Hose diameter in millimeters (default 21).</param>
        /// <returns>Fluid velocity in m/s.</returns>
        public static double ConvertFlowToSpeed(double flow, double dia = 21)
        {
            // The / 1000000 turns mm^2 into m^2. Worked: 20.78 l/min through 21 mm gives 20.78 /
            // 60 / 1000 / 3.4636e-4, about 1.000 m/s.
            return Math.Round(flow / 60 /*s*/ / 1000 /*l/1000 /m^3*/ / ((Math.PI) * Math.Pow(dia / 2, 2) / 1000000) , 3);
        }


        /// <summary>
        /// Converts dB/meter to obscuration percentage per meter.
        /// Formula: Obs% = (1 - 10^(-dB/10)) * 100.
        /// </summary>
        /// <param name="dbPerMeter">Sensitivity in dB/meter.</param>
        /// <returns>Obscuration % per meter.</returns>
        public static double ConvertDbPerMeterToObsPerMeter(double dbPerMeter)
        {
            // Worked: 0.1 dB/m gives (1 - 10^-0.01) * 100, about 2.28 %. An input of 0 gives 0,
            // and a negative input gives a negative result.
            return (1 - Math.Pow(10, (-dbPerMeter / 10))) * 100;
        }

        /// <summary>
        /// Converts a tree sensitivity value stored as integer x100000 to dB/meter.
        /// </summary>
        /// <param name="sensitivity">Sensitivity value stored (x100000).</param>
        /// <returns>Sensitivity in dB/meter.</returns>
        public static double ConvertTreeSensitivityToDbPerMeter(int sensitivity)
        {
            // Worked: 12345 gives 0.12345 dB/m.
            return sensitivity / 100000.0;
        }

        /// <summary>
        /// Formats a sensitivity value in dB/meter using "N5" format.
        /// </summary>
        /// <param name="sensitivity">Sensitivity in dB/meter.</param>
        /// <returns>String formatted with 5 decimal places.</returns>
        public static string FormatDbPerMeter(double sensitivity)
        {
            // N5 uses the current culture's group and decimal separators: 1234.5 gives
            // "1,234.50000" or "1.234,50000".
            return sensitivity.ToString("N5");
        }

        /// <summary>
        /// Formats a tree value in x100000 with dB/meter and %Obs/meter representations.
        /// Returns "N/D" if sensitivity is 0 or negative.
        /// </summary>
        /// <param name="sensitivity">Tree sensitivity stored (x100000).</param>
        /// <returns>Formatted string with both dB/meter and %Obs/meter values.</returns>
        public static string FormatTreeSensitivity(int sensitivity)
        {
            // Worked: 12345 gives "0.12345" + HSENSDB + " (2.8" + HSENS + ")", since 0.12345 dB/m
            // is about 2.80 %.
            if (sensitivity <= 0)
                return "N/D";

            double sensitivityDbPerMeter = ConvertTreeSensitivityToDbPerMeter(sensitivity);
            return FormatDbPerMeter(sensitivityDbPerMeter) + PipeStatic.MeUnit.HSENSDB +
                   " (" + ConvertDbPerMeterToObsPerMeter(sensitivityDbPerMeter).ToString("N1") + PipeStatic.MeUnit.HSENS + ")";
        }

        /// <summary>
        /// Converts a hole sensitivity value stored / 1000 to dB/meter.
        /// </summary>
        /// <param name="sensitivity">Hole sensitivity stored (/1000).</param>
        /// <returns>Sensitivity in dB/meter.</returns>
        public static double ConvertHoleSensitivityToDbPerMeter(double sensitivity)
        {
            // Worked: 50 gives 0.05 dB/m, which is about 1.14 %.
            return sensitivity / 1000.0;
        }

        /// <summary>
        /// Converts a hole sensitivity value stored / 1000 to %Obs/meter.
        /// </summary>
        /// <param name="sensitivity">Hole sensitivity stored (/1000).</param>
        /// <returns>Sensitivity in %Obs/meter.</returns>
        public static double ConvertHoleSensitivityToObsPerMeter(double sensitivity)
        {
            return ConvertDbPerMeterToObsPerMeter(ConvertHoleSensitivityToDbPerMeter(sensitivity));
        }

        /// <summary>
        /// Formats a hole value / 1000 with dB/meter and %Obs/meter representations.
        /// Returns "N/D" if sensitivity is 0 or negative.
        /// </summary>
        /// <param name="sensitivity">Hole sensitivity stored (/1000).</param>
        /// <param name="includeDbUnit">True to include the dB unit label in the first value.</param>
        /// <returns>Formatted string with both values.</returns>
        public static string FormatHoleSensitivity(double sensitivity, bool includeDbUnit = false)
        {
            if (sensitivity <= 0)
                return "N/D";

            // Without includeDbUnit only the number comes before the bracket: 50 gives "0.05000
            // (1.1" + HSENS + ")".
            string dbPerMeter = FormatDbPerMeter(ConvertHoleSensitivityToDbPerMeter(sensitivity));
            if (includeDbUnit)
                dbPerMeter += PipeStatic.MeUnit.HSENSDB;

            return dbPerMeter + " (" + ConvertHoleSensitivityToObsPerMeter(sensitivity).ToString("N1") + PipeStatic.MeUnit.HSENS + ")";
        }

        public class U_ComplianceBranchMetrics
        {
            public T_PipeNode BRANCHROOT;
            public int HOLENUMBER;
            public double BRANCHLENGTH;
            public double MACHINETOTALLENGTH;
            public double EXLEN;
        }

        //Calculate "BranchRoot" root node and "holeNumber", "branchLenght" and "machineTotalLenght".
        public static U_ComplianceBranchMetrics GetComplianceBranchMetrics(T_PipeTree tree, int id)
        {
            U_ComplianceBranchMetrics ret = new U_ComplianceBranchMetrics();
            try
            {
                // A null tree returns every field at its default: null root, zero counts and
                // lengths.
                if (tree == null)
                {
                    return ret;
                }

                // An id outside root.next falls back to the root itself. BRANCHLENGTH then covers
                // the whole tree while HOLENUMBER is 0.
                ret.BRANCHROOT = tree.root != null && id >= 0 && tree.root.next != null && id < tree.root.next.Length
                    ? tree.root.next[id]
                    : tree.root;
                ret.HOLENUMBER = tree.i_num_hole != null && id >= 0 && id < tree.i_num_hole.Length
                    ? tree.i_num_hole[id]
                    : 0;
                ret.BRANCHLENGTH = ret.BRANCHROOT != null ? tree.GET_TotalNodesLenght(ret.BRANCHROOT, PipeEnum.TreeMeasureMode.Compliance) : 0;

                // This sums every branch of the root whatever id is; null branches are skipped.
                ret.MACHINETOTALLENGTH = 0;
                if (tree.root?.next != null)
                {
                    for (int i = 0; i < tree.root.next.Length; i++)
                    {
                        if (tree.root.next[i] == null) continue;
                        ret.MACHINETOTALLENGTH += tree.GET_TotalNodesLenght(tree.root.next[i], PipeEnum.TreeMeasureMode.Compliance);
                    }
                }

                // The exhaust is measured in Real mode, while the branches use Compliance mode.
                ret.EXLEN = (tree.root as T_SensorMachine)?.exhaust != null
                    ? tree.GET_TotalNodesLenght((tree.root as T_SensorMachine).exhaust, PipeEnum.TreeMeasureMode.Real)
                    : 0;

                return ret;
            }
            catch (Exception ex)
            {
                // Fields set before the failure are kept in the object returned.
                _logger.Error(ex.Message);
            }

            return ret;
        }

        public static double GetComplianceHoleDistance(T_PipeTree tree, T_Hole hole)
        {
            try
            {
                if (tree?.root == null || hole == null)
                {
                    return 0;
                }

                // The distance is rounded to 2 decimals before it is compared with MAXDISTANCE, so
                // 12.004 counts as 12.0. A missing tree, root or hole, or any failure, gives 0.
                return Math.Round(tree.GET_Distance_Node_To_Node(tree.root, hole, PipeEnum.TreeMeasureMode.Compliance), 2);
            }
            catch (Exception ex)
            {
                _logger.Error(ex.Message);
            }

            return 0;
        }

        public static bool IsComplianceHighLength(U_TreeParams tp, U_ComplianceBranchMetrics metrics)
        {
            // A null tp or null metrics returns false, which reads as compliant. All four checks
            // are strict, so a value equal to its maximum passes.
            return tp != null && metrics != null && metrics.MACHINETOTALLENGTH > tp.MAXTOTALLEN;
        }

        public static bool IsComplianceHighHoleNumber(U_TreeParams tp, U_ComplianceBranchMetrics metrics)
        {
            return tp != null && metrics != null && metrics.HOLENUMBER > tp.MAXHOLENUMBER;
        }

        public static bool IsComplianceHighDistance(U_TreeParams tp, double holeDistance)
        {
            return tp != null && holeDistance > tp.MAXDISTANCE;
        }

        public static bool IsComplianceExhaustTooLong(U_TreeParams tp, U_ComplianceBranchMetrics metrics)
        {
            return tp != null && metrics != null && metrics.EXLEN > tp.MAXEXLEN;
        }


        /// <summary>
        /// Determina il tipo di detector per un foro specifico nell'albero.
        /// Valuta i parametri: balancing, flusso, tempo, distanza, lunghezza, numero fori, tracciato espirazione.
        /// </summary>
        /// <param name="tree">Albero della tubazione</param>
        /// <param name="hole">Foro di riferimento</param>
        /// <param name="id">Indice del ramo nell'albero</param>
        /// <returns>Tipo di detector (A, B, C o none)</returns>
        public static PipeEnum.HW_DetClass GetClass(T_PipeTree tree, T_Hole hole, int id)
        {
            // Classes are tried in the order A, B, C and the first one met is returned. time,
            // airIn and res are rounded here (to 1, 3 and 1 decimals), while GetClassWhy compares
            // airIn unrounded and res rounded to 3. Results near a limit can therefore differ
            // between the two. The flow bounds here are strict, so airIn equal to miniIN or maxIN
            // fails, and GetClassWhy lists neither case.
            double fa100 = Math.Round(hole.r_sens, 3);
            double time = Math.Round(tree.i_max_time[id], 1);
            double holeDistance = GetComplianceHoleDistance(tree, hole);
            double airIn = Math.Round(tree.i_total_flow[id], 3);
            double res = Math.Round(tree.i_c_closeness[id], 1);
            // The flow limits come from the current sensor's min and max curves at its current
            // RPM, so current_Sensor must be set.
            double miniIN = RAM_Calcolo.Instance.current_Sensor.i_min_curve.GET_Value(RAM_Calcolo.Instance.current_Sensor.s_currentRPM);
            double maxIN = RAM_Calcolo.Instance.current_Sensor.i_max_curve.GET_Value(RAM_Calcolo.Instance.current_Sensor.s_currentRPM);
            U_ComplianceBranchMetrics metrics = GetComplianceBranchMetrics(tree, id);

            // Valuta classe A
            U_TreeParams tp = new U_TreeParams(PipeEnum.HW_DetClass.A);
            // The balancing required by GET_BALANCE must not exceed the branch closeness res.
            if (GET_BALANCE(tree.i_num_hole[id], PipeEnum.HW_DetClass.A) <= res &&
                airIn > miniIN && airIn < maxIN &&
                //max(T_ON * GAIN_HIGH, T_ON * GAIN_LOW) <= duration
                tp.MAXTIME >= time &&
                 //Valuta distanza
                !IsComplianceHighDistance(tp, holeDistance) &&
                //Valuta lunghezza
                !IsComplianceHighLength(tp, metrics) &&
                //Valuta numero fori
                !IsComplianceHighHoleNumber(tp, metrics) &&
                //Valuta lunghezza tracciato espirazione
                !IsComplianceExhaustTooLong(tp, metrics)
                )
            {

                return PipeEnum.HW_DetClass.A;
            }

            // Valuta classe B
            tp = new U_TreeParams(PipeEnum.HW_DetClass.B);
            if (GET_BALANCE(tree.i_num_hole[id], PipeEnum.HW_DetClass.B) <= res &&
                airIn > miniIN && airIn < maxIN &&
                //max(T_ON * GAIN_HIGH, T_ON * GAIN_LOW) <= duration
                tp.MAXTIME >= time &&
                 //Valuta distanza
                !IsComplianceHighDistance(tp, holeDistance) &&
                //Valuta lunghezza
                !IsComplianceHighLength(tp, metrics) &&
                //Valuta numero fori
                !IsComplianceHighHoleNumber(tp, metrics) &&
                //Valuta lunghezza tracciato espirazione
                !IsComplianceExhaustTooLong(tp, metrics)
                )
            {
                return PipeEnum.HW_DetClass.B;
            }

            // Valuta classe C
            tp = new U_TreeParams(PipeEnum.HW_DetClass.C);
            if (
                GET_BALANCE(tree.i_num_hole[id], PipeEnum.HW_DetClass.C) <= res &&
                airIn > miniIN && airIn < maxIN &&
                //max(T_ON * GAIN_HIGH, T_ON * GAIN_LOW) <= duration
                tp.MAXTIME >= time &&
                 //Valuta distanza
                !IsComplianceHighDistance(tp, holeDistance) &&
                //Valuta lunghezza
                !IsComplianceHighLength(tp, metrics) &&
                //Valuta numero fori
                !IsComplianceHighHoleNumber(tp, metrics) &&
                //Valuta lunghezza tracciato espirazione
                !IsComplianceExhaustTooLong(tp, metrics)
                )
            {
                return PipeEnum.HW_DetClass.C;

            }


            // Nessuna classe soddisfatta
            return PipeEnum.HW_DetClass.none;
        }


        /// <summary>
        /// Ottiene la lista dei parametri non conformi per un foro specifico rispetto a una classe desiderata.
        /// </summary>
        /// <param name="tree">Albero della configurazione</param>
        /// <param name="hole">Foro di riferimento</param>
        /// <param name="id">Indice della configurazione</param>
        /// <param name="hole_class">Classe desiderata (A, B, o C)</param>
        /// <returns>Lista dei parametri non conformi, vuota se compliant</returns>
        public static List<PipeEnum.ClassWhy> GetClassWhy(T_PipeTree tree, T_Hole hole, int id, PipeEnum.HW_DetClass hole_class)
        {
            // An empty list means the branch meets hole_class. Reasons are added in a fixed order,
            // and several can appear together.
            List<PipeEnum.ClassWhy> ret = new List<PipeEnum.ClassWhy>();
            double fa100 = Math.Round(hole.r_sens, 3);
            double time = Math.Round(tree.i_max_time[id], 1);
            double holeDistance = GetComplianceHoleDistance(tree, hole);
            double airIn = tree.i_total_flow[id];
            double res = tree.i_c_closeness[id];
            double miniIN = RAM_Calcolo.Instance.current_Sensor.i_min_curve.GET_Value(RAM_Calcolo.Instance.current_Sensor.s_currentRPM);
            double maxIN = RAM_Calcolo.Instance.current_Sensor.i_max_curve.GET_Value(RAM_Calcolo.Instance.current_Sensor.s_currentRPM);
            U_ComplianceBranchMetrics metrics = GetComplianceBranchMetrics(tree, id);

            U_TreeParams tp = new U_TreeParams(hole_class);
            if (miniIN > airIn) ret.Add(PipeEnum.ClassWhy.LowFlow);
            if (maxIN < airIn) ret.Add(PipeEnum.ClassWhy.HighFlow);
            if (IsComplianceExhaustTooLong(tp, metrics)) ret.Add(PipeEnum.ClassWhy.ExLen);
            if (IsComplianceHighHoleNumber(tp, metrics)) ret.Add(PipeEnum.ClassWhy.HighHoleNum);
            if (tp.MAXTIME < time) ret.Add(PipeEnum.ClassWhy.LowTime);
            if (GET_BALANCE(tree.i_num_hole[id], hole_class) > Math.Round(res, 3)) ret.Add(PipeEnum.ClassWhy.LowBalancing);
            if (IsComplianceHighDistance(tp, holeDistance)) ret.Add(PipeEnum.ClassWhy.HighDist);
            if (IsComplianceHighLength(tp, metrics)) ret.Add(PipeEnum.ClassWhy.HighLen);

            return ret;
        }

        /// <summary>
        /// Imposta il percorso della cartella temp in base alla tipologia dell'operazione eseguita.
        /// </summary>
        /// <param name="path">Percorso del file da importare o esportare</param>
        /// <param name="import">True se il temp folder viene utilizzato per import, false per export</param>
        public static void ToTempFolder(string path, bool import)
        {
            // FOLDER_TEMP_IMPORT and FOLDER_TEMP_EXPORT must end with a separator, because the
            // names are joined by concatenation. The whole Imported or Exported folder is cleared
            // on every call, not only the subfolder for this file.
            if (import)
            {
                string dest = PipeStatic.FOLDER_TEMP_IMPORT + "Imported\\";
                string inDest = dest + Path.GetFileNameWithoutExtension(path) + "\\";

                if (Directory.Exists(dest))
                    DeleteDirectory(dest);

                if (!Directory.Exists(dest))
                    Directory.CreateDirectory(dest);

                paths[0] = dest;
                paths[1] = inDest;                
                // ExtractToDirectory creates inDest itself and throws if an entry would overwrite
                // an existing file. Deleting dest first keeps a repeat import of the same file
                // name from failing.
                System.IO.Compression.ZipFile.ExtractToDirectory(path, inDest);
            }
            else
            {
                string dest = PipeStatic.FOLDER_TEMP_EXPORT + "Exported\\";
                string inDest = dest + Path.GetFileNameWithoutExtension(path) + "\\";

                if (Directory.Exists(dest))
                    DeleteDirectory(dest);

                // For export only the empty target folder is prepared; ExportSolutionProcedure
                // fills it.
                if (!Directory.Exists(inDest))
                    Directory.CreateDirectory(inDest);

                paths[0] = dest;
                paths[1] = inDest;
            }
        }

        /// <summary>
        /// Cancella il percorso temporaneo impostato nella funzione ToTempFolder.
        /// </summary>
        private static void DeleteTempFolder()
        {
            if (Directory.Exists(paths[0]))
                DeleteDirectory(paths[0]);
        }

        /// <summary>
        /// Trasforma il file import di tipo json in soluzione.
        /// Gestisce la conversione da versione precedente del SW passando dalla classe RAM_GlobaleOLD.
        /// </summary>
        /// <param name="file">Percorso del file "Solution.ips" da convertire</param>
        /// <param name="AfterVersion1_0_0_9">True se il file proviene da una versione successiva alla 1.0.0.9</param>
        /// <returns>Risultato della conversione</returns>
        internal static R_Solution ImportJSONtoSolution(string file, Boolean AfterVersion1_0_0_9)
        {
            R_Solution newRam;

            if (AfterVersion1_0_0_9)
            {
                string text = System.IO.File.ReadAllText(file, System.Text.Encoding.UTF8);
                // The check runs on the same text, before deserializing, so that no object is
                // built from a "$type" outside the solution model.
                CheckSolutionTypes(text);
                newRam = JsonConvert.DeserializeObject<R_Solution>(text, new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.All,
                    Culture = System.Globalization.CultureInfo.InvariantCulture,
                    MaxDepth = 2048
                });
            }
            else
            {
                var replaced = System.IO.File.ReadAllText(file, System.Text.Encoding.UTF8).Replace("RAM_Globale", "RAM_GlobaleOLD").Replace("R_Solution", "R_SolutionOLD");
                // The check runs after the renaming, so the names validated are the OLD ones that
                // are actually deserialized.
                CheckSolutionTypes(replaced);
                var oldParam = JsonConvert.DeserializeObject<RAM_GlobaleOLD>(replaced, new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.All,
                    Culture = System.Globalization.CultureInfo.InvariantCulture,
                    MaxDepth = 2048
                });

                // The old root held solution, sensors and design as separate members; this
                // constructor joins them into the current model.
                newRam = new R_Solution(oldParam.Solution, oldParam.Sensors, oldParam.Design);
            }

            return newRam;
        }

        /// <summary>
        /// Verifica che tutti i tipi "$type" presenti nel file di soluzione appartengano al modello della soluzione.
        /// </summary>
        /// <param name="json">Contenuto json del file di soluzione</param>
        private static void CheckSolutionTypes(string json)
        {
            // Every "$type" in the text is resolved and checked here. With TypeNameHandling.All
            // the serializer creates whatever types those names give, so the check must run on the
            // exact text that is deserialized afterwards. Assembly names resolve only against this
            // list, compared case-insensitively. Any other assembly makes the resolver return
            // null, Type.GetType then returns null, and the import throws
            // JsonSerializationException.
            Assembly[] known =
            {
                typeof(PipeFunction).Assembly, typeof(R_Solution).Assembly, typeof(RAM_GlobaleOLD).Assembly, typeof(Point3D).Assembly,
                typeof(object).Assembly, typeof(HashSet<>).Assembly, typeof(Stack<>).Assembly
            };
            // Type.GetType calls this for every assembly name in the type string, including the
            // ones inside generic arguments. An argument from an unlisted assembly therefore
            // rejects the whole name.
            Func<AssemblyName, Assembly> resolver = n => known.FirstOrDefault(a => string.Equals(a.GetName().Name, n.Name, StringComparison.OrdinalIgnoreCase));

            using (var reader = new JsonTextReader(new StringReader(json)) { MaxDepth = 2048 })
            {
                while (reader.Read())
                {
                    // The second Read moves to the value token of the "$type" property. The
                    // property-name test matches at any nesting depth, so nested objects are
                    // checked as well as the root.
                    if (reader.TokenType == JsonToken.PropertyName && (string)reader.Value == "$type" && reader.Read())
                    {
                        string name = reader.Value as string;
                        // A "$type" whose value is not a string gives name == null and is
                        // rejected. With throwOnError false, an unresolvable name comes back as
                        // null instead of throwing.
                        Type t = name == null ? null : Type.GetType(name, resolver, null, false);
                        if (t == null || !IsSolutionType(t))
                            throw new JsonSerializationException("Tipo non ammesso nel file di soluzione: " + name);
                    }
                }
            }
        }

        /// <summary>
        /// Allowed types are: types from the four model assemblies, primitives, any enum, a few
        /// framework value types, and anything declared in System.Collections.Generic or
        /// System.Collections.ObjectModel. Arrays and closed generics pass only if every element or
        /// argument passes. For example, List&lt;R_Floor&gt; and Dictionary&lt;string, Point3D&gt;
        /// pass, while List&lt;FileInfo&gt; does not.
        /// </summary>
        private static bool IsSolutionType(Type t)
        {
            if (t.IsArray)
                return IsSolutionType(t.GetElementType());

            if (t.IsGenericType && !t.IsGenericTypeDefinition)
            {
                if (t.GetGenericArguments().Any(a => !IsSolutionType(a)))
                    return false;
                // From here on the open definition is tested. That is why typeof(Nullable<>) below
                // matches any Nullable<T> whose argument has already passed.
                t = t.GetGenericTypeDefinition();
            }

            // A model type placed in a new assembly must be added both here and to the known list
            // in CheckSolutionTypes. Otherwise every file that uses it fails to import.
            if (t.Assembly == typeof(PipeFunction).Assembly || t.Assembly == typeof(R_Solution).Assembly ||
                t.Assembly == typeof(RAM_GlobaleOLD).Assembly || t.Assembly == typeof(Point3D).Assembly)
                return true;

            // Enums pass whatever assembly declares them. typeof(object) lets a "$type" of
            // System.Object through.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(object) || t == typeof(decimal) ||
                t == typeof(Guid) || t == typeof(DateTime) || t == typeof(DateTimeOffset) || t == typeof(TimeSpan) || t == typeof(Nullable<>))
                return true;

            return t.Namespace == "System.Collections.Generic" || t.Namespace == "System.Collections.ObjectModel";
        }

        /// <summary>
        /// Procedura di caricamento della soluzione traformata in C# class per l'utilizzo all'interno del software.
        /// Viene caricato l'eventuale primo sensore (se presente) passandolo nella classe RAM_Globale.
        /// </summary>
        /// <param name="solution"></param>
        private static void ImportToRAM(R_Solution solution)
        {
            RAM_Globale.Instance.Solution = solution;
            RAM_Globale.Instance.CurrentSensor = solution.Sensors.FirstOrDefault();
            // The start snapshot is taken after the solution is in place, so a freshly loaded
            // solution compares equal in NeedToBeSaved.
            CalculateJSONStart(true);
        }


        /// <summary>
        /// Procedura di caricamento della soluzione sul database. La funzione gestisce l'inserimento dei sensori, detectors, disegni ccad,.....
        /// </summary>
        /// <param name="solution"></param>
        private static void ImportToDB(R_Solution solution)
        {
            // Each id is checked against its table and, on a collision, replaced by a new Guid
            // before insert. Children are inserted after their parent, so they carry the parent's
            // final id. Collisions are checked against the database only, not between rows of the
            // same import.
            PipeConn myConn = new PipeConn();
            List<Guid> lid = new List<Guid>();

            //verifico che siano diversi i guid della soluzione.
            if (myConn.GET_ExistId("solutions", solution.i_id))
                solution.i_id = Guid.NewGuid();

            //inseriesco la soluzione (senza foglio di lavoro).
            myConn.INSERT_Solution(solution);

            //carico i sensori.
            foreach (var sen in solution.Sensors)
            {
                if (sen != null)
                {
                    //verifico che siano diversi i guid del sensori.
                    if (myConn.GET_ExistId("sensors", sen.i_id))
                        sen.i_id = Guid.NewGuid();

                    myConn.INSERT_Sensor(sen, solution.i_id);
                    lid.Add(sen.i_id);

                    //carico detectors
                    foreach (var det in sen.i_detectors)
                    {
                        if (det != null)
                        {
                            //verifico che siano diversi i guid delle Detectors.
                            if (myConn.GET_ExistId("detectors", det.i_id))
                                det.i_id = Guid.NewGuid();

                            myConn.INSERT_Detector(det, solution.i_id, sen.i_id);
                            lid.Add(det.i_id);
                        }
                    }
                    //carico Nacs
                    foreach (var nac in sen.i_nac)
                    {
                        if (nac != null)
                        {
                            //verifico che siano diversi i guid delle NAC.
                            if (myConn.GET_ExistId("nacs", nac.i_id))
                                nac.i_id = Guid.NewGuid();

                            myConn.INSERT_Nac(nac, solution.i_id, sen.i_id);
                            lid.Add(nac.i_id);
                        }
                    }
                    //carico Reles
                    foreach (var rel in sen.i_rele)
                    {
                        if (rel != null)
                        {
                            //verifico che siano diversi i guid delle RELE.
                            if (myConn.GET_ExistId("rele", rel.i_id))
                                rel.i_id = Guid.NewGuid();

                            myConn.INSERT_Rele(rel, solution.i_id, sen.i_id);
                            lid.Add(rel.i_id);
                        }
                    }
                }

            }

            //carico floors
            foreach (var fl in solution.Design.r_Floor)
            {
                if (fl != null)
                {
                    //verifico che siano diversi i guid dei Floors.
                    if (myConn.GET_ExistId("floors", fl.i_id))
                        fl.i_id = Guid.NewGuid();

                    myConn.INSERT_Floor(fl, solution.i_id);
                    lid.Add(fl.i_id);
                }
            }
        }

        /// <summary>
        /// This writes paths[1]\{i_id}\{i_id}.ips and copies each floor's DWG beside it, from the
        /// designer folder when FromRAM is true and from the database folder otherwise.
        /// </summary>
        private static void ExportSolutionProcedure(string path, R_Solution solution, bool FromRAM)
        {
            string solutionPath = string.Format("{0}\\{1}\\", paths[1], solution.i_id);
            Directory.CreateDirectory(solutionPath);

            string solutionFile = Path.GetFileName(path);
            string pathJSON = string.Format("{0}{1}.ips", solutionPath, solution.i_id);

            string jsonSolution = JsonConvert.SerializeObject(
                 solution,
                 new JsonSerializerSettings
                 {
                     TypeNameHandling = TypeNameHandling.All,
                     Culture = System.Globalization.CultureInfo.InvariantCulture,
                     MaxDepth = 2048
                 }
             );

            File.WriteAllText(pathJSON, jsonSolution);
            foreach (R_Floor rfSource in solution.Design.r_Floor)
            {
                try
                {
                    if (rfSource == null)
                        continue;

                    if (String.IsNullOrEmpty(rfSource.i_dwg))
                        continue;

                    if (FromRAM)
                        File.Copy(PipeStatic.FOLDER_DESIGNER_DWGS + rfSource.i_dwg, solutionPath + rfSource.i_dwg, true);
                    else
                        File.Copy(PipeStatic.FOLDER_DB_DWGS + rfSource.i_dwg, solutionPath + rfSource.i_dwg, true);
                }
                catch (Exception ex)
                {
                    // The JSON is already on disk, so blanking i_dwg changes only the in-memory
                    // floor, not the exported file. With FromRAM that floor belongs to the open
                    // solution, so its JSON no longer matches JsonStart.
                    rfSource.i_dwg = "";
                    LogManager.GetCurrentClassLogger().Error(ex.Message);
                }
            }
        }

        /// <summary>
        /// Funziona di import della soluzione specificata nel percorso data la tipologia di destinazione.
        /// Se nel percorso vi sono più di una soluzione, viene mostrata la pagina di selezione della soluzione.
        /// </summary>
        /// <param name="path">Percorso del file da importare</param>
        /// <param name="toRAM">True per importare su RAM, false per importare nel database</param>
        /// <param name="fromStartup">True se l'import è fatto dall'avvio del SW</param>
        public static Boolean ImportSolution(string path, Boolean toRAM, Boolean fromStartup = false)
        {

            try
            {
                //Descompresso il file per l'import
                ToTempFolder(path, true);

                //richiesta dall avvio del SW
                if (fromStartup)
                {
                    // At startup, several solutions open the picker and return false. This branch
                    // returns before DeleteTempFolder, so the extracted files stay until the next
                    // ToTempFolder call deletes the Imported folder.
                    if (Directory.GetDirectories(paths[1]).Length > 1)
                    {
                        //Più di una soluzione presente nel file Import.
                        FormSelectSolutions fss = new FormSelectSolutions("ImportDB", Directory.GetDirectories(paths[1]));
                        fss.ShowDialog();
                        return false;
                    }
                    else if (Directory.GetDirectories(paths[1]).Length == 1)
                    {
                        foreach (var file in Directory.GetFiles(Directory.GetDirectories(paths[1])[0]))
                        {
                            if (Path.GetExtension(file) == ".ips")
                                ImportToRAM(ImportJSONtoSolution(file, true));
                            else
                                File.Copy(file, PipeStatic.FOLDER_DESIGNER_DWGS + Path.GetFileName(file), true);
                        }
                    }
                    else
                    {
                        foreach (var file in Directory.GetFiles(paths[1]))
                        {
                            if (Path.GetExtension(file) == ".ips")
                                ImportToRAM(ImportJSONtoSolution(file, false));
                            else
                                File.Copy(file, PipeStatic.FOLDER_DESIGNER_DWGS + Path.GetFileName(file), true);
                        }
                    }
                    return true;
                }

                if (Directory.GetDirectories(paths[1]).Length > 1)
                {
                    //Più di una soluzione presente nel file Import.
                    FormSelectSolutions fss;
                    if (toRAM)
                        fss = new FormSelectSolutions("ImportOne", Directory.GetDirectories(paths[1]));
                    else
                        fss = new FormSelectSolutions("ImportDB", Directory.GetDirectories(paths[1]));

                    // DeleteTempFolder runs as soon as this modal dialog returns. Everything the
                    // form reads from paths[1] must therefore be finished before it closes.
                    fss.ShowDialog();
                }
                else
                {
                    if (Directory.GetDirectories(paths[1]).Length == 1)
                    {
                        if (Directory.GetFiles(Directory.GetDirectories(paths[1])[0]).Length > 1)
                        {
                            foreach (var file in Directory.GetFiles(Directory.GetDirectories(paths[1])[0]))
                            {
                                if (Path.GetExtension(file) == ".ips")
                                {
                                    if (toRAM)
                                        ImportToRAM(ImportJSONtoSolution(file, true));
                                    else
                                        ImportToDB(ImportJSONtoSolution(file, true));
                                }
                                else
                                {
                                    if (toRAM)
                                        File.Copy(file, PipeStatic.FOLDER_DESIGNER_DWGS + Path.GetFileName(file), true);
                                    else
                                        File.Copy(file, PipeStatic.FOLDER_DB_DWGS + Path.GetFileName(file), true);
                                }
                            }
                        }
                        else
                        {
                            // When the folder holds a single file, that file is loaded as the
                            // solution without its extension being checked.
                            if (toRAM)
                                ImportToRAM(ImportJSONtoSolution(Directory.GetFiles(Directory.GetDirectories(paths[1])[0])[0], true));
                            else
                                ImportToDB(ImportJSONtoSolution(Directory.GetFiles(Directory.GetDirectories(paths[1])[0])[0], true));
                        }

                    }
                    else
                    {
                        foreach (var file in Directory.GetFiles(paths[1]))
                        {
                            if (Path.GetExtension(file) == ".ips")
                            {
                                if (toRAM)
                                    ImportToRAM(ImportJSONtoSolution(file, false));
                                else
                                    ImportToDB(ImportJSONtoSolution(file, false));
                            }
                            else
                            {
                                if (toRAM)
                                    File.Copy(file, PipeStatic.FOLDER_DESIGNER_DWGS + Path.GetFileName(file), true);
                                else
                                    File.Copy(file, PipeStatic.FOLDER_DB_DWGS + Path.GetFileName(file), true);
                            }
                        }
                    }
                }

                //eliminazione cartella temporanea per l'import.
                DeleteTempFolder();
                return true;
            }
            catch (Exception ex)
            {
                // Any failure above ends here. That includes a path that is not a zip archive,
                // such as a bare JSON .ips, which fails extraction. The file itself is then copied
                // into paths[1] and loaded with the old-format reader, even if it was written in
                // the current format.
                try
                {
                    //in caso di eccezione resta dentro al metodo e cerco di caricare l'import anche se con mancanza di alcuni dati relativi alla versione di provenienza. 
                    //caso visto con versioni del frontone inferiori alla 3.0.6:
                    //  - import in RAM - file Solution senza l'inizializzazione di alcuni parametri interni;
                    //  - import in DB. - file Solution non funzionante e non serializzabile con JSON;

                    if (!Directory.Exists(paths[1]))
                        Directory.CreateDirectory(paths[1]);

                    // File.Copy without overwrite throws if the name already exists in paths[1].
                    // That sends control to the inner catch, which returns false.
                    File.Copy(path, paths[1] + Path.GetFileName(path));

                    if (toRAM)
                    {
                        LogManager.GetCurrentClassLogger().Warn(ex.Message);
                        foreach (var file in Directory.GetFiles(paths[1]))
                        {
                            if (Path.GetExtension(file) == ".ips")
                            {
                                ImportToRAM(ImportJSONtoSolution(file, false));
                            }
                        }
                    }
                    else
                    {
                        foreach (var file in Directory.GetFiles(paths[1]))
                        {
                            if (Path.GetExtension(file) == ".ips")
                            {
                                ImportToDB(ImportJSONtoSolution(file, false));
                            }
                        }
                    }

                    DeleteTempFolder();
                    return true;
                }
                catch (Exception ex2)
                {
                    //catch di qualsiasi eccezione.
                    DeleteTempFolder();
                    LogManager.GetCurrentClassLogger().Error(ex2.Message);
                    return false;
                }
            }
        }
        /// <summary>
        /// Funzione per l'esportazione della soluzione in formato json.
        /// </summary>
        /// <param name="path">Percorso del file di export</param>
        /// <param name="FromRAM">True se l'export è della soluzione corrente in RAM. False se esportata la soluzione dalla schermata Dashboard</param>
        /// <param name="solutions">List<Solution> contenuto le soluzioni selezionate da esportare</param>
        public static void ExportSolution(string path, Boolean FromRAM, List<R_Solution> solutions = null)
        {
            // The zip is built from paths[1] without the base folder, so its root holds one {i_id}
            // folder per solution. That is the layout ImportSolution reads as the current format.
            try
            {
                //Creo cartella temporanea per l'export
                ToTempFolder(path, false);

                //Esporto da RAM
                if (FromRAM)
                {
                    ExportSolutionProcedure(path, RAM_Globale.Instance.Solution, true);

                    //Eseguo la compression del file in una cartella unica.
                    System.IO.Compression.ZipFile.CreateFromDirectory(paths[1], path);
                }
                else
                {
                    //Esporto da Database
                    foreach (var sol in solutions)
                    {
                        // solutions must be non-null here. A null list throws, ends in the catch
                        // with only a log entry, and nothing is written.
                        ExportSolutionProcedure(path, sol, false);
                    }

                    //Eseguo la compression del file in una cartella unica.
                    System.IO.Compression.ZipFile.CreateFromDirectory(paths[1], path);
                }
                // This runs only on success. After a failure the export temp folder stays until
                // the next ToTempFolder(..., false) deletes it. CreateFromDirectory also throws if
                // the target file already exists, which ends in the same catch.
                DeleteDirectory(paths[0]);
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.Message);
            }
        }

        /// <summary>
        /// This reads from paths[1] as left by the last ToTempFolder(..., true). Each solution's
        /// folder is paths[1] + i_id, with no separator added, so paths[1] must end with one.
        /// </summary>
        public static void ImportSolutions(List<R_Solution> solutions, bool toRAM)
        {
            foreach (var r in solutions)
            {
                if (toRAM)
                {
                    // More than one file means DWGs sit beside the .ips. Only those are copied;
                    // the .ips is skipped because r is already the deserialized solution.
                    if (Directory.GetFiles(string.Format("{0}{1}", paths[1], r.i_id)).Length > 1)
                    {
                        foreach (var file in Directory.GetFiles(string.Format("{0}{1}", paths[1], r.i_id)))
                        {
                            if (Path.GetExtension(file) != ".ips")
                                File.Copy(file, PipeStatic.FOLDER_DESIGNER_DWGS + Path.GetFileName(file), true);
                        }
                    }

                    ImportToRAM(r);
                }
                else
                {
                    if (Directory.GetFiles(string.Format("{0}{1}", paths[1], r.i_id)).Length > 1)
                    {
                        foreach (var file in Directory.GetFiles(string.Format("{0}{1}", paths[1], r.i_id)))
                        {
                            if (Path.GetExtension(file) != ".ips")
                                File.Copy(file, PipeStatic.FOLDER_DB_DWGS + Path.GetFileName(file), true);
                        }
                    }

                    ImportToDB(r);
                }
            }
        }

        /// <summary>
        /// Elimina la cartella e tutti i suoi files contenuti. La funzione è stata impostata per la funzionalità degli import dei disegni nonchè delle altre funzioni che 
        /// devono gestire la cancellazione dei sotto livelli di directory e dei file ereditando anche i files presenti o inseriti da altri programmi. La funzione Directory.Delete()
        /// non svolgeva benissimo il suo lavoro contenuta in un ciclo di chiamate per la cancellazione dei sottolivelli.
        /// </summary>
        /// <param name="targetDir">Directory da cancellare</param>
        public static void DeleteDirectory(string targetDir)
        {
            try
            {
                // Attributes are reset to Normal first, because read-only files and folders make
                // the deletes fail. Errors are logged, not thrown, so callers cannot tell whether
                // the folder is gone.
                File.SetAttributes(targetDir, FileAttributes.Normal);

                string[] files = Directory.GetFiles(targetDir);
                string[] dirs = Directory.GetDirectories(targetDir);

                foreach (string file in files)
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }

                foreach (string dir in dirs)
                {
                    DeleteDirectory(dir);
                }

                // This delete is not recursive, so the folder must already be empty. If anything
                // inside failed to go, this throws and the error is logged.
                Directory.Delete(targetDir, false);
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.Message);
            }
        }

        /// <summary>
        /// Ritorna l'oggetto XElement caricato dal file di traduzione corrispondente al linguaggio passato in input.
        /// </summary>
        /// <param name="i_lan">Linguaggio di traduzione</param>
        /// <returns>XElement contenente il file di traduzione</returns>
        public static XElement GET_XElement_TRAD(PipeEnum.SW_LANGUAGE i_lan)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            XElement xe = null;
            try
            {
                // The result is null when the file is missing or is not valid XML.
                xe = XElement.Load(GET_Traductor_File(i_lan));
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }
            return xe;
        }

        /// <summary>
        /// Salva nel file INI la stringa specificata nella sezione e kay corrispondente.
        /// Se il file non è presente viene ricreato e sovrascritto.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void SET_STR_INIFILE(string path, string section, string key, string value)
        {
            IniParser ini = new IniParser(path, true);
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            try
            {
                ini.AddSetting(section, key, value);
                ini.SaveSettings();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Scrive l'oggetto XElement specificando il file di traduzione in funzione della lingua impostata.
        /// </summary>
        /// <param name="i_lan">Lingua di traduzione</param>
        /// <param name="xelement">Oggetto XElement di traduzione</param>
        public static void SET_XElement_TRAD(PipeEnum.SW_LANGUAGE i_lan, XElement xelement)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            try
            {
                xelement.Save(GET_Traductor_File(i_lan));
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }
        }

        /// <summary>
        /// Ritorna il percorso del file di traduzione xml in funzione della lingua in input.
        /// </summary>
        /// <param name="i_lan">Lingua di traduzione</param>
        /// <returns>Percorso del file xml di traduzione</returns>
        public static string GET_Traductor_File(PipeEnum.SW_LANGUAGE i_lan)
        {
            NLog.Logger logger = LogManager.GetCurrentClassLogger();
            string s = "";
            try
            {
                // A language without a case returns "". GET_XElement_TRAD then logs the load
                // failure and returns null.
                switch (i_lan)
                {
                    case PipeEnum.SW_LANGUAGE.EN:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "en.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.IT:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "it.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.ES:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "es.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.PR:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "pr.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.DE:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "de.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.DA:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "da.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.HR:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "hr.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.NL:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "nl.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.FR:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "fr.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.EL:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "el.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.FI:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "fi.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.IS:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "is.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.TR:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "tr.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.LT:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "lt.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.RS:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "rs.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.PL:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "pl.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.NO:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "no.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.RO:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "ro.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.RU:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "ru.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.EE:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "ee.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.HU:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "hu.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.LV:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "lv.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.SE:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "se.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.BG:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "bg.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.SI:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "si.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.CZ:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "cz.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.IR:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "ir.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.ARB:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "arb.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.GE:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "ge.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.MK:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "mk.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.EB:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "eb.xml";
                        break;
                    case PipeEnum.SW_LANGUAGE.AL:
                        s = PipeStatic.FOLDER_LANGUAGE_DIR + "al.xml";
                        break;
						
					case PipeEnum.SW_LANGUAGE.SK:
						s = PipeStatic.FOLDER_LANGUAGE_DIR + "sk.xml";
						break;

				}
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }

            return s;
        }

        /// <summary>
        /// Visualizza una form di dialogo con il messaggio in input. A seconda che venga passato o meno 'textbtn2' viene visualizzato
        /// rispettivamente la form di messaggio con 2 opzioni o di messaggio semplice.
        /// </summary>
        /// <param name="message">Messaggio da visualizzare all'utente</param>
        /// <param name="textbtn1">Stringa del primo pulsante</param>
        /// <param name="textbtn2">Stringa del secondo pulsante</param>
        /// <returns></returns>
        public static DialogResult MessageToUser(string message, string textbtn1, string textbtn2 = "")
        {
            try
            {
                FormDialogQuestion fdq;

                if (string.IsNullOrEmpty(textbtn2))
                {
                    fdq = new FormDialogQuestion(message, textbtn1, null);
                }
                else
                {
                    fdq = new FormDialogQuestion(message, textbtn1, textbtn2);
                }
                return fdq.ShowDialog();
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.Message);
                return DialogResult.Cancel;
            }
        }
    }
}
