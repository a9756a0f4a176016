/*
 * Polls a controller over serial for the live status of two detectors, turning each reply into
 * chart points, per-detector flag arrays and one tab-separated log row per detector. Read starts a
 * background loop that calls TimAcq_Tick every five seconds, trims each series and then raises
 * AggiornaDati, while a failed read clears IsReading and raises Disconnect instead. Stop only
 * clears IsReading, so the loop ends when it next checks the flag, and Clear empties and reseeds
 * the series. The series and flag arrays are written by the background loop and read by whoever
 * handles the events. Each tick also deletes log files created more than seven days ago.
 */
using LiveCharts.Defaults;
using LiveCharts.Geared;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NLog;


namespace PipeStudio
{
    public class PipeRealTime
    {
        static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Pause between polls, in milliseconds; the loop sleeps only after a successful tick.
        /// </summary>
        private const int MILLISECCONDS = 5000;
        /// <summary>
        /// Each tick adds one point, then trims one if the count exceeds 199: from 199 a tick adds
        /// a point to reach 200 and removes one to return to 199, so a series holds 199 points
        /// between ticks.
        /// </summary>
        private const int MAX_NUM_MEASURE = 200;

        #region Variabili globali
        /// <summary>
        /// Every series and flag array is sized by this, and TimAcq_Tick reads this many entries
        /// from the status reply.
        /// </summary>
        private const int MAX_NUM_DET = 2;
        /// <summary>
        /// Only Clear writes this in the code shown, setting it to zero.
        /// </summary>
        public double Count { get; set; }
        /// <summary>
        /// Set by Read, and cleared by Stop or by a tick that returns NODATA; while it is true a
        /// second Read does nothing.
        /// </summary>
        public bool IsReading { get; set; }
        // Counts the Read calls; a loop runs only while it belongs to the latest one.
        private volatile int readRun;
        /// <summary>
        /// One series per detector, indexed by detector number; V_IR receives the scvPercent
        /// readings.
        /// </summary>
        public GearedValues<DateTimePoint>[] V_IR { get; set; }
        public GearedValues<DateTimePoint>[] V_BLUE { get; set; }
        public GearedValues<DateTimePoint>[] V_CONTAM { get; set; }
        public GearedValues<DateTimePoint>[] V_TEMP { get; set; }
        public GearedValues<DateTimePoint>[] V_SPEED { get; set; }
        public GearedValues<DateTimePoint>[] V_FLOW { get; set; }
        /// <summary>
        /// One flag per detector, refreshed from the status bits on every successful tick.
        /// </summary>
        public bool[] S_ALARM { get; set; }
        public bool[] S_WARNING { get; set; }
        public bool[] S_CUSTOM_EVENT { get; set; }
        public bool[] S_FAULT_NOT_PRESENT { get; set; }
        public bool[] S_FAULT_NO_RESPONSE { get; set; }
        public bool[] S_FAULT_OPTICS { get; set; }
        public bool[] S_FAULT_CONTAMINATION { get; set; }
        public bool[] S_INIT_OPTICS { get; set; }
        public bool[] S_INIT_QUICK_COMPENSATION { get; set; }
        public bool[] S_FAULT_HIGH_FLOWRATE { get; set; }
        public bool[] S_FAULT_LOW_FLOWRATE { get; set; }
        public bool[] S_FAULT_FLOWMETER { get; set; }
        public bool[] S_INIT_FLOWMETER { get; set; }
        public bool[] S_TEMPERATURE_EVENT { get; set; }
        private readonly ComAddress detectorAddress;
        #endregion

        #region Delegate e eventi
        public delegate void EventHandlerUpdateData(object sender, EventArgs args);
        /// <summary>
        /// Both events start with an empty delegate, so raising them with no subscribers does not
        /// throw; they are raised on the background task, not the caller's thread.
        /// </summary>
        public event EventHandlerUpdateData AggiornaDati = delegate { };
        public delegate void EventHandlerDisconnect(object sender, EventArgs args);
        public event EventHandlerDisconnect Disconnect = delegate { };

        /// <summary>
        /// Built from the local start time; Read replaces it so each run writes its own log file.
        /// </summary>
        private string file_name = PipeStatic.LOG_DOC_DIR + DateTime.Now.ToString("yyyy_MM_dd_hh_mm_ss") + ".txt";
        #endregion

        /// <summary>
        /// Each series gets its own GearedValues at high quality; an exception is logged and
        /// swallowed, which can leave some arrays unfilled.
        /// </summary>
        public PipeRealTime()
        {
            try
            {
                V_IR = new GearedValues<DateTimePoint>[MAX_NUM_DET];
                V_BLUE = new GearedValues<DateTimePoint>[MAX_NUM_DET];
                V_CONTAM = new GearedValues<DateTimePoint>[MAX_NUM_DET];
                V_TEMP = new GearedValues<DateTimePoint>[MAX_NUM_DET];
                V_SPEED = new GearedValues<DateTimePoint>[MAX_NUM_DET];
                V_FLOW = new GearedValues<DateTimePoint>[MAX_NUM_DET];
                S_ALARM = new bool[MAX_NUM_DET];
                S_WARNING = new bool[MAX_NUM_DET];
                S_CUSTOM_EVENT = new bool[MAX_NUM_DET];
                S_FAULT_NOT_PRESENT = new bool[MAX_NUM_DET];
                S_FAULT_NO_RESPONSE = new bool[MAX_NUM_DET];
                S_FAULT_OPTICS = new bool[MAX_NUM_DET];
                S_FAULT_CONTAMINATION = new bool[MAX_NUM_DET];
                S_INIT_OPTICS = new bool[MAX_NUM_DET];
                S_INIT_QUICK_COMPENSATION = new bool[MAX_NUM_DET];
                S_FAULT_HIGH_FLOWRATE = new bool[MAX_NUM_DET];
                S_FAULT_LOW_FLOWRATE = new bool[MAX_NUM_DET];
                S_FAULT_FLOWMETER = new bool[MAX_NUM_DET];
                S_INIT_FLOWMETER = new bool[MAX_NUM_DET];
                S_TEMPERATURE_EVENT = new bool[MAX_NUM_DET];

                detectorAddress = ComAddress.COM_ADDRESS_CONTROLLER;

                for (var d = 0; d < MAX_NUM_DET; d++)
                {
                    V_IR[d] = new GearedValues<DateTimePoint>().WithQuality(Quality.High);
                    V_BLUE[d] = new GearedValues<DateTimePoint>().WithQuality(Quality.High);
                    V_CONTAM[d] = new GearedValues<DateTimePoint>().WithQuality(Quality.High);
                    V_TEMP[d] = new GearedValues<DateTimePoint>().WithQuality(Quality.High);
                    V_SPEED[d] = new GearedValues<DateTimePoint>().WithQuality(Quality.High);
                    V_FLOW[d] = new GearedValues<DateTimePoint>().WithQuality(Quality.High);
                }

            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

        #region public

        /// <summary>
        /// Returns right away and does the polling on a thread-pool task; the catch here covers
        /// only the setup, not the loop.
        /// </summary>
        public void Read()
        {
            try
            {
                if (IsReading)
                    return;

                file_name = PipeStatic.LOG_DOC_DIR + DateTime.Now.ToString("yyyy_MM_dd_hh_mm_ss") + ".txt";

                IsReading = true;
                // Stop only clears the flag, so a Stop and then a Read during a sleep would
                // otherwise leave the old loop running next to the new one; the token makes the
                // old loop exit when it wakes.
                int run = ++readRun;
                Action action = () =>
                {
                    while (IsReading && run == readRun)
                    {
                        // NODATA means the serial read returned nothing or threw; the loop then
                        // stops without sleeping, and Disconnect fires once.
                        if (TimAcq_Tick() == "NODATA")
                        {
                            IsReading = false;
                            Disconnect(this, new EventArgs());
                        }
                        else
                        {
                            // Trimming runs after TimAcq_Tick has added this tick's points, so
                            // subscribers to AggiornaDati see capped series.
                            for (var i = 0; i < MAX_NUM_DET; i++)
                            {
                                if (V_IR[i].Count > MAX_NUM_MEASURE - 1)
                                {
                                    V_IR[i].Remove(V_IR[i].FirstOrDefault());
                                }
                                if (V_BLUE[i].Count > MAX_NUM_MEASURE - 1)
                                {
                                    V_BLUE[i].Remove(V_BLUE[i].FirstOrDefault());
                                }
                                if (V_CONTAM[i].Count > MAX_NUM_MEASURE - 1)
                                {
                                    V_CONTAM[i].Remove(V_CONTAM[i].FirstOrDefault());
                                }
                                if (V_TEMP[i].Count > MAX_NUM_MEASURE - 1)
                                {
                                    V_TEMP[i].Remove(V_TEMP[i].FirstOrDefault());
                                }
                                if (V_SPEED[i].Count > MAX_NUM_MEASURE - 1)
                                {
                                    V_SPEED[i].Remove(V_SPEED[i].FirstOrDefault());
                                }
                                if (V_FLOW[i].Count > MAX_NUM_MEASURE - 1)
                                {
                                    V_FLOW[i].Remove(V_FLOW[i].FirstOrDefault());
                                }
                            }

                            // Listeners are notified before the sleep, so a fresh reading shows up
                            // as soon as it is taken.
                            AggiornaDati(this, new EventArgs());
                            Thread.Sleep(MILLISECCONDS);
                        }
                    }
                };
                Task.Factory.StartNew(action);
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Has no effect on a loop until it finishes its current tick and sleep and checks the flag
        /// again.
        /// </summary>
        public void Stop()
        {
            try
            {
                IsReading = false;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Each series is emptied and seeded with one zero point at the current time, so the chart
        /// has a starting time to draw from; Count is reset too.
        /// </summary>
        public void Clear()
        {
            try
            {
                for (var i = 0; i < MAX_NUM_DET; i++)
                {
                    V_IR[i].Clear();
                    V_BLUE[i].Clear();
                    V_CONTAM[i].Clear();
                    V_SPEED[i].Clear();
                    V_TEMP[i].Clear();
                    V_FLOW[i].Clear();

                    //per aggiungere intervallo di tempo al grafico
                    V_IR[i].Add(new DateTimePoint(DateTime.Now, 0));
                    V_BLUE[i].Add(new DateTimePoint(DateTime.Now, 0));
                    V_CONTAM[i].Add(new DateTimePoint(DateTime.Now, 0));
                    V_SPEED[i].Add(new DateTimePoint(DateTime.Now, 0));
                    V_FLOW[i].Add(new DateTimePoint(DateTime.Now, 0));
                    V_TEMP[i].Add(new DateTimePoint(DateTime.Now, 0));

                }
                Count = 0;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }
        #endregion

        #region private

        /// <summary>
        /// Returns a status text on success and NODATA when the read reports zero or fewer entries
        /// or when anything throws; Read compares only against NODATA.
        /// </summary>
        private string TimAcq_Tick()
        {
            try
            {
                var status = new RealTimeStatus[MAX_NUM_DET];
                if (SerialCommunication.ReadRealTimeStatus(detectorAddress, ref status) > 0)
                {
                    for (var d = 0; d < MAX_NUM_DET; d++)
                    {
                        RealTimeStatus temp = status[d];
                        // Bits 0 to 13 of the status are mapped in order onto the fourteen flag
                        // arrays, so the converted array needs at least fourteen entries.
                        bool[] bits = PipeFunction.ConvertByteToBoolArray(temp.status);
                        S_ALARM[d] = bits[0];
                        S_WARNING[d] = bits[1];
                        S_CUSTOM_EVENT[d] = bits[2];
                        S_FAULT_NOT_PRESENT[d] = bits[3];
                        S_FAULT_NO_RESPONSE[d] = bits[4];
                        S_FAULT_OPTICS[d] = bits[5];
                        S_FAULT_CONTAMINATION[d] = bits[6];
                        S_INIT_OPTICS[d] = bits[7];
                        S_INIT_QUICK_COMPENSATION[d] = bits[8];
                        S_FAULT_HIGH_FLOWRATE[d] = bits[9];
                        S_FAULT_LOW_FLOWRATE[d] = bits[10];
                        S_FAULT_FLOWMETER[d] = bits[11];
                        S_INIT_FLOWMETER[d] = bits[12];
                        S_TEMPERATURE_EVENT[d] = bits[13];

                        double scvPercent = Math.Round((double)temp.scvPercent, 2);
                        double blurRatio = Math.Round((double)temp.blueRatio, 2);
                        double ctPercent = Math.Round((double)temp.contamPercent, 2);
                        // Raw flow is in hundredths and raw temperature in halves: a flow of 1234
                        // becomes 12.34 and a temperature of 51 becomes 25.5, and speed is derived
                        // from the scaled flow.
                        var speed = Math.Round(PipeFunction.ConvertFlowToSpeed(temp.flow * 0.01, 21), 2);
                        var flow = Math.Round(temp.flow * 0.01, 2);
                        var gasTemp = Math.Round(temp.temperature * 0.5, 2);

                        // An optics fault or optics initialisation zeroes the three optical
                        // readings, and a flowmeter fault zeroes speed, flow and temperature; the
                        // zeroed values are also the ones written to the log.
                        if (S_FAULT_OPTICS[d] || S_INIT_OPTICS[d])
                        {
                            scvPercent = 0;
                            blurRatio = 0;
                            ctPercent = 0;

                        }
                        if (S_FAULT_FLOWMETER[d])
                        {
                            speed = 0;
                            flow = 0;
                            gasTemp = 0;
                        }

                        V_IR[d].Add(new DateTimePoint(DateTime.Now, scvPercent));
                        V_BLUE[d].Add(new DateTimePoint(DateTime.Now, blurRatio));
                        V_CONTAM[d].Add(new DateTimePoint(DateTime.Now, ctPercent));
                        V_SPEED[d].Add(new DateTimePoint(DateTime.Now, speed));
                        V_FLOW[d].Add(new DateTimePoint(DateTime.Now, flow));
                        V_TEMP[d].Add(new DateTimePoint(DateTime.Now, gasTemp));

                        S_FAULT_HIGH_FLOWRATE[d] = bits[9];
                        S_FAULT_LOW_FLOWRATE[d] = bits[10];
                        S_FAULT_FLOWMETER[d] = bits[11];
                        S_INIT_FLOWMETER[d] = bits[12];
                        S_TEMPERATURE_EVENT[d] = bits[13];

                        // Runs for each detector on every tick and deletes any .txt file in the
                        // log folder whose creation time is more than seven days old in UTC, which
                        // can include the current run's file during a long run.
                        var dir_info = new DirectoryInfo(PipeStatic.LOG_DOC_DIR);
                        foreach (FileInfo file in dir_info.GetFiles("*.txt"))
                        {
                            if ((DateTime.UtcNow - file.CreationTimeUtc) > TimeSpan.FromDays(7)) // delete files older than a week
                                File.Delete(file.FullName);
                        }

                        // A header is written only when the file is missing, so a deleted or new
                        // file starts with it and later rows append under it.
                        if (!File.Exists(file_name))
                        {
                            string header = $"DATA\t DETECTOR ID\tIR_value\tBLUE_value\tCONTAM_value\tSPEED_value\tFLOW_value\tTEMP_value\tS_ALARM\tS_WARNING\tS_CUSTOM_EVENT\tS_FAULT_NOT_PRESENT\tS_FAULT_NO_RESPONSE\tS_FAULT_OPTICS\tS_FAULT_CONTAMINATION\tS_INIT_OPTICS\tS_INIT_QUICK_COMPENSATION\tS_FAULT_HIGH_FLOWRATE\tS_FAULT_LOW_FLOWRATE\tS_FAULT_FLOWMETER\tS_INIT_FLOWMETER\tS_TEMPERATURE_EVENT\t\n";
                            File.WriteAllText(file_name, header);
                        }
                        // Row fields follow the header order: local time in 24-hour form, detector
                        // index, the six values, then the fourteen status bits written as True or
                        // False.
                        string row = string.Format("{0} \t{1} \t{2} \t{3} \t{4} \t{5} \t{6} \t{7} \t{8} \t{9} \t{10} \t{11} \t" +
                            "{12} \t{13} \t{14} \t{15} \t{16} \t{17} \t{18} \t{19} \t{20} \t{21} \n",
                            DateTime.Now.ToString("HH:mm:ss"), d, scvPercent, blurRatio, ctPercent, speed, flow, gasTemp,
                            bits[0], bits[1], bits[2], bits[3], bits[4], bits[5], bits[6], bits[7], bits[8], bits[9], bits[10],
                            bits[11], bits[12], bits[13]);
                        // A failed append is only warned about, so the other detector is still
                        // processed and the tick still counts as a success.
                        try
                        {
                            File.AppendAllText(file_name, row);
                        }
                        catch (Exception e)
                        {
                            logger.Warn(e.Message);
                        }

                    }
                    // Any text other than NODATA counts as success for the loop in Read.
                    return "Status: " + Environment.NewLine;
                }
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
            // Reached when the serial read reports nothing or when any step above throws.
            return "NODATA";
        }

        #endregion
    }
}
