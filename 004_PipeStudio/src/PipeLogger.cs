/*
 * Downloads detector log blocks and event blocks from the controller over serial and turns them
 * into chart series and fault timelines. Each detector has a list of LoggerInfo sessions: D1Logger
 * for detector 0 and D2Logger for detector 1. TimAcq_Tick decodes one block into the newest
 * session and opens a new session when time goes backwards or jumps by more than an hour. Event
 * blocks go through GET_Events into the shared events list. Read runs on a background task and
 * interleaves both detectors, while ReadSyncLog, ReadSyncEvents and ReadFromFile run on the
 * caller's thread, and Finish and Disconnect report the outcome.
 */
using SellaNex;
using LiveCharts.Defaults;
using LiveCharts.Geared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PipeStudio
{
    /// <summary>
    /// One continuous recording session of a detector: five chart series, one timeline per status
    /// flag, and the span of Unix seconds it covers in From and To.
    /// </summary>
    public class LoggerInfo
    {
        public GearedValues<DateTimePoint> values;

        public Dictionary<string, List<MeasureLog>> faults;

        public GearedValues<DateTimePoint> V_IR { get; set; }

        public GearedValues<DateTimePoint> V_BLUE { get; set; }

        public GearedValues<DateTimePoint> V_CONTAM { get; set; }

        public GearedValues<DateTimePoint> V_TEMP { get; set; }

        public GearedValues<DateTimePoint> V_FLOW { get; set; }

        public GearedValues<DateTimePoint> TEST_IMPORT { get; set; }

        public double From { get; set; }

        public double To { get; set; }

        public LoggerInfo()
        {
            // Series start empty; TimAcq_Tick appends points in the order samples are decoded.
            V_IR = new GearedValues<DateTimePoint>().WithQuality(Quality.Low);
            V_BLUE = new GearedValues<DateTimePoint>().WithQuality(Quality.Low);
            V_CONTAM = new GearedValues<DateTimePoint>().WithQuality(Quality.Low);
            V_TEMP = new GearedValues<DateTimePoint>().WithQuality(Quality.Low);
            V_FLOW = new GearedValues<DateTimePoint>().WithQuality(Quality.Low);

            // Key order follows the flag index that TimAcq_Tick reads: flag n goes to the n-th
            // key, from _ALARM at 0 to _TEMPERATURE_EVENT at 13.
            faults = new Dictionary<string, List<MeasureLog>>()
            {
                { "_ALARM", new List<MeasureLog>() },
                { "_WARNING", new List<MeasureLog>() },
                { "_CUSTOM_EVENT", new List<MeasureLog>() },
                { "_FAULT_NOT_PRESENT", new List<MeasureLog>() },
                { "_FAULT_NO_RESPONSE", new List<MeasureLog>() },
                { "_FAULT_OPTICS", new List<MeasureLog>() },
                { "_FAULT_CONTAMINATION", new List<MeasureLog>() },
                { "_INIT_OPTICS", new List<MeasureLog>() },
                { "_INIT_QUICK_COMPENSATION", new List<MeasureLog>() },
                { "_FAULT_HIGH_FLOWRATE", new List<MeasureLog>() },
                { "_FAULT_LOW_FLOWRATE", new List<MeasureLog>() },
                { "_FAULT_FLOWMETER", new List<MeasureLog>() },
                { "_INIT_FLOWMETER", new List<MeasureLog>() },
                { "_TEMPERATURE_EVENT", new List<MeasureLog>() },
            };

            // Sentinel values: TimAcq_Tick recognises these exact numbers as "not yet set" and
            // replaces them with the first sample's Unix seconds.
            From = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks / 1000;
            To = new DateTime(2999, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks / 1000;
        }
    }

    public class PipeLogger
    {
        public delegate void EventHandlerDisconnect(object sender, EventArgs args);

        public event EventHandlerDisconnect Disconnect = delegate { };

        public delegate void EventHandlerFinish(object sender, EventArgs args);

        public event EventHandlerFinish Finish = delegate { };
        
        private const int MILLISECCONDS = 10;
        
        /// <summary>
        /// Sessions of detector 0; the constructor seeds one empty session so the first decoded
        /// block always has a target.
        /// </summary>
        public List<LoggerInfo> D1Logger;

        /// <summary>
        /// Sessions of detector 1, filled the same way as D1Logger.
        /// </summary>
        public List<LoggerInfo> D2Logger;

        /// <summary>
        /// Events appended by ReadSyncEvents and ReadFromFile; Clear does not empty this list.
        /// </summary>
        public List<EventsLog> events;

        public bool IsReading { get; set; }

        private readonly ComAddress detectorAddress;
        
        public Func<double, string> Formatter { get; set; }

        public int currentD1 = -1;
        public int currentD2 = -1;

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public PipeLogger()
        {
            D1Logger = new List<LoggerInfo>();
            D2Logger = new List<LoggerInfo>();

            detectorAddress = ComAddress.COM_ADDRESS_CONTROLLER;

            D1Logger.Add(new LoggerInfo());
            D2Logger.Add(new LoggerInfo());

            events = new List<EventsLog>();
        }

        public void ReadSyncEvents()
        {
            try
            {
                // Blocks are taken in the order the controller reports them, without sorting.
                List<EventBlockStatus> blocks = SerialCommunication.ReadEventsBlock(detectorAddress);

                while (blocks.Count != 0)
                {
                    EventBlockStatus block = blocks.First();

                    if (block.isEmpty)
                    {
                        blocks.Remove(block);
                        continue;
                    }

                    try
                    {
                        // A failed read raises Disconnect but drops only this block; the loop
                        // carries on with the rest and still ends with Finish.
                        events.AddRange(GET_Events(block.address));
                    }
                    catch (Exception)
                    {
                        IsReading = false;
                        Disconnect.Invoke(this, new EventArgs());
                        blocks.Remove(block);
                        continue;
                    }

                    blocks.Remove(block);
                    Thread.Sleep(MILLISECCONDS);
                }

                Finish.Invoke(this, new EventArgs());
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

        public void ReadSyncLog(int detectorID, System.Windows.Forms.Label lbl)
        {
            try
            {
                DateTime tmp = DateTime.Now;

                List<LogBlockStatus> blocks;

                if (detectorID == 0)
                {
                    // Detector 0 reads its block list from one base address, and any other id
                    // reads from the second address.
                    blocks = SerialCommunication.ReadDetectorBlock(detectorAddress, 0x80C00000);
                }
                else
                {
                    blocks = SerialCommunication.ReadDetectorBlock(detectorAddress, 0x80E00000);
                }
                
                System.Console.WriteLine("Detector:{0}; recived_block {1}", detectorID, blocks.Count);

                // Sorting by ID builds the sessions in block order.
                List<LogBlockStatus> ordered = blocks.OrderBy(x => x.ID).ToList();

                while (ordered.Count != 0)
                {
                    if (ordered.Count > 0)
                    {
                        LogBlockStatus block = ordered.First();

                        try
                        {
                            // BeginInvoke queues a repaint on the label's UI thread without
                            // waiting; the Invoke below sets the same text and blocks until the UI
                            // thread has run it.
                            lbl.BeginInvoke((System.Windows.Forms.MethodInvoker)delegate ()
                            {
                                lbl.Text = "LETTURA...\nDetector " + detectorID.ToString() + " - Blocco " + block.ID.ToString();
                                lbl.Invalidate();
                                lbl.Refresh();
                            });

                            lbl.Invoke((System.Windows.Forms.MethodInvoker)delegate ()
                            {
                                lbl.Text = "LETTURA...\nDetector " + detectorID.ToString() + " - Blocco " + block.ID.ToString();
                            });
                        }
                        catch (Exception e)
                        {
                            // A label failure is only logged, so the download goes on even if the
                            // label cannot be updated.
                            logger.Error(e.Message);
                        }

                        if (detectorID == 0)
                        {
                            // Only one detector is read per call, so one shared tmp reference is
                            // enough here.
                            if (TimAcq_Tick(block.address, D1Logger, ref tmp) == "NODATA")
                            {
                                Disconnect.Invoke(this, new EventArgs());
                                // On "NODATA" the block is not removed; it stays at the head of
                                // the list and the next pass reads it again.
                                continue;
                            }
                        }
                        else
                        {
                            if (TimAcq_Tick(block.address, D2Logger, ref tmp) == "NODATA")
                            {
                                Disconnect.Invoke(this, new EventArgs());
                                continue;
                            }
                        }

                        ordered.Remove(block);
                    }
                }

                // Raised on the caller's thread once every block has been consumed.
                Finish.Invoke(this, new EventArgs());
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

        public void ReadFromFile(int detectorID, System.Windows.Forms.Label lbl)
        {
            try
            {
                // Reads every event block first, then the log blocks of the chosen detector.
                List<EventBlockStatus> blocksEvent = SerialCommunication.ReadEventsBlock(detectorAddress);

                System.Console.WriteLine("Detector:0; recived_block {0}", blocksEvent.Count);

                while (blocksEvent.Count != 0)
                {
                    EventBlockStatus block = blocksEvent.First();

                    if (block.isEmpty)
                    {
                        blocksEvent.Remove(block);
                        continue;
                    }

                    System.Console.WriteLine("Detector:0; Blocco: {0}; Indirizzo: {1 };", block.ID, block.address);

                    try
                    {
                        events.AddRange(GET_Events(block.address));
                    }
                    catch (Exception)
                    {
                        IsReading = false;
                        Disconnect.Invoke(this, new EventArgs());
                        blocksEvent.Remove(block);
                        continue;
                    }
                    
                    blocksEvent.Remove(block);

                    Thread.Sleep(MILLISECCONDS);
                }

                DateTime tmp = DateTime.Now;

                // Both detectors' block lists are fetched, but only the list matching detectorID
                // is processed; the other loop's condition is false from the start.
                List<LogBlockStatus> blocks1 = SerialCommunication.ReadDetectorBlock(detectorAddress, 0x80C00000);

                List<LogBlockStatus> blocks2 = SerialCommunication.ReadDetectorBlock(detectorAddress, 0x80E00000);

                System.Console.WriteLine("Detector:0; recived_block {0}", blocks1.Count);
                System.Console.WriteLine("Detector:1; recived_block {0}", blocks2.Count);

                while (blocks1.Count != 0 && detectorID == 0)
                {
                    if (blocks1.Count > 0)
                    {
                        LogBlockStatus block = blocks1.First();

                        try
                        {
                            // The label is written directly, so this must run on the label's UI
                            // thread; otherwise the update throws, is logged, and the read
                            // continues.
                            lbl.Text = "LETTURA...\nDetector 1 - Blocco " + block.ID.ToString();
                            lbl.Invalidate();
                            lbl.Refresh();
                        }
                        catch (Exception e)
                        {
                            logger.Error(e.Message);
                        }

                        System.Console.WriteLine("Detector:1; Blocco: {0}; Indirizzo: {1 };", block.ID, block.address);

                        // Unlike ReadSyncLog, blocks here are used in reported order, without
                        // sorting.
                        if (TimAcq_Tick(block.address, D1Logger, ref tmp) == "NODATA")
                        {
                            Disconnect.Invoke(this, new EventArgs());
                            continue;
                        }
                        
                        blocks1.Remove(block);
                    }

                }

                // The label shows detectors numbered from 1, so detectorID 1 appears as "Detector
                // 2".
                while (blocks2.Count != 0 && detectorID == 1)
                {
                    if (blocks2.Count > 0)
                    {
                        LogBlockStatus block = blocks2.First();

                        try
                        {
                            lbl.Text = "LETTURA...\nDetector 2 - Blocco " + block.ID.ToString();
                            lbl.Invalidate();
                            lbl.Refresh();
                        }
                        catch (Exception e)
                        {
                            logger.Error(e.Message);
                        }

                        System.Console.WriteLine("Detector:1; Blocco: {0}; Indirizzo: {1 };", block.ID, block.address);
                    
                        lbl.Invalidate();

                        if (TimAcq_Tick(block.address, D2Logger, ref tmp) == "NODATA")
                        {
                            Disconnect.Invoke(this, new EventArgs());
                            continue;
                        }
                        
                        blocks2.Remove(block);
                    }
                }
                
                Finish.Invoke(this, new EventArgs());
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

        public void Read()
        {
            try
            {
                if (IsReading)
                    return;

                IsReading = true;

                Action action = () =>
                {
                    try
                    {
                        // One time reference per detector, so each detector's sessions are split
                        // only by its own samples.
                        DateTime tmp = DateTime.Now;
                        DateTime tmp2 = DateTime.Now;

                        List<LogBlockStatus> blocks = SerialCommunication.ReadDetectorBlock(detectorAddress, 0x80C00000);

                        List<LogBlockStatus> blocks2 = SerialCommunication.ReadDetectorBlock(detectorAddress, 0x80E00000);

                        System.Console.WriteLine("Detector:0; recived_block {0}", blocks.Count);
                        System.Console.WriteLine("Detector:1; recived_block {0}", blocks2.Count);

                        // Each pass reads at most one block from each detector, so both session
                        // lists grow side by side; the loop ends when both lists are empty or
                        // IsReading is cleared.
                        while ((blocks.Count != 0 || blocks2.Count != 0) && IsReading)
                        {
                            if (blocks.Count > 0)
                            {
                                LogBlockStatus block = blocks.First();

                                System.Console.WriteLine("Detector:0; Blocco: {0}; Indirizzo: {1 };", block.ID, block.address);

                                // On "NODATA" IsReading is cleared, so continue leaves the loop,
                                // and Finish is raised right after Disconnect.
                                if (TimAcq_Tick(block.address, D1Logger, ref tmp) == "NODATA")
                                {
                                    IsReading = false;
                                    Disconnect.Invoke(this, new EventArgs());
                                    continue;
                                }
                                
                                blocks.Remove(block);
                            }

                            if (blocks2.Count > 0)
                            {
                                LogBlockStatus block = blocks2.First();

                                System.Console.WriteLine("Detector:1; Blocco: {0}; Indirizzo: {1 };", block.ID, block.address);

                                if (TimAcq_Tick(block.address, D2Logger, ref tmp2) == "NODATA")
                                {
                                    IsReading = false;
                                    Disconnect.Invoke(this, new EventArgs());
                                    continue;
                                }
                                
                                blocks2.Remove(block);
                            }

                            Thread.Sleep(MILLISECCONDS);
                        }

                        IsReading = false;
                        Finish.Invoke(this, new EventArgs());
                    }
                    catch (Exception e)
                    {
                        // Exceptions here are only logged; neither Finish nor Disconnect is raised
                        // for them.
                        logger.Error(e.Message);
                    }

                    return;
                };

                // Returns immediately; callers learn of completion through Finish or Disconnect.
                Task.Factory.StartNew(action);
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

        public void Stop()
        {
            // Read checks this once per pass, so it finishes the current pass, then leaves its
            // loop and raises Finish.
            IsReading = false;
        }

        public void Clear()
        {
            // Both lists end up empty; TimAcq_Tick creates a fresh session when it meets a list
            // with no entries.
            D1Logger.Clear();
            D2Logger.Clear();
        }

        private List<EventsLog> GET_Events(uint block_address)
        {
            // Buffer for one block; ReadEvents returns the number of valid entries, and exceptions
            // from it are not caught here, so callers see them and raise Disconnect.
            Events[] events = new Events[FA100Frame.EVENTS_PER_BLOCK];

            List<EventsLog> result = new List<EventsLog>();

            int x = SerialCommunication.ReadEvents(block_address, ref events);

            for (int n = 0; n < x; n++)
            {
                try
                {
                    Events ev = events[n];
                    EventsLog log = new EventsLog();

                    // Unix seconds are converted to a UTC DateTime.
                    DateTime tmp = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(ev.timestamp);
                    log.timestamp = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(ev.timestamp);

                    log.cls = (PipeEnum.RT_EVENTS_CLS)ev.cls;
                    log.who = (PipeEnum.RT_EVENTS_WHO)ev.who;
                    log.type = Convert.ToBoolean(ev.type);
                    log.detail = (PipeEnum.RT_EVENTS_DETAIL)ev.detail;
                    log.id = (PipeEnum.RT_EVENTS_ID)ev.id;
                    log.futureUse = ev.futureUse;

                    result.Add(log);
                }
                catch (Exception e)
                {
                    // A bad record is logged and left out of the result; the other records are
                    // still returned.
                    logger.Error(e.Message);
                }
            }

            return result;
        }

        /// <summary>
        /// Decodes one log block into the last LoggerInfo of log. prec carries the previous sample
        /// time across calls for the same detector, which is why it is passed by ref and updated
        /// per sample.
        /// </summary>
        private string TimAcq_Tick(uint block_address, List<LoggerInfo> log, ref DateTime prec)
        {
            Logs[] logs = new Logs[FA100Frame.LOGS_PER_BLOCK];

            // x is the number of valid entries placed in logs, and only that many are decoded.
            int x = SerialCommunication.ReadDetectorLog(block_address, ref logs);

            // Per-series reference times for collapsing flat stretches, in the order IR, BLUE,
            // CONTAM, FLOW, TEMP to match tmp_values; each call restarts them from prec.
            DateTime[] tmp = new DateTime[] { prec, prec, prec, prec, prec };

            for (int n = 0; n < x; n++)
            {
                try
                {
                    Logs log_raw = logs[n];
                    DateTime timestamp = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(log_raw.timestamp);

                    // In case cpu time is not updated;
                    if (log_raw.timestamp == 0)
                        continue;

                    // check time is correct
                    if (timestamp < new System.DateTime(2021, 1, 1, 0, 0, 0, System.DateTimeKind.Utc))
                        continue;

                    // Indices 0 to 13 of this array are read below, one for each faults key.
                    bool[] faults = PipeFunction.ConvertByteToBoolArray(log_raw.status);

                    // Time going backwards opens a new session. Because callers start prec at
                    // DateTime.Now, the first valid sample of a read is normally older than prec
                    // and opens one, leaving earlier sessions untouched.
                    if (timestamp < prec && log.Count > 0)
                        log.Add(new LoggerInfo());

                    // A gap of more than one hour also opens a session: with prec at 10:00, a
                    // sample at 11:05 starts a new LoggerInfo, while one at 10:59 stays in the
                    // current session.
                    if (timestamp > prec.AddHours(1) && log.Count > 0)
                        log.Add(new LoggerInfo());

                    // Reached only with an empty list, for example after Clear.
                    if (log.Count == 0)
                        log.Add(new LoggerInfo());

                    // Each valid sample adds one point to each of the 14 flag timelines of the
                    // current session.
                    log.Last().faults["_ALARM"].Add(new MeasureLog(timestamp, faults[0]));
                    log.Last().faults["_WARNING"].Add(new MeasureLog(timestamp, faults[1]));
                    log.Last().faults["_CUSTOM_EVENT"].Add(new MeasureLog(timestamp, faults[2]));
                    log.Last().faults["_FAULT_NOT_PRESENT"].Add(new MeasureLog(timestamp, faults[3]));
                    log.Last().faults["_FAULT_NO_RESPONSE"].Add(new MeasureLog(timestamp, faults[4]));
                    log.Last().faults["_FAULT_OPTICS"].Add(new MeasureLog(timestamp, faults[5]));
                    log.Last().faults["_FAULT_CONTAMINATION"].Add(new MeasureLog(timestamp, faults[6]));
                    log.Last().faults["_INIT_OPTICS"].Add(new MeasureLog(timestamp, faults[7]));
                    log.Last().faults["_INIT_QUICK_COMPENSATION"].Add(new MeasureLog(timestamp, faults[8]));
                    log.Last().faults["_FAULT_HIGH_FLOWRATE"].Add(new MeasureLog(timestamp, faults[9]));
                    log.Last().faults["_FAULT_LOW_FLOWRATE"].Add(new MeasureLog(timestamp, faults[10]));
                    log.Last().faults["_FAULT_FLOWMETER"].Add(new MeasureLog(timestamp, faults[11]));
                    log.Last().faults["_INIT_FLOWMETER"].Add(new MeasureLog(timestamp, faults[12]));
                    log.Last().faults["_TEMPERATURE_EVENT"].Add(new MeasureLog(timestamp, faults[13]));

                    // fault counts every set flag; condition counts only flags from index 3
                    // onward, leaving out alarm, warning and custom event.
                    int fault = 0;
                    int condition = 0;

                    for (int f = 0; f < faults.ToList().Count; f++)
                    {
                        if (faults[f] == true)
                            fault++;

                        if (faults[f] == true && f > 2)
                            condition++;
                    }

                    // Updated before the collapse step, so a reference reset below takes this
                    // sample's time.
                    prec = timestamp;
                    
                    GearedValues<DateTimePoint>[] tmp_values = new GearedValues<DateTimePoint>[] { log.Last().V_IR, log.Last().V_BLUE, log.Last().V_CONTAM, log.Last().V_FLOW, log.Last().V_TEMP };


                    try
                    {
                        for(int t = 0; t < tmp.Count(); t++)
                        {
                            // Within 10 minutes of the series' reference time, if the last three
                            // points are equal, the middle one is removed before the new point is
                            // added, so a flat run keeps only its first and latest points.
                            // Example: 5, 7, 7, 7 becomes 5, 7, 7, and then the new value is
                            // appended.
                            if (tmp_values[t].Count > 2 && timestamp < tmp[t].AddMinutes(10) && tmp_values[t].Last().Value == tmp_values[t][tmp_values[t].Count - 2].Value && tmp_values[t][tmp_values[t].Count - 1].Value == tmp_values[t][tmp_values[t].Count - 3].Value)
                            {
                                tmp_values[t].RemoveAt(tmp_values[t].Count - 2);
                            }

                            // Once a sample is more than 10 minutes past the reference, the
                            // reference moves to this sample's time and the collapse window starts
                            // again.
                            if (timestamp > tmp[t].AddMinutes(10))
                            {
                                tmp[t] = prec;
                            }
                        }
                    }
                    catch (Exception) {  }


                    // add values to linecharts
                    log.Last().V_IR.Add(new DateTimePoint(timestamp, System.Math.Round((double)log_raw.scvPercent, 2)));
                    // Each measurement is rounded to two decimals before plotting.
                    log.Last().V_BLUE.Add(new DateTimePoint(timestamp, System.Math.Round((double)log_raw.blueRatio, 2)));
                    log.Last().V_CONTAM.Add(new DateTimePoint(timestamp, System.Math.Round((double)log_raw.contamPercent, 2)));

                    // Flow is scaled by 0.01 and temperature by 0.5, so raw 1234 plots as 12.34
                    // and raw 51 plots as 25.5.
                    log.Last().V_FLOW.Add(new DateTimePoint(timestamp, Math.Round((log_raw.flow * 0.01), 2)));
                    log.Last().V_TEMP.Add(new DateTimePoint(timestamp, Math.Round((log_raw.temperature * 0.5), 2)));

                    // From and To store the sample's Unix seconds. The sentinel test makes the
                    // first sample replace the constructor's values, after which From only moves
                    // earlier and To only moves later.
                    if (log_raw.timestamp < log.Last().From || log.Last().From == new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks / 1000)
                        log.Last().From = log_raw.timestamp;

                    if (log_raw.timestamp > log.Last().To || log.Last().To == new DateTime(2999, 1, 1, 0, 0, 0, DateTimeKind.Utc).Ticks / 1000)
                        log.Last().To = log_raw.timestamp;
                }
                catch (Exception e)
                {
                    // A sample that fails is logged and skipped; later samples in the block are
                    // still processed.
                    logger.Error(e.Message);
                }
            }

            // Returned for every block that is decoded; exceptions from ReadDetectorLog propagate
            // to the caller instead.
            string tmp_str = "Status: " + Environment.NewLine;

            return tmp_str;
        }
    }
}
