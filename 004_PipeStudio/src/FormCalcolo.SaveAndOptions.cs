/*
 * Writes the form's diameter, curve choice and per-branch tree results into the current sensor
 * record in _RAM_CALCOLO, and handles the form's save, close and option controls. SaveConfig
 * copies the values, confirms with a dialog and then calls StoreOlder. On close, a sensor index
 * other than 0 lets the user pick SaveConfig or RestoreOlder, and AggiornaSensor runs in every
 * case. One value-changed handler serves two NumericUpDown controls, told apart by Tag. Branch
 * lengths are shown as compliance and real totals in the current culture.
 */
using NLog;
using System;
using System.Globalization;
using System.Windows.Forms;

namespace PipeStudio
{
    public partial class FormCalcolo : Form
    {
        private void cbKappa_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox c = (CheckBox)sender;
            // Stored as 1 or 0 rather than as a bool.
            _RAM_CALCOLO.kappa = c.Checked ? 1 : 0;
        }

        void SaveConfig()
        {
            try
            {      
                _RAM_CALCOLO.current_Sensor.i_current_DIA = Convert.ToInt32(nudDia.Value);
                _RAM_CALCOLO.current_Sensor.s_currentRPM = Convert.ToInt32(cbCurve.SelectedValue);

                // Flow is scaled by 100 and rounded to an int, so 1.5 becomes 150; Convert.ToInt32
                // rounds midpoints to the nearest even value.
                _RAM_CALCOLO.current_Sensor.i_detectors[0].s_nomFlow = Convert.ToInt32(_RAM_CALCOLO.current_Tree.i_total_flow[0] * 100);
                _RAM_CALCOLO.current_Sensor.i_detectors[0].s_mdetector = _RAM_CALCOLO.current_Tree.i_sens[0];

                _RAM_CALCOLO.current_Sensor.i_detectors[1].s_nomFlow = Convert.ToInt32(_RAM_CALCOLO.current_Tree.i_total_flow[1] * 100);
                _RAM_CALCOLO.current_Sensor.i_detectors[1].s_mdetector = _RAM_CALCOLO.current_Tree.i_sens[1];

                // A detector is enabled only when its branch has at least one hole.
                _RAM_CALCOLO.current_Sensor.i_detectors[0].s_enabled = _RAM_CALCOLO.current_Tree.i_num_hole[0] > 0;
                _RAM_CALCOLO.current_Sensor.i_detectors[1].s_enabled = _RAM_CALCOLO.current_Tree.i_num_hole[1] > 0;

                // The dialog and StoreOlder run only if every copy above succeeded. Any exception
                // skips both and is only logged.
                FormDialogMessage cd = new FormDialogMessage(PipeFunction.GET_String("_Salvato"), PipeEnum.AlertDialogType.VERIFIED);
                cd.ShowDialog();

                StoreOlder();

            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void save_Click(object sender, EventArgs e)
        {
            SaveConfig();
        }

        private void FormCalcolo_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Index 0 closes without the save prompt.
            if(cbSensor.SelectedIndex != 0)
            {
                if (PipeFunction.MessageToUser("_Aggiornare?", "_Yes", "_No") == DialogResult.Yes)
                {
                    SaveConfig();
                }
                else
                {
                    RestoreOlder();
                }
            }
            // Runs whether the values were saved, restored or left alone.
            AggiornaSensor(new EventArgs());
        }

        private void nudDia_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                NumericUpDown n = (NumericUpDown)sender;
                switch (n.Tag.ToString())
                {
                    case "L-DIA":
                        // Empty or lone "-" text is ignored. canUpdate blocks re-entry, because
                        // setting nudDia.Value below raises this handler again.
                        if (n.Text == "" || n.Text == "-" || !canUpdate)
                        {
                            return;
                        }

                        canUpdate = false;

                        int dDia = 21;
                        // The initial 21 is always replaced, either by the control value or, if
                        // conversion fails, by the stored diameter.
                        try { dDia = Convert.ToInt32(nudDia.Value); } catch (Exception ex) { logger.Warn(ex.Message); dDia = _RAM_CALCOLO.current_Sensor.i_current_DIA; }
                        // Clamps to 15–30, so 40 becomes 30 and 10 becomes 15.
                        if (dDia < 15) { dDia = 15; }
                        if (dDia > 30) { dDia = 30; }
                        nudDia.Value = dDia;
                        _RAM_CALCOLO.current_Sensor.i_current_DIA = dDia;

                        canUpdate = true;
                        break;
                    case "L-TIME":
                        IniParser m = new IniParser(PipeStatic.FILE_LOCAL_SETTINGS_DIR, true);
                        try
                        {
                            m.AddSetting("SETTINGS", "TIME", nudTime.Value.ToString());
                        }
                        catch (Exception ex)
                        {
                            logger.Warn(ex.Message);
                            // If reading the value fails, an empty TIME entry is written and still
                            // saved.
                            m.AddSetting("SETTINGS", "TIME", "");
                        }
                        m.SaveSettings();
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }       
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // This only requests cancellation. The worker has to check for it and stop on its own.
            if (m_oWorker.IsBusy)
            {
                // In questo momento, sono in esecuzione processi. Bisogna interromperli.
                this.m_oWorker.CancelAsync();
            }
        }

        private void btnLockSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // The compliance warning appears only when unlocking, that is, while the control
                // is still disabled.
                if (!nudTime.Enabled)
                {
                    FormDialogMessage dialogMessage = new FormDialogMessage(PipeFunction.GET_String("_WARNING: This setting affects the EN 54-20 compliancy!"), PipeEnum.AlertDialogType.ERROR);
                    dialogMessage.ShowDialog();
                }
                nudTime.Enabled = !nudTime.Enabled;
                // The icon follows the new state: unlock when editable, lock otherwise.
                btnLockSettings.BackgroundImage = nudTime.Enabled ? PipeStudio.Properties.Resources.button_UNLOCK : PipeStudio.Properties.Resources.button_LOCK;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        string GetBranchLengthSummary(T_PipeTree tree, int branchIndex)
        {
            try
            {
                // The branch is one of the root's children. A null tree, root or child array, or
                // an out-of-range index, yields a zero length.
                T_PipeNode branch = tree?.root?.next != null && branchIndex >= 0 && branchIndex < tree.root.next.Length ? tree.root.next[branchIndex] : null;
                if (branch == null)
                {
                    return FormatLengthValue(0);
                }

                double totalCompliance = tree.GET_TotalNodesLenght(branch, PipeEnum.TreeMeasureMode.Compliance);
                double totalReal = tree.GET_TotalNodesLenght(branch, PipeEnum.TreeMeasureMode.Real);

                // Gives "compliance (real)". For example, 12.5 and 10 give "12.50" and "10.00",
                // each followed by the unit.
                return FormatLengthValue(totalCompliance) + " (" + FormatLengthValue(totalReal) + ")";
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

            return FormatLengthValue(0);
        }

        string FormatLengthValue(double value)
        {
            // "N2" gives two decimals with group separators, so 1234.5 becomes "1,234.50" under
            // en-US.
            return value.ToString("N2", CultureInfo.CurrentCulture) + PipeStatic.MeUnit.PLEN;
        }

        protected override void Dispose(bool disposing)
        {
            // Child components are released only on explicit disposal, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
