/*
 * Hosts the pages for one sensor and switches between them. On Load it reads the current sensor
 * and its pipe tree from the RAM_Globale singleton, then builds one child control per page and
 * docks each into its own panel under pnlFill. Title buttons carry page or command strings in
 * their Tag; btnTab_Click passes page tags to SwitchToPanel, which saves the page being left,
 * shows the new panel and its button group, and reloads it. StructToForm and FormToStruct pass the
 * data exchange on to the front, detector, I/O and diagnostics children. btnComand_Click opens
 * other views, reads the tube layout from the device behind a PIN check, or opens the flow
 * calculator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NLog;

namespace PipeStudio
{
    public partial class ucSensor : PipeUserControl
    {
        private readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Tag string of the page now shown, such as "_FRONT" or "_IO"; SwitchToPanel compares
        /// against it and uses it to pick which child to save.
        /// </summary>
        private string currentPage;
        /// <summary>
        /// Assigned in Load, so any method that reads it before Load has run throws, and that throw
        /// ends up in its catch-and-log block.
        /// </summary>
        private RAM_Globale _RAM_GLOBALE;
        private R_Sensor current_sensor;
        /// <summary>
        /// Null when the design has no tree with the sensor's i_tree_id; StructToForm uses that to
        /// disable the designer, billing and calculator buttons.
        /// </summary>
        private T_PipeTree current_tree;


        private ucRealTime ucRealTime;
        private ucDetectors ucDetector;
        private ucLoggerNew ucLogger;
        private ucIO ucIO;
        private ucDiagnostica ucDia;
        private ucFA100 ucFA100;
        private ucEvents ucLogEvents;
        private ucDisplay uclDisplay;

        /// <summary>
        /// A new calculator form replaces this reference on each "_CALC" command.
        /// </summary>
        private FormCalcolo fCalc;

        /// <summary>
        /// currentPage starts at "_FRONT" before Load, which makes Load's own SwitchToPanel call
        /// return at its first check.
        /// </summary>
        public ucSensor()
        {
            InitializeComponent();

            currentPage = "_FRONT";
            TYPE = PipeEnum.UserControl.ucFA100;

            // Tooltip texts come from PipeFunction.GET_String keyed by underscore-prefixed
            // strings, the same style the designer uses for button texts.
            mttInfo.SetToolTip(btnCalc, PipeFunction.GET_String("_Flow calculator"));
            mttInfo.SetToolTip(btnPrint, PipeFunction.GET_String("_DESIGNER"));
            mttInfo.SetToolTip(btnBill, PipeFunction.GET_String("_Goto billing list"));
            mttInfo.SetToolTip(btnCheckConnection, PipeFunction.GET_String("_Set connection"));
            mttInfo.SetToolTip(btnReadLayout, PipeFunction.GET_String("_Read tube layout from the device"));
            mttInfo.SetToolTip(btnRealTime,PipeFunction.GET_String("_Detector realtime"));
            mttInfo.SetToolTip(btnScreen, PipeFunction.GET_String("_Screen realtime"));
            mttInfo.SetToolTip(btnDia,PipeFunction.GET_String("_Board diagnostic"));
            mttInfo.SetToolTip(btnLogger, PipeFunction.GET_String("_Detector logger"));
            mttInfo.SetToolTip(btnTablet,PipeFunction.GET_String("_Events log"));

        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The null-conditional calls cover a handle destroyed before Load created these
            // children.
            ucDetector?.Dispose();
            ucLogger?.Dispose();
            ucIO?.Dispose();
            ucRealTime?.Dispose();
            ucDia?.Dispose();
            ucFA100?.Dispose();
			
            base.OnHandleDestroyed(e);
        }

        #region EVENTS

        private void ucFA100_Load(object sender, EventArgs e)
        {
            // Children are created here and not in the constructor because they need the current
            // sensor from RAM_Globale.
            _RAM_GLOBALE = RAM_Globale.Instance;
            // Passes every control found under pnlFill, together with the global Dictionary, to
            // SET_TraductionToControlList before the children are added.
            PipeFunction.SET_TraductionToControlList(PipeFunction.GET_AllControls(this.pnlFill), _RAM_GLOBALE.Dictionary);
            current_sensor = _RAM_GLOBALE.CurrentSensor;
            // The second argument is false; the result may be null, and StructToForm repeats this
            // lookup on each refresh.
            current_tree = _RAM_GLOBALE.Solution.Design.GET_Tree_By_ID(current_sensor.i_tree_id, false);

            // Every page control except ucDisplay is built on the same sensor object; ucDetectors
            // also gets the tree.
            ucDetector = new ucDetectors(current_sensor, current_tree)
            {
                Dock = DockStyle.Fill,
            };
            pnlDetector.Controls.Add(ucDetector);

            ucLogger = new ucLoggerNew(current_sensor)
            {
                Dock = DockStyle.Fill,
            };
            pnlLogger.Controls.Add(ucLogger);

            ucIO = new ucIO(current_sensor)
            {
                Dock = DockStyle.Fill,
            };
            pnlIO.Controls.Add(ucIO);

            ucDia = new ucDiagnostica(current_sensor)
            {
                Dock = DockStyle.Fill,
            };
            pnlDia.Controls.Add(ucDia);

            ucRealTime = new ucRealTime(current_sensor)
            {
                Dock = DockStyle.Fill,
            };
            pnlRealTime.Controls.Add(ucRealTime);

            ucFA100 = new ucFA100(current_sensor)
            {
                Dock = DockStyle.Fill,
            };
            pnlFront.Controls.Add(ucFA100);

            ucLogEvents = new ucEvents(current_sensor)
            {
                Dock = DockStyle.Fill
            };
            pnlEvents.Controls.Add(ucLogEvents);

            uclDisplay = new ucDisplay()
            {
                Dock = DockStyle.Fill,
            };
            pnlDisplay.Controls.Add(uclDisplay);

            // currentPage is still "_FRONT" here, so this returns early and the initial view is
            // the designer layout, where pnlFront, added first to pnlFill, lies on top of the
            // other Fill-docked panels.
            SwitchToPanel(currentPage);
        }

        public override void StructToForm()
        {
            try
            {
                // The tree is looked up again because the layout read or the calculator can change
                // it after Load.
                current_tree = _RAM_GLOBALE.Solution.Design.GET_Tree_By_ID(current_sensor.i_tree_id, false);

                btnPrint.Enabled = current_tree != null;
                btnCalc.Enabled = current_tree != null;
                btnBill.Enabled = current_tree != null;
                // The unread warning shows whenever the sensor's i_is_read flag is false.
                pnlUnread.Visible = !current_sensor.i_is_read;

                // One try covers all four children, so a throw in ucFA100 skips the other three
                // refreshes and only the message is logged.
                ucFA100.StructToForm();
                ucDetector.StructToForm();
                ucIO.StructToForm();
                ucDia.StructToForm();
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

        /// <summary>
        /// This writes the front, detector, I/O and diagnostics pages back into the sensor. Like StructToForm,
        /// it logs only the message and stops at the first failure.
        /// </summary>
        public override void FormToStruct()
        {
            try
            {
                ucFA100.FormToStruct();
                ucDetector.FormToStruct();
                ucIO.FormToStruct();
                ucDia.FormToStruct();
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }

        public void SwitchToPanel(string page = "_FRONT")
        {
            try
            {
                // Reselecting the page already shown does nothing, so nothing is saved or
                // reloaded.
                if (currentPage != null && currentPage == page)
                {
                    return;
                }

                // Every title button goes back to the primary style first; the switch below
                // restyles only the selected one.
                PipeGraphics.SetDefaultPrimaryButtonStyle(btnFrontTab);
                PipeGraphics.SetDefaultPrimaryButtonStyle(btnDiagnostics);
                PipeGraphics.SetDefaultPrimaryButtonStyle(btnDetector);
                PipeGraphics.SetDefaultPrimaryButtonStyle(btnIO);
                PipeGraphics.SetDefaultPrimaryButtonStyle(btnDia);
                PipeGraphics.SetDefaultPrimaryButtonStyle(btnRealTime);
                PipeGraphics.SetDefaultPrimaryButtonStyle(btnScreen);
                PipeGraphics.SetDefaultPrimaryButtonStyle(btnLogger);
                PipeGraphics.SetDefaultPrimaryButtonStyle(btnTablet);
                PipeGraphics.SetDefaultPrimaryButtonStyle(btnCalc);
                PipeGraphics.SetDefaultPrimaryButtonStyle(btnBill);
                PipeGraphics.SetDefaultPrimaryButtonStyle(btnPrint);
                PipeGraphics.SetDefaultPrimaryButtonStyle(btnCheckConnection);

                // Saves the page being left before currentPage changes. "_REALTIME" and "_TAB"
                // both save ucRealTime; any other page, "_FRONT", "_LOGGER" and "_SCREEN"
                // included, saves ucFA100. If this save throws, currentPage and panel visibility
                // stay as they were.
                switch (currentPage)
                {
                    case "_REALTIME": ucRealTime.FormToStruct(); break;
                    case "_DETECTOR": ucDetector.FormToStruct(); break;
                    case "_IO": ucIO.FormToStruct(); break;
                    case "_DIAGNOSTICS": ucDia.FormToStruct(); break;
                    case "_TAB": ucRealTime.FormToStruct(); break;
                    default: ucFA100.FormToStruct(); break;
                }

                // From here on currentPage names the new page.
                currentPage = page;
              
                // nasconde la finestra di tutti i casi
                pnlFront.Visible = false;
                pnlRealTime.Visible = false;
                pnlDetector.Visible = false;
                pnlLogger.Visible = false;
                pnlIO.Visible = false;
                pnlDia.Visible = false;
                pnlDisplay.Visible = false;
                pnlEvents.Visible = false;

                // The designer, billing and calculator buttons belong to the front, detector and
                // I/O pages; the five small buttons belong to the diagnostics group. Both sets
                // start hidden and the cases below show one set.
                btnPrint.Visible = false;
                btnBill.Visible = false;
                btnCalc.Visible = false;

                btnDia.Visible = false;
                btnRealTime.Visible = false;
                btnScreen.Visible = false;
                btnLogger.Visible = false;
                btnTablet.Visible = false;
                // ucDisplay stays disabled on every page except "_SCREEN".
                uclDisplay.enabled = false;

                // in base ai casi aggiunge la pagina in iinea
                switch (currentPage)
                {
                    case "_DETECTOR": 
                        PipeGraphics.SetDefaultSelectedButtonStyle(btnDetector);
                        pnlDetector.Visible = true;
                        btnPrint.Visible = true;
                        btnBill.Visible = true;
                        btnCalc.Visible = true;
                        break;

                    case "_IO": 
                        PipeGraphics.SetDefaultSelectedButtonStyle(btnIO);
                        pnlIO.Visible = true;
                        btnPrint.Visible = true;
                        btnBill.Visible = true;
                        btnCalc.Visible = true;
                        break;

                    // The diagnostics-group pages mark btnDiagnostics as selected and give the
                    // confirm style to the small button of the active sub-page. For example,
                    // "_LOGGER" shows pnlLogger with btnLogger confirmed.
                    case "_REALTIME": 
                        PipeGraphics.SetDefaultSelectedButtonStyle(btnDiagnostics);
                        PipeGraphics.SetDefaultConfirmButtonStyle(btnRealTime);
                        pnlRealTime.Visible = true;

                        btnDia.Visible = true;
                        btnRealTime.Visible = true;
                        btnScreen.Visible = true;
                        btnLogger.Visible = true;
                        btnTablet.Visible = true;
                        break;

                    case "_DIAGNOSTICS":
                        PipeGraphics.SetDefaultSelectedButtonStyle(btnDiagnostics);
                        PipeGraphics.SetDefaultConfirmButtonStyle(btnDia);
                        pnlDia.Visible = true;

                        btnDia.Visible = true;
                        btnRealTime.Visible = true;
                        btnScreen.Visible = true;
                        btnLogger.Visible = true;
                        btnTablet.Visible = true;
                        break;

                    case "_TAB":
                        PipeGraphics.SetDefaultSelectedButtonStyle(btnDiagnostics);
                        PipeGraphics.SetDefaultConfirmButtonStyle(btnTablet);
                        pnlEvents.Visible = true;

                        btnDia.Visible = true;
                        btnRealTime.Visible = true;
                        btnScreen.Visible = true;
                        btnLogger.Visible = true;
                        btnTablet.Visible = true;
                        break;

                    case "_LOGGER":
                        PipeGraphics.SetDefaultSelectedButtonStyle(btnDiagnostics);
                        PipeGraphics.SetDefaultConfirmButtonStyle(btnLogger);
                        pnlLogger.Visible = true;

                        btnDia.Visible = true;
                        btnRealTime.Visible = true;
                        btnScreen.Visible = true;
                        btnLogger.Visible = true;
                        btnTablet.Visible = true;
                        break;

                    case "_SCREEN":
                        PipeGraphics.SetDefaultSelectedButtonStyle(btnDiagnostics);
                        PipeGraphics.SetDefaultConfirmButtonStyle(btnScreen);
                        pnlDisplay.Visible = true;

                        btnDia.Visible = true;
                        btnRealTime.Visible = true;
                        btnScreen.Visible = true;
                        btnLogger.Visible = true;
                        btnTablet.Visible = true;
                        uclDisplay.enabled = true;
                        break;

                    // Any tag not matched above, "_FRONT" included, shows the front page.
                    default: 
                        PipeGraphics.SetDefaultSelectedButtonStyle(btnFrontTab);
                        pnlFront.Visible = true;
                        btnPrint.Visible = true;
                        btnBill.Visible = true;
                        btnCalc.Visible = true;
                        break;
                }

                // Reloads the new page. Pages without their own case, "_FRONT" and "_LOGGER" among
                // them, reload ucDia.
                switch (currentPage)
                {
                    case "_REALTIME": ucRealTime.StructToForm(); break;
                    case "_DETECTOR": ucDetector.StructToForm(); break;
                    case "_IO": ucIO.StructToForm(); break;
                    case "_DIAGNOSTICS": ucDia.StructToForm(); break;
                    default: ucDia.StructToForm(); break;
                }
                // Runs after the cases, so btnScreen shows only on diagnostics-group pages and
                // only when the sensor's connection kind is not Cloud.
                btnScreen.Visible = current_sensor.i_connectionKind != PipeEnum.ConnectionKind.Cloud && btnDia.Visible;
            }
            catch (Exception e)
            {
                logger.Error(e.Message);
            }
        }
        
        private void btnComand_Click(object sender, EventArgs e)
        {
            // The wait cursor is put back in finally, whether the command returns early, succeeds
            // or throws.
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                var senderObject = sender as Button;
                if (senderObject == null)
                {
                    return;
                }

                // A button with no Tag gives an empty string, which matches no case and does
                // nothing.
                var comand = senderObject.Tag != null ? senderObject.Tag.ToString() : string.Empty;
                FormMain formMain = FormMain.Instance;
                switch (comand)
                {
                    case "_MAP":
                        formMain.AggiungiControl(PipeEnum.UserControl.ucDesigner);
                        break;

                    case "_BILL":
                        formMain.AggiungiControl(PipeEnum.UserControl.ucBillingList);
                        break;


                    case "_LAYOUT":
                        // Starts from the PIN saved by the last successful read; the dialog opens
                        // only when the sensor rejects it.
                        string pin = _RAM_GLOBALE.i_pin;
                        if (!_RAM_GLOBALE.CurrentSensor.GET_PIN_VALIDATION(pin))
                        {
                            #region dialog pin
                            FormDialogPin dialogPin = new FormDialogPin("_Inserisci Pin");
                            dialogPin.ShowDialog();
                            // The entered PIN gets a "1" prefix before it is encoded as ASCII
                            // bytes for GET_ReadTree.
                            pin = "1" + dialogPin.return_pin;
                            #endregion
                        }
                        bool esit = _RAM_GLOBALE.CurrentSensor.GET_ReadTree(System.Text.Encoding.ASCII.GetBytes(pin));
                        string message = esit ? "_Lettura riuscita" : "_Lettura Fallita";
                        PipeEnum.AlertDialogType type = esit ? PipeEnum.AlertDialogType.Information : PipeEnum.AlertDialogType.Error;

                        #region dialog
                        FormDialogMessage dialogM = new FormDialogMessage(PipeFunction.GET_String(message), type);
                        dialogM.ShowDialog();
                        #endregion
                        // Only a successful read refreshes the pages and keeps the PIN in
                        // RAM_Globale, so a later read can skip the dialog if that PIN still
                        // validates.
                        if(esit)
                        {
                            StructToForm();
                            _RAM_GLOBALE.i_pin = pin;
                        }
                        break;

                    case "_CALC":
                        // Saves the front page into the sensor first so the calculator works on
                        // the values on screen.
                        ucFA100.FormToStruct();
                        fCalc = new FormCalcolo(_RAM_GLOBALE.CurrentSensor);
                        // When the calculator raises AggiornaSensor, the whole control is
                        // refreshed while the modal dialog is still open.
                        fCalc.AggiornaSensor += new FormCalcolo.EventHandlerUpdateSensor((EventArgs args) => { StructToForm(); });
                        fCalc.FormClosing += Form1_FormClosing;
                        fCalc.ShowDialog();
                        break;
                }
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void btnTab_Click(object sender, EventArgs e)
        {
            try
            {
                // The button Tag names the page; a null Tag or a sender that is not a Button
                // throws here and is logged.
                string page = ((Button)sender).Tag.ToString();
                SwitchToPanel(page);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Closing the calculator or the connection form reloads the front page only when
                // "_FRONT" is current; on other pages nothing is reloaded.
                switch (currentPage)
                {
                    case "_REALTIME":
                        break;

                    case "_FRONT":
                        ucFA100.StructToForm();
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void btnCheckConnection_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves all four pages into the sensor before the connection form reads it.
                FormToStruct();
                FormConnect formConnect = new FormConnect(_RAM_GLOBALE.CurrentSensor);
                // Show is not modal, so this method returns at once; the FormClosing handler is
                // attached before the user can close the form.
                formConnect.Show();
                formConnect.FormClosing += Form1_FormClosing;
            }
            catch(Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        #endregion
    }
}
