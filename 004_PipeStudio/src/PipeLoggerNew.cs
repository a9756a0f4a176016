/*
 * Reads event records and per-detector log records from a device over a serial or cloud channel,
 * turns them into timestamped samples and event entries, thins samples for charting, and saves or
 * loads all of it as a snapshot file. The read entry points follow a fixed order: a raw pass fills
 * the *Raw lists block by block, then a build pass copies those lists under the lock and replaces
 * the sample or event lists. Every list change made here goes through the _gate lock, and the
 * volatile stop flag lets Stop or a failed read end a loop between blocks. Completion and failure
 * are reported through the Finish and Disconnect events, which are posted to the synchronization
 * context captured at construction. Raising Disconnect always sets the stop flag, so the entry
 * points then skip Finish. Snapshots are written as gzip-compressed JSON, and import falls back to
 * an older zipped or plain JSON layout when the current one cannot be read.
 */
using LiveCharts.Geared;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace PipeStudio
{

    public sealed class PipeLoggerNew
    {
        /// <summary>
        /// Caught exceptions in the read, export and import paths are logged here before Disconnect
        /// is raised or the exception is rethrown.
        /// </summary>
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Shared by export and new-format import so that both sides agree: compact output, null
        /// members omitted, DateTime values handled as UTC. Changing these settings changes how
        /// snapshot files already on disk read back.
        /// </summary>
        private static readonly Newtonsoft.Json.JsonSerializerSettings _fflJsonSettings = new Newtonsoft.Json.JsonSerializerSettings
        {
            Formatting = Newtonsoft.Json.Formatting.None,
            NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore,
            DateTimeZoneHandling = Newtonsoft.Json.DateTimeZoneHandling.Utc
        };
        /// <summary>
        /// Maps the fault-series keys found in legacy files to status bits. Lookup ignores case, so
        /// "_alarm" and "_ALARM" give the same flag, and ComputeStatusTimeline skips any key not
        /// listed here.
        /// </summary>
        private static readonly Dictionary<string, LogStatusFlags> _legacyFaultMap =
    new Dictionary<string, LogStatusFlags>(StringComparer.OrdinalIgnoreCase)
    {
        { "_ALARM",                    LogStatusFlags.STATUS_ALARM },
        { "_WARNING",                  LogStatusFlags.STATUS_WARNING },
        { "_CUSTOM_EVENT",             LogStatusFlags.STATUS_CUSTOM_EVENT },

        { "_FAULT_NOT_PRESENT",        LogStatusFlags.STATUS_FAULT_NOT_PRESENT },
        { "_FAULT_NO_RESPONSE",        LogStatusFlags.STATUS_FAULT_NO_RESPONSE },
        { "_FAULT_OPTICS",             LogStatusFlags.STATUS_FAULT_OPTICS },
        { "_FAULT_CONTAMINATION",      LogStatusFlags.STATUS_FAULT_CONTAMINATION },

        { "_INIT_OPTICS",              LogStatusFlags.STATUS_INIT_OPTICS },
        { "_INIT_QUICK_COMPENSATION",  LogStatusFlags.STATUS_INIT_QUICK_COMPENSATION },

        { "_FAULT_HIGH_FLOWRATE",      LogStatusFlags.STATUS_FAULT_HIGH_FLOWRATE },
        { "_FAULT_LOW_FLOWRATE",       LogStatusFlags.STATUS_FAULT_LOW_FLOWRATE },
        { "_FAULT_FLOWMETER",          LogStatusFlags.STATUS_FAULT_FLOWMETER },
        { "_INIT_FLOWMETER",           LogStatusFlags.STATUS_INIT_FLOWMETER },

        { "_TEMPERATURE_EVENT",        LogStatusFlags.STATUS_TEMPERATURE_EVENT },
    };
        /// <summary>
        /// Seconds from the Unix epoch to 2021-01-01 UTC. BuildSamplesLogFromRaw drops any log row
        /// whose timestamp is below this, so rows stamped before that date never become samples.
        /// </summary>
        private static readonly uint MinValidEpochSeconds =
    (uint)(new DateTime(2021, 1, 1, 0, 0, 0, DateTimeKind.Utc) -
           new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        /// <summary>
        /// Set from the UI thread by Stop, and by RaiseDisconnect so that no Finish follows a
        /// Disconnect. Polled by the read loops between blocks, so it is volatile. Each read entry
        /// point resets it to false.
        /// </summary>
        private volatile bool _stopRequested;
        /// <summary>
        /// Chart-ready samples for detector 0. After BuildSamplesLogFromRaw, each entry's RawIndex
        /// equals its position in the list, which GetSampleAtX relies on when it treats an X value
        /// as a list index.
        /// </summary>
        public List<LogSample> D1Samples { get; } = new List<LogSample>();
        public List<LogSample> D2Samples { get; } = new List<LogSample>();
        /// <summary>
        /// Decoded event entries, built from EventsRaw or loaded from a snapshot.
        /// </summary>
        public List<EventsLog> Events { get; } = new List<EventsLog>();
        /// <summary>
        /// Raw event records from every block that was read, minus zero-timestamp records, sorted
        /// by timestamp at the end of a read.
        /// </summary>
        public List<Events> EventsRaw { get; } = new List<Events>();
        /// <summary>
        /// One entry per event block that was read, holding that block's records in device order,
        /// kept separate from the sorted flat list.
        /// </summary>
        public List<RawEventsBlock> EventsBlocksRaw { get; } = new List<RawEventsBlock>();
        /// <summary>
        /// Raw log rows for detector 0, flattened across blocks and sorted by timestamp at the end
        /// of a serial read; D2LogsRaw holds the same for detector 1.
        /// </summary>
        public List<Logs> D1LogsRaw { get; } = new List<Logs>();
        public List<Logs> D2LogsRaw { get; } = new List<Logs>();
        /// <summary>
        /// Per-block copies of the log rows in read order. On the serial path, a block whose read
        /// returned no records is not added.
        /// </summary>
        public List<RawLogBlock> D1LogBlocksRaw { get; } = new List<RawLogBlock>();
        public List<RawLogBlock> D2LogBlocksRaw { get; } = new List<RawLogBlock>();
        /// <summary>
        /// Thinned subsets of the samples built by FilterLogByIndex, ordered by RawIndex. Both
        /// imports clear them because they would still refer to the replaced samples.
        /// </summary>
        public List<LogSample> D1Filtered { get; } = new List<LogSample>();
        public List<LogSample> D2Filtered { get; } = new List<LogSample>();
        /// <summary>
        /// Captured in the constructor. When the object is created on the UI thread, Finish and
        /// Disconnect handlers run there even when a read runs on another thread.
        /// </summary>
        private readonly SynchronizationContext _syncCtx;
        /// <summary>
        /// Default block budget for FilterLogByIndex. The selected middle range is kept whole up to
        /// a third of this, which is 166 samples at 500.
        /// </summary>
        public const int MAX_BLOCK_SIZE = 500;
        private const int CURRENT_SNAPSHOT_VERSION = 1;
        /// <summary>
        /// Pause after each block read. FilterLogByIndex also uses this value as a divisor of 10
        /// when sizing its block counts.
        /// </summary>
        private const int BLOCK_DELAY_MS = 10;
        /// <summary>
        /// Every serial read in this class is sent to this one address. The detector is chosen by
        /// the block value passed to ReadDetectorBlock.
        /// </summary>
        private readonly ComAddress detectorAddress = ComAddress.COM_ADDRESS_CONTROLLER;
        /// <summary>
        /// Guards the public lists during every write and snapshot copy made by this class.
        /// </summary>
        private readonly object _gate = new object();
        /// <summary>
        /// Initialised with an empty handler, so raising the event needs no null check even when
        /// nothing is subscribed.
        /// </summary>
        public event EventHandler Disconnect = delegate { };
        public event EventHandler Finish = delegate { };
        /// <summary>
        /// One event block as read: its ID and address from the block status, plus its records that
        /// have a non-zero timestamp. A null record list becomes an empty one.
        /// </summary>
        public sealed class RawEventsBlock
        {
            public int BlockId { get; }
            public uint Address { get; }
            public List<Events> Records { get; }

            public RawEventsBlock(int blockId, uint address, List<Events> records)
            {
                BlockId = blockId;
                Address = address;
                Records = records ?? new List<Events>();
            }
        }
        /// <summary>
        /// Same shape as RawEventsBlock but for log rows. The cloud path stores a single such block
        /// with ID 0 and address 0.
        /// </summary>
        public sealed class RawLogBlock
        {
            public int BlockId { get; }
            public uint Address { get; }
            public List<Logs> Records { get; }

            public RawLogBlock(int blockId, uint address, List<Logs> records)
            {
                BlockId = blockId;
                Address = address;
                Records = records ?? new List<Logs>();
            }
        }

        /// <summary>
        /// Should be constructed on the thread that is to receive Finish and Disconnect. If that
        /// thread has no synchronization context, the events are raised directly on the reading
        /// thread instead.
        /// </summary>
        public PipeLoggerNew()
        {
            _syncCtx = SynchronizationContext.Current;
        }

        /// <summary>
        /// Only sets the flag. A running loop notices it before its next block, and the read entry
        /// point then returns without raising Finish.
        /// </summary>
        public void Stop()
        {
            _stopRequested = true;
        }
        /// <summary>
        /// Empties every list under the lock, then clears the stop flag so the next read can run.
        /// </summary>
        public void Clear()
        {
            lock (_gate)
            {
                D1Samples.Clear();
                D2Samples.Clear();
                Events.Clear();
                EventsRaw.Clear();
                EventsBlocksRaw.Clear();
                D1LogsRaw.Clear();
                D2LogsRaw.Clear();
                D1LogBlocksRaw.Clear();
                D2LogBlocksRaw.Clear();
                D1Filtered.Clear();
                D2Filtered.Clear();
            }
            _stopRequested = false;
        }
        /// <summary>
        /// Maps a chart X value to a sample by position. Math.Round rounds halves to even, so 2.5
        /// picks index 2 and 3.5 picks index 4. Any detectorId other than 0 reads detector 1, and
        /// an X outside 0..Count-1 gives null.
        /// </summary>
        public LogSample GetSampleAtX(int detectorId, double xValue)
        {
            var data = detectorId == 0 ? D1Samples : D2Samples;
            if (data == null || data.Count == 0)
                return null;

            int roundedX = (int)Math.Round(xValue);
            if (roundedX < 0 || roundedX >= data.Count)
                return null;

            return data[roundedX];
        }
        /// <summary>
        /// Runs the event read end to end: raw blocks, then conversion into Events, then Finish. If
        /// the raw pass was stopped or raised Disconnect, the stop flag is set and the method
        /// returns before conversion, so Finish never follows a Disconnect.
        /// </summary>
        public void ReadSyncEvents()
        {
            try
            {
                _stopRequested = false;

                ReadSyncEventsRawBlocks();     // Events + raw
                if (_stopRequested) return;

                BuildEventsLogFromRaw();    // Events (LogEvent)

                RaiseFinish();
            }
            catch (Exception e)
            {
                logger.Error(e);
                RaiseDisconnect();
            }
        }
        /// <summary>
        /// Progress percentage clamped to 0..100, and 0 when total is not positive. For example, 3
        /// of 8 gives 37.5, which Math.Round takes to 38.
        /// </summary>
        private static int Pct(int done, int total)
        {
            if (total <= 0) return 0;
            if (done < 0) done = 0;
            if (done > total) done = total;
            return (int)Math.Round(100.0 * done / total);
        }
        /// <summary>
        /// Reads every event block listed by the device status and returns the live EventsBlocksRaw
        /// list, not a copy. If a block read fails, it raises Disconnect and returns what was
        /// gathered so far. The optional label receives progress text.
        /// </summary>
        public List<RawEventsBlock> ReadSyncEventsRawBlocks(Label lbl = null)
        {
            try
            {
                _stopRequested = false;

                lock (_gate)
                {
                    // Earlier raw results are dropped first so that repeated reads do not append
                    // to old data.
                    EventsRaw.Clear();
                    EventsBlocksRaw.Clear();
                }

                var block_status = SerialCommunication.ReadEventsBlock(detectorAddress);

                // One buffer is reused for every block. ReadEvents fills it and returns how many
                // entries are valid, and only that many are read back.
                Events[] event_log_array = new Events[FA100Frame.EVENTS_PER_BLOCK];
                // The total is taken before the loop because items are removed from block_status
                // as they are handled.
                int totalBlocks = block_status.Count;
                int currentBlock = 0;

                while (block_status.Count != 0 && !_stopRequested)
                {
                    EventBlockStatus current = block_status[0];
                    block_status.RemoveAt(0);

                    // Counted before the empty check, so skipped blocks still move the progress
                    // percentage.
                    currentBlock++;

                    if (current.isEmpty)
                    {

                        continue;
                    }

                    int progressPercent = Pct(currentBlock, totalBlocks);
                    SafeSetLabel(lbl, PipeFunction.GET_String("LETTURA EVENTI...") + $"\n{progressPercent}%");

                    // lettura del blocco
                    int status;
                    try
                    {
                        status = SerialCommunication.ReadEvents(current.address, ref event_log_array);
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                        RaiseDisconnect();
                        return EventsBlocksRaw;
                    }

                    // Math.Max keeps the capacity from going negative; the loop below then treats
                    // a negative status as zero records.
                    var normalized = new List<Events>(Math.Max(0, status));

                    for (int i = 0; i < status; ++i)
                    {
                        Events ev = event_log_array[i];
                        // A record with a zero timestamp goes into neither the block nor the flat
                        // list.
                        if (ev.timestamp == 0) continue;

                        normalized.Add(ev);

                        lock (_gate)
                        {
                            EventsRaw.Add(ev);
                        }
                    }

                    lock (_gate)
                    {
                        EventsBlocksRaw.Add(new RawEventsBlock(current.ID, current.address, normalized));
                    }

                    // Short pause between successive block requests on the channel.
                    Thread.Sleep(BLOCK_DELAY_MS);
                }

                // (opzionale) ordina EventsRaw per timestamp
                lock (_gate)
                {
                    // The flat list is sorted once after all blocks are read, while each
                    // RawEventsBlock keeps device order.
                    EventsRaw.Sort((a, b) => a.timestamp.CompareTo(b.timestamp));
                }

                SafeSetLabel(lbl, PipeFunction.GET_String("LETTURA EVENTI COMPLETATA") + "\n" + PipeFunction.GET_String("Eventi:") + string.Format(" {0}", EventsRaw.Count));
                return EventsBlocksRaw;
            }
            catch (Exception e)
            {
                logger.Error(e);
                RaiseDisconnect();
                return EventsBlocksRaw;
            }
        }
        /// <summary>
        /// Converts a copy of EventsRaw taken under the lock, so the conversion itself runs
        /// unlocked. The result then replaces Events in one locked step.
        /// </summary>
        public void BuildEventsLogFromRaw()
        {
            List<Events> snapshot;
            lock (_gate)
                snapshot = new List<Events>(EventsRaw);

            var eventsLog = ConvertEventsToLog(snapshot);

            lock (_gate)
            {
                Events.Clear();
                Events.AddRange(eventsLog);
            }
        }
        /// <summary>
        /// Log read for one detector: raw pass, then samples, then Finish, with the label showing
        /// progress and the final sample count. A stop or Disconnect during the raw pass makes the
        /// method return before parsing.
        /// </summary>
        public void ReadSyncLogNew(int detectorId, Label lbl)
        {
            try
            {
                _stopRequested = false;

                // 1) RAW
                ReadSyncLogRawBlocks(detectorId, lbl);
                if (_stopRequested) return;

                // 2) CONVERT
                SafeSetLabel(lbl, PipeFunction.GET_String("PARSING...\nDetector") + $" {detectorId + 1}");
                // Values are always rounded to two decimals on this path.
                BuildSamplesLogFromRaw(detectorId, true);

                int samples = (detectorId == 0) ? D1Samples.Count : D2Samples.Count;
                SafeSetLabel(lbl, PipeFunction.GET_String("COMPLETATO\nDetector") + $" {detectorId + 1} - " + PipeFunction.GET_String("Campioni:") + $" {samples}");

                RaiseFinish();
            }
            catch (Exception e)
            {
                logger.Error(e);
                RaiseDisconnect();
            }
        }
        /// <summary>
        /// Reads all log blocks for one detector and returns the live per-detector block list. The
        /// cloud channel is handed off as a whole. The serial path reads the detector's block list
        /// and reads the blocks in ID order; if a block read fails, it raises Disconnect and
        /// returns the partial list.
        /// </summary>
        public List<RawLogBlock> ReadSyncLogRawBlocks(int detectorId, Label lbl = null)
        {
            try
            {
                _stopRequested = false;

                // ===== CLOUD =====
                if (SerialCommunication.GetCurrentChannel() == SerialCommunication.CommChannel.CHANNEL_CLOUD)
                {
                    // The cloud path fetches everything in one step, so none of the per-block
                    // handling below applies to it.
                    return ReadSyncLogRawBlocks_Cloud(detectorId, lbl);
                }

                // ===== SERIAL =====
                var logRawList = (detectorId == 0) ? D1LogsRaw : D2LogsRaw;
                var logBlocksRaw = (detectorId == 0) ? D1LogBlocksRaw : D2LogBlocksRaw;

                lock (_gate)
                {
                    logRawList.Clear();
                    logBlocksRaw.Clear();
                }

                // The second argument differs per detector: detector 0 uses the first value and
                // any other id uses the second.
                var blocks = (detectorId == 0)
                ? SerialCommunication.ReadDetectorBlock(detectorAddress, 2160066560)
                : SerialCommunication.ReadDetectorBlock(detectorAddress, 2162163712);

                // Blocks are read in ascending ID order, so both the flat rows and the block
                // entries come out in that order.
                var block = blocks.OrderBy(b => b.ID).ToList();

                // Reused buffer, as in the event read. ReadDetectorLog returns the number of
                // filled entries.
                Logs[] logArray = new Logs[FA100Frame.LOGS_PER_BLOCK];

                for (int u = 0; u < block.Count && !_stopRequested; ++u)
                {
                    LogBlockStatus current = block[u];
                    int blockIndex = u + 1;
                    int totalBlocks = block.Count;

                    int progressPercent = Pct(blockIndex, totalBlocks);
                    SafeSetLabel(lbl, PipeFunction.GET_String("LETTURA LOG...") + $"\nDetector {detectorId + 1}: {progressPercent}%");

                    int status;

                    try
                    {
                        status = SerialCommunication.ReadDetectorLog(current.address, ref logArray);
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                        RaiseDisconnect();
                        return logBlocksRaw;
                    }

                    // A block with no records is skipped entirely and leaves no RawLogBlock
                    // behind.
                    if (status <= 0) continue;

                    List<Logs> normalized = new List<Logs>(status);

                    for (int i = 0; i < status; ++i)
                    {
                        Logs log = logArray[i];
                        // Zero-timestamp rows are left out of both the flat list and the block
                        // entry.
                        if (log.timestamp == 0) continue;
                        normalized.Add(log);
                    }

                    // The flat list and the block entry are updated in one locked step, so a
                    // reader copying under the lock sees both or neither.
                    lock (_gate)
                    {
                        logRawList.AddRange(normalized);

                        // blocco ORIGINALE (senza timestamp==0)
                        logBlocksRaw.Add(new RawLogBlock(
                        current.ID,     // stesso ID che userai dopo per mapping
                        current.address,
                        normalized));
                    }

                    Thread.Sleep(BLOCK_DELAY_MS);
                }

                // (facoltativo ma molto consigliato) ordina RAW per timestamp una sola volta qui
                lock (_gate)
                {
                    // Sorted once here so that BuildSamplesLogFromRaw can walk the rows in time
                    // order and merge equal timestamps into the previous sample.
                    logRawList.Sort((a, b) => a.timestamp.CompareTo(b.timestamp));
                }

                SafeSetLabel(lbl, PipeFunction.GET_String("LETTURA LOG COMPLETATA") + $"\nDetector {detectorId + 1}");

                return logBlocksRaw;
            }
            catch (Exception e)
            {
                logger.Error(e);
                RaiseDisconnect();
                return (detectorId == 0) ? D1LogBlocksRaw : D2LogBlocksRaw;
            }
        }
        /// <summary>
        /// Fetches the whole datalog for one detector from the cloud in a single export and stores
        /// it as one block with ID 0 and address 0. A zero device id, a missing token, an empty
        /// result or a false header raises Disconnect and returns the emptied list.
        /// </summary>
        private List<RawLogBlock> ReadSyncLogRawBlocks_Cloud(int detectorId, Label lbl)
        {
            try
            {
                var logRawList = (detectorId == 0) ? D1LogsRaw : D2LogsRaw;
                var logBlocksRaw = (detectorId == 0) ? D1LogBlocksRaw : D2LogBlocksRaw;

                lock (_gate)
                {
                    logRawList.Clear();
                    logBlocksRaw.Clear();
                }

                ulong deviceId = SerialCommunication.GetCloudDeviceId();
                if (deviceId == 0 || !PipeCloud.Instance.HasValidToken)
                {
                    RaiseDisconnect();
                    return logBlocksRaw;
                }

                // Nel cloud, detectorId 0/1 corrisponde direttamente a index_detector 0/1
                ulong cloudIdxDetector = (ulong)detectorId;

                SafeSetLabel(lbl, PipeFunction.GET_String("LETTURA CLOUD...") + $"\nDetector {detectorId + 1}: 0%");

                // Usa la funzione datalogbytes per un export binario completo
                var exportResult = PipeCloud.Instance.GetFA100DatalogBytes(deviceId, cloudIdxDetector);

                if (exportResult == null || !(bool)exportResult.Header || exportResult.Bytes == null || exportResult.Bytes.Length == 0)
                {
                    RaiseDisconnect();
                    return logBlocksRaw;
                }

                // Converte i bytes in Logs[] usando la stessa logica della decodifica seriale
                var logs = PipeCloud.Instance.ParseDatalogBytesToLogs(exportResult.Bytes);

                // One lock covers both lists, as on the serial path. Rows are kept in the order
                // they were parsed.
                lock (_gate)
                {
                    logRawList.AddRange(logs);
                    // Blocco virtuale unico per cloud (stesso ID che useremo dopo per il mapping)
                    logBlocksRaw.Add(new RawLogBlock(0, 0, logs));
                }

                SafeSetLabel(lbl, PipeFunction.GET_String("LETTURA CLOUD COMPLETATA") + $"\nDetector {detectorId + 1}: 100%");

                return logBlocksRaw;
            }
            catch (Exception e)
            {
                logger.Error(e);
                RaiseDisconnect();
                return (detectorId == 0) ? D1LogBlocksRaw : D2LogBlocksRaw;
            }
        }
        /// <summary>
        /// Turns one detector's raw rows into samples and replaces that detector's sample list.
        /// Rows dated before 2021 are dropped. Flow is scaled by 0.01 and temperature by 0.5, so a
        /// raw 1234 gives 12.34 and a raw 45 gives 22.5. Each value is optionally rounded to two
        /// decimals before being stored as a float.
        /// </summary>
        public void BuildSamplesLogFromRaw(int detectorId, bool round2Decimals = true)
        {
            List<Logs> snapshot;

            lock (_gate)
            {
                snapshot = new List<Logs>((detectorId == 0) ? D1LogsRaw : D2LogsRaw);
            }

            var samples = new List<LogSample>(snapshot.Count);
            DateTime lastTsUtc = DateTime.MinValue;

            for (int u = 0; u < snapshot.Count; ++u)
            {
                Logs row = snapshot[u];

                uint secs;
                try { secs = (uint)row.timestamp; }
                catch { continue; }

                if (secs < MinValidEpochSeconds)
                    continue;

                DateTime dt = EpochUtcFromSeconds(secs);
                // Only the low 14 bits of the raw status are kept; see ToStatusFlags.
                LogStatusFlags status = ToStatusFlags(row.status);

                double scv = row.scvPercent;
                double blue = row.blueRatio;
                double contam = row.contamPercent;
                double flowL = row.flow * 0.01;
                double temp = (row.temperature * 0.5);

                float irF = round2Decimals ? (float)Math.Round(scv, 2) : (float)scv;
                float blueF = round2Decimals ? (float)Math.Round(blue, 2) : (float)blue;
                float contF = round2Decimals ? (float)Math.Round(contam, 2) : (float)contam;
                float flowLF = round2Decimals ? (float)Math.Round(flowL, 2) : (float)flowL;
                float tempF = round2Decimals ? (float)Math.Round(temp, 2) : (float)temp;

                // RawIndex is the number of samples kept so far, so the indices run 0, 1, 2 …
                // without gaps even when rows are skipped or merged.
                var sample = new LogSample(samples.Count, dt, irF, blueF, contF, flowLF, tempF, status);

                // A row with the same second as the previous kept sample replaces that sample
                // instead of adding a point: the later row's values win and the earlier RawIndex
                // is kept. Only neighbours are compared, so this relies on the raw rows being in
                // time order.
                if (samples.Count > 0 && dt == lastTsUtc)
                {
                    int safeOriginalIndex = samples[samples.Count - 1].RawIndex;
                    samples[samples.Count - 1] = new LogSample(safeOriginalIndex, dt, irF, blueF, contF, flowLF, tempF, status);
                }
                else
                {
                    samples.Add(sample);
                    lastTsUtc = dt;
                }
            }

            // The finished list is swapped in under the lock, so readers copying under the lock
            // never see a half-built sample list.
            lock (_gate)
            {
                if (detectorId == 0)
                {
                    D1Samples.Clear();
                    D1Samples.AddRange(samples);
                }
                else
                {
                    D2Samples.Clear();
                    D2Samples.AddRange(samples);
                }
            }
        }
        /// <summary>
        /// Writes both detectors' samples and the events to a gzip-compressed JSON snapshot,
        /// overwriting any existing file, and returns the file size, counts and elapsed time. The
        /// lists are copied under the lock first, so serialization runs unlocked. Any exception is
        /// logged and rethrown.
        /// </summary>
        public SnapshotIoStats ExportSnapshotFfl(string filePath)
        {
            var sw = Stopwatch.StartNew();
            try
            {
                if (string.IsNullOrWhiteSpace(filePath))
                    throw new ArgumentException("filePath nullo o vuoto", nameof(filePath));

                List<LogSample> d1;
                List<LogSample> d2;
                List<EventsLog> evs;

                lock (_gate)
                {
                    d1 = new List<LogSample>(D1Samples);
                    d2 = new List<LogSample>(D2Samples);
                    evs = new List<EventsLog>(Events);
                }

                var snap = new LoggerSnapshot
                {
                    Version = CURRENT_SNAPSHOT_VERSION,
                    CreatedUtc = DateTime.UtcNow,
                    D1Samples = d1,
                    D2Samples = d2,
                    Events = evs
                };

                // The streams are disposed from inner to outer, so the JSON writer, the text
                // writer and the gzip footer are all flushed before the file closes. The file size
                // is read only after this block.
                using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None, bufferSize: 1024 * 1024))
                using (var gz = new GZipStream(fs, CompressionLevel.Optimal, leaveOpen: true))
                using (var sw2 = new StreamWriter(gz, System.Text.Encoding.UTF8, bufferSize: 1024 * 1024))
                using (var jw = new Newtonsoft.Json.JsonTextWriter(sw2)
                {
                    Formatting = Newtonsoft.Json.Formatting.None
                })
                {
                    var serializer = Newtonsoft.Json.JsonSerializer.Create(_fflJsonSettings);
                    serializer.Serialize(jw, snap);
                    jw.Flush();
                }

                sw.Stop();

                var fi = new FileInfo(filePath);
                var st = new SnapshotIoStats
                {
                    FilePath = filePath,
                    FileBytes = fi.Exists ? fi.Length : 0,
                    D1Count = d1.Count,
                    D2Count = d2.Count,
                    EventsCount = evs.Count,
                    Elapsed = sw.Elapsed
                };

                Console.WriteLine("[FFL][EXPORT] " + st);
                return st;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Local times are converted to UTC. Unspecified times are relabelled as UTC with the clock
        /// value unchanged, so 10:00 Unspecified stays 10:00 UTC.
        /// </summary>
        private static DateTime NormalizeUtc(DateTime dt)
        {
            if (dt.Kind == DateTimeKind.Utc) return dt;
            if (dt.Kind == DateTimeKind.Local) return dt.ToUniversalTime();
            return DateTime.SpecifyKind(dt, DateTimeKind.Utc);
        }
        private static void NormalizeSamplesUtcInPlace(List<LogSample> samples) { }
        #region Legacy import helpers
        /// <summary>
        /// Reads the older layout: a JSON array whose first item holds per-detector lists of
        /// LoggerInfo and whose second item holds event lists. Fewer than two top-level items, or
        /// fewer than two detector lists, throws. An unreadable event part just gives no events,
        /// and only the first event list is used. As in the new importer, the results replace the
        /// samples and events and clear the filtered lists.
        /// </summary>
        private SnapshotIoStats ImportSnapshotFfl_Legacy(string filePath)
        {
            var sw = Stopwatch.StartNew();

            if (string.IsNullOrWhiteSpace(filePath))
                throw new ArgumentException("filePath nullo o vuoto", nameof(filePath));

            // Legacy format scritto come JSON (Newtonsoft) e spesso zippato (.ffl/.sfl) o salvato in chiaro.
            // Gestiamo entrambi: prova ZIP -> fallback file chiaro.
            string json = ReadLegacyJson(filePath);

            // Invariant culture keeps number and date parsing independent of the machine's locale,
            // and MaxDepth allows deeply nested legacy trees.
            var jsSettings = new Newtonsoft.Json.JsonSerializerSettings
            {
                TypeNameHandling = Newtonsoft.Json.TypeNameHandling.None,
                Culture = CultureInfo.InvariantCulture,
                MaxDepth = 2048,
                MetadataPropertyHandling = Newtonsoft.Json.MetadataPropertyHandling.ReadAhead
            };

            // I metadati "$type" del formato legacy vengono ignorati: i tipi sono quelli attesi (LOGSAVE/EVSAVE).
            var jsSerializer = Newtonsoft.Json.JsonSerializer.Create(jsSettings);
            // The JSON is parsed into a token tree first so that each part can be converted on its
            // own, and a failing event part does not stop the logs from loading.
            var root = Newtonsoft.Json.JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JToken>(json, jsSettings);
            var save = (root == null || root.Type == Newtonsoft.Json.Linq.JTokenType.Null)
                ? null
                : root.ToObject<List<Newtonsoft.Json.Linq.JToken>>(jsSerializer);
            if (save == null || save.Count < 2)
                throw new InvalidDataException("Legacy SAVE non valido (manca LOGSAVE/EVSAVE).");

            var logsave = (save[0] == null || save[0].Type == Newtonsoft.Json.Linq.JTokenType.Null)
                ? null
                : save[0].ToObject<List<List<LoggerInfo>>>(jsSerializer);

            List<List<EventsLog>> evsave = null;
            if (save[1] != null && save[1].Type != Newtonsoft.Json.Linq.JTokenType.Null)
            {
                // Only a JSON conversion error is absorbed here; the events are then treated as
                // absent.
                try { evsave = save[1].ToObject<List<List<EventsLog>>>(jsSerializer); }
                catch (Newtonsoft.Json.JsonException) { evsave = null; }
            }

            if (logsave == null || logsave.Count < 2)
                throw new InvalidDataException("Legacy LOGSAVE non valido (atteso 2 detector).");

            // A null detector list is read as a detector with no samples.
            var det0 = logsave[0] ?? new List<LoggerInfo>();
            var det1 = logsave[1] ?? new List<LoggerInfo>();

            var ev0 = (evsave != null && evsave.Count > 0 && evsave[0] != null) ? evsave[0] : new List<EventsLog>();

            var d1 = ConvertLegacyLoggerToSamples(det0);
            var d2 = ConvertLegacyLoggerToSamples(det1);

            NormalizeEventsUtcInPlace(ev0);

            lock (_gate)
            {
                D1Samples.Clear();
                D2Samples.Clear();
                Events.Clear();

                D1Samples.AddRange(d1);
                D2Samples.AddRange(d2);
                Events.AddRange(ev0);

                D1Filtered.Clear();
                D2Filtered.Clear();
            }

            _stopRequested = false;

            sw.Stop();

            var fi = new FileInfo(filePath);
            var st = new SnapshotIoStats
            {
                FilePath = filePath,
                FileBytes = fi.Exists ? fi.Length : 0,
                D1Count = d1.Count,
                D2Count = d2.Count,
                EventsCount = ev0.Count,
                Elapsed = sw.Elapsed
            };

            Console.WriteLine("[FFL][IMPORT][LEGACY] " + st);
            return st;
        }
        /// <summary>
        /// Flattens one detector's legacy blocks into samples, with RawIndex counting up across all
        /// blocks so that indices stay unique for the detector. Within a block, aligned series are
        /// combined by position. Otherwise the points are merged by timestamp, and any series with
        /// no point at a given time gives NaN.
        /// </summary>
        private List<LogSample> ConvertLegacyLoggerToSamples(List<LoggerInfo> legacyBlocks)
        {
            var samples = new List<LogSample>(1024);
            int outIdx = 0;

            if (legacyBlocks == null || legacyBlocks.Count == 0)
                return samples;

            foreach (var b in legacyBlocks)
            {
                if (b == null) continue;

                var irV = b.V_IR;
                var blV = b.V_BLUE;
                var ctV = b.V_CONTAM;
                var flV = b.V_FLOW;
                var teV = b.V_TEMP;

                int ir = irV?.Count ?? 0;
                int bl = blV?.Count ?? 0;
                int ct = ctV?.Count ?? 0;
                int fl = flV?.Count ?? 0;
                int te = teV?.Count ?? 0;

                // n is the length of the first series that exists, checked in the order IR, blue,
                // contam, flow, temperature. A block with no points is skipped.
                int n = (irV != null) ? ir : (blV != null ? bl : (ctV != null ? ct : (flV != null ? fl : (teV != null ? te : 0))));
                if (n <= 0) continue;

                // Caso tipico: 5 serie allineate (stessi timestamps)
                if (irV != null && AreAligned(irV, blV, ctV, flV, teV))
                {
                    var times = new DateTime[irV.Count];
                    for (int i = 0; i < irV.Count; i++) times[i] = NormalizeUtc(irV[i].DateTime);

                    // The status of each point comes from the block's fault series, replayed over
                    // these times.
                    var status = ComputeStatusTimeline(times, b.faults);

                    for (int i = 0; i < irV.Count; i++)
                    {
                        float v0 = (float)irV[i].Value;
                        // A missing series gives NaN for that channel rather than zero.
                        float v1 = (blV != null) ? (float)blV[i].Value : float.NaN;
                        float v2 = (ctV != null) ? (float)ctV[i].Value : float.NaN;
                        float v3 = (flV != null) ? (float)flV[i].Value : float.NaN;
                        float v4 = (teV != null) ? (float)teV[i].Value : float.NaN;

                        samples.Add(new LogSample(outIdx++, times[i], v0, v1, v2, v3, v4, status[i]));
                    }

                    continue;
                }

                // Fallback: allinea per timestamp unendo le serie
                var map = new Dictionary<DateTime, LegacyAcc>(capacity: n);

                AddSeries(map, irV, (a, v) => a.Ir = v);
                AddSeries(map, blV, (a, v) => a.Blue = v);
                AddSeries(map, ctV, (a, v) => a.Contam = v);
                AddSeries(map, flV, (a, v) => a.Flow = v);
                AddSeries(map, teV, (a, v) => a.Temp = v);

                // The sorted keys give the sample order. A time present in only some of the series
                // still yields a sample.
                var times2 = map.Keys.OrderBy(t => t).ToArray();
                var status2 = ComputeStatusTimeline(times2, b.faults);

                for (int i = 0; i < times2.Length; i++)
                {
                    var t = times2[i];
                    var acc = map[t];

                    samples.Add(new LogSample(
                        outIdx++,
                        t,
                        acc.Ir ?? float.NaN,
                        acc.Blue ?? float.NaN,
                        acc.Contam ?? float.NaN,
                        acc.Flow ?? float.NaN,
                        acc.Temp ?? float.NaN,
                        status2[i]));
                }
            }

            return samples;
        }
        /// <summary>
        /// Writes each point of one series into the accumulator for its UTC time, creating
        /// accumulators as needed. A null series adds nothing.
        /// </summary>
        private static void AddSeries(
            Dictionary<DateTime, LegacyAcc> map,
            GearedValues<LiveCharts.Defaults.DateTimePoint> series,
            Action<LegacyAcc, float> set)
        {
            if (series == null) return;
            for (int i = 0; i < series.Count; i++)
            {
                var pt = series[i];
                var t = NormalizeUtc(pt.DateTime);

                if (!map.TryGetValue(t, out var acc))
                {
                    acc = new LegacyAcc();
                    map[t] = acc;
                }

                set(acc, (float)pt.Value);
            }
        }
        /// <summary>
        /// Collects the five channel values for one timestamp; null means no series supplied that
        /// channel at that time.
        /// </summary>
        private sealed class LegacyAcc
        {
            public float? Ir;
            public float? Blue;
            public float? Contam;
            public float? Flow;
            public float? Temp;
        }

        /// <summary>
        /// True only when IR has points and every other present series has the same count and the
        /// same UTC time at each position; a null series is not checked. For example, IR and blue
        /// at 10:00 and 10:01 with temperature at 10:00 and 10:02 gives false, which sends the
        /// block to the merge path.
        /// </summary>
        private static bool AreAligned(
            GearedValues<LiveCharts.Defaults.DateTimePoint> ir,
            GearedValues<LiveCharts.Defaults.DateTimePoint> bl,
            GearedValues<LiveCharts.Defaults.DateTimePoint> ct,
            GearedValues<LiveCharts.Defaults.DateTimePoint> fl,
            GearedValues<LiveCharts.Defaults.DateTimePoint> te)
        {
            if (ir == null || ir.Count == 0) return false;
            int n = ir.Count;

            if (bl != null && bl.Count != n) return false;
            if (ct != null && ct.Count != n) return false;
            if (fl != null && fl.Count != n) return false;
            if (te != null && te.Count != n) return false;

            for (int i = 0; i < n; i++)
            {
                var t0 = NormalizeUtc(ir[i].DateTime);

                if (bl != null && NormalizeUtc(bl[i].DateTime) != t0) return false;
                if (ct != null && NormalizeUtc(ct[i].DateTime) != t0) return false;
                if (fl != null && NormalizeUtc(fl[i].DateTime) != t0) return false;
                if (te != null && NormalizeUtc(te[i].DateTime) != t0) return false;
            }

            return true;
        }

        /// <summary>
        /// Builds one flag set per sample time by replaying each known fault series as an on/off
        /// state. Each series is sorted by time, and a sample takes the value of the latest entry
        /// at or before its time. For example, entries true at 10 and false at 20, with samples at
        /// 5, 15 and 25, set the flag only for 15.
        /// </summary>
        private static LogStatusFlags[] ComputeStatusTimeline(
            IList<DateTime> timesUtc,
            Dictionary<string, List<MeasureLog>> faults)
        {
            var outFlags = new LogStatusFlags[timesUtc.Count];
            if (faults == null || faults.Count == 0 || timesUtc.Count == 0)
                return outFlags; // tutti None

            foreach (var kv in faults)
            {
                if (!_legacyFaultMap.TryGetValue(kv.Key, out var flag))
                    continue;

                var evs = kv.Value;
                if (evs == null || evs.Count == 0)
                    continue;

                // eventi ordinati per tempo (ma li normalizzo UTC)
                var normalized = evs
                    .Select(m => new
                    {
                        T = NormalizeUtc(m.datetime),
                        V = m.value
                    })
                    .OrderBy(x => x.T)
                    .ToList();

                // ei and cur carry over from one sample time to the next, so each fault series is
                // walked only once. This requires timesUtc to be in ascending order.
                int ei = 0;
                bool cur = false;

                for (int i = 0; i < timesUtc.Count; i++)
                {
                    var t = timesUtc[i];

                    // avanza gli eventi fino a <= t
                    while (ei < normalized.Count && normalized[ei].T <= t)
                    {
                        cur = normalized[ei].V;
                        ei++;
                    }

                    // se il fault è attivo a quel punto -> setta il bit
                    if (cur)
                        outFlags[i] |= flag;
                }
            }

            return outFlags;
        }
        /// <summary>
        /// Tries the file as a zip archive and reads the first entry with a non-empty name, which
        /// skips folder entries. Any failure there, including a missing entry, falls back to
        /// reading the whole file as plain text.
        /// </summary>
        private static string ReadLegacyJson(string filePath)
        {
            try
            {
                using (var za = ZipFile.OpenRead(filePath))
                {
                    var entry = za.Entries.FirstOrDefault(e => !string.IsNullOrEmpty(e.Name));
                    if (entry == null) throw new InvalidDataException("ZIP legacy senza entry valida.");
                    using (var stream = entry.Open())
                    using (var sr = new StreamReader(stream, System.Text.Encoding.UTF8, true))
                        return sr.ReadToEnd();
                }
            }
            catch
            {
                return File.ReadAllText(filePath);
            }
        }
        /// <summary>
        /// Converts each event timestamp with NormalizeUtc and writes the element back, which keeps
        /// the change even if EventsLog is a value type.
        /// </summary>
        private static void NormalizeEventsUtcInPlace(List<EventsLog> evs)
        {
            for (int i = 0; i < evs.Count; i++)
            {
                var e = evs[i];
                e.timestamp = NormalizeUtc(e.timestamp);
                evs[i] = e;
            }
        }
        #endregion
        /// <summary>
        /// Reads the current snapshot layout: gzip-compressed JSON read with the same serializer
        /// settings as export. A version of 0 or less is read as 1 and any other version throws.
        /// Null lists become empty before they replace the current samples and events.
        /// </summary>
        private SnapshotIoStats ImportSnapshotFfl_New(string filePath)
        {
            var sw = Stopwatch.StartNew();

            if (string.IsNullOrWhiteSpace(filePath))
                throw new ArgumentException("filePath nullo o vuoto", nameof(filePath));

            LoggerSnapshot snap;

            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read, bufferSize: 1024 * 1024))
            using (var gz = new GZipStream(fs, CompressionMode.Decompress, leaveOpen: true))
            using (var sr = new StreamReader(gz, System.Text.Encoding.UTF8, true, bufferSize: 1024 * 1024))
            using (var jr = new Newtonsoft.Json.JsonTextReader(sr))
            {
                var serializer = Newtonsoft.Json.JsonSerializer.Create(_fflJsonSettings);
                snap = serializer.Deserialize<LoggerSnapshot>(jr);
            }

            if (snap == null) throw new InvalidDataException("Snapshot nullo.");

            int v = (snap.Version <= 0) ? 1 : snap.Version;

            if (v == 1)
            {
                if (snap.D1Samples == null) snap.D1Samples = new List<LogSample>();
                if (snap.D2Samples == null) snap.D2Samples = new List<LogSample>();
                if (snap.Events == null) snap.Events = new List<EventsLog>();

                // normalizza a UTC sicuro
                NormalizeSamplesUtcInPlace(snap.D1Samples);
                NormalizeSamplesUtcInPlace(snap.D2Samples);
                NormalizeEventsUtcInPlace(snap.Events);

                lock (_gate)
                {
                    D1Samples.Clear();
                    D2Samples.Clear();
                    Events.Clear();

                    D1Samples.AddRange(snap.D1Samples);
                    D2Samples.AddRange(snap.D2Samples);
                    Events.AddRange(snap.Events);

                    D1Filtered.Clear();
                    D2Filtered.Clear();
                }
            }
            else
            {
                // ImportSnapshotFfl catches this exception and then tries the legacy reader on the
                // same file.
                throw new NotSupportedException("Snapshot versione non supportata: " + v);
            }

            _stopRequested = false;

            sw.Stop();

            var fi = new FileInfo(filePath);
            var st = new SnapshotIoStats
            {
                FilePath = filePath,
                FileBytes = fi.Exists ? fi.Length : 0,
                D1Count = snap.D1Samples.Count,
                D2Count = snap.D2Samples.Count,
                EventsCount = snap.Events.Count,
                Elapsed = sw.Elapsed
            };

            Console.WriteLine("[FFL][IMPORT][NEW] " + st);
            return st;
        }
        /// <summary>
        /// Tries the current format first. On any exception, including an unsupported version, it
        /// logs a warning and reads the file as the legacy layout. If the legacy read also fails,
        /// that exception reaches the caller.
        /// </summary>
        public SnapshotIoStats ImportSnapshotFfl(string filePath)
        {
            try
            {
                return ImportSnapshotFfl_New(filePath);
            }
            catch (Exception ex)
            {
                // fallback legacy: gestisce sia .ffl zippati JSON-Newtonsoft sia eventuali output legacy non zippati
                logger.Warn(ex, "ImportSnapshotFfl new format failed. Trying legacy...");
                return ImportSnapshotFfl_Legacy(filePath);
            }
        }
        /// <summary>
        /// Root object of the snapshot file. The initialisers give a fresh instance the current
        /// version, the creation time and empty lists.
        /// </summary>
        public sealed class LoggerSnapshot
        {
            public int Version { get; set; } = CURRENT_SNAPSHOT_VERSION;
            public DateTime CreatedUtc { get; set; } = DateTime.UtcNow;
            public List<LogSample> D1Samples { get; set; } = new List<LogSample>();
            public List<LogSample> D2Samples { get; set; } = new List<LogSample>();
            public List<EventsLog> Events { get; set; } = new List<EventsLog>();
        }
        /// <summary>
        /// Result of an export or import. ToString gives the one-line summary written to the
        /// console, with file size, counts and milliseconds grouped by the current culture's
        /// thousands separator.
        /// </summary>
        public sealed class SnapshotIoStats
        {
            public string FilePath { get; set; }
            public long FileBytes { get; set; }
            public int D1Count { get; set; }
            public int D2Count { get; set; }
            public int EventsCount { get; set; }
            public TimeSpan Elapsed { get; set; }

            public override string ToString()
            {
                return $"FFL '{Path.GetFileName(FilePath)}' bytes={FileBytes:n0}  " +
                       $"D1={D1Count:n0} D2={D2Count:n0} EV={EventsCount:n0}  t={Elapsed.TotalMilliseconds:n0}ms";
            }
        }
        /// <summary>
        /// Converts seconds since 1970-01-01 UTC to a UTC DateTime; 0 gives midnight of 1970-01-01.
        /// </summary>
        private static DateTime EpochUtcFromSeconds(uint seconds)
        {
            return DateTimeOffset.FromUnixTimeSeconds(seconds).UtcDateTime;
        }
        /// <summary>
        /// Keeps the low 14 bits of the raw status, so 0xC001 becomes 0x0001. A value
        /// Convert.ToUInt16 cannot handle, such as a negative or too-large number, gives None.
        /// </summary>
        private static LogStatusFlags ToStatusFlags(object rawStatus)
        {
            try
            {
                return (LogStatusFlags)(Convert.ToUInt16(rawStatus) & 0x3FFF);
            }
            catch
            {
                return LogStatusFlags.None;
            }
        }
        /// <summary>
        /// Maps one raw event onto typed fields. The numeric codes are cast as they are, so a code
        /// with no named enum member is kept as its number.
        /// </summary>
        private static EventsLog ConvertEventToLog(Events ev)
        {
            return new EventsLog
            {
                timestamp = EpochUtcFromSeconds((uint)ev.timestamp),
                cls = (PipeEnum.RT_EVENTS_CLS)ev.cls,
                who = (PipeEnum.RT_EVENTS_WHO)ev.who,
                type = Convert.ToBoolean(ev.type),
                detail = (PipeEnum.RT_EVENTS_DETAIL)ev.detail,
                id = (PipeEnum.RT_EVENTS_ID)ev.id,
                futureUse = ev.futureUse
            };
        }
        /// <summary>
        /// Converts in list order, skipping zero timestamps. Null or empty input gives an empty
        /// list.
        /// </summary>
        private static List<EventsLog> ConvertEventsToLog(List<Events> raw)
        {
            var eventsLog = new List<EventsLog>(raw?.Count ?? 0);

            if (raw == null || raw.Count == 0)
                return eventsLog;

            for (int i = 0; i < raw.Count; ++i)
            {
                Events ev = raw[i];
                if (ev.timestamp == 0)
                    continue;

                eventsLog.Add(ConvertEventToLog(ev));
            }

            return eventsLog;
        }
        /// <summary>
        /// Posting makes Finish run later on the captured context, after the read method has
        /// returned.
        /// </summary>
        private void RaiseFinish()
        {
            // forza la UI
            if (_syncCtx != null)
                _syncCtx.Post(_ => Finish(this, EventArgs.Empty), null);
            else
                Finish(this, EventArgs.Empty);
        }
        /// <summary>
        /// Sets the stop flag before notifying, so loops end at their next check and the entry
        /// points skip Finish.
        /// </summary>
        private void RaiseDisconnect()
        {
            _stopRequested = true;
            if (_syncCtx != null)
                _syncCtx.Post(_ => Disconnect(this, EventArgs.Empty), null);
            else
                Disconnect(this, EventArgs.Empty);
        }
        /// <summary>
        /// Sets label text from any thread. Off the UI thread, the update is queued with
        /// BeginInvoke and the disposed check is repeated inside it, because the label can be
        /// closed before the update runs. Exceptions are swallowed so that progress text can never
        /// end a read.
        /// </summary>
        private static void SafeSetLabel(Label lbl, string text)
        {
            if (lbl == null)
                return;

            try
            {
                if (lbl.IsDisposed)
                    return;

                if (lbl.InvokeRequired)
                {
                    lbl.BeginInvoke((MethodInvoker)(() =>
                    {
                        if (lbl.IsDisposed)
                            return;

                        lbl.Text = text;
                        lbl.Invalidate();
                    }));
                }
                else
                {
                    lbl.Text = text;
                    lbl.Invalidate();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Builds a thinned copy of one detector's samples for charting, in which the selected
        /// index range keeps more points than the parts before and after it. Indices are clamped to
        /// the list and swapped if reversed. The result has no repeated RawIndex, always includes
        /// the first and last sample, and is ordered by RawIndex.
        /// </summary>
        public void FilterLogByIndex(
    int detectorId,
    int startIdx,
    int endIdx,
    int maxBlocks = MAX_BLOCK_SIZE)
        {
            var dataSamples = (detectorId == 0) ? D1Samples : D2Samples;

            if (dataSamples == null || dataSamples.Count == 0)
                return;

            if (startIdx < 0) startIdx = 0;
            if (endIdx < 0) endIdx = 0;
            if (startIdx > dataSamples.Count - 1) startIdx = dataSamples.Count - 1;
            if (endIdx > dataSamples.Count - 1) endIdx = dataSamples.Count - 1;

            if (endIdx < startIdx)
            {
                int tmp = startIdx;
                startIdx = endIdx;
                endIdx = tmp;
            }

            List<LogSample> all, head, mid, tail;

            lock (_gate)
            {
                all = new List<LogSample>(dataSamples);
            }

            if (all.Count == 0)
            {
                lock (_gate)
                {
                    var dst0 = (detectorId == 0) ? D1Filtered : D2Filtered;
                    dst0.Clear();
                }
                return;
            }

            // Counts both ends of the range, so indices 100 to 199 give 100 samples.
            int midLen = (endIdx - startIdx) + 1;

            // Worked example with maxBlocks 500: 10,000 selected samples give min(500, max(50,
            // 1000)) = 500, and 200 samples give min(500, max(50, 20)) = 50.
            int midTotalTarget = Math.Min(maxBlocks, Math.Max(maxBlocks / BLOCK_DELAY_MS, (midLen / BLOCK_DELAY_MS)));

            // bordi: pochi blocchi piccoli per avere continuità visiva
            int edgeMinMax = Math.Max(BLOCK_DELAY_MS, midTotalTarget / BLOCK_DELAY_MS);
            // With a target of 500, 500/3/100 is 1 in integer division, so the floor of 50
            // decides, and any edge of 50 samples or fewer is kept whole.
            int edgeFirst = Math.Max(50, midTotalTarget / 3 / 100);

            // head is everything before startIdx and tail everything after endIdx; either is empty
            // when the range touches that end of the list.
            head = (startIdx > 0) ? all.GetRange(0, startIdx) : new List<LogSample>();
            mid = all.GetRange(startIdx, midLen);
            tail = (endIdx < all.Count - 1) ? all.GetRange(endIdx + 1, all.Count - (endIdx + 1)) : new List<LogSample>();


            var outSamples = new List<LogSample>();
            // Holds RawIndex values, so a sample that appears in more than one segment, or again
            // as the first or last sample, is added only once.
            var seen = new HashSet<int>();

            AddSegment(outSamples, seen, DownsampleBlockFirstAndExtremes(head, edgeFirst, edgeMinMax));
            AddSegment(outSamples, seen, DownsampleBlockFirstAndExtremes(mid, maxBlocks / 3, midTotalTarget));
            AddSegment(outSamples, seen, DownsampleBlockFirstAndExtremes(tail, edgeFirst, edgeMinMax));

            // assicurati che partenza/fine esistano (opzionale ma consigliato)
            AddUnique(outSamples, seen, all[0]);
            AddUnique(outSamples, seen, all[all.Count - 1]);

            // ordina per RawIndex (importantissimo)
            outSamples.Sort((a, b) => a.RawIndex.CompareTo(b.RawIndex));

            lock (_gate)
            {
                var dst = (detectorId == 0) ? D1Filtered : D2Filtered;
                dst.Clear();
                dst.AddRange(outSamples);
            }
        }
        private static void AddSegment(List<LogSample> dst, HashSet<int> seen, List<LogSample> segment)
        {
            if (segment == null || segment.Count == 0) return;
            for (int i = 0; i < segment.Count; i++)
                AddUnique(dst, seen, segment[i]);
        }

        /// <summary>
        /// Adds s only when its RawIndex is new; HashSet.Add returns false for a repeat.
        /// </summary>
        private static void AddUnique(List<LogSample> list, HashSet<int> seen, LogSample s)
        {
            if (seen.Add(s.RawIndex))
                list.Add(s);
        }

        /// <summary>
        /// Returns a copy of the whole input when it has threshold items or fewer. Otherwise it
        /// splits the input into at most `blocks` equal runs and keeps each run's first item plus
        /// the items holding the minimum and maximum of each of the five channels, along with the
        /// input's first and last item. The picks are deduplicated by RawIndex and sorted by
        /// timestamp. With 10,000 items and 500 blocks, each run has 20 items and contributes at
        /// most 11.
        /// </summary>
        private static List<LogSample> DownsampleBlockFirstAndExtremes(List<LogSample> input, int threshold, int blocks)
        {
            var result = new List<LogSample>();
            if (input == null || input.Count == 0) return result;

            int n = input.Count;
            if (n <= threshold)
                return new List<LogSample>(input);

            int actualBlocks = Math.Min(blocks, n);
            // Ceiling makes the runs cover every item: 1,001 items over 500 blocks gives a run
            // size of 3, so only 334 runs are used and the loop stops once start reaches n.
            int blockSize = (int)Math.Ceiling(n / (double)actualBlocks);

            var seen = new HashSet<int>();
            AddUnique(result, seen, input[0]);
            AddUnique(result, seen, input[n - 1]);

            for (int i = 0; i < actualBlocks; i++)
            {
                int start = i * blockSize;
                if (start >= n) break;

                int end = Math.Min(start + blockSize, n);
                if (end <= start) continue;

                AddUnique(result, seen, input[start]);

                // Every extreme starts at the run's first item, so a run of one item contributes
                // only that item.
                LogSample minIr = input[start], maxIr = input[start];
                LogSample minBl = input[start], maxBl = input[start];
                LogSample minCt = input[start], maxCt = input[start];
                LogSample minFl = input[start], maxFl = input[start];
                LogSample minTe = input[start], maxTe = input[start];

                for (int k = start + 1; k < end; k++)
                {
                    var e = input[k];
                    // Strict comparisons keep the earliest item on ties. A NaN value never
                    // replaces the current pick, and a NaN in the run's first item keeps that item
                    // as both minimum and maximum.
                    if (e.Ir < minIr.Ir) minIr = e; if (e.Ir > maxIr.Ir) maxIr = e;
                    if (e.Blue < minBl.Blue) minBl = e; if (e.Blue > maxBl.Blue) maxBl = e;
                    if (e.Contam < minCt.Contam) minCt = e; if (e.Contam > maxCt.Contam) maxCt = e;
                    if (e.Flow < minFl.Flow) minFl = e; if (e.Flow > maxFl.Flow) maxFl = e;
                    if (e.Temp < minTe.Temp) minTe = e; if (e.Temp > maxTe.Temp) maxTe = e;
                }

                AddUnique(result, seen, minIr);
                AddUnique(result, seen, maxIr);
                AddUnique(result, seen, minBl);
                AddUnique(result, seen, maxBl);
                AddUnique(result, seen, minCt);
                AddUnique(result, seen, maxCt);
                AddUnique(result, seen, minFl);
                AddUnique(result, seen, maxFl);
                AddUnique(result, seen, minTe);
                AddUnique(result, seen, maxTe);
            }

            // Sorted by time here; FilterLogByIndex sorts the merged result again by RawIndex.
            result.Sort((a, b) => a.TimestampUtc.CompareTo(b.TimestampUtc));
            return result;
        }


    }
}
