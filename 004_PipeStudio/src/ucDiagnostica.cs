/*
 * Shows a sensor's identity fields and lets the fan speed be edited and sent. The constructor only
 * builds the rows with the shared ucFA100.AddGroup and AddRow helpers and keeps the sensor by
 * reference, so the labels stay empty until StructToForm runs. The read button asks the device
 * with GET_Version and then shows whatever the sensor holds. The fan button first runs
 * FormToStruct, so the typed speed reaches s_currentRPM before SET_WriteRPM sends it. Both buttons
 * report the outcome in a message dialog, log any exception, and restore the cursor in their
 * finally block.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// The sensor's diagnostics page: the device identity that R_Sensor.GET_Version reads (with a
    /// button that reads it) and the fan speed test (R_Sensor.SET_WriteRPM on s_currentRPM).
    /// </summary>
    public class ucDiagnostica : UserControl
    {
        readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private readonly R_Sensor current_sensor;

        private FlowLayoutPanel pnlMain;
        private Label lblBoot, lblFirmware, lblHardware, lblModel, lblSerial, lblProgramming;
        private TextBox txtRPM;
        private Button btnRead, btnSetRPM;

        public ucDiagnostica(R_Sensor sensor)
        {
            InitializeComponent();
            current_sensor = sensor;
        }

        private void InitializeComponent()
        {
            this.pnlMain = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.White };
            this.Controls.Add(this.pnlMain);

            TableLayoutPanel t = ucFA100.AddGroup(pnlMain, "_Device identity");
            lblBoot = ucFA100.AddRow(t, "_Bootloader", new Label { AutoSize = true });
            lblFirmware = ucFA100.AddRow(t, "_Firmware", new Label { AutoSize = true });
            lblHardware = ucFA100.AddRow(t, "_Hardware", new Label { AutoSize = true });
            lblModel = ucFA100.AddRow(t, "_Model", new Label { AutoSize = true });
            lblSerial = ucFA100.AddRow(t, "_Serial Number:", new Label { AutoSize = true });
            lblProgramming = ucFA100.AddRow(t, "_Programming version", new Label { AutoSize = true });
            btnRead = ucFA100.AddRow(t, "", new Button { Text = PipeFunction.GET_String("_Read identity") });

            t = ucFA100.AddGroup(pnlMain, "_Fan");
            txtRPM = ucFA100.AddRow(t, "_Fan speed (RPM)", new TextBox());
            btnSetRPM = ucFA100.AddRow(t, "", new Button { Text = PipeFunction.GET_String("_Set fan speed") });

            btnRead.Click += new EventHandler(this.btnRead_Click);
            btnSetRPM.Click += new EventHandler(this.btnSetRPM_Click);
        }

        public void StructToForm()
        {
            try
            {
                lblBoot.Text = current_sensor.s_boot;
                lblFirmware.Text = current_sensor.s_frimware;
                // Hardware and model codes are looked up in PipeStatic's tables; a code with no
                // entry is shown as its own number text instead.
                lblHardware.Text = PipeStatic.HardwareString.ContainsKey(current_sensor.s_hardware) ? PipeStatic.HardwareString[current_sensor.s_hardware] : current_sensor.s_hardware.ToString();
                lblModel.Text = PipeStatic.ModelString.ContainsKey(current_sensor.s_model) ? PipeStatic.ModelString[current_sensor.s_model] : current_sensor.s_model.ToString();
                lblSerial.Text = current_sensor.s_serial;
                lblProgramming.Text = current_sensor.s_programming_version.ToString();
                txtRPM.Text = current_sensor.s_currentRPM.ToString();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Only the fan speed is editable here; a value that is not a fan speed the device takes
        /// (0..65535, as SET_WriteRPM sends it) is refused and the sensor keeps its own.
        /// </summary>
        public void FormToStruct()
        {
            try
            {
                ushort rpm;
                if (ushort.TryParse(txtRPM.Text, out rpm))
                    current_sensor.s_currentRPM = rpm;
                // The box is always rewritten from the sensor, so a refused entry such as "70000"
                // or "abc" is replaced on screen by the speed the sensor kept.
                txtRPM.Text = current_sensor.s_currentRPM.ToString();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                bool esit = current_sensor.GET_Version();
                // Runs whether or not the read succeeded, so after a failure the labels show the
                // sensor's earlier values.
                StructToForm();
                FormDialogMessage dialogM = new FormDialogMessage(PipeFunction.GET_String(esit ? "_Lettura riuscita" : "_Lettura Fallita"), esit ? PipeEnum.AlertDialogType.VERIFIED : PipeEnum.AlertDialogType.ERROR);
                dialogM.ShowDialog();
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

        private void btnSetRPM_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // If the typed value is refused, SET_WriteRPM sends the speed the sensor already
                // had.
                FormToStruct();
                bool esit = current_sensor.SET_WriteRPM();
                FormDialogMessage dialogM = new FormDialogMessage(PipeFunction.GET_String(esit ? "_Fan speed set" : "_Fan speed not set"), esit ? PipeEnum.AlertDialogType.VERIFIED : PipeEnum.AlertDialogType.ERROR);
                dialogM.ShowDialog();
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
    }
}
