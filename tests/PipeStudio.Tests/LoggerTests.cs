/*
 * Tests the sensor page's logger panel and its PipeLoggerNew model against a CloudFixture device
 * on loopback; some tests call PipeLoggerNew and PipeLogger directly. Connect points the program's
 * current sensor at the device. Held counts the records the device holds by calling the program's
 * SerialCommunication type through reflection, and those counts bound what a download must show.
 * File dialogs are answered through Dialogs. Tests cover a download with chart and hover value, a
 * legacy .ffl snapshot kept unchanged through save, clear and reopen, a file that is not a
 * snapshot, and event details kept by both loggers.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using LiveCharts.Defaults;
using Newtonsoft.Json;
using PipeStudio;
using Xunit;
using static PipeStudio.Tests.SensorPage;

namespace PipeStudio.Tests
{
    /// <summary>
    /// The sensor's logger page on PipeLoggerNew, with the stand-in FA100 (two detectors, Wi-Fi on
    /// 127.0.0.1): download, the chart and the value under the cursor, .ffl snapshots (new and
    /// legacy), a file that is no snapshot; and the faults of the event detail and the log areas.
    /// </summary>
    public class LoggerTests
    {
        /// <summary>
        /// Runs TestHost.Prepare once, before any test in this class.
        /// </summary>
        static LoggerTests() => TestHost.Prepare();

        /// <summary>
        /// The detector 1 and detector 2 log areas passed to Held; in Held, area 0 means the event
        /// area instead.
        /// </summary>
        const uint AREA1 = 0x80C00000, AREA2 = 0x80E00000;
        /// <summary>
        /// Found by name because the tests call it only through reflection.
        /// </summary>
        static readonly Type Link = typeof(R_Sensor).Assembly.GetType("PipeStudio.SerialCommunication");

        /// <summary>
        /// The records the device holds in a datalog area (area 0: its events), read through the link.
        /// </summary>
        internal static int Held(R_Sensor s, uint area)
        {
            s.GET_Ping();
            object ctrl = ComAddress.COM_ADDRESS_CONTROLLER;
            // Events list their blocks through ReadEventsBlock(controller); a detector area lists
            // them through ReadDetectorBlock(controller, area).
            var blocks = (IEnumerable)(area == 0 ? Link.GetMethod("ReadEventsBlock").Invoke(null, new[] { ctrl }) : Link.GetMethod("ReadDetectorBlock").Invoke(null, new[] { ctrl, area }));
            int n = 0;
            foreach (object b in blocks)
            {
                // Event blocks flagged isEmpty are skipped, while every block of a detector area
                // is read.
                if (area == 0 && (bool)b.GetType().GetField("isEmpty").GetValue(b))
                    continue;
                // Each read fills the array it is given and returns how many records it filled;
                // the counts of all blocks add up to n.
                object[] args = { b.GetType().GetField("address").GetValue(b), area == 0 ? (object)new Events[511] : new Logs[291] };
                n += (int)Link.GetMethod(area == 0 ? "ReadEvents" : "ReadDetectorLog").Invoke(null, args);
            }
            // The port is closed after counting, so the page's download or the next Held call can
            // open it.
            Link.GetMethod("ClosePort").Invoke(null, null);
            return n;
        }

        /// <summary>The page's sensor on the stand-in device, both detectors on, the PIN known.</summary>
        internal static R_Sensor Connect(CloudFixture device, bool both = true)
        {
            // Changes the program's own current sensor, not a copy, so the page and models that
            // read RAM_Globale reach the loopback device. Callers that enable detector 2 must set
            // it back afterwards.
            R_Sensor s = RAM_Globale.Instance.CurrentSensor;
            s.i_connectionKind = PipeEnum.ConnectionKind.WifiIp;
            s.i_ip = new[] { 127, 0, 0, 1 };
            s.i_port = device.DevicePort;
            s.i_detectors[1].s_enabled = both;
            // The same PIN the tests below pass to GET_PIN_VALIDATION.
            RAM_Globale.Instance.i_pin = "1111111";
            return s;
        }

        private static ucLoggerNew Page(out PipeLoggerNew model)
        {
            ucSensor page = Open();
            page.SwitchToPanel("_LOGGER");
            ucLoggerNew logger = Get<ucLoggerNew>(page, "ucLogger");
            // The model is a private field of the control, read by name.
            model = Get<PipeLoggerNew>(logger, "_d_model");
            return logger;
        }

        private static void ChooseFile(Button button, string path)
        {
            // The file dialog is modal, so it shows while PerformClick runs; the driver lives only
            // that long and answers nothing but the file dialog.
            using (new Dialogs(f => Dialogs.IsFileDialog(f) && Dialogs.ChooseFile(f, path)))
                button.PerformClick();
        }

        [Fact]
        public void Download_ShowsBothDetectorsAndTheEvents_AsTheDeviceHoldsThem()
        {
            using (var device = new CloudFixture("--detectors 2"))
            {
                ucLoggerNew logger = Page(out PipeLoggerNew model);
                R_Sensor s = Connect(device);
                try
                {
                    // Counted before the download, these are the lower bounds. The device can log
                    // more while the page reads, so counting again afterwards gives the upper
                    // bound. For example, 280 held before gives a lower bound of 300.
                    int d1 = Held(s, AREA1), d2 = Held(s, AREA2);
                    logger.btnStart.PerformClick();
                    // The button is enabled again once the download has ended.
                    Wait(() => logger.btnStart.Enabled);

                    Assert.InRange(model.D1Samples.Count, Math.Max(d1, 300), Held(s, AREA1));
                    Assert.InRange(model.D2Samples.Count, Math.Max(d2, 300), Held(s, AREA2));
                    // Timestamps are stored in UTC and must fall within the last two hours.
                    Assert.True(model.D1Samples[0].TimestampUtc > DateTime.UtcNow.AddHours(-2));
                    Assert.Equal(Held(s, 0), model.Events.Count);
                    Assert.Equal(model.Events.Count, Get<ListView>(logger, "lvEvents").Items.Count);

                    var chart = Get<LiveCharts.WinForms.CartesianChart>(logger, "ccDetector2");
                    // Series 0 of detector 2's chart holds one point for each filtered D2 sample.
                    Assert.Equal(5, chart.Series.Count);
                    Assert.Equal(model.D2Filtered.Count, chart.Series[0].Values.Cast<ObservablePoint>().Count());
                    // The chart is refreshed before a mouse move at its centre. The private
                    // handler is called directly, and the value label must then start with the
                    // localized "Detector" followed by " 2 ".
                    chart.Refresh();
                    Call(logger, "ccDetector_MouseMove", chart, new MouseEventArgs(MouseButtons.None, 0, chart.Width / 2, chart.Height / 2, 0));
                    Assert.StartsWith(PipeFunction.GET_String("_Detector") + " 2 ", Get<Label>(logger, "lblValue").Text);
                }
                finally
                {
                    // Detector 2 is disabled again because Connect changed the shared sensor.
                    s.i_detectors[1].s_enabled = false;
                }
            }
        }

        [Fact]
        public void Snapshot_LegacyOpens_SavedClearedAndOpenedAgainUnchanged()
        {
            // A legacy .ffl: zipped JSON [detectors' LoggerInfo lists, event lists].
            DateTime t0 = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc);
            // Three samples 10 s apart from t0, with IR 5, 6 and 7 (5 + i), and the other channels
            // held constant.
            var info = new LoggerInfo();
            for (int i = 0; i < 3; i++)
            {
                info.V_IR.Add(new DateTimePoint(t0.AddSeconds(10 * i), 5 + i));
                info.V_BLUE.Add(new DateTimePoint(t0.AddSeconds(10 * i), 40));
                info.V_CONTAM.Add(new DateTimePoint(t0.AddSeconds(10 * i), 6));
                info.V_FLOW.Add(new DateTimePoint(t0.AddSeconds(10 * i), 50.5));
                info.V_TEMP.Add(new DateTimePoint(t0.AddSeconds(10 * i), 22.5));
            }
            // This alarm at t0 + 10 s falls on the sample at index 1, which the opened model must
            // flag.
            info.faults["_ALARM"].Add(new MeasureLog(t0.AddSeconds(10), true));
            var ev = new EventsLog { timestamp = t0, who = PipeEnum.RT_EVENTS_WHO.INSTALLER, type = true, cls = PipeEnum.RT_EVENTS_CLS.Generic, id = PipeEnum.RT_EVENTS_ID.EV_PROGRAMMING, detail = PipeEnum.RT_EVENTS_DETAIL.HOST_WIFI };
            string legacy = Path.Combine(Path.GetTempPath(), "legacy_" + Guid.NewGuid().ToString("N") + ".ffl"), saved = Path.ChangeExtension(legacy, ".new.ffl");
            using (var zip = new ZipArchive(File.Create(legacy), ZipArchiveMode.Create))
            using (var w = new StreamWriter(zip.CreateEntry("save").Open()))
                w.Write(JsonConvert.SerializeObject(new object[] { new[] { new[] { info }, new LoggerInfo[0] }, new[] { new[] { ev } } }));

            ucLoggerNew logger = Page(out PipeLoggerNew model);
            ChooseFile(logger.btnOpen, legacy);
            Assert.Equal(new[] { 5f, 6f, 7f }, model.D1Samples.Select(x => x.Ir));
            Assert.Equal(t0.AddSeconds(20), model.D1Samples[2].TimestampUtc);
            Assert.True(model.D1Samples[1].Has(LogStatusFlags.Alarm));
            Assert.Equal(PipeEnum.RT_EVENTS_DETAIL.HOST_WIFI, model.Events.Single().detail);

            // Saved in the current format to a second file; Clean must empty both the samples and
            // the events list before that file is opened again.
            ChooseFile(logger.btnSave, saved);
            logger.btnClean.PerformClick();
            Assert.Empty(model.D1Samples);
            Assert.Empty(Get<ListView>(logger, "lvEvents").Items);
            ChooseFile(logger.btnOpen, saved);
            Assert.Equal(new[] { 5f, 6f, 7f }, model.D1Samples.Select(x => x.Ir));
            // The temperature 22.5 must also survive the new-format save, which the legacy check
            // above did not look at.
            Assert.Equal(new[] { 22.5f, 22.5f, 22.5f }, model.D1Samples.Select(x => x.Temp));
            Assert.Equal(t0.AddSeconds(20), model.D1Samples[2].TimestampUtc);
            Assert.True(model.D1Samples[1].Has(LogStatusFlags.Alarm));
            Assert.Equal(ev, model.Events.Single());
            Assert.Single(Get<ListView>(logger, "lvEvents").Items);
            File.Delete(legacy);
            File.Delete(saved);
        }

        [Fact]
        public void OpeningAFileThatIsNoSnapshot_IsRefusedWithTheImportsMessage()
        {
            string notes = Path.Combine(Path.GetTempPath(), "notes_" + Guid.NewGuid().ToString("N") + ".txt");
            // The file holds valid JSON that is not a snapshot, so the refusal has to come from
            // its content.
            File.WriteAllText(notes, "[\"not a logger file\"]");
            ucLoggerNew logger = Page(out PipeLoggerNew model);
            string shown = null;
            using (new Dialogs(f =>
            {
                if (Dialogs.IsFileDialog(f))
                    return Dialogs.ChooseFile(f, notes);
                // Any dialog other than the file dialog is taken as the refusal message: its text
                // is kept and it is closed.
                shown = Get<Label>(f, "lblMsg").Text;
                f.Close();
                return true;
            }))
                logger.btnOpen.PerformClick();
            // The snapshot is refused with this exact message, and the model stays empty.
            Assert.Equal("Legacy SAVE non valido (manca LOGSAVE/EVSAVE).", shown);
            Assert.Empty(model.D1Samples);
            File.Delete(notes);
        }

        [Fact]
        public void DownloadedEvents_KeepTheirDetail()
        {
            // The sensor page is opened first so the current sensor exists for Connect; detector 2
            // stays off.
            Open();
            using (var device = new CloudFixture())
            {
                Assert.True(Connect(device, false).GET_PIN_VALIDATION("1111111"));
                var model = new PipeLoggerNew();
                // Reads the events directly on a new model. The restart event must carry POWER_ON,
                // and the last recognized-PIN event must carry NO_DETAILS.
                model.ReadSyncEvents();
                Assert.Equal(PipeEnum.RT_EVENTS_DETAIL.POWER_ON, model.Events.Single(e => e.id == PipeEnum.RT_EVENTS_ID.EV_SYSTEM_RESTART).detail);
                Assert.Equal(PipeEnum.RT_EVENTS_DETAIL.NO_DETAILS, model.Events.Last(e => e.id == PipeEnum.RT_EVENTS_ID.EV_RECOGNIZED_PIN).detail);
            }
        }

        [Fact]
        public void OldLogger_ReadsTheDeviceLogAreasAndKeepsTheEventDetail()
        {
            Open();
            using (var device = new CloudFixture())
            {
                Assert.True(Connect(device, false).GET_PIN_VALIDATION("1111111"));
                var old = new PipeLogger();
                // Reads detector 1's log areas through the older logger; the alarm entries summed
                // over D1Logger must number at least 300.
                old.ReadSyncLog(0, new Label());
                Assert.True(old.D1Logger.Sum(l => l.faults["_ALARM"].Count) >= 300);
                old.ReadSyncEvents();
                Assert.Equal(PipeEnum.RT_EVENTS_DETAIL.POWER_ON, old.events.Single(e => e.id == PipeEnum.RT_EVENTS_ID.EV_SYSTEM_RESTART).detail);

                // A read that ends by itself leaves the logger free for the next one.
                int finished = 0;
                old.Finish += (s, e) => finished++;
                // The second Read can finish only if the first one, ending by itself, left the
                // logger free; the Finish count shows that.
                old.Read();
                Wait(() => finished == 1);
                old.Read();
                Wait(() => finished == 2);
                Assert.Equal(2, finished);
            }
        }
    }
}
