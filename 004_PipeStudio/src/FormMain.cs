/*
 * Hosts one page user control at a time inside panelMainDock. It swaps that page through
 * AggiungiControl and keeps the breadcrumb links and the read/write buttons in step with the page
 * type. Shared data lives in the RAM_Globale singleton: the current solution, the current sensor,
 * the cached pin and the language index. Before a page is replaced, handlers call FormToStruct to
 * push on-screen edits into that shared state; after a page is built or data changes, StructToForm
 * pulls the state back into the controls. Toolbar handlers open modal dialogs for solutions,
 * import/export, settings and device read/write, then rebuild the page, and closing asks to save
 * when there are unsaved changes.
 */
namespace PipeStudio
{
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Windows.Forms;

    /// <summary>
    /// Form start page.
    /// </summary>
    public sealed partial class FormMain : Form
    {
        /// <summary>
        /// Lazy with only a factory uses its thread-safe default mode, so the first access to
        /// Instance builds exactly one FormMain and later accesses return that same object.
        /// </summary>
        private static readonly Lazy<FormMain> lazy = new Lazy<FormMain>(() => new FormMain());

        /// <summary>
        /// Only the lazily created form is returned here; a FormMain made by calling the public
        /// constructor directly is a separate object that Instance never sees.
        /// </summary>
        public static FormMain Instance
        {
            get { return lazy.Value; }
        }

        /// <summary>
        /// GLOBAL OBJECT RAM
        /// </summary>
        private readonly RAM_Globale _RAM_GLOBALE = RAM_Globale.Instance;
        /// <summary>
        /// The handlers below log exception messages through this logger instead of rethrowing, so
        /// most failures leave the form running with only a log entry.
        /// </summary>
        private readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Kept as a field by the database export case of btnImport_Click; nothing else in this
        /// form reads it.
        /// </summary>
        private FormSelectSolutions formSelectSolutions;
        /// <summary>
        /// The page now docked in panelMainDock, or null until the first AggiungiControl call. Many
        /// handlers dereference it without a null check, so they rely on a page having been shown;
        /// FormMain_Shown shows one on its normal path.
        /// </summary>
        private PipeUserControl currentUC;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormMain"/> class.
        /// </summary>
        public FormMain()
        {
            // InitializeComponent has to run first because it creates mttInfo and the buttons. The
            // tooltip texts are translated only once, here, so a language change made later in
            // settings does not update them.
            InitializeComponent();
            this.mttInfo.SetToolTip(this.btnRead, PipeFunction.GET_String("_Read prog."));
            this.mttInfo.SetToolTip(this.btnWrite, PipeFunction.GET_String("_Write prog."));
            this.mttInfo.SetToolTip(this.btnSolution, PipeFunction.GET_String("_Manage solution"));
            this.mttInfo.SetToolTip(this.btnImport, PipeFunction.GET_String("_Import/Export"));
            this.mttInfo.SetToolTip(this.btnSettings, PipeFunction.GET_String("_Settings"));

        }

        /// <summary>
        /// Event Handler Form_Load: first of this Form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormMain_Load(object sender, EventArgs e)
        {
            try
            {
                // The title is rebuilt from the version constant, then RiempiTraduction fills the
                // translation data in the global store. Load fires before Shown, so translations
                // are ready when the first page is built; a failure is only logged and the form
                // still opens.
                Text = "FA Studio " + PipeStatic.SW_VERSION;
                this._RAM_GLOBALE.RiempiTraduction();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Event Handler Form_Shown: first of this Form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormMain_Shown(object sender, EventArgs e)
        {
            try
            {
                // When Startup returns false, a fresh solution with one default sensor is created,
                // and that call builds the plant page itself. Otherwise the plant page is shown
                // for whatever solution Startup left in the global state.
                if (!PipeFunction.Startup())
                {
                    this.CreateNewSolution();
                }
                else
                {
                    this.AggiungiControl(PipeEnum.UserControl.ucImpianto);
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void FormMain_Activated(object sender, EventArgs e)
        {
            try
            {
                // Activated fires every time the window regains focus, for example after a modal
                // dialog closes, and then clicks on the designer model are turned back on. Any
                // exception here is only logged as a warning.
                if (this.currentUC is ucImpianto && (this.currentUC as ucImpianto).ucPipeDesigner != null)
                {
                    (this.currentUC as ucImpianto).ucPipeDesigner.model1.disableClick = false;
                }
            }
            catch (Exception ex)
            {
                logger.Warn(ex.Message);
            }
        }

        /// <summary>
        /// Create a new solution
        /// </summary>
        public void CreateNewSolution(PipeEnum.NodeType type = PipeEnum.NodeType.N_SENSOR_FA100)
        {
            // The order matters: the solution is cleared first, then exactly one sensor of the
            // requested type is added (N_SENSOR_FA100 by default). Only after that is the plant
            // page built, so its StructToForm sees the new data, and CalculateJSONStart(true) runs
            // last.
            this._RAM_GLOBALE.SET_CleanSolution();
            this._RAM_GLOBALE.Solution.Sensors.Add(new R_Sensor(type));
            this.AggiungiControl(PipeEnum.UserControl.ucImpianto);
            PipeFunction.CalculateJSONStart(true);
        }

        /// <summary>
        /// Add and Delete a control on this form. and refresh BreadCrumbs
        /// </summary>
        /// <param name="control"></param>
        public void AggiungiControl(PipeEnum.UserControl control)
        {
            // The old page is disposed before the new one is created; the Controls.Clear further
            // down then detaches it from the dock panel.
            if (this.currentUC != null)
            {
                this.currentUC.Dispose();
            }

            this.flpBreadcrumb.Enabled = true;

            PipeUserControl userControl = null;

            // Read and write start enabled with their active images. Only the ucImpianto case
            // below turns them off again with the disabled images, so on the plant page the device
            // buttons do nothing.
            this.btnRead.Enabled = true;
            this.btnWrite.Enabled = true;
            this.btnRead.BackgroundImage = Properties.Resources.button_read;
            this.btnWrite.BackgroundImage = Properties.Resources.button_write;

            // A UserControl value not handled in this switch leaves userControl null, and the Dock
            // assignment below then throws a NullReferenceException.
            switch (control)
            {
                case PipeEnum.UserControl.ucFA100:
                    {
                        userControl = new ucSensor();
                        break;
                    }
                // The plant page is the only case that disables the device buttons.
                case PipeEnum.UserControl.ucImpianto:
                    {
                        this.btnRead.Enabled = false;
                        this.btnWrite.Enabled = false;
                        this.btnRead.BackgroundImage = Properties.Resources.button_read_disabled;
                        this.btnWrite.BackgroundImage = Properties.Resources.button_write_disabled;
                        userControl = new ucImpianto(PipeEnum.UserControl.ucImpianto);
                        break;
                    }
                // The designer and billing-list pages reuse ucImpianto and pass the requested
                // mode, so currentUC.TYPE tells them apart later.
                case PipeEnum.UserControl.ucDesigner:
                    {
                        userControl = new ucImpianto(control);
                        break;
                    }
                case PipeEnum.UserControl.ucBillingList:
                    {
                        userControl = new ucImpianto(control);
                        break;
                    }
            }

            // currentUC is replaced before the breadcrumbs are rebuilt and before the page is
            // filled, so later handlers always act on this new page.
            currentUC = userControl;

            // Clearing the panel drops the disposed page. The two GC calls then force a full
            // collection and wait for pending finalizers before the new page is added.
            this.panelMainDock.Controls.Clear();
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // For ucFA100 the breadcrumb reads CurrentSensor.s_label, so a current sensor must
            // already be set before the sensor page is requested.
            this.ReloadBreadcrumbs(control);

            userControl.Dock = DockStyle.Fill;
            userControl.Refresh();
            this.panelMainDock.Controls.Add(userControl);
            // StructToForm runs after the page is in the panel and fills its controls from the
            // global solution.
            currentUC.StructToForm();

        }

        /// <summary>
        /// Only the plant and sensor pages are refilled from the shared state; designer and
        /// billing-list pages are left as they are.
        /// </summary>
        public void ReloadControl()
        {
            switch (this.currentUC.TYPE)
            {
                case PipeEnum.UserControl.ucImpianto:
                    this.currentUC.StructToForm();
                    break;
                case PipeEnum.UserControl.ucFA100:
                    this.currentUC.StructToForm();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Add Breadcrumbs of the page
        /// </summary>
        public void ReloadBreadcrumbs(PipeEnum.UserControl control)
        {
            // The plant link always shows the current solution label. The loop then hides every
            // breadcrumb and clears its visited state. button1 also sits in this panel, so its
            // cast to LinkLabel throws; that exception is logged as a warning on every call and
            // button1 keeps its visibility.
            this.linkImpianto.Text = this._RAM_GLOBALE.Solution.i_label;
            foreach (Control item in this.flpBreadcrumb.Controls)
            {
                try
                {
                    LinkLabel element = (LinkLabel)item;
                    element.Visible = false;
                    element.LinkVisited = false;
                }
                catch (Exception ex)
                {
                    logger.Warn(ex.Message);
                }
            }

            // The visited colour marks the current page. For the sensor page both links are shown
            // and the sensor link is marked visited. Every other page, for example ucDesigner,
            // shows only the plant link, marked visited.
            if (control == PipeEnum.UserControl.ucFA100)
            {
                this.linkSensore.LinkVisited = true;
                this.linkImpianto.Visible = true;
                this.linkSensore.Visible = true;
                this.linkSensore.Text = this._RAM_GLOBALE.CurrentSensor.s_label;
            }
            else
            {
                this.linkImpianto.Visible = true;
                this.linkImpianto.LinkVisited = true;
            }

        }

        /// <summary>
        /// Natigate to the page
        /// </summary>
        public void NavigateBreadcrumbs(string page = "_IMPIANTO")
        {
            // The page strings are the controls' Tag values: "_SENSORE" opens the sensor page, and
            // any other value, including the default "_IMPIANTO", opens the plant page.
            switch (page)
            {
                case "_SENSORE":
                    this.AggiungiControl(PipeEnum.UserControl.ucFA100);
                    break;
                default:
                    this.AggiungiControl(PipeEnum.UserControl.ucImpianto);
                    break;
            }
        }

        /// <summary>
        /// Event Handler: breadcrumb click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // FormToStruct runs before navigating because AggiungiControl disposes the current
            // page; without this step its unsaved edits would be lost.
            string page = ((LinkLabel)sender).Tag.ToString();
            this.currentUC.FormToStruct();
            this.NavigateBreadcrumbs(page);
        }

        /// <summary>
        /// Event Handler: btnSolution.Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSolution_Click(object sender, EventArgs e)
        {
            // The solution dialog reports its choice through the action string; any result other
            // than OK ends the handler. The PipeConn is built up front for the overwrite check in
            // checkOverwriting.
            FormDialogSolution fds = new FormDialogSolution();
            if (fds.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            PipeConn pc = new PipeConn();
            DialogResult tmpResult;

            switch (fds.action)
            {
                case "_new":
                    // With unsaved changes, Yes runs the save flow and returns without creating a
                    // new solution, and Cancel aborts. Any other result falls through and discards
                    // the current solution.
                    if (PipeFunction.NeedToBeSaved())
                    {
                        tmpResult = PipeFunction.MessageToUser("_Save current solution before new?", "_Yes", "_No");
                        if (tmpResult == DialogResult.Yes)
                        {
                            this.checkOverwriting(pc);
                            return;
                        }
                        else if (tmpResult == DialogResult.Cancel)
                        {
                            return;
                        }
                    }

                    // CreateNewSolution already shows the plant page, so the next two calls build
                    // the page and breadcrumbs a second time.
                    this.CreateNewSolution();
                    this.AggiungiControl(PipeEnum.UserControl.ucImpianto);
                    this.ReloadBreadcrumbs(PipeEnum.UserControl.ucImpianto);

                    break;

                case "_savenew":
                    // The page is pushed into the struct first so FormSolution stores the values
                    // on screen. The page and breadcrumbs are then reloaded so a new solution
                    // label appears.
                    currentUC.FormToStruct();
                    FormSolution fsSavenew = new FormSolution(fds.action);
                    fsSavenew.ShowDialog();
                    this.ReloadControl();
                    this.ReloadBreadcrumbs(this.currentUC.TYPE);

                    break;

                case "_save":
                    currentUC.FormToStruct();
                    this.checkOverwriting(pc);
                    break;

                case "_open":
                    // Here only Yes is handled specially: it saves and returns. Cancel and No both
                    // go on to the open dialog. The plant page is rebuilt afterwards, whatever the
                    // open dialog returned.
                    if (PipeFunction.NeedToBeSaved())
                    {
                        tmpResult = PipeFunction.MessageToUser("_Save current solution before open?", "_Yes", "_No");
                        if (tmpResult == DialogResult.Yes)
                        {
                            this.checkOverwriting(pc);
                            return;
                        }
                    }

                    FormSolution fsOpen = new FormSolution(fds.action);
                    fsOpen.ShowDialog();
                    this.AggiungiControl(PipeEnum.UserControl.ucImpianto);
                    this.ReloadBreadcrumbs(PipeEnum.UserControl.ucImpianto);
                    break;
            }
        }

        /// <summary>
        /// Scans the saved solutions and compares the first column, parsed as a Guid, with the
        /// current solution id; a value that is not a Guid makes Guid.Parse throw. On a match, No
        /// saves under a new identity through "_savenew" and returns, Cancel returns without
        /// saving, and Yes lets the loop continue. When no row leads to a return, a plain "_save"
        /// runs, followed by a page and breadcrumb reload.
        /// </summary>
        private void checkOverwriting(PipeConn pc)
        {
            foreach (DataRow item in pc.GET_SolutionList().Tables[0].Rows)
            {
                if (Guid.Parse(item[0].ToString()) == RAM_Globale.Instance.Solution.i_id)
                {
                    DialogResult res = PipeFunction.MessageToUser("_Overwrite solution?", "_Yes", "_No");
                    if (res == DialogResult.No)
                    {
                        FormSolution savenew = new FormSolution("_savenew");
                        savenew.ShowDialog();
                        this.ReloadControl();
                        this.ReloadBreadcrumbs(this.currentUC.TYPE);
                        return;
                    }

                    if (res == DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }

            FormSolution save = new FormSolution("_save");
            save.ShowDialog();
            this.ReloadControl();
            this.ReloadBreadcrumbs(this.currentUC.TYPE);

        }

        /// <summary>
        /// Event Handler: Write button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWrite_Click(object sender, EventArgs e)
        {
            try
            {
                // A false ping shows the error dialog and stops the write. An exception thrown by
                // the ping is only logged, and the write then goes ahead.
                Cursor.Current = Cursors.WaitCursor;

                try
                {
                    if (this._RAM_GLOBALE.CurrentSensor.GET_Ping() == false)
                    {
                        FormDialogMessage alert = new FormDialogMessage(PipeFunction.GET_String("_Dispositivo Non scritto"), PipeEnum.AlertDialogType.ERROR);
                        alert.ShowDialog();
                        return;
                    }
                }
                catch (Exception ex)
                {
                    logger.Warn(ex.Message);
                }

                Cursor.Current = Cursors.WaitCursor;

                // Only the sensor page writes to a device; on every other page the click ends
                // after the ping check.
                switch (this.currentUC.TYPE)
                {
                    case PipeEnum.UserControl.ucImpianto:
                        break;
                    case PipeEnum.UserControl.ucFA100:
                        // The on-screen values are pushed into the sensor struct first, so the
                        // device receives what the user sees.
                        this.currentUC.FormToStruct();

                        string pin = this._RAM_GLOBALE.i_pin;

                        // The cached pin is tried first. If it fails validation the user is asked
                        // for one, and the entered value gets the prefix shown before it is used.
                        // That pin is not validated again before the write.
                        if (this._RAM_GLOBALE.CurrentSensor.GET_PIN_VALIDATION(pin) == false)
                        {
                            FormDialogPin fdp = new FormDialogPin("_Inserisci Pin");
                            fdp.ShowDialog();

                            pin = "1" + fdp.return_pin.ToString();
                        }

                        // Only a successful write stores the pin in i_pin, so the next write or
                        // read can skip the pin prompt while that pin still validates.
                        if (this._RAM_GLOBALE.CurrentSensor.SET_WriteSensor(pin) == true)
                        {
                            FormDialogMessage alert = new FormDialogMessage(PipeFunction.GET_String("_Scrittura riuscita"), PipeEnum.AlertDialogType.VERIFIED);
                            // The page is refilled before the success alert, so the written values
                            // are visible behind it.
                            this.currentUC.StructToForm();
                            alert.ShowDialog();
                            this._RAM_GLOBALE.i_pin = pin;
                        }
                        else
                        {
                            FormDialogMessage alert = new FormDialogMessage(PipeFunction.GET_String("_Dispositivo Non scritto"), PipeEnum.AlertDialogType.ERROR);
                            alert.ShowDialog();
                        }
                        break;
                    case PipeEnum.UserControl.ucDesigner:
                        break;
                    case PipeEnum.UserControl.ucBillingList:
                        break;
                    default:
                        break;
                }
            }
            finally
            {
                // The finally block restores the cursor even on the early return after a failed
                // ping.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Event Handler: Read button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRead_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Reading works only on the sensor page; on any other page the click does nothing
                // but change the cursor. The pin handling is the same as in btnWrite_Click.
                if (this.currentUC.TYPE == PipeEnum.UserControl.ucFA100)
                {
                    string pin = this._RAM_GLOBALE.i_pin;

                    if (this._RAM_GLOBALE.CurrentSensor.GET_PIN_VALIDATION(pin) == false)
                    {
                        FormDialogPin fdp = new FormDialogPin("_Inserisci Pin");
                        fdp.ShowDialog();

                        pin = "1" + fdp.return_pin.ToString();
                    }

                    Cursor.Current = Cursors.WaitCursor;

                    // A successful read fills the current sensor from the device; StructToForm
                    // then shows those values and the pin is cached for reuse.
                    if (this._RAM_GLOBALE.CurrentSensor.GET_ReadSensore(pin) == true)
                    {
                        FormDialogMessage alert = new FormDialogMessage(PipeFunction.GET_String("_Lettura riuscita"), PipeEnum.AlertDialogType.VERIFIED);
                        this.currentUC.StructToForm();
                        alert.ShowDialog();
                        this._RAM_GLOBALE.i_pin = pin;
                    }
                    else
                    {
                        FormDialogMessage alert = new FormDialogMessage(PipeFunction.GET_String("_Lettura Fallita"), PipeEnum.AlertDialogType.ERROR);
                        alert.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error($"An error occurred during the operation: {ex.Message}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            // The page is saved into the struct before the dialog because the rebuild below
            // disposes it. Translations are reloaded after the dialog in case settings changed
            // them, and the handler always ends on the plant page, even when started from the
            // sensor page.
            FormSettings settingsForm = new FormSettings();
            this.currentUC.FormToStruct();
            settingsForm.ShowDialog();
            this._RAM_GLOBALE.RiempiTraduction();
            this.AggiungiControl(PipeEnum.UserControl.ucImpianto);
        }

        /// <summary>
        /// Event Handler: btnImport.Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                FormDialogImport fdi = new FormDialogImport();

                // The import dialog's action string selects the branch. When the dialog is not
                // confirmed with OK, nothing runs and the page is not rebuilt.
                if (fdi.ShowDialog() == DialogResult.OK)
                {
                    switch (fdi.action)
                    {
                        case "_import":

                            // Before importing, the chosen file is opened and closed once, so that
                            // it can be read. The single-solution import passes true as the second
                            // argument, and the database import below passes false; the message
                            // shown depends on the returned bool.
                            this.fdImport.Filter = "TalmenexPipeStudio file (*.ips)|*.ips";
                            this.fdImport.FilterIndex = 2;
                            this.fdImport.RestoreDirectory = true;

                            if (this.fdImport.ShowDialog() == DialogResult.OK)
                            {
                                System.IO.Stream test = this.fdImport.OpenFile();
                                if (test != null)
                                {
                                    test.Close();
                                    bool imported = PipeFunction.ImportSolution(this.fdImport.FileName, true, false);
                                    PipeFunction.MessageToUser(imported ? "_Solution imported successfully!" : "_Import failed!", "_Ok", "");
                                }
                            }

                            break;
                        case "_export":

                            this.fdExport.Filter = "TalmenexPipeStudio file (*.ips)|*.ips";
                            this.fdExport.FilterIndex = 2;
                            this.fdExport.RestoreDirectory = true;

                            if (this.fdExport.ShowDialog() == DialogResult.OK)
                            {
                                // An existing file is deleted first, so ExportSolution always
                                // starts from a new file at the chosen path.
                                if (System.IO.File.Exists(this.fdExport.FileName))
                                {
                                    System.IO.File.Delete(this.fdExport.FileName);
                                }

                                PipeFunction.ExportSolution(this.fdExport.FileName, true, null);
                                PipeFunction.MessageToUser("_Solution exported successfully", "_Ok", "");
                            }

                            break;
                        case "_importDB":

                            this.fdImport.Filter = "TalmenexPipeStudio file (*.ips)|*.ips";
                            this.fdImport.FilterIndex = 2;
                            this.fdImport.RestoreDirectory = true;

                            if (this.fdImport.ShowDialog() == DialogResult.OK)
                            {
                                System.IO.Stream test = this.fdImport.OpenFile();
                                if (test != null)
                                {
                                    test.Close();
                                    bool imported = PipeFunction.ImportSolution(this.fdImport.FileName, false, false);
                                    PipeFunction.MessageToUser(imported ? "_Solutions imported successfully" : "_Import failed!", "_Ok", "");
                                }
                            }


                            break;
                        case "_exportDB":

                            PipeConn pc = new PipeConn();

                            // With no saved solutions the handler returns at once: finally still
                            // resets the cursor, but the page rebuild below is skipped. Otherwise
                            // the success message appears once the selection dialog closes.
                            if (pc.GET_SolutionList().Tables[0].Rows.Count == 0)
                            {
                                PipeFunction.MessageToUser("_No saved solutions to export!", "_Ok", "");
                                return;
                            }

                            this.formSelectSolutions = new FormSelectSolutions("ExportDB", null);
                            this.formSelectSolutions.ShowDialog();
                            PipeFunction.MessageToUser("_Solutions exported successfully", "_Ok", "");

                            break;
                        default:

                            break;
                    }

                    // After any confirmed action the plant page is rebuilt. AggiungiControl
                    // already reloads the breadcrumbs and calls StructToForm, so the two calls
                    // after it repeat that work.
                    this.AggiungiControl(PipeEnum.UserControl.ucImpianto);
                    this.ReloadBreadcrumbs(PipeEnum.UserControl.ucImpianto);
                    this.ReloadControl();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Event Handler: link_LinkClicked tramite button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void link_LinkClicked(object sender, EventArgs e)
        {
            // This overload serves btnIndietro, whose Click passes plain EventArgs. Its Tag is
            // "_IMPIANTO", so the back button always saves the current page and returns to the
            // plant page.
            string page = ((Button)sender).Tag.ToString();
            this.currentUC.FormToStruct();
            this.NavigateBreadcrumbs(page);
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only unsaved changes trigger the prompt. Yes runs the save dialog and lets the close
            // continue, Cancel sets e.Cancel so the window stays open, and any other answer closes
            // without saving.
            if (PipeFunction.NeedToBeSaved())
            {
                DialogResult res = PipeFunction.MessageToUser("_Save before closing?", "_Yes", "_No");
                if (res == DialogResult.Yes)
                {
                    FormSolution save = new FormSolution("_save");
                    save.ShowDialog();
                    return; // Se scelgo ok mi salvo e se voglio mi esco
                }
                else if (res == DialogResult.Cancel)
                {
                    e.Cancel = true;    // Se scelgo annulla non mi esco
                    return;
                }

                // se scelgo no continuo e mi esce sicuro
            }
        }

        /// <summary>
        /// Handles the small info button at the start of the breadcrumb panel, which
        /// ReloadBreadcrumbs leaves visible.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // The help file is chosen by the current language index, which must be a valid index
            // into Help_file. A missing manual (or no program to open it) is logged.
            try
            {
                Process.Start(PipeStatic.Help_file[RAM_Globale.Instance.i_language]);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
    }
}
