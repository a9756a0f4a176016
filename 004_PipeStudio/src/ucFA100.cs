/*
 * Edits the sensor's general, Ethernet, Wi-Fi and time settings on one scrolling page of titled
 * groups. The page is built with the static AddGroup and AddRow helpers, which the other sensor
 * pages reuse. Load fills the lists, hooks the area list, sets canUpdate and shows the values;
 * StructToForm and FormToStruct do nothing until then. FormToStruct copies the controls into the
 * sensor and refuses entries that do not parse. It then calls SET_Validate and StructToForm, so
 * the page ends up showing what the sensor holds. The daylight and cloud event dialogs change the
 * sensor only after OK, and the clock button talks to the device directly.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// The sensor's front page: the sensor's own settings that GET_SensorMap / SET_SensorMap carry
    /// to and from the device and that no other page shows, plus the daylight table, the cloud
    /// event mask and the device's clock. The sensor is kept by reference; FormToStruct writes the
    /// controls into it and validates it with R_Sensor.SET_Validate.
    /// </summary>
    public class ucFA100 : UserControl
    {
        readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private readonly R_Sensor current_sensor;
        /// <summary>
        /// False until Load has filled the lists. Both StructToForm and FormToStruct check it, so a
        /// call on a page that has not loaded yet leaves the sensor and the controls alone.
        /// </summary>
        private bool canUpdate = false;

        private FlowLayoutPanel pnlMain;
        private TextBox txtLabel, txtUserPin, txtInstallerPin, txtFaultDelay, txtEthPort;
        private TextBox txtSsid, txtPassword, txtChannel, txtIp, txtGateway, txtNetmask, txtDns1, txtDns2, txtDhcpStart, txtDhcpEnd, txtListeningPort;
        private ComboBox cbLanguage, cbWifiMode, cbEncryption, cbArea, cbRegion;
        private CheckBox ckbEnabled, ckbAutoRestore, ckbButtonsTone, ckbEventsTone, ckbLoop, ckbEth, ckbModbus, ckbCoils;
        private CheckBox ckbWifi, ckbHidden, ckbDhcp, ckbSntp;
        private Button btnDaylight, btnCloudEvents, btnClock;
        private Label lblDaylight;

        public ucFA100(R_Sensor sensor)
        {
            InitializeComponent();
            current_sensor = sensor;
        }

        private void InitializeComponent()
        {
            this.pnlMain = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.White };
            this.Controls.Add(this.pnlMain);
            this.Load += new EventHandler(this.ucFA100_Load);

            TableLayoutPanel t = AddGroup(pnlMain, "_General");
            txtLabel = AddRow(t, "_label", new TextBox { MaxLength = ProgOptions.STANDARD_LABEL_SIZE - 1 });
            txtUserPin = AddRow(t, "_User PIN", new TextBox { MaxLength = ProgOptions.USER_PIN_LENGTH });
            txtInstallerPin = AddRow(t, "_Installer PIN", new TextBox { MaxLength = ProgOptions.USER_PIN_LENGTH });
            txtFaultDelay = AddRow(t, "_Mains fault delay (s)", new TextBox());
            cbLanguage = AddRow(t, "_Lingua", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            ckbEnabled = AddRow(t, "_Enabled", new CheckBox());
            ckbAutoRestore = AddRow(t, "_Auto alarm restore", new CheckBox());
            ckbButtonsTone = AddRow(t, "_Buttons tone", new CheckBox());
            ckbEventsTone = AddRow(t, "_Events tone", new CheckBox());
            ckbLoop = AddRow(t, "_Loop", new CheckBox());

            t = AddGroup(pnlMain, "_Ethernet");
            ckbEth = AddRow(t, "_Enabled", new CheckBox());
            ckbModbus = AddRow(t, "_Modbus", new CheckBox());
            ckbCoils = AddRow(t, "_Modbus write coils", new CheckBox());
            txtEthPort = AddRow(t, "_Modbus port", new TextBox());

            t = AddGroup(pnlMain, "_Wi-Fi");
            ckbWifi = AddRow(t, "_Enabled", new CheckBox());
            cbWifiMode = AddRow(t, "_Wi-Fi mode", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            txtSsid = AddRow(t, "_SSID", new TextBox { MaxLength = ProgOptions.WIFI_SSID_LEN - 1 });
            txtPassword = AddRow(t, "_password", new TextBox { MaxLength = ProgOptions.WIFI_PASSWORD_LEN - 1 });
            cbEncryption = AddRow(t, "_Encryption", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            txtChannel = AddRow(t, "_Channel", new TextBox());
            ckbHidden = AddRow(t, "_Hidden SSID", new CheckBox());
            ckbDhcp = AddRow(t, "_DHCP", new CheckBox());
            txtIp = AddRow(t, "_IP address", new TextBox());
            txtGateway = AddRow(t, "_Gateway", new TextBox());
            txtNetmask = AddRow(t, "_Netmask", new TextBox());
            txtDns1 = AddRow(t, "_DNS 1", new TextBox());
            txtDns2 = AddRow(t, "_DNS 2", new TextBox());
            txtDhcpStart = AddRow(t, "_DHCP range start", new TextBox());
            txtDhcpEnd = AddRow(t, "_DHCP range end", new TextBox());
            txtListeningPort = AddRow(t, "_Listening port", new TextBox());

            t = AddGroup(pnlMain, "_Time");
            ckbSntp = AddRow(t, "_SNTP", new CheckBox());
            cbArea = AddRow(t, "_Time zone area", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            cbRegion = AddRow(t, "_Time zone region", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            lblDaylight = AddRow(t, "_Daylight saving", new Label { AutoSize = true });
            btnDaylight = AddRow(t, "", new Button { Text = PipeFunction.GET_String("_Daylight saving table") });
            btnCloudEvents = AddRow(t, "_Cloud events", new Button { Text = PipeFunction.GET_String("_Edit") });
            btnClock = AddRow(t, "_Device clock", new Button { Text = PipeFunction.GET_String("_Set device clock") });
            btnDaylight.Click += new EventHandler(this.btnDaylight_Click);
            btnCloudEvents.Click += new EventHandler(this.btnCloudEvents_Click);
            btnClock.Click += new EventHandler(this.btnClock_Click);
        }

        /// <summary>
        /// A titled box holding a two-column table (text, control); the pages of the sensor use it.
        /// </summary>
        internal static TableLayoutPanel AddGroup(Control parent, string title)
        {
            // The box grows and shrinks with its table, which sits at (6, 20) inside it so that it
            // starts below the title.
            GroupBox g = new GroupBox { Text = PipeFunction.GET_String(title), AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, ForeColor = Color.DimGray, Font = new Font("Arial", 9F), Margin = new Padding(8) };
            TableLayoutPanel t = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Location = new Point(6, 20) };
            g.Controls.Add(t);
            parent.Controls.Add(g);
            return t;
        }

        internal static T AddRow<T>(TableLayoutPanel t, string text, T c) where T : Control
        {
            // A row with empty text still gets a blank label, which keeps every control in the
            // second column; other text goes through GET_String.
            t.Controls.Add(new Label { Text = text == "" ? "" : PipeFunction.GET_String(text), AutoSize = true, Anchor = AnchorStyles.Left });
            // Check boxes and labels keep their own size; buttons get 180 pixels and every other
            // control 160.
            if (!(c is CheckBox) && !(c is Label))
                c.Width = c is Button ? 180 : 160;
            t.Controls.Add(c);
            // Returned with its own type, so callers can store it straight into a typed field.
            return c;
        }

        private void ucFA100_Load(object sender, EventArgs e)
        {
            try
            {
                PipeFunction.RiempiComboLanguage(cbLanguage);
                PipeFunction.RiempiComboWiFiMode(cbWifiMode);
                PipeFunction.RiempiComboWifiEncriptation(cbEncryption);
                PipeFunction.RiempiComboArea(cbArea);
                // The regions are first filled for the sensor's current area, before the area
                // handler exists.
                PipeFunction.RiempiComboRegion(cbRegion, current_sensor.s_cloud_tzArea);
                // Attached after the fill, which raises the event while the values are not set yet.
                cbArea.SelectedIndexChanged += new EventHandler(this.cbArea_SelectedIndexChanged);
                // Set before StructToForm, which would otherwise return at its guard.
                canUpdate = true;
                StructToForm();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void cbArea_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Skipped while nothing is picked, since SelectedArea would then index a null
                // item.
                if (cbArea.SelectedIndex >= 0)
                    PipeFunction.RiempiComboRegion(cbRegion, SelectedArea());
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// The area list's values may read back as the enum or as its number (Mono), so they are
        /// compared as numbers.
        /// </summary>
        private PipeEnum.Area SelectedArea()
        {
            // Callers check SelectedIndex first; the items are rows whose Indice column holds the
            // area number.
            return (PipeEnum.Area)Convert.ToInt32(((DataRowView)cbArea.SelectedItem)["Indice"]);
        }

        /// <summary>
        /// Shows the sensor's values. Does nothing before Load has filled the lists.
        /// </summary>
        public void StructToForm()
        {
            try
            {
                if (!canUpdate)
                    return;

                var s = current_sensor;
                // Null counts as empty and NUL characters are removed, so a padded text shows only
                // its visible part.
                txtLabel.Text = (s.s_label ?? "").Replace("\0", "");
                txtUserPin.Text = s.s_userPin;
                txtInstallerPin.Text = s.s_installerPin;
                txtFaultDelay.Text = s.s_mainsFaultDelay.ToString();
                // The lists are matched by value, so each enum field selects the item whose value
                // equals it.
                cbLanguage.SelectedValue = s.s_language;
                ckbEnabled.Checked = s.s_enabled;
                ckbAutoRestore.Checked = s.s_autoAlarmRestore;
                ckbButtonsTone.Checked = s.s_buttonsTone;
                ckbEventsTone.Checked = s.s_eventsTone;
                ckbLoop.Checked = s.s_loop;

                ckbEth.Checked = s.s_eth;
                ckbModbus.Checked = s.s_eth_modbus;
                ckbCoils.Checked = s.s_eth_coils;
                txtEthPort.Text = s.s_eth_port.ToString();

                ckbWifi.Checked = s.s_wifi;
                cbWifiMode.SelectedValue = s.s_wifi_mode;
                txtSsid.Text = (s.s_wifi_ssid ?? "").Replace("\0", "");
                txtPassword.Text = (s.s_wifi_password ?? "").Replace("\0", "");
                cbEncryption.SelectedValue = s.s_wifi_encryption;
                txtChannel.Text = s.s_wifi_channel.ToString();
                ckbHidden.Checked = s.s_wifi_hidden;
                ckbDhcp.Checked = s.s_wifi_dhcpEnable;
                txtIp.Text = s.s_wifi_ipaddress;
                txtGateway.Text = s.s_wifi_gateway;
                txtNetmask.Text = s.s_wifi_netmask;
                txtDns1.Text = s.s_wifi_dns1;
                txtDns2.Text = s.s_wifi_dns2;
                txtDhcpStart.Text = s.s_wifi_dhcpRangeStart;
                txtDhcpEnd.Text = s.s_wifi_dhcpRangeEnd;
                txtListeningPort.Text = s.s_wifi_listeningPort.ToString();

                ckbSntp.Checked = s.s_wifi_sntpEnable;
                // The area refills the regions through its handler before the region is chosen.
                for (int i = 0; i < cbArea.Items.Count; i++)
                    if (Convert.ToInt32(((DataRowView)cbArea.Items[i])["Indice"]) == (int)s.s_cloud_tzArea)
                        cbArea.SelectedIndex = i;
                // Chosen after the area loop. That loop compares the Indice values as numbers and
                // leaves the area's earlier pick when none matches.
                cbRegion.SelectedValue = s.s_cloud_tzRegion;
                // Shows only the first and last daylight entries. An empty table throws here, and
                // only this label is left unchanged.
                lblDaylight.Text = s.s_daylight[0].ToString("dd/MM/yyyy HH:mm") + " ... " + s.s_daylight[s.s_daylight.Length - 1].ToString("dd/MM/yyyy HH:mm");
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Writes the controls into the sensor. A number that does not parse into its field, or a
        /// PIN that is not USER_PIN_LENGTH long, is refused and the sensor keeps its value;
        /// SET_Validate then brings the rest into range, and the page shows what was kept.
        /// </summary>
        public void FormToStruct()
        {
            try
            {
                if (!canUpdate)
                    return;

                var s = current_sensor;
                int i;
                ushort u;
                byte b;
                // Label, SSID, password and the address texts are taken as typed, limited only by
                // each box's MaxLength.
                s.s_label = txtLabel.Text;
                // A PIN of any other length is refused; the final StructToForm then puts the
                // sensor's old PIN back in the box.
                if (txtUserPin.Text.Length == ProgOptions.USER_PIN_LENGTH)
                    s.s_userPin = txtUserPin.Text;
                if (txtInstallerPin.Text.Length == ProgOptions.USER_PIN_LENGTH)
                    s.s_installerPin = txtInstallerPin.Text;
                // The fault delay takes any int; a text such as "10s" is refused.
                if (int.TryParse(txtFaultDelay.Text, out i))
                    s.s_mainsFaultDelay = i;
                // A list with no selection gives a null value that cannot unbox to the enum. The
                // exception is logged, and the fields after it, together with SET_Validate, are
                // skipped.
                s.s_language = (PipeEnum.HW_Language)cbLanguage.SelectedValue;
                s.s_enabled = ckbEnabled.Checked;
                s.s_autoAlarmRestore = ckbAutoRestore.Checked;
                s.s_buttonsTone = ckbButtonsTone.Checked;
                s.s_eventsTone = ckbEventsTone.Checked;
                s.s_loop = ckbLoop.Checked;

                s.s_eth = ckbEth.Checked;
                s.s_eth_modbus = ckbModbus.Checked;
                s.s_eth_coils = ckbCoils.Checked;
                // The port must fit a ushort, so "70000" or "-1" is refused and the old port is
                // kept.
                if (ushort.TryParse(txtEthPort.Text, out u))
                    s.s_eth_port = u;

                s.s_wifi = ckbWifi.Checked;
                s.s_wifi_mode = (PipeEnum.HW_WifiMode)cbWifiMode.SelectedValue;
                s.s_wifi_ssid = txtSsid.Text;
                s.s_wifi_password = txtPassword.Text;
                s.s_wifi_encryption = (PipeEnum.HW_WifiEncryption)cbEncryption.SelectedValue;
                // The channel must fit a byte, 0 to 255; "300" is refused.
                if (byte.TryParse(txtChannel.Text, out b))
                    s.s_wifi_channel = b;
                s.s_wifi_hidden = ckbHidden.Checked;
                s.s_wifi_dhcpEnable = ckbDhcp.Checked;
                s.s_wifi_ipaddress = txtIp.Text;
                s.s_wifi_gateway = txtGateway.Text;
                s.s_wifi_netmask = txtNetmask.Text;
                s.s_wifi_dns1 = txtDns1.Text;
                s.s_wifi_dns2 = txtDns2.Text;
                s.s_wifi_dhcpRangeStart = txtDhcpStart.Text;
                s.s_wifi_dhcpRangeEnd = txtDhcpEnd.Text;
                if (ushort.TryParse(txtListeningPort.Text, out u))
                    s.s_wifi_listeningPort = u;

                s.s_wifi_sntpEnable = ckbSntp.Checked;
                // Area and region are written together, and only when an area is picked and the
                // region value is an int, so neither changes alone.
                if (cbArea.SelectedIndex >= 0 && cbRegion.SelectedValue is int)
                {
                    s.s_cloud_tzArea = SelectedArea();
                    s.s_cloud_tzRegion = (int)cbRegion.SelectedValue;
                }

                // Validation runs before the page is refreshed, so values it moved into range show
                // on screen.
                s.SET_Validate();
                StructToForm();
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void btnDaylight_Click(object sender, EventArgs e)
        {
            try
            {
                // The page's edits are kept first, as the page is shown again after OK. The dialog
                // works on copies; they replace the sensor's tables only after OK.
                FormToStruct();
                FormDialogTime dialog = new FormDialogTime(current_sensor.s_daylight, current_sensor.s_daylight_offset, true);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    current_sensor.s_daylight = dialog.s_daylight;
                    current_sensor.s_daylight_offset = dialog.s_daylight_offset;
                    StructToForm();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void btnCloudEvents_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog starts from the sensor's mask; on Cancel the sensor keeps its mask
                // unchanged.
                FormDialogCloudEvents dialog = new FormDialogCloudEvents(current_sensor.s_cloud_eventMask);
                if (dialog.ShowDialog() == DialogResult.OK)
                    current_sensor.s_cloud_eventMask = dialog.eventMasks;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        private void btnClock_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The ping sets the sensor's channel for the clock command; the clock is sent as
                // seconds since 1970 (UTC).
                bool esit = current_sensor.GET_Ping() && new ProgOptions().SetDateTime((uint)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds);
                FormDialogMessage dialogM = new FormDialogMessage(PipeFunction.GET_String(esit ? "_Device clock set" : "_Device clock not set"), esit ? PipeEnum.AlertDialogType.VERIFIED : PipeEnum.AlertDialogType.ERROR);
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
