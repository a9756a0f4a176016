/*
 * Checks that values typed into the sensor's front, I/O and detector pages reach the current
 * R_Sensor and survive a page switch and a round trip through a solution file. Each test opens the
 * page with SensorPage.Open, sets controls by their private field names and switches panels so the
 * page writes its fields into the sensor. It then calls SaveAndOpen, which exports, clears,
 * imports and opens the page again. The asserts read both the sensor's fields and the reopened
 * controls, so a value lost in either step fails. Two more tests check refused input and how
 * detector 2's fields are joined.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PipeStudio;
using Xunit;
using static PipeStudio.Tests.SensorPage;

namespace PipeStudio.Tests
{
    /// <summary>
    /// The sensor's pages (front, I/O, detectors) as ucSensor joins them: values typed on a page
    /// stay when the pages are switched and after the solution is saved to a file and opened.
    /// </summary>
    public class SensorPagesTests
    {
        static SensorPagesTests() => TestHost.Prepare();

        /// <summary>
        /// The file name carries a new GUID, so tests never share a file. SET_CleanSolution empties
        /// the solution before the import, so the asserts see only what came back from the file.
        /// File.Delete runs only if both asserts pass.
        /// </summary>
        private static ucSensor SaveAndOpen()
        {
            string file = Path.Combine(Path.GetTempPath(), "ps_pages_" + Guid.NewGuid().ToString("N") + ".ips");
            PipeFunction.ExportSolution(file, true);
            RAM_Globale.Instance.SET_CleanSolution();
            Assert.True(PipeFunction.ImportSolution(file, true));
            Assert.Single(RAM_Globale.Instance.Solution.Sensors);
            File.Delete(file);
            // The page is opened again, so callers check controls filled from the imported sensor.
            return Open();
        }

        [Fact]
        public void FrontPage_SettingsDaylightAndCloudMaskStay()
        {
            ucSensor page = Open();
            ucFA100 front = Get<ucFA100>(page, "ucFA100");
            Get<TextBox>(front, "txtLabel").Text = "Lab 2";
            Get<TextBox>(front, "txtUserPin").Text = "123456";
            Get<TextBox>(front, "txtFaultDelay").Text = "30";
            Get<CheckBox>(front, "ckbLoop").Checked = true;
            Get<TextBox>(front, "txtSsid").Text = "plant-net";
            Get<ComboBox>(front, "cbEncryption").SelectedValue = PipeEnum.HW_WifiEncryption.WPA2_PSK;
            // daylight captures the dialog's s_daylight after the region is chosen, and is later
            // compared with the sensor's value after the round trip.
            DateTime[] daylight = null;
            // Each watcher is armed before the click that opens its modal dialog, and setting
            // DialogResult or calling btnOk_Click is what lets that click return.
            OnDialog<FormDialogTime>(d =>
            {
                d.cmbRegion.SelectedValue = "America/New_York";
                daylight = d.s_daylight;
                d.DialogResult = DialogResult.OK;
            });
            Call(front, "btnDaylight_Click", null, EventArgs.Empty);
            OnDialog<FormDialogCloudEvents>(d =>
            {
                // The sender's Tag is MAIL; the later asserts expect mail on and push off for
                // input activation.
                Call(d, "btnAll_Click", new Button { Tag = "MAIL" }, EventArgs.Empty);
                Call(d, "btnOk_Click", null, EventArgs.Empty);
            });
            Call(front, "btnCloudEvents_Click", null, EventArgs.Empty);
            // Switching out and back makes the front page store its fields before the save.
            page.SwitchToPanel("_IO");
            page.SwitchToPanel("_FRONT");

            front = Get<ucFA100>(SaveAndOpen(), "ucFA100");
            R_Sensor s = RAM_Globale.Instance.CurrentSensor;
            Assert.Equal("Lab 2", Get<TextBox>(front, "txtLabel").Text);
            Assert.Equal("123456", Get<TextBox>(front, "txtUserPin").Text);
            Assert.Equal("30", Get<TextBox>(front, "txtFaultDelay").Text);
            Assert.True(Get<CheckBox>(front, "ckbLoop").Checked);
            Assert.Equal("plant-net", Get<TextBox>(front, "txtSsid").Text);
            Assert.Equal(PipeEnum.HW_WifiEncryption.WPA2_PSK, Get<ComboBox>(front, "cbEncryption").SelectedValue);
            Assert.NotNull(daylight);
            Assert.Equal(daylight, s.s_daylight);
            // The mask array is indexed by id >> 1, so two consecutive ids share one element (ids
            // 6 and 7 both read element 3). GetNotifications also gets the full id.
            PipeFunction.GetNotifications(s.s_cloud_eventMask[(int)PipeEnum.RT_EVENTS_ID.EV_INPUT_ACTIVATION >> 1], (int)PipeEnum.RT_EVENTS_ID.EV_INPUT_ACTIVATION, out bool mail, out bool push, out _);
            Assert.True(mail);
            Assert.False(push);
        }
        [Fact]
        public void IOPage_TwoNacsAndTwoRelaysStay()
        {
            ucSensor page = Open();
            page.SwitchToPanel("_IO");
            ucIO io = Get<ucIO>(page, "ucIO");
            ListBox list = Get<ListBox>(io, "lstIO");
            // As the asserts show, list entries 1 and 3 map to i_nac[1] and i_nac[3], entry 5 to
            // i_rele[1] and entry 9 to i_rele[5]. The values typed before each new selection are
            // still in the sensor at the end.
            list.SelectedIndex = 1;
            Get<TextBox>(io, "txtLabel").Text = "Damper";
            Get<ComboBox>(io, "cbAction").SelectedValue = PipeEnum.HW_Action.Rearm;
            Get<TextBox>(io, "txtTh1").Text = "12000";
            list.SelectedIndex = 3;
            Get<ComboBox>(io, "cbPolarity").SelectedValue = PipeEnum.HW_Polarity.P_NC;
            Get<CheckBox>(io, "ckbSupervision").Checked = true;
            list.SelectedIndex = 5;
            Get<TextBox>(io, "txtMono").Text = "30";
            Get<ComboBox>(io, "cbEvent").SelectedValue = PipeEnum.HW_Event.CustomEvent;
            list.SelectedIndex = 9;
            Get<ComboBox>(io, "cbDetector").SelectedValue = PipeEnum.HW_Detector.Or;
            // The mask is typed in hex with a 0x prefix and comes back as the unsigned 0xFF.
            Get<TextBox>(io, "txtFaultMask").Text = "0x000000FF";
            page.SwitchToPanel("_FRONT");
            page.SwitchToPanel("_IO");

            page = SaveAndOpen();
            page.SwitchToPanel("_IO");
            io = Get<ucIO>(page, "ucIO");
            R_Sensor s = RAM_Globale.Instance.CurrentSensor;
            Assert.Equal("Damper", s.i_nac[1].s_label);
            Assert.Equal(PipeEnum.HW_Action.Rearm, s.i_nac[1].s_action);
            Assert.Equal(12000, s.i_nac[1].s_threshold1);
            Assert.Equal(PipeEnum.HW_Polarity.P_NC, s.i_nac[3].s_polarity);
            Assert.True(s.i_nac[3].s_supervision);
            Assert.Equal(30, s.i_rele[1].s_monostableDuration);
            Assert.Equal(PipeEnum.HW_Event.CustomEvent, s.i_rele[1].s_event);
            Assert.Equal(PipeEnum.HW_Detector.Or, s.i_rele[5].s_detector);
            Assert.Equal(0xFFu, s.i_rele[5].s_fault_mask);
            // Selecting the entry again checks that the reopened page refills its fields from the
            // sensor.
            Get<ListBox>(io, "lstIO").SelectedIndex = 1;
            Assert.Equal("Damper", Get<TextBox>(io, "txtLabel").Text);
            Assert.Equal("12000", Get<TextBox>(io, "txtTh1").Text);
        }

        [Fact]
        public void DetectorsPage_EnableClassSensitivityThresholdsStay()
        {
            ucSensor page = Open();
            page.SwitchToPanel("_DETECTOR");
            ucDetectors det = Get<ucDetectors>(page, "ucDetector");
            // Controls ending in 2 land in i_detectors[1], while txtL1 and txtTemp1 land in
            // i_detectors[0].
            Get<MetroFramework.Controls.MetroCheckBox>(det, "ckbEnableDet2").Checked = true;
            Get<ComboBox>(det, "cbClass2").SelectedValue = PipeEnum.HW_DetClass.A;
            Get<TextBox>(det, "txtSens2").Text = "900";
            Get<TextBox>(det, "txtWarning2").Text = "60";
            // A negative low-flow threshold is accepted and kept through the file.
            Get<TextBox>(det, "txtL1").Text = "-20";
            Get<TextBox>(det, "txtTemp1").Text = "45";
            page.SwitchToPanel("_FRONT");
            page.SwitchToPanel("_DETECTOR");

            page = SaveAndOpen();
            page.SwitchToPanel("_DETECTOR");
            det = Get<ucDetectors>(page, "ucDetector");
            R_Sensor s = RAM_Globale.Instance.CurrentSensor;
            Assert.True(s.i_detectors[1].s_enabled);
            Assert.Equal(PipeEnum.HW_DetClass.A, s.i_detectors[1].s_class);
            Assert.Equal(900, s.i_detectors[1].s_mdetector);
            Assert.Equal(60, s.i_detectors[1].s_warningThr);
            Assert.Equal(-20, s.i_detectors[0].s_lowFlowThr);
            Assert.Equal(45, s.i_detectors[0].s_temperatureThr);
            Assert.True(Get<MetroFramework.Controls.MetroCheckBox>(det, "ckbEnableDet2").Checked);
            Assert.Equal("900", Get<TextBox>(det, "txtSens2").Text);
        }

        [Fact]
        public void WrongPinAndOutOfRangeValuesAreRefused()
        {
            ucSensor page = Open();
            R_Sensor s = RAM_Globale.Instance.CurrentSensor;
            // The pin from before the edit is kept, to show that the five-digit pin is refused and
            // the box is put back to it.
            string pin = s.s_userPin;
            ucFA100 front = Get<ucFA100>(page, "ucFA100");
            Get<TextBox>(front, "txtUserPin").Text = "12345";
            Get<TextBox>(front, "txtFaultDelay").Text = "500";
            page.SwitchToPanel("_DETECTOR");
            Assert.Equal(pin, s.s_userPin);
            Assert.Equal(pin, Get<TextBox>(front, "txtUserPin").Text);
            // After the switch the sensor holds 60 for the fault delay, not the 500 that was
            // typed.
            Assert.Equal(60, s.s_mainsFaultDelay);

            ucDetectors det = Get<ucDetectors>(page, "ucDetector");
            // The page takes 500, but GET_Map reports 100 for detector.warningThr after the
            // switch.
            Get<TextBox>(det, "txtWarning1").Text = "500";
            page.SwitchToPanel("_FRONT");
            // The detector's thresholds are brought into range before they go to the device.
            Assert.Equal("100", s.i_detectors[0].GET_Map()["detector.warningThr"]);
        }

        [Fact]
        public void Detector2HoleLabelHoleFieldAndDiagnosticsAreJoined()
        {
            ucSensor page = Open();
            R_Sensor s = RAM_Globale.Instance.CurrentSensor;
            // The holes are set on the sensor before the detectors page is shown, so the label's 9
            // can only come from the sensor.
            s.i_detectors[1].s_holes = 9;
            page.SwitchToPanel("_DETECTOR");
            ucDetectors det = Get<ucDetectors>(page, "ucDetector");
            // Detector 2's info label is filled like detector 1's.
            Assert.Equal("9", Get<Label>(det, "lblHoleDet2").Text);
            // Its hole field updates the sensor as it is typed.
            Get<TextBox>(det, "txtNF2").Text = "12";
            Assert.Equal(12, s.i_detectors[1].s_holes);
            Assert.Equal("12", Get<Label>(det, "lblHoleDet2").Text);
            // The unlock button toggles copying the holes from the design.
            Call(Get<Button>(det, "btnUnlock2"), "OnClick", EventArgs.Empty);
            Assert.True(s.i_detectors[1].i_copyHoleFromDesign);

            // ucSensor.FormToStruct writes the diagnostics page into the sensor.
            Get<TextBox>(Get<ucDiagnostica>(page, "ucDia"), "txtRPM").Text = "3100";
            // There is no panel switch here, so the diagnostics value reaches the sensor only
            // through FormToStruct.
            page.FormToStruct();
            Assert.Equal(3100, s.s_currentRPM);
        }
    }
}
