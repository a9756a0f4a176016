/*
 * Reads the controller's event memory on a background task and appends each decoded event to the
 * public values list. Read lists the event blocks, sorts them by ID and skips empty ones. It hands
 * each block address to TimAcq_Tick and pauses 10 ms between blocks. IsReading is the shared stop
 * flag: Read sets it, Stop clears it, and the worker clears it when it ends. The worker raises
 * Finish once every block is read, and Disconnect when a block yields "NODATA" or an exception
 * escapes; both are raised on the task's thread.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;

namespace PipeStudio
{
    public class PipeEvents
    {
        public delegate void EventHandlerDisconnect(object sender, EventArgs args);

        /// <summary>
        /// Starts with an empty delegate, so Invoke works even when no handler is subscribed.
        /// </summary>
        public event EventHandlerDisconnect Disconnect = delegate { };

        public delegate void EventHandlerFinish(object sender, EventArgs args);

        public event EventHandlerFinish Finish = delegate { };
        
        /// <summary>
        /// Pause in milliseconds between consecutive block reads.
        /// </summary>
        private const int MILLISECCONDS = 10;
        
        /// <summary>
        /// Collects decoded events across reads; only Clear empties it, so repeated Read calls keep
        /// appending.
        /// </summary>
        public List<EventsLog> values;

        public bool IsReading { get; set; }

        private readonly ComAddress detectorAddress;

        public Func<double, string> Formatter { get; set; }

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public PipeEvents()
        {
            detectorAddress = ComAddress.COM_ADDRESS_CONTROLLER;

            values = new List<EventsLog>();
        }

        public void Read()
        {
            try
            {
                // A second Read while one is running returns without starting another task.
                if (IsReading)
                    return;

                IsReading = true;

                Action action = () =>
                {
                    try
                    {
                        List<EventBlockStatus> blocks = SerialCommunication.ReadEventsBlock(detectorAddress);

                        // Sorting by ID processes blocks in ID order, whatever order the
                        // controller reports them in.
                        blocks = blocks.OrderBy(x => x.ID).ToList();

                        System.Console.WriteLine("Detector:0; recived_block {0}", blocks.Count);

                        while (blocks.Count != 0 && IsReading)
                        {
                            EventBlockStatus block = blocks.First();

                            if (block.isEmpty)
                            {
                                blocks.Remove(block);
                                continue;
                            }

                            System.Console.WriteLine("Detector:0; Blocco: {0}; Indirizzo: {1 };", block.ID, block.address);

                            // TimAcq_Tick returns "NODATA" only when reading the block throws; the
                            // remaining blocks are then abandoned, and Disconnect is raised
                            // instead of Finish.
                            if (TimAcq_Tick(block.address) == "NODATA")
                            {
                                IsReading = false;
                                Disconnect.Invoke(this, new EventArgs());
                                return;
                            }
                            else
                            {
                                blocks.Remove(block);
                                Thread.Sleep(MILLISECCONDS);
                            }
                        }

                        IsReading = false;

                        Finish.Invoke(this, new EventArgs());
                    }
                    catch (Exception e)
                    {
                        logger.Error(e.Message);
                        IsReading = false;
                        Disconnect.Invoke(this, new EventArgs());
                    }

                    return;
                };

                // Returns at once; results arrive in values, and completion is signalled by Finish
                // or Disconnect.
                Task.Factory.StartNew(action);
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

        public void Stop()
        {
            // The worker loop stops before its next block and raises Finish.
            IsReading = false;
        }

        public void Clear()
        {
            values.Clear();
        }

        private string TimAcq_Tick(uint block_address)
        {
            try
            {
                // The buffer holds one block; ReadEvents fills it and returns how many entries are
                // valid, and only that many are decoded.
                Events[] events = new Events[FA100Frame.EVENTS_PER_BLOCK];

                int x = SerialCommunication.ReadEvents(block_address, ref events);

                for (int n = 0; n < x; n++)
                {
                    try
                    {
                        Events ev = events[n];
                        EventsLog log = new EventsLog();

                        // Event timestamps are Unix seconds: a value of 60 becomes 1970-01-01
                        // 00:01:00 UTC.
                        DateTime tmp = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(ev.timestamp);
                        log.timestamp = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds(ev.timestamp);

                        // Raw codes are cast to the enums without range checks, so an unknown code
                        // becomes an unnamed enum value rather than an error; type is true for any
                        // nonzero value.
                        log.cls = (PipeEnum.RT_EVENTS_CLS)ev.cls;
                        log.who = (PipeEnum.RT_EVENTS_WHO)ev.who;
                        log.type = Convert.ToBoolean(ev.type);
                        log.detail = (PipeEnum.RT_EVENTS_DETAIL)ev.detail;
                        log.id = (PipeEnum.RT_EVENTS_ID)ev.id;
                        log.futureUse = ev.futureUse;

                        values.Add(log);
                    }
                    catch (Exception e)
                    {
                        // A record that fails is logged and skipped; the rest of the block is
                        // still decoded.
                        logger.Error(e.Message);
                    }
                }

                string tmp_str = "Status: " + Environment.NewLine;

                return tmp_str;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }

            // Reached only when reading the block throws, which makes Read treat the controller as
            // disconnected.
            return "NODATA";
        }
    }
}
