/*
 * Hosts three pages in one fill panel: the sensor list, a lazily created designer and a lazily
 * created billing list, with a toolbar of tab and command buttons above them. The currentPage
 * field routes StructToForm and FormToStruct to whichever page is showing. A tab click saves that
 * page, switches panels with SwitchToPanel, then loads the new page. All command buttons share one
 * handler that dispatches on the button's Tag string, and the shot buttons reflect a folder on
 * disk named from FOLDER_SHOTS plus the solution id. Every method catches exceptions and only logs
 * their message, so failures never reach the caller.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PipeStudio
{
    public partial class ucImpianto : PipeUserControl
    {
        readonly Logger logger = LogManager.GetCurrentClassLogger();
        readonly RAM_Globale _RAM_GLOBALE = RAM_Globale.Instance;

        /// <summary>
        /// Page currently shown. Both StructToForm and FormToStruct switch on it, so it must match
        /// the visible panel.
        /// </summary>
        PipeEnum.UserControl currentPage;
        /// <summary>
        /// A new calculator or heater form is created on every click; these fields only hold the
        /// most recent one.
        /// </summary>
        FormCalcolo fCalc;
        FormPassiveHeater fHeater;
        /// <summary>
        /// Stays null until the designer page is first opened. Code that reaches it from other
        /// pages must allow for that.
        /// </summary>
        public ucDesigner ucPipeDesigner;

        ucBillingList ucBillingList;


        /// <summary>
        /// The starting page is only stored here; the panels are shown in the Load handler.
        /// </summary>
        public ucImpianto(PipeEnum.UserControl cp = PipeEnum.UserControl.ucImpianto)
        {
            try
            {
                InitializeComponent();
                currentPage = cp;

                // Tooltip texts are resolved through GET_String once, at construction.
                mttInfo.SetToolTip(btnCalc, PipeFunction.GET_String("_Flow calculator"));
                mttInfo.SetToolTip(btnTemp, PipeFunction.GET_String("_Passive Heater"));
                mttInfo.SetToolTip(btnBack, PipeFunction.GET_String("_Undo"));
                mttInfo.SetToolTip(btnForw, PipeFunction.GET_String("_Redo"));
                mttInfo.SetToolTip(btnPrint, PipeFunction.GET_String("_Print report"));
                mttInfo.SetToolTip(btnDrill, PipeFunction.GET_String("_Drill size"));
                mttInfo.SetToolTip(btnFolder, PipeFunction.GET_String("_Open folder"));
                mttInfo.SetToolTip(btnShot, PipeFunction.GET_String("_Take shot"));
                mttInfo.SetToolTip(btnDelete, PipeFunction.GET_String("_Delete shots"));
                mttInfo.SetToolTip(btnAdd, PipeFunction.GET_String("_Add Module"));
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }


        // eventi

        private void ucImpianto_Load(object sender, EventArgs e)
        {
            try
            {
                // Opening the starting page here also creates its child control if that page is
                // the designer or the billing list.
                SwitchToPanel(currentPage);

                // Translates every control inside the toolbar using the global dictionary.
                PipeFunction.SET_TraductionToControlList(PipeFunction.GET_AllControls(flpTitle), _RAM_GLOBALE.Dictionary);

                // The loading panel covers the control until setup finishes.
                pnlLoading.Visible = false;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Resets every tab to the unselected style and hides every page and command button first.
        /// Each case then turns on only its own set, so no button survives from the previous page.
        /// Unknown values fall into the default case and show the sensor list.
        /// </summary>
        public void SwitchToPanel(PipeEnum.UserControl cp = PipeEnum.UserControl.ucImpianto)
        {
            try
            {
                PipeGraphics.SetDefaultPrimaryButtonStyle(btnTabBilling);
                PipeGraphics.SetDefaultPrimaryButtonStyle(btnTabDesigner);
                PipeGraphics.SetDefaultPrimaryButtonStyle(btnTabList);

                currentPage = cp;
                #region DEFAULT
                pnlBilling.Visible = false;
                pnlDesigner.Visible = false;
                pnlList.Visible = false;
                pnlHome.Visible = false;
                btnPrint.Visible = false;
                btnDrill.Visible = false;
                btnCalc.Visible = false;
                btnTemp.Visible = false;
                btnBack.Visible = false;
                btnForw.Visible = false;
                btnShot.Visible = false;
                btnDelete.Visible = false;
                btnFolder.Visible = false;
                btnAdd.Visible = false;
                #endregion
                switch (cp)
                {
                    case PipeEnum.UserControl.ucBillingList:
                        // Created once and kept. Returning to this page reuses the same instance
                        // and its state.
                        if (ucBillingList == null)
                        {
                            ucBillingList = new ucBillingList();
                            ucBillingList.Dock = DockStyle.Fill;
                            pnlBilling.Controls.Add(ucBillingList);
                        }
                        PipeGraphics.SetDefaultSelectedButtonStyle(btnTabBilling);
                        pnlBilling.Visible = true;
                        btnPrint.Visible = true;
                        btnDrill.Visible = true;
                        btnAdd.Visible = true;
                        // Delete and open-folder buttons appear only when this solution's shot
                        // folder already exists.
                        btnDelete.Visible = Directory.Exists(PipeStatic.FOLDER_SHOTS + _RAM_GLOBALE.Solution.i_id);
                        btnFolder.Visible = Directory.Exists(PipeStatic.FOLDER_SHOTS + _RAM_GLOBALE.Solution.i_id);
                        break;
                    case PipeEnum.UserControl.ucDesigner:
                        if (ucPipeDesigner == null)
                        {
                            ucPipeDesigner = new ucDesigner();
                            ucPipeDesigner.Dock = DockStyle.Fill;
                            pnlDesigner.Controls.Add(ucPipeDesigner);
                            // The handler is attached only when the designer is created, so it is
                            // never subscribed twice. Designer updates pass a plan index on to
                            // RefreshDesignerView.
                            ucPipeDesigner.AggiornaInterfacciaDesigner += (s, plan_index, args) => { RefreshDesignerView(plan_index); };
                        }
                        PipeGraphics.SetDefaultSelectedButtonStyle(btnTabDesigner);
                        btnShot.Visible = true;
                        btnDelete.Visible = Directory.Exists(PipeStatic.FOLDER_SHOTS + _RAM_GLOBALE.Solution.i_id);
                        btnFolder.Visible = Directory.Exists(PipeStatic.FOLDER_SHOTS + _RAM_GLOBALE.Solution.i_id);

                        btnPrint.Visible = true;
                        pnlDesigner.Visible = true;
                        btnCalc.Visible = true;
                        btnTemp.Visible = true;
                        btnBack.Visible = true;
                        btnForw.Visible = true;
                        break;
                    case PipeEnum.UserControl.ucImpianto:
                    default:
                        PipeGraphics.SetDefaultSelectedButtonStyle(btnTabList);
                        pnlList.Visible = true;
                        break;
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Assumes SwitchToPanel has already created the child for currentPage; otherwise the call
        /// throws and is only logged. On the billing page the combo is filled before the page
        /// reloads its data.
        /// </summary>
        public override void StructToForm()
        {
            try
            {
                switch (currentPage)
                {
                    case PipeEnum.UserControl.ucBillingList:
                        ucBillingList.RiempiCombo();
                        ucBillingList.StructToForm();
                        break;
                    case PipeEnum.UserControl.ucDesigner:
                        ucPipeDesigner.StructToForm();
                        btnDelete.Visible = Directory.Exists(PipeStatic.FOLDER_SHOTS + _RAM_GLOBALE.Solution.i_id);
                        btnFolder.Visible = Directory.Exists(PipeStatic.FOLDER_SHOTS + _RAM_GLOBALE.Solution.i_id);
                        if (btnDelete.Visible)
                            btnDelete.Text = Directory.EnumerateFiles(PipeStatic.FOLDER_SHOTS + _RAM_GLOBALE.Solution.i_id).ToList().Count.ToString();

                        break;
                    case PipeEnum.UserControl.ucImpianto:
                    default:
                        RiempiSensorList();
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Pushes the visible page's edits back into the data. The sensor-list case collects values
        /// from each sensor item.
        /// </summary>
        public override void FormToStruct()
        {
            try
            {
                switch (currentPage)
                {
                    case PipeEnum.UserControl.ucBillingList:
                        ucBillingList.FormToStruct();
                        break;
                    case PipeEnum.UserControl.ucDesigner:
                        ucPipeDesigner.FormToStruct();
                        break;
                    case PipeEnum.UserControl.ucImpianto:
                    default:
                        ApplySettingsToSensors();
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch: one item per sensor of the solution, in order, then a
        /// single "new" item last. An empty sensor list leaves only the "new" item.
        /// </summary>
        void RiempiSensorList()
        {
            try
            {
                flpSensorList.Controls.Clear();

                foreach (R_Sensor item in _RAM_GLOBALE.Solution.Sensors)
                    flpSensorList.Controls.Add(new cfSensorItem(item));

                flpSensorList.Controls.Add(new cfSensorNewItem());
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        void ApplySettingsToSensors()
        {
            try
            {
                // The as-cast skips the trailing "new" item and any other control that is not a
                // sensor item.
                foreach (var el in flpSensorList.Controls)
                    (el as cfSensorItem)?.FormToStruct();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Adds up sensor counts and PVC pipe node counts over every tree of the floor at
        /// plan_index. An index outside r_Floor throws and is logged.
        /// </summary>
        void RefreshDesignerView(int plan_index)
        {
            try
            {
                int i_TotSens = 0;
                int i_TotNodi = 0;

                foreach (T_PipeTree PipeTree in _RAM_GLOBALE.Solution.Design.r_Floor[plan_index].r_Tree)
                {
                    i_TotSens += PipeTree.GET_Sensor_Number();
                    i_TotNodi += PipeTree.GET_Number_of(PipeEnum.NodeType.N_PVC_PIPE);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }


        // button
        private void btnComand_Click(object sender, EventArgs e)
        {
            try
            {
                // Wait cursor for the command's duration; it is set back to the arrow at the end
                // of the try block.
                Cursor = Cursors.WaitCursor;

                Button button = (Button)sender;
                // Runs before every command whenever the designer has been created.
                ucPipeDesigner?.SetInputDim();

                // Tag strings are the ones set on each button in the designer file. A tag with no
                // matching case does nothing.
                switch (button.Tag.ToString())
                {

                    case "_BACK":
                        if (currentPage == PipeEnum.UserControl.ucDesigner)
                        {
                            ucPipeDesigner.Back();
                        }
                        break;
                    case "_FORW":
                        if (currentPage == PipeEnum.UserControl.ucDesigner)
                        {
                            ucPipeDesigner.Forw();
                        }
                        break;
                    case "_CALC":
                        fCalc = new FormCalcolo();
                        fCalc.ShowDialog();
                        // Separate try so that a designer not yet created does not stop the
                        // calculator, which has already been shown and closed.
                        try
                        {
                            ucPipeDesigner.model1.StructToForm();
                        }
                        catch (Exception ex)
                        {
                            logger.Error(ex.Message);
                        }
                        break;
                    case "_TEMP":
                        fHeater = new FormPassiveHeater();
                        fHeater.ShowDialog();
                        break;
                    case "_SHOT":
                        // The shot button is visible only on the designer page, where
                        // ucPipeDesigner already exists. After the shot, the folder buttons and
                        // the file count are refreshed from disk.
                        ucPipeDesigner.Shot();
                        btnDelete.Visible = Directory.Exists(PipeStatic.FOLDER_SHOTS + _RAM_GLOBALE.Solution.i_id);
                        btnFolder.Visible = Directory.Exists(PipeStatic.FOLDER_SHOTS + _RAM_GLOBALE.Solution.i_id);
                        btnDelete.Text = Directory.EnumerateFiles(PipeStatic.FOLDER_SHOTS + _RAM_GLOBALE.Solution.i_id).ToList().Count.ToString();
                        break;
                    case "_PRINT":
                        // Print is visible only on the designer and billing pages, so any page
                        // that is not the designer means the billing list.
                        if (currentPage == PipeEnum.UserControl.ucDesigner)
                            ucPipeDesigner.Print();
                        else
                            ucBillingList.Print();
                        break;
                    case "_DRILL":
                        // Drill and Add are shown only on the billing page, which creates
                        // ucBillingList before they can be clicked.
                        ucBillingList.showHideStat();
                        break;
                    case "_DELETESHOT":
                        if (Directory.Exists(PipeStatic.FOLDER_SHOTS + _RAM_GLOBALE.Solution.i_id))
                        {
                            // Deletes the whole shot folder with its contents, then reloads the
                            // current page. On the designer page that hides the delete and folder
                            // buttons again.
                            Directory.Delete(PipeStatic.FOLDER_SHOTS + _RAM_GLOBALE.Solution.i_id, true);
                            StructToForm();
                        }
                        break;
                    case "_OPENFOLDER":
                        if (Directory.Exists(PipeStatic.FOLDER_SHOTS + _RAM_GLOBALE.Solution.i_id))
                        {
                            // Passes the folder path to Process.Start.
                            System.Diagnostics.Process.Start($"{PipeStatic.FOLDER_SHOTS + _RAM_GLOBALE.Solution.i_id}");
                        }
                        break;
                    case "_ADD":
                        ucBillingList.addForm();
                        break;
                }

                Cursor = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        void btnTab_Click(object sender, EventArgs e)
        {
            try
            {
                // The tab's Tag ("0", "2" or "3") is parsed as an integer and cast to the page
                // enum.
                PipeEnum.UserControl pageTo = (PipeEnum.UserControl)Convert.ToInt32(((Button)sender).Tag);
                // The current sensor is cleared before any page change.
                _RAM_GLOBALE.CurrentSensor = null;

                // Order matters: FormToStruct must run while currentPage still names the old page,
                // or the old page's edits would be lost. StructToForm must follow SwitchToPanel so
                // the new page's child exists.
                FormToStruct();
                SwitchToPanel(pageTo);
                StructToForm();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }


        /// <summary>
        /// Refreshes the designer model's view. If the designer was never created, the resulting
        /// exception is caught and logged.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                ucPipeDesigner.model1.StructToForm();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
    }
}
