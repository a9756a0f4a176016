/*
 * Tests the sensor page's real-time panel and its PipeRealTime model against a CloudFixture device
 * on loopback. Page points the program's current sensor at the device, enables detector 2 and sets
 * the global PIN, and only then switches panels. Tests check that gauges and chart series follow
 * the model, and that a fault line written to the device's input lights a single flag and shows in
 * the log file. They also cover chart options that move or hide series, that stopping and starting
 * again leaves one polling loop, that losing the device stops polling on the UI thread, that a
 * wrong PIN blocks start, and the flowmeter flag tooltips.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LiveCharts.Wpf;
using PipeStudio;
using Xunit;
using static PipeStudio.PipeEnum;
using static PipeStudio.Tests.SensorPage;

namespace PipeStudio.Tests
{
    /// <summary>
    /// The real-time page (sensor page → diagnostics → real time) polling the stand-in FA100 on the
    /// Wi-Fi channel; a line written to the device's console raises a status bit in it.
    /// </summary>
    public class RealTimeTests : IDisposable
    {
        /// <summary>
        /// Runs TestHost.Prepare once, before any test in this class.
        /// </summary>
        static RealTimeTests() => TestHost.Prepare();

        const string INSTALLER = "1111111";

        // The page is opened with detector 2 enabled in the program's copy; later classes get it back.
        readonly bool detector2 = RAM_Globale.Instance.CurrentSensor?.i_detectors[1].s_enabled ?? false;

        /// <summary>
        /// xUnit makes one instance for each test and disposes it afterwards, so detector 2's flag,
        /// captured at construction, is restored after every test.
        /// </summary>
        public void Dispose()
        {
            RAM_Globale.Instance.CurrentSensor.i_detectors[1].s_enabled = detector2;
        }

        /// <summary>
        /// The sensor settings are made before the panel switch so the panel starts with them; Pump
        /// lets the switch finish. Port 0 is used where no device is needed.
        /// </summary>
        static ucRealTime Page(int port, string pin)
        {
            ucSensor page = Open();
            R_Sensor s = RAM_Globale.Instance.CurrentSensor;
            s.i_connectionKind = ConnectionKind.WifiIp;
            s.i_ip = new[] { 127, 0, 0, 1 };
            s.i_port = port;
            s.i_detectors[1].s_enabled = true;
            RAM_Globale.Instance.i_pin = pin;
            page.SwitchToPanel("_REALTIME");
            Pump();
            return Get<ucRealTime>(page, "ucRealTime");
        }

        static void Press(ucRealTime page, string button) => Get<Button>(page, button).PerformClick();

        /// <summary>
        /// Gives null when no series has that tag, which the tests use to see that a series has
        /// left a chart.
        /// </summary>
        static Series Line(ucRealTime page, string chart, RT_Series tag) =>
            Get<LiveCharts.WinForms.CartesianChart>(page, chart).Series.FirstOrDefault(x => (RT_Series)x.Tag == tag);

        [Fact]
        public void Start_FollowsTheDevice_RaisedFaultLightsItsFlag_StopCleanOptionsAndLog()
        {
            using (var device = new CloudFixture())
            {
                ucRealTime page = Page(device.DevicePort, INSTALLER);
                var model = Get<PipeRealTime>(page, "_d_model");
                var gauges = Get<Dictionary<RT_Series, cfDashboard>[]>(page, "dashes");
                Press(page, "btnRight");            // the gauges and flags pane
                Press(page, "btnStart");
                try
                {
                    // The flow gauge shows the last flow point, and the chart series holds the
                    // very collection the model fills.
                    Wait(() => gauges[0][RT_Series.S_FLOW].sgGraph.Value > 0);
                    Assert.Equal(model.V_FLOW[0].Last().Value, gauges[0][RT_Series.S_FLOW].sgGraph.Value);
                    Assert.Same(model.V_FLOW[0], Line(page, "ccDetector1", RT_Series.S_FLOW).Values);

                    // A flowmeter fault in the device zeroes the flow and lights that flag alone.
                    Panel fault = Get<Panel>(page, "pnlAlert13"), init = Get<Panel>(page, "pnlAlert12");
                    // The line written to the device's standard input is what the test expects to
                    // raise the flowmeter fault: panel 13 shows, panel 12 stays hidden and the
                    // flow gauge drops to 0.
                    device.Device.StandardInput.WriteLine("1 11");
                    Wait(() => fault.Visible);
                    Assert.True(fault.Visible);
                    Assert.False(fault.InvokeRequired);
                    Assert.False(init.Visible);
                    Assert.Equal(0, gauges[0][RT_Series.S_FLOW].sgGraph.Value);
                }
                finally
                {
                    // A second press stops polling even if an assertion failed.
                    Press(page, "btnStart");
                }
                Assert.False(model.IsReading);
                Assert.Equal(PipeFunction.GET_String("_Start"), Get<Button>(page, "btnStart").Text);

                // The newest .txt in the log folder by write time. With the header skipped and
                // cells split on tabs, some row must read 0 in columns 1 and 6 and True in column
                // 19.
                string[] rows = File.ReadAllLines(new DirectoryInfo(PipeStatic.LOG_DOC_DIR).GetFiles("*.txt").OrderBy(f => f.LastWriteTimeUtc).Last().FullName);
                Assert.Contains(rows.Skip(1).Select(r => r.Split('\t').Select(c => c.Trim()).ToArray()), r => r[1] == "0" && r[6] == "0" && r[19] == "True");

                Press(page, "btnClean");
                // After Clean, the IR series keeps a single zero point.
                Assert.Equal(new double[] { 0 }, model.V_IR[0].Select(p => p.Value));

                // Detector 2 gets its own chart; without detector 1 its series move to the first chart.
                Assert.Same(model.V_IR[1], Line(page, "ccDetector2", RT_Series.S_IR).Values);
                // With detector 1's chart unchecked, detector 2's series move into ccDetector1 and
                // leave ccDetector2; the box is checked again for the steps that follow.
                Get<CheckBox>(page, "cbInD1").Checked = false;
                Assert.Same(model.V_IR[1], Line(page, "ccDetector1", RT_Series.S_IR).Values);
                Assert.Null(Line(page, "ccDetector2", RT_Series.S_IR));
                Get<CheckBox>(page, "cbInD1").Checked = true;

                // Unchecking IR hides its series without removing it, and hides the IR gauge too.
                Get<CheckBox>(page, "cbIR").Checked = false;
                Assert.Equal(System.Windows.Visibility.Hidden, Line(page, "ccDetector1", RT_Series.S_IR).Visibility);
                Assert.False(gauges[0][RT_Series.S_IR].Visible);

                // Overlap moves the flow series into ccDetector3 and sets plot row 1 to a height
                // of 30.
                Get<CheckBox>(page, "cbOverlap").Checked = true;
                Assert.NotNull(Line(page, "ccDetector3", RT_Series.S_FLOW));
                Assert.Null(Line(page, "ccDetector1", RT_Series.S_FLOW));
                Assert.Equal(30, Get<TableLayoutPanel>(page, "tlpPlot").RowStyles[1].Height);

                var chart = Get<LiveCharts.WinForms.CartesianChart>(page, "ccDetector1");
                // The Y axis keeps a fixed maximum of 260 until zoom-Y is checked; then it becomes
                // NaN, which LiveCharts takes as an automatic range.
                Assert.Equal(260, chart.AxisY[0].MaxValue);
                Get<CheckBox>(page, "cbZoomY").Checked = true;
                Assert.True(double.IsNaN(chart.AxisY[0].MaxValue));
            }
        }

        [Fact]
        public void StopAndStartAgainAtOnce_KeepsOnePollingLoop()
        {
            using (var device = new CloudFixture())
            {
                ucRealTime page = Page(device.DevicePort, INSTALLER);
                var model = Get<PipeRealTime>(page, "_d_model");
                int ticks = 0;
                // Counts the model's data ticks.
                model.AggiornaDati += (s, e) => ticks++;
                Press(page, "btnStart");
                Wait(() => ticks == 1);
                // After the first tick the loop is stopped and started again at once. The new loop
                // ticks right away (2) and again 5 s later (3). A stopped loop that woke as well
                // would push the count past 3.
                Press(page, "btnStart");
                Press(page, "btnStart");
                try
                {
                    // One loop ticks at once and again 5 s later; the stopped one must not wake.
                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    Wait(() => watch.Elapsed >= TimeSpan.FromSeconds(7));
                    Assert.Equal(3, ticks);
                }
                finally
                {
                    Press(page, "btnStart");
                }
            }
        }

        [Fact]
        public void LosingTheDevice_EndsPollingWithTheMessage_OnTheUiThread()
        {
            using (var device = new CloudFixture())
            {
                ucRealTime page = Page(device.DevicePort, INSTALLER);
                var model = Get<PipeRealTime>(page, "_d_model");
                Press(page, "btnStart");
                Wait(() => model.V_IR[0].Count > 0);

                string message = null;
                bool onUiThread = false;
                // Registered before the kill so the handler is in place when the message shows; it
                // records whether the dialog came up on the UI thread.
                OnDialog<FormDialogMessage>(d =>
                {
                    onUiThread = !d.InvokeRequired;
                    message = Get<Label>(d, "lblMsg").Text;
                    d.Close();
                });
                // Ending the device process is what breaks the link.
                device.Device.Kill();
                Wait(() => message != null && !page.isRun);

                Assert.Equal(PipeFunction.GET_String("_Device Disconnected!"), message);
                Assert.True(onUiThread);
                Assert.False(model.IsReading);
                Assert.Equal(PipeFunction.GET_String("_Start"), Get<Button>(page, "btnStart").Text);
            }
        }

        [Fact]
        public void WrongPinAtStart_IsRefused()
        {
            using (var device = new CloudFixture())
            {
                // The global PIN "00000" is refused, so start asks through a PIN dialog. That
                // dialog is answered with "123456", which is refused too, and the message handler
                // is registered before OK is pressed.
                ucRealTime page = Page(device.DevicePort, "00000");
                string message = null;
                OnDialog<FormDialogPin>(d =>
                {
                    OnDialog<FormDialogMessage>(m =>
                    {
                        message = Get<Label>(m, "lblMsg").Text;
                        m.Close();
                    });
                    Get<TextBox>(d, "txtPin").Text = "123456";
                    Get<Button>(d, "btnOk").PerformClick();
                });
                Press(page, "btnStart");

                Assert.Equal(PipeFunction.GET_String("_Impossible to communicate with the device!"), message);
                // After the refusal, the page is not running and the model is not reading.
                Assert.False(page.isRun);
                Assert.False(Get<PipeRealTime>(page, "_d_model").IsReading);
            }
        }

        [Fact]
        public void FlowmeterFlags_ShowTheirOwnTooltips()
        {
            // Port 0 is used because the tooltips need no device.
            ucRealTime page = Page(0, INSTALLER);
            var tip = Get<ToolTip>(page, "toolTip1");
            string Tip(string label)
            {
                // The private handler is called directly, as on hover.
                Call(page, "MostraToolTip", Get<Label>(page, label), EventArgs.Empty);
                // the text shown, as Mono's ToolTip keeps it in its window
                return ((Control)typeof(ToolTip).GetField("tooltip_window", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(tip)).Text;
            }
            // label18 names "_INIT_FLOWMETER", label19 "_FAULT_FLOWMETER".
            Assert.Equal(PipeFunction.GET_String("_il detector sta inizializzando il misuratore di flusso è in guasto. Le misure speed e temperature non sono valide."), Tip("label18"));
            // Each flowmeter flag has its own text, taken from the localized strings.
            Assert.Equal(PipeFunction.GET_String("_il misuratore di flusso è in guasto. Le misure speed e temperature non sono valide."), Tip("label19"));
        }
    }
}
