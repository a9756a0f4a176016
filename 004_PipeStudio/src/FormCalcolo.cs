/*
 * Dialog for picking a sensor, editing its calculation options and the holes of its pipe tree, and
 * running a flow calculation on a BackgroundWorker. State is shared through the RAM_Calcolo and
 * RAM_Globale singletons: selecting a sensor loads its sensor record and tree into RAM_Calcolo,
 * builds one hole item control per hole, and snapshots the option values. The calculate button
 * checks the layout for missing end caps and open T nodes, locks the controls and starts the
 * worker. DoWork picks a PipeCalculator method from the chosen action, and the calculator's
 * Aggiorna event drives progress reports. On completion the result tree's statistics are copied
 * into the current tree and the form is refreshed. The canUpdate flag keeps change handlers from
 * writing the form back into the sensor while combos are filled in code or a run is active.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using NLog;
using System.Linq.Expressions;
using PipeStudio.Properties;
using System.Runtime.InteropServices;
using System.Globalization;
using static PipeStudio.PipeEnum;
using static PipeStudio.PipeStatic;

namespace PipeStudio
{
    public partial class FormCalcolo : Form
    {
        /// <summary>
        /// Worker that runs the calculator off the UI thread; its ProgressChanged and
        /// RunWorkerCompleted handlers run on the UI thread, so only those touch controls.
        /// </summary>
        public System.ComponentModel.BackgroundWorker m_oWorker;

        public delegate void EventHandlerUpdateHole(EventArgs args);
        public delegate void EventHandlerUpdateSensor(EventArgs args);

        /// <summary>
        /// Starting with an empty delegate means raising AggiornaHole never meets a null event,
        /// even before any hole item has subscribed.
        /// </summary>
        public event EventHandlerUpdateHole AggiornaHole = new EventHandlerUpdateHole(delegate (EventArgs a) { });
        public event EventHandlerUpdateSensor AggiornaSensor = new EventHandlerUpdateSensor(delegate (EventArgs a) { });

        private readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Snapshot of the editable option values of the selected sensor and both of its detectors,
        /// taken after a sensor is loaded and written back before another one is loaded.
        /// </summary>
        struct older_data
        {
            public int s_currentRPM;
            public int i_current_DIA;

            public bool[] s_enabled;
            public int[] s_mdetector;
            public int[] s_nomFlow;
            public HW_DetClass[] s_class;
        }

        /// <summary>
        /// Left at its default until StoreOlder first runs, so its RPM is 0, which RestoreOlder
        /// reads as "nothing stored".
        /// </summary>
        private older_data older;

        private readonly RAM_Calcolo _RAM_CALCOLO;
        private readonly RAM_Globale _RAM_GLOBALE;
        private readonly PipeCalculator calculator;
        private readonly R_Sensor preselectedSensor;

        private void m_oWorker_RunWorkerCompleted(object sender,
                                         RunWorkerCompletedEventArgs e)
        {

            try
            {
                // Covers a stop requested from btnCalc_Click, which sets continueRun to false; the
                // flag is set back to true here so the next run is not stopped at once.
                if (e.Cancelled || _RAM_CALCOLO.continueRun == false)
                {
                    // The user canceled the operation.
                    lblCurrentStatus.Text = PipeFunction.GET_String("_Calcolo interrotto");
                    lblMSG.Text = "";
                    _RAM_CALCOLO.continueRun = true;
                    canUpdate = true;
                }
                else if (e.Error == null)
                {
                    // The operation completed normally.
                    HW_DetClass[] last_state = new HW_DetClass[] { _RAM_CALCOLO.current_Sensor.i_detectors[0].s_class, _RAM_CALCOLO.current_Sensor.i_detectors[1].s_class };
                    // canUpdate is dropped for the write-back so control change handlers fired by
                    // it return early, then raised again for the refresh below.
                    canUpdate = false;
                    FormToStructHole();
                    canUpdate = true;

                    // calc_tree is null when DoWork caught an exception, in which case the
                    // statistics are not updated.
                    if (_RAM_CALCOLO.calc_tree != null)
                    {
                        _RAM_CALCOLO.current_Tree.SET_Statistics(_RAM_CALCOLO.calc_tree, last_state);
                    }

                    StructToFormSensor();
                    StructToFormHole();

                    lblMSG.Text = "";
                }

                // Runs for both a stop and a normal finish, putting the button back to its idle
                // image and unlocking the controls locked in btnCalc_Click.
                btnCalc.BackgroundImage = Resources.button_calc_gray;
                lsControlsRunning.ForEach(x => { x.Enabled = true; });


            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }

        }

        /// <summary>
        /// Gate read by the change handlers: while false they return without copying controls into
        /// the sensor.
        /// </summary>
        public bool canUpdate = false;
        /// <summary>
        /// Controls disabled for the length of a run and enabled again in
        /// m_oWorker_RunWorkerCompleted.
        /// </summary>
        public List<Control> lsControlsRunning = null;

        /// <summary>
        /// Counts calculator steps in the current run; reset to 0 in btnCalc_Click and increased in
        /// the calculator's Aggiorna handler.
        /// </summary>
        private int step_count = 0;
        private void m_oWorker_ProgressChanged(object sender,
                                      ProgressChangedEventArgs e)
        {
            try
            {
                if (_RAM_CALCOLO.continueRun == false)
                {
                    lblMSG.Text = PipeFunction.GET_String("_Interruzione");
                    lblCurrentStatus.Text = "...";
                }
                else
                {
                    int actual_rpm = _RAM_CALCOLO.current_Sensor.s_currentRPM;
                    // The label uses the step_count field rather than e.ProgressPercentage; since
                    // the field is increased after each report, the first report shows "1.<rpm>
                    // rpm".
                    lblCurrentStatus.Text = step_count.ToString() + "." + _RAM_CALCOLO.current_Sensor.s_currentRPM.ToString() + " rpm";
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void m_oWorker_DoWork(object sender,
                                 DoWorkEventArgs e)
        {
            try
            {
                // AUTO_EXCLUSIVE and AUTO_BALANCING share one branch; the result goes to
                // calc_tree, which the completion handler reads.
                switch (_RAM_CALCOLO.currentAction)
                {
                    case CalcType.MANUAL:
                        _RAM_CALCOLO.calc_tree = calculator.GET_FlowManual();
                        break;
                    case CalcType.AUTO_EXCLUSIVE:
                    case CalcType.AUTO_BALANCING:
                        // With no branch on detector 0 only detector 1 is calculated, and the
                        // reverse; with both branches present GET_FlowBest is used. If both are
                        // null the first test wins and detector 1 is passed.
                        if (_RAM_CALCOLO.current_Tree.root.next[0] == null)
                        {
                            _RAM_CALCOLO.calc_tree = calculator.GET_FlowBestSingle(1);
                        }
                        else if (_RAM_CALCOLO.current_Tree.root.next[1] == null)
                        {
                            _RAM_CALCOLO.calc_tree = calculator.GET_FlowBestSingle(0);
                        }
                        else
                        {
                            _RAM_CALCOLO.calc_tree = calculator.GET_FlowBest();
                        }
                        break;

                }
            }
            catch (Exception ex)
            {
                // Clearing calc_tree tells m_oWorker_RunWorkerCompleted to skip the statistics
                // update, because the exception is caught here and e.Error stays null.
                _RAM_CALCOLO.calc_tree = null;
                logger.Error(ex.Message);
            }
        }
        /// <summary>
        /// sensor, when given, fixes the dialog to that sensor; when null the user picks one from
        /// cbSensor.
        /// </summary>
        public FormCalcolo(R_Sensor sensor = null)
        {
            InitializeComponent();

            // The list starts from these controls; m_oWorker_RunWorkerCompleted enables every
            // control in it, so a control added here is also unlocked after each run.
            lsControlsRunning = new List<Control>() { pnlMain, cbSensor, cbAction, btnSave, btnOption, btnView, btnTableGrid };


            m_oWorker = new System.ComponentModel.BackgroundWorker();
            m_oWorker.DoWork +=
                new DoWorkEventHandler(m_oWorker_DoWork);
            m_oWorker.ProgressChanged +=
                new ProgressChangedEventHandler(m_oWorker_ProgressChanged);
            m_oWorker.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(m_oWorker_RunWorkerCompleted);
            m_oWorker.WorkerReportsProgress = true;
            m_oWorker.WorkerSupportsCancellation = true;

            canUpdate = false;

            preselectedSensor = sensor;

            //EXTENAL CALCULATOR
            calculator = new PipeCalculator();

            // Subscribed once here, so each calculator step raises ReportProgress once. A
            // CancelAsync is passed on to the calculator through continueRun, which it checks.
            calculator.Aggiorna += new PipeCalculator.EventHandlerUpdate((EventArgs args) =>
            {
                // A pending cancellation is turned into continueRun = false; once it is false, no
                // further progress is reported.
                if (m_oWorker.CancellationPending) _RAM_CALCOLO.continueRun = false;
                if (_RAM_CALCOLO.continueRun)
                {
                    m_oWorker.ReportProgress(step_count++);
                }
            });

            //STATIC CALL

            _RAM_CALCOLO = RAM_Calcolo.Instance;
            // These singletons are read by the handlers, which only run after construction, so
            // assigning them after the calculator subscription does not leave the lambda without
            // them.
            _RAM_GLOBALE = RAM_Globale.Instance;
        }

        private void FormCalcolo_Load(object sender, EventArgs e)
        {
            try
            {
                // Filling the combos sets SelectedIndex and fires their change handlers; with
                // canUpdate false those return at once.
                canUpdate = false;
                //Riempi combobox e datasource
                RiempiComboSensor();

                //set di traduzione
                PipeFunction.SET_TraductionToControlList(PipeFunction.GET_AllControls(pnlMain), _RAM_GLOBALE.Dictionary);
                PipeFunction.SET_TraductionToControlList(PipeFunction.GET_AllControls(pnlTop), _RAM_GLOBALE.Dictionary);

                PipeFunction.RiempiComboClass(cbD1class);
                PipeFunction.RiempiComboClass(cbD2class);
                RiempiComboAction();

                // The local settings file is opened, the TIME entry under SETTINGS is added with
                // DEFAULT_T_TIME, and the file is saved each time the form loads; a failing
                // AddSetting is only logged and saving still runs.
                IniParser iniLocal = new IniParser(FILE_LOCAL_SETTINGS_DIR, true);

                try
                {
                    iniLocal.AddSetting("SETTINGS", "TIME", PipeStatic.DEFAULT_T_TIME.ToString());
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                }

                iniLocal.SaveSettings();

                // Raised before the sensor is selected below so that the selection fires a full
                // cbSensor_SelectedIndexChanged.
                canUpdate = true;

                if (preselectedSensor != null)
                {
                    // The combo's values are texts (RiempiComboSensor), so the id is looked up as text.
                    cbSensor.SelectedValue = preselectedSensor.i_tree_id.ToString();
                    // The sensor combo is locked so a dialog opened for one sensor cannot be
                    // switched to another.
                    cbSensor.Enabled = false;

                }
                else
                {
                    // Row 0 is the "-- select --" placeholder, so a count above 1 means at least
                    // one real sensor and index 1 selects the first one.
                    if (cbSensor.Items.Count > 1)
                    {
                        cbSensor.SelectedIndex = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
        private void StoreOlder()
        {
            try
            {
                // A fresh snapshot each time; if reading the sensor throws, the catch leaves the
                // snapshot partly filled.
                older = new older_data();

                older.s_currentRPM = _RAM_CALCOLO.current_Sensor.s_currentRPM;
                older.i_current_DIA = _RAM_CALCOLO.current_Sensor.i_current_DIA;
                older.s_mdetector = new int[] { _RAM_CALCOLO.current_Sensor.i_detectors[0].s_mdetector, _RAM_CALCOLO.current_Sensor.i_detectors[1].s_mdetector };
                older.s_nomFlow = new int[] { _RAM_CALCOLO.current_Sensor.i_detectors[0].s_nomFlow, _RAM_CALCOLO.current_Sensor.i_detectors[1].s_nomFlow };
                older.s_enabled = new bool[] { _RAM_CALCOLO.current_Sensor.i_detectors[0].s_enabled, _RAM_CALCOLO.current_Sensor.i_detectors[1].s_enabled };
                older.s_class = new HW_DetClass[] { _RAM_CALCOLO.current_Sensor.i_detectors[0].s_class, _RAM_CALCOLO.current_Sensor.i_detectors[1].s_class };
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
        private void RestoreOlder()
        {
            try
            {
                // current_Sensor still refers to the sensor being left when
                // cbSensor_SelectedIndexChanged calls this, so its edits are reverted to the
                // stored values.
                if (_RAM_CALCOLO.current_Sensor == null)
                {
                    return;
                }

                // An RPM of 0 marks the default snapshot, e.g. on the first sensor selection after
                // the form opens, so nothing is written back.
                if (older.s_currentRPM == 0)
                {
                    return;
                }

                _RAM_CALCOLO.current_Sensor.s_currentRPM = older.s_currentRPM;
                _RAM_CALCOLO.current_Sensor.i_current_DIA = older.i_current_DIA;
                _RAM_CALCOLO.current_Sensor.i_detectors[0].s_mdetector = older.s_mdetector[0];
                _RAM_CALCOLO.current_Sensor.i_detectors[1].s_mdetector = older.s_mdetector[1];
                _RAM_CALCOLO.current_Sensor.i_detectors[0].s_nomFlow = older.s_nomFlow[0];
                _RAM_CALCOLO.current_Sensor.i_detectors[1].s_nomFlow = older.s_nomFlow[1];
                _RAM_CALCOLO.current_Sensor.i_detectors[0].s_enabled = older.s_enabled[0];
                _RAM_CALCOLO.current_Sensor.i_detectors[1].s_enabled = older.s_enabled[1];
                _RAM_CALCOLO.current_Sensor.i_detectors[0].s_class = older.s_class[0];
                _RAM_CALCOLO.current_Sensor.i_detectors[1].s_class = older.s_class[1];
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void RiempiComboSensor()
        {
            try
            {
                DataSet dsSource = new DataSet();
                dsSource.Tables.Add();
                DataColumn colInd = new DataColumn("Indice", System.Type.GetType("System.String"));
                DataColumn colLabel = new DataColumn("Label", System.Type.GetType("System.String"));
                dsSource.Tables[0].Columns.Add(colInd);
                dsSource.Tables[0].Columns.Add(colLabel);

                object[] row = new object[2];
                // Placeholder row with value "-1"; cbSensor_SelectedIndexChanged treats index 0 as
                // no sensor and never parses this value as a Guid.
                row[0] = "-1";
                row[1] = "-- " + PipeFunction.GET_String("_Seleziona") + " --";
                dsSource.Tables[0].Rows.Add(row);

                try
                {
                    foreach (R_Sensor elem in _RAM_GLOBALE.Solution.Sensors)
                    {
                        // Sensors with an empty tree id get no row, so every real row holds a
                        // value that parses as a Guid.
                        if (elem.i_tree_id != Guid.Empty)
                        {
                            var n = (T_SensorMachine)_RAM_GLOBALE.Solution.Design.GET_Node_By_ID(elem.i_tree_id, true);
                            row = new object[2];
                            // The Guid is stored as its text because the Indice column is typed
                            // String.
                            row[0] = elem.i_tree_id;
                            row[1] = elem.s_label;
                            dsSource.Tables[0].Rows.Add(row);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception stops the loop, so the sensors after the failing one are left
                    // out of the combo; it is logged at Debug only.
                    logger.Debug(ex.Message);
                }



                cbSensor.DataSource = dsSource.Tables[0];
                // Set while canUpdate is false during FormCalcolo_Load, so the change handler
                // returns without loading anything.
                cbSensor.SelectedIndex = 0;
                cbSensor.DisplayMember = "Label";
                cbSensor.ValueMember = "Indice";
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void RiempiComboAction()
        {
            try
            {
                DataSet dsSource = new DataSet();
                dsSource.Tables.Add();
                DataColumn colInd = new DataColumn("Indice", System.Type.GetType("System.String"));
                DataColumn colLabel = new DataColumn("Label", System.Type.GetType("System.String"));
                dsSource.Tables[0].Columns.Add(colInd);
                dsSource.Tables[0].Columns.Add(colLabel);

                object[] row = new object[2];


                try
                {
                    int i = 0;
                    // One row per CalcTypeString entry, its key stored as text in the String
                    // column; btnCalc_Click turns the selected text back into a CalcType with
                    // Enum.Parse.
                    foreach (KeyValuePair<CalcType, String> entry in PipeStatic.CalcTypeString)
                    {
                        row = new object[2];
                        row[0] = entry.Key;
                        row[1] = entry.Value;
                        dsSource.Tables[0].Rows.Add(row);
                        i++;
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex.Message);
                }


                cbAction.DataSource = dsSource.Tables[0];
                // Selects the first entry of CalcTypeString as the default action.
                cbAction.SelectedIndex = 0;
                cbAction.DisplayMember = "Label";
                cbAction.ValueMember = "Indice";
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void btnCalc_Click(object sender, EventArgs e)
        {
            try
            {
                // While a run is active the button acts as a stop; a Yes only sets continueRun to
                // false, which the calculator checks, and the completion handler then reports the
                // stop.
                if (m_oWorker.IsBusy == true)
                {
                    if (PipeFunction.MessageToUser("_Interrompere l'esecuzione?", "_Yes", "_No") == DialogResult.Yes)
                    {
                        _RAM_CALCOLO.continueRun = false;
                    }
                    return;
                }

                if (_RAM_CALCOLO.current_Tree == null)
                {
                    return;
                }

                // A run needs a closed layout, so nodes without an end cap are checked first and
                // open T nodes second.
                List<T_PipeNode> endCapList = _RAM_CALCOLO.current_Tree.GET_EmptyEndCap();

                if (endCapList.Count > 0)
                {
                    if (PipeFunction.MessageToUser("_Per calcolare il flusso è necessario completare il layout del impianto, mancano gli endcup.", "_Aggiungi", "_Cancel") == DialogResult.Yes)
                    {
                        // Each listed node gets a new N_END_CAP hole at its first output position
                        // and direction, hung on next[0].
                        foreach (T_PipeNode toFix in endCapList)
                        {
                            var vt = toFix.out_position[0];

                            T_Hole newHole = new T_Hole(vt, toFix.GET_NODE_DIRECTION(0), NodeType.N_END_CAP, 0);

                            toFix.next[0] = newHole;
                        }

                        canUpdate = true;
                        // Reloading the sensor rebuilds the hole lists so the added end caps show;
                        // the calculation itself is not started and the button must be pressed
                        // again.
                        cbSensor_SelectedIndexChanged(this, null);
                    }
                    return;
                }

                List<T_PipeNode> tList = _RAM_CALCOLO.current_Tree.GET_EmptyT();

                if (tList.Count > 0)
                {
                    FormDialogMessage frm = new FormDialogMessage(
                    PipeFunction.GET_String("_Per calcolare il flusso è necessario completare il layout del impianto, ci sono delle T aperte."), AlertDialogType.ASK);
                    frm.ShowDialog();

                    return;
                }

                lblMSG.Text = "Calcolo in corso...";

                lsControlsRunning.ForEach(x => { x.Enabled = false; });

                // Reset so the progress label counts this run's steps from zero.
                step_count = 0;

                //aggiorna stato del sensore  
                btnCalc.BackgroundImage = Resources.button_calc_stop;

                // canUpdate stays false for the whole run so that option changes cannot write the
                // form into the sensor while the worker reads it; it is raised again when the run
                // is stopped or completes.
                canUpdate = false;

                // Selection and current cell of both result grids are cleared before the run.
                dgResults1.ClearSelection();
                dgResults1.CurrentCell = null;
                dgResults2.ClearSelection();
                dgResults2.CurrentCell = null;


                // The action is set in RAM_Calcolo before the worker starts because DoWork reads
                // it from there.
                _RAM_CALCOLO.currentAction = (CalcType)Enum.Parse(typeof(CalcType), cbAction.SelectedValue.ToString());

                m_oWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                // A failure before RunWorkerAsync leaves the controls locked by this method
                // disabled; only the cursor and message are reset here.
                this.Cursor = Cursors.Default;
                lblMSG.Text = "";
            }
        }

        private void cbSensor_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (canUpdate == false)
                {
                    return;
                }

                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                // The option, calculate and save buttons are only usable when a real sensor, not
                // the placeholder row, is selected.
                btnOption.Enabled = cbSensor.SelectedIndex != 0;
                btnCalc.Enabled = cbSensor.SelectedIndex != 0;
                btnSave.Enabled = cbSensor.SelectedIndex != 0;

                dgResults1.Visible = true;

                // Both hole lists are emptied on every selection, including the placeholder,
                // before being rebuilt for the new sensor.
                flpHoleList1.Controls.Clear();
                flpHoleList2.Controls.Clear();

                if (cbSensor.SelectedIndex == 0)
                {
                    pnlOption.Visible = false;
                    dgResults1.Visible = false;

                    lblCurrentClass.Text = "";
                    lblOptSensor.Text = "";
                    lblCurrentStatus.Text = "";

                    this.Cursor = System.Windows.Forms.Cursors.Arrow;
                    return;
                }


                // Must run before current_Sensor is replaced, otherwise the snapshot of the
                // previous sensor would be written into the new one.
                RestoreOlder();


                _RAM_CALCOLO.current_Guid = Guid.Parse(cbSensor.SelectedValue.ToString());
                _RAM_CALCOLO.current_Sensor = _RAM_GLOBALE.GET_Sensor_by_GUID(_RAM_CALCOLO.current_Guid);
                _RAM_CALCOLO.current_Tree = _RAM_GLOBALE.Solution.Design.GET_Tree_By_ID(_RAM_CALCOLO.current_Guid);

                if (_RAM_CALCOLO.current_Sensor == null || _RAM_CALCOLO.current_Tree == null)
                {
                    return;
                }

                // Branch idS of the root belongs to detector idS; its holes go to flpHoleList1 for
                // detector 0 and flpHoleList2 otherwise.
                for (int idS = 0; idS < MAX_NUM_DETECTOR; idS++)
                {
                    if (_RAM_CALCOLO.current_Tree.root.next[idS] != null)
                    {
                        foreach (T_PipeNode n in _RAM_CALCOLO.current_Tree.GET_Node_Preorder_List(_RAM_CALCOLO.current_Tree.root.next[idS]))
                        {
                            try
                            {
                                if (n is T_Hole)
                                {
                                    T_Hole hole = (T_Hole)n;


                                    // The hole is passed by reference so the item control edits
                                    // the tree's own hole.
                                    cfHoleItem hil = new cfHoleItem(ref hole, idS);

                                    if (idS == 0)
                                    {
                                        flpHoleList1.Controls.Add(hil);
                                    }
                                    else
                                    {
                                        flpHoleList2.Controls.Add(hil);
                                    }

                                    // When a hole item asks for a refresh, only the sensor part of
                                    // the form is redrawn.
                                    hil.RefreshCalc += new cfHoleItem.EventHandlerRefreshCalc((EventArgs args) =>
                                    {

                                        StructToFormSensor();

                                    });

                                    // Lets the form push values back into each hole item when
                                    // AggiornaHole is raised.
                                    AggiornaHole += new EventHandlerUpdateHole((EventArgs args) =>
                                    {
                                        hil.StructToForm();
                                    });

                                }
                            }
                            catch (Exception ex)
                            {
                                // A failing hole is logged and skipped so the remaining holes of
                                // the branch still get items.
                                logger.Warn(ex.Message);
                            }
                        }
                    }
                }




                // epl is recalculated from the tree whenever a sensor is loaded;
                // FormToStructSensor recalculates it again after option edits.
                _RAM_CALCOLO.epl = _RAM_CALCOLO.current_Tree.GET_EndLine_List(null);



                // Filling cbCurve fires its change handler; with canUpdate false it does not copy
                // half-filled controls back into the sensor.
                canUpdate = false;
                PipeFunction.RiempiComboCurve(_RAM_CALCOLO.current_Sensor, cbCurve);
                canUpdate = true;
                StructToFormSensor();

                StructToFormHole();

                // Taken after the form shows the loaded values, so the snapshot holds the sensor
                // as it was on selection.
                StoreOlder();

                this.Cursor = System.Windows.Forms.Cursors.Arrow;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void btnOption_Click(object sender, EventArgs e)
        {
            try
            {
                // Toggles the options panel; it is also hidden when the placeholder row is
                // selected.
                pnlOption.Visible = !pnlOption.Visible;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void cbOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (canUpdate == false)
                {
                    return;
                }
                // Writes the controls into the sensor and holes, then reads them back so derived
                // values shown on the form follow the edit.
                FormToStructSensor();
                FormToStructHole();

                StructToFormSensor();
                StructToFormHole();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void FormToStructSensor()
        {
            try
            {
                R_Sensor s = _RAM_CALCOLO.current_Sensor;

                // Changing the RPM curve sets i_calc_status back to 0 for the sensor.
                if (s.s_currentRPM != Convert.ToInt32(cbCurve.SelectedValue))
                {
                    s.i_calc_status = 0;
                }

                // Fields are written one by one, so if a later conversion throws the earlier ones
                // keep their new values and the rest keep their old ones.
                s.s_currentRPM = Convert.ToInt32(cbCurve.SelectedValue);  //rpm
                s.i_current_DIA = System.Convert.ToInt32(nudDia.Value);
                s.i_detectors[0].s_class = (HW_DetClass)Enum.Parse(typeof(HW_DetClass), cbD1class.SelectedValue.ToString());
                s.i_detectors[1].s_class = (HW_DetClass)Enum.Parse(typeof(HW_DetClass), cbD2class.SelectedValue.ToString());
                // Parsed with the invariant culture, so "1013.25" gives 1013.25 whatever the
                // system's decimal separator is.
                s.i_Pa_pressure = System.Convert.ToDouble(txtHpa.Text, CultureInfo.InvariantCulture);//mbar
                // Convert.ToInt32 on text accepts only a whole number, e.g. "20"; "20.5" throws,
                // which skips everything after this line.
                s.i_T_temperature = Convert.ToInt32(txtTemp.Text);//Celsius

                _RAM_CALCOLO.epl = _RAM_CALCOLO.current_Tree.GET_EndLine_List(null);

                _RAM_CALCOLO.current_Sensor.i_current_DIA = s.i_current_DIA;

                // The tree keeps its own copy of each detector class, kept equal to the sensor's
                // detectors here.
                _RAM_CALCOLO.current_Tree.i_class[0] = s.i_detectors[0].s_class;
                _RAM_CALCOLO.current_Tree.i_class[1] = s.i_detectors[1].s_class;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
    }
}
