/*
 * Exercises the sensor's events page against a device process started by CloudFixture. Page opens
 * the sensor panel, connects, and returns the events control. Each test clicks Start and then
 * waits until Start is enabled again, which marks the end of a read. The tests check the listed
 * rows against LoggerTests.Held, stop a read early and then read again, and kill the device from
 * inside console output to drive the lost-connection path.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PipeStudio;
using Xunit;
using static PipeStudio.Tests.SensorPage;

namespace PipeStudio.Tests
{
    /// <summary>
    /// The sensor's events page on PipeEvents, with the stand-in FA100 (Wi-Fi on 127.0.0.1).
    /// </summary>
    public class EventsTests
    {
        /// <summary>
        /// Runs TestHost.Prepare once, before the first test or static member use of this class.
        /// </summary>
        static EventsTests() => TestHost.Prepare();

        [Fact]
        public void Read_ListsTheDevicesEventsWithTheirDetails()
        {
            // The argument goes to the device fixture; the last assertion of this test expects a
            // row whose source starts with "Detector".
            using (var device = new CloudFixture("--detectors 2"))
            {
                ucEvents events = Page(device, out R_Sensor s);
                // Writing the programming checks the PIN and runs a programming session (a fresh
                // device holds programming version 0).
                s.s_programming_version = 0;
                // The && short-circuits, so the write is not attempted when PIN validation fails.
                // Both must succeed so that the log holds the recognized-PIN and programming
                // events asserted below.
                Assert.True(s.GET_PIN_VALIDATION("1111111") && s.SET_WriteSensor("1111111"));
                events.btnStart.PerformClick();
                // Start is disabled while a read runs, so polling until it is enabled again waits
                // for the read to finish.
                Wait(() => events.btnStart.Enabled);

                // Flattens each list item into the texts of its subitems. The comparisons below
                // use Skip(1), so the first column is never compared.
                var rows = Get<ListView>(events, "lvEvents").Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text).ToArray()).ToList();
                // The page must list exactly as many rows as LoggerTests.Held(s, 0) returns for
                // the connected sensor.
                Assert.Equal(LoggerTests.Held(s, 0), rows.Count);
                string yes = PipeFunction.GET_String("_Yes");
                // Each expected row is a string array, and xUnit compares it with each flattened
                // row element by element.
                Assert.Contains(new[] { "Main CPU", "Generic", PipeStatic.LoggerTrueString[PipeEnum.RT_EVENTS_ID.EV_SYSTEM_RESTART], "POWER_ON", yes }, rows.Select(r => r.Skip(1).ToArray()));
                Assert.Contains(new[] { "Installer", "Generic", PipeStatic.LoggerTrueString[PipeEnum.RT_EVENTS_ID.EV_RECOGNIZED_PIN], "", yes }, rows.Select(r => r.Skip(1).ToArray()));
                Assert.Contains(new[] { "Installer", "Generic", PipeStatic.LoggerTrueString[PipeEnum.RT_EVENTS_ID.EV_PROGRAMMING], "", yes }, rows.Select(r => r.Skip(1).ToArray()));
                Assert.Contains(rows, r => r[1].StartsWith("Detector") && r[2] == "Alarm");
                s.i_detectors[1].s_enabled = false;
            }
        }

        /// <summary>
        /// Opens the sensor page, switches to the "_TAB" panel, connects to the device, and then
        /// looks up the events control by its name. The connected sensor is handed back through s.
        /// </summary>
        private static ucEvents Page(CloudFixture device, out R_Sensor s)
        {
            ucSensor page = Open();
            page.SwitchToPanel("_TAB");
            s = LoggerTests.Connect(device);
            return Get<ucEvents>(page, "ucLogEvents");
        }

        [Fact]
        public void Stop_EndsTheReadEarly_AndTheNextReadListsAll()
        {
            using (var device = new CloudFixture())
            {
                ucEvents events = Page(device, out R_Sensor s);
                int held = LoggerTests.Held(s, 0);
                // Reads the page's private model so the test can see how many events were read
                // before Stop took effect.
                var model = Get<PipeEvents>(events, "_d_model");
                events.btnStart.PerformClick();
                // Stop is clicked right after Start, before the read can complete.
                events.btnStop.PerformClick();
                Wait(() => events.btnStart.Enabled);
                // At least one event must still be unread. With held at 0 the range becomes 0..-1
                // and the assertion fails, so the device must hold at least one event.
                Assert.InRange(model.values.Count, 0, held - 1);

                events.btnStart.PerformClick();
                Wait(() => events.btnStart.Enabled);
                // A full second read after the stopped one must list every held event.
                Assert.Equal(LoggerTests.Held(s, 0), Get<ListView>(events, "lvEvents").Items.Count);
            }
        }

        /// <summary>Kills the device when PipeEvents prints that it reads a block.</summary>
        private sealed class KillAtBlock : StringWriter
        {
            /// <summary>
            /// Only WriteLine(string) is overridden, so text written through any other Write
            /// overload goes into the StringWriter buffer and is never checked.
            /// </summary>
            private readonly Process device;
            public KillAtBlock(Process device) { this.device = device; }
            public override void WriteLine(string value)
            {
                // Reacts to the first line containing the marker text. The HasExited check keeps
                // later matching lines from calling Kill on a process that has already exited.
                if (value.Contains("Blocco") && !device.HasExited)
                {
                    device.Kill();
                    // Waits for the exit so that the read's next exchange finds the device already
                    // gone.
                    device.WaitForExit();
                }
            }
        }

        [Fact]
        public void LosingTheDeviceMidRead_SaysSo_AndReadIsEnabledAgain()
        {
            using (var device = new CloudFixture())
            {
                ucEvents events = Page(device, out _);
                string message = null;
                // Registered before the click, so the error dialog is captured and closed as soon
                // as it opens.
                OnDialog<FormDialogMessage>(d =>
                {
                    message = Get<Label>(d, "lblMsg").Text;
                    d.Close();
                });
                TextWriter console = Console.Out;
                // Routes console output through KillAtBlock, so the device dies at the moment the
                // page reports a block.
                Console.SetOut(new KillAtBlock(device.Device));
                try
                {
                    events.btnStart.PerformClick();
                    // Waits for both the captured message and Start being enabled again.
                    Wait(() => message != null && events.btnStart.Enabled);
                }
                finally
                {
                    // Restored in finally so that later tests do not write into the killer.
                    Console.SetOut(console);
                }
                Assert.Equal(PipeFunction.GET_String("_Impossible to communicate with the device!"), message);
                // After the failure, the status label is cleared and Stop is disabled.
                Assert.Equal("", Get<Label>(events, "lblStatus").Text);
                Assert.False(events.btnStop.Enabled);
            }
        }
    }
}
