using System.Windows.Forms;

namespace PipeStudio
{
    /// <summary>
    /// The sensor's diagnostics page. Its controls and their transfer to and from the sensor are still to
    /// be written by the sensor-pages issue; until then the page is empty.
    /// </summary>
    public class ucDiagnostica : UserControl
    {
        private readonly R_Sensor current_sensor;

        public ucDiagnostica(R_Sensor sensor)
        {
            current_sensor = sensor;
        }

        public void StructToForm()
        {
        }

        public void FormToStruct()
        {
        }
    }
}
