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
        static EventsTests() => TestHost.Prepare();

        [Fact]
        public void Read_ListsTheDevicesEventsWithTheirDetails()
        {
            using (var device = new CloudFixture("--detectors 2"))
            {
                ucSensor page = Open();
                page.SwitchToPanel("_TAB");
                R_Sensor s = LoggerTests.Connect(device);
                // Writing the programming checks the PIN and runs a programming session (a fresh
                // device holds programming version 0).
                s.s_programming_version = 0;
                Assert.True(s.GET_PIN_VALIDATION("1111111") && s.SET_WriteSensor("1111111"));
                ucEvents events = Get<ucEvents>(page, "ucLogEvents");
                events.btnStart.PerformClick();
                Wait(() => events.btnStart.Enabled);

                var rows = Get<ListView>(events, "lvEvents").Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text).ToArray()).ToList();
                Assert.Equal(LoggerTests.Held(s, 0), rows.Count);
                string yes = PipeFunction.GET_String("_Yes");
                Assert.Contains(new[] { "Main CPU", "Generic", PipeStatic.LoggerTrueString[PipeEnum.RT_EVENTS_ID.EV_SYSTEM_RESTART], "POWER_ON", yes }, rows.Select(r => r.Skip(1).ToArray()));
                Assert.Contains(new[] { "Installer", "Generic", PipeStatic.LoggerTrueString[PipeEnum.RT_EVENTS_ID.EV_RECOGNIZED_PIN], "", yes }, rows.Select(r => r.Skip(1).ToArray()));
                Assert.Contains(new[] { "Installer", "Generic", PipeStatic.LoggerTrueString[PipeEnum.RT_EVENTS_ID.EV_PROGRAMMING], "", yes }, rows.Select(r => r.Skip(1).ToArray()));
                Assert.Contains(rows, r => r[1].StartsWith("Detector") && r[2] == "Alarm");
                s.i_detectors[1].s_enabled = false;
            }
        }
    }
}
