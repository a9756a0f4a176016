/*
 * Load copies the sensor's saved link settings into the controls, and StoreChoice writes the
 * selected link back into that same sensor object, which the caller keeps after the dialog closes.
 * Test and OK both go through StoreChoice before touching the device. The cloud list is filled by
 * LoadCloudDevicesAsync, either at load when the saved kind is Cloud or from the login button.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// Connection of a sensor: USB serial port, Wi-Fi (IP and port) or a cloud device. Test reads
    /// the device's version over the chosen link; Test and OK store the choice in the sensor.
    /// </summary>
    public partial class FormConnect : Form
    {
        #region VARIABILI MEMBRO
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private readonly R_Sensor sensor;
        #endregion

        /// <summary>
        /// Any exception here is logged, not thrown, so the form can still open.
        /// </summary>
        public FormConnect(R_Sensor sensor)
        {
            try
            {
                InitializeComponent();
                this.sensor = sensor;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private async void FormConnect_Load(object sender, EventArgs e)
        {
            try
            {
                // Control texts are translated with the global dictionary before the saved values
                // are put into the controls.
                PipeFunction.SET_TraductionToControlList(PipeFunction.GET_AllControls(pnlMain), RAM_Globale.Instance.Dictionary);
                PipeFunction.RiempiComboCom(cbCom);
                if (!string.IsNullOrEmpty(sensor.i_com))
                    cbCom.Text = sensor.i_com;
                tbIp.Text = PipeFunction.GET_IP_FORMSTRING(sensor.i_ip);
                // The stored port is clamped to the control's 1..65535 range, since NumericUpDown
                // throws on a value outside it. For example, 0 becomes 1 and 70000 becomes 65535.
                nudPort.Value = Math.Max(nudPort.Minimum, Math.Min(nudPort.Maximum, sensor.i_port));
                rbWifi.Checked = sensor.i_connectionKind == PipeEnum.ConnectionKind.WifiIp;
                rbCloud.Checked = sensor.i_connectionKind == PipeEnum.ConnectionKind.Cloud;
                // USB is the fallback for any saved kind other than WifiIp or Cloud.
                rbUsb.Checked = !rbWifi.Checked && !rbCloud.Checked;
                if (rbCloud.Checked)
                    await LoadCloudDevicesAsync();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        //Scopo: elenca i dispositivi cloud, chiedendo il login se la sessione salvata non è valida
        private async Task LoadCloudDevicesAsync()
        {
            // The stored token is tried only when the current one is not valid, and the login
            // dialog opens only when both fail. The device list is requested afterwards whether or
            // not the login worked.
            if (!PipeCloud.Instance.HasValidToken && !await PipeCloud.Instance.TryInitFromStoredTokenAsync())
            {
                using (FormDialogLogin login = new FormDialogLogin())
                    login.ShowDialog(this);
            }
            List<CloudDeviceItem> devices = await PipeCloud.Instance.GetFsdDevicesAsync();
            cbCloud.DisplayMember = "DisplayText";
            // DisplayMember is set before DataSource so the items show their DisplayText as soon
            // as they are bound.
            cbCloud.DataSource = devices;
            // If the saved device id is not in the list, the selection the binding made is left
            // unchanged.
            CloudDeviceItem current = devices.FirstOrDefault(d => d.Id == sensor.i_cloud_device_id);
            if (current != null)
                cbCloud.SelectedItem = current;
            lblRes.Text = "Cloud: " + devices.Count;
        }

        //Scopo: salva nel sensore il collegamento scelto
        private bool StoreChoice()
        {
            if (rbWifi.Checked)
            {
                IPAddress ip;
                // Only 4-byte (IPv4) addresses are kept. "::1" parses but has 16 bytes, so it is
                // rejected and the typed text is shown back with a question mark.
                if (!IPAddress.TryParse(tbIp.Text, out ip) || ip.GetAddressBytes().Length != 4)
                {
                    lblRes.Text = "IP " + tbIp.Text + " ?";
                    return false;
                }
                sensor.i_ip = ip.GetAddressBytes().Select(b => (int)b).ToArray();
                sensor.i_port = (int)nudPort.Value;
                sensor.i_connectionKind = PipeEnum.ConnectionKind.WifiIp;
            }
            else if (rbCloud.Checked)
            {
                CloudDeviceItem device = cbCloud.SelectedItem as CloudDeviceItem;
                if (device == null)
                {
                    lblRes.Text = "Cloud: 0";
                    return false;
                }
                sensor.i_cloud_device_id = device.Id;
                sensor.i_connectionKind = PipeEnum.ConnectionKind.Cloud;
            }
            else
            {
                // The combo text is stored without any check, so the value can be empty or not in
                // the port list.
                sensor.i_com = cbCom.Text;
                sensor.i_connectionKind = PipeEnum.ConnectionKind.UsbSerial;
            }
            return true;
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Test writes the choice into the sensor, so Cancel afterwards does not undo it.
                if (!StoreChoice())
                    return;
                // GET_Version's result picks the message. On success it shows the sensor's
                // firmware, boot and serial fields.
                lblRes.Text = sensor.GET_Version()
                    ? PipeFunction.GET_String("_Lettura riuscita") + "\nFW " + sensor.s_frimware + "  BOOT " + sensor.s_boot + "  S/N " + sensor.s_serial
                    : PipeFunction.GET_String("_Device Disconnected!");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The link takes the choice at once: the remote screen reads the device without a ping
            // of its own.
            if (StoreChoice())
            {
                sensor.GET_Ping();
                Close();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private async void btnCloudLogin_Click(object sender, EventArgs e)
        {
            try
            {
                // Checking Cloud makes the list loaded below match the selected mode.
                rbCloud.Checked = true;
                // signed in: the login window shows the user and signs out
                if (PipeCloud.Instance.HasValidToken)
                    using (FormDialogLogin login = new FormDialogLogin())
                        login.ShowDialog(this);
                // The list is reloaded after a sign-in or sign-out. With no valid token,
                // LoadCloudDevicesAsync asks for a login itself.
                await LoadCloudDevicesAsync();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
