using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// Connection settings of a sensor (USB port, Wi-Fi address, cloud device). Still to be written
    /// by the device-link issue; until then the window opens empty and changes nothing.
    /// </summary>
    public class FormConnect : Form
    {
        private readonly R_Sensor sensor;

        public FormConnect(R_Sensor sensor)
        {
            this.sensor = sensor;
            this.Text = "FormConnect";
            this.StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
