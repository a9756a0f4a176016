/*
 * Builds and refreshes the real-time chart area of the user control. SetGraph turns the checkbox
 * state into a layout mode, axis bounds and series visibility. RefreshGraph copies the model's
 * per-detector status flags into the side-panel indicators and the flag buttons. The command
 * button starts or stops reading on the model, may first ask for a PIN, and locks the layout
 * checkboxes while running. The isRun and viewRight fields are shared between handlers and drive
 * button appearance and panel visibility. Most methods catch and log their own exceptions, so a
 * failing step can leave the UI partly updated instead of throwing.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace PipeStudio
{
    public partial class ucRealTime : UserControl
    {
        /// <summary>
        /// Rebuilds the chart layout from the current checkboxes. It clears the series of all four
        /// charts, works out X and Y bounds (NaN where none is chosen), then calls GenerateSeries
        /// with a mode from 0 to 7 and finally reapplies series visibility. If neither detector is
        /// checked, no mode is generated and the charts stay empty.
        /// </summary>
        private void SetGraph()
        {
            try
            {
                // Start is only possible when at least one detector is selected.
                btnStart.Enabled = cbInD1.Checked || cbInD2.Checked;

                // The combined option needs both detectors. While it stays checked, both detectors
                // are re-checked: unchecking detector 1 first disables the combined box, then the
                // next line checks detector 1 again.
                cbInDA.Enabled = cbInD1.Checked && cbInD2.Checked;
                if (cbInDA.Checked) { cbInD1.Checked = true; cbInD2.Checked = true; }

                // A detector's indicator panel shows only when that detector is selected and the
                // right-hand panel is open; btnMenu_Click toggles viewRight.
                flpDet1.Visible = cbInD1.Checked && viewRight;
                flpDet2.Visible = cbInD2.Checked && viewRight;

                // The second plot column gets width 50 only in the separate two-detector layout;
                // otherwise it collapses to 0 so one chart fills the area. The overlap row gets
                // height 30 only when overlap is on.
                tlpPlot.ColumnStyles[1].Width = cbInD1.Checked && cbInD2.Checked && !cbInDA.Checked ? 50 : 0;
                tlpPlot.RowStyles[1].Height = cbOverlap.Checked ? 30 : 0;
                cbOverlap.Text = cbOverlap.Checked ? PipeFunction.GET_String("_Affianca") : PipeFunction.GET_String("_Separa");

                // All four charts are emptied before regenerating, so repeated calls do not pile
                // up duplicate series.
                ccDetector1.Series.Clear(); 
                ccDetector2.Series.Clear();
                ccDetector3.Series.Clear();
                ccDetector4.Series.Clear();

                // XMIN stays NaN when X zoom is on or the first IR buffer has no sample, which
                // avoids dereferencing a missing first point.
                var XMIN = double.NaN;
                if (!cbZoomX.Checked && _d_model.V_IR[0].FirstOrDefault() != null)
                {
                    // Inside this branch X zoom is off, so XMIN always becomes the first IR
                    // timestamp plus one minute, in ticks. Example: a first sample at 10:00 gives
                    // the ticks of 10:01.
                    XMIN = cbZoomX.Checked ? double.NaN : _d_model.V_IR[0].FirstOrDefault().DateTime.AddMinutes(1).Ticks;
                }

                // With Y zoom checked, every Y bound stays NaN.
                double YMIN = double.NaN;
                double YMAX_1 = double.NaN, YMAX_2=double.NaN, YMIN_2= double.NaN;
                // In overlap mode the primary axis takes the optics range and the secondary axis
                // takes the temperature or flow range. If both temperature and flow are checked,
                // flow wins because it is assigned later.
                if (!cbZoomY.Checked && cbOverlap.Checked)
                {
                    YMAX_1 = MAX_OPTICS;
                    YMIN = MIN_OPTICS;
                    YMIN_2 = cbTemp.Checked ? MIN_TEMP : 0;
                    if (cbTemp.Checked)
                        YMAX_2 = MAX_TEMP;
                    if (cbFlow.Checked)
                        YMAX_2 = MAX_FLOW;

                }
                else if(!cbZoomY.Checked)
                {                        
                    // On a single axis the minimum comes from temperature (or 0), and the maximum
                    // follows the order temperature, then flow, then optics, with the last match
                    // winning. Example: temperature plus IR gives YMIN = MIN_TEMP and YMAX_1 =
                    // MAX_OPTICS.
                    YMIN = cbTemp.Checked ? MIN_TEMP : 0;
                    if (cbOverlap.Checked) YMAX_1 = MAX_OPTICS;
                    if (cbTemp.Checked && !cbOverlap.Checked) YMAX_1 = MAX_TEMP;
                    if (cbFlow.Checked && !cbOverlap.Checked) YMAX_1 = MAX_FLOW;
                    if (cbContam.Checked || cbBlue.Checked || cbIR.Checked) YMAX_1 = MAX_OPTICS;
                }

                // Modes 0–3 are the single-axis layouts; modes 4–7 are the same layouts with a
                // second axis, so only they receive YMIN_2 and YMAX_2. Non-overlap calls pass 0
                // for both.
                if (cbInD1.Checked && cbInD2.Checked && !cbInDA.Checked)
                {
                    
                    if (!cbOverlap.Checked)
                    {
                        // se entrambi i detector sono plottati sullo stesso grafico
                        GenerateSeries(0, XMIN, YMIN, YMAX_1, 0, 0);
                    }
                    else
                    {
                        // se i detector sono plottati su grafici sovrapposti
                        GenerateSeries(4, XMIN, YMIN, YMAX_1, YMIN_2, YMAX_2);
                    }
                }
                else if (cbInD1.Checked && cbInD2.Checked && cbInDA.Checked)
                {
                    
                    
                    // Both detectors shown as combined: mode 1, or mode 5 with overlap.
                    if (!cbOverlap.Checked)
                    {
                        // se entrambi i detector sono plottati sullo stesso grafico
                        GenerateSeries(1, XMIN, YMIN, YMAX_1, 0, 0);
                    }
                    else
                    {
                        // se i detector sono plottati su grafici sovrapposti
                        GenerateSeries(5, XMIN, YMIN, YMAX_1, YMIN_2, YMAX_2);
                    }
                }
                else if (cbInD1.Checked)
                    if (!cbOverlap.Checked)
                    {
                        // solo il detector R
                        GenerateSeries(2, XMIN, YMIN, YMAX_1, 0, 0);

                    }
                    else
                    {
                        // Only detector 1: mode 6 with overlap, otherwise mode 2.
                        GenerateSeries(6, XMIN, YMIN, YMAX_1, YMIN_2, YMAX_2);
                    }
                else if (cbInD2.Checked)
                {
                    // solo il detector L
                    if (!cbOverlap.Checked)
                    {
                        // Only detector 2: mode 3 without overlap, mode 7 with it.
                        GenerateSeries(3, XMIN, YMIN, YMAX_1, 0, 0);
                    }
                    else
                    {
                        GenerateSeries(7, XMIN, YMIN, YMAX_1, YMIN_2, YMAX_2);
                    }
                }

                // Threshold lines need the threshold box plus a matching quantity. The three
                // optical thresholds share one flag, and the flow and temperature thresholds have
                // their own.
                var alarm = cbThreshold.Checked && (cbIR.Checked || cbBlue.Checked || cbContam.Checked);
                var flow = cbThreshold.Checked && (cbFlow.Checked);
                var temp = cbThreshold.Checked && (cbTemp.Checked);
                HideSerie(PipeEnum.RT_Series.S_TH_ALLARM, alarm);
                HideSerie(PipeEnum.RT_Series.S_TH_WARNING, alarm);
                HideSerie(PipeEnum.RT_Series.S_TH_CUSTOM, alarm);
                HideSerie(PipeEnum.RT_Series.S_TH_FLOW, flow);
                HideSerie(PipeEnum.RT_Series.S_TH_TEMP, temp);

                // This loop runs last, so for any series also set above, the checkbox state wins.
                foreach (var ctrl in cb)
                {
                    try
                    {
                        // Each checkbox Tag must hold the integer value of an RT_Series. A null or
                        // non-numeric Tag is logged at debug level and that box is skipped.
                        var ser = (PipeEnum.RT_Series)Convert.ToInt32(ctrl.Tag.ToString());
                        HideSerie(ser, ctrl.Checked);
                    }
                    catch (Exception ex) { logger.Debug(ex.Message); }
                }


            }
            catch (Exception ex) { logger.Error(ex.Message); }
        }

        /// <summary>
        /// Pushes model state into the UI. It refreshes both dashboard sets, then the per-detector
        /// indicator panels and the flag buttons. Index 0 of each model flag array feeds the first
        /// panel and index 1 the second.
        /// </summary>
        private void RefreshGraph()
        {
            try
            {
                // Refreshes the dashboards for both detector indexes, 0 and 1.
                for (var j = 0; j < 2; j++)
                    foreach (var s in dashes[j].Values)
                        s.StructToForm();


                // Each indicator's Tag selects one status flag of detector index 0, and that flag
                // becomes the indicator's visibility.
                foreach (Control ctrl in flpDet1.Controls)
                {
                    try
                    {
                        if (ctrl.Tag == null) continue;
                        var view = false;
                        var found = false;
                        switch (ctrl.Tag.ToString())
                        {
                            case "_ALARM": view = _d_model.S_ALARM[0]; found = true; break;
                            case "_WARNING": view = _d_model.S_WARNING[0]; found = true; break;
                            case "_CUSTOM_EVENT": view = _d_model.S_CUSTOM_EVENT[0]; found = true; break;
                            case "_FAULT_NOT_PRESENT": view = _d_model.S_FAULT_NOT_PRESENT[0]; found = true; break;
                            case "_FAULT_NO_RESPONSE": view = _d_model.S_FAULT_NO_RESPONSE[0]; found = true; break;
                            case "_FAULT_OPTICS": view = _d_model.S_FAULT_OPTICS[0]; found = true; break;
                            case "_FAULT_CONTAMINATION": view = _d_model.S_FAULT_CONTAMINATION[0]; found = true; break;
                            case "_INIT_OPTICS": view = _d_model.S_INIT_OPTICS[0]; found = true; break;
                            case "_INIT_QUICK_COMPENSATION": view = _d_model.S_INIT_QUICK_COMPENSATION[0]; found = true; break;
                            case "_FAULT_HIGH_FLOWRATE": view = _d_model.S_FAULT_HIGH_FLOWRATE[0]; found = true; break;
                            case "_FAULT_LOW_FLOWRATE": view = _d_model.S_FAULT_LOW_FLOWRATE[0]; found = true; break;
                            case "_INIT_FLOWMETER": view = _d_model.S_INIT_FLOWMETER[0]; found = true; break;
                            case "_FAULT_FLOWMETER": view = _d_model.S_FAULT_FLOWMETER[0]; found = true; break;
                            case "_TEMPERATURE_EVENT": view = _d_model.S_TEMPERATURE_EVENT[0]; found = true; break;
                            default: break;
                        }
                        // Controls whose Tag matches no case are left untouched. Invoke runs the
                        // change on the control's UI thread and waits for it.
                        if (found)
                        {
                            ctrl.Invoke(new MethodInvoker(delegate ()
                            {
                                ctrl.Visible = view;
                            }));
                        }
                    }
                    catch (Exception ex) { logger.Debug(ex.Message); }
                }

                // Same mapping as above, reading detector index 1 for the second panel.
                foreach (Control ctrl in flpDet2.Controls)
                {
                    try
                    {
                        if (ctrl.Tag == null) continue;
                        var view = false;
                        var found = false;
                        switch (ctrl.Tag.ToString())
                        {
                            case "_ALARM": view = _d_model.S_ALARM[1]; found = true; break;
                            case "_WARNING": view = _d_model.S_WARNING[1]; found = true; break;
                            case "_CUSTOM_EVENT": view = _d_model.S_CUSTOM_EVENT[1]; found = true; break;
                            case "_FAULT_NOT_PRESENT": view = _d_model.S_FAULT_NOT_PRESENT[1]; found = true; break;
                            case "_FAULT_NO_RESPONSE": view = _d_model.S_FAULT_NO_RESPONSE[1]; found = true; break;
                            case "_FAULT_OPTICS": view = _d_model.S_FAULT_OPTICS[1]; found = true; break;
                            case "_FAULT_CONTAMINATION": view = _d_model.S_FAULT_CONTAMINATION[1]; found = true; break;
                            case "_INIT_OPTICS": view = _d_model.S_INIT_OPTICS[1]; found = true; break;
                            case "_INIT_QUICK_COMPENSATION": view = _d_model.S_INIT_QUICK_COMPENSATION[1]; found = true; break;
                            case "_FAULT_HIGH_FLOWRATE": view = _d_model.S_FAULT_HIGH_FLOWRATE[1]; found = true; break;
                            case "_FAULT_LOW_FLOWRATE": view = _d_model.S_FAULT_LOW_FLOWRATE[1]; found = true; break;
                            case "_INIT_FLOWMETER": view = _d_model.S_INIT_FLOWMETER[1]; found = true; break;
                            case "_FAULT_FLOWMETER": view = _d_model.S_FAULT_FLOWMETER[1]; found = true; break;
                            case "_TEMPERATURE_EVENT": view = _d_model.S_TEMPERATURE_EVENT[1]; found = true; break;
                            default: break;
                        }
                        if (found)
                        {
                            ctrl.Invoke(new MethodInvoker(delegate ()
                            {
                                ctrl.Visible = view;
                            }));
                        }
                    }
                    catch (Exception ex) { logger.Debug(ex.Message); }
                }

                // Only the alarm, warning and custom tags can show a coloured flag. Every other
                // button, listed or not, is reset to the unset image on each refresh. Non-button
                // controls are skipped, and a button with a null Tag throws; the exception is
                // logged at debug level.
                foreach (Control ctrl in pnlWarning1.Controls)
                {
                    try
                    {
                        if (!(ctrl is Button)) continue;
                        var img = Properties.Resources.flag_unset;
                        switch (ctrl.Tag.ToString())
                        {
                            case "_ALARM": img = _d_model.S_ALARM[0] ? Properties.Resources.flag_ALARM : Properties.Resources.flag_unset;
                                break;
                            case "_WARNING": img = _d_model.S_WARNING[0] ? Properties.Resources.flag_WARNING : Properties.Resources.flag_unset;
                                break;
                            case "_CUSTOM_EVENT": img = _d_model.S_CUSTOM_EVENT[0] ? Properties.Resources.flag_CUSTOM : Properties.Resources.flag_unset;
                                break;
                            case "_FAULT_OPTICS": break;
                            case "_FAULT_NOT_PRESENT": break;
                            case "_FAULT_NO_RESPONSE": break;
                            case "_TEMPERATURE_EVENT": break;
                            case "_FAULT_CONTAMINATION": break;
                            case "_FAULT_HIGH_FLOWRATE": break;
                            case "_INIT_OPTICS": break;
                            case "_INIT_QUICK_COMPENSATION": break;
                            case "_FAULT_LOW_FLOWRATE": break;
                            case "_INIT_FLOWMETER": break;
                            case "_FAULT_FLOWMETER": break;
                            default: break;
                        }
                        ctrl.Invoke(new MethodInvoker(delegate ()
                        {
                            ((Button)ctrl).BackgroundImage = img;
                        }));
                    }
                    catch (Exception ex) { logger.Debug(ex.Message); }
                }

                // Same flag logic for the second panel, reading detector index 1.
                foreach (Control ctrl in pnlWarning2.Controls)
                {
                    try
                    {
                        if (!(ctrl is Button)) continue;
                        var img = Properties.Resources.flag_unset;
                        switch (ctrl.Tag.ToString())
                        {
                            case "_ALARM": img = _d_model.S_ALARM[1] ? Properties.Resources.flag_ALARM : Properties.Resources.flag_unset;
                                break;
                            case "_WARNING": img = _d_model.S_WARNING[1] ? Properties.Resources.flag_WARNING : Properties.Resources.flag_unset;
                                break;
                            case "_CUSTOM_EVENT": img = _d_model.S_CUSTOM_EVENT[1] ? Properties.Resources.flag_CUSTOM : Properties.Resources.flag_unset;
                                break;
                            case "_FAULT_OPTICS": break;
                            case "_FAULT_NOT_PRESENT": break;
                            case "_FAULT_NO_RESPONSE": break;
                            case "_TEMPERATURE_EVENT": break;
                            case "_FAULT_CONTAMINATION": break;
                            case "_FAULT_HIGH_FLOWRATE": break;
                            case "_INIT_OPTICS": break;
                            case "_INIT_QUICK_COMPENSATION": break;
                            case "_FAULT_LOW_FLOWRATE": break;
                            case "_INIT_FLOWMETER": break;
                            case "_FAULT_FLOWMETER": break;
                            default: break;
                        }
                        ctrl.Invoke(new MethodInvoker(delegate ()
                        {
                            ((Button)ctrl).BackgroundImage = img;
                        }));
                    }
                    catch (Exception ex) { logger.Debug(ex.Message); }
                }

            }
            catch (Exception ex) { logger.Error(ex.Message); }
        }

        /// <summary>
        /// Shows a modal error and, only after the user closes it, switches the UI to the stopped
        /// state through RunRealTime.
        /// </summary>
        private void DisconnectError()
        {
            try
            {
                var dialog = new FormDialogMessage(PipeFunction.GET_String("_Device Disconnected!"), PipeEnum.AlertDialogType.ERROR);
                dialog.ShowDialog();
                RunRealTime(false);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Shows the description of a status indicator, chosen by the sender's Tag. An unknown Tag
        /// shows empty text, and a null Tag throws and is logged as an error.
        /// </summary>
        private void MostraToolTip(object sender, EventArgs e)
        {
            try
            {
                var ctrl = (Control)sender;
                // Hiding first makes a repeated hover restart the tooltip and its timeout.
                toolTip1.Hide(ctrl);

                var txt = "";
                switch (ctrl.Tag.ToString())
                {
                    case "_ALARM": txt = PipeFunction.GET_String("_l’oscuramento misurato supera la soglia di allarme."); break;
                    case "_WARNING": txt = PipeFunction.GET_String("_l’oscuramento misurato supera la soglia di warning."); break;
                    case "_CUSTOM_EVENT": txt = PipeFunction.GET_String("_l’oscuramento misurato supera la soglia custom."); break;
                    case "_FAULT_NOT_PRESENT": txt = PipeFunction.GET_String("_il detector non è inserito nello slot (le misure non sono valide)"); break;
                    case "_FAULT_NO_RESPONSE": txt = PipeFunction.GET_String("_il detector non risponde o risponde FAIL (le misure non sono valide)"); break;
                    case "_FAULT_OPTICS": txt = PipeFunction.GET_String("_il backlevel misurato non è valido (le misure scvPercent e blueRatio non sono valide)."); break;
                    case "_FAULT_CONTAMINATION": txt = PipeFunction.GET_String("_il detector è sporco (contamination fault). Le misure scvPercent e blueRatio sono comunque valide."); break;
                    case "_INIT_OPTICS": txt = PipeFunction.GET_String("_il detector sta inizializzando l’ottica (bilanciamento backlevel).  Le misure scvPercent e blueRatio non sono valide."); break;
                    case "_INIT_QUICK_COMPENSATION": txt = PipeFunction.GET_String("_il detector sta compensando il CARV (quick compensation).  Le misure scvPercent e blueRatio sono da considerare “preliminari”."); break;
                    case "_FAULT_HIGH_FLOWRATE": txt = PipeFunction.GET_String("_il flusso è troppo alto (rottura tubo)."); break;
                    case "_FAULT_LOW_FLOWRATE": txt = PipeFunction.GET_String("_il flusso è troppo basso (ostruzione tubo)."); break;
                    case "_FAULT_FLOWMETER": txt = PipeFunction.GET_String("_il misuratore di flusso è in guasto. Le misure speed e temperature non sono valide."); break;
                    case "_INIT_FLOWMETER": txt = PipeFunction.GET_String("_il detector sta inizializzando il misuratore di flusso è in guasto. Le misure speed e temperature non sono valide."); break;
                    case "_TEMPERATURE_EVENT": txt = PipeFunction.GET_String("_la temperatura dell’aria è superiore alla soglia programmata."); break;
                    default: break;
                }

                // The tooltip appears at the control's right edge, 25 pixels down, for 5000 ms.
                toolTip1.Show(txt, ctrl, ctrl.Size.Width, 25, 5000);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

        }

        /// <summary>
        /// Hides the sender's tooltip when the pointer leaves or the event fires.
        /// </summary>
        private void ChiudiToolTip(object sender, EventArgs e)
        {
            try
            {
                var ctrl = (Control)sender;
                toolTip1.Hide(ctrl);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Updates only the isRun flag and the Start button's image and text. Callers are
        /// responsible for calling Read or Stop on the model.
        /// </summary>
        private void RunRealTime(bool run)
        {
            try
            {
                isRun = run;
                btnStart.Image = isRun ? Properties.Resources.realtime_stop : Properties.Resources.realtime_start;
                btnStart.Text = isRun? PipeFunction.GET_String("_Stop") : PipeFunction.GET_String("_Start");
            }
            catch (Exception ex){
                logger.Error(ex.Message);
            }
        }



        #region Eventi

        /// <summary>
        /// Handles the command buttons by Tag. "_START" toggles acquisition and "_CLEAN" clears the
        /// model. Whatever the tag, the layout checkboxes are then enabled or locked to match
        /// isRun.
        /// </summary>
        private void btnCommand_Click(object sender, EventArgs e)
        {
            try
            {
                // A Tag that is not a string makes this cast throw, and the error is logged.
                var cmd = (string)((Button)sender).Tag;
                switch (cmd)
                {
                    case "_START":

                        if (isRun)
                        {
                            _d_model.Stop();
                            RunRealTime(false);
                        }
                        else
                        {
                            // A PIN is asked for only when the PIN stored globally fails
                            // validation on the current sensor.
                            if (!current_Sensor.GET_PIN_VALIDATION(RAM_Globale.Instance.i_pin))
                            {
                                var dialog = new FormDialogPin("_Inserisci Pin");
                                dialog.ShowDialog();

                                // The entered PIN is prefixed with "1" before validation. For
                                // example, an entry of 2345 is checked as "12345".
                                var k_pin = 1.ToString() + dialog.return_pin.ToString();

                                if (current_Sensor.GET_PIN_VALIDATION(k_pin))
                                {
                                    _d_model.Read();
                                    RunRealTime(true);
                                    // The PIN is stored only after reading has started, so later
                                    // starts skip the dialog until validation fails again.
                                    RAM_Globale.Instance.i_pin = k_pin;
                                }
                                else
                                {
                                    // A rejected PIN is reported as a communication error, and the
                                    // UI stays stopped.
                                    var dialog1 = new FormDialogMessage(PipeFunction.GET_String("_Impossible to communicate with the device!"), PipeEnum.AlertDialogType.ERROR);
                                    dialog1.ShowDialog();
                                    RunRealTime(false);
                                }
                            }
                            else
                            {
                                _d_model.Read();
                                RunRealTime(true);
                            }
                        }

                        // After a start or stop, series visibility is reapplied from the
                        // checkboxes, the same way as at the end of SetGraph.
                        foreach (var ctrl in cb)
                        {
                            try
                            {
                                var ser = (PipeEnum.RT_Series)Convert.ToInt32(ctrl.Tag.ToString());
                                HideSerie(ser, ctrl.Checked);
                            }
                            catch (Exception ex) { logger.Debug(ex.Message); }
                        }
                        break;
                    // Clearing the model is followed by RefreshGraph, so indicators and flags
                    // match the emptied state.
                    case "_CLEAN": _d_model.Clear(); RefreshGraph(); break;
                    default: break;
                }


                // While running, the detector and overlap choices are locked. When stopped, each
                // detector box follows the sensor's enabled flag, and the combined box needs both
                // detectors enabled.
                cbInD1.Enabled = !isRun && current_Sensor.i_detectors[0].s_enabled;
                cbInD2.Enabled = !isRun && current_Sensor.i_detectors[1].s_enabled;
                cbInDA.Enabled = !isRun && current_Sensor.i_detectors[0].s_enabled && current_Sensor.i_detectors[1].s_enabled;
                cbOverlap.Enabled = !isRun;

            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

        }

        /// <summary>
        /// Toggles the side panels. The left panel flips its own visibility. The right panel flips
        /// viewRight, and each detector panel also requires its detector to be checked, the same
        /// rule SetGraph uses.
        /// </summary>
        private void btnMenu_Click(object sender, EventArgs e)
        {
            try
            {
                switch (((Button)sender).Tag.ToString())
                {
                    case "_LEFT":
                        pnlLeft.Visible = !pnlLeft.Visible;
                        btnLeft.BackgroundImage = pnlLeft.Visible ? Properties.Resources.button_menu_R : Properties.Resources.button_menu;
                        break;
                    case "_RIGHT":
                        viewRight = !viewRight;
                        flpDet1.Visible = viewRight && cbInD1.Checked;
                        flpDet2.Visible = viewRight && cbInD2.Checked;
                        btnRight.BackgroundImage = viewRight ? Properties.Resources.button_menu : Properties.Resources.button_menu_R;
                        break;
                    default:break;

                }
            }catch(Exception ex)
            {
                logger.Error(ex.Message);
            }

        }

        /// <summary>
        /// On load, fills the form from the model state, then applies translations to every control
        /// under panel1 using the global dictionary.
        /// </summary>
        [Obsolete]
        private void ucRealTime_Load(object sender, EventArgs e)
        {
            try
            {
                StructToForm();
                PipeFunction.SET_TraductionToControlList(PipeFunction.GET_AllControls(panel1), RAM_Globale.Instance.Dictionary);

            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Any change of a graph checkbox rebuilds the whole layout through SetGraph.
        /// </summary>
        private void cbGraphInput_CheckedChanged(object sender, EventArgs e)
        {
            SetGraph();
        }

        #endregion Eventi

        #region Component Designer generated code

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose call (disposing true), not
            // during finalization.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion Component Designer generated code
    }
}
