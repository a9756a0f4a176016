/*
 * Drives the sensor pages against a device run by CloudFixture on the loopback Wi-Fi channel. Each
 * test opens the sensor page, points the current sensor at the fixture's port, calls a page or
 * main-window handler through reflection and returns the text of the message dialog it shows.
 * Press arms a dialog watcher before the call, so the message is captured and closed. NewestEvent
 * skips the pages and calls the SerialCommunication type's static methods to read the device's
 * event log. Both tests write, change the program's copy, then read and check that the device's
 * values come back.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PipeStudio;
using Xunit;
using static PipeStudio.Tests.SensorPage;

namespace PipeStudio.Tests
{
    /// <summary>
    /// The sensor's pages with the stand-in FA100 (Wi-Fi channel on 127.0.0.1): write and read the
    /// programming through the main window's buttons, set the clock, read the identity, set a fan
    /// speed.
    /// </summary>
    public class SensorPagesDeviceTests
    {
        static SensorPagesDeviceTests() => TestHost.Prepare();

        /// <summary>
        /// The link type is found by name in the program's assembly, and its static methods
        /// (ReadEventsBlock, ReadEvents, SetDateTime, ClosePort) are invoked with a null target.
        /// </summary>
        static readonly Type Link = typeof(R_Sensor).Assembly.GetType("PipeStudio.SerialCommunication");

        /// <summary>
        /// Returns lblMsg's text from the first visible FormDialogMessage the handler opens, or
        /// null if none appeared. The watcher is armed before the call because a modal dialog holds
        /// the handler until d.Close runs from the timer tick.
        /// </summary>
        private static string Press(object target, string handler)
        {
            string message = null;
            OnDialog<FormDialogMessage>(d =>
            {
                message = Get<Label>(d, "lblMsg").Text;
                d.Close();
            });
            Call(target, handler, null, EventArgs.Empty);
            // Pending messages are run before returning, so the tick's capture and any queued page
            // updates have finished.
            Pump();
            return message;
        }

        /// <summary>
        /// The time stamp of the device's newest event with the given id, read through the link.
        /// </summary>
        private static long NewestEvent(R_Sensor s, byte id)
        {
            // The link reads come after a ping and end with ClosePort, the same order the test
            // uses around SetDateTime.
            s.GET_Ping();
            // Blocks whose isEmpty field is true are dropped, and each remaining block's address
            // is read on its own.
            var blocks = ((IEnumerable)Link.GetMethod("ReadEventsBlock").Invoke(null, new object[] { ComAddress.COM_ADDRESS_CONTROLLER })).Cast<object>()
                .Where(b => !(bool)b.GetType().GetField("isEmpty").GetValue(b)).ToList();
            long stamp = 0;
            foreach (object b in blocks)
            {
                // ReadEvents fills the 511-entry array passed in args[1] and returns how many
                // entries are valid. The array is taken back from args after Invoke, and only the
                // first n entries are used.
                object[] args = { b.GetType().GetField("address").GetValue(b), new Events[511] };
                int n = (int)Link.GetMethod("ReadEvents").Invoke(null, args);
                foreach (Events e in ((Events[])args[1]).Take(n).Where(e => e.id == id))
                    stamp = Math.Max(stamp, e.timestamp);
            }
            Link.GetMethod("ClosePort").Invoke(null, null);
            return stamp;
        }

        [Fact]
        public void WriteReadClockIdentityAndFanSpeed()
        {
            using (var device = new CloudFixture())
            {
                ucSensor page = Open();
                R_Sensor s = RAM_Globale.Instance.CurrentSensor;
                // The sensor is pointed at the fixture field by field, without the connection
                // window.
                s.i_connectionKind = PipeEnum.ConnectionKind.WifiIp;
                s.i_ip = new[] { 127, 0, 0, 1 };
                s.i_port = device.DevicePort;
                // A fresh device holds programming version 0; earlier tests may have left another.
                s.s_programming_version = 0;
                RAM_Globale.Instance.i_pin = "1111111";
                ucFA100 front = Get<ucFA100>(page, "ucFA100");
                Get<TextBox>(front, "txtLabel").Text = "On device";
                Get<TextBox>(front, "txtFaultDelay").Text = "25";
                // The dialog text is matched against the translated success string, so a failure
                // message or no dialog (null) fails the test.
                Assert.Equal(PipeFunction.GET_String("_Scrittura riuscita"), Press(FormMain.Instance, "btnWrite_Click"));

                // The program's copy is changed, then the read brings back the device's.
                Get<TextBox>(front, "txtLabel").Text = "Changed";
                Get<TextBox>(front, "txtFaultDelay").Text = "40";
                // Switching away and back stores the front page's fields into the sensor, as
                // s_label holding "Changed" before the read shows.
                page.SwitchToPanel("_IO");
                page.SwitchToPanel("_FRONT");
                Assert.Equal("Changed", s.s_label);
                Assert.Equal(PipeFunction.GET_String("_Lettura riuscita"), Press(FormMain.Instance, "btnRead_Click"));
                Assert.Equal("On device", Get<TextBox>(front, "txtLabel").Text);
                Assert.Equal("25", Get<TextBox>(front, "txtFaultDelay").Text);

                // The device's clock is put back to 2001, then the front page sets it to now.
                s.GET_Ping();
                Link.GetMethod("SetDateTime").Invoke(null, new object[] { ComAddress.COM_ADDRESS_CONTROLLER, 978307200u });
                Link.GetMethod("ClosePort").Invoke(null, null);
                Assert.Equal(PipeFunction.GET_String("_Device clock set"), Press(front, "btnClock_Click"));
                // now is the current Unix time in seconds, and the newest EV_SET_DATETIME event
                // must fall between now - 60 and now + 60.
                long now = (long)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
                Assert.InRange(NewestEvent(s, (byte)PipeEnum.RT_EVENTS_ID.EV_SET_DATETIME), now - 60, now + 60);

                ucDiagnostica dia = Get<ucDiagnostica>(page, "ucDia");
                page.SwitchToPanel("_DIAGNOSTICS");
                // The serial is reset before the read, so the label can only show the value the
                // device returns.
                s.s_serial = "0x00";
                Assert.Equal(PipeFunction.GET_String("_Lettura riuscita"), Press(dia, "btnRead_Click"));
                Assert.Equal("00A1B2C3", Get<Label>(dia, "lblSerial").Text);
                Get<TextBox>(dia, "txtRPM").Text = "3100";
                Assert.Equal(PipeFunction.GET_String("_Fan speed set"), Press(dia, "btnSetRPM_Click"));
                // Setting the fan speed on the device also stores it in the sensor's s_currentRPM.
                Assert.Equal(3100, s.s_currentRPM);
            }
        }

        [Fact]
        public void HiddenSsid_ComesBackWithTheRead()
        {
            using (var device = new CloudFixture())
            {
                ucSensor page = Open();
                // LoggerTests.Connect makes the connection to the fixture here, in place of the
                // field-by-field setup of the first test.
                R_Sensor s = LoggerTests.Connect(device, false);
                s.s_programming_version = 0;
                CheckBox hidden = Get<CheckBox>(Get<ucFA100>(page, "ucFA100"), "ckbHidden");
                hidden.Checked = true;
                Assert.Equal(PipeFunction.GET_String("_Scrittura riuscita"), Press(FormMain.Instance, "btnWrite_Click"));
                // Both the box and the sensor's s_wifi_hidden are cleared, so only the read can
                // set the box again.
                hidden.Checked = s.s_wifi_hidden = false;
                Assert.Equal(PipeFunction.GET_String("_Lettura riuscita"), Press(FormMain.Instance, "btnRead_Click"));
                Assert.True(hidden.Checked);
            }
        }
    }
}
