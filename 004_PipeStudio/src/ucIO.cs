/*
 * Edits one input or output of the sensor at a time. The list holds every NAC, then every relay,
 * and Selected maps a list index onto i_nac or i_rele. shown keeps the item whose values are in
 * the controls. When the pick changes, FormToStruct writes into shown, which is still the old
 * item. StructToForm then rebuilds the list so renamed labels appear, and loads the new pick.
 * canUpdate blocks both methods until Load has filled the lists, and also while StructToForm is
 * rebuilding the list.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// The sensor's inputs and outputs page: the 4 NACs (i_nac) and the 6 relays (i_rele). The
    /// list on the left picks one R_IO, whose fields the controls on the right edit; switching the
    /// pick writes the shown one back first.
    /// </summary>
    public class ucIO : UserControl
    {
        readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private readonly R_Sensor current_sensor;
        private bool canUpdate = false;
        /// <summary>
        /// Differs from Selected() right after the list pick changes, which is how
        /// lstIO_SelectedIndexChanged knows to save the old item first.
        /// </summary>
        private R_IO shown;

        private ListBox lstIO;
        private FlowLayoutPanel pnlMain;
        private TextBox txtLabel, txtMono, txtTh1, txtTh2, txtTh3, txtInputMask, txtFaultMask;
        private ComboBox cbDirection, cbPullup, cbPolarity, cbAction, cbDetectorMask, cbRelay, cbEvent, cbDetector, cbOperator;
        private CheckBox ckbSupervision, ckbActivation, ckbRestore;

        public ucIO(R_Sensor sensor)
        {
            InitializeComponent();
            current_sensor = sensor;
        }

        private void InitializeComponent()
        {
            this.pnlMain = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.White };
            this.lstIO = new ListBox { Dock = DockStyle.Left, Width = 200, Font = new Font("Arial", 10F), ForeColor = Color.DimGray };
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.lstIO);
            this.Load += new EventHandler(this.ucIO_Load);

            TableLayoutPanel t = ucFA100.AddGroup(pnlMain, "_General");
            txtLabel = ucFA100.AddRow(t, "_label", new TextBox { MaxLength = ProgOptions.STANDARD_LABEL_SIZE - 1 });
            cbDirection = ucFA100.AddRow(t, "_Direction", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            cbPullup = ucFA100.AddRow(t, "_Pull-up", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            cbPolarity = ucFA100.AddRow(t, "_Polarity", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            ckbSupervision = ucFA100.AddRow(t, "_Supervision", new CheckBox());
            ckbActivation = ucFA100.AddRow(t, "_On activation", new CheckBox());
            ckbRestore = ucFA100.AddRow(t, "_On restore", new CheckBox());
            txtMono = ucFA100.AddRow(t, "_Monostable duration", new TextBox());

            t = ucFA100.AddGroup(pnlMain, "_Input");
            txtTh1 = ucFA100.AddRow(t, "_Threshold 1", new TextBox());
            txtTh2 = ucFA100.AddRow(t, "_Threshold 2", new TextBox());
            txtTh3 = ucFA100.AddRow(t, "_Threshold 3", new TextBox());
            cbAction = ucFA100.AddRow(t, "_Action", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            cbDetectorMask = ucFA100.AddRow(t, "_Detector mask", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            cbRelay = ucFA100.AddRow(t, "_Relay", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });

            t = ucFA100.AddGroup(pnlMain, "_Output");
            cbEvent = ucFA100.AddRow(t, "_Event", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            cbDetector = ucFA100.AddRow(t, "_Detector", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            cbOperator = ucFA100.AddRow(t, "_Operator", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            txtInputMask = ucFA100.AddRow(t, "_Input mask", new TextBox());
            txtFaultMask = ucFA100.AddRow(t, "_Fault mask", new TextBox());
        }

        private void ucIO_Load(object sender, EventArgs e)
        {
            try
            {
                PipeFunction.RiempiComboDirection(cbDirection);
                PipeFunction.RiempiComboReference(cbPullup);
                PipeFunction.RiempiComboPolarity(cbPolarity);
                PipeFunction.RiempiComboAction(cbAction);
                cbDetectorMask.DataSource = Enum.GetValues(typeof(PipeEnum.HW_DetectorMask));
                PipeFunction.RiempiComboRelay(cbRelay, current_sensor);
                PipeFunction.RiempiComboEvent(cbEvent);
                PipeFunction.RiempiComboDetector(cbDetector);
                PipeFunction.RiempiComboOperator(cbOperator);
                canUpdate = true;
                StructToForm();
                // Attached after the first fill, so building the list at load does not reach the
                // handler.
                lstIO.SelectedIndexChanged += new EventHandler(this.lstIO_SelectedIndexChanged);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private R_IO Selected()
        {
            // No pick counts as the first item. Indices past the NACs go to the relays: with 4
            // NACs, index 5 gives i_rele[1].
            int i = Math.Max(0, lstIO.SelectedIndex);
            return i < current_sensor.i_nac.Length ? current_sensor.i_nac[i] : current_sensor.i_rele[i - current_sensor.i_nac.Length];
        }

        private void lstIO_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clicking the item already shown does nothing.
            if (!canUpdate || Selected() == shown)
                return;
            FormToStruct();
            StructToForm();
        }

        /// <summary>
        /// Refreshes the list from the labels and shows the picked I/O.
        /// </summary>
        public void StructToForm()
        {
            try
            {
                if (!canUpdate)
                    return;

                // Clearing and refilling the list raise SelectedIndexChanged; with canUpdate
                // false, the handler returns instead of saving half-loaded controls.
                canUpdate = false;
                // Taken before Clear, which drops the selection.
                int sel = Math.Max(0, lstIO.SelectedIndex);
                lstIO.Items.Clear();
                foreach (R_IO io in current_sensor.i_nac)
                    lstIO.Items.Add("NAC " + (io.i_position + 1) + " - " + io.s_label);
                // Relays are numbered from their position past the NACs: with 4 NACs, a relay at
                // i_position 4 is shown as relay 1.
                foreach (R_IO io in current_sensor.i_rele)
                    lstIO.Items.Add(PipeFunction.GET_String("_Relay") + " " + (io.i_position - current_sensor.i_nac.Length + 1) + " - " + io.s_label);
                lstIO.SelectedIndex = sel;

                shown = Selected();
                txtLabel.Text = (shown.s_label ?? "").Replace("\0", "");
                cbDirection.SelectedValue = shown.s_direction;
                cbPullup.SelectedValue = shown.s_pullup;
                cbPolarity.SelectedValue = shown.s_polarity;
                ckbSupervision.Checked = shown.s_supervision;
                ckbActivation.Checked = shown.s_activation;
                ckbRestore.Checked = shown.s_restore;
                txtMono.Text = shown.s_monostableDuration.ToString();
                txtTh1.Text = shown.s_threshold1.ToString();
                txtTh2.Text = shown.s_threshold2.ToString();
                txtTh3.Text = shown.s_threshold3.ToString();
                cbAction.SelectedValue = shown.s_action;
                // The detector mask list is bound to the raw enum values, so it is matched by
                // item, not by value.
                cbDetectorMask.SelectedItem = shown.s_detectorMask;
                cbRelay.SelectedValue = shown.s_relay;
                cbEvent.SelectedValue = shown.s_event;
                cbDetector.SelectedValue = shown.s_detector;
                cbOperator.SelectedValue = shown.s_operator;
                // Two hex digits for the input mask and eight for the fault mask; for example, 10
                // shows as 0x0A.
                txtInputMask.Text = "0x" + shown.s_inputMask.ToString("X02");
                txtFaultMask.Text = "0x" + shown.s_fault_mask.ToString("X08");
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            // Outside the try, so the guard is lifted even when loading the controls throws.
            canUpdate = true;
        }

        /// <summary>
        /// Writes the controls into the I/O shown. A number that does not parse into its field is
        /// refused and the I/O keeps its value; the input mask is one byte, as SET_IOMap reads it.
        /// R_IO.SET_Validate then brings the monostable duration into range.
        /// </summary>
        public void FormToStruct()
        {
            try
            {
                // shown is null until StructToForm has loaded an item.
                if (!canUpdate || shown == null)
                    return;

                int i;
                shown.s_label = txtLabel.Text;
                // A list with no selection throws when unboxing here. The catch logs it, and the
                // remaining fields and SET_Validate are skipped.
                shown.s_direction = (PipeEnum.HW_Direction)cbDirection.SelectedValue;
                shown.s_pullup = (PipeEnum.HW_PullUp)cbPullup.SelectedValue;
                shown.s_polarity = (PipeEnum.HW_Polarity)cbPolarity.SelectedValue;
                shown.s_supervision = ckbSupervision.Checked;
                shown.s_activation = ckbActivation.Checked;
                shown.s_restore = ckbRestore.Checked;
                if (int.TryParse(txtMono.Text, out i))
                    shown.s_monostableDuration = i;
                if (int.TryParse(txtTh1.Text, out i))
                    shown.s_threshold1 = i;
                if (int.TryParse(txtTh2.Text, out i))
                    shown.s_threshold2 = i;
                if (int.TryParse(txtTh3.Text, out i))
                    shown.s_threshold3 = i;
                shown.s_action = (PipeEnum.HW_Action)cbAction.SelectedValue;
                // Unboxes the selected enum item directly, matching how StructToForm selects it.
                shown.s_detectorMask = (PipeEnum.HW_DetectorMask)cbDetectorMask.SelectedItem;
                shown.s_relay = (PipeEnum.HW_Relay)cbRelay.SelectedValue;
                shown.s_event = (PipeEnum.HW_Event)cbEvent.SelectedValue;
                shown.s_detector = (PipeEnum.HW_Detector)cbDetector.SelectedValue;
                shown.s_operator = (PipeEnum.HW_Operator)cbOperator.SelectedValue;
                byte b;
                uint u;
                // The "0x" prefix is removed because HexNumber parsing does not accept it. "0x1F"
                // gives 31, while "0x1FF" does not fit a byte and is refused. An upper-case "0X"
                // is not removed, so that text is refused.
                if (byte.TryParse(txtInputMask.Text.Replace("0x", ""), NumberStyles.HexNumber, null, out b))
                    shown.s_inputMask = b;
                if (uint.TryParse(txtFaultMask.Text.Replace("0x", ""), NumberStyles.HexNumber, null, out u))
                    shown.s_fault_mask = u;
                shown.SET_Validate();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }
    }
}
