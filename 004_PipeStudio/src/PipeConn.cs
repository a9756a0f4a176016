/*
 * Stores and loads the project model in one SQLite file through a single SQLiteConnection held by
 * each instance: solutions, their sensors, each sensor's detectors, NAC and relay I/O, and the
 * solution's floors. The data-access methods open that connection, run one command or fill one
 * DataSet, and close it again, so each call works on its own and nothing is wrapped in a
 * transaction. Reads go top-down: GET_Solution reads the solution row and then calls GET_Sensors
 * and GET_Floor, and GET_Sensors calls GET_Detectors, GET_Nacs and GET_Rele for every sensor row.
 * Raw column values become typed fields through the Get*Safe helpers, ParseDateTimeSafe and
 * ParseIpSafe, which fall back to defaults for null or unparseable values. Inserts and updates
 * take their SQL text and parameters from PipeFunction and each model's GET_Dictionary, and any
 * table name joined into SQL text is first checked against KnownTables.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;

namespace PipeStudio
{
    /// <summary>
    /// Most failures are caught and logged inside each method, which then returns a neutral value:
    /// 0, false, null, an empty list or an empty array, depending on the method. Callers cannot
    /// tell a failed write from a write that changed no rows, so any caller that needs to react to
    /// errors has to check the log or the return count.
    /// </summary>
    class PipeConn
    {
        /// <summary>
        /// The one connection shared by every method of the instance. It is built in SetConnection
        /// and stays null if that fails; Connect then reports Broken, and each query throws into
        /// its method's catch. Each method opens it at the start and closes it when done.
        /// </summary>
        private SQLiteConnection sql_con;
        /// <summary>
        /// Assigned in the constructor before SetConnection runs, so a failure while building the
        /// connection can already be logged. The static ParseDateTimeSafe takes a logger argument
        /// and does not read this field.
        /// </summary>
        public NLog.Logger logger;
        /// <summary>
        /// Formats passed together to DateTime.TryParseExact under InvariantCulture, which tries
        /// them in array order and keeps the first that matches. So "03/04/2020" is read as day 3
        /// of month 4 by "dd/MM/yyyy", while "04/13/2020" fails every day-first pattern because 13
        /// is not a month, and then matches "MM/dd/yyyy". "FFFFFFF" accepts zero to seven fraction
        /// digits, while "fffffff" and "fff" need exactly seven or three.
        /// </summary>
        static readonly string[] KnownFormats =
        {
            // SQLite classico + varianti
            "yyyy-MM-dd HH:mm:ss.FFFFFFF",
            "yyyy-MM-dd HH:mm:ss",
            "yyyy-MM-dd HH:mm",
            "yyyy-MM-dd",

            // ISO-like con T
            "yyyy-MM-ddTHH:mm:ss.FFFFFFF",
            "yyyy-MM-ddTHH:mm:ss",
            "yyyy-MM-ddTHH:mm",

            // Europei (IT/UE)
            "dd-MM-yyyy HH:mm",
            "dd-MM-yyyy hh:mm",
            "dd/MM/yyyy HH:mm",
            "dd/MM/yyyy hh:mm",
            "dd-MM-yyyy",
            "dd/MM/yyyy",

            // US
            "MM/dd/yyyy HH:mm",
            "MM/dd/yyyy hh:mm tt",
            "M/d/yyyy h:mm tt",
            "M/d/yyyy",
            "MM/dd/yyyy",

            // Con millisecondi
            "yyyy-MM-dd HH:mm:ss.fffffff",
            "yyyy-MM-dd HH:mm:ss.fff",
        };

        /// <summary>
        /// Cultures tried one after another by ParseDateTimeSafe, and only for strings that match
        /// no entry of KnownFormats. The first culture whose TryParse succeeds decides the result,
        /// so the order sets how an ambiguous free-form string is read. For example "3 aprile 2020"
        /// is not accepted by InvariantCulture but is by it-IT, which gives day 3 of month 4.
        /// </summary>
        static readonly CultureInfo[] TryCultures =
        {
            CultureInfo.InvariantCulture,
            new CultureInfo("it-IT"),
            new CultureInfo("en-GB"),
            new CultureInfo("fr-FR"),
            new CultureInfo("de-DE"),
            new CultureInfo("es-ES"),
            new CultureInfo("pt-PT"),
            new CultureInfo("en-US"),
            new CultureInfo("es-CO"),
            new CultureInfo("es-MX"),
            new CultureInfo("es-AR"),
            new CultureInfo("es-CL"),
            new CultureInfo("es-PE"),
            new CultureInfo("pt-BR"),
        };

        /// <summary>
        /// Whitelist of table names that callers may pass in. Table names cannot be bound as SQL
        /// parameters, so GET_ExistId, UPDATE_CleanTable and DELETE_ElementById join the name into
        /// the command text only after it passes this set. The comparer ignores case, so "FLOORS"
        /// is accepted as well.
        /// </summary>
        static readonly HashSet<string> KnownTables = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "info", "floors", "solutions", "sensors", "detectors", "nacs", "rele"
        };

        /// <summary>
        /// Turns a loosely typed column value into a DateTime and returns fallback instead of
        /// throwing. A DateTime comes back unchanged. long, int and double go to TryFromLong as raw
        /// numbers. Anything else is converted with ToString and tried first against KnownFormats,
        /// then against each of TryCultures, and last against CurrentCulture. Types such as float,
        /// decimal or short are not matched by the numeric checks, so they go the string route.
        /// </summary>
        public static DateTime ParseDateTimeSafe(object v, NLog.Logger logger, DateTime fallback)
        {
            try
            {
                // GetVal already maps DBNull to null, but this method is public and may also get
                // raw reader values, so both forms of "no value" are checked here.
                if (v == null || v == DBNull.Value)
                    return fallback;

                // 1) Se è già DateTime
                if (v is DateTime dt) return dt;

                // 2) Se è numerico: Ticks, Unix ms, Unix s
                if (v is long lv)
                {
                    // The long goes through the magnitude rules in TryFromLong. That method
                    // decides between .NET ticks, Unix milliseconds and Unix seconds by size
                    // alone.
                    return TryFromLong(lv, fallback);
                }
                if (v is int iv)
                {
                    // The int is widened to long first. The largest int is 2,147,483,647, so an
                    // int can only reach the Unix-seconds range above 1,000,000,000 and never the
                    // milliseconds or ticks ranges. Any int up to 1,000,000,000 returns fallback.
                    return TryFromLong(iv, fallback);
                }
                if (v is double dv)
                {
                    // The cast drops the fraction toward zero, so 1700000000.9 is treated as
                    // 1700000000 Unix seconds and any sub-second part is lost.
                    return TryFromLong((long)dv, fallback);
                }

                // 3) Stringhe: prova formati noti e varie culture
                var s = v.ToString();
                // Empty or blank text returns fallback without writing a warning. Only text that
                // has content and still fails to parse is logged below.
                if (string.IsNullOrWhiteSpace(s))
                    return fallback;

                // Trimming first lets the exact patterns match text that has leading or trailing
                // spaces. AllowWhiteSpaces then also accepts extra spaces inside the text.
                s = s.Trim();

                // AssumeLocal marks results that carry no offset as local time. This matches the
                // local-kind values that TryFromLong returns for numeric input.
                if (DateTime.TryParseExact(s,
                      KnownFormats,
                      CultureInfo.InvariantCulture,
                      DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.AssumeLocal,
                      out var exact))
                {
                    return exact;
                }
                // The loop stops at the first culture that succeeds. A day-first culture listed
                // earlier therefore wins over en-US for text like "03/04/2020 10:00 PM" if that
                // text gets past the exact patterns.
                foreach (var ci in TryCultures)
                {
                    if (DateTime.TryParse(s, ci, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.AssumeLocal, out var local))
                    {
                        return local;
                    }
                }
                // CurrentCulture is the last try. It may repeat a culture from the list above, and
                // it only matters when the machine culture is none of the listed ones.
                if (DateTime.TryParse(s, CultureInfo.CurrentCulture,
                                      DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.AssumeLocal,
                                      out var guessed))
                {
                    return guessed;
                }

                // The warning logs the trimmed text and the runtime type, so values that keep
                // falling back to the default can be traced to their source type.
                logger?.Warn($"ParseDateTimeSafe: impossibile parsare '{s}' (type={v.GetType().FullName}).");
                return fallback;
            }
            catch (Exception ex)
            {
                // Reached only if something throws on the way, for example a ToString override on
                // an unusual value. The caller still gets fallback, so it never sees an exception
                // from this method.
                logger?.Error(ex, $"ParseDateTimeSafe: errore parsing (value='{v ?? "null"}').");
                return fallback;
            }
        }

        /// <summary>
        /// Guesses the unit of a number by its size. Above 10^13 it is DateTime ticks. Between
        /// 10^10 and 10^13 it is Unix milliseconds. Between 10^9 and 10^10 it is Unix seconds.
        /// Anything at or below 10^9 gives fallback. For example 1,700,000,000 is taken as seconds,
        /// and 1,700,000,000,000 as milliseconds. Both are converted to local time.
        /// </summary>
        private static DateTime TryFromLong(long value, DateTime fallback)
        {
            try
            {
                // Zero and negative values give fallback. So the Unix epoch itself, and any
                // instant before it, can never be produced from a number.
                if (value <= 0) return fallback;

                // Read as ticks and marked Local. A value above DateTime.MaxValue.Ticks makes the
                // constructor throw, and the catch below then returns fallback.
                if (value > 10_000_000_000_000L)   // sicuramente ticks/ns
                    return new DateTime(value, DateTimeKind.Local);

                // FromUnixTimeMilliseconds works in UTC, and LocalDateTime converts the result to
                // the machine time zone, so the same stored number shows a different wall-clock
                // time on machines in different zones.
                if (value > 10_000_000_000L)      // > 1e10 → probabilmente millisecondi
                    return DateTimeOffset.FromUnixTimeMilliseconds(value).LocalDateTime;

                // Same conversion in whole seconds. For example 1,000,000,001 becomes a moment one
                // second and one billion seconds after the epoch, shown in local time.
                if (value > 1_000_000_000L)       // > 1e9 → probabilmente secondi UNIX
                    return DateTimeOffset.FromUnixTimeSeconds(value).LocalDateTime;

                // Numbers from 1 to 1,000,000,000 fit none of the ranges. For example 86400
                // returns fallback and is not treated as one day after the epoch.
                return fallback;
            }
            catch
            {
                // Catches range errors from the DateTime and DateTimeOffset conversions, so the
                // numeric route has the same no-throw behavior as the string route.
                return fallback;
            }
        }

        /// <summary>
        /// Sets up the logger and builds the connection object but does not open it. The database
        /// file is not touched until a method calls Connect or CREATE_AllTables runs.
        /// </summary>
        public PipeConn()
        {
            this.logger = NLog.LogManager.GetCurrentClassLogger();
            SetConnection();
        }

        /// <summary>
        /// Opens the shared connection if it is not already open and returns the state that
        /// results. A failed Open is logged and not rethrown, so callers that ignore the result go
        /// on and fail at their own command, inside their own catch.
        /// </summary>
        ConnectionState Connect()
        {
            try
            {
                if (sql_con == null)
                {
                    logger.Error("Connect() fallita: sql_con è NULL.");
                    return ConnectionState.Broken;
                }

                // Open is called only when the state is not Open, so calling Connect twice in a
                // row, as RunNQuery does after callers that already connected, is harmless.
                if (sql_con.State != ConnectionState.Open)
                    sql_con.Open();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Connect() - Errore apertura connessione SQLite.");
            }

            // The state is read after the attempt, so a failed Open shows up as whatever state the
            // connection was left in, not as a thrown error.
            return sql_con?.State ?? ConnectionState.Broken;
        }

        /// <summary>
        /// Closes the shared connection unless it is already closed. Several methods call it twice
        /// on one path, once in the body and once in finally, and the second call does nothing.
        /// </summary>
        ConnectionState Disconnect()
        {
            try
            {
                if (sql_con == null) return ConnectionState.Closed;

                if (sql_con.State != ConnectionState.Closed)
                    sql_con.Close();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Disconnect() - Errore chiusura connessione SQLite.");
            }

            // A null connection counts as Closed here, while Connect reports Broken for the same
            // case. The two methods report a missing connection differently.
            return sql_con?.State ?? ConnectionState.Closed;
        }

        /// <summary>
        /// Variant for reader-based queries: the reader is closed before the connection, and a
        /// failure while closing the reader is only a warning, so the connection close below still
        /// runs.
        /// </summary>
        ConnectionState Disconnect(SQLiteDataReader reader)
        {
            try
            {
                try
                {
                    reader?.Close();
                }
                catch (Exception exReader)
                {
                    logger.Warn(exReader, "Disconnect(reader) - Errore chiusura reader.");
                }

                // After the reader is closed this behaves exactly like the plain Disconnect,
                // including its return value.
                return Disconnect();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Disconnect(reader) - Errore generico.");
                return sql_con?.State ?? ConnectionState.Closed;
            }
        }

        /// <summary>
        /// Builds the connection object only. The string concatenates PipeStatic.FOLDER_DB directly
        /// with "pipe.db", so the folder value must end with a path separator: a folder "C:\data"
        /// would give "C:\datapipe.db". Failures are logged and leave sql_con null.
        /// </summary>
        private void SetConnection()
        {
            try
            {
                string con_string = string.Format("Data Source={0}pipe.db;Version=3;New=False;Compress=True;", PipeStatic.FOLDER_DB);
                sql_con = new SQLiteConnection(con_string);
            }
            catch (Exception ex)
            {
                if (logger != null)
                    logger.Error(ex, "SetConnection() - Errore creazione SQLiteConnection.");
            }
        }

        /// <summary>
        /// Runs a statement that returns no rows on the shared connection and reports 1 for success
        /// or 0 for any failure, whatever the number of rows affected. CREATE_AllTables adds these
        /// up to count the statements that succeeded.
        /// </summary>
        private int RunNQuery(SQLiteCommand query)
        {
            try
            {
                if (query == null)
                {
                    logger.Warn("RunNQuery() - query NULL.");
                    return 0;
                }

                // The returned state is not checked; if opening fails, ExecuteNonQuery throws and
                // the catch below turns that into 0.
                Connect();

                // se non ha connection, assegna sql_con
                if (query.Connection == null)
                    query.Connection = sql_con;

                query.ExecuteNonQuery();
                return 1;
            }
            catch (Exception ex)
            {
                logger.Warn(ex, "RunNQuery() - Errore ExecuteNonQuery.");
                return 0;
            }
            finally
            {
                // The finally block closes the shared connection after every statement, success or
                // failure. So a batch of calls pays one open and one close per statement.
                Disconnect();
            }
        }

        /// <summary>
        /// Tests whether a column is present in a filled table. The read methods use this to tell
        /// databases created before an ALTER TABLE step from newer ones, since SELECT * only
        /// returns columns that exist.
        /// </summary>
        private static bool ColExists(DataTable t, string colName)
        {
            return t != null && t.Columns != null && t.Columns.Contains(colName);
        }

        /// <summary>
        /// Reads a cell by the column's ordinal in the row's own table and maps DBNull to null.
        /// This lets the Get*Safe helpers treat "no value" as a plain null check. Any error, such
        /// as a column from another table, also gives null.
        /// </summary>
        private static object GetVal(DataRow row, DataColumn col)
        {
            try
            {
                // usa l’ordinal della colonna rispetto al DataTable del row
                // (ItemArray ha l’ordine dei DataColumn della tabella)
                object v = row.ItemArray[col.Ordinal];
                return (v == DBNull.Value) ? null : v;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Null becomes "" instead of null, so string fields filled from nullable columns never
        /// hold null.
        /// </summary>
        private static string GetStringSafe(object v)
        {
            return v == null ? "" : v.ToString();
        }

        /// <summary>
        /// Converts a cell to int, falling back to def. SQLite INTEGER cells usually arrive as
        /// long. Text goes through an invariant parse that allows surrounding spaces, so " 42 "
        /// gives 42, "4.5" gives def, and a REAL 4.0 gives 4 because its text is "4".
        /// </summary>
        private static int GetIntSafe(object v, int def = 0)
        {
            try
            {
                if (v == null) return def;
                if (v is int i) return i;
                // The cast keeps only the low 32 bits in an unchecked context, so 4294967297 would
                // become 1 and not def.
                if (v is long l) return (int)l;
                if (int.TryParse(v.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int r)) return r;
            }
            catch { }
            return def;
        }

        /// <summary>
        /// Converts a cell to bool. Numbers count as true when nonzero. Text tries bool.TryParse
        /// first, so "True" and "false" work, then an integer parse, so "1" is true and "0" false.
        /// Other text, such as "yes", gives def.
        /// </summary>
        private static bool GetBoolSafe(object v, bool def = false)
        {
            try
            {
                if (v == null) return def;
                if (v is bool b) return b;
                if (v is int i) return i != 0;
                if (v is long l) return l != 0;
                if (bool.TryParse(v.ToString(), out bool r)) return r;
                // This integer parse uses the current culture, unlike GetIntSafe, which parses
                // with InvariantCulture.
                if (int.TryParse(v.ToString(), out int ii)) return ii != 0;
            }
            catch { }
            return def;
        }

        /// <summary>
        /// Parses the cell text as a Guid. When TryParse fails it leaves g as Guid.Empty, so
        /// unparseable ids read as Guid.Empty and do not throw.
        /// </summary>
        private static Guid GetGuidSafe(object v)
        {
            try
            {
                if (v == null) return Guid.Empty;
                Guid.TryParse(v.ToString(), out Guid g);
                return g;
            }
            catch { return Guid.Empty; }
        }

        /// <summary>
        /// Converts a cell to ulong. Non-negative long and int are cast directly. A negative number
        /// skips both casts and reaches the string parse, where for example "-5" fails and gives
        /// def.
        /// </summary>
        private static ulong GetULongSafe(object v, ulong def = 0UL)
        {
            try
            {
                if (v == null) return def;

                // gestisce long/int dal DB
                if (v is ulong ul) return ul;
                if (v is long l && l >= 0) return (ulong)l;
                if (v is int i && i >= 0) return (ulong)i;

                // stringa
                if (ulong.TryParse(v.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var r))
                    return r;
            }
            catch { }

            return def;
        }

        /// <summary>
        /// Json.NET binder for the floor structure. It resolves each type name embedded in the JSON
        /// through the default binder and then refuses, by throwing, any type outside the allowed
        /// set. GET_Floor sets it on the settings for the "struct" column, so types not allowed
        /// there make that floor row fail.
        /// </summary>
        private class PipeTreeBinder : Newtonsoft.Json.Serialization.DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // If the default binder cannot resolve the name it yields no type, and IsAllowed
                // treats that null as not allowed, so the error is the same as for a refused type.
                Type t = base.BindToType(assemblyName, typeName);
                if (!IsAllowed(t))
                    throw new Newtonsoft.Json.JsonSerializationException("Tipo non consentito: " + typeName);
                return t;
            }

            /// <summary>
            /// Allowed types are those declared in this class's assembly, value types and string.
            /// Arrays are allowed when their element type is. Constructed generics are allowed when
            /// their definition comes from this assembly, comes from System.Collections.Generic or
            /// is a value type, and every type argument is allowed too. For example
            /// List&lt;T_PipeTree&gt; passes when T_PipeTree is declared in this assembly, while
            /// List&lt;object&gt; fails because object meets none of the rules.
            /// </summary>
            private static bool IsAllowed(Type t)
            {
                if (t == null) return false;
                // Jagged arrays are handled by recursion: int[][] checks int[], then int.
                if (t.IsArray) return IsAllowed(t.GetElementType());
                // Open generic definitions are excluded from this branch and fall to the final
                // rule, which requires them to come from this assembly.
                if (t.IsGenericType && !t.IsGenericTypeDefinition)
                {
                    Type def = t.GetGenericTypeDefinition();
                    return (def.Assembly == typeof(PipeConn).Assembly || def.Namespace == "System.Collections.Generic" || def.IsValueType)
                        && t.GetGenericArguments().All(IsAllowed);
                }
                return t.Assembly == typeof(PipeConn).Assembly || t.IsValueType || t == typeof(string);
            }
        }

        private static int[] ParseIpSafe(string ipStr)
        {
            int[] ip = new int[4];
            try
            {
                if (string.IsNullOrWhiteSpace(ipStr)) return ip;

                string[] parts = ipStr.Split(new char[] { '.' });
                for (int i = 0; i < Math.Min(4, parts.Length); i++)
                {
                    if (int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out int v))
                        ip[i] = v;
                }
            }
            catch { }
            return ip;
        }

        #region CREATE & TABLE QUERY
        /// <summary>
        /// Ordered schema script: it creates the seven tables, then applies each later column
        /// addition followed by an info row for its version. CREATE_AllTables runs every entry on
        /// every call and relies on SQLite refusing what already exists: CREATE TABLE for an
        /// existing table, ADD COLUMN for an existing column, and an info INSERT whose id and
        /// version are already stored. New steps belong at the end, each followed by its own info
        /// INSERT with the next id.
        /// </summary>
        private readonly string[] CREATE_TABLE_STRING = new string[]
        {
                @"CREATE TABLE info (
                   id        INTEGER      PRIMARY KEY AUTOINCREMENT,
                   version   VARCHAR      UNIQUE ON CONFLICT FAIL,
                   [desc]    VARCHAR
                );",
                @"CREATE TABLE floors (
                      id       VARCHAR      PRIMARY KEY,
                      label    VARCHAR,
                      info     VARCHAR,
                      dwg      VARCHAR,
                      udm      DOUBLE,
                      struct   TEXT,
                      solution VARCHAR      REFERENCES solutions (id) ON DELETE CASCADE,
                      imported_layer_visibility TEXT
                );",
                @"CREATE TABLE solutions (
                      id      VARCHAR   PRIMARY KEY,
                      label   VARCHAR,
                      data    DATE,
                      owner   VARCHAR,
                      email   VARCHAR,
                      tel     VARCHAR,
                      address VARCHAR,
                      note    VARCHAR
                );",
                @"CREATE TABLE sensors (
                      id                              VARCHAR   PRIMARY KEY,
                      label                           VARCHAR,
                      bootloader                      VARCHAR,
                      firmware                        VARCHAR,
                      hardware                        INTEGER,
                      programming_version             VARCHAR,
                      model                           INTEGER,
                      type                            INTEGER,
                      status                          INTEGER,
                      tubedia                         INTEGER,
                      rpm                             INTEGER,
                      solution                        VARCHAR   REFERENCES solutions (id) ON DELETE SET NULL ON UPDATE SET NULL,
                      tree                            VARCHAR,
                      ip                              VARCHAR,
                      use_con                         BOOLEAN,
                      enabled                         BOOLEAN,
                      language                        INTEGER,
                      user_pin                        VARCHAR,
                      installer_pin                   VARCHAR,
                      mains_fault_delay               INTEGER,
                      auto_alarm_restore              BOOLEAN,
                      buttons_tone                    BOOLEAN,
                      events_tone                     BOOLEAN,
                      aux_supply                      BOOLEAN,
                      wifi                            BOOLEAN,
                      loop                            BOOLEAN,
                      wifimode                        VARCHAR,
                      wifi_ssid                       VARCHAR,
                      wifi_psw                        VARCHAR,
                      dhcp                            BOOLEAN,
                      ip_address                      VARCHAR,
                      ip_gateway                      VARCHAR,
                      ip_netmask                      VARCHAR,
                      ip_dns1                         VARCHAR,
                      ip_dns2                         VARCHAR,
                      sntp                            BOOLEAN,
                      time_zone                       INTEGER,
                      port                            VARCHAR,
                      ip_dhcp_start                   VARCHAR,
                      ip_dhcp_end                     VARCHAR,
                      channel                         INTEGER,
                      encryption                      INTEGER,
                      ssid                            BOOLEAN,
                      daylightSavingDateTime          VARCHAR,
                      daylightSavingOffset            VARCHAR

                );",
                @"CREATE TABLE detectors (
                      id               VARCHAR   PRIMARY KEY,
                      label            VARCHAR,
                      serial           VARCHAR,
                      enabled          BOOLEAN,
                      position         INTEGER,
                      mdetector        INTEGER,
                      class            INTEGER,
                      holes            INTEGER,
                      nom_flow         INTEGER,
                      alarm_delay      INTEGER,
                      warning_thr      INTEGER,
                      custom_thr       INTEGER,
                      Clabel           VARCHAR,
                      logger_thr       INTEGER,
                      high_speed_thr   INTEGER,
                      low_speed_thr    INTEGER,
                      temperature_thr  INTEGER, 
                      dia              INTEGER,
                      sensor           VARCHAR   REFERENCES sensors (id),
                      solution         VARCHAR   REFERENCES solutions (id) ON DELETE CASCADE
                );",
                @"CREATE TABLE nacs (
                      id                    VARCHAR,
                      label                 VARCHAR,
                      position              INTEGER,
                      direction             INTEGER,
                      pullup                INTEGER,
                      polarity              INTEGER,
                      supervision           INTEGER,
                      activation            INTEGER,
                      restore               INTEGER,
                      monostable_duration   INTEGER,
                      thr1                  INTEGER,
                      thr2                  INTEGER,
                      thr3                  INTEGER,
                      sensor                VARCHAR   REFERENCES sensors (id),
                      solution              VARCHAR   REFERENCES solutions (id) ON DELETE CASCADE,
                      action                INTEGER,
                      detectorMask          INTEGER,
                      relay                 INTEGER,
                      faultMask             INTEGER,
                      event                 INTEGER,
                      detector              INTEGER,
                      operator              INTEGER,
                      inputMask             INTEGER
                );",
                @"CREATE TABLE rele (
                      id                    VARCHAR,
                      label                 VARCHAR,
                      position              INTEGER,
                      direction             INTEGER,
                      pullup                INTEGER,
                      polarity              INTEGER,
                      supervision           INTEGER,
                      activation            INTEGER,
                      restore               INTEGER,
                      monostable_duration   INTEGER,
                      thr1                  INTEGER,
                      thr2                  INTEGER,
                      thr3                  INTEGER,
                      sensor                VARCHAR   REFERENCES sensors (id),
                      solution              VARCHAR   REFERENCES solutions (id) ON DELETE CASCADE,
                      action                INTEGER,
                      detectorMask          INTEGER,
                      relay                 INTEGER,
                      faultMask             INTEGER,
                      event                 INTEGER,
                      detector              INTEGER,
                      operator              INTEGER,
                      inputMask             INTEGER
                );",
                @"INSERT INTO info ( [desc], version, id ) VALUES ('Prima versione del database, create le tabelle di base SOLUTIONS, SENSORS, FLOORS.', '1.0.0', 1 );",

                @"ALTER TABLE sensors ADD COLUMN eth BOOLEAN;",
                @"ALTER TABLE sensors ADD COLUMN eth_modbus BOOLEAN;",
                @"ALTER TABLE sensors ADD COLUMN eth_coils BOOLEAN;",
                @"ALTER TABLE sensors ADD COLUMN eth_port INTEGER;",
                @"INSERT INTO info ( [desc], version, id ) VALUES ('Aggiunta la gestione della scheda ethernet', '1.0.1', 2 );",

                @"ALTER TABLE sensors ADD COLUMN connection_kind INTEGER;",
                @"ALTER TABLE sensors ADD COLUMN cloud_device_id INTEGER;",

                // NEW CLOUD FIELDS
                @"ALTER TABLE sensors ADD COLUMN cloud_event_mask VARCHAR;",
                @"ALTER TABLE sensors ADD COLUMN cloud_tz_area INTEGER;",
                @"ALTER TABLE sensors ADD COLUMN cloud_tz_region INTEGER;",
                @"ALTER TABLE sensors ADD COLUMN cloud_fault_delay INTEGER;",
                @"ALTER TABLE sensors ADD COLUMN cloud_enable BOOLEAN;",
                @"ALTER TABLE sensors ADD COLUMN cloud_time_sync BOOLEAN;",
                @"INSERT INTO info ( [desc], version, id ) VALUES ('Aggiunti parametri cloud: event mask, timezone, fault delay, enable, time sync', '1.0.2', 3 );",
                @"ALTER TABLE floors ADD COLUMN imported_layer_visibility TEXT;",
                @"INSERT INTO info ( [desc], version, id ) VALUES ('Aggiunta la persistenza della visibilità layer importati nelle planimetrie', '1.0.3', 4 );"
        };

        /// <summary>
        /// Creates the database file if it is missing, then runs every statement of
        /// CREATE_TABLE_STRING and returns how many succeeded. On a new empty file that is 23 of
        /// the 24 statements: the floors ALTER fails because CREATE TABLE floors already has
        /// imported_layer_visibility. On a database that already has every step, the count is 0.
        /// </summary>
        public int CREATE_AllTables()
        {
            try
            {
                // The existence check and CreateFile use PipeStatic.FILE_DB, while sql_con points
                // at FOLDER_DB plus "pipe.db". The schema lands in the file the connection opens,
                // not necessarily the one checked here.
                if (!File.Exists(PipeStatic.FILE_DB))
                    SQLiteConnection.CreateFile(PipeStatic.FILE_DB);

                int returnValue = 0;

                // One command object is reused with its text swapped for each statement. RunNQuery
                // opens and closes the connection around each run, and a failing statement does
                // not stop the loop, so later migration steps still get their turn.
                SQLiteCommand create_query = new SQLiteCommand(sql_con);
                foreach (string command in CREATE_TABLE_STRING)
                {
                    create_query.CommandText = command;
                    try
                    {
                        returnValue += RunNQuery(create_query);
                    }
                    catch (Exception exStmt)
                    {
                        logger.Error(exStmt, "CREATE_AllTables() - Errore esecuzione statement.");
                    }
                }

                // The count includes the info INSERT rows, so it counts statements, not tables or
                // versions.
                return returnValue;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "CREATE_AllTables() - Errore generico.");
            }
            return 0;
        }
        #endregion

        #region LIST QUERY
        /// <summary>
        /// Returns every solutions row as raw columns in a DataSet table named "solutions", or null
        /// on failure. An empty database therefore gives a DataSet with an empty table, not null.
        /// </summary>
        public DataSet GET_SolutionList()
        {
            try
            {
                DataSet myDataset = new DataSet();

                Connect();
                SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT * FROM solutions", sql_con);
                adapter.Fill(myDataset, "solutions");
                Disconnect();

                return myDataset;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "GET_SolutionList() - Errore lettura solutions.");
            }
            return null;
        }

        /// <summary>
        /// Collects the Guid encoded in each floor's drawing file name. Each dwg value is taken as
        /// a file name whose base name is a Guid, so "&lt;guid&gt;.dwg" yields that Guid. Rows with
        /// a null dwg or another name are logged and skipped.
        /// </summary>
        public List<Guid> GET_DwgList()
        {
            try
            {
                DataSet myDataset = new DataSet();

                List<Guid> solutionList = new List<Guid>();
                Connect();
                SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT dwg FROM floors", sql_con);

                // The rows are stored under the table name "solutions" even though they come from
                // floors; the loop below reads them back by that same name.
                adapter.Fill(myDataset, "solutions");
                Disconnect();

                foreach (DataRow row in myDataset.Tables["solutions"].Rows)
                {
                    try
                    {
                        // Path.GetFileNameWithoutExtension strips any directory part and the last
                        // extension, so a stored value with a folder prefix still parses as long
                        // as the base name is a Guid.
                        Guid id = Guid.Parse(Path.GetFileNameWithoutExtension(row.ItemArray[0].ToString()));
                        solutionList.Add(id);
                    }
                    catch (Exception exRow)
                    {
                        logger.Warn(exRow, "GET_DwgList() - DWG non convertibile in Guid.");
                    }
                }

                return solutionList;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "GET_DwgList() - Errore lettura floors.dwg.");
            }

            // The error path returns an empty list, the same result as a database with no floors.
            return new List<Guid>();
        }
        #endregion

        #region EXIST QUERY

        /// <summary>
        /// Reports whether a row with this id exists in a whitelisted table. A blank or unknown
        /// table name gives false without a query, and so does any database error, so false also
        /// covers "could not check".
        /// </summary>
        public bool GET_ExistId(string table, Guid id)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(table))
                {
                    logger.Warn("GET_ExistId() - table vuota/null.");
                    return false;
                }
                if (!KnownTables.Contains(table))
                {
                    logger.Warn("GET_ExistId() - tabella sconosciuta.");
                    return false;
                }

                Connect();
                SQLiteCommand Cmd = new SQLiteCommand(sql_con);
                // The id is compared as text in Guid.ToString() form, which is lowercase with
                // hyphens. Rows whose id was stored in another text form of the same Guid will not
                // match.
                Cmd.CommandText = "SELECT * FROM " + table + " WHERE id = @id";

                using (SQLiteCommand Command = Cmd)
                {
                    Command.Parameters.Add("@id", DbType.String);
                    Command.Parameters["@id"].Value = id.ToString();

                    SQLiteDataReader myReader = Command.ExecuteReader();

                    // HasRows is read before the reader is closed, because it cannot be read after
                    // Disconnect(myReader).
                    bool retval = myReader.HasRows;
                    // Closing the reader and then the connection inside the using block returns
                    // the connection to Closed before the command is disposed.
                    Disconnect(myReader);

                    return retval;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "GET_ExistId() - Errore query.");
            }
            return false;
        }
        #endregion

        #region GET QUERY
        /// <summary>
        /// Loads one solution by id with its sensors and floors. It returns null when no row has
        /// that id, and a new empty R_Solution when an unexpected error happens, so callers see
        /// different results for "missing" and "failed".
        /// </summary>
        public R_Solution GET_Solution(System.Guid ID)
        {
            try
            {
                DataSet myDataset = new DataSet();

                Connect();
                SQLiteCommand Cmd = new SQLiteCommand(sql_con);
                Cmd.CommandText = "SELECT * FROM solutions WHERE id = @id";

                using (SQLiteCommand Command = Cmd)
                {
                    Command.Parameters.Add("@id", DbType.String);
                    Command.Parameters["@id"].Value = ID.ToString();

                    // The adapter opens the connection if needed; Connect above has already opened
                    // it, and Disconnect after the using block closes it.
                    SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                    adapter.Fill(myDataset, "solutions");
                }

                Disconnect();

                if (myDataset.Tables["solutions"].Rows.Count == 0)
                    return null;

                DataRow row = myDataset.Tables["solutions"].Rows[0];

                R_Solution solution = new R_Solution();

                // Fields are set by column name, not by position, so the result does not depend on
                // the order of columns in the table. A failure in one column is logged and the
                // other columns are still mapped.
                foreach (DataColumn column in myDataset.Tables["solutions"].Columns)
                {
                    try
                    {
                        object val = GetVal(row, column);

                        switch (column.ColumnName)
                        {
                            case "id":
                                solution.i_id = GetGuidSafe(val);
                                break;

                            case "label":
                                solution.i_label = GetStringSafe(val);
                                break;

                            case "data":
                                try
                                {
                                    // A date that cannot be read becomes DateTime.MinValue, as
                                    // ParseDateTimeSafe returns its fallback and does not throw.
                                    solution.i_data = ParseDateTimeSafe(val, logger, DateTime.MinValue);
                                }
                                catch (Exception exDate)
                                {
                                    logger.Warn(exDate, "GET_Solution() - Parse data con InvariantCulture fallito, fallback InstalledUICulture.");
                                    // Second attempt with the installed UI culture, made only if
                                    // ParseDateTimeSafe throws. If this parse throws too, the
                                    // column catch below logs it and i_data keeps its earlier
                                    // value.
                                    solution.i_data = DateTime.Parse(GetStringSafe(val), CultureInfo.InstalledUICulture);
                                }
                                break;

                            case "owner":
                                solution.i_owner = GetStringSafe(val);
                                break;

                            case "email":
                                solution.i_email = GetStringSafe(val);
                                break;

                            case "tel":
                                solution.i_tel = GetStringSafe(val);
                                break;

                            case "address":
                                solution.i_address = GetStringSafe(val);
                                break;

                            case "note":
                                solution.i_note = GetStringSafe(val);
                                break;

                            default:
                                // Columns with no case, if any, are only logged by name at Info
                                // level and otherwise ignored.
                                logger.Info(column.ColumnName);
                                break;
                        }
                    }
                    catch (Exception exCol)
                    {
                        logger.Error(exCol, "GET_Solution() - Errore mapping colonna.");
                    }
                }

                try
                {
                    // The children are looked up by the id parsed from the row, not by the ID
                    // argument. An unparseable id becomes Guid.Empty, and its text then matches no
                    // stored solution key in these queries.
                    solution.Sensors = GET_Sensors(solution.i_id);
                    solution.Design.r_Floor = GET_Floor(solution.i_id);
                }
                catch (Exception exChild)
                {
                    // A failure while loading sensors or floors leaves the solution partly filled
                    // and still returns it, with only a log entry to show it.
                    logger.Error(exChild, "GET_Solution() - Errore caricamento children (Sensors/Floors).");
                }

                return solution;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "GET_Solution() - Errore generico.");
            }

            // Reached only through the outer catch; the caller receives a blank solution object
            // rather than null.
            return new R_Solution();
        }

        /// <summary>
        /// Loads every sensor of a solution, with detectors, NACs and relays, from a SELECT * so
        /// that columns added by later migrations are read when present. A row that fails as a
        /// whole is logged and left out, and the other rows are still returned.
        /// </summary>
        public List<R_Sensor> GET_Sensors(System.Guid ID)
        {
            try
            {
                DataSet myDataset = new DataSet();

                Connect();
                SQLiteCommand Cmd = new SQLiteCommand(sql_con);
                Cmd.CommandText = "SELECT * FROM sensors WHERE solution = @id";
                Cmd.Parameters.Add("@id", DbType.String);
                Cmd.Parameters["@id"].Value = ID.ToString();

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Cmd);
                adapter.Fill(myDataset, "sensors");

                // The connection is closed before the loop because the child loaders below each
                // open and close it again per sensor.
                Disconnect();

                DataTable dt = myDataset.Tables["sensors"];
                List<R_Sensor> sensors = new List<R_Sensor>();

                // These three flags describe the table schema and are the same for every row. The
                // per-row flags below track values found while walking the current row.
                bool hasConnKind = ColExists(dt, "connection_kind");
                bool hasCloudDeviceId = ColExists(dt, "cloud_device_id");
                bool hasUseCon = ColExists(dt, "use_con"); // compat DB vecchi

                foreach (DataRow row in dt.Rows)
                {
                    try
                    {
                        // The sensor is constructed with its node type before any other column is
                        // read, so the "type" column is looked up directly here. A table without
                        // that column throws, and the row is skipped by the exSensor catch.
                        R_Sensor sensor = new R_Sensor((PipeEnum.NodeType)GetIntSafe(row.ItemArray[dt.Columns["type"].Ordinal], 0));
                        // Reset for each row: hasDbConnKind says this row has already given a
                        // nonzero connection_kind, and the two tz flags say that the area and
                        // region cells were not null.
                        bool hasDbConnKind = false;
                        bool hasTzArea = false;
                        bool hasTzRegion = false;

                        foreach (DataColumn column in dt.Columns)
                        {
                            try
                            {
                                object val = GetVal(row, column);
                                string colName = column.ColumnName;

                                switch (colName)
                                {
                                    case "id":
                                        sensor.i_id = GetGuidSafe(val);
                                        break;

                                    case "label":
                                        sensor.s_label = GetStringSafe(val);
                                        break;

                                    case "bootloader":
                                        sensor.s_boot = GetStringSafe(val);
                                        break;

                                    case "firmware":
                                        sensor.s_frimware = GetStringSafe(val);
                                        break;

                                    case "hardware":
                                        sensor.s_hardware = (PipeEnum.HW_Hardware)GetIntSafe(val, 0);
                                        break;

                                    case "model":
                                        sensor.s_model = (PipeEnum.HW_Model)GetIntSafe(val, 0);
                                        break;

                                    case "type":
                                        sensor.i_type = (PipeEnum.NodeType)GetIntSafe(val, 0);
                                        break;

                                    case "status":
                                        sensor.i_calc_status = GetIntSafe(val, 0);
                                        break;

                                    case "tubedia":
                                        sensor.i_current_DIA = GetIntSafe(val, 0);
                                        break;

                                    case "rpm":
                                        sensor.s_currentRPM = GetIntSafe(val, 0);
                                        break;


                                    case "tree":
                                        sensor.i_tree_id = GetGuidSafe(val);
                                        break;

                                    case "ip":
                                        sensor.i_ip = ParseIpSafe(GetStringSafe(val));
                                        break;


                                    case "connection_kind":
                                        {
                                            // 0 means "not set", so it leaves i_connectionKind as
                                            // the constructor set it or as use_con set it. Any
                                            // nonzero number is cast to the enum without a range
                                            // check.
                                            int kindInt = GetIntSafe(val, 0); // legge INTEGER o stringa numerica

                                            // solo se kindInt != 0 (0 = default/non specificato)
                                            if (kindInt != 0)
                                            {
                                                sensor.i_connectionKind = (PipeEnum.ConnectionKind)kindInt;
                                                hasDbConnKind = true;
                                            }
                                            break;
                                        }
                                    case "use_con":
                                        {
                                            // legacy fallback: 
                                            // - se esiste connection_kind valido -> NON toccare
                                            // - se connection_kind manca o è 0 -> calcola da use_con
                                            if (hasUseCon)
                                            {
                                                // The case only runs when the use_con column exists,
                                                // so hasUseCon is always true here.
                                                bool useCon = GetBoolSafe(val, false);

                                                // use_con writes USB for true and COM for false,
                                                // unless the table has connection_kind and this row
                                                // already gave a nonzero value for it. Columns are
                                                // walked in table order, so whether a nonzero
                                                // connection_kind wins depends on whether its column
                                                // comes before use_con; if it comes later, it
                                                // overwrites this value.
                                                if (!hasConnKind || !hasDbConnKind)
                                                    sensor.i_connectionKind = useCon ? PipeEnum.ConnectionKind.USB : PipeEnum.ConnectionKind.COM;
                                            }
                                            break;
                                        }

                                    case "language":
                                        sensor.s_language = (PipeEnum.HW_Language)GetIntSafe(val, 0);
                                        break;

                                    case "user_pin":
                                        sensor.s_userPin = GetStringSafe(val);
                                        break;

                                    case "installer_pin":
                                        sensor.s_installerPin = GetStringSafe(val);
                                        break;

                                    case "mains_fault_delay":
                                        sensor.s_mainsFaultDelay = GetIntSafe(val, 0);
                                        break;

                                    // Both spellings go to the same field, so either column name
                                    // gives the same result.
                                    case "enable":
                                    case "enabled":
                                        sensor.s_enabled = GetBoolSafe(val, false);
                                        break;


                                    case "auto_alarm_restore":
                                        sensor.s_autoAlarmRestore = GetBoolSafe(val, false);
                                        break;

                                    case "buttons_tone":
                                        sensor.s_buttonsTone = GetBoolSafe(val, false);
                                        break;

                                    case "events_tone":
                                        sensor.s_eventsTone = GetBoolSafe(val, false);
                                        break;

                                    case "aux_supply":
                                        sensor.s_auxSupply = GetBoolSafe(val, false);
                                        break;

                                    case "wifimode":
                                        sensor.s_wifi_mode = (PipeEnum.HW_WifiMode)GetIntSafe(val, 0);
                                        break;

                                    case "eth":
                                        sensor.s_eth = GetBoolSafe(val, false);
                                        break;

                                    case "eth_modbus":
                                        sensor.s_eth_modbus = GetBoolSafe(val, false);
                                        break;

                                    case "eth_coils":
                                        sensor.s_eth_coils = GetBoolSafe(val, false);
                                        break;

                                    case "eth_port":
                                        sensor.s_eth_port = GetIntSafe(val, 0);
                                        break;

                                    case "wifi":
                                        sensor.s_wifi = GetBoolSafe(val, false);
                                        break;

                                    case "loop":
                                        sensor.s_loop = GetBoolSafe(val, false);
                                        break;

                                    case "wifi_ssid":
                                        sensor.s_wifi_ssid = GetStringSafe(val);
                                        break;

                                    case "wifi_psw":
                                        sensor.s_wifi_password = GetStringSafe(val);
                                        break;

                                    case "dhcp":
                                        sensor.s_wifi_dhcpEnable = GetBoolSafe(val, false);
                                        break;

                                    case "ip_address":
                                        sensor.s_wifi_ipaddress = GetStringSafe(val);
                                        break;

                                    case "ip_gateway":
                                        sensor.s_wifi_gateway = GetStringSafe(val);
                                        break;

                                    case "ip_netmask":
                                        sensor.s_wifi_netmask = GetStringSafe(val);
                                        break;

                                    case "ip_dns1":
                                        sensor.s_wifi_dns1 = GetStringSafe(val);
                                        break;

                                    case "ip_dns2":
                                        sensor.s_wifi_dns2 = GetStringSafe(val);
                                        break;

                                    case "sntp":
                                        sensor.s_wifi_sntpEnable = GetBoolSafe(val, false);
                                        break;

                                    case "time_zone":
                                        sensor.s_wifi_timezone = GetIntSafe(val, 0);
                                        break;

                                    case "port":
                                        sensor.s_wifi_listeningPort = GetIntSafe(val, 0);
                                        break;

                                    case "ip_dhcp_start":
                                        sensor.s_wifi_dhcpRangeStart = GetStringSafe(val);
                                        break;

                                    case "ip_dhcp_end":
                                        sensor.s_wifi_dhcpRangeEnd = GetStringSafe(val);
                                        break;

                                    case "channel":
                                        sensor.s_wifi_channel = GetIntSafe(val, 0);
                                        break;

                                    case "encryption":
                                        sensor.s_wifi_encryption = (PipeEnum.HW_WifiEncryption)GetIntSafe(val, 0);
                                        break;

                                    case "ssid":
                                        sensor.s_wifi_hidden = GetBoolSafe(val, false);
                                        break;

                                    case "daylightSavingDateTime":
                                        {
                                            // Stored as JSON text for an array of DateTime values,
                                            // read with InvariantCulture. Blank text leaves
                                            // s_daylight as the constructor set it. Malformed JSON
                                            // throws into the column catch, so only this field is
                                            // lost.
                                            string json = GetStringSafe(val);
                                            if (!string.IsNullOrWhiteSpace(json))
                                            {
                                                sensor.s_daylight = Newtonsoft.Json.JsonConvert.DeserializeObject<DateTime[]>(
                                                    json,
                                                    new Newtonsoft.Json.JsonSerializerSettings
                                                    {
                                                        TypeNameHandling = Newtonsoft.Json.TypeNameHandling.All,
                                                        Culture = CultureInfo.InvariantCulture,
                                                        MaxDepth = 2048
                                                    });
                                            }
                                            break;
                                        }

                                    case "daylightSavingOffset":
                                        {
                                            // Same handling for an int array: "[60,0]" gives {60,
                                            // 0}, and blank text leaves the field unchanged.
                                            string json = GetStringSafe(val);
                                            if (!string.IsNullOrWhiteSpace(json))
                                            {
                                                sensor.s_daylight_offset = Newtonsoft.Json.JsonConvert.DeserializeObject<int[]>(
                                                    json,
                                                    new Newtonsoft.Json.JsonSerializerSettings
                                                    {
                                                        TypeNameHandling = Newtonsoft.Json.TypeNameHandling.All,
                                                        Culture = CultureInfo.InvariantCulture,
                                                        MaxDepth = 2048
                                                    });
                                            }
                                            break;
                                        }

                                    case "cloud_device_id":
                                        // The column is only seen when it exists, so this check
                                        // always passes. Negative or non-numeric cells read as 0.
                                        if (hasCloudDeviceId)
                                        {
                                            sensor.i_cloud_device_id = GetULongSafe(val, 0UL);
                                        }
                                        break;

                                    case "cloud_enable":
                                        sensor.s_cloud_enable = GetBoolSafe(val, false);
                                        break;

                                    case "cloud_time_sync":
                                        // Null or unreadable cells give true, unlike most flags
                                        // here, which fall back to false.
                                        sensor.s_cloud_timeSync = GetBoolSafe(val, true);
                                        break;

                                    case "cloud_fault_delay":
                                        // Null or unreadable cells give a fault delay of 60, not
                                        // 0.
                                        sensor.s_cloud_faultDelay = GetIntSafe(val, 60);
                                        break;

                                    case "cloud_tz_area":
                                        // The value falls back to Europe when missing, and
                                        // hasTzArea records whether the cell really held a value.
                                        // GetVal already maps DBNull to null, so in practice only
                                        // the null check matters.
                                        sensor.s_cloud_tzArea = (PipeEnum.Area)GetIntSafe(val, (int)PipeEnum.Area.Europe);
                                        hasTzArea = (val != null && val != DBNull.Value);
                                        break;


                                    case "cloud_tz_region":
                                        // The value falls back to the repository's default region,
                                        // and hasTzRegion records whether a stored value was
                                        // present.
                                        sensor.s_cloud_tzRegion = GetIntSafe(val, PipeStatic.TimezoneRepository.DefaultRegionIndex);
                                        hasTzRegion = (val != null && val != DBNull.Value);
                                        break;

                                    case "cloud_event_mask":
                                        {
                                            // The mask is stored as Base64 text and decoded to raw
                                            // bytes; for example "AQI=" gives {1, 2}.
                                            string b64 = GetStringSafe(val);
                                            if (!string.IsNullOrWhiteSpace(b64))
                                            {
                                                try
                                                {
                                                    byte[] mask = Convert.FromBase64String(b64);
                                                    // An empty decoded array leaves the constructor's
                                                    // mask in place, so only a mask of at least one byte
                                                    // replaces it. Invalid Base64 is logged and also
                                                    // keeps the previous mask.
                                                    if (mask != null && mask.Length > 0)
                                                        sensor.s_cloud_eventMask = mask;
                                                }
                                                catch (Exception exB64)
                                                {
                                                    logger.Error(exB64);
                                                }
                                            }
                                            break;
                                        }
                                }
                            }
                            catch (Exception exCol)
                            {
                                logger.Error(exCol, "GET_Sensors() - Errore mapping colonna sensor.");
                            }
                        }

                        // children (protetto)
                        try
                        {
                            // Children are loaded by the sensor's own id. Each loader runs its own
                            // query and returns an empty list on error, so one failing child table
                            // does not block the others.
                            List<R_Detector> detectors = GET_Detectors(sensor.i_id);
                            List<R_IO> nacs = GET_Nacs(sensor.i_id);
                            List<R_IO> relés = GET_Rele(sensor.i_id);

                            // Children are copied into the sensor's slots by their index in the
                            // query result, not by their stored position column, and the queries
                            // have no ORDER BY. If a list is longer than its slot array, the copy
                            // throws and the catch below keeps the slots copied so far.
                            for (int i = 0; i < detectors.Count; i++)
                                sensor.i_detectors[i] = detectors[i];

                            for (int i = 0; i < nacs.Count; i++)
                                sensor.i_nac[i] = nacs[i];

                            for (int i = 0; i < relés.Count; i++)
                                sensor.i_rele[i] = relés[i];
                        }
                        catch (Exception exChildren)
                        {
                            logger.Error(exChildren, "GET_Sensors() - Errore caricamento children (detectors/nacs/rele).");
                        }

                        // Normalization is told the timezone was stored only when both the area
                        // and the region cells held values for this row; one missing cell counts
                        // the same as both missing.
                        PipeStatic.SensorTimezoneHelper.NormalizeAfterRead(sensor, hasTzArea && hasTzRegion);

                        sensors.Add(sensor);
                    }
                    catch (Exception exSensor)
                    {
                        logger.Error(exSensor, "GET_Sensors() - Errore parsing riga sensor.");
                    }
                }

                return sensors;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "GET_Sensors() - Errore generico.");
            }

            return new List<R_Sensor>();
        }

        /// <summary>
        /// Loads the NAC rows of one sensor as R_IO objects with type NAC. Columns without a case,
        /// such as sensor and solution, are ignored. A column that fails to map is logged, and the
        /// NAC is still added with its other fields.
        /// </summary>
        public List<R_IO> GET_Nacs(System.Guid ID)
        {
            try
            {
                DataSet myDataset = new DataSet();

                Connect();
                SQLiteCommand Cmd = new SQLiteCommand(sql_con);
                Cmd.CommandText = "SELECT * FROM nacs WHERE sensor = @id";
                Cmd.Parameters.Add("@id", DbType.String);
                Cmd.Parameters["@id"].Value = ID.ToString();

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Cmd);
                adapter.Fill(myDataset, "nacs");

                Disconnect();

                List<R_IO> nacs = new List<R_IO>();

                foreach (DataRow row in myDataset.Tables["nacs"].Rows)
                {
                    // The type is set before the columns are read because GET_Rele fills the same
                    // R_IO class, and this value is the only difference between the two results.
                    R_IO nac = new R_IO { i_type = PipeEnum.IOType.NAC };

                    foreach (DataColumn column in myDataset.Tables["nacs"].Columns)
                    {
                        try
                        {
                            object val = GetVal(row, column);

                            switch (column.ColumnName)
                            {
                                case "id":
                                    nac.i_id = GetGuidSafe(val);
                                    break;

                                case "label":
                                    nac.s_label = GetStringSafe(val);
                                    break;

                                case "position":
                                    nac.i_position = GetIntSafe(val, 0);
                                    break;

                                case "direction":
                                    nac.s_direction = (PipeEnum.HW_Direction)GetIntSafe(val, 0);
                                    break;

                                case "pullup":
                                    nac.s_pullup = (PipeEnum.HW_PullUp)GetIntSafe(val, 0);
                                    break;

                                case "polarity":
                                    nac.s_polarity = (PipeEnum.HW_Polarity)GetIntSafe(val, 0);
                                    break;

                                case "supervision":
                                    // These columns are INTEGER in the schema and read as bool:
                                    // any nonzero number is true.
                                    nac.s_supervision = GetBoolSafe(val, false);
                                    break;

                                case "activation":
                                    nac.s_activation = GetBoolSafe(val, false);
                                    break;

                                case "restore":
                                    nac.s_restore = GetBoolSafe(val, false);
                                    break;

                                case "monostable_duration":
                                    nac.s_monostableDuration = GetIntSafe(val, 0);
                                    break;

                                case "thr1":
                                    nac.s_threshold1 = GetIntSafe(val, 0);
                                    break;

                                case "thr2":
                                    nac.s_threshold2 = GetIntSafe(val, 0);
                                    break;

                                case "thr3":
                                    nac.s_threshold3 = GetIntSafe(val, 0);
                                    break;

                                case "action":
                                    nac.s_action = (PipeEnum.HW_Action)GetIntSafe(val, 0);
                                    break;

                                case "detectorMask":
                                    nac.s_detectorMask = (PipeEnum.HW_DetectorMask)GetIntSafe(val, 0);
                                    break;

                                case "relay":
                                    nac.s_relay = (PipeEnum.HW_Relay)GetIntSafe(val, 0);
                                    break;

                                case "faultMask":
                                    // The mask is read as text and converted to uint. A null cell
                                    // gives "" and a FormatException, and "-1" gives an
                                    // OverflowException; both end as 0, while "4294967295" is kept
                                    // in full.
                                    try { nac.s_fault_mask = Convert.ToUInt32(GetStringSafe(val), CultureInfo.InvariantCulture); }
                                    catch { nac.s_fault_mask = 0; }
                                    break;

                                case "event":
                                    nac.s_event = (PipeEnum.HW_Event)GetIntSafe(val, 0);
                                    break;

                                case "detector":
                                    nac.s_detector = (PipeEnum.HW_Detector)GetIntSafe(val, 0);
                                    break;

                                case "operator":
                                    nac.s_operator = (PipeEnum.HW_Operator)GetIntSafe(val, 0);
                                    break;

                                case "inputMask":
                                    // Same conversion as faultMask: the full unsigned 32-bit range
                                    // is kept, and anything else becomes 0.
                                    try { nac.s_inputMask = Convert.ToUInt32(GetStringSafe(val), CultureInfo.InvariantCulture); }
                                    catch { nac.s_inputMask = 0; }
                                    break;
                            }
                        }
                        catch (Exception exCol)
                        {
                            logger.Error(exCol, "GET_Nacs() - Errore mapping colonna NAC.");
                        }
                    }

                    nacs.Add(nac);
                }

                return nacs;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "GET_Nacs() - Errore generico.");
            }

            return new List<R_IO>();
        }

        /// <summary>
        /// Same mapping as GET_Nacs, read from the rele table and marked RELE. Column mapping
        /// failures here are logged as warnings, while GET_Nacs logs them as errors.
        /// </summary>
        public List<R_IO> GET_Rele(System.Guid ID)
        {
            try
            {
                DataSet myDataset = new DataSet();

                Connect();
                SQLiteCommand Cmd = new SQLiteCommand(sql_con);
                Cmd.CommandText = "SELECT * FROM rele WHERE sensor = @id";
                Cmd.Parameters.Add("@id", DbType.String);
                Cmd.Parameters["@id"].Value = ID.ToString();

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Cmd);
                adapter.Fill(myDataset, "rele");

                Disconnect();

                List<R_IO> reles = new List<R_IO>();

                foreach (DataRow row in myDataset.Tables["rele"].Rows)
                {
                    R_IO rele = new R_IO { i_type = PipeEnum.IOType.RELE };

                    foreach (DataColumn column in myDataset.Tables["rele"].Columns)
                    {
                        try
                        {
                            object val = GetVal(row, column);

                            switch (column.ColumnName)
                            {
                                case "id":
                                    rele.i_id = GetGuidSafe(val);
                                    break;

                                case "label":
                                    rele.s_label = GetStringSafe(val);
                                    break;

                                case "position":
                                    rele.i_position = GetIntSafe(val, 0);
                                    break;

                                case "direction":
                                    rele.s_direction = (PipeEnum.HW_Direction)GetIntSafe(val, 0);
                                    break;

                                case "pullup":
                                    rele.s_pullup = (PipeEnum.HW_PullUp)GetIntSafe(val, 0);
                                    break;

                                case "polarity":
                                    rele.s_polarity = (PipeEnum.HW_Polarity)GetIntSafe(val, 0);
                                    break;

                                case "supervision":
                                    rele.s_supervision = GetBoolSafe(val, false);
                                    break;

                                case "activation":
                                    rele.s_activation = GetBoolSafe(val, false);
                                    break;

                                case "restore":
                                    rele.s_restore = GetBoolSafe(val, false);
                                    break;

                                case "monostable_duration":
                                    rele.s_monostableDuration = GetIntSafe(val, 0);
                                    break;

                                case "thr1":
                                    rele.s_threshold1 = GetIntSafe(val, 0);
                                    break;

                                case "thr2":
                                    rele.s_threshold2 = GetIntSafe(val, 0);
                                    break;

                                case "thr3":
                                    rele.s_threshold3 = GetIntSafe(val, 0);
                                    break;

                                case "action":
                                    rele.s_action = (PipeEnum.HW_Action)GetIntSafe(val, 0);
                                    break;

                                case "detectorMask":
                                    rele.s_detectorMask = (PipeEnum.HW_DetectorMask)GetIntSafe(val, 0);
                                    break;

                                case "relay":
                                    rele.s_relay = (PipeEnum.HW_Relay)GetIntSafe(val, 0);
                                    break;

                                case "faultMask":
                                    try { rele.s_fault_mask = Convert.ToUInt32(GetStringSafe(val), CultureInfo.InvariantCulture); }
                                    catch { rele.s_fault_mask = 0; }
                                    break;

                                case "event":
                                    rele.s_event = (PipeEnum.HW_Event)GetIntSafe(val, 0);
                                    break;

                                case "detector":
                                    rele.s_detector = (PipeEnum.HW_Detector)GetIntSafe(val, 0);
                                    break;

                                case "operator":
                                    rele.s_operator = (PipeEnum.HW_Operator)GetIntSafe(val, 0);
                                    break;

                                case "inputMask":
                                    try { rele.s_inputMask = Convert.ToUInt32(GetStringSafe(val), CultureInfo.InvariantCulture); }
                                    catch { rele.s_inputMask = 0; }
                                    break;
                            }
                        }
                        catch (Exception exCol)
                        {
                            logger.Warn(exCol, "GET_Rele() - Errore mapping colonna Rele.");
                        }
                    }

                    reles.Add(rele);
                }

                return reles;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "GET_Rele() - Errore generico.");
            }

            return new List<R_IO>();
        }

        /// <summary>
        /// Loads the detectors of one sensor. The sensor and solution key columns are not mapped
        /// back into the object, and a column that fails to convert is logged while the detector is
        /// still added.
        /// </summary>
        public List<R_Detector> GET_Detectors(Guid ID)
        {
            try
            {
                DataSet myDataset = new DataSet();

                Connect();
                SQLiteCommand Cmd = new SQLiteCommand(sql_con);
                Cmd.CommandText = "SELECT * FROM detectors WHERE sensor = @id";
                Cmd.Parameters.Add("@id", DbType.String);
                Cmd.Parameters["@id"].Value = ID.ToString();

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Cmd);
                adapter.Fill(myDataset, "detectors");

                Disconnect();

                List<R_Detector> detectors = new List<R_Detector>();

                foreach (DataRow row in myDataset.Tables["detectors"].Rows)
                {
                    R_Detector detector = new R_Detector();

                    foreach (DataColumn column in myDataset.Tables["detectors"].Columns)
                    {
                        try
                        {
                            object val = GetVal(row, column);

                            switch (column.ColumnName)
                            {
                                case "id":
                                    detector.i_id = GetGuidSafe(val);
                                    break;

                                case "label":
                                    detector.s_label = GetStringSafe(val);
                                    break;

                                case "serial":
                                    detector.s_serial = GetStringSafe(val);
                                    break;

                                case "enabled":
                                    detector.s_enabled = GetBoolSafe(val, false);
                                    break;

                                case "position":
                                    detector.i_position = GetIntSafe(val, 0);
                                    break;

                                case "mdetector":
                                    detector.s_mdetector = GetIntSafe(val, 0);
                                    break;

                                case "class":
                                    detector.s_class = (PipeEnum.HW_DetClass)GetIntSafe(val, 0);
                                    break;

                                case "holes":
                                    detector.s_holes = GetIntSafe(val, 0);
                                    break;

                                case "nom_flow":
                                    detector.s_nomFlow = GetIntSafe(val, 0);
                                    break;

                                case "alarm_delay":
                                    detector.s_alarmDelay = GetIntSafe(val, 0);
                                    break;

                                case "warning_thr":
                                    detector.s_warningThr = GetIntSafe(val, 0);
                                    break;

                                case "custom_thr":
                                    detector.s_customThr = GetIntSafe(val, 0);
                                    break;

                                // Clabel is spelled with an uppercase C in the schema, and the
                                // switch is case-sensitive, so the column name here has to keep
                                // that spelling.
                                case "Clabel":
                                    detector.s_customLabel = GetStringSafe(val);
                                    break;

                                case "logger_thr":
                                    detector.s_dataloggerThr = GetIntSafe(val, 0);
                                    break;

                                case "high_speed_thr":
                                    detector.s_highFlowThr = GetIntSafe(val, 0);
                                    break;

                                case "low_speed_thr":
                                    detector.s_lowFlowThr = GetIntSafe(val, 0);
                                    break;

                                case "temperature_thr":
                                    detector.s_temperatureThr = GetIntSafe(val, 0);
                                    break;

                                case "dia":
                                    detector.s_dia = GetIntSafe(val, 0);
                                    break;
                            }
                        }
                        catch (Exception exCol)
                        {
                            logger.Warn(exCol, "GET_Detectors() - Errore mapping colonna detector.");
                        }
                    }

                    detectors.Add(detector);
                }

                return detectors;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "GET_Detectors() - Errore generico.");
            }

            return new List<R_Detector>();
        }

        /// <summary>
        /// Loads the floors of a solution into an array with PipeStatic.MAX_NUM_FLOOR slots. Rows
        /// fill slots in query order, unused slots stay null, and a row that fails to parse takes
        /// no slot, so the next row moves up. The error path also returns an all-null array of that
        /// size, never null.
        /// </summary>
        public R_Floor[] GET_Floor(Guid ID)
        {
            try
            {
                DataSet myDataset = new DataSet();

                Connect();
                SQLiteCommand Cmd = new SQLiteCommand(sql_con);
                Cmd.CommandText = "SELECT * FROM floors WHERE solution = @id";
                Cmd.Parameters.Add("@id", DbType.String);
                Cmd.Parameters["@id"].Value = ID.ToString();

                SQLiteDataAdapter adapter = new SQLiteDataAdapter(Cmd);
                adapter.Fill(myDataset, "floors");

                Disconnect();

                R_Floor[] floors = new R_Floor[PipeStatic.MAX_NUM_FLOOR];

                int count = 0;
                foreach (DataRow row in myDataset.Tables["floors"].Rows)
                {
                    try
                    {
                        // indici colonna sicuri
                        DataTable dt = myDataset.Tables["floors"];

                        // label, info, dwg, udm, struct and id are looked up without an existence
                        // check; if one is missing, GetVal gets a null column, returns null, and
                        // the field becomes "" or its default.
                        string label = GetStringSafe(GetVal(row, dt.Columns["label"]));
                        string info = GetStringSafe(GetVal(row, dt.Columns["info"]));
                        string dwg = GetStringSafe(GetVal(row, dt.Columns["dwg"]));
                        // imported_layer_visibility is only read if the column exists, so an older
                        // floors table gives an empty string here.
                        string importedLayerVisibilityJson = ColExists(dt, "imported_layer_visibility")
                            ? GetStringSafe(GetVal(row, dt.Columns["imported_layer_visibility"]))
                            : string.Empty;

                        object udmObj = GetVal(row, dt.Columns["udm"]);
                        double udm = 0;

                        string udmStr = udmObj?.ToString();
                        if (!string.IsNullOrWhiteSpace(udmStr))
                        {
                            // Commas become dots before an invariant parse, so "2,5" reads as 2.5.
                            // A value with both separators, such as "1.234,5", turns into
                            // "1.234.5", fails, and TryParse leaves udm at 0.
                            udmStr = udmStr.Replace(",", ".");
                            double.TryParse(udmStr, NumberStyles.Float, CultureInfo.InvariantCulture, out udm);
                        }

                        // struct
                        string structStr = GetStringSafe(GetVal(row, dt.Columns["struct"]));

                        R_Floor r_Floor = new R_Floor
                        {
                            i_id = GetGuidSafe(GetVal(row, dt.Columns["id"])),
                            i_label = label,
                            i_info = info,
                            i_dwg = dwg,
                            i_udm = udm,
                            r_Tree = Newtonsoft.Json.JsonConvert.DeserializeObject<List<T_PipeTree>>(
                                structStr,
                                new Newtonsoft.Json.JsonSerializerSettings
                                {
                                    TypeNameHandling = Newtonsoft.Json.TypeNameHandling.All,
                                    SerializationBinder = new PipeTreeBinder(),
                                    Culture = CultureInfo.InvariantCulture,
                                    MaxDepth = 2048
                                })
                        };
                        // The layer visibility text goes to the floor as stored; reading and
                        // validating it is done by SET_ImportedLayerVisibilitySerialized.
                        r_Floor.SET_ImportedLayerVisibilitySerialized(importedLayerVisibilityJson);

                        // Rows after the array is full are still parsed and counted but then
                        // dropped, so a solution with more floors than MAX_NUM_FLOOR silently
                        // loses the extra ones.
                        if (count < floors.Length)
                            floors[count] = r_Floor;

                        count++;
                    }
                    catch (Exception exFloor)
                    {
                        logger.Error(exFloor, "GET_Floor() - Errore parsing floor.");
                    }
                }

                return floors;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "GET_Floor() - Errore generico.");
            }

            return new R_Floor[PipeStatic.MAX_NUM_FLOOR];
        }
        #endregion

        #region INSERT QUERY
        /// <summary>
        /// Inserts one solution row and returns the number of rows affected, or 0 for null input or
        /// any failure. GET_Dictionary is called twice, once for the SQL text and once for the
        /// parameter values, so it has to give the same keys both times.
        /// </summary>
        public int INSERT_Solution(R_Solution solution)
        {
            try
            {
                if (solution == null)
                {
                    logger.Warn("INSERT_Solution() - solution NULL.");
                    return 0;
                }

                Connect();
                SQLiteCommand Command = new SQLiteCommand(sql_con);
                Command.CommandText = PipeFunction.GET_INSERT("solutions", solution.GET_Dictionary());
                PipeFunction.SET_PARAMETERS(ref Command, solution.GET_Dictionary());

                // The connection stays open until the finally block below closes it, which also
                // happens on the early return for null input.
                return Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "INSERT_Solution() - Errore insert.");
            }
            finally
            {
                Disconnect();
            }
            return 0;
        }

        /// <summary>
        /// Inserts a sensor row linked to a solution. The solution id goes into the sensor's
        /// dictionary as text, and child detectors and I/O rows are not written here; they have
        /// their own INSERT methods.
        /// </summary>
        public int INSERT_Sensor(R_Sensor sensor, System.Guid solution_id)
        {
            try
            {
                if (sensor == null)
                {
                    logger.Warn("INSERT_Sensor() - sensor NULL.");
                    return 0;
                }

                Connect();
                SQLiteCommand Command = new SQLiteCommand(sql_con);
                Command.CommandText = PipeFunction.GET_INSERT("sensors", sensor.GET_Dictionary(solution_id.ToString()));
                PipeFunction.SET_PARAMETERS(ref Command, sensor.GET_Dictionary(solution_id.ToString()));

                return Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "INSERT_Sensor() - Errore insert.");
            }
            finally
            {
                Disconnect();
            }
            return 0;
        }

        /// <summary>
        /// The detector dictionary takes the sensor id first and the solution id second, which is
        /// the reverse of the order for the NAC and relay dictionaries below.
        /// </summary>
        public int INSERT_Detector(R_Detector detector, System.Guid solution_id, Guid sensor_id)
        {
            try
            {
                if (detector == null)
                {
                    logger.Warn("INSERT_Detector() - detector NULL.");
                    return 0;
                }

                Connect();
                SQLiteCommand Command = new SQLiteCommand(sql_con);
                Command.CommandText = PipeFunction.GET_INSERT("detectors", detector.GET_Dictionary(sensor_id.ToString(), solution_id.ToString()));
                PipeFunction.SET_PARAMETERS(ref Command, detector.GET_Dictionary(sensor_id.ToString(), solution_id.ToString()));

                return Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "INSERT_Detector() - Errore insert.");
            }
            finally
            {
                Disconnect();
            }
            return 0;
        }

        /// <summary>
        /// The I/O dictionary takes the solution id first and the sensor id second, the reverse of
        /// the detector call above, and the table name is the only thing that separates this method
        /// from INSERT_Rele.
        /// </summary>
        public int INSERT_Nac(R_IO io, System.Guid solution_id, System.Guid sensor_id)
        {
            try
            {
                if (io == null)
                {
                    logger.Warn("INSERT_Nac() - io NULL.");
                    return 0;
                }

                Connect();
                SQLiteCommand Command = new SQLiteCommand(sql_con);
                Command.CommandText = PipeFunction.GET_INSERT("nacs", io.GET_Dictionary(solution_id.ToString(), sensor_id.ToString()));
                PipeFunction.SET_PARAMETERS(ref Command, io.GET_Dictionary(solution_id.ToString(), sensor_id.ToString()));

                return Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "INSERT_Nac() - Errore insert.");
            }
            finally
            {
                Disconnect();
            }
            return 0;
        }

        /// <summary>
        /// Same as INSERT_Nac but writes to the rele table; the R_IO object is not checked for
        /// matching RELE type.
        /// </summary>
        public int INSERT_Rele(R_IO io, System.Guid solution_id, System.Guid sensor_id)
        {
            try
            {
                if (io == null)
                {
                    logger.Warn("INSERT_Rele() - io NULL.");
                    return 0;
                }

                Connect();
                SQLiteCommand Command = new SQLiteCommand(sql_con);
                Command.CommandText = PipeFunction.GET_INSERT("rele", io.GET_Dictionary(solution_id.ToString(), sensor_id.ToString()));
                PipeFunction.SET_PARAMETERS(ref Command, io.GET_Dictionary(solution_id.ToString(), sensor_id.ToString()));

                return Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "INSERT_Rele() - Errore insert.");
            }
            finally
            {
                Disconnect();
            }
            return 0;
        }

        /// <summary>
        /// Unlike the other inserts, the Guid is passed to GET_Dictionary as a Guid, not as text.
        /// </summary>
        public int INSERT_Floor(R_Floor floor, Guid id)
        {
            try
            {
                if (floor == null)
                {
                    logger.Warn("INSERT_Floor() - floor NULL.");
                    return 0;
                }

                Connect();
                SQLiteCommand Command = new SQLiteCommand(sql_con);
                Command.CommandText = PipeFunction.GET_INSERT("floors", floor.GET_Dictionary(id));
                PipeFunction.SET_PARAMETERS(ref Command, floor.GET_Dictionary(id));

                return Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "INSERT_Floor() - Errore insert.");
            }
            finally
            {
                Disconnect();
            }
            return 0;
        }
        #endregion

        #region UPDATE QUERY
        /// <summary>
        /// Builds an UPDATE from the solution's dictionary through PipeFunction and returns the
        /// rows affected; 0 can mean no matching row as well as a failure.
        /// </summary>
        public int UPDATE_Solution(R_Solution solution)
        {
            try
            {
                if (solution == null)
                {
                    logger.Warn("UPDATE_Solution() - solution NULL.");
                    return 0;
                }

                Connect();
                SQLiteCommand Command = new SQLiteCommand(sql_con);
                // The command starts with no text, so += gives just the generated statement,
                // whether the initial text is null or empty.
                Command.CommandText += PipeFunction.GET_UPDATE("solutions", solution.GET_Dictionary());
                PipeFunction.SET_PARAMETERS(ref Command, solution.GET_Dictionary());

                return Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "UPDATE_Solution() - Errore update.");
            }
            finally
            {
                Disconnect();
            }
            return 0;
        }

        /// <summary>
        /// id goes to GET_Dictionary in the same slot INSERT_Sensor uses for the solution id, so
        /// callers pass the owning solution's id here.
        /// </summary>
        public int UPDATE_Sensor(R_Sensor sensor, System.Guid id)
        {
            try
            {
                if (sensor == null)
                {
                    logger.Warn("UPDATE_Sensor() - sensor NULL.");
                    return 0;
                }

                Connect();
                SQLiteCommand Command = new SQLiteCommand(sql_con);
                Command.CommandText += PipeFunction.GET_UPDATE("sensors", sensor.GET_Dictionary(id.ToString()));
                PipeFunction.SET_PARAMETERS(ref Command, sensor.GET_Dictionary(id.ToString()));

                return Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "UPDATE_Sensor() - Errore update.");
            }
            finally
            {
                Disconnect();
            }
            return 0;
        }

        /// <summary>
        /// Same argument order as INSERT_Detector: sensor id first, then solution id, in the
        /// dictionary call.
        /// </summary>
        public int UPDATE_Detector(R_Detector detector, System.Guid solution_id, System.Guid sensor_id)
        {
            try
            {
                if (detector == null)
                {
                    logger.Warn("UPDATE_Detector() - detector NULL.");
                    return 0;
                }

                Connect();
                SQLiteCommand Command = new SQLiteCommand(sql_con);
                Command.CommandText += PipeFunction.GET_UPDATE("detectors", detector.GET_Dictionary(sensor_id.ToString(), solution_id.ToString()));
                PipeFunction.SET_PARAMETERS(ref Command, detector.GET_Dictionary(sensor_id.ToString(), solution_id.ToString()));

                return Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "UPDATE_Detector() - Errore update.");
            }
            finally
            {
                Disconnect();
            }
            return 0;
        }

        /// <summary>
        /// Same dictionary arguments as INSERT_Nac. How the row is matched is decided by the UPDATE
        /// text that PipeFunction builds from that dictionary.
        /// </summary>
        public int UPDATE_Nac(R_IO io, System.Guid solution_id, System.Guid sensor_id)
        {
            try
            {
                if (io == null)
                {
                    logger.Warn("UPDATE_Nac() - io NULL.");
                    return 0;
                }

                Connect();
                SQLiteCommand Command = new SQLiteCommand(sql_con);
                Command.CommandText += PipeFunction.GET_UPDATE("nacs", io.GET_Dictionary(solution_id.ToString(), sensor_id.ToString()));
                PipeFunction.SET_PARAMETERS(ref Command, io.GET_Dictionary(solution_id.ToString(), sensor_id.ToString()));

                return Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "UPDATE_Nac() - Errore update.");
            }
            finally
            {
                Disconnect();
            }
            return 0;
        }

        /// <summary>
        /// Same as UPDATE_Nac but targets the rele table.
        /// </summary>
        public int UPDATE_Rele(R_IO io, System.Guid solution_id, System.Guid sensor_id)
        {
            try
            {
                if (io == null)
                {
                    logger.Warn("UPDATE_Rele() - io NULL.");
                    return 0;
                }

                Connect();
                SQLiteCommand Command = new SQLiteCommand(sql_con);
                Command.CommandText += PipeFunction.GET_UPDATE("rele", io.GET_Dictionary(solution_id.ToString(), sensor_id.ToString()));
                PipeFunction.SET_PARAMETERS(ref Command, io.GET_Dictionary(solution_id.ToString(), sensor_id.ToString()));

                return Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "UPDATE_Rele() - Errore update.");
            }
            finally
            {
                Disconnect();
            }
            return 0;
        }

        /// <summary>
        /// Same pattern for a floor; the Guid is handed to the floor's dictionary unchanged, as in
        /// INSERT_Floor.
        /// </summary>
        public int UPDATE_Floor(R_Floor floor, Guid id)
        {
            try
            {
                if (floor == null)
                {
                    logger.Warn("UPDATE_Floor() - floor NULL.");
                    return 0;
                }

                Connect();
                SQLiteCommand Command = new SQLiteCommand(sql_con);
                Command.CommandText += PipeFunction.GET_UPDATE("floors", floor.GET_Dictionary(id));
                PipeFunction.SET_PARAMETERS(ref Command, floor.GET_Dictionary(id));

                return Command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "UPDATE_Floor() - Errore update.");
            }
            finally
            {
                Disconnect();
            }
            return 0;
        }

        /// <summary>
        /// Deletes the rows of a table that belong to a solution but whose ids are not in ram_list,
        /// so the database keeps only the elements still in memory. For example, stored ids {A, B,
        /// C} with ram_list {A, C} delete only B. It returns 0 on every path.
        /// </summary>
        public int UPDATE_CleanTable(string table, List<System.Guid> ram_list, System.Guid id)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(table))
                {
                    logger.Warn("UPDATE_CleanTable() - table vuota/null.");
                    return 0;
                }
                if (!KnownTables.Contains(table))
                {
                    logger.Warn("UPDATE_CleanTable() - tabella sconosciuta.");
                    return 0;
                }
                // A null list is treated as empty, which means every row of that table for this
                // solution gets deleted.
                if (ram_list == null)
                {
                    logger.Warn("UPDATE_CleanTable() - ram_list NULL.");
                    ram_list = new List<Guid>();
                }

                DataSet myDataset = new DataSet();

                Connect();
                SQLiteCommand Cmd = new SQLiteCommand(sql_con);
                // Safe to join because the name passed KnownTables above. The table must have a
                // solution column for this SELECT to work.
                Cmd.CommandText = "SELECT id FROM " + table + " WHERE solution = @id";

                using (SQLiteCommand Command = Cmd)
                {
                    Command.Parameters.Add("@id", DbType.String);
                    Command.Parameters["@id"].Value = id.ToString();

                    SQLiteDataAdapter adapter = new SQLiteDataAdapter(Command);
                    adapter.Fill(myDataset, table);
                }

                Disconnect();

                // Rows whose id is not a valid Guid are logged and left in place. Each delete
                // below opens and closes the connection on its own, and the connection was closed
                // right after the fill.
                foreach (DataRow row in myDataset.Tables[0].Rows)
                {
                    try
                    {
                        Guid sol_id = Guid.Parse(row.ItemArray[0].ToString());

                        if (ram_list.Contains(sol_id))
                            continue;

                        // Deleting a floor this way also runs DELETE_ElementById's drawing-file
                        // cleanup, once for each floor removed.
                        DELETE_ElementById(table, sol_id);
                    }
                    catch (Exception exRow)
                    {
                        logger.Error(exRow, "UPDATE_CleanTable() - Errore su riga id.");
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "UPDATE_CleanTable() - Errore generico.");
            }

            return 0;
        }

        /// <summary>
        /// Deletes every row with this id from a whitelisted table and returns the row count. nacs
        /// and rele have no primary key, so several rows can share an id and all of them are
        /// removed. For floors it then removes drawing files that no floor row names any more.
        /// </summary>
        public int DELETE_ElementById(string table, System.Guid id)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(table))
                {
                    logger.Warn("DELETE_ElementById() - table vuota/null.");
                    return 0;
                }
                if (!KnownTables.Contains(table))
                {
                    logger.Warn("DELETE_ElementById() - tabella sconosciuta.");
                    return 0;
                }

                Connect();
                SQLiteCommand Cmd = new SQLiteCommand(sql_con);
                Cmd.CommandText = "DELETE FROM " + table + " WHERE id = @id;";

                using (SQLiteCommand Command = Cmd)
                {
                    Command.Parameters.Add("@id", DbType.String);
                    Command.Parameters["@id"].Value = id.ToString();

                    int rt = Command.ExecuteNonQuery();
                    // The connection is closed before the file cleanup, which opens and closes it
                    // again for each file.
                    Disconnect();

                    // This test is case-sensitive, while KnownTables ignores case, so passing
                    // "FLOORS" deletes the row but skips the file cleanup.
                    if (table == "floors")
                    {
                        try
                        {
                            // Every file in the drawings folder is checked, not only the deleted
                            // floor's file, so orphans left earlier are removed as well.
                            string[] dwgs = Directory.GetFiles(PipeStatic.FOLDER_DB_DWGS);
                            foreach (string element in dwgs)
                            {
                                DataSet myDataset = new DataSet();

                                Connect();
                                SQLiteCommand Cmdx = new SQLiteCommand(sql_con);
                                Cmdx.CommandText = "SELECT id FROM " + table + " WHERE dwg = @path";

                                using (SQLiteCommand Cmdy = Cmdx)
                                {
                                    Cmdy.Parameters.Add("@path", DbType.String);
                                    // Matching uses the bare file name, so the dwg column is
                                    // compared against names like "x.dwg", not full paths.
                                    Cmdy.Parameters["@path"].Value = Path.GetFileName(element);

                                    SQLiteDataAdapter adapter = new SQLiteDataAdapter(Cmdy);
                                    adapter.Fill(myDataset, "floors");
                                }

                                Disconnect();

                                // A file that no floor row names is deleted. A failure on any file
                                // stops the rest of the scan through the catch below, while the
                                // row count from the delete is still returned.
                                if (myDataset.Tables[0].Rows.Count == 0)
                                    File.Delete(element);
                            }
                        }
                        catch (Exception exDwg)
                        {
                            logger.Error(exDwg, "DELETE_ElementById() - Errore pulizia file DWG orfani.");
                        }
                    }

                    // rt is the count from the DELETE only. Whether the file cleanup worked or not
                    // has no effect on it.
                    return rt;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "DELETE_ElementById() - Errore delete.");
            }
            finally
            {
                Disconnect();
            }
            return 0;
        }

        /// <summary>
        /// Empties every data table in one command text holding six DELETE statements. The info
        /// table is not touched, so the schema version rows stay and CREATE_AllTables will not add
        /// them again.
        /// </summary>
        public int DELETE_All()
        {
            try
            {
                Connect();
                SQLiteCommand Cmd = new SQLiteCommand(sql_con);
                Cmd.CommandText = "DELETE FROM solutions;" +
                                   "DELETE FROM detectors; " +
                                   "DELETE FROM floors; " +
                                   "DELETE FROM nacs; " +
                                   "DELETE FROM rele; " +
                                   "DELETE FROM sensors";

                using (SQLiteCommand Command = Cmd)
                {
                    // The connection is closed here and again in finally; the second Disconnect
                    // finds it closed and does nothing.
                    int rt = Command.ExecuteNonQuery();
                    Disconnect();
                    return rt;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "DELETE_All() - Errore delete massivo.");
            }
            finally
            {
                Disconnect();
            }
            return 0;
        }
        #endregion
    }
}
