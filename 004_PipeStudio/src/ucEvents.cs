using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// The sensor's events page. Its controls and their transfer to and from the sensor are still to
    /// be written by the logger-and-events issue; until then the page is empty.
    /// </summary>
    public class ucEvents : UserControl
    {
        private readonly R_Sensor current_sensor;

        public ucEvents(R_Sensor sensor)
        {
            current_sensor = sensor;
        }
    }
}
